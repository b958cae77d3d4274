using UnityEngine;

namespace WarEffects
{
    public class FX_FlashLight : MonoBehaviour
    {
        public float LightMult = 2f;
        float intensityTemp;

        // Update is called once per frame
        void Update()
        {
            if (!GetComponent<Light>()) return;

            // Drops LightMult per second: a light starting at 4 with LightMult 2 goes dark after 2
            // seconds.
            GetComponent<Light>().intensity -= LightMult * Time.deltaTime;
        }

        private void Awake()
        {
            // Get it ONCE - better performance
            intensityTemp = GetComponent<Light>().intensity;
        }
        private void OnEnable()
        {
            // Set the intensity on every enabling the game object
            GetComponent<Light>().intensity = intensityTemp;
        }


    }

}
