/*
 * Holds the game's shared static state. On Awake it builds the manager singletons and links scene
 * components found by tag. Manager fields are created only when null, so they outlive scene
 * objects and later Awake calls reuse them. gameSoundRes and purchase are looked up again on every
 * Awake. Sensitivity is read from and written to PlayerPrefs under sensitivityStr.
 */
using UnityEngine;
using System.Collections;

public class GameR : MonoBehaviour {
	public static GameState gameState = GameState.MODE;
	public const string sensitivityStr = "sensitivity";
	public static string codePart = "U3";
	public static bool bSound=true;
    public static float fov = 30;
    public static float fovmin = 5;
    public static float fovmax = 50;
    public static float sensitivityValue = 0.35f;
	public static Purchase purchase = null;
	public static MapManagerR mapManager = null;
    public static WeaponManagerR weaponManager = null;
    public static PropManagerR propManager = null;
    public static ModeManagerR modeManager = null;
    public static GameManagerR gameManager = null;
    public static GameSoundResR gameSoundRes = null;
    public const string packageName = "com.d3.snipertp";
    public static AsyncOperation async;
    public static Hashtable gameStateHashtable = new Hashtable();
    public static bool bBackGameState = false;
    public static GameManagerInterface gameManagerInterface = new GameManagerInterface();
    public static void SetGameState(GameState gs)
	{
		gameState = gs;
	}
	void Awake()
	{
        // When this check returns false, nothing below runs and every manager and link stays as it
        // was.
        if (!U3dCallAndroid.c())
        {
            return;
        }
	    if (mapManager == null)
	    {
            mapManager = new MapManagerR();
        }
        if (weaponManager == null)
        {
            weaponManager = new WeaponManagerR();
        }
        if (propManager == null)
        {
            propManager = new PropManagerR();
        }
        if (modeManager == null)
        {
            modeManager = new ModeManagerR();
        }
        // modeManager must already exist here, because the GameManagerR constructor may call
        // GameR.modeManager.setCurMode.
        if (gameManager == null)
        {
            gameManager = new GameManagerR();
        }
		// Needs an object tagged Games with a GameSoundResR and one tagged AndroidToU3d with a
		// Purchase; otherwise GetComponent is called on null and Awake throws.
		gameSoundRes = GameObject.FindGameObjectWithTag("Games").GetComponent<GameSoundResR>();
		sensitivityValue = PreviewLabs.PlayerPrefs.GetFloat(sensitivityStr,0.35f);
		purchase = GameObject.FindGameObjectWithTag("AndroidToU3d").GetComponent<Purchase>();
		if(PlayerRManager.player ==null)
		{
			PlayerRManager.player = new PlayerR();
		}
	}
	
	// Update is called once per frame
	void Update () {
       
    }
	
	public static void SetSensitivityValue(float sv)
	{
		sensitivityValue = sv;
        PreviewLabs.PlayerPrefs.SetFloat(sensitivityStr,sv);
        // Flushing at once keeps the new value even if nothing else saves the preferences later.
        PreviewLabs.PlayerPrefs.Flush();
	}
}
