/*
 * Fetches text from URL at startup and stores it in _Interstitial, starting another fetch whenever
 * the response is empty.
 */
using UnityEngine;
using System.Collections;

public class ReadFromTxt : MonoBehaviour {
	public static ReadFromTxt instance;
	public string URL;
	public string URL_IOS;

	[HideInInspector]
	public string _Interstitial = string.Empty;
	[HideInInspector]
	 public string _BundleIDForAd = string.Empty;

	void Awake()
	{
		// Assigned in Awake so that other scripts can already use instance in their Start.
		instance = this;
	}

	public void Start()
	{
		StartCoroutine(Check());
		
	}

	IEnumerator Check()
	{
		WWW w = new WWW(URL);
		yield return w;
		if (w.text != null && w.text.Length >0)
		{
			_Interstitial = w.text;
		}
		else
		{
			StartCoroutine(Check());
		}
	}
}
