/*
 * Pans the camera between maxleft and maxright and reports which end it rests at, which
 * BubbleMaker uses to gate turns. While a thrown ball is followed, the camera tracks its x.
 * Otherwise, after delayTime, it pans toward the side of the current turn. changeTurn flips
 * playersTurn between 1 and -1, restarts the delay and clears throwed.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    public Transform maxleft;
    public Transform maxright;

	public static CameraFollower instance;
    public GameObject followTo;
    public  bool isFollowing;
    public int cameraState;
    public float speed;
    public int playersTurn;
    float t;
    /// <summary>
    /// While true, BubbleMaker ignores input until changeTurn clears it.
    /// </summary>
    public bool throwed=true;
    // Use this for initialization
    float offset = 0.1f;
    double delayTime = 1.5;
    void Start()
    {
		Application.targetFrameRate = 30;

        instance = this;
        // Starts at the right end with turn 1; changeTurn makes it -1, so the camera first pans
        // left.
        transform.position = maxright.position;
        cameraState = 1;
        playersTurn = 1;
        changeTurn();
    }

    public void follows(GameObject ball)
    {
        followTo = ball;
        isFollowing = true;
    }
    public void changeTurn()
    {
        t = 0;
        playersTurn = -playersTurn;
        throwed = false;
    }
    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        Vector3 currentPos = transform.position;
       
        // A destroyed ball compares equal to null in Unity, so panning resumes once the followed
        // ball is gone.
        if (followTo != null)
        {
            currentPos.x = followTo.transform.position.x;

            currentPos.x = Mathf.Max(maxleft.position.x, currentPos.x);
            currentPos.x = Mathf.Min(maxright.position.x, currentPos.x);

            transform.position = currentPos;
            return;
        }

        // Turn 1 moves right and turn -1 moves left, by speed units per frame, once delayTime
        // seconds have passed since changeTurn.
        if (playersTurn == 1 && t>delayTime)
        {
            currentPos.x = currentPos.x + speed;
            currentPos.x = Mathf.Max(maxleft.position.x, currentPos.x);
            currentPos.x = Mathf.Min(maxright.position.x, currentPos.x);

            transform.position = currentPos;
        }
        else if (playersTurn == -1 && t > delayTime)
        {
            currentPos.x = currentPos.x - speed;
            currentPos.x = Mathf.Max(maxleft.position.x, currentPos.x);
            currentPos.x = Mathf.Min(maxright.position.x, currentPos.x);
            transform.position = currentPos;
        }
    }
    void LateUpdate()
    {
        Vector3 currentPos = transform.position;
        currentPos.x = Mathf.Max(maxleft.position.x, currentPos.x);
        currentPos.x = Mathf.Min(maxright.position.x, currentPos.x);
        transform.position = currentPos;
        // Exact comparison works because clamping assigns the bound value itself; 0 means the
        // camera is between the ends.
        if (currentPos.x == maxleft.position.x)
        {
            cameraState = -1;
        }
        else if (currentPos.x == maxright.position.x)
        {
            cameraState = 1;
        }
        else
        {
            cameraState = 0;
        }
    }
}
