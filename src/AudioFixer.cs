using UnityEngine;

public class AudioFixer : MonoBehaviour
{
    public static AudioFixer instance;
    public bool audioON = true;

    void Awake()
    {
        instance = this;
    }

    // While audioON is false the game is silent.
    void Update()
    {
        AudioListener.volume = audioON ? 1 : 0;
    }
}
