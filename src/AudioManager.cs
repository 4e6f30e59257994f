/*
 * Plays the ball's throw, bounce and disappear sounds: throwBall, BallBounce and BallDissapear
 * each hand one clip to play, which plays it on a new copy of audioobject.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public GameObject audioobject;
    public AudioClip playerThrow;
    public AudioClip enemyThrow;
    public AudioClip bounce;
    public AudioClip dissapear;

    public static AudioManager instance;

    void Start()
    {
        // Set in Start rather than Awake, so instance is still null for any caller that runs
        // before this object's Start.
        instance = this;
    }

    public void throwBall(bool Enemy, int effect)
    {
        play(Enemy ? enemyThrow : playerThrow);
    }

    public void BallBounce()
    {
        play(bounce);
    }

    public void BallDissapear()
    {
        play(dissapear);
    }

    /// <summary>
    /// Like GlobalAudio, each sound uses a throwaway copy of audioobject that is destroyed after
    /// 0.5 seconds.
    /// </summary>
    void play(AudioClip clip)
    {
        GameObject a = Instantiate(audioobject);
        a.GetComponent<AudioSource>().clip = clip;
        a.active = true;
        a.GetComponent<AudioSource>().Play();
        Destroy(a, 0.5f);
    }
}
