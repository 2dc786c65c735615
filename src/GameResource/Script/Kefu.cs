/// <summary>
/// Toggles a panel together with the cover, switching to the KEFU state on show and restoring the
/// saved state on hide; clicking "XSprite" closes it.
/// </summary>
public class Kefu : UnityEngine.MonoBehaviour
{
    public static Kefu kefuScript;
    public UnityEngine.Transform kefuObj;
    GameState preSta;

    void Awake()
    {
        kefuScript = this;
    }

    // Use this for initialization
    void Start () 
	{
	
	}

    public void ShowKefu(bool bShow)
    {
        if (bShow)
        {
			this.kefuObj.gameObject.SetActive (true);
			Cover.coverScript.ShowCover (true);
            // preSta is only set on show, so a hide before any show restores the enum's default
            // value.
            preSta = GameR.gameState;
            GameR.SetGameState(GameState.KEFU);
        }
        else
        {
			this.kefuObj.gameObject.SetActive (false);
            Cover.coverScript.ShowCover(false);
            GameR.SetGameState(preSta);
        }
    }

	// Update is called once per frame
	void Update () 
	{
	
	}

    public void KefuResponse() 
    {
        string btnName = BtnClick.btnName;
        switch (btnName)
        {
            case "XSprite":
                BtnClick.bPlayBtn = false;
                GameSoundResR.gameSoundRes.PlayBack();
                ShowKefu(false);
                break;
            default:
                break;
        }
    }

}
