/*
 * Plays one gun's sounds on a single AudioSource added in Awake. ClipSound drives a five-step
 * reload through Invoke: clip-out, clipin after 1 s, clipin2 after 1 s more, then clipin3 and
 * clipin4 at 0.5 s steps, so clipin4 starts 3 s after the call. Each step rechecks GameR.bSound,
 * and returning early also stops scheduling the rest.
 */
using UnityEngine;

public class M60gSoundController : GunSoundController {

	public AudioClip Shoot;
	private AudioSource audio;

	public AudioClip clipin;
	public AudioClip clipin2;
	public AudioClip clipin3;
	public AudioClip clipin4;
	public AudioClip clipout;
	public AudioClip boltpull;

	void Awake () {
		audio = gameObject.AddComponent("AudioSource") as AudioSource;
		audio.loop = false;
		audio.playOnAwake = false;
		audio.clip = Shoot;
		audio.volume = 1;
	}

	void Update () {
	}
	
	public override void ShootSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }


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
		Invoke("ClipInSound",1f);
	}

	public void ClipInSound()
	{
        
        if(!GameR.bSound)
        {
            return;
        }


		audio.clip = clipin;
		audio.Play();
		// Each Play on the shared source cuts the previous step short when that clip runs longer
		// than the delay.
		Invoke("ClipInSound2",1f);
	}
	public void ClipInSound2()
	{
		
        if(!GameR.bSound)
        {
            return;
        }


		audio.clip = clipin2;
		audio.Play();
        Invoke("ClipInSound3",0.5f);
	}
	public void ClipInSound3()
	{
        
        if(!GameR.bSound)
        {
            return;
        }


		audio.clip = clipin3;
		audio.Play();
		Invoke("ClipInSound4",0.5f);
	}
	public void ClipInSound4()
	{
        
        if(!GameR.bSound)
        {
            return;
        }


		audio.clip = clipin4;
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
