/*
 * Shows only the map panels whose object names contain the search text (case-sensitive). An empty
 * search, as at Start, shows every panel.
 */
using UnityEngine;

public class mapsearchHandler : MonoBehaviour
{
	public GameObject[] maps_panel;
	private void Start()
	{
		updateSearch(string.Empty);
	}
	public void updateSearch(string mapName)
	{
		foreach (GameObject map in maps_panel)
		{
			if (mapName == string.Empty)
			{
				map.SetActive(true);
			}
			else if (map.name.Contains(mapName))
			{
				map.SetActive(true);
			}
			else
			{
				map.SetActive(false);
			}
		}
	}
}
