/*
 * Plays the game's shared sound effects from clips set on this component. Awake publishes the
 * instance in the static gameSoundResPlayR and adds seven AudioSources. Every play method returns
 * at once when GameR.bSound is false. Effects are grouped onto sources, so one effect cuts off
 * another on the same source, while PlayHit, PlayGDie, footStep and a few others wait until their
 * source is silent.
 */
using UnityEngine;

public class GameSoundResPlayR : MonoBehaviour
{

    /// <summary>
    /// These are public fields so the clips can be assigned in the Unity Inspector. The methods
    /// below use them without checking for null.
    /// </summary>
    public AudioClip button;
    public AudioClip dryFire;	//空枪
    public AudioClip drinkMedical;
    public AudioClip switchSlight;
    public AudioClip[] die;
    public AudioClip[] m4shoot;
    public AudioClip m4clipin;
    public AudioClip m4clipout;
    public AudioClip ak47Shoot;
    public AudioClip ak47Clipin;
    public AudioClip ak37Clipout;
    public AudioClip deagleShoot;
    public AudioClip[] hit;
    /// <summary>
    /// footStep walks indices 0 to 3, so at least four clips are needed.
    /// </summary>
    public AudioClip[] footStepClips;
    public AudioClip[] nices;
    public AudioClip win;
    public AudioClip lost;
    public AudioClip[] surroundings;
    public AudioClip warning;
    public AudioClip outStar;
    public AudioClip win1;
    public AudioClip lost1;
    public AudioClip cBtn;
    public AudioClip zExplosion;
    public AudioClip back;
    public AudioClip heartBeat;
    /// <summary>
    /// Indexed directly by PlayCombo's argument.
    /// </summary>
    public AudioClip[] combo;

    /// <summary>
    /// commonAudio carries the button, switch, medkit, dry-fire and back sounds. hitAudio carries
    /// nice, hit, warning and continue, and dieAudio carries the death sounds and out-star.
    /// niceAudio carries win, lost and combo; commonAudio2, footStepAudio and beatAudio each have a
    /// single user.
    /// </summary>
    private AudioSource commonAudio;
    private AudioSource footStepAudio;
    private AudioSource niceAudio;
    private AudioSource hitAudio;
    private AudioSource dieAudio;

    private AudioSource commonAudio2;
    private AudioSource beatAudio;

    public static GameSoundResPlayR gameSoundResPlayR;

