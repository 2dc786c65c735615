/*
 * Drives firing, reloading and gun switching for the player's animator-driven weapons. Each frame
 * Update advances a shared timer and, while GameManager's static isShoot or isReload flags are
 * set, calls Fire or Reload. ShootButton sets these flags and this class clears them. Fire picks a
 * routine for the current FireType; it gates shots by the timer, spends a bullet, damages the
 * current hit object, plays effects and starts a reload when the gun is empty. ChangeGunObj swaps
 * the two kept bullet counts, sets the fire type and animator layer, and shows only the chosen
 * gun.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 玩家射击、换弹、换枪逻辑
/// </summary>
public class PlayerScript : MonoBehaviour {

    public Transform player;
    public Transform cameraSelf;
    public Transform camera;
    public Transform ps;
    public Transform psFlow;
    public UILabel bulletLabel;
    /// <summary>
    /// Gun models indexed by the numbers that SetFireType maps to fire types; ChangeGunObj
    /// activates one of them and takes its "qiangkou" child as ps.
    /// </summary>
    public List<GameObject> guns;

    private AnimatorControl ani;
    private AnimatorStateInfo stateInfor;
    private Animator animator;

    /// <summary>
    /// Gun index applied once in Start; ChangeGunObj does not write it back.
    /// </summary>
    public int index;
    /// <summary>
    /// Count that FinishReload refills to; ChangeBullet picks it from the two full sizes.
    /// </summary>
    private int bulletReload;
    /// <summary>
    /// Count held by the gun that is not in use. ChangeBullet swaps it with bullet, so only two
    /// counts exist however many guns there are.
    /// </summary>
    private int bulletCopy;
    private int bullet;
    private CameraChange ca;

    /// <summary>
    /// ShootButton sets this false while the button is held and true on release; when it is true,
    /// FireTypeContinuation stops firing after the current step.
    /// </summary>
    public bool isContinuation = true;
    public FireType ft = FireType.HandGun;

    /// <summary>
    /// Two magazine sizes that ChangeBullet alternates between as the reload target on each gun
    /// change.
    /// </summary>
    private int bulletFull1 = 3;
    private int bulletFull2 = 3000;
    /// <summary>
    /// Seconds since the last shot step; each fire routine compares it with its own interval, and
    /// ChangeGunObj sets it to 10 so the first shot after a change is not delayed.
    /// </summary>
    private float time = 2f;
    /// <summary>
    /// When false, ChangeGunObj returns without changing anything.
    /// </summary>
    private bool isCanChange = true;
    /// <summary>
    /// Flips on each ChangeBullet; while it is true the next reload size is bulletFull1, otherwise
    /// bulletFull2.
    /// </summary>
    private bool isChange = true;

    void Awake()
    {
        animator = player.GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {
        ca = GameObject.Find("Scripts").GetComponent<CameraChange>();
        // ani has to exist before ChangeGunObj, which calls ani.SquatIdle and reads ca.
        ani = new AnimatorControl(animator);
        ChangeGunObj(index);
        // These counts are set after ChangeGunObj because its bullet swap would otherwise move
        // them; Start ends with 3 loaded, 3000 spare and a reload size of 3.
        bullet = bulletFull1;
        bulletCopy = bulletFull2;
        bulletLabel.text = bullet.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer runs every frame, not only while firing, so each interval counts from the last
        // shot step.
        time += Time.deltaTime;
        if (GameManager.isShoot)
        {
            Fire();
        }
        if (GameManager.isReload)
        {
            Reload();
        }
    }

    /// <summary>
    /// 镜头震动
    /// </summary>
    private void ShakeCamera()
    {
        // Restarts the position tween and a rotation tween whose target yaw is picked at random
        // between -3 and 3 for each shot.
        TweenPosition tp = cameraSelf.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.PlayForward();
        TweenRotation tr = cameraSelf.GetComponent<TweenRotation>();
        tr.to.y = Random.Range(-3f, 3f);
        tr.ResetToBeginning();
        tr.PlayForward();
    }

    /// <summary>
    /// 判断指定层的动画是否播放到指定进度
    /// </summary>
    private bool IsStateFinished(int layer, string stateName, float progress)
    {
        // Caches the state in stateInfor. A normalizedTime of 1 means one full play, so a progress
        // of 0.5 is reached halfway through the clip.
        stateInfor = animator.GetCurrentAnimatorStateInfo(layer);
        return stateInfor.nameHash == Animator.StringToHash(stateName) && stateInfor.normalizedTime >= progress;
    }

    /// <summary>
    /// 换弹结束，补满子弹
    /// </summary>
    private void FinishReload()
    {
        ani.SquatIdle();
        // Clearing the flag stops Update from calling Reload again.
        GameManager.isReload = false;
        // Refills to the current reload size, e.g. 3 after Start's first change and 3000 after the
        // next change.
        bullet = bulletReload;
        bulletLabel.text = bullet.ToString();
    }

    /// <summary>
    /// 根据枪的类型处理换弹
    /// </summary>
    private void Reload()
    {
        // Reload is called every frame while reloading; each case waits on the layer that
        // SetFireType enabled for that gun.
        ani.Reload();
        switch (ft)
        {
            case FireType.HandGun:
                if (IsStateFinished(4, "HandGun.Reload", 1f))
                {
                    FinishReload();
                }
                break;
            case FireType.Ak:
                if (IsStateFinished(2, "AK.Reload", 1f))
                {
                    FinishReload();
                }
                break;
            case FireType.MG3:
                if (IsStateFinished(1, "MG3.Reload", 1f))
                {
                    FinishReload();
                }
                break;
            case FireType.M4:
                if (IsStateFinished(0, "M4.Reload", 1f))
                {
                    FinishReload();
                }
                break;
            case FireType.Trg:
                // Returns the camera to normal sight while the TRG42 reloads.
                StartCoroutine(ca.NormalSight());
                stateInfor = animator.GetCurrentAnimatorStateInfo(5);
                if (stateInfor.nameHash == Animator.StringToHash("TRG42.Reload"))
                {
                    // Holds the timer at 0 while the reload plays, so no shot can pass the
                    // 2-second gate.
                    time = 0f;
                    if (stateInfor.normalizedTime >= 1f)
                    {
                        FinishReload();
                        GameManager.isShoot = false;
                        // After FinishReload the timer is set to 2, so the next frame's increment
                        // carries it past FireTypeTrg's 2-second gate.
                        time = 2f;
                    }
                }
                break;
            case FireType.Blt:
                // Blt finishes at 90% of the clip and also cancels the pending shot.
                if (IsStateFinished(7, "Blt.Reload", 0.9f))
                {
                    FinishReload();
                    GameManager.isShoot = false;
                }
                break;
            case FireType.M249:
                if (IsStateFinished(3, "jiatelin.Reload", 1f))
                {
                    FinishReload();
                }
                break;
            case FireType.SfGun:
                if (IsStateFinished(6, "SfGun.Reload", 0.9f))
                {
                    FinishReload();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 根据枪的类型进行射击
    /// </summary>
    private void Fire()
    {
        switch (ft)
        {
            case FireType.HandGun:
                FireTypeHandGun();
                break;
            case FireType.Ak:
                // AK steps every 0.05 seconds; M4, MG3 and M249 step every 0.1 seconds, each for 1
                // damage.
                FireTypeContinuation(0.05f, 1);
                break;
            case FireType.M4:
            case FireType.MG3:
            case FireType.M249:
                FireTypeContinuation(0.1f, 1);
                break;
            case FireType.Trg:
                FireTypeTrg();
                break;
            case FireType.Blt:
                FireTypeBlt();
                break;
            case FireType.SfGun:
                FireTypeSfGun();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 枪口火焰与弹着点特效
    /// </summary>
    private void PlayFireEffect()
    {
        // ps belongs to the current gun; the impact particle moves to GameManager.shootVec3 before
        // it plays.
        ps.gameObject.SetActive(true);
        ps.GetComponent<ParticleSystem>().Play();
        psFlow.position = GameManager.shootVec3;
        psFlow.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// 连射
    /// </summary>
    private void FireTypeContinuation(float rate, int damage)
    {
        // At 60 frames per second with a rate of 0.1, a shot step comes about every six or seven
        // frames. The timer resets even when the step finds the gun empty.
        if (time > rate)
        {
            if (bullet > 0)
            {
                cameraSelf.GetComponent<CameraShake>().shake = 0.05f;
                bullet--;
                DamageEnemy(damage);
                PlayFireEffect();
                ani.Shoot(animator.GetFloat("Idle"));
                bulletLabel.text = bullet.ToString();
            }
            else
            {
                // When empty, the step marks firing as stopped and starts a reload, so the block
                // below clears isShoot in this same call.
                isContinuation = true;
                GameManager.isReload = true;
                ca.Reload();
            }
            time = 0f;
        }
        // After a release, one more step can still fire before isShoot is cleared.
        if (isContinuation)
        {
            GameManager.isShoot = false;
            ani.StandIdle();
        }
    }

    /// <summary>
    /// 手枪
    /// </summary>
    private void FireTypeHandGun()
    {
        // Once the shot animation is half played, the shot ends; if that emptied the gun, aiming
        // is dropped and a reload starts.
        if (IsStateFinished(4, "HandGun.ShootDirection", 0.5f))
        {
            GameManager.isShoot = false;
            ani.StandIdle();
            if (bullet == 0)
            {
                GameManager.isShoot = false;
                GameManager.isPreShoot = false;
                GameManager.isReload = true;
                ca.Reload();
            }
        }
        // 0.4-second gate, 2 damage per shot.
        if (time > 0.4f)
        {
            if (bullet > 0)
            {
                CameraShake2.isshakeCamera = true;
                bullet--;
                DamageEnemy(2);
                PlayFireEffect();
                ani.Shoot(animator.GetFloat("Idle"));
                bulletLabel.text = bullet.ToString();
            }
            time = 0f;
        }
    }

    /// <summary>
    /// 狙击枪TRG42
    /// </summary>
    private void FireTypeTrg()
    {
        // When the TRG42 shot animation completes, the camera pulls back and the reload starts in
        // the same frame.
        if (IsStateFinished(5, "TRG42.ShootDirection", 1f))
        {
            ca.CameraFar();
            GameManager.isReload = true;
            Reload();
        }
        // 2-second gate and 10 damage; the camera shake here uses ShakeCamera.
        if (time > 2f)
        {
            if (bullet > 0)
            {
                bullet--;
                DamageEnemy(10);
                ShakeCamera();
                PlayFireEffect();
                bulletLabel.text = bullet.ToString();
            }
            time = 0f;
        }
    }

    /// <summary>
    /// 狙击枪Blt
    /// </summary>
    private void FireTypeBlt()
    {
        // Blt goes to reload at 70% of its shot animation.
        if (IsStateFinished(7, "Blt.ShootDirection", 0.7f))
        {
            ca.CameraFar();
            GameManager.isReload = true;
            Reload();
        }
        // 1.5-second gate and 10 damage.
        if (time > 1.5f)
        {
            if (bullet > 0)
            {
                bullet--;
                DamageEnemy(10);
                ShakeCamera();
                PlayFireEffect();
                ani.Shoot(animator.GetFloat("Idle"));
                bulletLabel.text = bullet.ToString();
            }
            time = 0f;
        }
    }

    /// <summary>
    /// 霰弹枪
    /// </summary>
    private void FireTypeSfGun()
    {
        stateInfor = animator.GetCurrentAnimatorStateInfo(6);
        if (stateInfor.nameHash == Animator.StringToHash("SfGun.ShootDirection"))
        {
            // Resets the animator speed to 1 each frame the shoot state plays, and ends the shot
            // at 80% of the clip.
            animator.speed = 1f;
            print(stateInfor.normalizedTime);
            if (stateInfor.normalizedTime >= 0.8f)
            {
                GameManager.isShoot = false;
                ani.StandIdle();
            }
        }
        // 0.7-second gate and 5 damage; an empty gun drops aiming and starts a reload.
        if (time > 0.7f)
        {
            if (bullet > 0)
            {
                bullet--;
                DamageEnemy(5);
                PlayFireEffect();
                ani.Shoot(animator.GetFloat("Idle"));
                bulletLabel.text = bullet.ToString();
            }
            else
            {
                GameManager.isShoot = false;
                GameManager.isPreShoot = false;
                GameManager.isReload = true;
                ca.Reload();
            }
            time = 0f;
        }
    }

    /// <summary>
    /// 对当前击中的敌人造成伤害
    /// </summary>
    private void DamageEnemy(int damage)
    {
        // Shots at anything not tagged Enemy still spend a bullet but deal no damage.
        if (GameManager.curHitObj.tag == "Enemy")
        {
            GameManager.curHitObj.transform.GetComponent<Enemy>().BeHit(damage);
        }
    }

    /// <summary>
    /// 换枪
    /// </summary>
    public void ChangeGunObj(int gunIndex)
    {
        if (!isCanChange)
        {
            return;
        }
        // Clearing both flags abandons any shot or reload in progress on the old gun.
        ChangeBullet();
        GameManager.isShoot = false;
        GameManager.isReload = false;
        ani.SquatIdle();
        // Forces squat if the player is standing.
        if (ca.isStand)
        {
            ca.ButtonSquat();
        }
        SetFireType(gunIndex);
        for (int i = 0; i < guns.Count; i++)
        {
            guns[i].SetActive(false);
            guns[gunIndex].transform.FindChild("qiangkou").gameObject.SetActive(false);
        }
        guns[gunIndex].SetActive(true);
        // ps now points at the new gun's child, so PlayFireEffect uses the new gun.
        ps = guns[gunIndex].transform.FindChild("qiangkou").transform;
        // Any value above the largest interval (2 seconds) makes the first shot immediate.
        time = 10f;
    }

    /// <summary>
    /// 交换两把枪的子弹
    /// </summary>
    private void ChangeBullet()
    {
        // Example after Start: bullet 3 and bulletCopy 3000 become 3000 and 3, and with isChange
        // false the reload size becomes 3000.
        int temp = bulletCopy;
        bulletCopy = bullet;
        bullet = temp;
        bulletReload = isChange ? bulletFull1 : bulletFull2;
        bulletLabel.text = bullet.ToString();
        isChange = !isChange;
    }

    /// <summary>
    /// 根据枪的序号设置射击类型和动画层
    /// </summary>
    private void SetFireType(int gunIndex)
    {
        // Indices 3 and 4 keep only the base layer, which matches the M4 reload check on layer 0;
        // any index outside 0 to 9 leaves the type and layers unchanged.
        switch (gunIndex)
        {
            case 0:
                SetLayerW(4);
                ft = FireType.HandGun;
                break;
            case 1:
            case 2:
                SetLayerW(2);
                ft = FireType.Ak;
                break;
            case 3:
            case 4:
                ClearLayerW();
                ft = FireType.M4;
                break;
            case 5:
                SetLayerW(1);
                ft = FireType.MG3;
                break;
            case 6:
                SetLayerW(6);
                ft = FireType.SfGun;
                break;
            case 7:
                SetLayerW(7);
                ft = FireType.Blt;
                break;
            case 8:
                SetLayerW(5);
                ft = FireType.Trg;
                break;
            case 9:
                SetLayerW(3);
                ft = FireType.M249;
                break;
        }
    }

    /// <summary>
    /// 关闭除基础层外的所有动画层
    /// </summary>
    private void ClearLayerW()
    {
        // Zeros layers 1 to 7 and leaves the base layer 0 at its weight.
        for (int i = 1; i < 8; i++)
        {
            animator.SetLayerWeight(i, 0f);
        }
    }

    /// <summary>
    /// Leaves exactly one extra layer at full weight.
    /// </summary>
    private void SetLayerW(int id)
    {
        ClearLayerW();
        animator.SetLayerWeight(id, 1f);
    }
}
