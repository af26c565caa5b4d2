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
		GameObject[] array = maps_panel;
		foreach (GameObject gameObject in array)
		{
			if (mapName == string.Empty)
			{
				gameObject.SetActive(true);
			}
			else if (gameObject.name.Contains(mapName))
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
