using UnityEngine;

/// <summary>
/// Public methods for animation events; each forwards to PlayController.
/// </summary>
public class commandsScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void gameOver()
    {
        StartCoroutine(PlayController.instance.gameover(0.5f));
    }

    public void tourPassed()
    {
        StartCoroutine(PlayController.instance.passedAfter(0.5f));
    }

    public void enemiesBoatDeath()
    {
        PlayController.instance.deathboatGuys();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
