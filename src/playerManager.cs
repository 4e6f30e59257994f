/*
 * Holds the player's persistent progress: money, ball counts for three ball types, the boat index
 * and the highest level. All of it is kept in PlayerPrefs and written back on every change. Start
 * seeds any missing keys, then loads them and refreshes the level stars. Every quarter second,
 * Update rewrites the money and ball labels and falls back to ball 0 when the selected type has
 * run out. The ball click handlers first set BubbleMaker's firstIgnored and start its
 * enablethrowing coroutine when a BubbleMaker exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerManager : MonoBehaviour{

	public static playerManager instance;
	public int Money;
	public int maxLevel;
	public int choosenBallInd;
	public Image[] choosenBallBorder;
	public Text[] moneyTexts;
	public Text numBall1;
	public Text numBall2;
	public Text numBall1_1;
	public Text numBall2_1;
	public int[] BallsCosts;
	public int[] BallsLeft;
	public int currentBoatInd;
	public Sprite[] boats;
	public int[] boatUpgradeCosts;
	public Image boat;
	public Sprite starOn;
	public Sprite starOff;
	public Image[] stars;
	public GameObject[] sockets;
	public GameObject[] starsp;
	public GameObject moneyAnim;
	public int moneyForBird;
	public GameObject unlock1;
	public GameObject unlock2;

	void Awake(){
		instance = this;
	}
	/// <summary>
	/// Only Update advances t. lastt and lastupdate start at -1, so the first money gain and the
	/// first label refresh go through at once.
	/// </summary>
	private float t = 0;
	private float lastt = -1;
	private float lastupdate = -1;
	public void clickBall2(int ind){
		if (BubbleMaker.instance != null)
			BubbleMaker.instance.firstIgnored = true;
		if (BubbleMaker.instance != null)
			StartCoroutine(BubbleMaker.instance.enablethrowing (0.1f));
		// With none of that type left, the shop opens and the current selection stays as it was.
		if (BallsLeft [ind] == 0) {
			SceneManageri.instance.openShop();
			return;
		}
		choosenBallInd = ind;
		for (int i=0;i<3;i++)
			choosenBallBorder [i].enabled = false;
		choosenBallBorder [ind].enabled = true;
	}
	void Start(){
		if (!PlayerPrefs.HasKey ("ball0"))
			PlayerPrefs.SetInt ("ball0", 1000);
		if (!PlayerPrefs.HasKey ("ball1"))
			PlayerPrefs.SetInt ("ball1", 0);
		if (!PlayerPrefs.HasKey ("ball2"))
			PlayerPrefs.SetInt ("ball2", 0);
		if (!PlayerPrefs.HasKey ("money"))
			PlayerPrefs.SetInt ("money", 0);
		if (!PlayerPrefs.HasKey ("boat"))
			PlayerPrefs.SetInt ("boat", 0);
		if (!PlayerPrefs.HasKey ("maxlevel"))
			PlayerPrefs.SetInt ("maxlevel", 1);

		BallsLeft [0] = PlayerPrefs.GetInt ("ball0");
		BallsLeft [1] = PlayerPrefs.GetInt ("ball1");
		BallsLeft [2] = PlayerPrefs.GetInt ("ball2");
		Money = PlayerPrefs.GetInt ("money");
		currentBoatInd = PlayerPrefs.GetInt ("boat");
		maxLevel = PlayerPrefs.GetInt ("maxlevel");
		fillStars ();
		Debug.Log (maxLevel);
	}
	public void increaseMoney(int amount){
		// Gains are throttled to one per second of t, and a throttled gain is dropped, not queued.
		// After a gain accepted at t=2.0, a call at 2.7 adds nothing and one at 3.0 is accepted.
		if (t < lastt + 1)
			return;
		lastt = t;
		Money += amount;
		PlayerPrefs.SetInt ("money", Money);
		GameObject c = Instantiate (moneyAnim, transform);
		c.transform.Find ("num").GetComponent<Text> ().text = "+" + amount.ToString ();
		c.active = true;
		Destroy (c, 1);
	}
	public void decreaseMoney(int amount){
		// Callers check the balance first, as clickBuyBalls and clickUpgradeBoat do.
		Money -= amount;
		PlayerPrefs.SetInt ("money", Money);
		GameObject c = Instantiate (moneyAnim, transform);
		c.transform.Find ("num").GetComponent<Text> ().text = "-" + amount.ToString ();
		c.active = true;
		Destroy (c, 1);
	}
	public void fillStars (){	
		maxLevel = PlayerPrefs.GetInt ("maxlevel");
		Debug.Log ("rates updated" + maxLevel);
		// Stars before maxLevel are lit and the rest up to the eighth are dimmed, so maxLevel 4
		// lights stars[0..2] and dims stars[3..7].
		for (int i=1;i<maxLevel;i++){
			stars [i-1].sprite = starOn;
		}
		for (int i=maxLevel;i<9;i++) {
			stars [i - 1].sprite = starOff;
		}
		// Below level 4 both unlock objects show, from 4 to 6 only unlock2, and from 7 on neither.
		if (maxLevel < 4) {
			unlock1.active = true;
			unlock2.active = true;
		} else if (maxLevel < 7) {
			unlock1.active = false;
			unlock2.active = true;
		} else {
			unlock2.active = false;
			unlock1.active = false;
		}
		// Levels come in groups of three. maxLevel 5 gives (5-1)/3=1, so groups 0 and 1 show stars
		// and group 2 shows its socket. maxLevel 10, after the last level, shows all three.
		for (int i=0;i<=(maxLevel-1)/3&&i<3;i++) {
			sockets [i].active = false;
			starsp[i].active= true;
		}
		for (int i=(maxLevel-1)/3+1;i<3;i++) {
			sockets [i].active = true;
			starsp[i].active= false;
		}

	}
	public void decreaseBalls(int ind, int cnt){
		BallsLeft [ind] -= cnt;
		// The key "ball"+ind matches the ball0 to ball2 keys seeded in Start.
		PlayerPrefs.SetInt ("ball" + ind, BallsLeft [ind]);
	}
	public void increaseBalls(int ind, int cnt){
		BallsLeft [ind] += cnt;
		PlayerPrefs.SetInt ("ball" + ind, BallsLeft [ind]);
	}
	public void clickBuyBalls(int ind){
		if (BubbleMaker.instance != null) {
			BubbleMaker.instance.firstIgnored = true;
		}
		if (BubbleMaker.instance != null) {
			StartCoroutine (BubbleMaker.instance.enablethrowing (0.1f));
		}
		// Each click buys one ball. With too little money, nothing changes.
		if (Money >= BallsCosts [ind]) {
			decreaseMoney (BallsCosts [ind]);
			increaseBalls (ind, 1);
		}

	}
	public void clickUpgradeBoat(){
		// The cost is read at the current index, so moving from boat 0 to 1 charges
		// boatUpgradeCosts[0]. The last sprite in boats cannot be upgraded past.
		if (Money >= boatUpgradeCosts [currentBoatInd] && currentBoatInd < boats.Length - 1) {
			decreaseMoney (boatUpgradeCosts [currentBoatInd]);
			currentBoatInd++;
			PlayerPrefs.SetInt ("boat", currentBoatInd);
			boat.sprite = boats [currentBoatInd];
			if (BoatChanger.instance != null)
				BoatChanger.instance.upd ();
		}
	}
	public GameObject ball1Disable;
	public GameObject ball2Disable;
	void Update(){
		t += Time.deltaTime;
		if (t < lastupdate + 0.25)
			return;
		lastupdate = t;
		for (int i=0;i<3;i++)
			choosenBallBorder [i].transform.Find ("Num").GetComponent<Text> ().text = BallsLeft [i].ToString ();
		// Only types 1 and 2 fall back. Re-selecting type 0 goes through clickBall2, including its
		// shop check.
		if (choosenBallInd > 0 && BallsLeft [choosenBallInd] == 0)
			clickBall2 (0);
		for (int i = 0; i < moneyTexts.Length; i++)
			moneyTexts [i].text = Money.ToString ();
		numBall1.text = BallsLeft [1].ToString ();
		numBall1_1.text = BallsLeft [1].ToString ();
		numBall2.text = BallsLeft [2].ToString ();
		numBall2_1.text = BallsLeft [2].ToString ();

		// An empty type gets its disabled overlay and loses its selection border, even while it is
		// still choosenBallInd.
		if (BallsLeft [1] == 0) {
			ball1Disable.active = true;
			choosenBallBorder[1].enabled = false;
		}
		else
			ball1Disable.active = false;
		if (BallsLeft [2] == 0) {
			ball2Disable.active = true;
			choosenBallBorder [2].enabled = false;
		} else
			ball2Disable.active = false;
	}
}
