/*
 * Sends one camera shake of Power, upward by default, when it starts.
 */
using UnityEngine;

namespace WarEffects
{
    public class FX_ShakeCamera : MonoBehaviour
    {
        public Vector3 Power = Vector3.up;

        // Use this for initialization
        void Start()
        {

            CameraEffect.Shake(Power);
        }
    }

}
