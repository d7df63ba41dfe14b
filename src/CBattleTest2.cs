/*
 * Holds two object references and survives scene loads; Update does nothing.
 */
using UnityEngine;


public class CBattleTest2 : MonoBehaviour {
	public GameObject MemTarget;
	public GameObject MemMyObj;
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
	void Update () {
	}
}
