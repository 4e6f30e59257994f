/*
 * Lets a bot throw: throwAnim cross-fades to the throw animation, and throwBall picks a random
 * index into the three parallel arrays, aiming from dirstarts to dirends.
 */
using UnityEngine;

public class BotThrows : MonoBehaviour {

	public float[] throwPowers;
	public Transform[] dirstarts;
	public Transform[] dirends;
	private int type;
	public float poweroffset = 2f;

	public void throwAnim()
	{

		this.GetComponent<Animator>().CrossFade("throw", 0.3f);

		
	}

	public void throwBall()
	{
		type = Random.Range(0, throwPowers.Length);
		Vector3 dir = dirends[type].position - dirstarts[type].position;
		 // With poweroffset 2, the power lies between throwPowers[type] minus 1 and plus 2.01.
		 ObjectThrower.instance.Throw(transform.Find("Ball").position, dir, throwPowers[type]-poweroffset / 2f + Random.Range(0f, 1.5f * poweroffset + 0.01f), 0, true);

	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
