/*
 * Handles a thrown ball's hits and its removal. A hit on an Enemy or Player tag scales DMGvalue by
 * how fast the ball was moving. The damage goes to PlayController under the target's name, and the
 * ball is destroyed. Other hits kill birds. A ball with a nonzero effectType then explodes shortly
 * after, while type 0 just bounces. Update samples the ball's movement every 0.3 s into power, and
 * removes a ball that is older than 6 s and nearly still.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Damage : MonoBehaviour
{

    public float DMGvalue;
    public int effectType;
    float t;
    Vector3 startpos;
    Vector3 endpos;
    float age;
    float minInterval=0.3f;
    /// <summary>
    /// Squared distance moved over the last sample interval. It starts at 5 so that a hit before
    /// the first sample still counts some speed.
    /// </summary>
    float power=5;
    // Use this for initialization
    void Start()
    {
        startpos = transform.position;
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.Log(CameraFollower.instance.playersTurn + " " + playerManager.instance.choosenBallInd);
        // changeTurn runs inside ObjectThrower.Throw, so while a ball thrown on turn -1 is in
        // flight, playersTurn already reads 1.
        if (CameraFollower.instance.playersTurn == 1 && playerManager.instance.choosenBallInd > 0)
        {
            GlobalAudio.instance.explosioni();
        }
        if (coll.gameObject.tag=="Enemy" || coll.gameObject.tag=="Player")
        {

            GameObject obj;
            // The hit collider may sit on a child object, so the Animator is taken from that
            // object or from its parent.
            if (coll.gameObject.GetComponent<Animator>() != null)
            {
                obj = coll.gameObject;
            }
            else
            {
                obj = coll.transform.parent.gameObject;
            }
        
     
            obj.GetComponent<Animator>().CrossFade("hit", 0);
            // One plus the fourth root of power: power 16 gives 3, and the starting value 5 gives
            // about 2.5.
            float multiplier = 1 + Mathf.Sqrt(Mathf.Sqrt(power));

            PlayController.instance.damage(obj.name, DMGvalue* multiplier);
            EffectMaker.instance.createEffect(transform.position, effectType);
            Destroy(gameObject);
            // The rename marks the object so a pending destroyafter does not play its disappear
            // sound and destroy it again this frame.
            gameObject.name = "destroyed";

            return;
        }

        // There is no return here, so after a bird hit the ball still explodes or bounces below.
        if (coll.gameObject.tag == "fly")
        {
            coll.gameObject.GetComponent<Animator>().CrossFade("death", 0);
            GlobalAudio.instance.birdDeath();
            if (CameraFollower.instance.playersTurn == 1)
            {
                playerManager.instance.increaseMoney(playerManager.instance.moneyForBird);
            }
            Destroy(coll.gameObject, 3);
        }
        if (effectType != 0)
        {
			CameraControl.instance.Shake(0.4f, 9, 20);
            EffectMaker.instance.createEffect(transform.position, effectType);
            StartCoroutine(destroyafter(0.1f));
        }
        else
        {
            AudioManager.instance.BallBounce();
        }
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "border")
        {
            StartCoroutine(destroyafter(1));
        }
    }
    IEnumerator destroyafter(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (this.gameObject != null && this.gameObject.name != "destroyed")
        {
            AudioManager.instance.BallDissapear();
            Destroy(this.gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        age += Time.deltaTime;
        // A sqrMagnitude below 1 means the ball moved less than 1 unit during the last sample.
        if (age > 6 && power < 1)
        {
            AudioManager.instance.BallDissapear();
            EffectMaker.instance.createEffect(transform.position, effectType);
            Destroy(gameObject);
            age = 0;
        }

        t += Time.deltaTime;
        if (t > minInterval)
        {
            endpos = transform.position;
             power= (endpos - startpos).sqrMagnitude;
            startpos = endpos;
            t = 0;
        }
    }

}
