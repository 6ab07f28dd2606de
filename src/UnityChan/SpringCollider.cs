using UnityEngine;

namespace UnityChan
{
/// <summary>
/// Sphere colliders for swaying parts.
/// </summary>
public class SpringCollider : MonoBehaviour
{
	///////----- inspector params -----\\\\\\\
	public float radius = 0.5f;		// radius of a sphere
	///////----- end of inspector params -----\\\\\\\

	void OnDrawGizmosSelected()
	{
		// Draws the sphere only while the object is selected, using the inspector radius.
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, radius);
	}

}
}
