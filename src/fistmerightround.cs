/*
 * Spins its UI object clockwise at 150 degrees per second; ResetRotatiom snaps the rotation back
 * to zero.
 */
using UnityEngine;

public class fistmerightround : MonoBehaviour
{
	private void Update()
	{
		transform.Rotate(0f, 0f, -150f * Time.deltaTime);
	}
	public void ResetRotatiom()
	{
		GetComponent<RectTransform>().eulerAngles = Vector3.zero;
	}
}
