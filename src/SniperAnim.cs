/*
 * Drives a weapon's legacy Animation clips and forwards sound requests up the hierarchy. Awake
 * stops any autoplaying clip, and the bomb routine plays pullpin, then throw 0.6 s later, then
 * deploy 0.5 s after that, through Invoke. m3draw and m3Insert use SendMessageUpwards, so a sound
 * controller on this object or on a parent answers them.
 */
using UnityEngine;

public class SniperAnim : MonoBehaviour {
    public GameObject gun;

    private float preShootTime;

    private bool bShoot = true;
	void Awake () {
		animation.Stop();
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}
    
    public void idle() {
       animation.CrossFade("idle");
    }
    
    public void reload() {
       
    }

    public void draw() {
        
    }

    public void shoot1()
    {
        

    }

    public void shoot1Loop()
    {
        
    }

    public void shootFast()
    {

       
    }

    public void shootEmpty() {
       
    }

    private void PullinBomb()
    {
        animation["pullpin"].speed = 1f;
        animation.Play("pullpin");
        Invoke("throwBomb",0.6f);
    }
    private void throwBomb() {
        animation["throw"].speed = 1f;
        animation.Play("throw");
        Invoke("DeployBomb", 0.5f);
    }
    private void DeployBomb() {
        bShoot = false;
        animation.Play("deploy");
    }
    

    public void BoltpullSound()
    {
        
    }
    public void m3draw()
    {
        // SendMessageUpwards also reaches this component's own empty BoltpullSound.
        // DontRequireReceiver stays silent when nothing answers, whereas m3Insert uses the default
        // option, which makes Unity log an error when no InsertshellSound exists.
        SendMessageUpwards("BoltpullSound", SendMessageOptions.DontRequireReceiver);
        bShoot = false;
    }

    public void m3Insert() {
        SendMessageUpwards("InsertshellSound");

    }
}
