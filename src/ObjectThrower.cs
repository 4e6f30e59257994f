/*
 * Spawns and launches a ball, then hands the camera to it and flips the turn. Player throws use
 * the prefab at playerManager's choosenBallInd, or index 0 without a playerManager; enemy throws
 * use EnemyBall. Each ball gets an impulse of direction times power and a launch effect.
 */
using UnityEngine;

public class ObjectThrower : MonoBehaviour {
    public GameObject[] Balls;
    public GameObject EnemyBall;
	public static ObjectThrower instance;
	// Use this for initialization
	void Start () {
	
        instance = this;
	}

    public void Throw(Vector3 initialPos, Vector2 direction, float power,int effect,bool Enemy)
    {
        GameObject ball;
        if (!Enemy)
        {
            int ind = 0;
            if (playerManager.instance != null)
            {
                ind = playerManager.instance.choosenBallInd;
            }
            ball = Instantiate(Balls[ind], transform);

        }
        else
        {
            ball = Instantiate(EnemyBall, transform);
        }
        ball.transform.position = initialPos;
        ball.active = true;
        ball.GetComponent<Rigidbody2D>().AddForce(direction * power, ForceMode2D.Impulse);
        EffectMaker.instance.createEffect(initialPos, effect);

        CameraFollower.instance.follows(ball);
        CameraFollower.instance.changeTurn();

        AudioManager.instance.throwBall(Enemy,effect);
		// Ball index 0 is not counted down; every other ball type uses up one per throw.
		if(!Enemy && playerManager.instance.choosenBallInd!=0)
		{
			playerManager.instance.decreaseBalls(playerManager.instance.choosenBallInd,1);
		}
    }
	void Update () {
		
	}
}
