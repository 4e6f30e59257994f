/*
 * Shows exactly one boat: Start and upd both hide every entry in boats, then show the one at
 * playerManager's currentBoatInd, or index 0 when no playerManager instance exists.
 */
using UnityEngine;
using ProgressBar;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

public class BoatChanger : MonoBehaviour {

	public GameObject[] boats;
	public static BoatChanger instance;

	
	void Start () {
		instance = this;
		int x;
		if (playerManager.instance == null) {
			x = 0;
		} else {
			x = playerManager.instance.currentBoatInd;
		}

		for (int i = 0; i < boats.Length; i++) {
			boats[i].active = false;
		}
		// currentBoatInd must be a valid index into boats.
		boats [x].active = true;
	}

	public void upd()
	{
		int x;
		if (playerManager.instance == null) {
			x = 0;
		} else {
			x = playerManager.instance.currentBoatInd;
		}
		
		for (int i = 0; i < boats.Length; i++) {
			boats[i].active = false;
		}
		boats [x].active = true;
	}

	void Update () {}
}
