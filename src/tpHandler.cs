/*
 * Only holds dest_point, the transform a teleport sends the player to.
 */
using UnityEngine;

public class tpHandler : MonoBehaviour
{
	public Transform dest_point;
}
