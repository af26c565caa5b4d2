// Plain stand-in for the AdMob ad service (not rebuilt): GameOver shows an interstitial by printing it.
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
	public void GameOver()
	{
		print("Ad: interstitial shown");
	}
}
