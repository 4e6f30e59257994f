/*
 * Holds the spring state of one water vertex, seeded from half the height plus random motion.
 */
namespace EasyWater2D
{
    using UnityEngine;

    [System.Serializable]
    public class VertexTransform
    {
        public float position; // y
        public float velocity;
        public float acceleration;
        
        public VertexTransform(float y, float randomness)
        {
            position = y/2;
            // The sign is a coin flip and the magnitude lies within randomness of 1, scaled by
            // 0.6, so randomness 0.2 gives ±0.48 to ±0.72.
            velocity = (Random.Range(0, 2) == 0 ? Random.Range(-1-randomness, -1+randomness) : Random.Range(1-randomness, 1+randomness)) * 0.6f;
            acceleration = Random.Range(0, 2) == 0 ? Random.Range(-1-randomness, -1+randomness) : Random.Range(1-randomness, 1+randomness); 
        }
    }
}
