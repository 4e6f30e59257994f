/*
 * Runs the game through its host under xUnit and checks the scene objects and the captured console
 * text after scripted input. The constructor redirects the console and then starts the host, and
 * xUnit builds a new instance for each test, so Host.Start runs again before every test. Run hands
 * command lines to Host.Execute, and Level and Throw chain such commands into the common opening
 * of a match. Find, NewestBall and State read objects from PlayerLoop.objects, while Count reads
 * the captured lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using EasyWater2D;
using ProgressBar.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, then plays it with the example's commands and
/// reads what the scene shows. The sounds, ads, pages and pushes are read from what they print.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Set before Host.Start so that whatever starting prints is captured too;
        // PushStartsWithTheAppId finds its line with nothing run but this constructor.
        Console.SetOut(output);
        Host.Start("", null);
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Execute(line);
    }

    static GameObject Find(string name)
    {
        // PlayerLoop.objects grows in creation order and drops killed objects, so Last gives the
        // most recent live object of that name; with no match Last throws
        // InvalidOperationException.
        return PlayerLoop.objects.Last(o => o.name == name);
    }

    static GameObject NewestBall()
    {
        // A ball is any active object carrying a Damage component, and the last one is the most
        // recently thrown.
        return PlayerLoop.objects.Last(o => o.activeInHierarchy && o.GetComponent<Damage>() != null);
    }

    static string State(string name)
    {
        // Reads the Animator's state string, which the tests compare with values such as "hit",
        // "throw" or "death".
        return Find(name).GetComponent<Animator>().state;
    }

    // Into the first level, until the camera has reached the player's side.
    static void Level()
    {
        // In TheCameraPansToWhoseTurnItIsAndShakesBackToRest the camera settles after 1.8 s plus 1
        // s, so 3 s leaves it at rest.
        Run("call SceneManageri loadTourLevel 0", "wait 3");
    }

    // A 450-pixel drag up and right of P1's gun: 45 degrees, power 0.71.
    static void Throw()
    {
        Run("press 1260 1140", "release");
    }

    int Count(string text)
    {
        // Counts lines starting with the text, so a prefix such as "[ad]" counts every kind of ad
        // line, and lines printed since construction are included.
        return output.ToString().Split('\n').Count(line => line.StartsWith(text));
    }

    [Fact]
    public void ADragAimsAndReleaseThrowsTheChosenBall()
    {
        Level();
        // This is exactly the 50 that clickBuyBalls 1 costs, as the drop from 1000 to 950 in
        // BallsBoatsAndStarsFollowMoneyAndProgress shows.
        playerManager.instance.Money = 50;
        Run("call playerManager clickBuyBalls 1", "call playerManager clickBall2 1", "wait 0.2", "press 1260 1140");
        Transform gun = BubbleMaker.instance.gun.transform;
        // A press without a release already aims: the gun's second child shows the power as its
        // fill, and the gun turns to the drag's angle.
        Assert.Equal(0.707f, gun.GetChild(1).GetComponent<Image>().fillAmount, 3);
        Assert.Equal(45f, gun.rotation.eulerAngles.z, 3);

        Run("release");
        GameObject ball = NewestBall();
        Assert.Equal("Ball1(Clone)", ball.name);
        // 12.5 on each axis is a speed of about 17.68 along 45 degrees.
        Assert.Equal(12.5f, ball.GetComponent<Rigidbody2D>().velocity.x, 2);
        Assert.Equal(12.5f, ball.GetComponent<Rigidbody2D>().velocity.y, 2);
        Assert.Same(ball, CameraFollower.instance.followTo);
        Assert.Equal(1, CameraFollower.instance.playersTurn);
        // The single ball of kind 1 bought above is used up by this throw.
        Assert.Equal(0, playerManager.instance.BallsLeft[1]);
        Assert.Equal(1, Count("[sound] playerThrow"));
    }

    [Fact]
    public void ATouchAimsAndThrowsLikeTheMouse()
    {
        Level();
        // Touches are set on Input directly and frames are run by hand: Began aims on the first
        // frame, and Ended throws on the next.
        Input.touches.Add(new Touch { position = new Vector2(1260, 1140), phase = TouchPhase.Began });
        PlayerLoop.RunFrame();
        Assert.Equal(0.707f, BubbleMaker.instance.gun.transform.GetChild(1).GetComponent<Image>().fillAmount, 3);
        Input.touches[0] = new Touch { position = new Vector2(1260, 1140), phase = TouchPhase.Ended };
        PlayerLoop.RunFrame();
        Assert.Equal(12.5f, NewestBall().GetComponent<Rigidbody2D>().velocity.x, 2);
    }

    [Fact]
    public void ARestingBallIsRemovedAndTheBotThrowsBack()
    {
        Level();
        Throw();
        GameObject ball = NewestBall();
        // A ball that hits nothing is expected to be gone 6.1 s after the throw, with one
        // "dissapear" sound line.
        Run("wait 6.1");
        Assert.True(ball == null);
        Assert.Equal(1, Count("[sound] dissapear"));

        // 2.4 s later E1 has thrown back: its ball flies toward negative x and the turn value is
        // -1.
        Run("wait 2.4");
        Assert.Equal("throw", State("E1"));
        Assert.Equal("EnemyBall(Clone)", NewestBall().name);
        Assert.True(NewestBall().GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(-1, CameraFollower.instance.playersTurn);
        Assert.Equal(1, Count("[sound] enemyThrow"));
    }

    [Fact]
    public void AHitCharacterLosesHitPointsByDamageAndSpeed()
    {
        Level();
        Throw();
        Run("wait 0.1");
        GameObject ball = NewestBall();
        ball.transform.position = ball.transform.position + new Vector3(0.5f, 0, 0);
        Run("wait 0.3", "hit E0");

        // 0.5 units in 0.3 s: the multiplier is 1 + the fourth root of 0.25.
        float hp = PlayController.instance.enemiesCurHP[0];
        // 50 × 1.7071 = 85.36, so about 14.64 hit points remain and the bar's fill is expected
        // near 0.146.
        Assert.Equal(100 - 50 * 1.7071f, hp, 2);
        Assert.Equal(hp / 100, Find("E0").transform.Find("fill").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("hit", State("E0"));
        Assert.True(ball == null);
        // The one hit is expected to leave two splash clones.
        Assert.Equal(2, PlayerLoop.objects.Count(o => o.name == "Splash(Clone)"));
    }

    [Fact]
    public void ABirdHitOnThePlayersThrowDiesAndPays()
    {
        Level();
        Throw();
        // Hit during the player's throw, the bird pays 20 and is gone from the scene within 3 s.
        Run("hit Bird");
        Assert.Equal("death", State("Bird"));
        Assert.Equal(20, playerManager.instance.Money);
        Assert.Equal(1, Count("[sound] bird"));
        Assert.Equal(1, Count("[sound] bounce"));
        Run("wait 3");
        Assert.DoesNotContain(PlayerLoop.objects, o => o.name == "Bird");
    }

    [Fact]
    public void AnExplosiveBallShakesTheCameraAndIsGone()
    {
        Level();
        playerManager.instance.Money = 100;
        Run("call playerManager clickBuyBalls 2", "call playerManager clickBall2 2", "wait 0.2");
        Throw();
        Run("hit Boat");
        // The Shake object is already off its rest offset right after the blast.
        Assert.NotEqual(0f, Find("Shake").transform.localPosition.sqrMagnitude);
        Assert.Equal(1, Count("[sound] explosion"));
        Assert.Contains(PlayerLoop.objects, o => o.name == "Explosion(Clone)");
        Run("wait 0.2");
        Assert.Equal(1, Count("[sound] dissapear"));
        Assert.DoesNotContain(PlayerLoop.objects, o => o.name == "Ball2(Clone)");
    }

    [Fact]
    public void APlainBallBouncesAndTheBorderRemovesIt()
    {
        Level();
        Throw();
        // After bouncing off Boat and hitting Border, the ball still exists at 0.8 s and is gone
        // by 1.1 s.
        Run("hit Boat", "hit Border", "wait 0.8");
        Assert.Equal(1, Count("[sound] bounce"));
        Assert.Equal("Ball0(Clone)", NewestBall().name);
        Run("wait 0.3");
        Assert.Equal(1, Count("[sound] dissapear"));
        Assert.DoesNotContain(PlayerLoop.objects, o => o.name == "Ball0(Clone)");
    }

    [Fact]
    public void DeadPlayersHandTheGunOnAndTheLastEndsTheGame()
    {
        Level();
        // A damage of 100 is expected to kill P1 outright; the gun passes to P0, and GameOver
        // stays hidden while a player lives.
        PlayController.instance.damage("P1", 100);
        Assert.Equal("death", State("P1"));
        Assert.Same(Find("P0").transform.Find("Gun").gameObject, BubbleMaker.instance.gun);
        Assert.False(Find("GameOver").active);

        PlayController.instance.damage("P0", 100);
        // GameOver and RateUs appear within 0.6 s of the last player's death.
        Run("wait 0.6");
        Assert.True(Find("GameOver").active);
        Assert.True(Find("RateUs").active);
    }

    [Fact]
    public void DeadEnemiesHandTheThrowOnAndTheLastPassesTheTour()
    {
        Level();
        PlayController.instance.damage("E1", 100);
        Assert.Same(Find("E0").GetComponent<BotThrows>(), BubbleMaker.instance.enemy);

        PlayController.instance.damage("E0", 100);
        // 1.1 s after the last enemy dies the tour is passed: maxlevel becomes 2, the money is
        // 100, Level1 is lit and Level2 is not.
        Run("wait 1.1");
        Assert.True(Find("TourPassed").active);
        Assert.Equal(2, PlayerPrefs.GetInt("maxlevel"));
        Assert.Equal(100, playerManager.instance.Money);
        Assert.Equal("levelOn", Find("Level1").GetComponent<Image>().sprite.name);
        Assert.Equal("levelOff", Find("Level2").GetComponent<Image>().sprite.name);

        // Passing it again keeps the progress already made beyond it.
        PlayerPrefs.SetInt("maxlevel", 5);
        SceneManageri.instance.tourPassed();
        Assert.Equal(5, PlayerPrefs.GetInt("maxlevel"));
    }

    [Fact]
    public void TheShieldAndTheEnemyBoatShareTheirHitPoints()
    {
        Level();
        PlayController play = PlayController.instance;
        Transform e1 = Find("E1").transform;
        // A shield hit of 150 leaves E1 at 100 and swaps the bars: fillstatic is off and fill is
        // on.
        play.damage("E1-s", 150);
        Assert.Equal(100, play.enemiesCurHP[1]);
        Assert.False(e1.Find("fillstatic").GetComponent<Image>().enabled);
        Assert.True(e1.Find("fill").GetComponent<Image>().enabled);

        // A broken shield lets the hit through to E1; the boat, at 0 too, sinks at once.
        play.damage("E1-s", 30);
        Assert.Equal(70, play.enemiesCurHP[1]);
        play.damage("EnemyBoat", 1);
        Assert.Equal("BoatDeath", State("EnemyBoat"));
        Run("wait 0.6");
        // 0.6 s after the boat sinks every enemy is expected at 0 or below, and 1.1 s more passes
        // the tour.
        Assert.All(play.enemiesCurHP, hp => Assert.True(hp <= 0));
        Run("wait 1.1");
        Assert.True(Find("TourPassed").active);
    }

    [Fact]
    public void TheCameraPansToWhoseTurnItIsAndShakesBackToRest()
    {
        Run("call SceneManageri loadTourLevel 0");
        CameraFollower follower = CameraFollower.instance;
        // cameraState is 1 right after the load, 0 after 1.8 s and -1 after another 1 s, back at x
        // = 0.
        Assert.Equal(1, follower.cameraState);
        Run("wait 1.8");
        Assert.Equal(0, follower.cameraState);
        Run("wait 1");
        Assert.Equal(-1, follower.cameraState);
        Assert.Equal(0, follower.transform.position.x);

        CameraControl control = CameraControl.instance;
        // The move to y = 2 ends within 0.5 s, after which CameraControl reports not moving and
        // has disabled itself.
        control.Move(0, 2);
        Run("wait 0.5");
        Assert.Equal(2, follower.transform.position.y);
        Assert.False(control.IsMoving);
        Assert.False(control.enabled);

        Transform shake = Find("Shake").transform;
        // A shake started through CameraControl ends within 1 s, leaving Shake at a zero offset
        // and the control disabled.
        control.Shake(0.4f, 9, 20);
        Run("wait 1");
        Assert.Equal(0, shake.localPosition.sqrMagnitude);
        Assert.False(control.enabled);

        // Setting CameraShake's duration directly also shakes: the offset is non-zero 0.1 s in and
        // zero again 0.5 s later.
        follower.GetComponent<CameraShake>().shakeDuration = 0.5f;
        Run("wait 0.1");
        Assert.NotEqual(0, shake.localPosition.sqrMagnitude);
        Run("wait 0.5");
        Assert.Equal(0, shake.localPosition.sqrMagnitude);
    }

    [Fact]
    public void MenusOpenToursLoadLevelsAndMoveBetweenThem()
    {
        Run("call SceneManageri openLevel 1");
        // With no money, opening tour 1 shows NotEnoughMoney instead.
        Assert.True(Find("NotEnoughMoney").active);
        Run("call SceneManageri closeNotEnoughMoney");
        Assert.False(Find("NotEnoughMoney").active);
        playerManager.instance.Money = 300;
        Run("call SceneManageri openLevel 1");
        // With 300, the unlock takes all of it and stores maxlevel 4.
        Assert.Equal(0, playerManager.instance.Money);
        Assert.Equal(4, PlayerPrefs.GetInt("maxlevel"));

        Run("call SceneManageri loadTourLevel 1");
        // The loading window shows at once, and the scene with build index 4 is active 1.1 s
        // later.
        Assert.True(Find("Loading1").active);
        Run("wait 1.1");
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Find("Loading1").active);
        Assert.False(Find("MainMenu").active);
        Assert.True(Find("InGameMenu").active);

        CameraFollower before = CameraFollower.instance;
        Run("call SceneManageri TryAgain", "wait 0.1");
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        // TryAgain reloads the same build index, and the old CameraFollower now compares equal to
        // null because the load destroyed it.
        Assert.True(before == null);
        Run("call SceneManageri nextTour", "wait 0.1");
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Run("call SceneManageri homeMenu");
        Assert.True(Find("MainMenu").active);
        Assert.False(Find("InGameMenu").active);

        // Each triple gives the opening command, the closing command and the window they toggle;
        // the GameOver command opens RateUs.
        foreach (var (open, close, window) in new[] { ("openShop", "closeShop", "Shop"), ("BuyGolds", "BuyGoldsClose", "BuyGolds"), ("GameOver", "closeRateus", "RateUs") })
        {
            Run("call SceneManageri " + open);
            Assert.True(Find(window).active);
            Run("call SceneManageri " + close);
            Assert.False(Find(window).active);
        }
    }

    /// <summary>
    /// Each row gives the tour asked for, the stored maxlevel, and the build index expected to be
    /// active after one 0.1 s wait.
    /// </summary>
    [Theory]
    [InlineData(0, 5, 3)] // a tour already passed replays its last level
    [InlineData(1, 8, 6)]
    [InlineData(2, 8, 8)] // the tour being played loads the level reached
    [InlineData(2, 10, 9)] // after the last level
    [InlineData(1, 2, 0)] // a tour not reached loads nothing
    public void LoadTourLevelPicksTheLevelByProgress(int tour, int maxLevel, int scene)
    {
        PlayerPrefs.SetInt("maxlevel", maxLevel);
        playerManager.instance.fillStars();
        Run("call SceneManageri loadTourLevel " + tour, "wait 0.1");
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BallsBoatsAndStarsFollowMoneyAndProgress()
    {
        playerManager player = playerManager.instance;
        // A first start holds 1000 balls of kind 0 and none of kinds 1 and 2, no money, and
        // maxlevel 1.
        Assert.Equal(new[] { 1000, 0, 0 }, player.BallsLeft);
        Assert.Equal(0, player.Money);
        Assert.Equal(1, player.maxLevel);
        // Choosing a kind not yet bought opens the shop and keeps kind 0 chosen.
        Run("call playerManager clickBall2 1");
        Assert.True(Find("Shop").active);
        Assert.Equal(0, player.choosenBallInd);

        player.Money = 1000;
        Run("call playerManager clickBuyBalls 1", "call playerManager clickBall2 1");
        Assert.Equal(950, player.Money);
        Assert.Equal(1, PlayerPrefs.GetInt("ball1"));
        Assert.Equal(1, player.choosenBallInd);
        Assert.True(player.choosenBallBorder[1].enabled);
        Assert.False(player.choosenBallBorder[0].enabled);

        Level();
        // Upgrading the boat takes the money from 950 to 750, stores boat 1 and swaps Boat0 for
        // Boat1.
        Run("call playerManager clickUpgradeBoat");
        Assert.Equal(750, player.Money);
        Assert.Equal(1, PlayerPrefs.GetInt("boat"));
        Assert.Equal("boat1", player.boat.sprite.name);
        Assert.True(Find("Boat1").active);
        Assert.False(Find("Boat0").active);

        PlayerPrefs.SetInt("maxlevel", 5);
        // With maxlevel 5 the level icons are lit up to Level4, and Level5 is not.
        player.fillStars();
        Assert.Equal("levelOn", Find("Level4").GetComponent<Image>().sprite.name);
        Assert.Equal("levelOff", Find("Level5").GetComponent<Image>().sprite.name);
        Assert.False(Find("Unlock1").active);
        Assert.True(Find("Unlock2").active);
        Assert.True(Find("Stars1").active);
        Assert.True(Find("Socket2").active);
    }

    [Fact]
    public void MoneyIsCreditedAtMostOnceASecond()
    {
        playerManager player = playerManager.instance;
        player.increaseMoney(10);
        // The second credit within the same second is dropped, so the total is 10, not 20.
        player.increaseMoney(10);
        Assert.Equal(10, player.Money);
        Run("wait 1.1");
        // After 1.1 s a new credit counts again, and the stored money reaches 20.
        player.increaseMoney(10);
        Assert.Equal(20, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void RatingLightsStarsAndOnlyFourOrFivePays()
    {
        RateUs rate = Find("RateUs").GetComponent<RateUs>();
        Find("RateUs").SetActive(true);
        // Index 2 lights three stars, since the indices start at 0.
        Run("call RateUs onEnterTouch 2");
        Assert.Equal(new[] { "starOn", "starOn", "starOn", "starOff", "starOff" }, rate.stars.Select(s => s.sprite.name));
        // Three stars pay nothing and keep the window open, while index 3, four stars, opens the
        // store page, pays 200, stores rated and closes the window.
        Run("call RateUs onClickTouch 2");
        Assert.Equal(0, playerManager.instance.Money);
        Assert.True(Find("RateUs").active);

        Run("call RateUs onClickTouch 3");
        Assert.Equal(1, Count("[open] market://details?id=com.example.throwing"));
        Assert.Equal(200, playerManager.instance.Money);
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Assert.False(Find("RateUs").active);
    }

    [Fact]
    public void TheAdCounterShowsInterstitialsTheNoAdsWindowAndVideos()
    {
        Level();
        // Entering the level has already shown one interstitial.
        Assert.Equal(1, Count("[ad] interstitial"));
        AdsController ads = AdsController.instance;
        ads.counter(2);
        Assert.Equal(1, Count("[ad] interstitial"));
        // counter(2) shows nothing, while counter(1) shows a second interstitial and the NoAds
        // window.
        ads.counter(1);
        Assert.Equal(2, Count("[ad] interstitial"));
        Assert.True(Find("NoAds").active);
        Run("call SceneManageri closenoads", "wait 0.1");
        Assert.False(Find("NoAds").active);
        ads.counter(3);
        Assert.Equal(3, Count("[ad] interstitial"));
        Assert.False(Find("NoAds").active);
        // Another counter(3) 0.1 s later shows a rewarded video in place of an interstitial and
        // pays nothing.
        Run("wait 0.1");
        ads.counter(3);
        Assert.Equal(3, Count("[ad] interstitial"));
        Assert.Equal(1, Count("[ad] rewardedVideo"));
        Assert.Equal(0, playerManager.instance.Money);

        PlayerPrefs.SetInt("NoAds", 1);
        Run("wait 0.1");
        ads.counter(3);
        ads.counter(3);
        // With NoAds set, both calls show no ad: 3 interstitials and 1 video still make 4 "[ad]"
        // lines.
        Assert.Equal(4, Count("[ad]"));
    }

    [Fact]
    public void AWatchedVideoPaysAndStartsTheCooldown()
    {
        Run("call AdsController clickWatchVideo");
        // A watched video pays 50 and starts a cooldown shown as 02:00; a second click 1.1 s later
        // pays nothing and shows no video.
        Assert.Equal(50, playerManager.instance.Money);
        Assert.False(UnityAds.instance.IsReward);
        Assert.True(Find("VideoWait").active);
        Assert.Equal("02:00", Find("VideoTime").GetComponent<Text>().text);
        Run("wait 1.1", "call AdsController clickWatchVideo");
        Assert.Equal(50, playerManager.instance.Money);
        Assert.Equal(1, Count("[ad] rewardedVideo"));
    }

    [Fact]
    public void TimeIsShownAsMinutesAndSeconds()
    {
        AdsController ads = AdsController.instance;
        Assert.Equal("00:05", ads.inttoTime(5));
        // 125.7 s loses its fraction, and 125 s is 2 minutes 5 seconds; 6000 s gives 100 minutes,
        // so the minutes can take more than two digits.
        Assert.Equal("02:05", ads.inttoTime(125.7f));
        Assert.Equal("10:00", ads.inttoTime(600));
        Assert.Equal("100:00", ads.inttoTime(6000));
    }

    [Fact]
    public void TheAdConfigurationNamesTheNextInterstitial()
    {
        // Port 0 lets the system pick a free port, which the URL below reads back from
        // LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(() =>
        {
            using TcpClient client = listener.AcceptTcpClient();
            using NetworkStream stream = client.GetStream();
            StreamReader request = new StreamReader(stream);
            // The server reads the request's header lines up to the blank line before answering;
            // the Content-Length of 13 matches the body text.
            while (request.ReadLine() != "") { }
            byte[] response = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 13\r\nConnection: close\r\n\r\nca-app-pub-42");
            stream.Write(response, 0, response.Length);
        });
        Host.Start("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/ads.txt", null);
        // The answer arrives outside the frame loop, so this polls up to 500 times at 10 ms, about
        // 5 s, running a frame each time until the id is set.
        for (int i = 0; i < 500 && ReadFromTxt.instance._Interstitial == ""; i++)
        {
            Thread.Sleep(10);
            PlayerLoop.RunFrame();
        }
        listener.Stop();
        Assert.Equal("ca-app-pub-42", ReadFromTxt.instance._Interstitial);

        // The ad loaded before the answer is shown and closed; the one loaded after uses the id.
        Run("wait 0.1", "call AdsController counter 3", "wait 0.1", "call AdsController counter 3");
        // Only the last "[ad]" line is checked, and it must end with the served id.
        Assert.EndsWith("[ad] interstitial ca-app-pub-42", output.ToString().Split('\n').Last(line => line.StartsWith("[ad]")).Trim());
    }

    [Fact]
    public void TheSoundButtonSilencesTheGameAndTurnsItBackOn()
    {
        Level();
        // After clickAudio and 0.6 s a throw prints no sound line and the button shows audioOff;
        // turning sound back on lets the next bounce print.
        Run("call SceneManageri clickAudio", "wait 0.6");
        Throw();
        Assert.Equal(0, Count("[sound]"));
        Assert.Equal("audioOff", Find("Audio").GetComponent<Image>().sprite.name);
        Run("call SceneManageri clickAudio", "hit Boat");
        Assert.Equal(1, Count("[sound] bounce"));
        Assert.Equal("audioOn", Find("Audio").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void PushStartsWithTheAppId()
    {
        Assert.Equal(1, Count("[push] init YOUR_ONESIGNAL_APP_ID"));
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
    }

    [Fact]
    public void ProgressValuesAndWaterVerticesReadAsTheirCallersExpect()
    {
        ProgressValue value = new ProgressValue(30, 120);
        // 30 of 120 is 0.25, or 25 percent.
        Assert.Equal(0.25f, value.Normalized);
        Assert.Equal(25f, value.PercentAsFloat);
        value.Set(-2.9f);
        // AsInt truncates toward zero: -2.9 gives -2, not -3.
        Assert.Equal(-2, value.AsInt);
        // 1 of 3 is 33.33 percent, read as 33.
        Assert.Equal(33f, new ProgressValue(1, 3).PercentAsInt);

        // Fifty vertices built with the same arguments each sit at 2, with speeds and
        // accelerations within 20% of 0.6 and 1.
        VertexTransform[] vertices = Enumerable.Range(0, 50).Select(i => new VertexTransform(4, 0.2f)).ToArray();
        Assert.All(vertices, v => Assert.Equal(2, v.position));
        Assert.All(vertices, v => Assert.InRange(Math.Abs(v.velocity), 0.48f, 0.72f));
        Assert.All(vertices, v => Assert.InRange(Math.Abs(v.acceleration), 0.8f, 1.2f));
        // Both signs of velocity are expected among the fifty.
        Assert.Contains(vertices, v => v.velocity < 0);
        Assert.Contains(vertices, v => v.velocity > 0);
    }
}
