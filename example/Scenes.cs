/*
 * Builds the game's scenes in code as object trees. BuildMenu creates a Menu root holding the
 * scene and player components and their panels, plus an Ads root with the ad and push components.
 * BuildLevel creates the camera, both boats with their characters, and the controllers for
 * throwing, effects and audio. Every object comes from Make, which sets name, tag, parent, local
 * position and active state. Img, Txt, Character, Ball and Speaker each build on Make, and Art
 * makes a blank asset that carries only a name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the engine's scene files would build them: the menu at
/// build index 0 and one layout for the nine levels. Art is blank placeholders with names; values
/// are plain numbers of the example's choosing.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.Start sets this before the menu loads; BuildMenu copies it into ReadFromTxt.URL.
    /// </summary>
    public static string adConfigUrl = "";

    public static void BuildMenu()
    {
        GameObject menu = Make("Menu");
        SceneManageri scenes = menu.AddComponent<SceneManageri>();
        playerManager player = menu.AddComponent<playerManager>();
        // Nine entries, as many as the level scenes the host registers.
        scenes.moneyForPassLevel = new[] { 100, 100, 150, 150, 200, 200, 250, 250, 300 };
        scenes.moneyForOpeningLevels = new[] { 0, 300, 600 };
        scenes.mainmenu = Make("MainMenu", menu);
        // Only MainMenu starts active among these panels; the rest are created off.
        scenes.ingamemenu = Make("InGameMenu", menu, false);
        scenes.gameOver = Make("GameOver", menu, false);
        scenes.tourpassed = Make("TourPassed", menu, false);
        scenes.buyGolds = Make("BuyGolds", menu, false);
        scenes.Shop = Make("Shop", menu, false);
        scenes.buynoads = Make("NoAds", menu, false);
        scenes.notEnoughMoney = Make("NotEnoughMoney", menu, false);
        scenes.rateUS = Make("RateUs", menu, false);
        RateUs rate = scenes.rateUS.AddComponent<RateUs>();
        rate.onn = Art<Sprite>("starOn");
        rate.off = Art<Sprite>("starOff");
        rate.bundle = "com.example.throwing";
        rate.stars = new Image[5];
        for (int i = 0; i < 5; i++)
            rate.stars[i] = Img("Star" + i, scenes.rateUS, "starOff");
        scenes.audioOn = Art<Sprite>("audioOn");
        scenes.audioOff = Art<Sprite>("audioOff");
        scenes.image = Img("Audio", menu, "audioOn");
        scenes.loadings = new GameObject[3];
        // The three loading objects all start inactive.
        for (int i = 0; i < 3; i++)
            scenes.loadings[i] = Make("Loading" + i, menu, false);

        player.choosenBallBorder = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            player.choosenBallBorder[i] = Img("Ball" + i, scenes.ingamemenu, "border");
            // Only the first ball border is visible at first.
            player.choosenBallBorder[i].enabled = i == 0;
            Txt("Num", player.choosenBallBorder[i].gameObject);
        }
        // Both texts are named "Money". Host's Named picks the one under MainMenu while InGameMenu
        // is off, because that one is the active one.
        player.moneyTexts = new[] { Txt("Money", scenes.mainmenu), Txt("Money", scenes.ingamemenu) };
        player.numBall1 = Txt("NumBall1", scenes.Shop);
        player.numBall2 = Txt("NumBall2", scenes.Shop);
        player.numBall1_1 = Txt("NumBall1", scenes.ingamemenu);
        player.numBall2_1 = Txt("NumBall2", scenes.ingamemenu);
        player.ball1Disable = Make("Ball1Disable", scenes.ingamemenu);
        player.ball2Disable = Make("Ball2Disable", scenes.ingamemenu);
        player.BallsCosts = new[] { 0, 50, 100 };
        // Starts as three zeros.
        player.BallsLeft = new int[3];
        player.boats = new[] { Art<Sprite>("boat0"), Art<Sprite>("boat1"), Art<Sprite>("boat2") };
        player.boatUpgradeCosts = new[] { 200, 400, 0 };
        player.boat = Img("Boat", scenes.Shop, "boat0");
        player.starOn = Art<Sprite>("levelOn");
        player.starOff = Art<Sprite>("levelOff");
        player.stars = new Image[9];
        for (int i = 0; i < 9; i++)
            player.stars[i] = Img("Level" + (i + 1), scenes.mainmenu, "levelOff");
        player.sockets = new GameObject[3];
        player.starsp = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            player.sockets[i] = Make("Socket" + i, scenes.mainmenu);
            player.starsp[i] = Make("Stars" + i, scenes.mainmenu);
        }
        player.unlock1 = Make("Unlock1", scenes.mainmenu);
        player.unlock2 = Make("Unlock2", scenes.mainmenu);
        // Starts inactive and has a "num" text child that is not kept in a field.
        player.moneyAnim = Make("MoneyAnim", menu, false);
        Txt("num", player.moneyAnim);
        player.moneyForBird = 20;

        GameObject ads = Make("Ads");
        AdsController adsController = ads.AddComponent<AdsController>();
        adsController.noadswindow = scenes.buynoads;
        adsController.videoWait = Make("VideoWait", ads, false);
        adsController.Videotime = Txt("VideoTime", adsController.videoWait);
        adsController.notLoaded = Make("NotLoaded", ads, false);
        adsController.betweenAds = 120;
        // Program passes an empty string when no address is given.
        ads.AddComponent<ReadFromTxt>().URL = adConfigUrl;
        ads.AddComponent<UnityAds>().reward = 50;
        ads.AddComponent<AudioFixer>();
        Make("Push").AddComponent<OneSignalManager>();
    }

    public static void BuildLevel()
    {
        // The MainCamera tag is what the stub's Camera.main searches for.
        GameObject camera = Make("Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        GameObject shake = Make("Shake", camera);
        camera.AddComponent<CameraShake>().camTransform = shake.transform;
        CameraFollower follower = camera.AddComponent<CameraFollower>();
        // Left is a root at x 0 and Right a root at x 20, both outside the camera.
        follower.maxleft = Make("Left", null, true, "Untagged", 0, 0).transform;
        follower.maxright = Make("Right", null, true, "Untagged", 20, 0).transform;
        follower.speed = 1;
        CameraControl control = camera.AddComponent<CameraControl>();
        control.MainAxis = camera.transform;
        control.ShakeAxis = shake.transform;

        // The player boat is at x -4 and the enemy boat at x 24.
        GameObject playerBoat = Make("PlayerBoat", null, true, "Untagged", -4, 0);
        Make("Boat", playerBoat).AddComponent<PolygonCollider2D>();
        BoatChanger boats = Make("BoatChanger").AddComponent<BoatChanger>();
        boats.boats = new[] { Make("Boat0", playerBoat), Make("Boat1", playerBoat), Make("Boat2", playerBoat) };
        GameObject[] players = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Characters sit at local x 0 and 2, y 1 in the boat, tagged Player.
            players[i] = Character("P" + i, playerBoat, "Player", i * 2);
            GameObject gun = Make("Gun", players[i], true, "Untagged", 0.5f, 0.5f);
            Make("Ball", gun, true, "Untagged", 0.5f, 0);
            Img("Power", gun, "power").fillAmount = 0;
            // Aim starts inactive; its End child is 2 units along x from it.
            Make("End", Make("Aim", gun, false), true, "Untagged", 2, 0);
        }

        GameObject enemyBoat = Make("EnemyBoat", null, true, "Enemy", 24, 0);
        // Once the animator enters state BoatDeath, enemiesBoatDeath is sent to this object 0.5
        // seconds later.
        enemyBoat.AddComponent<Animator>().AddEvent("BoatDeath", "enemiesBoatDeath", 0.5f);
        enemyBoat.AddComponent<commandsScript>();
        GameObject bar = Make("Bar", enemyBoat);
        Img("fill", bar, "hp");
        GameObject[] enemies = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Enemies sit at local x 0 and -2.
            enemies[i] = Character("E" + i, enemyBoat, "Enemy", -i * 2);
            enemies[i].GetComponent<Animator>().AddEvent("throw", "throwBall", 0.5f);
            Img("HP", enemies[i], "hpFrame");
            BotThrows bot = enemies[i].AddComponent<BotThrows>();
            Transform ball = Make("Ball", enemies[i], true, "Untagged", -0.5f, 0.5f).transform;
            bot.throwPowers = new[] { 10f, 12f, 14f };
            // All three throws start from the same ball transform. Their end points are at x -2
            // and heights 1, 1.5 and 2 (for j = 2, 1 + 2 × 0.5 = 2).
            bot.dirstarts = new[] { ball, ball, ball };
            bot.dirends = new Transform[3];
            for (int j = 0; j < 3; j++)
                bot.dirends[j] = Make("Aim" + j, enemies[i], true, "Untagged", -2, 1 + j * 0.5f).transform;
        }
        // The second enemy hides the fill and HP images it got from Character and Img, and shows
        // the shield versions added below instead.
        enemies[1].transform.Find("fill").GetComponent<Image>().enabled = false;
        enemies[1].transform.Find("HP").GetComponent<Image>().enabled = false;
        Img("fillstatic", enemies[1], "shieldHp");
        Img("HPstatic", enemies[1], "shieldHpFrame");
        Make("E1-s", enemies[1], true, "Enemy", -0.5f, 0).AddComponent<Animator>();

        PlayController play = Make("PlayController").AddComponent<PlayController>();
        play.players = players;
        play.enemies = enemies;
        play.playersMaxHP = new[] { 100f, 100f };
        play.playersCurHP = new[] { 100f, 100f };
        play.enemiesMaxHP = new[] { 100f, 100f };
        play.enemiesCurHP = new[] { 100f, 100f };
        play.extramaxHp = 150;
        play.extracurhp = 150;
        play.extraenemy = bar;

        BubbleMaker bubble = Make("BubbleMaker").AddComponent<BubbleMaker>();
        // The bubble maker uses the second player's gun and the second enemy's thrower.
        bubble.gun = players[1].transform.Find("Gun").gameObject;
        bubble.enemy = enemies[1].GetComponent<BotThrows>();
        bubble.botThrowDelay = 1;
        ObjectThrower thrower = Make("ObjectThrower").AddComponent<ObjectThrower>();
        // The balls deal 50, 70 and 90 damage, and only the third uses effect 1. All are inactive
        // roots, so Host's hit command never picks them.
        thrower.Balls = new[] { Ball("Ball0", 50, 0), Ball("Ball1", 70, 0), Ball("Ball2", 90, 1) };
        thrower.EnemyBall = Ball("EnemyBall", 50, 0);
        EffectMaker effects = Make("EffectMaker").AddComponent<EffectMaker>();
        // Index 0 is Splash and index 1 is Explosion, each lasting 1 second.
        effects.effects = new[] { Make("Splash", null, false), Make("Explosion", null, false) };
        effects.duration = new[] { 1f, 1f };
        GlobalAudio global = Make("GlobalAudio").AddComponent<GlobalAudio>();
        // GlobalAudio and AudioManager each get their own inactive Speaker.
        global.audioobject = Speaker();
        global.bird = Art<AudioClip>("bird");
        global.explosion = Art<AudioClip>("explosion");
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.audioobject = Speaker();
        audio.playerThrow = Art<AudioClip>("playerThrow");
        audio.enemyThrow = Art<AudioClip>("enemyThrow");
        audio.bounce = Art<AudioClip>("bounce");
        audio.dissapear = Art<AudioClip>("dissapear");

        Make("Bird", null, true, "fly", 10, 6).AddComponent<Animator>();
        // Because this collider is a trigger, "hit Border" sends OnTriggerEnter2D.
        Make("Border", null, true, "border", 10, -5).AddComponent<Collider2D>().isTrigger = true;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        // The parent is set before the position, so x and y are relative to the parent; a null
        // parent makes a root.
        o.transform.parent = parent == null ? null : parent.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    static GameObject Character(string name, GameObject boat, string tag, float x)
    {
        // Each character is one unit up in its boat and gets an Animator and a "fill" hp image.
        GameObject character = Make(name, boat, true, tag, x, 1);
        character.AddComponent<Animator>();
        Img("fill", character, "hp");
        return character;
    }

    static GameObject Ball(string name, float damage, int effect)
    {
        GameObject ball = Make(name, null, false);
        ball.AddComponent<Rigidbody2D>();
        Damage hit = ball.AddComponent<Damage>();
        hit.DMGvalue = damage;
        hit.effectType = effect;
        return ball;
    }

    static GameObject Speaker()
    {
        GameObject speaker = Make("Speaker", null, false);
        speaker.AddComponent<AudioSource>();
        return speaker;
    }

    static Image Img(string name, GameObject parent, string sprite)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        image.sprite = Art<Sprite>(sprite);
        return image;
    }

    static Text Txt(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static T Art<T>(string name) where T : Object, new()
    {
        // Every call makes a new instance, even for a name used before.
        T art = new T();
        art.name = name;
        return art;
    }
}
