/*
 * Turns presses and releases of the shoot button into the GameManager flags that PlayerScript acts
 * on. The first press only aims and sets isPreShoot; for the two sniper types it also starts the
 * aiming coroutines. Later presses set isShoot and play the shoot animation. Presses during a
 * reload are ignored. Start finds the animator on the object tagged Player, and the PlayerScript
 * and CameraChange on the object named "Scripts".
 */
using UnityEngine;
/// <summary>
/// 处理射击逻辑
/// </summary>
public class ShootButton : MonoBehaviour {

    private Animator animator;
    private AnimatorControl ani;
    private PlayerScript pScr;
    private CameraChange ca;

    // Use this for initialization
    void Start () {
	    animator = GameObject.FindGameObjectWithTag("Player").transform.GetComponent<Animator>();
        pScr = GameObject.Find("Scripts").transform.GetComponent<PlayerScript>();
        ca = GameObject.Find("Scripts").transform.GetComponent<CameraChange>();

        ani = new AnimatorControl(animator);
	}

    /// <summary>
    /// 根据不同枪的类型来进行不同的射击
    /// </summary>
    /// <param name="bShoot"></param>
    public void OnPress(bool bShoot)
    {
        // Trg and Blt take the sniper path; every other type uses Shoot.
        if(pScr.ft != FireType.Trg && pScr.ft != FireType.Blt)
        {
            Shoot(bShoot);
        }
        else
        {
            ShootSnipe(bShoot);
        }
    }

    /// <summary>
    /// 对于每一把枪械处理射击逻辑
    /// </summary>
    /// <param name="bShoot"></param>
    private void Shoot(bool bShoot)
    {
        if (bShoot && !GameManager.isReload)
        {
            // Holding the button lets the continuous guns keep firing; releasing it sets
            // isContinuation true, which makes FireTypeContinuation stop.
            pScr.isContinuation = false;
            GameManager.isReload = false;
            if (GameManager.isPreShoot)
            {
                GameManager.isShoot = true;

                ani.Shoot(animator.GetFloat("Idle"));
            }
            else
            {
                // The first press only zooms in, so a shot needs a second press.
                GameManager.isPreShoot = true;
                ca.CameraClose();
            }
        }
        else
        {
            pScr.isContinuation = true;
        }

    }

    /// <summary>
    /// 特殊射击逻辑
    /// </summary>
    /// <param name="bShoot"></param>
    private void ShootSnipe(bool bShoot)
    {
        // Releases do nothing here, because the sniper fire routines end each shot themselves by
        // starting a reload.
        if (bShoot && !GameManager.isReload)
        {
            if (GameManager.isPreShoot)
            {
                GameManager.isShoot = true;
                ani.Shoot(animator.GetFloat("Idle"));
            }
            else
            {
                ca.CameraClose();
                // Both aiming coroutines run on this object, so disabling it stops them.
                StartCoroutine(ca.AmiShow());
                StartCoroutine(ca.AmingSight());
                GameManager.isPreShoot = true;
            }
        }
    }
}
