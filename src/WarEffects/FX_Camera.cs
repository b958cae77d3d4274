/*
 * Registers itself for CameraEffect on Start and oscillates the camera around its starting
 * position with a decaying shake force.
 */
using UnityEngine;

namespace WarEffects
{
    public class FX_Camera : MonoBehaviour
    {

        Vector3 positionTemp;
        Vector3 forcePower;
        // Use this for initialization
        void Start()
        {
            CameraEffect.CameraFX = this;
            positionTemp = transform.position;
        }

        public void Shake(Vector3 power)
        {
            forcePower = -power;


        }

        // Update is called once per frame
        void Update()
        {
            // Each frame the force eases toward zero at rate deltaTime × 5, while the cosine at 80
            // radians per second swings the offset.
            forcePower = Vector3.Lerp(forcePower, Vector3.zero, Time.deltaTime * 5);
            transform.position = positionTemp + new Vector3(Mathf.Cos(Time.time * 80) * forcePower.x, Mathf.Cos(Time.time * 80) * forcePower.y, Mathf.Cos(Time.time * 80) * forcePower.z);
        }
    }

}
