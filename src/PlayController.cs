/*
 * Keeps hit points for player and enemy units, shows each as the fill amount of a child bar image,
 * and plays death animations. When a unit dies, the last living unit on its side, scanning from
 * the end of the array, is handed to BubbleMaker. Once a side has none left, a delayed coroutine
 * reports game over or a passed round to SceneManageri.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayController : MonoBehaviour {

	public GameObject[] players;
	public GameObject[] enemies;
	public float[] playersMaxHP;
	public float[] enemiesMaxHP;
	public float[] playersCurHP;
	public float[] enemiesCurHP;
	public float extramaxHp;
	public float extracurhp;
	public GameObject extraenemy;


	public static PlayController instance;



	public void damage(string id, float val){
		// The digit after the side letter picks the array slot, so "P2" hits players[2]. Ids that
		// start with anything but 'P' and match neither special id land on the enemies branch.
		int ind = id [1] - '0';
		if (id [0] == 'P') {
			playersCurHP[ind] -= val;
			players [ind].transform.Find ("fill").GetComponent<Image> ().fillAmount = playersCurHP [ind] / playersMaxHP [ind];
			if (playersCurHP [ind] <= 0)
				deathPlayer (ind);
		} else if (id == "E1-s" && extracurhp>0) {
			extracurhp-=val;
			Debug.Log (enemies[ind].transform.Find("fillstatic").name);
			enemies[ind].transform.Find("fillstatic").GetComponent<Image>().fillAmount = extracurhp / extramaxHp;
			if(extracurhp<=0)
			{
				enemies[ind].transform.Find("fillstatic").GetComponent<Image>().enabled=false;
				enemies[ind].transform.Find("HPstatic").GetComponent<Image>().enabled=false;
				enemies[ind].transform.Find("fill").GetComponent<Image>().enabled=true;
				enemies [ind].transform.Find ("HP").GetComponent<Image> ().enabled =true;
			}
		} else if (id == "EnemyBoat") {
			extracurhp -= val;
			extraenemy.transform.Find ("fill").GetComponent<Image> ().fillAmount = extracurhp / extramaxHp;
			if (extracurhp <= 0)
				extraenemy.transform.parent.gameObject.GetComponent<Animator> ().CrossFade ("BoatDeath", 0.1f);
		} else {
			enemiesCurHP[ind] -= val;
			enemies [ind].transform.Find ("fill").GetComponent<Image> ().fillAmount = enemiesCurHP [ind] / enemiesMaxHP [ind];
			if (enemiesCurHP [ind] <= 0)
				deathEnemy (ind);
		}
	}
	public void deathPlayer(int ind){
		players[ind].GetComponent<Animator> ().CrossFade ("death", 0.2f);
		// A player killed through damage already has HP at or below zero, so the scan skips it.
		for (int i = players.Length - 1; i >= 0; i--) {
			if (playersCurHP [i]>0) {
				BubbleMaker.instance.gun=players[i].transform.Find("Gun").gameObject;
				return;
			}
		}
		StartCoroutine (gameover (.5f));
	}
	/// <summary>
	/// "E1" and "E0" are not the special ids, so both go through the plain enemy branch.
	/// </summary>
	public void deathboatGuys(){
		damage ("E1", 1000);
		damage ("E0", 1000);
	}
	public void deathEnemy(int ind){
		enemies[ind].GetComponent<Animator> ().CrossFade ("death", 0.2f);
		for (int i = enemies.Length - 1; i >= 0; i--) {
			if (enemiesCurHP [i]>0) {
				BubbleMaker.instance.enemy = enemies[i].GetComponent<BotThrows>();
				return;
			}
		}
		StartCoroutine (passedAfter (1));
	}
	public IEnumerator passedAfter(float t){
		yield return new WaitForSeconds (t);
		SceneManageri.instance.tourPassed ();
	}
	public IEnumerator gameover(float t){
		yield return new WaitForSeconds (t);
		SceneManageri.instance.GameOver ();
	}
	public bool isPlayerAlive(int ind){
		if (playersCurHP [ind]<=0)
			return false;
		return true;
	}

	void Start (){
		instance = this;
			
	}

	void Update (){
	}
}
