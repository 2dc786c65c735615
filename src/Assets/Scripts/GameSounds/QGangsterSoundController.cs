/*
 * Plays weapon sounds for one enemy on its own AudioSource, added in Start, so each new sound cuts
 * off the previous one. Start copies the AK47 and Deagle clips from the shared sound component at
 * GamePlayR.gameSoundResPlay, which must exist by then. Reloads are chained with Invoke. For AK47,
 * clip-out plays and clip-in follows 1.6 s later. For Juji, clip-out plays, clip-in follows after
 * 1.0 s, the bolt goes back 0.5 s later and forward 0.5 s after that. Every play method returns
 * early when GameR.bSound is false.
 */
using UnityEngine;

public class QGangsterSoundController : MonoBehaviour
{

    private AudioSource gAudio;

    private int shootIndex = 0;

    //AK47 Sound
    private AudioClip ak47ShootClip;
    private AudioClip ak47ClipinClip;
    private AudioClip ak37ClipoutClip;
    //Juji
    private AudioClip awpShoot;
    private AudioClip awpClipin;
    private AudioClip awpClipout;
    private AudioClip awpBoltpullback;
    private AudioClip awpBoltpullforward;
    //HD
    private AudioClip deagleShoot;
    //KnifeSound
    private AudioClip[] knifeShoot;
    private int knifeShootIndex = 0;

    private int index = 0;
    private float steptime;
    private int st = 1;

    // Use this for initialization   
    void Start()
    {
        GameSoundResPlayR gameSoundResPlay = GamePlayR.gameSoundResPlay;
        gAudio = this.gameObject.AddComponent("AudioSource") as AudioSource;
        gAudio.loop = false;
        gAudio.playOnAwake = false;
        gAudio.volume = 1.0f;
        gAudio.rolloffMode = AudioRolloffMode.Linear;

        ak47ShootClip = gameSoundResPlay.ak47Shoot;
        ak47ClipinClip = gameSoundResPlay.ak47Clipin;
        ak37ClipoutClip = gameSoundResPlay.ak37Clipout;
        //HD
        deagleShoot = gameSoundResPlay.deagleShoot;
    }

    // Update is called once per frame
    void Update()
    {

    }


    //ak47
    public void AK47ShootSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = ak47ShootClip;
        gAudio.Play();
    }

    public void AK47ClipSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = ak37ClipoutClip;
        gAudio.Play();

        // Invoke finds the method by name, so renaming AK47ClipInSound breaks the chain. If sound
        // was off on entry, no follow-up is scheduled.
        Invoke("AK47ClipInSound", 1.6f);
    }
    public void AK47ClipInSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = ak47ClipinClip;
        gAudio.Play();

    }

    //Juji
    public void JujiShootSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = awpShoot;
        gAudio.Play();
    }
    public void JujiClipSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = awpClipout;
        gAudio.Play();

        Invoke("JujiClipInSound", 1.0f);
    }
    public void JujiClipInSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = awpClipin;
        gAudio.Play();

        // Each step schedules the next only if sound is on when it runs, so muting partway through
        // a reload stops the rest of the sequence.
        Invoke("JujiBoltpullSound", 0.5f);
    }

    public void JujiBoltpullSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = awpBoltpullback;
        gAudio.Play();

        Invoke("JujiBoltpull2Sound", 0.5f);
    }

    public void JujiBoltpull2Sound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = awpBoltpullforward;
        gAudio.Play();
    }

    //knife
    public void KnifeShoot()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = knifeShoot[knifeShootIndex];
        gAudio.Play();
    }



    //HD
    public void DeagleShoot()
    {
        if (!GameR.bSound)
        {

            return;
        }
        gAudio.clip = deagleShoot;
        gAudio.Play();
    }

}
