/*
 * Holds inspector-assigned prefabs, effects and materials for the scene and runs no logic itself;
 * GamePlayR reads it and passes weapons, maps and decoy on to the managers.
 */
using UnityEngine;

public class GameResR : MonoBehaviour {
    public GameObject[] weapons;

	public GameObject[] maps;

	public GameObject hitWallEffect;
    public GameObject bloodOutEffectGreen;
	public GameObject bloodOutEffectRed;
    public GameObject playerbloodOutEffect;
	
	public ParticleSystem fireEffect;
	
	public GameObject zombieDieExplosion;

    public GameObject decoy;

    public Transform shootLine;

    public GameObject[] bombs;

    public static string c = "ZT";

    public Material skybox1;

    public Transform playerObj;




	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnDestroy()
    {
    }
}
