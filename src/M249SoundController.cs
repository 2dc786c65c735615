/*
 * Plays a gun's shot, reload and spin-down sounds on one AudioSource, keeping spin state in static
 * flags. ShootSound sets bSpinDown and clears hasSpinDown; SpinUpDown then plays the spin-down
 * clip once, guarded by hasSpinDown, and schedules SpinDownOver to clear bSpinDown 1.669 s later.
 */
using UnityEngine;

public class M249SoundController : GunSoundController {

	public AudioClip Shoot;
	private AudioSource audio;

	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;
	public AudioClip spinup;
	public AudioClip spindown;

	/// <summary>
	/// Static, so every instance of this component reads and writes the same flags.
	/// </summary>
	public static bool hasSpinUp;
	public static bool bSpinUp = true;
	public static bool bSpinDown;
	public static bool hasSpinDown;

	void Awake () {
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		audio.clip = Shoot;
		audio.volume = 1;
	}

	void Update () {
	}


	public void SpinUpDown()
	{
		// Repeat calls do nothing until the next ShootSound clears hasSpinDown.
		if(hasSpinDown)
			return;
		
		// The reset is scheduled before the sound check, so the flags still change while sound is
		// off.
		Invoke("SpinDownOver",1.669f);
		hasSpinDown = true;
		bSpinUp = true;
		
        if(!GameR.bSound)
        {
            return;
        }
        
		
		// Spin-down plays only when the source's current clip has one of these asset names, so a
		// reload clip left on the source suppresses it.
		if("m134-2".Equals(audio.clip.name)||"m134_spinup_0".Equals(audio.clip.name))
		{
			audio.clip = spindown;
			audio.Play();
			
		}
	}

	void SpinDownOver(){
		bSpinDown = false;
		bSpinUp = true;
		hasSpinUp = false;
		
	
	}
	
	void SpinUpOver(){

		bSpinUp = false;
		hasSpinUp = false;

	}
	
	public override void ShootSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }


		bSpinDown = true;
		hasSpinDown = false;
        
		audio.clip = Shoot;
		audio.Play();
	}

	
	public override void ClipSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }

		audio.clip = clipout;
		audio.Play();
		Invoke("ClipInSound",1.6f);
	}

	public void ClipInSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }

		audio.clip = clipin;
		audio.Play();
	}
	
    public override void BoltpullSound()
    {
        
        if(!GameR.bSound)
        {
            return;
        }

        audio.clip = boltpull;
        audio.Play();
	}
}