    /// <summary>
    /// Footstep cursor and step direction, used to step through the clips back and forth.
    /// </summary>
    private int index = 0;
    private int st = 1;
    public static string d = "Vk";
    void Awake()
    {
        // If several instances exist, the last one to run Awake wins.
        gameSoundResPlayR = this;
        // The string overload of AddComponent returns a Component, hence the cast.
        commonAudio = this.gameObject.AddComponent("AudioSource") as AudioSource;
        commonAudio.loop = false;
        commonAudio.playOnAwake = false;
        commonAudio.volume = 1.0f;
        commonAudio.minDistance = 0.0f;
        commonAudio.maxDistance = 0.0f;
        commonAudio.rolloffMode = AudioRolloffMode.Linear;

        commonAudio2 = this.gameObject.AddComponent("AudioSource") as AudioSource;
        commonAudio2.loop = false;
        commonAudio2.playOnAwake = false;
        commonAudio2.volume = 1.0f;
        commonAudio2.minDistance = 0.0f;
        commonAudio2.maxDistance = 0.0f;
        commonAudio2.rolloffMode = AudioRolloffMode.Linear;

        footStepAudio = this.gameObject.AddComponent("AudioSource") as AudioSource;
        footStepAudio.loop = false;
        footStepAudio.playOnAwake = false;
        footStepAudio.volume = 1.0f;
        footStepAudio.minDistance = 0.0f;
        footStepAudio.maxDistance = 0.0f;
        footStepAudio.rolloffMode = AudioRolloffMode.Linear;

        niceAudio = this.gameObject.AddComponent("AudioSource") as AudioSource;
        niceAudio.loop = false;
        niceAudio.playOnAwake = false;
        niceAudio.volume = 1.0f;
        niceAudio.minDistance = 0.0f;
        niceAudio.maxDistance = 0.0f;
        niceAudio.rolloffMode = AudioRolloffMode.Linear;

        hitAudio = this.gameObject.AddComponent("AudioSource") as AudioSource;
        hitAudio.loop = false;
        hitAudio.playOnAwake = false;
        // hit must hold at least one clip by Awake. These starting clips are replaced before every
        // Play.
        hitAudio.clip = hit[0];
        hitAudio.volume = 1.0f;
        hitAudio.minDistance = 0.0f;
        hitAudio.maxDistance = 0.0f;
        hitAudio.rolloffMode = AudioRolloffMode.Linear;

        dieAudio = this.gameObject.AddComponent("AudioSource") as AudioSource;
        dieAudio.loop = false;
        dieAudio.playOnAwake = false;
        dieAudio.clip = hit[0];
        dieAudio.volume = 1.0f;
        dieAudio.maxDistance = 0.0f;
        dieAudio.maxDistance = 0.0f;
        dieAudio.rolloffMode = AudioRolloffMode.Linear;

        beatAudio = this.gameObject.AddComponent("AudioSource") as AudioSource;
        beatAudio.loop = false;
        beatAudio.playOnAwake = false;
        beatAudio.clip = hit[0];
        beatAudio.volume = 1.0f;
        beatAudio.maxDistance = 0.0f;
        beatAudio.maxDistance = 0.0f;
        beatAudio.rolloffMode = AudioRolloffMode.Linear;
    }

    void Update()
    {
    }

    //游戏场景按键声音 
    public void ButtonClick()
    {
        if (!GameR.bSound)
        {

            return;
        }
        commonAudio.clip = button;
        commonAudio.Play();
    }

