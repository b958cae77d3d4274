using UnityEngine;

namespace WarEffects
{
    public class FX_Force : MonoBehaviour
    {
        public float Force = 1000, Radius = 50;

        /// <summary>
        /// Runs once at spawn, so bodies entering the radius later are not pushed.
        /// </summary>
        void Start()
        {
            // force is how forcefully we will push the bodies away from the explosion.
            float force = Force;
            Vector3 explosionPosition = transform.position;

            // explosionPosition is this object's position in 3d space.
            // radius is the radius of the explosion.  

            float radius = Radius;


            Collider[] colliders = Physics.OverlapSphere(explosionPosition, radius);
            // This will create a sphere and return values of all the colliders that falls 
            // within its volume.

            foreach (Collider hit in colliders)
            {
                // loop through each of the collider
                Rigidbody rigid = hit.GetComponent<Rigidbody>();
                //if this collider has rigidbody
                if (rigid != null)
                {
                    // 3.0 lifts bodies by treating the blast as 3 units lower; the push fades with
                    // distance to nothing at the radius.
                    rigid.AddExplosionForce(force, explosionPosition, radius, 3.0F);
                }

            }
        }
    }

}
