/*
 * Runs one case opening. At Start it fills a container with 200 item tiles whose rarity is drawn
 * by weighted random. Once caseBttn is pressed, Update winds scrollSpeed down to zero and checks
 * which tile sits under the center line. That tile's sprite name selects the reward through one of
 * four lookup methods, chosen by currentCase; each adds points through Globals or passes an item
 * id to invManager. After paying out it re-enables the open button, restarts shopManager and
 * destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaseScript : MonoBehaviour
{
	/// <summary>
	/// Deceleration per second applied to scrollSpeed. caseBttn replaces it with a random integer
	/// from 500 to 999.
	/// </summary>
	public float scrollSpeed = -20f;
	public float velocity = 3f;
	public invManager inv_manager;
	public bool openCase;
	public GameObject[] prefabs;
	public GameObject sp;
	public WSprites[] ws;
	public Image[] prefabsImages;
	public Image finalDrop;
	public GameObject dropPan;
	/// <summary>
	/// Indexes ws for the sprite pools and chooses which reward table Update uses: 0, 1, 2 or 3.
	/// </summary>
	public int currentCase;
	private bool wasPlayed;
	private bool wasPlayedDrop;
	private string currentItem;
	public GameObject center_line;
	public Button openCase_btn;
	public shopManager shop_manager;
	private void Start()
	{
		simulateCases();
	}
	private void Update()
	{
		if (openCase)
		{
			// MoveTowards never overshoots, so scrollSpeed lands exactly on 0 and the == 0f test
			// below can fire. From -20 at velocity 500, this takes 0.04 s of frame time.
			scrollSpeed = Mathf.MoveTowards(scrollSpeed, 0f, velocity * Time.deltaTime);
			// A 2D raycast with zero direction only hits colliders that overlap the center line's
			// position, so it detects the tile under the marker.
			RaycastHit2D raycastHit2D = Physics2D.Raycast(center_line.transform.position, Vector2.zero);
			if (raycastHit2D.collider)
			{
				// The payout runs once, on the first frame where the speed is zero and a tile is
				// under the line.
				if (scrollSpeed == 0f && !wasPlayedDrop)
				{
					dropPan.SetActive(true);
					// Rewards are keyed by the sprite's asset name, not the GameObject name, so
					// the names must match the case labels exactly. A name that matches no label
					// pays nothing.
					finalDrop.sprite = raycastHit2D.collider.gameObject.GetComponent<Image>().sprite;
					if (currentCase == 0)
					{
						dropitem_id(raycastHit2D.collider.gameObject.GetComponent<Image>().sprite.name);
					}
					if (currentCase == 1)
					{
						dropitem_idElite(raycastHit2D.collider.gameObject.GetComponent<Image>().sprite.name);
					}
					if (currentCase == 2)
					{
						dropitem_idGloves(raycastHit2D.collider.gameObject.GetComponent<Image>().sprite.name);
					}
					if (currentCase == 3)
					{
						dropitem_idFirearms(raycastHit2D.collider.gameObject.GetComponent<Image>().sprite.name);
					}
					if (raycastHit2D.collider.gameObject.tag != "Red" && raycastHit2D.collider.gameObject.tag != "Yellow")
					{
						wasPlayedDrop = true;
					}
					if (raycastHit2D.collider.tag == "Red" || (!wasPlayedDrop && raycastHit2D.collider.tag == "Yellow"))
					{
						wasPlayedDrop = true;
					}
					openCase_btn.interactable = true;
					openCase = false;
					shop_manager.Start();
					Destroy(gameObject);
				}
				else if (!wasPlayed)
				{
					// While the strip is moving, currentItem holds the name of the tile under the
					// line, and wasPlayed is cleared whenever that tile changes.
					currentItem = raycastHit2D.collider.gameObject.name;
					wasPlayed = true;
				}
				if (currentItem != raycastHit2D.collider.gameObject.name)
				{
					wasPlayed = false;
				}
			}
			else if (scrollSpeed == 0f)
			{
				// If the speed reaches zero with no tile under the line, scrollSpeed is pushed
				// back toward -10 so the roll continues until a tile is there. Screen.width makes
				// this step large, so the push takes effect almost at once.
				scrollSpeed = Mathf.MoveTowards(scrollSpeed, -10f, Screen.width * velocity * Time.deltaTime);
			}
		}
	}
	public void caseBttn()
	{
		openCase = true;
		gameObject.SetActive(true);
		velocity = Random.Range(500, 1000);
	}
	private void simulateCases()
	{
		// A roll from 0 to 999 sets the rarity. 0 to 700 gives rarity 0 (70.1%), 701 to 850 gives
		// 1 (15%), 851 to 930 gives 2 (8%), 931 to 980 gives 3 (5%), and 981 to 999 gives 4
		// (1.9%).
		for (int i = 0; i < 200; i++)
		{
			int roll = Random.Range(0, 1000);
			int rarity = 0;
			if (roll <= 700)
			{
				rarity = 0;
				// Each branch assigns a random sprite from the matching pool of ws[currentCase] to
				// the entry of prefabsImages at the same index as the prefab cloned below.
				prefabsImages[0].sprite = ws[currentCase].pointsW[Random.Range(0, ws[currentCase].pointsW.Length)];
			}
			else if (roll > 700 && roll <= 850)
			{
				rarity = 1;
				prefabsImages[1].sprite = ws[currentCase].blueW[Random.Range(0, ws[currentCase].blueW.Length)];
			}
			else if (roll > 850 && roll <= 930)
			{
				rarity = 2;
				prefabsImages[2].sprite = ws[currentCase].purpleW[Random.Range(0, ws[currentCase].purpleW.Length)];
			}
			else if (roll > 930 && roll <= 980)
			{
				rarity = 3;
				prefabsImages[3].sprite = ws[currentCase].pinkW[Random.Range(0, ws[currentCase].pinkW.Length)];
			}
			else if (roll > 980)
			{
				rarity = 4;
				prefabsImages[4].sprite = ws[currentCase].redW[Random.Range(0, ws[currentCase].redW.Length)];
			}
			// Clones are parented to sp with their scale reset to one, because SetParent keeps
			// world scale by default. The loop index is appended to each name so no two tiles
			// share a name, which the tile-change check in Update depends on.
			GameObject item = Instantiate(prefabs[rarity], Vector2.zero, Quaternion.identity);
			item.transform.SetParent(sp.transform);
			item.transform.localScale = Vector2.one;
			item.name += i;
		}
	}
	/// <summary>
	/// Standard case: sprite names give 5, 10 or 20 points, or knife item ids 2 to 11.
	/// </summary>
	private void dropitem_id(string item_name)
	{
		switch (item_name)
		{
		case "points5":
			Globals.receivePoints(5);
			break;
		case "points10":
			Globals.receivePoints(10);
			break;
		case "points20":
			Globals.receivePoints(20);
			break;
		case "knife_whitecamo":
			inv_manager.AddItem(2);
			break;
		case "knife_spacedust":
			inv_manager.AddItem(3);
			break;
		case "knife_fashion":
			inv_manager.AddItem(4);
			break;
		case "knife_jade":
			inv_manager.AddItem(5);
			break;
		case "knife_chrome":
			inv_manager.AddItem(6);
			break;
		case "knife_danger":
			inv_manager.AddItem(7);
			break;
		case "knife_gold":
			inv_manager.AddItem(8);
			break;
		case "knife_sauce":
			inv_manager.AddItem(9);
			break;
		case "knife_rainbowtile":
			inv_manager.AddItem(10);
			break;
		case "knife_artifact":
			inv_manager.AddItem(11);
			break;
		}
	}
	/// <summary>
	/// Elite case: 10, 35 or 50 points, or item ids 11 to 20. knife_artifact gives id 11 here, the
	/// same as in the standard case.
	/// </summary>
	private void dropitem_idElite(string item_name)
	{
		switch (item_name)
		{
		case "points10":
			Globals.receivePoints(10);
			break;
		case "points35":
			Globals.receivePoints(35);
			break;
		case "points50":
			Globals.receivePoints(50);
			break;
		case "knife_artifact":
			inv_manager.AddItem(11);
			break;
		case "bayonet_default":
			inv_manager.AddItem(12);
			break;
		case "bayonet_frozen":
			inv_manager.AddItem(13);
			break;
		case "bayonet_hardened":
			inv_manager.AddItem(14);
			break;
		case "butterfly_default":
			inv_manager.AddItem(15);
			break;
		case "butterfly_fuchsia":
			inv_manager.AddItem(16);
			break;
		case "butterfly_crimson":
			inv_manager.AddItem(17);
			break;
		case "karambit_default":
			inv_manager.AddItem(18);
			break;
		case "karambit_venom":
			inv_manager.AddItem(19);
			break;
		case "karambit_extra":
			inv_manager.AddItem(20);
			break;
		}
	}
	/// <summary>
	/// Gloves case: ids 2 to 11 go through AddItemGloves, so these ids are separate from the
	/// AddItem ids.
	/// </summary>
	private void dropitem_idGloves(string item_name)
	{
		switch (item_name)
		{
		case "points10":
			Globals.receivePoints(10);
			break;
		case "points35":
			Globals.receivePoints(35);
			break;
		case "points50":
			Globals.receivePoints(50);
			break;
		case "gloves_rusty":
			inv_manager.AddItemGloves(2);
			break;
		case "gloves_latex":
			inv_manager.AddItemGloves(3);
			break;
		case "gloves_deepocean":
			inv_manager.AddItemGloves(4);
			break;
		case "gloves_leather":
			inv_manager.AddItemGloves(5);
			break;
		case "gloves_tiger":
			inv_manager.AddItemGloves(6);
			break;
		case "gloves_pinky":
			inv_manager.AddItemGloves(7);
			break;
		case "gloves_billyschoice":
			inv_manager.AddItemGloves(8);
			break;
		case "gloves_fireball":
			inv_manager.AddItemGloves(9);
			break;
		case "gloves_colorful":
			inv_manager.AddItemGloves(10);
			break;
		case "gloves_bandit":
			inv_manager.AddItemGloves(11);
			break;
		}
	}
	/// <summary>
	/// Firearms case: 10, 35 or 50 points, or item ids 21 to 30 through AddItem.
	/// </summary>
	private void dropitem_idFirearms(string item_name)
	{
		switch (item_name)
		{
		case "points10":
			Globals.receivePoints(10);
			break;
		case "points35":
			Globals.receivePoints(35);
			break;
		case "points50":
			Globals.receivePoints(50);
			break;
		case "glock18_default":
			inv_manager.AddItem(21);
			break;
		case "glock18_silver":
			inv_manager.AddItem(22);
			break;
		case "usp_default":
			inv_manager.AddItem(23);
			break;
		case "usp_elite":
			inv_manager.AddItem(24);
			break;
		case "ak47_default":
			inv_manager.AddItem(25);
			break;
		case "ak47_mythic":
			inv_manager.AddItem(26);
			break;
		case "m4a1_default":
			inv_manager.AddItem(27);
			break;
		case "m4a1_bronze":
			inv_manager.AddItem(28);
			break;
		case "awp_default":
			inv_manager.AddItem(29);
			break;
		case "awp_mlg":
			inv_manager.AddItem(30);
			break;
		}
	}
}
