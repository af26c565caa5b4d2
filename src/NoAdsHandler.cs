/*
 * Shows either the remove-ads or the restore button in each of three pairs, depending on whether
 * the subcribeTime key exists, and copies that result into Globals.noAds. The purchase callbacks
 * set or delete the key. They then arm a 0.4 s delay, after which Update reruns Start to refresh
 * the buttons.
 */
using System;
using UnityEngine;

public class NoAdsHandler : MonoBehaviour
{
	public GameObject removeads_btn1;
	public GameObject restore_btn1;
	public GameObject removeads_btn2;
	public GameObject restore_btn2;
	public GameObject removeads_btn3;
	public GameObject restore_btn3;
	private DateTime lastdt;
	private float restart = -1f;
	private void Start()
	{
		// Only whether the key exists matters here; the stored date is not read.
		Globals.noAds = PlayerPrefs.HasKey("subcribeTime");
		if (!Globals.noAds)
		{
			// A pair is switched only when both of its buttons are assigned, so unused pairs can
			// be left empty.
			if ((bool)removeads_btn1 && (bool)restore_btn1)
			{
				removeads_btn1.SetActive(true);
				restore_btn1.SetActive(false);
			}
			if ((bool)removeads_btn2 && (bool)restore_btn2)
			{
				removeads_btn2.SetActive(true);
				restore_btn2.SetActive(false);
			}
			if ((bool)removeads_btn3 && (bool)restore_btn3)
			{
				removeads_btn3.SetActive(true);
				restore_btn3.SetActive(false);
			}
		}
		else
		{
			if ((bool)removeads_btn1 && (bool)restore_btn1)
			{
				removeads_btn1.SetActive(false);
				restore_btn1.SetActive(true);
			}
			if ((bool)removeads_btn2 && (bool)restore_btn2)
			{
				removeads_btn2.SetActive(false);
				restore_btn2.SetActive(true);
			}
			if ((bool)removeads_btn3 && (bool)restore_btn3)
			{
				removeads_btn3.SetActive(false);
				restore_btn3.SetActive(true);
			}
		}
		PlayerPrefs.Save();
	}
	private void Update()
	{
		// A negative restart means no refresh is pending. Math.Abs keeps the elapsed-time test
		// working even if the clock steps backwards.
		if (restart > 0f && Math.Abs((lastdt - DateTime.Now).TotalSeconds) > (double)restart)
		{
			restart = -1f;
			Start();
		}
	}
	public void subscribeSuccess()
	{
		MonoBehaviour.print("purchase_success");
		// The stored value is the current time plus 30 days, converted to a string.
		PlayerPrefs.SetString("subcribeTime", Convert.ToString(DateTime.Now.AddDays(30.0)));
		PlayerPrefs.Save();
		restart = 0.4f;
		lastdt = DateTime.Now;
	}
	public void subscribeFailed()
	{
		MonoBehaviour.print("purchase_failed");
		PlayerPrefs.DeleteKey("subcribeTime");
		PlayerPrefs.Save();
		restart = 0.4f;
		lastdt = DateTime.Now;
	}
}
