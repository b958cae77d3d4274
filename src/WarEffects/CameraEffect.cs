/*
 * Static relay that passes shake requests to the registered FX_Camera and ignores them while none
 * is registered.
 */
using UnityEngine;

namespace WarEffects
{
    public static class CameraEffect
    {
        public static FX_Camera CameraFX;


        public static void Shake(Vector3 power)
        {
            if (CameraFX != null) CameraFX.Shake(power);
        }
    }

}
