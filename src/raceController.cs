using System.Collections.Generic;
using UnityEngine;

public class raceController : MonoBehaviour
{
	public string curplayers = string.Empty;
	public string curspectators = string.Empty;
	public bool racebegan;
	public float racingtimemain;
	// The "~"-separated list without the first entry equal to name, and without one separator.
	public static string RemoveName(string list, string name)
	{
		List<string> entries = new List<string>(list.Split('~'));
		entries.Remove(name);
		return string.Join("~", entries);
	}
	private void Start()
	{
		if (Globals.isRace)
		{
			racingtimemain = 0f;
			racebegan = true;
		}
	}
	private void Update()
	{
		if (racebegan)
		{
			racingtimemain += Time.deltaTime;
		}
	}
	public void RaceWinnerSet(string name, string time, int reward)
	{
		racebegan = false;
		Globals.raceWName = name;
		Globals.raceWTime = time;
		Globals.receivePoints(reward);
	}
	// 1: a too-fast finish while the race ran, 0: before it began
	public void CheaterInform(int code)
	{
		MonoBehaviour.print("Cheater: " + code);
		FindObjectOfType<obmanka>().cheatInforming();
	}
}
