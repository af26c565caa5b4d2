/*
 * Shows cheatPanel and prints a notice when cheatInforming is called.
 */
using UnityEngine;

public class obmanka : MonoBehaviour
{
	public GameObject cheatPanel;
	public void cheatInforming()
	{
		cheatPanel.SetActive(true);
		MonoBehaviour.print("Cheat notice shown");
	}
}
