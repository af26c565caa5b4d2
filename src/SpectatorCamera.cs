/*
 * Each LateUpdate places this object at target's position plus offset turned by target's rotation,
 * 2 up and 4 behind by default, facing as target does.
 */
using UnityEngine;

public class SpectatorCamera : MonoBehaviour
{
	public Transform target;
	public Vector3 offset = new Vector3(0f, 2f, -4f);
	private void LateUpdate()
	{
		if (target)
		{
			base.transform.SetPositionAndRotation(target.position + target.rotation * offset, target.rotation);
		}
	}
}
