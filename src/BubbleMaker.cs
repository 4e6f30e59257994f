/*
 * Turns the player's drag into an aimed throw, and starts the bot's throw on its turn. Each
 * LateUpdate hides the aim marker. It goes on only when CameraFollower's cameraState equals
 * playersTurn and no throw is pending. Turn 1 schedules the bot and turn -1 reads the mouse and
 * touches. Dragging calls rotateArrow, which sets the gun angle and stores the power. Releasing
 * calls Throw, which passes a screen-space direction and that power to ObjectThrower. While
 * firstIgnored is set, both methods return early, and enablethrowing clears it after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BubbleMaker : MonoBehaviour
{

	public static BubbleMaker instance;
	public GameObject gun;
    public BotThrows enemy;
    /// <summary>
    /// Power in the range 0..1 from the last rotateArrow; Throw multiplies it by 25.
    /// </summary>
    float lastPower;
    public Text testi;
	/// <summary>
	/// Starts at -3 so that the first Throw passes the one-second gap check.
	/// </summary>
	float lastthrow=-3;
    public float botThrowDelay;
    public bool firstIgnored;

	// Use this for initialization
	void Start()
	{
		instance = this;
    }
    public IEnumerator enablethrowing(float t)
    {
        yield return new WaitForSeconds(t);
        instance.firstIgnored = false;
    }
    public void Throw()
    {
        if (firstIgnored == true)
        {
            return;
        }
        // t counts seconds in LateUpdate, so a throw less than one second after the last one is
        // dropped.
        if(t<lastthrow+1)
		{
			return;
		}
		lastthrow = t;
        // Turns the animator and boat collider back on, since LateUpdate switches the collider off
        // while aiming.
        StartCoroutine(enableanimafter(1.5f));
        CameraFollower.instance.throwed = true;
       
        // Direction from Ball to Aim/End, both in screen pixels; after normalizing, only its
        // orientation matters.
        Vector2 dir = (objectToPos(gun.transform.Find("Aim").Find("End").gameObject) -objectToPos(gun.transform.Find("Ball").gameObject)).normalized;
        ObjectThrower.instance.Throw(gun.transform.Find("Ball").position, dir, lastPower*25f,0,false);
    }
	
    public Vector2 objectToPos(GameObject obj)
    {
        return Camera.main.WorldToScreenPoint(obj.transform.position);
    }
    public void rotateArrow(Vector2 touchPos)
    {
        if (firstIgnored == true)
        {
            return;
        }
        Vector2 dir = (touchPos-objectToPos(gun));

		// Drag length in pixels is capped at 900 and scaled to 0..1. For example, 450 px gives a
		// fill and lastPower of 0.5, which becomes a force of 12.5 in Throw.
		gun.transform.GetChild(1).GetComponent<Image>().fillAmount=
			Mathf.Min(Mathf.Sqrt(dir.x *dir.x + dir.y *dir.y),900)/900f;
		lastPower = Mathf.Min(Mathf.Sqrt(dir.x *dir.x + dir.y *dir.y),900)/900f;

		dir.Normalize();
        float angleOfRotate = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // The gun angle is held between -30 and 50 degrees.
        if (angleOfRotate > 50) angleOfRotate = 50;
        if (angleOfRotate < -30) angleOfRotate = -30;
        gun.transform.rotation = Quaternion.Euler(0, 0, angleOfRotate);
        // The marker shows only in frames where aiming ran, because LateUpdate hides it before
        // reading input.
        gun.transform.Find("Aim").Find("End").parent.gameObject.active = true;
    }
    public IEnumerator botThrow()
    {
        yield return new WaitForSeconds(botThrowDelay);
        enemy.throwAnim();
 
    }
    IEnumerator enableanimafter(float sec)
    {
        yield return new WaitForSeconds(sec);
        gun.transform.parent.GetComponent<Animator>().enabled = true;
        gun.transform.parent.parent.Find("Boat").gameObject.GetComponent<PolygonCollider2D>().enabled = true;
    }
	float t;
    // Update is called once per frame
    void LateUpdate()
    {
		t+=Time.deltaTime;
        gun.transform.Find("Aim").Find("End").parent.gameObject.active = false;

        // Waits until the camera has panned to the side of the current turn: 1 at maxright, -1 at
        // maxleft.
        if (CameraFollower.instance.cameraState != CameraFollower.instance.playersTurn)
        {
            return;
        }
        if (CameraFollower.instance.throwed)
        {
            return;
        }

        // Turn 1 is the bot's turn. throwed is set first so that the bot throw is scheduled only
        // once.
        if (CameraFollower.instance.playersTurn == 1)
        {
            CameraFollower.instance.throwed = true;
            StartCoroutine(botThrow());
            return;
        }


        // Takes the second character of the parent's name as a digit.
        int childindex = gun.transform.parent.name[1] - '0';

        // Stays off while the player aims; enableanimafter turns it back on 1.5 s after a throw.
        gun.transform.parent.parent.Find("Boat").gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        if (Input.GetMouseButtonDown(0))
        {
            rotateArrow(Input.mousePosition);
        }
        if (Input.GetMouseButton(0))
        {
        
            rotateArrow(Input.mousePosition);

        }
        if (Input.GetMouseButtonUp(0))
        {
            Throw();
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                rotateArrow(touch.position);
            }
            if (touch.phase == TouchPhase.Moved)
            {
                rotateArrow(touch.position);
            }

            if (touch.phase == TouchPhase.Ended)
            {
                Throw();
            }
        }
        //end of control
    }
    public Vector2 aimpos(Vector3 start, Vector2 end)
    {
        Vector2 start2d= new Vector2(start.x, start.y);
        Vector2 dir = end - start2d;
        // Returns the point 150 units past end, along the line from start to end.
        return end + dir.normalized * 150;
    }

}
