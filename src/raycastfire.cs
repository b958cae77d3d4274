using UnityEngine;

/// <summary>
/// Casts the shot's rays; genericShooter sets its stats and sends "fire". A ray that lands on a
/// character sends the bullet there.
/// </summary>
public class raycastfire : MonoBehaviour {

	public float inaccuracy;
	public float damage;
	public float range;
	public float force;
	public int projectilecount;
	/// <summary>
	/// The character that the last bullet flies to.
	/// </summary>
	[HideInInspector]public AIHandler _Target;

	void fire()
	{
		for (int i = 0; i < projectilecount; i++)
		{
			Vector3 spread = new Vector3(Random.Range(-inaccuracy, inaccuracy), Random.Range(-inaccuracy, inaccuracy), Random.Range(-inaccuracy, inaccuracy));
			RaycastHit hit;
			if (Physics.Raycast(transform.position, transform.forward + spread, out hit, range) && hit.collider.GetComponent<AIHandler>())
			{
				_Target = hit.collider.GetComponent<AIHandler>();
				genericShooter.myScript.CreateBullet(hit.point);
				return;
			}
		}
	}
}
