/*
 * Plays one-shot sounds by cloning audioobject, setting its clip and playing it. Each clone is
 * destroyed after 0.5 s, so a longer clip is cut off at that point.
 */
using UnityEngine;

public class GlobalAudio : MonoBehaviour
{

    public  AudioClip bird;
    public GameObject audioobject;
    public AudioClip gunshot1;
    public AudioClip gunshot2;
    public AudioClip missle;

    public AudioClip explosion;



    public static GlobalAudio instance;


    // Use this for initialization
    void Start()
    {
        instance = this;
    }
    /// <summary>
    /// Used by Damage when a ball hits a bird.
    /// </summary>
    public void birdDeath()
    {
        GameObject a = Instantiate(audioobject);
        a.GetComponent<AudioSource>().clip = bird;
        a.active = true;
        a.GetComponent<AudioSource>().Play();
        Destroy(a, 0.5f);
    }

    /// <summary>
    /// Used by Damage on hits during turn 1 with a non-default ball.
    /// </summary>
    public void explosioni()
    {
        GameObject a = Instantiate(audioobject);
        a.GetComponent<AudioSource>().clip = explosion;
        a.active = true;
        a.GetComponent<AudioSource>().Play();
        Destroy(a, 0.5f);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
