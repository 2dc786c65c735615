/*
 * Drives a weapon model's legacy Animation clips and reports upwards when a shot or draw sequence
 * has finished. bShoot goes false when such a sequence starts. Update then waits until no clip is
 * playing and sends setShoot true to the parents. The grenade path chains pullpin, then throw,
 * then deploy with timed Invoke calls before the end is reported.
 */
using UnityEngine;


public class WeaponAnimR : MonoBehaviour{

	float preShootTime;
	bool bShoot=true;
	void Awake () {
		animation.Stop();
	}
	
	void Start () {	

	
	}
	
	// Update is called once per frame
	void Update () {
		// Sends only once per sequence, because bShoot is set back to true here.
		if(!bShoot && !animation.isPlaying) {
			bShoot=true;
			gameObject.SendMessageUpwards("setShoot",true);
		}
	}
	
	
	
	public void idle() {	
		animation.CrossFade("idle");
	}
	public void reload() {
	}
	public void draw() {
	}
	
	public void shoot1() {
		// When the grenade is the selected weapon, the timed throw chain runs instead of shoot1.
		// bShoot stays true until DeployBomb, so setShoot is not sent until deploy ends.
		if(PlayerRManager.player.curSelectedGun==(int)GUNS.BOMB) {
			PullinBomb();
			return;
		}
			bShoot=false;
			animation.Stop();
			animation["shoot1"].speed=1f;
			animation.Play("shoot1");
	}
	
	public void shoot1Loop() {
	}
	
	/// <summary>
	/// Returns early while the clip is already playing, so repeated calls do not restart it.
	/// PingPong makes the clip play back and forth at 2.5 times speed.
	/// </summary>
	public void shootFast() {
		if(animation.IsPlaying("shootfast")) {
			return;
		}
		animation["shootfast"].wrapMode=WrapMode.PingPong;	
		animation["shootfast"].speed=2.5f;
		animation.Play("shootfast");
	}
	
	public void shootEmpty() {
	}
	//手雷
	private void PullinBomb() {
		animation["pullpin"].speed=1f;
		animation.Play("pullpin");
		// The pin pull gets 0.6 s before throw starts, and throw gets 0.5 s before deploy starts.
		Invoke("throwBomb",0.6f);
		
	}
	
	private void throwBomb() {
		animation["throw"].speed=1f;
		animation.Play("throw");
		Invoke("DeployBomb",0.5f);
	}
	
	private void DeployBomb() {
		bShoot=false;
		animation.Play("deploy");
	}
	public void BoltpullSound() {
	}
	public void m3draw() {   
         gameObject.SendMessageUpwards("BoltpullSound", SendMessageOptions.DontRequireReceiver); 		
		 bShoot=false;
	}
	public void m3Insert() {
		gameObject.SendMessageUpwards("InsertshellSound");
	}
}
