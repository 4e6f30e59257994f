using UnityEngine;

public class EffectMaker : MonoBehaviour {
	public GameObject[] effects;
	public float[] duration;
    public static EffectMaker instance;

    /// <summary>
    /// type indexes both effects and duration, so both arrays must have matching lengths; the copy
    /// is parented to this object and destroyed after its duration.
    /// </summary>
    public void createEffect(Vector3 initialPos, int type)
	{
		GameObject effect = Instantiate(effects[type],transform);

		effect.transform.position = initialPos;
		effect.active = true;
		Destroy(effect,duration[type]);
	}
    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
