/*
 * Five-star rating prompt: hovering star ind lights the stars up to it and dims the rest, and
 * clicking a high star opens the market page for bundle, saves rated, grants 200 money and hides
 * the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUs : MonoBehaviour {
	public Sprite onn;
	public Sprite off;
	public Image[] stars;
	public string bundle;


	public void onEnterTouch(int ind)
	{

		for (int i = 0; i <= ind; i++)
		{
			stars[i].sprite = onn;
		}

		// The fixed bound 5 requires stars to hold five images.
		for (int i = ind + 1; i < 5; i++)
		{
			stars[i].sprite = off;
		}
	}


	public void onClickTouch(int ind)
	{
		// ind is zero-based, so only the fourth and fifth stars count.
		if (ind >= 3)
		{
			Application.OpenURL("market://details?id=" + bundle);
			PlayerPrefs.SetInt("rated", 1);
			playerManager.instance.increaseMoney(200);
			gameObject.active = false;
		}
	}

	void Start () {
		if (!PlayerPrefs.HasKey("rated"))
		{
			PlayerPrefs.SetInt("rated", 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
