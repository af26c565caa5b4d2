/*
 * Static state shared across scenes: mode flags, race and spectator room settings, and the
 * player's points and four case counters. Start writes defaults for any missing PlayerPrefs keys
 * (nickname "player", 0 points, one of each case). It then loads points, the case counts and the
 * AutoR flag into the static fields; until it runs, the counters read zero. Each receive or spend
 * method changes one counter in memory and immediately writes it back to PlayerPrefs with Save, so
 * the stored and in-memory values match after every call.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Globals : MonoBehaviour
{
	public static bool noAds;
	public static bool haveInternet = true;
	public static bool loggedIn;
	public static bool isSynced;
	public static int adCount;
	public static int BS;
	public static string LastLevel;
	public static bool ShowKnife;
	public static float Time;
	public static float raceresettime;
	public static bool Dead;
	public static bool Finish;
	/// <summary>
	/// These counters are ObscuredInt values, which convert implicitly to and from int, so
	/// PlayerPrefs.GetInt and SetInt accept them directly.
	/// </summary>
	public static ObscuredInt points;
	public static ObscuredInt CasesI_count;
	public static ObscuredInt CasesII_count;
	public static ObscuredInt CasesIII_count;
	public static ObscuredInt CasesIV_count;
	public static string nickname = "playa";
	public static bool isOffline;
	public static bool isRace;
	public static bool isSurfMode;
	public static bool isSpeedrun;
	public static bool isMP_Shadows;
	public static bool isMP_SpectatorHost;
	public static bool isMP_SpectatorView;
	public static string raceRoomName;
	public static string raceMap;
	public static string racePass;
	public static string raceWName;
	public static string raceWTime;
	public static string MP_SpectatorViewRoom = string.Empty;
	public static string MP_SpectatorViewMap = string.Empty;
	public static int status_last;
	public static int difficulty;
	public static bool inGame;
	public static int lastRespawn;
	public static float lastTime;
	public static bool AutoR;
	public static void Start()
	{
		if (!PlayerPrefs.HasKey("nickname"))
		{
			PlayerPrefs.SetString("nickname", "player");
		}
		if (!PlayerPrefs.HasKey("bpoints"))
		{
			PlayerPrefs.SetInt("bpoints", 0);
		}
		if (!PlayerPrefs.HasKey("CasesI_count"))
		{
			PlayerPrefs.SetInt("CasesI_count", 1);
		}
		if (!PlayerPrefs.HasKey("CasesII_count"))
		{
			PlayerPrefs.SetInt("CasesII_count", 1);
		}
		if (!PlayerPrefs.HasKey("CasesIII_count"))
		{
			PlayerPrefs.SetInt("CasesIII_count", 1);
		}
		if (!PlayerPrefs.HasKey("CasesIV_count"))
		{
			PlayerPrefs.SetInt("CasesIV_count", 1);
		}
		// AutoR is on only when enableAutoR is exactly 1. A missing key reads as 0, which leaves
		// it off.
		if (PlayerPrefs.GetInt("enableAutoR") == 1)
		{
			AutoR = true;
		}
		else
		{
			AutoR = false;
		}
		points = PlayerPrefs.GetInt("bpoints");
		CasesI_count = PlayerPrefs.GetInt("CasesI_count");
		CasesII_count = PlayerPrefs.GetInt("CasesII_count");
		CasesIII_count = PlayerPrefs.GetInt("CasesIII_count");
		CasesIV_count = PlayerPrefs.GetInt("CasesIV_count");
		PlayerPrefs.Save();
	}
	public static void receivePoints(int summ)
	{
		print("BP: " + summ);
		points += summ;
		PlayerPrefs.SetInt("bpoints", points);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// The amount is subtracted as given, with no bound check. For example, 5 points followed by
	/// spendPoints(8) stores -3.
	/// </summary>
	public static void spendPoints(int summ)
	{
		points -= summ;
		PlayerPrefs.SetInt("bpoints", points);
		PlayerPrefs.Save();
	}
	public static void receiveCasesI(int quant)
	{
		CasesI_count += quant;
		PlayerPrefs.SetInt("CasesI_count", CasesI_count);
		PlayerPrefs.Save();
	}
	public static void spendCasesI(int quant)
	{
		CasesI_count -= quant;
		PlayerPrefs.SetInt("CasesI_count", CasesI_count);
		PlayerPrefs.Save();
	}
	public static void receiveCasesII(int quant)
	{
		CasesII_count += quant;
		PlayerPrefs.SetInt("CasesII_count", CasesII_count);
		PlayerPrefs.Save();
	}
	public static void spendCasesII(int quant)
	{
		CasesII_count -= quant;
		PlayerPrefs.SetInt("CasesII_count", CasesII_count);
		PlayerPrefs.Save();
	}
	public static void receiveCasesIII(int quant)
	{
		CasesIII_count += quant;
		PlayerPrefs.SetInt("CasesIII_count", CasesIII_count);
		PlayerPrefs.Save();
	}
	public static void spendCasesIII(int quant)
	{
		CasesIII_count -= quant;
		PlayerPrefs.SetInt("CasesIII_count", CasesIII_count);
		PlayerPrefs.Save();
	}
	public static void receiveCasesIV(int quant)
	{
		CasesIV_count += quant;
		PlayerPrefs.SetInt("CasesIV_count", CasesIV_count);
		PlayerPrefs.Save();
	}
	public static void spendCasesIV(int quant)
	{
		CasesIV_count -= quant;
		PlayerPrefs.SetInt("CasesIV_count", CasesIV_count);
		PlayerPrefs.Save();
	}
}
