/*
 * Runs the game's ads as one scene-persistent singleton, keeping an AdMob interstitial loaded and
 * reloading it after each close. The interstitial is shown once on its first load, and after that
 * only through counter or showAdMobIntertitial, with every fourth attempt using a Unity Ads
 * rewarded video instead. Update times a cooldown between player-requested videos on its own clock
 * t.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class AdsController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last AdsController to wake overwrites it.
    /// </summary>
    public static AdsController instance;
    private InterstitialAd interstitial;
    int count = 0;
    public GameObject noadswindow;

    public string adMobInterstitialID = "ca-app-pub-0000000000000000/0000000000";
    public string adMobInterstitialIDIos = "ca-app-pub-0000000000000000/0000000001";
    /// <summary>
    /// Starts far in the past so the first rewarded video is not blocked unless betweenAds is 500
    /// seconds or more.
    /// </summary>
    private float lastvideo = -500;
    int cnt=0;
    /// <summary>
    /// Seconds summed in Update; lastvideo, lastad and the cooldown all use this clock.
    /// </summary>
    float t = 0;
    float lastad;
    public float maxAdTime;
    public GameObject videoWait;
    public GameObject notLoaded;
    public float betweenAds;
    public Text Videotime;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        loadAdMobIntertitial();
    }

    #region InterstitalAds

    private void HandleInterstitialClosing(object sender, EventArgs args)
    {
        if (BubbleMaker.instance != null)
        {
            BubbleMaker.instance.firstIgnored = true;
        }
        if (BubbleMaker.instance != null)
        {
            StartCoroutine(BubbleMaker.instance.enablethrowing(0.2f));
        }
        // Only closing requests a new interstitial; leaving the app does not.
        RequestInterstitial();
    }
    private void HandleInterstitialLeaving(object sender, EventArgs args)
    {
        if (BubbleMaker.instance != null)
        {
            BubbleMaker.instance.firstIgnored = true;
        }
        if (BubbleMaker.instance != null)
        {
            StartCoroutine(BubbleMaker.instance.enablethrowing(0.2f));
        }
    }


    public void loadAdMobIntertitial()
    {
        RequestInterstitial();
    }

    public void counter(int step)
    {
        count += step;
        // With step 1, ads are tried at counts 3, 6 and 9; with step 2, count runs 2, 4, 6, so
        // only every third call tries one.
        if (count % 3 == 0)
            showAdMobIntertitial();
    }

    public void showAdMobIntertitial()
    {
        if (PlayerPrefs.HasKey("NoAds")&&PlayerPrefs.GetInt("NoAds") == 1)
        {
            return;
        }
        lastad = t;
        cnt++;
        // On attempts 2, 4 and 6 the no-ads window opens, and on attempts 4 and 8 a Unity rewarded
        // ad replaces the interstitial.
        if (cnt%2 == 0)
        {
            noadswindow.active = true;
        }
        if (cnt % 4 == 0)
        {
            BubbleMaker.instance.firstIgnored = true;
            UnityAds.instance.ShowRewardedAd();
        }
        else if (interstitial.IsLoaded())
        {
            Debug.Log("first ignored");
            interstitial.Show();
        }
    }

    #endregion

    #region RewardedVideo

    public void clickWatchVideo()
    {
        if (Advertisement.IsReady("rewardedVideo") && videoWait.active==false)
        {
            lastvideo = t;
            UnityAds.instance.IsReward = true;
            UnityAds.instance.ShowRewardedAd();
        }
    }

    #endregion

    void RequestInterstitial()
    {
        string adUnitId;
        // A non-empty ID from ReadFromTxt overrides the inspector ID.
        if (ReadFromTxt.instance._Interstitial != string.Empty)
        {
            adUnitId = ReadFromTxt.instance._Interstitial;
        }
        else
        {
            adUnitId = adMobInterstitialID;
        }

        // The ad shown before is released along with its handlers.
        if (interstitial != null)
            interstitial.Destroy();
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);

        interstitial.OnAdLeavingApplication += HandleInterstitialLeaving;
        interstitial.OnAdClosed += HandleInterstitialClosing;
        // Together with _FirstTime, this shows the first loaded interstitial at once.
        interstitial.OnAdLoaded += ShowADFirstTime;
    }

    private bool _FirstTime = true;
    private void ShowADFirstTime(object sender, EventArgs args)
    {
        if (_FirstTime)
        {
            _FirstTime = false;
            showAdMobIntertitial();
        }
    }

    public string inttoTime(float x)
    {
        // Truncates, then splits into minutes and seconds: 75.9 gives "01:15".
        int i = (int)x / 60;
        int j = (int)x - (i * 60);
        string res=string.Empty;
        if (i < 10)
        {
            res = "0" + i;
        }
        else
        {
            res = string.Empty + i;
        }
        res += ":";
        if (j < 10)
        {
            res = res + "0" + j;
        }
        else
        {
            res += j;
        }
        return res;
    }

    public void Update()
    {
        // During the cooldown the wait panel shows the remaining time and the not-loaded notice is
        // hidden. Afterwards the notice follows placement readiness.
        if (t> lastvideo + betweenAds)
        {
            videoWait.active = false;
        }
        else
        {
            videoWait.active = true;
            notLoaded.active = false;
            Videotime.text = inttoTime((lastvideo + betweenAds) - t);
        }
        if (videoWait.active==false)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                notLoaded.active = false;
            }
            else
            {
                notLoaded.active = true;
            }
        }
        // t advances after the checks, so they use the previous frame's time.
        t = t + Time.deltaTime;
    }
}
