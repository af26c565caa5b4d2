/*
 * Marks an item or glove id as owned by a PlayerPrefs flag of 1, saved at once.
 */
using UnityEngine;

public class invManager : MonoBehaviour
{
	public void AddItem(int id)
	{
		PlayerPrefs.SetInt("inv_" + id, 1);
		PlayerPrefs.Save();
	}
	public void AddItemGloves(int id)
	{
		PlayerPrefs.SetInt("invGloves_" + id, 1);
		PlayerPrefs.Save();
	}
}
