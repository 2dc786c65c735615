using UnityEngine;

/// <summary>
/// Holds the upgrade effect prefab. Start publishes the instance as gameEfRes.
/// </summary>
public class GameEfResR : MonoBehaviour {	
	
	public Transform upgradeEf;
	
	public static GameEfResR gameEfRes;
	
	// Use this for initialization
	void Start () {
		gameEfRes=this;
	}
}
