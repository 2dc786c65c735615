/*
 * Plays weapon sounds for the object it sits on, using clips shared through GameSoundResPlayR
 * instead of inspector fields. Start reads the clips from GamePlayR.gameSoundResPlay, so
 * GamePlayR's Awake must have run first, and adds one linear-rolloff AudioSource. The M4A1 shot
 * clip is picked once per instance, and reloads chain clip-out to clip-in through Invoke with
 * fixed delays.
 */
using UnityEngine;

public class GangsterSoundControllerNew : MonoBehaviour {
	private AudioSource gAudio;

    //m4a1
    private AudioClip[] m4a1ShootClip;
    private AudioClip m4a1ClipinClip;
    private AudioClip m4a1ClipoutClip;
    /// <summary>
    /// Picked once in Start, so an instance always repeats the same shot clip.
    /// </summary>
    private int shootIndex;

    //AK47
    private AudioClip ak47ShootClip;
    private AudioClip ak47ClipinClip;
    private AudioClip ak37ClipoutClip;

    //audio index
    int index;
    float steptime;

    float dieVolume = 1f;

    int st = 1;
	// Use this for initialization
	void Start () {
        GameSoundResPlayR playRes = GamePlayR.gameSoundResPlay;

		gAudio = gameObject.AddComponent("AudioSource") as AudioSource;
		gAudio.loop = false;
		gAudio.playOnAwake = false;
		gAudio.volume = 1;
        // Linear rolloff lowers volume in a straight line to silence at the source's max distance,
        // instead of the default logarithmic curve.
        gAudio.rolloffMode = AudioRolloffMode.Linear;


        m4a1ShootClip = playRes.m4shoot;
        m4a1ClipinClip = playRes.m4clipin;
        m4a1ClipoutClip = playRes.m4clipout;
        // The int form of Random.Range excludes the upper bound: with three clips it yields 0, 1
        // or 2. An empty m4shoot array makes the lookup in M4a1ShootSound throw.
        shootIndex = Random.Range(0, m4a1ShootClip.Length);


        ak47ShootClip = playRes.ak47Shoot;
        ak47ClipinClip = playRes.ak47Clipin;
        ak37ClipoutClip = playRes.ak37Clipout;
	}
	
	// Update is called once per frame
	void Update () {

        

	}
    public void M4a1ShootSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        gAudio.clip = m4a1ShootClip[shootIndex];
        gAudio.Play();
    }
    public void M4a1ClipSound()
    {
        // The 0.5 s wait comes before the sound check, so clip-out starts 0.5 s after the call and
        // clip-in 1.3 s after that, 1.8 s in all.
        Invoke("M4a1ClipOutSound",0.5f);
    }
    public void M4a1ClipOutSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        gAudio.clip = m4a1ClipoutClip;
        gAudio.Play();

        Invoke("M4a1ClipInSound",1.3f);
    }
    public void M4a1ClipInSound()
    {
        if (!GameR.bSound)
        {
            return;
        }
        gAudio.clip = m4a1ClipinClip;
        gAudio.Play();
    }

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
        // Unlike the M4A1 reload, this one starts at once, with clip-in 1.6 s later.
        gAudio.clip = ak37ClipoutClip;
        gAudio.Play();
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
}