    public void SwitchShotSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        commonAudio.clip = switchSlight;
        commonAudio.Play();
    }

    public void DrinkMedkitSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        commonAudio.clip = drinkMedical;
        commonAudio.Play();
    }

    //主角脚步声
    public void footStep()
    {
        if (!GameR.bSound)
        {
            return;
        }
        // A step starts only once the previous clip has ended, so calling this every frame paces
        // steps by clip length. The index then bounces 0, 1, 2, 3, 2, 1, 0, 1 and so on, because
        // st flips at 3 and at 0.
        if (!footStepAudio.isPlaying)
        {
            footStepAudio.clip = footStepClips[index];
            footStepAudio.Play();
            if (index >= 3)
            {
                st = -1;
            }
            else if (index <= 0)
            {
                st = 1;
            }
            index += st;
        }
    }

    //主角击中杀死怪物叫喊声  ok
    public void PlayNiceSound()
    {
        if (!GameR.bSound)
        {

            return;
        }
        // There is no isPlaying check, so this cuts off a hit or warning sound playing on the same
        // source.
        hitAudio.clip = nices[Random.Range(0, nices.Length)];
        hitAudio.Play();
    }

    //怪物攻击主角声音
    public void PlayHit()
    {
        if (!GameR.bSound)
        {

            return;
        }
        // Skipping while a clip plays stops rapid hits from restarting the clip over and over.
        if (hitAudio.isPlaying)
        {
            return;
        }

        hitAudio.clip = hit[Random.Range(0, hit.Length)];
        hitAudio.Play();
    }

    /// <summary>
    /// 除去Zombie的怪物被攻击死声音
    /// </summary>
    public void PlayGDie()
    {
        if (!GameR.bSound)
        {

            return;
        }
        // Only one death sound plays at a time. PlayZDie below does not wait.
        if (dieAudio.isPlaying)
        {
            return;
        }
        dieAudio.clip = die[Random.Range(0, die.Length)];
        dieAudio.Play();
    }

    /// <summary>
    /// Zombie(虫子)被攻击死声音
    /// </summary>
    public void PlayZDie(AudioClip ac)
    {
        if (!GameR.bSound)
        {

            return;
        }
        // Always restarts dieAudio with the caller's clip, cutting off any death or out-star
        // sound.
        dieAudio.clip = ac;
        dieAudio.Play();
    }

    /// <summary>
    ///  游戏胜利声音 
    /// </summary>
    public void PlayWin()
    {
        if (!GameR.bSound)
        {

            return;
        }
        niceAudio.clip = win;
        niceAudio.Play();
    }

    /// <summary>
    ///  越狱胜利声音 
    /// </summary>
    public void PlayWin1()
    {
        if (!GameR.bSound)
        {

            return;
        }
        niceAudio.clip = win1;
        niceAudio.Play();
    }


    /// <summary>
    /// 游戏失败声音 
    /// </summary>
    public void PlayLost()
    {
        if (!GameR.bSound)
        {

            return;
        }
        niceAudio.clip = lost;
        niceAudio.Play();
    }

    /// <summary>
    /// 越狱失败声音 
    /// </summary>
    public void PlayLost1()
    {
        if (!GameR.bSound)
        {

            return;
        }
        niceAudio.clip = lost1;
        niceAudio.Play();
    }

    //空枪声音
    public void DryFire()
    {
        if (!GameR.bSound)
        {

            return;
        }
        // Plays only when commonAudio is silent, so repeated calls do not restart the click.
        if (!commonAudio.isPlaying)
        {
            commonAudio.clip = dryFire;
            commonAudio.Play();
        }
    }


    /// <summary>
    /// 危险声音
    /// </summary>
    public void PlayWarning()
    {
        if (!GameR.bSound)
        {

            return;
        }
        // Waits for silence on hitAudio, so it does not interrupt a playing hit or nice sound.
        if (!hitAudio.isPlaying)
        {
            hitAudio.clip = warning;
            hitAudio.Play();
        }
    }

    /// <summary>
    /// 最后一颗星 
    /// </summary>
    public void PlayOutStar()
    {
        if (!GameR.bSound)
        {

            return;
        }
        if (!dieAudio.isPlaying)
        {
            dieAudio.clip = outStar;
            dieAudio.Play();
        }
    }

    /// <summary>
    /// 闯关下一关按钮音效
    /// </summary>
    public void PlayContinue()
    {
        if (!GameR.bSound)
        {

            return;
        }
        // Interrupts anything playing on hitAudio.
        hitAudio.clip = cBtn;
        hitAudio.Play();
    }

    /// <summary>
    /// 僵尸模式僵尸自爆瞬间的音效
    /// </summary>
    public void PlayZExplosion()
    {
        if (!GameR.bSound)
        {

            return;
        }
        commonAudio2.clip = zExplosion;
        commonAudio2.Play();
    }

    /// <summary>
    /// 越狱场景back sound
    /// </summary>
    public void PlayBack()
    {
        if (!GameR.bSound)
        {

            return;
        }
        commonAudio.clip = back;
        commonAudio.Play();
    }

    /// <summary>
    /// 心跳声音
    /// </summary>
    public void PlayHeartBeat()
    {
        if (!GameR.bSound)
        {

            return;
        }
        // A beat is not restarted while one is still playing, so repeated calls give back-to-back
        // beats.
        if (!beatAudio.isPlaying)
        {
            beatAudio.clip = heartBeat;
            beatAudio.Play();
        }
    }

    /// <summary>
    /// 击杀n个僵尸播放的声音
    /// </summary>
    public void PlayCombo(int ci)
    {
        if (!GameR.bSound)
        {

            return;
        }
        Debug.Log(ci);
        // ci is used unchanged as the index, so it must lie between 0 and combo.Length-1.
        this.niceAudio.clip = combo[ci];
        this.niceAudio.Play();
    }

    void OnDestroy()
    {
        Debug.Log("Sound Clip Destroy");
        // Clears GamePlayR's reference, not this class's own static gameSoundResPlayR.
        GamePlayR.gameSoundResPlay = null;
    }

}
