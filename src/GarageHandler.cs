/*
 * Runs the garage upgrade screen: it holds the player's money and five upgrade slots (three gunner
 * slots, offense and defense), each an Upgrade record paired with a gooElement panel. Defense,
 * Offense and HereBP, HereFP and HereBD each set one selection flag. The shared handlers
 * ThisUpgrade, ThisPrice, ThisFlowt, PreVis, Buy and SellUpgrade act on the slot that flag picks,
 * testing flags in the fixed order bp, bd, fp, defense, offense. Back clears every flag and
 * removes previews that were never installed. Nearly all contact with other objects goes through
 * SendMessage, above all to the GameController object, which receives cash, slot numbers, save
 * requests and scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GarageHandler : MonoBehaviour
{
	
	/// <summary>
	/// Set by ThisLevel and read by ToPizza to choose between the boss path and scene 5.
	/// </summary>
	public bool isBossLevel = false;
	public GameObject startText;
	public GameObject pizzaText;
	public GameObject GameManager;
	public Animator animMaster;
	/// <summary>
	/// Starts at 500 only until NumberHere overwrites it. Buy lowers it and SellUpgrade raises it,
	/// and SendFlowts hands it to the manager.
	/// </summary>
	public float CurMoney = 500f;
	public GameObject CashObj;
	public GameObject loadgoo;
	public GameObject DumPos;
	/// <summary>
	/// The five slot records. Each one's floNum is saved by SendFlowts and is set, as a price table
	/// key, by the matching Who method. Price is what Buy charges and SellUpgrade refunds.
	/// </summary>
	public Upgrade OffUpg;
	public Upgrade DefUpg;
	public Upgrade GunfpUpg;
	public Upgrade GunbdUpg;
	public Upgrade GunbpUpg;
	/// <summary>
	/// Selection flags. Back clears all six, and every routed handler reads them bp first and
	/// offense last, so that order decides which slot wins if more than one is set.
	/// </summary>
	public bool isOffense = false;
	public bool isDefense = false;
	public bool isGunner = false;
	public bool isGunfpUpg = false;
	public bool isGunbdUpg = false;
	public bool isGunbpUpg = false;
	public GameObject UpgradeGUI;
	public GameObject BackGUI;
	public GameObject MakeDelivGUI;
	public gooElement OffenseGUI;
	public gooElement DefenseGUI;
	public GameObject PlaceStuff;
	public gooElement GunnerGUIFP;
	public gooElement GunnerGUIBD;
	public gooElement GunnerGUIBP;
	public GameObject StatsBars;
	/// <summary>
	/// Stat bars whose x scale is set directly by ThisDamage and ThisFireRate. Their parents
	/// receive the bar label through NameHere.
	/// </summary>
	public Transform Dscalar;
	public Transform Fscalar;
	public float damageNum;
	public float firerateNum;
	public Transform Vehicle;
	public Transform RobotArm;
	public GameObject allGoos;
	public GameObject glitchBlocker;
	public bool hasWeapons = false;
	public GameObject needWeaponsWarning;
	/// <summary>
	/// Filled by Main. WhoH1 to WhoH3 share GunnerPrices (keys 1 to 9), while WhoOff and WhoDef use
	/// their own five-entry tables.
	/// </summary>
	public Dictionary<int, float> GunnerPrices = new Dictionary<int, float>();
	public Dictionary<int, float> OffensePrices = new Dictionary<int, float>();
	public Dictionary<int, float> DefensePrices = new Dictionary<int, float>();
	
	/// <summary>
	/// Runs as a coroutine. The three requests pass this object as their argument. The blocker
	/// stays up for 0.2 seconds after they are sent.
	/// </summary>
	public IEnumerator Start()
	{
		GameManager = GameObject.FindGameObjectWithTag("GameController");
		GameManager.SendMessage("CheckMoney", gameObject);
		GameManager.SendMessage("WhatLevel", gameObject);
		GameManager.SendMessage("WeaponState", gameObject);
		yield return new WaitForSeconds(0.2f);
		glitchBlocker.SetActive(false);
	}
	
	public virtual void ThisLevel(float num)
	{
		// Levels 1, 5, 9 and so on up to 25, every fourth from 1, are boss levels that show
		// startText. For example 9 gives a boss level, while 10 or 29 show pizzaText.
		if (num == 1 || num == 5 || num == 9 || num == 13 || num == 17 || num == 21 || num == 25)
		{
			isBossLevel = true;
			startText.SetActive(true);
		}
		else
		{
			isBossLevel = false;
			pizzaText.SetActive(true);
		}
	}
	
	public virtual void GooOn()
	{
		allGoos.SetActive(true);
	}
	
	public virtual void NumberHere(float num)
	{
		CurMoney = num;
	}
	
	public virtual void FineWeapons()
	{
		needWeaponsWarning.SetActive(false);
	}
	
	/// <summary>
	/// SendMessage runs its receivers at once, so the Store messages in SendFlowts reach the
	/// manager before SaveAllFiles. Scene 3 loads only after the 0.4 second wait.
	/// </summary>
	public virtual IEnumerator ToOffice()
	{
		loadgoo.SetActive(true);
		SendFlowts();
		GameManager.SendMessage("SaveAllFiles");
		yield return new WaitForSeconds(0.4f);
		GameManager.SendMessage("FiniteLevelLoader", 3);
	}
	
	/// <summary>
	/// Asks for the weapon state again and waits, so that hasWeapons reflects any WeaponStatus
	/// reply sent in that time before it is read. Without weapons nothing is saved or loaded, and
	/// only the warning appears, which FineWeapons hides.
	/// </summary>
	public virtual IEnumerator ToPizza()
	{
		SendFlowts();
		yield return new WaitForSeconds(0.1f);
		GameManager.SendMessage("WeaponState", gameObject);
		yield return new WaitForSeconds(0.2f);
		if (hasWeapons)
		{
			loadgoo.SetActive(true);
			GameManager.SendMessage("SaveAllFiles");
			yield return new WaitForSeconds(0.2f);
			if (!isBossLevel)
			{
				GameManager.SendMessage("FiniteLevelLoader", 5);
			}
			else
			{
				GameManager.SendMessage("PlayBossMusic");
				GameManager.SendMessage("GameLevelLoader");
			}
		}
		else
		{
			needWeaponsWarning.SetActive(true);
		}
	}
	
	public virtual void WeaponStatus(bool whatbool)
	{
		hasWeapons = whatbool;
	}
	
	/// <summary>
	/// Enters defense mode. The panel is reset on each entry, and its buy button is enabled only
	/// after 1.3 seconds. Back disables the button again.
	/// </summary>
	public virtual IEnumerator Defense()
	{
		isDefense = true;
		animMaster.SetBool("isDefense", true);
		UpgradeGUI.SetActive(false);
		DefenseGUI.Goobj.SetActive(true);
		BackGUI.SetActive(true);
		MakeDelivGUI.SetActive(false);
		DefenseGUI.Goobj.SendMessage("Send", "Reset");
		StatsBars.SetActive(true);
		Fscalar.parent.gameObject.SendMessage("NameHere", "PIZZA CAP");
		Dscalar.parent.gameObject.SendMessage("NameHere", "DEFENSE");
		yield return new WaitForSeconds(1.3f);
		DefenseGUI.BUYBUTTON.enabled = true;
	}
	
	/// <summary>
	/// Mirrors Defense for the offense slot, but labels the bars FIRERATE and DAMAGE.
	/// </summary>
	public virtual IEnumerator Offense()
	{
		isOffense = true;
		animMaster.SetBool("isOffense", true);
		UpgradeGUI.SetActive(false);
		OffenseGUI.Goobj.SetActive(true);
		BackGUI.SetActive(true);
		MakeDelivGUI.SetActive(false);
		OffenseGUI.Goobj.SendMessage("Send", "Reset");
		StatsBars.SetActive(true);
		Fscalar.parent.gameObject.SendMessage("NameHere", "FIRERATE");
		Dscalar.parent.gameObject.SendMessage("NameHere", "DAMAGE");
		yield return new WaitForSeconds(1.3f);
		OffenseGUI.BUYBUTTON.enabled = true;
	}
	
	/// <summary>
	/// Opens gunner slot selection (PlaceStuff) without choosing a slot. HereBP, HereFP or HereBD
	/// then set the gunner flag that routes the handlers.
	/// </summary>
	public virtual void Gunner()
	{
		isGunner = true;
		animMaster.SetBool("isGunnerSelect", true);
		UpgradeGUI.SetActive(false);
		PlaceStuff.SetActive(true);
		BackGUI.SetActive(true);
		MakeDelivGUI.SetActive(false);
	}
	
	/// <summary>
	/// Returns to the main upgrade menu and resets every mode flag, animator bool and panel.
	/// </summary>
	public virtual void Back()
	{
		isOffense = false;
		isDefense = false;
		isGunner = false;
		animMaster.SetBool("isOffense", false);
		animMaster.SetBool("isGunnerSelect", false);
		animMaster.SetBool("isDefense", false);
		animMaster.SetBool("isGunners", false);
		animMaster.SetBool("isFiring", false);
		UpgradeGUI.SetActive(true);
		GunnerGUIFP.Goobj.SetActive(false);
		GunnerGUIBP.Goobj.SetActive(false);
		GunnerGUIBD.Goobj.SetActive(false);
		PlaceStuff.SetActive(false);
		OffenseGUI.Goobj.SetActive(false);
		DefenseGUI.Goobj.SetActive(false);
		BackGUI.SetActive(false);
		DefenseGUI.BUYBUTTON.enabled = false;
		OffenseGUI.BUYBUTTON.enabled = false;
		GunnerGUIFP.BUYBUTTON.enabled = false;
		GunnerGUIBP.BUYBUTTON.enabled = false;
		GunnerGUIBD.BUYBUTTON.enabled = false;
		MakeDelivGUI.SetActive(true);
		isGunbpUpg = false;
		isGunbdUpg = false;
		isGunfpUpg = false;
		StatsBars.SetActive(false);
		// A slot that was never installed loses its preview and its floNum goes back to 0, so
		// SendFlowts saves 0 for it. Installed slots keep their number.
		if (!GunbpUpg.isInstalled)
		{
			GunbpUpg.floNum = 0f;
			GunbpUpg.UpgPos.SendMessage("Delete");
		}
		if (!GunbdUpg.isInstalled)
		{
			GunbdUpg.floNum = 0f;
			GunbdUpg.UpgPos.SendMessage("Delete");
		}
		if (!GunfpUpg.isInstalled)
		{
			GunfpUpg.floNum = 0f;
			GunfpUpg.UpgPos.SendMessage("Delete");
		}
		if (!OffUpg.isInstalled)
		{
			OffUpg.floNum = 0f;
			OffUpg.UpgPos.SendMessage("Delete");
		}
		if (!DefUpg.isInstalled)
		{
			DefUpg.floNum = 0f;
			DefUpg.UpgPos.SendMessage("Delete");
		}
	}
	
	/// <summary>
	/// Shows the bp gunner panel and routes the handlers to the bp slot. A bought slot skips the
	/// reset, so its panel keeps the sell state set by BuyUpgradeBP or StoreH3.
	/// </summary>
	public virtual IEnumerator HereBP()
	{
		StatsBars.SetActive(true);
		Fscalar.parent.gameObject.SendMessage("NameHere", "FIRERATE");
		Dscalar.parent.gameObject.SendMessage("NameHere", "DAMAGE");
		animMaster.SetBool("isGunners", true);
		PlaceStuff.SetActive(false);
		GunnerGUIBP.Goobj.SetActive(true);
		isGunbpUpg = true;
		if (!GunnerGUIBP.isBought)
		{
			GunnerGUIBP.Goobj.SendMessage("Send", "Reset");
		}
		yield return new WaitForSeconds(1.3f);
		GunnerGUIBP.BUYBUTTON.enabled = true;
	}
	
	/// <summary>
	/// Same as HereBP for the fp slot.
	/// </summary>
	public virtual IEnumerator HereFP()
	{
		StatsBars.SetActive(true);
		Fscalar.parent.gameObject.SendMessage("NameHere", "FIRERATE");
		Dscalar.parent.gameObject.SendMessage("NameHere", "DAMAGE");
		animMaster.SetBool("isGunners", true);
		PlaceStuff.SetActive(false);
		GunnerGUIFP.Goobj.SetActive(true);
		isGunfpUpg = true;
		if (!GunnerGUIFP.isBought)
		{
			GunnerGUIFP.Goobj.SendMessage("Send", "Reset");
		}
		yield return new WaitForSeconds(1.3f);
		GunnerGUIFP.BUYBUTTON.enabled = true;
	}
	
	/// <summary>
	/// Same as HereBP for the bd slot.
	/// </summary>
	public virtual IEnumerator HereBD()
	{
		StatsBars.SetActive(true);
		Fscalar.parent.gameObject.SendMessage("NameHere", "FIRERATE");
		Dscalar.parent.gameObject.SendMessage("NameHere", "DAMAGE");
		animMaster.SetBool("isGunners", true);
		PlaceStuff.SetActive(false);
		GunnerGUIBD.Goobj.SetActive(true);
		isGunbdUpg = true;
		if (!GunnerGUIBD.isBought)
		{
			GunnerGUIBD.Goobj.SendMessage("Send", "Reset");
		}
		yield return new WaitForSeconds(1.3f);
		GunnerGUIBD.BUYBUTTON.enabled = true;
	}
	
	/// <summary>
	/// Records the previewed object for the active slot. The matching BuyUpgrade method later
	/// instantiates this object at the slot's position.
	/// </summary>
	public virtual void ThisUpgrade(GameObject InstUpg)
	{
		if (isGunbpUpg)
		{
			GunbpUpg.UpgObj = InstUpg;
		}
		else
		{
			if (isGunbdUpg)
			{
				GunbdUpg.UpgObj = InstUpg;
			}
			else
			{
				if (isGunfpUpg)
				{
					GunfpUpg.UpgObj = InstUpg;
				}
				else
				{
					if (isDefense)
					{
						DefUpg.UpgObj = InstUpg;
					}
					else
					{
						if (isOffense)
						{
							OffUpg.UpgObj = InstUpg;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Price equal to money counts as affordable. With 500 in cash, a 500 upgrade gets CanBuy and a
	/// 501 one gets CantBuy. The bd slot also gets DriverSide in both cases.
	/// </summary>
	public virtual void PreVis(GameObject VisObj)
	{
		if (isGunbpUpg)
		{
			if (!(GunbpUpg.Price > CurMoney)) GunbpUpg.UpgPos.SendMessage("CanBuy", VisObj); else GunbpUpg.UpgPos.SendMessage("CantBuy", VisObj);
		}
		else
		{
			if (isGunbdUpg)
			{
				if (!(GunbdUpg.Price > CurMoney))
				{
					GunbdUpg.UpgPos.SendMessage("CanBuy", VisObj);
					GunbdUpg.UpgPos.SendMessage("DriverSide");
				}
				else
				{
					GunbdUpg.UpgPos.SendMessage("CantBuy", VisObj);
					GunbdUpg.UpgPos.SendMessage("DriverSide");
				}
			}
			else
			{
				if (isGunfpUpg)
				{
					if (!(GunfpUpg.Price > CurMoney)) GunfpUpg.UpgPos.SendMessage("CanBuy", VisObj); else GunfpUpg.UpgPos.SendMessage("CantBuy", VisObj);
				}
				else
				{
					if (isDefense)
					{
						if (!(DefUpg.Price > CurMoney)) DefUpg.UpgPos.SendMessage("CanBuy", VisObj); else DefUpg.UpgPos.SendMessage("CantBuy", VisObj);
					}
					else
					{
						if (isOffense)
						{
							if (!(OffUpg.Price > CurMoney)) OffUpg.UpgPos.SendMessage("CanBuy", VisObj); else OffUpg.UpgPos.SendMessage("CantBuy", VisObj);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the active slot's price, which PreVis, Buy and SellUpgrade read afterwards.
	/// </summary>
	public virtual void ThisPrice(float cost)
	{
		if (isGunbpUpg)
		{
			GunbpUpg.Price = cost;
		}
		else
		{
			if (isGunbdUpg)
			{
				GunbdUpg.Price = cost;
			}
			else
			{
				if (isGunfpUpg)
				{
					GunfpUpg.Price = cost;
				}
				else
				{
					if (isDefense)
					{
						DefUpg.Price = cost;
					}
					else
					{
						if (isOffense)
						{
							OffUpg.Price = cost;
						}
					}
				}
			}
		}
	}
	
	public virtual void ThisDamage(float num)
	{
		// Vector3 is a struct, so the scale is copied, changed and assigned back. Only x changes:
		// num 0.5 gives (0.5, y, z).
		Vector3 scale = Dscalar.localScale;
		scale.x = num;
		Dscalar.localScale = scale;
	}
	
	public virtual void ThisFireRate(float num)
	{
		Vector3 scale = Fscalar.localScale;
		scale.x = num;
		Fscalar.localScale = scale;
	}
	
	/// <summary>
	/// After storing the number in the active slot, it pushes every slot number and the cash to the
	/// manager and saves at once.
	/// </summary>
	public virtual void ThisFlowt(float num)
	{
		if (isGunbpUpg)
		{
			GunbpUpg.floNum = num;
		}
		else
		{
			if (isGunbdUpg)
			{
				GunbdUpg.floNum = num;
			}
			else
			{
				if (isGunfpUpg)
				{
					GunfpUpg.floNum = num;
				}
				else
				{
					if (isDefense)
					{
						DefUpg.floNum = num;
					}
					else
					{
						if (isOffense)
						{
							OffUpg.floNum = num;
						}
					}
				}
			}
		}
		SendFlowts();
		GameManager.SendMessage("SaveAllFiles");
	}
	
	/// <summary>
	/// Each test pairs a flag with affordability, so a set flag that cannot be afforded falls
	/// through to the next slot's test. The price is taken after the install. With 1000 in cash and
	/// a 750 price, 250 is left and sent to CashObj.
	/// </summary>
	public virtual void Buy()
	{
		if (isGunbpUpg && !(CurMoney < GunbpUpg.Price))
		{
			animMaster.SetBool("isFiring", true);
			BuyUpgradeBP();
			CurMoney -= GunbpUpg.Price;
			CashObj.SendMessage("NumberHere", CurMoney);
		}
		else
		{
			if (isGunbdUpg && !(CurMoney < GunbdUpg.Price))
			{
				animMaster.SetBool("isFiring", true);
				BuyUpgradeBD();
				CurMoney -= GunbdUpg.Price;
				CashObj.SendMessage("NumberHere", CurMoney);
			}
			else
			{
				if (isGunfpUpg && !(CurMoney < GunfpUpg.Price))
				{
					animMaster.SetBool("isFiring", true);
					BuyUpgradeFP();
					CurMoney -= GunfpUpg.Price;
					CashObj.SendMessage("NumberHere", CurMoney);
				}
				else
				{
					if (isDefense && !(CurMoney < DefUpg.Price))
					{
						animMaster.SetBool("isFiring", true);
						BuyUpgradeDef();
						CurMoney -= DefUpg.Price;
						CashObj.SendMessage("NumberHere", CurMoney);
					}
					else
					{
						if (isOffense && !(CurMoney < OffUpg.Price))
						{
							animMaster.SetBool("isFiring", true);
							BuyUpgradeOff();
							CurMoney -= OffUpg.Price;
							CashObj.SendMessage("NumberHere", CurMoney);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Swaps the preview for a real instance, then turns the panel into sell mode and marks the
	/// slot installed and bought.
	/// </summary>
	public virtual void BuyUpgradeBP()
	{
		GunbpUpg.UpgPos.SendMessage("Delete");
		// Instantiate reads UpgObj while it still holds the previewed object from ThisUpgrade. UpgObj
		// then takes the instance, below, which a later sell messages.
		Object bought = Instantiate(GunbpUpg.UpgObj, GunbpUpg.UpgPos.transform.position, GunbpUpg.UpgPos.transform.rotation);
		if (GunnerGUIBP.UpgTextureObj != null) GunnerGUIBP.UpgTextureObj.SendMessage("setEmptyFull");
		GunbpUpg.UpgObj = (GameObject)bought;
		GunnerGUIBP.BuyingBar.SetActive(false);
		GunnerGUIBP.SellButton.SetActive(true);
		GunnerGUIBP.Goobj.SetActive(false);
		GunbpUpg.isInstalled = true;
		GunnerGUIBP.isBought = true;
	}
	
	/// <summary>
	/// Also tells the new bd instance DriverSide, matching what PreVis sends for the bd preview.
	/// </summary>
	public virtual void BuyUpgradeBD()
	{
		GunbdUpg.UpgPos.SendMessage("Delete");
		GunbdUpg.UpgObj = (GameObject)Instantiate(GunbdUpg.UpgObj, GunbdUpg.UpgPos.transform.position, GunbdUpg.UpgPos.transform.rotation);
		GunbdUpg.UpgObj.SendMessage("DriverSide");
		GunnerGUIBD.BuyingBar.SetActive(false);
		GunnerGUIBD.SellButton.SetActive(true);
		GunnerGUIBD.Goobj.SetActive(false);
		GunbdUpg.isInstalled = true;
		GunnerGUIBD.isBought = true;
		GunnerGUIBD.UpgTextureObj.SendMessage("setEmptyFull");
	}
	
	public virtual void BuyUpgradeFP()
	{
		GunfpUpg.UpgPos.SendMessage("Delete");
		GunfpUpg.UpgObj = (GameObject)Instantiate(GunfpUpg.UpgObj, GunfpUpg.UpgPos.transform.position, GunfpUpg.UpgPos.transform.rotation);
		GunnerGUIFP.BuyingBar.SetActive(false);
		GunnerGUIFP.SellButton.SetActive(true);
		GunnerGUIFP.Goobj.SetActive(false);
		GunfpUpg.isInstalled = true;
		GunnerGUIFP.isBought = true;
		GunnerGUIFP.UpgTextureObj.SendMessage("setEmptyFull");
	}
	
	public virtual void BuyUpgradeDef()
	{
		DefUpg.UpgPos.SendMessage("Delete");
		DefUpg.UpgObj = (GameObject)Instantiate(DefUpg.UpgObj, DefUpg.UpgPos.transform.position, DefUpg.UpgPos.transform.rotation);
		DefenseGUI.BuyingBar.SetActive(false);
		DefenseGUI.SellButton.SetActive(true);
		DefenseGUI.Goobj.SetActive(false);
		DefUpg.isInstalled = true;
		DefenseGUI.isBought = true;
		DefenseGUI.UpgTextureObj.SendMessage("setEmptyFull");
	}
	
	public virtual void BuyUpgradeOff()
	{
		OffUpg.UpgPos.SendMessage("Delete");
		OffUpg.UpgObj = (GameObject)Instantiate(OffUpg.UpgObj, OffUpg.UpgPos.transform.position, OffUpg.UpgPos.transform.rotation);
		OffenseGUI.BuyingBar.SetActive(false);
		OffenseGUI.SellButton.SetActive(true);
		OffenseGUI.Goobj.SetActive(false);
		OffUpg.isInstalled = true;
		OffenseGUI.isBought = true;
		OffenseGUI.UpgTextureObj.SendMessage("setEmptyFull");
	}
	
	/// <summary>
	/// Refunds the slot's current Price in full. A slot bought at 750 returns 750, provided
	/// ThisPrice has not changed the price since.
	/// </summary>
	public virtual void SellUpgrade()
	{
		if (isGunbpUpg)
		{
			SellUpgradeBP();
			CurMoney += GunbpUpg.Price;
			CashObj.SendMessage("NumberHere", CurMoney);
		}
		else
		{
			if (isGunbdUpg)
			{
				SellUpgradeBD();
				CurMoney += GunbdUpg.Price;
				CashObj.SendMessage("NumberHere", CurMoney);
			}
			else
			{
				if (isGunfpUpg)
				{
					SellUpgradeFP();
					CurMoney += GunfpUpg.Price;
					CashObj.SendMessage("NumberHere", CurMoney);
				}
				else
				{
					if (isDefense)
					{
						SellUpgradeDef();
						CurMoney += DefUpg.Price;
						CashObj.SendMessage("NumberHere", CurMoney);
					}
					else
					{
						if (isOffense)
						{
							SellUpgradeOff();
							CurMoney += OffUpg.Price;
							CashObj.SendMessage("NumberHere", CurMoney);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The last instance stored in UpgObj gets GarageKillPlease. Turning Goobj off and back on
	/// makes its components run OnDisable and OnEnable before the reset, and floNum returns to 0,
	/// so the emptied slot is saved as 0.
	/// </summary>
	public virtual void SellUpgradeBP()
	{
		GunbpUpg.UpgObj.SendMessage("GarageKillPlease");
		GunnerGUIBP.BuyingBar.SetActive(true);
		GunnerGUIBP.SellButton.SetActive(false);
		GunnerGUIBP.Goobj.SetActive(false);
		GunnerGUIBP.Goobj.SetActive(true);
		GunnerGUIBP.Goobj.SendMessage("Send", "Reset");
		GunbpUpg.floNum = 0f;
		GunbpUpg.isInstalled = false;
		GunnerGUIBP.UpgTextureObj.SendMessage("reSetEmptyEmpty");
		GunnerGUIBP.isBought = false;
	}
	
	public virtual void SellUpgradeBD()
	{
		GunbdUpg.UpgObj.SendMessage("GarageKillPlease");
		GunnerGUIBD.BuyingBar.SetActive(true);
		GunnerGUIBD.SellButton.SetActive(false);
		GunnerGUIBD.Goobj.SetActive(false);
		GunnerGUIBD.Goobj.SetActive(true);
		GunnerGUIBD.Goobj.SendMessage("Send", "Reset");
		GunbdUpg.floNum = 0f;
		GunbdUpg.isInstalled = false;
		GunnerGUIBD.UpgTextureObj.SendMessage("reSetEmptyEmpty");
		GunnerGUIBD.isBought = false;
	}
	
	public virtual void SellUpgradeFP()
	{
		GunfpUpg.UpgObj.SendMessage("GarageKillPlease");
		GunnerGUIFP.BuyingBar.SetActive(true);
		GunnerGUIFP.SellButton.SetActive(false);
		GunnerGUIFP.Goobj.SetActive(false);
		GunnerGUIFP.Goobj.SetActive(true);
		GunnerGUIFP.Goobj.SendMessage("Send", "Reset");
		GunfpUpg.floNum = 0f;
		GunfpUpg.isInstalled = false;
		GunnerGUIFP.UpgTextureObj.SendMessage("reSetEmptyEmpty");
		GunnerGUIFP.isBought = false;
	}
	
	/// <summary>
	/// Unlike the gunner versions, this also destroys the defense UpgObj directly after messaging
	/// it.
	/// </summary>
	public virtual void SellUpgradeDef()
	{
		DefUpg.UpgObj.SendMessage("GarageKillPlease");
		DefenseGUI.BuyingBar.SetActive(true);
		DefenseGUI.SellButton.SetActive(false);
		DefenseGUI.Goobj.SetActive(false);
		DefenseGUI.Goobj.SetActive(true);
		DefenseGUI.Goobj.SendMessage("Send", "Reset");
		Object.Destroy(DefUpg.UpgObj);
		DefUpg.floNum = 0f;
		DefUpg.isInstalled = false;
		DefenseGUI.UpgTextureObj.SendMessage("reSetEmptyEmpty");
		DefenseGUI.isBought = false;
	}
	
	public virtual void SellUpgradeOff()
	{
		OffUpg.UpgObj.SendMessage("GarageKillPlease");
		OffenseGUI.BuyingBar.SetActive(true);
		OffenseGUI.SellButton.SetActive(false);
		OffenseGUI.Goobj.SetActive(false);
		OffenseGUI.Goobj.SetActive(true);
		OffenseGUI.Goobj.SendMessage("Send", "Reset");
		Object.Destroy(OffUpg.UpgObj);
		OffUpg.floNum = 0f;
		OffUpg.isInstalled = false;
		OffenseGUI.UpgTextureObj.SendMessage("reSetEmptyEmpty");
		OffenseGUI.isBought = false;
	}
	
	/// <summary>
	/// Stores slot numbers and cash before asking the manager for the next scene.
	/// </summary>
	public virtual IEnumerator StartLev()
	{
		SendFlowts();
		yield return new WaitForSeconds(0.1f);
		GameManager.SendMessage("NextScene");
	}
	
	public virtual void SendFlowts()
	{
		// Fixed mapping used in every save: Gunner1 is fp, Gunner2 is bd and Gunner3 is bp, the
		// same pairing as StoreH1 to StoreH3 and WhoH1 to WhoH3.
		GameManager.SendMessage("StoreOff", OffUpg.floNum);
		GameManager.SendMessage("StoreDef", DefUpg.floNum);
		GameManager.SendMessage("StoreGunner1", GunfpUpg.floNum);
		GameManager.SendMessage("StoreGunner2", GunbdUpg.floNum);
		GameManager.SendMessage("StoreGunner3", GunbpUpg.floNum);
		GameManager.SendMessage("StoreCash", CurMoney);
	}
	
	/// <summary>
	/// Marks the fp slot installed with the given object and sets the panel to sell mode. It
	/// charges no money and creates no instance.
	/// </summary>
	public virtual void StoreH1(GameObject someObj)
	{
		GunfpUpg.UpgObj = someObj;
		GunfpUpg.isInstalled = true;
		GunnerGUIFP.BuyingBar.SetActive(false);
		GunnerGUIFP.SellButton.SetActive(true);
		GunnerGUIFP.isBought = true;
	}
	
	/// <summary>
	/// (int)num truncates, so 2.7 reads key 2, which is 500. num must give a key from 1 to 9,
	/// because the Dictionary indexer throws KeyNotFoundException for any other key. The cost text
	/// is taken out of its parent for 0.1 seconds, receives the price, and is then put back under
	/// the same parent.
	/// </summary>
	public virtual IEnumerator WhoH1(float num)
	{
		GunfpUpg.floNum = num;
		GunfpUpg.Price = GunnerPrices[(int)num];
		Transform parObj = GunnerGUIFP.CostText.transform.parent;
		GunnerGUIFP.CostText.transform.parent = null;
		yield return new WaitForSeconds(0.1f);
		GunnerGUIFP.CostText.SendMessage("NumberHere", GunfpUpg.Price);
		GunnerGUIFP.CostText.transform.parent = parObj;
	}
	
	/// <summary>
	/// Same as StoreH1 for the bd slot.
	/// </summary>
	public virtual void StoreH2(GameObject someObj)
	{
		GunbdUpg.UpgObj = someObj;
		GunbdUpg.isInstalled = true;
		GunnerGUIBD.BuyingBar.SetActive(false);
		GunnerGUIBD.SellButton.SetActive(true);
		GunnerGUIBD.isBought = true;
	}
	
	/// <summary>
	/// Same as WhoH1 for the bd slot, also using GunnerPrices.
	/// </summary>
	public virtual IEnumerator WhoH2(float num)
	{
		GunbdUpg.floNum = num;
		GunbdUpg.Price = GunnerPrices[(int)num];
		Transform parObj = GunnerGUIBD.CostText.transform.parent;
		GunnerGUIBD.CostText.transform.parent = null;
		yield return new WaitForSeconds(0.1f);
		GunnerGUIBD.CostText.SendMessage("NumberHere", GunbdUpg.Price);
		GunnerGUIBD.CostText.transform.parent = parObj;
	}
	
	/// <summary>
	/// Same as StoreH1 for the bp slot.
	/// </summary>
	public virtual void StoreH3(GameObject someObj)
	{
		GunbpUpg.UpgObj = someObj;
		GunbpUpg.isInstalled = true;
		GunnerGUIBP.BuyingBar.SetActive(false);
		GunnerGUIBP.SellButton.SetActive(true);
		GunnerGUIBP.isBought = true;
	}
	
	/// <summary>
	/// Same as WhoH1 for the bp slot.
	/// </summary>
	public virtual IEnumerator WhoH3(float num)
	{
		GunbpUpg.floNum = num;
		GunbpUpg.Price = GunnerPrices[(int)num];
		Transform parObj = GunnerGUIBP.CostText.transform.parent;
		GunnerGUIBP.CostText.transform.parent = null;
		yield return new WaitForSeconds(0.1f);
		GunnerGUIBP.CostText.SendMessage("NumberHere", GunbpUpg.Price);
		GunnerGUIBP.CostText.transform.parent = parObj;
	}
	
	/// <summary>
	/// Same as StoreH1 for the offense slot.
	/// </summary>
	public virtual void StoreOff(GameObject someObj)
	{
		OffUpg.UpgObj = someObj;
		OffUpg.isInstalled = true;
		OffenseGUI.BuyingBar.SetActive(false);
		OffenseGUI.SellButton.SetActive(true);
		OffenseGUI.isBought = true;
	}
	
	/// <summary>
	/// Looks up OffensePrices, which only has keys 1 to 5. For example WhoOff(2) sets the price to
	/// 300.
	/// </summary>
	public virtual IEnumerator WhoOff(float num)
	{
		OffUpg.floNum = num;
		OffUpg.Price = OffensePrices[(int)num];
		Transform parObj = OffenseGUI.CostText.transform.parent;
		OffenseGUI.CostText.transform.parent = null;
		yield return new WaitForSeconds(0.1f);
		OffenseGUI.CostText.SendMessage("NumberHere", OffUpg.Price);
		OffenseGUI.CostText.transform.parent = parObj;
	}
	
	/// <summary>
	/// Same as StoreH1 for the defense slot.
	/// </summary>
	public virtual void StoreDef(GameObject someObj)
	{
		DefUpg.UpgObj = someObj;
		DefUpg.isInstalled = true;
		DefenseGUI.BuyingBar.SetActive(false);
		DefenseGUI.SellButton.SetActive(true);
		DefenseGUI.isBought = true;
	}
	
	/// <summary>
	/// Looks up DefensePrices, keys 1 to 5. For example WhoDef(4) sets the price to 900.
	/// </summary>
	public virtual IEnumerator WhoDef(float num)
	{
		DefUpg.floNum = num;
		DefUpg.Price = DefensePrices[(int)num];
		Transform parObj = DefenseGUI.CostText.transform.parent;
		DefenseGUI.CostText.transform.parent = null;
		yield return new WaitForSeconds(0.1f);
		DefenseGUI.CostText.SendMessage("NumberHere", DefUpg.Price);
		DefenseGUI.CostText.transform.parent = parObj;
	}
	
	public virtual void InstDriver()
	{
	}
	
	/// <summary>
	/// Fills the price tables read by WhoH1 to WhoH3, WhoOff and WhoDef. Unity calls Main
	/// after Awake and before Start, so the tables are filled before any lookup.
	/// </summary>
	public virtual void Main()
	{
		// Keys are the slot numbers held in floNum. The prices do not rise with the key in the
		// offense and defense tables.
		GunnerPrices[1] = 200f;
		GunnerPrices[2] = 500f;
		GunnerPrices[3] = 750f;
		GunnerPrices[4] = 1100f;
		GunnerPrices[5] = 1600f;
		GunnerPrices[6] = 2000f;
		GunnerPrices[7] = 2200f;
		GunnerPrices[8] = 2700f;
		GunnerPrices[9] = 3100f;
		OffensePrices[1] = 850f;
		OffensePrices[2] = 300f;
		OffensePrices[3] = 1100f;
		OffensePrices[4] = 2500f;
		OffensePrices[5] = 1500f;
		DefensePrices[1] = 550f;
		DefensePrices[2] = 1600f;
		DefensePrices[3] = 4000f;
		DefensePrices[4] = 900f;
		DefensePrices[5] = 1300f;
	}

}
