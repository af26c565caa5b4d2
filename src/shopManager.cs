/*
 * Start copies the points and four case counts from Globals into their texts; it is public, so
 * other code can call it again to refresh them after a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopManager : MonoBehaviour
{
	public Text points_txt;
	public Text casesI_txt;
	public Text casesII_txt;
	public Text casesIII_txt;
	public Text casesIV_txt;
	public void Start()
	{
		points_txt.text = Globals.points.ToString();
		casesI_txt.text = Globals.CasesI_count.ToString();
		casesII_txt.text = Globals.CasesII_count.ToString();
		casesIII_txt.text = Globals.CasesIII_count.ToString();
		casesIV_txt.text = Globals.CasesIV_count.ToString();
	}
}
