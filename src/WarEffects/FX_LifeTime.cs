/*
 * Removes its object after LifeTime seconds. When SpawnAfterDead is set, Update polls the clock
 * instead, so the replacement spawns at the object's last position.
 */
using UnityEngine;

namespace WarEffects
{
    public class FX_LifeTime : MonoBehaviour
    {
        public float LifeTime = 3;
        public GameObject SpawnAfterDead;
        float timeTemp;
        // Use this for initialization
        void Start()
        {
            if (SpawnAfterDead == null) Destroy(gameObject, LifeTime);
            else timeTemp = Time.time;
        }

        void Update()
        {
            if (SpawnAfterDead == null) return;
            if (Time.time > timeTemp + LifeTime)
            {
                // Destroy takes effect at frame end, so the position read afterwards is still
                // valid.
                Destroy(gameObject);
                Instantiate(SpawnAfterDead, transform.position, SpawnAfterDead.transform.rotation);
            }
        }

    }

}
