/*
 * Drives the menu panels and scene loading from one object that survives scene loads and is
 * reached through a static instance. Public methods toggle panels, spend or award money through
 * playerManager, and write the "maxlevel" preference that gates which levels can be loaded. Scene
 * loads run as coroutines on this object: each shows a loading panel for the level's tour, waits
 * for the load, then after one second swaps the main menu for the in-game menu. Levels come in
 * tours of three, and scene N belongs to tour (N-1)/3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneManageri : MonoBehaviour {
	public static SceneManageri instance;
	public int[] moneyForPassLevel;
	public int[] moneyForOpeningLevels;
	public GameObject mainmenu;
	public GameObject ingamemenu;
	public GameObject gameOver;
	public GameObject tourpassed;
	public GameObject buyGolds;
	public GameObject Shop;
	public GameObject buynoads;
	public GameObject rateUS;
	public GameObject notEnoughMoney;
	public Image image;
	public Sprite audioOn;
	public Sprite audioOff;
	public GameObject[] loadings;
	void Start () {
		// Coroutines run on this component, so keeping it alive lets a load coroutine finish after
		// the old scene unloads.
		DontDestroyOnLoad (gameObject);
		instance = this;
	}
	public void clickAudio()
	{
		if (BubbleMaker.instance!=null) {
			BubbleMaker.instance.firstIgnored = true;

		}
		if(BubbleMaker.instance!=null)
		StartCoroutine (BubbleMaker.instance.enablethrowing (.5f));
		if (!AudioFixer.instance.audioON) {
			AudioFixer.instance.audioON = true;
			image.sprite = audioOn;
		} else {
			AudioFixer.instance.audioON = false;
			image.sprite = audioOff;
		}
	}
	public void closeNotEnoughMoney()
	{
		notEnoughMoney.SetActive (false);
	}
	public void openLevel(int ind)
	{
		if (playerManager.instance.Money >= moneyForOpeningLevels [ind]) {
			playerManager.instance.decreaseMoney (moneyForOpeningLevels [ind]);

			// Sets maxlevel to the first level of the bought tour; for example, ind 1 gives 4.
			PlayerPrefs.SetInt ("maxlevel", ind*3+1);
			playerManager.instance.fillStars ();
		} else {
			notEnoughMoney.SetActive (true);
		}
	}
	public void loadTourLevel(int ind)//ind 0-1-2 tour
	{
		Time.timeScale = 1;
		// A tour whose levels are all unlocked loads its last level, so tour 0 with maxLevel 5
		// loads scene 3.
		if (ind == 0&&playerManager.instance.maxLevel>3) {
			StartCoroutine (SceneLoadCallback (3));

			return;
		}
		if (ind == 1&&playerManager.instance.maxLevel>6) {
			StartCoroutine (SceneLoadCallback (6));

			return;
		}
		if (ind == 2&&playerManager.instance.maxLevel>9) {
			StartCoroutine (SceneLoadCallback (9));

			return;
		}
		// Otherwise maxLevel is loaded only if it lies inside the tour, such as 4 to 6 for ind 1.
		// If neither case holds, nothing loads.
		if (playerManager.instance.maxLevel >= ind * 3 + 1 && playerManager.instance.maxLevel <= ind * 3 + 3) {
			StartCoroutine (SceneLoadCallback (playerManager.instance.maxLevel));



			return;

		}
	
	}
	public void changeScene(int ind)
	{ Time.timeScale = 1;
		StartCoroutine(SceneLoadCallback(ind));

	}
	IEnumerator SceneLoadCallback(int scene)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync (scene);
		// Picks the loading panel by tour, so scene 5 uses panel 1. For scene 0, (0-1)/3 truncates
		// to 0.
		loadings [(scene - 1) / 3].SetActive (true);
		while(operation.progress<=0.89f) yield return null;
		// Yielding a plain bool only waits one frame, whatever its value.
		yield return operation.isDone;
		yield return CameraFollower.instance != null;
		StartCoroutine (disableafter (1f, scene));
	}
	IEnumerator disableafter(float t,int x)
	{yield return new WaitForSeconds (t);
		mainmenu.SetActive (false); ingamemenu.SetActive (true);
		loadings [(x - 1) / 3].SetActive (false);
	}
	public void GameOver()
	{
		gameOver.SetActive (true); tourpassed.SetActive (false); buyGolds.SetActive (false);
		if (PlayerPrefs.GetInt ("rated") == 0)
			rateUS.SetActive (true);
	}
	public void TryAgain()
	{	
		// int.Parse throws unless the active scene's name is numeric. Name plus one is passed as
		// the build index to load.
		changeScene (int.Parse(SceneManager.GetActiveScene().name) + 1);
		gameOver.SetActive (false);tourpassed.SetActive (false);buyGolds.SetActive (false);
		AdsController.instance.counter (2);
	}
	public void tourPassed()
	{Time.timeScale = 1f;
		gameOver.SetActive (false); tourpassed.SetActive (true);buyGolds.SetActive (false);
		// A replayed level keeps the progress already made beyond it.
		if (SceneManager.GetActiveScene().buildIndex+1 > PlayerPrefs.GetInt ("maxlevel"))
			PlayerPrefs.SetInt ("maxlevel",SceneManager.GetActiveScene().buildIndex+1);
		playerManager.instance.fillStars ();
		// Rewards are indexed from zero, so build index 1 reads entry 0.
		playerManager.instance.increaseMoney (moneyForPassLevel [SceneManager.GetActiveScene ().buildIndex - 1]);
		AdsController.instance.counter (2);
	}
	public void nextTour()
	{
		changeScene (int.Parse(SceneManager.GetActiveScene().name) + 2);
		gameOver.SetActive (false);tourpassed.SetActive (false);buyGolds.SetActive (false);
	}
	public void homeMenu()
	{mainmenu.SetActive (true);ingamemenu.SetActive (false);
		gameOver.SetActive (false);tourpassed.SetActive (false);buyGolds.SetActive (false);AdsController.instance.counter (1);
	}
	public void openShop()
	{
		if (BubbleMaker.instance!=null) {
			BubbleMaker.instance.firstIgnored = true;

		}

		Shop.SetActive (true);
	}
	public void closeShop()
	{ Time.timeScale = 1;
		Shop.SetActive (false);
		if (BubbleMaker.instance!=null) {
			BubbleMaker.instance.firstIgnored = true;

		}
		if(BubbleMaker.instance!=null)
		StartCoroutine (BubbleMaker.instance.enablethrowing (.2f));
	
	}
	public void closeRateus()
	{ Time.timeScale = 1;
		rateUS.SetActive (false);
	
	}
	public void BuyGolds()
	{
		buyGolds.SetActive (true);

	}
	public void BuyGoldsClose()
	{
		buyGolds.SetActive (false);
	
	}
	public void closenoads()
	{
		buynoads.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
