/*
 * Plays one gun's sounds on two AudioSources added in Awake: gunAudio2 keeps the Shoot clip set
 * there and only plays it, while gunAudio takes the reload clips. ClipSound chains clip-out,
 * clip-in 1.4 s later and the bolt pull 0.8 s after that through Invoke, 2.2 s in all. Each method
 * returns before playing when GameR.bSound is false.
 */
using UnityEngine;

public class Trg42SoundController : GunSoundController {

	public AudioClip Shoot;
	private AudioSource gunAudio;
	private AudioSource gunAudio2;

	public AudioClip clipin;
	public AudioClip clipout;
	public AudioClip boltpull;

	void Awake () {
		gunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio.loop = false;
		gunAudio.playOnAwake = false;
		gunAudio.clip = Shoot;
		gunAudio.volume = 1;
		
		gunAudio2 = gameObject.AddComponent("AudioSource") as AudioSource;
		gunAudio2.loop = false;
		gunAudio2.playOnAwake = false;
		gunAudio2.clip = Shoot;
		gunAudio2.volume = 1;
		
		gunAudio2.clip = Shoot;
	}

	void Update () {

	}
	
    public override void ShootSound()
    {

        if (!GameR.bSound)
        {
            return;
        }

        // Relies on the clip assigned in Awake, since nothing here reassigns gunAudio2.clip.
        gunAudio2.Play();
    }

    public override void ClipSound()
    {

        if (!GameR.bSound)
        {
            return;
        }

        gunAudio.clip = clipout;
        gunAudio.Play();
        Invoke("ClipInSound", 1.4f);
    }
	
	public void ClipInSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }

		gunAudio.clip = clipin;
		gunAudio.Play();
        
        Invoke("JujiBoltpullSound",0.8f);
	}
    
    public override void JujiBoltpullSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }

		gunAudio.clip = boltpull;
		gunAudio.Play();
	}
	
    public override void BoltpullSound()
    {
        
        if(!GameR.bSound)
        {
            return;
        }

        // Uses the component's built-in audio property rather than either of the added sources.
        audio.clip = boltpull;
        audio.Play();
    }
}
