/*
 * Copies the scene's shared components into static fields in Awake and starts the game once the
 * weapon manager exists. Awake reads all five components from the one object tagged "Games", so
 * that object must carry each of them. Update waits for GameR.weaponManager, hands the prefab
 * arrays to the managers once, and calls StartGame in the same frame.
 */
using UnityEngine;

public class GamePlayR : MonoBehaviour {

    public static GameResR gameRes; // Reference to all game resources
    public static MoveR move; // Reference to player move
    public static EffectsManagerR effectsManager; // Reference to Effects Manager
    public static ArmR arm;// Reference to Arm

    public static GameSoundResPlayR gameSoundResPlay = null;

    bool bStartGame;
    bool bGame;
    
	void Awake () {
        gameSoundResPlay = GameObject.FindGameObjectWithTag("Games").GetComponent<GameSoundResPlayR>();

		gameRes = GameObject.FindGameObjectWithTag("Games").GetComponent<GameResR>();
		move = GameObject.FindGameObjectWithTag("Games").GetComponent<MoveR>();

	    effectsManager = GameObject.FindGameObjectWithTag("Games").GetComponent<EffectsManagerR>();
        arm = GameObject.FindGameObjectWithTag("Games").GetComponent<ArmR>();
	}

    void Update()
    {

        // bGame latches, so the hand-off runs only once; GameR.mapManager and GameR.propManager
        // are dereferenced here and must already exist once weaponManager does.
        if (GameR.weaponManager != null && !bGame)
        {
            GameR.weaponManager.SetWeaponsPref(gameRes.weapons);

            GameR.mapManager.setMapsRref(gameRes.maps);

            GameR.propManager.SetDecoyPref(gameRes.decoy);

            bGame = true;

            bStartGame = true;
        }

        if(bStartGame)
        {
            bStartGame = false;
            GameR.gameManager.StartGame();
        }
    }
}
