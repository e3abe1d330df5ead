/*
 * Keeps one game-state object alive across scene loads and stores its values in small one-line
 * text files under Application.persistentDataPath. Awake allows a single instance that survives
 * scene changes, so cash, crew and upgrade values, the current level and the scene counter carry
 * from scene to scene. The scene-changing coroutines set Time.timeScale to 1, call
 * Application.LoadLevel and wait briefly. They then find the DisplayCash, MenuMan and Player
 * objects again by tag and push the current cash to them with SendMessage. SaveAllFiles and
 * LoadAllFiles store and read seven progress values, and SaveLevelData and LoadLevelData do the
 * same for the twenty-five per-level values that LevelSelectionData sends to the menu.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class GameManCopySave : MonoBehaviour
{
	//GameObjects and set strings for savefiles----------------
	[System.NonSerialized]
	public static GameManCopySave current;
	/// <summary>
	/// Found by the DisplayCash tag after each scene load, and sent the NumberHere, DisplayCash and
	/// Continue messages.
	/// </summary>
	public GameObject DisplayCash;
	/// <summary>
	/// Can be set in the Inspector for the first Start, where it receives ContinueNew before the
	/// tag lookup replaces it; LevelSelectionData also overwrites it with the caller's object.
	/// </summary>
	public GameObject MenuManager;
	/// <summary>
	/// Found by the Player tag; ResumeVehicleMovement sends to it without a null check, so a scene
	/// load must have set it first.
	/// </summary>
	public GameObject Player;
	
	/// <summary>
	/// File names relative to Application.persistentDataPath for the seven values written by
	/// SaveAllFiles; each file holds a single line.
	/// </summary>
	public string CashFile = "aa";
	public string hire1File = "ab";
	public string hire2File = "ac";
	public string hire3File = "ad";
	public string OffenseFile = "ae";
	public string DefenseFile = "af";
	public string LevelFile = "ag";
	
	/// <summary>
	/// File names for the seven tower values handled by SaveLevelData and LoadLevelData, each
	/// paired with the float field of the same stem.
	/// </summary>
	public string TowerOneFile = "ah";
	public string TowerTwoFile = "ai";
	public string TowerThreeFile = "aj";
	public string TowerFourFile = "ak";
	public string TowerFiveFile = "al";
	public string TowerSixFile = "am";
	public string TowerSevenFile = "an";
	
	/// <summary>
	/// File names for the delivery values, in the same order as the float fields below, each
	/// written and read as a single line.
	/// </summary>
	public string OneDeliv_1File = "ao";
	public string OneDeliv_2File = "ap";
	public string OneDeliv_3File = "aq";
	
	public string TwoDeliv_1File = "ar";
	public string TwoDeliv_2File = "as";
	public string TwoDeliv_3File = "at";
	
	public string ThreeDeliv_1File = "au";
	public string ThreeDeliv_2File = "av";
	public string ThreeDeliv_3File = "aw";
	
	public string FourDeliv_1File = "ay";
	public string FourDeliv_2File = "az";
	public string FourDeliv_3File = "ba";
	
	public string FiveDeliv_1File = "bb";
	public string FiveDeliv_2File = "bc";
	
	public string SixDeliv_1File = "be";
	public string SixDeliv_2File = "bf";
	public string SixDeliv_3File = "bg";
	public string SixDeliv_4File = "bh";
	
	//Save files--------
	public float TowerOne;//ah
	public float TowerTwo;//ai
	public float TowerThree;//aj
	public float TowerFour;//ak
	public float TowerFive;//al
	public float TowerSix;//am
	public float TowerSeven;//an
	//	--------
	public float OneDeliv_1;//ao
	public float OneDeliv_2;//ap
	public float OneDeliv_3;//aq
	//	----------
	public float TwoDeliv_1;//ar
	public float TwoDeliv_2;//as
	public float TwoDeliv_3;//at
	//	--------
	public float ThreeDeliv_1;//au
	public float ThreeDeliv_2;//av
	public float ThreeDeliv_3;//aw
	//	--------
	
	public float FourDeliv_1;//ay
	public float FourDeliv_2;//az
	public float FourDeliv_3;//ba
	//	--------
	
	public float FiveDeliv_1;//bb
	public float FiveDeliv_2;//bc
	//	--------
	
	public float SixDeliv_1;//be
	public float SixDeliv_2;//bf
	public float SixDeliv_3;//bg
	public float SixDeliv_4;//bh
	//-------------------------------------------
	
	//Guard Vars-------
	public float Hire_1;
	/// <summary>
	/// Hire_1 to Hire_3, Offense and Defense are passed to the crew object by FloatReader only when
	/// nonzero, so 0 means nothing is sent for that slot.
	/// </summary>
	public float Hire_2;
	public float Hire_3;
	public float Offense;
	public float Defense;
	/// <summary>
	/// Starts at 1; Restart loads scene 3 + CurLevel, so level 1 is scene 4, and Destination raises
	/// the level by one.
	/// </summary>
	public float CurLevel = 1;
	
	//Cash
	public float CurrentCash = 5500;
	
	//other
	public bool isSavedGame;
	/// <summary>
	/// Set once a saved cash file has been detected, so Start skips its continue check afterwards;
	/// isSavedGame is set alongside it and also by ResetNewGame.
	/// </summary>
	public bool gameJustStarted;
	
	//Scene Numbers
	public float MainMenuSceneNumber = 2;
	/// <summary>
	/// Build index used by NextScene and LastScene, which step it by one before loading; ToMainMenu
	/// resets it to 2 so the next NextScene loads scene 3.
	/// </summary>
	public int SceneNumber = 2;
	
	//Bool for guard
	public bool InstOnce;
	
	//Tip Bool
	public bool isTip;
	
	//MonoBehaviors-------
	public virtual void Awake ()
	{

		// if a singleton already exists and you find
		// another reference in scene, destroy it!
		if(current != null && current != this){
			// A second copy, such as one placed in a scene loaded later, removes its own
			// GameObject so the first instance and its values stay in charge.
			Destroy( gameObject );		
		} // END IF
		else{
			// Keeps this object alive across Application.LoadLevel calls, which is what lets every
			// field act as state shared between scenes.
			DontDestroyOnLoad( transform.gameObject );
			current = this;
		} // END ELSE
		
	} // END AWAKE
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so this may pause for the 0.1 second wait
	/// before sending anything.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		//Load particular save
		
		if (!gameJustStarted) {
			// The cash file's existence is the only test for a saved game here; the other six
			// files are not checked.
			if(System.IO.File.Exists(Application.persistentDataPath+"/"+CashFile)){
				yield return new WaitForSeconds(0.1f);
				
				StreamReader stream = new StreamReader(Application.persistentDataPath+
															"/"+CashFile);
				stream.ReadLine();
				stream.Close();
				// DisplayCash is looked up here so it exists before Continue is sent; MenuManager
				// is not, so it must already hold the Inspector reference.
				DisplayCash = GameObject.FindGameObjectWithTag("DisplayCash");
				DisplayCash.SendMessage("Continue");
				
				this.MenuManager.SendMessage("ContinueNew");
				
				// Both flags are set so later runs of this check, and any code reading
				// isSavedGame, see that a save was found.
				gameJustStarted = true;
				isSavedGame = true;
				
			}
		}
		// Runs on every Start, saved game or not, so the references point at objects in the scene
		// now loaded; any absent tag yields null.
		DisplayCash = GameObject.FindGameObjectWithTag("DisplayCash");
		this.MenuManager = GameObject.FindGameObjectWithTag("MenuMan");
		Player = GameObject.FindGameObjectWithTag("Player");
		//send
		if(DisplayCash != null && !isTip){
			// isTip suppresses the number on the cash display, while the menu still gets CurCash.
			DisplayCash.SendMessage("NumberHere", CurrentCash);}
		if(this.MenuManager != null){
			this.MenuManager.SendMessage("CurCash",CurrentCash);
		}
		
	} // END START
	
	/// <summary>
	/// Rewrites progress to a new-game state (cash 1050, no hires or upgrades, level 1), then moves
	/// to the next scene.
	/// </summary>
	public virtual IEnumerator ResetNewGame ()
	{
		
		CurrentCash = 1050;
		Hire_1 = 0;
		Hire_2 = 0;
		Hire_3 = 0;
		Offense = 0;
		Defense = 0;
		CurLevel = 1;
		isSavedGame = true;
		
		// Unpauses before loading; the waits below count scaled time, so with timeScale 0 the
		// coroutine would never resume.
		Time.timeScale = 1;
		// Application.LoadLevel completes at the end of the frame, so the 0.2 second wait lets
		// scene 1 come in before the files are written.
		Application.LoadLevel (1);
		yield return new WaitForSeconds(0.2f);
		
		// Writes the reset values first so the following LoadAllFiles finds all seven files, then
		// reads them straight back.
		SaveAllFiles();
		LoadAllFiles();
		// NextScene adds one to SceneNumber, so with its default of 2 the game moves on to scene
		// 3.
		StartCoroutine(NextScene());
		
	}
	//save
	public virtual void SaveAllFiles ()
	{
		// Each value goes to its own file as one line; StreamWriter overwrites an existing file,
		// so the previous value is replaced.
		StreamWriter stream = new StreamWriter(Application.persistentDataPath+
													"/"+CashFile);
		stream.WriteLine(CurrentCash);
		stream.Close();
		
		StreamWriter stream_1 = new StreamWriter(Application.persistentDataPath+
															"/"+hire1File);
		stream_1.WriteLine(Hire_1);
		stream_1.Close();
		
		StreamWriter stream_2 = new StreamWriter(Application.persistentDataPath+
															"/"+hire2File);
		stream_2.WriteLine(Hire_2);
		stream_2.Close();
		
		StreamWriter stream_3 = new StreamWriter(Application.persistentDataPath+
															"/"+hire3File);
		stream_3.WriteLine(Hire_3);
		stream_3.Close();
		
		StreamWriter stream_4 = new StreamWriter(Application.persistentDataPath+
															"/"+OffenseFile);
		stream_4.WriteLine(Offense);
		stream_4.Close();
		
		StreamWriter stream_5 = new StreamWriter(Application.persistentDataPath+
															"/"+DefenseFile);
		stream_5.WriteLine(Defense);
		stream_5.Close();
		
		StreamWriter stream_6 = new StreamWriter(Application.persistentDataPath+
															"/"+LevelFile);
		stream_6.WriteLine(CurLevel);
		stream_6.Close();
		
	} // END SAVEALLFILES
	
	//Load
	public virtual void LoadAllFiles ()
	{
		//Load cash
		StreamReader stream = new StreamReader(Application.persistentDataPath+
													"/"+CashFile);
		// Reads only the first line. A missing file makes the StreamReader constructor throw,
		// leaving the later fields with their old values, and an empty file gives a null line,
		// which float.Parse rejects.
		string a = stream.ReadLine();
		// Parsing uses the current culture, which matches how SaveAllFiles formatted the value.
		CurrentCash = float.Parse(a);
		stream.Close();
		
		StreamReader stream_1 = new StreamReader(Application.persistentDataPath+
													"/"+hire1File);
		string b = stream_1.ReadLine();
		Hire_1 = float.Parse(b);
		stream_1.Close();
		
		//Hire_2
		StreamReader stream_2 = new StreamReader(Application.persistentDataPath+
													"/"+hire2File);
		string c = stream_2.ReadLine();
		Hire_2 = float.Parse(c);
		stream_2.Close();
		
		//Hire_3
		StreamReader stream_3 = new StreamReader(Application.persistentDataPath+
													"/"+hire3File);
		string d = stream_3.ReadLine();
		Hire_3 = float.Parse(d);
		stream_3.Close();
		
		//Offense
		StreamReader stream_4 = new StreamReader(Application.persistentDataPath+
													"/"+OffenseFile);
		string e = stream_4.ReadLine();
		Offense = float.Parse(e);
		stream_4.Close();
		
		//Defense
		StreamReader stream_5 = new StreamReader(Application.persistentDataPath+
													"/"+DefenseFile);
		string f = stream_5.ReadLine();
		Defense = float.Parse(f);
		stream_5.Close();
		
		//Level
		StreamReader stream_6 = new StreamReader(Application.persistentDataPath+
													"/"+LevelFile);
		string g = stream_6.ReadLine();
		CurLevel = float.Parse(g);
		stream_6.Close();
		
	} // END LOADALLFILES
	
	//Used for exit button-------
	public virtual void ExitGame ()
	{
		
		// Restores normal time before quitting; Application.Quit has no effect in the editor.
		Time.timeScale = 1;
		Application.Quit();
		
	} // END EXITGAME
	
	
	//Used for Escape menu in gameplay, to go back to main menu. Load index 0
	public virtual IEnumerator ToMainMenu ()
	{	
		//Sets scene to show on main menu when going to next level
		SceneNumber = 2;
		// Must be 1 before the wait below, since WaitForSeconds uses scaled time and would stall
		// while paused.
		Time.timeScale = 1;
		// Build index 0 is loaded here; SceneNumber is reset to 2 separately and is not the scene
		// being loaded.
		Application.LoadLevel(0);
		yield return new WaitForSeconds(0.1f);
		// Unity's == reports destroyed objects as null, so references left over from the unloaded
		// scene are refreshed while live ones are kept.
		if(this.MenuManager == null){this.MenuManager = GameObject.FindGameObjectWithTag("MenuMan");}
		if(DisplayCash == null){DisplayCash = GameObject.FindGameObjectWithTag("DisplayCash");}
		if(Player == null){Player = GameObject.FindGameObjectWithTag("Player");}
		
		//load the continue from savefile
		if(System.IO.File.Exists(Application.persistentDataPath+"/"+CashFile)){
			yield return new WaitForSeconds(0.1f);
			
			StreamReader stream = new StreamReader(Application.persistentDataPath+
														"/"+CashFile);
			stream.ReadLine();
			stream.Close();
			// Both sends assume the loaded scene has objects tagged DisplayCash and MenuMan;
			// without them these references are null and the call throws.
			DisplayCash.SendMessage("Continue");
			this.MenuManager.SendMessage("ContinueNew");
			// Unlike in Start, this branch runs whether or not gameJustStarted is already true.
			gameJustStarted = true;
			isSavedGame = true;
			
		}
		
	} // END TOMAINMENU
	
	
	//Load Scene
	//----------
	//Loads the actual level and displays current cash and starts up other functions.
	public virtual IEnumerator Restart ()
	{

		// Clearing InstOnce lets FloatReader send the crew values again to the driver in the new
		// scene.
		InstOnce = false;
		Time.timeScale = 1;
		// The float level is offset by 3 and truncated to a build index: CurLevel 1 loads scene 4,
		// CurLevel 2 loads scene 5, and 1.7 also loads scene 4.
		Application.LoadLevel((int)(3 + CurLevel));
		yield return new WaitForSeconds(0.1f);
		
		// Fresh references are looked up after the load; each is null if the new scene has no
		// object with that tag.
		DisplayCash = GameObject.FindGameObjectWithTag("DisplayCash");
		this.MenuManager = GameObject.FindGameObjectWithTag("MenuMan");
		Player = GameObject.FindGameObjectWithTag("Player");
		if(DisplayCash != null){
			// Sends the DisplayCash message, not the NumberHere used by Start and ToGarage.
			DisplayCash.SendMessage("DisplayCash", CurrentCash);}
		
	} // END RESTART
	
	
	//Used for game pause------
	public virtual void Paused ()
	{
		// Stops scaled time; coroutines waiting on WaitForSeconds also halt until Resume or a
		// scene-changing method sets it back to 1.
		Time.timeScale = 0;
		
	} // END PAUSED
	
	
	//Used for game resume-----
	public virtual void Resume ()
	{
		Time.timeScale = 1;
		
	} // END RESUME
	
	
	//Used for deliver button--
	//This is been called when the driver gets to the destination.
	public virtual void Destination ()
	{
		// Undoes a pause or slow motion, such as the 0.3 scale set by Death.
		Time.timeScale = 1;
		// MenuManager must already be set, since this send has no null check.
		this.MenuManager.SendMessage("PizzaHere");
		
		// Advancing before saving stores the next level on disk, so a later Restart goes one scene
		// further; level 1 becomes 2, which Restart maps to scene 5.
		CurLevel += 1;
		
		// Only the seven progress files are written here; level scores need SaveLevelData.
		SaveAllFiles();
		
	} // END DESTINATION
	
	//Death
	public virtual void Death ()
	{
		// Slows time to 30 percent rather than stopping it, so movement and scaled-time waits
		// continue slowly.
		Time.timeScale = 0.3f;
		this.MenuManager.SendMessage("Death");
		
	} // END DEATH
	
	//ExtraCash functio---
	public virtual void MoneyAdded (float extracash)
	{
		
		// A negative amount lowers the cash; the new total stays in memory until SaveAllFiles
		// writes it.
		CurrentCash = CurrentCash + extracash;
		if(DisplayCash != null){
			DisplayCash.SendMessage("NumberHere", CurrentCash);}
		
	} // END MONEYADDED
	
	//Used after pause menu--
	public virtual void ResumeVehicleMovement ()
	{
		// Player must exist; Start or a scene-changing method sets it.
		Player.SendMessage("ResumeMovement");
		
	} // END RESUMEVEHICLEMOVEMENT
	
	//Load Scene
	//----------
	//Loads the hiring level and displays current cash
	public virtual IEnumerator ToGarage (float leveltoPlay)
	{
		// The chosen level is stored before loading so a later Restart or save uses it; for
		// example, leveltoPlay 3 makes Restart load scene 6.
		CurLevel = leveltoPlay;
		InstOnce = false;
		// Time.timeScale is not changed here, so the wait below needs it above zero to finish.
		Application.LoadLevel(3);
		yield return new WaitForSeconds(0.1f);
		
		DisplayCash = GameObject.FindGameObjectWithTag("DisplayCash");
		this.MenuManager = GameObject.FindGameObjectWithTag("MenuMan");
		
		// Same cash handoff as Start: isTip hides the number on the display, and the menu gets
		// CurCash either way.
		if(DisplayCash != null && !isTip){
			DisplayCash.SendMessage("NumberHere", CurrentCash);}
		if(this.MenuManager != null){
			this.MenuManager.SendMessage("CurCash",CurrentCash);
		}
		
	} // END TOGARAGE
	
	
	//Loads Delivery level-----
	public virtual IEnumerator DeliveryLevel (float numba)
	{
		// InstOnce is cleared so the crew gets set up once in the delivery scene.
		InstOnce = false;
		// Progress is saved before leaving, so a later LastScene that reloads the files gets these
		// values.
		SaveAllFiles();
		yield return new WaitForSeconds(0.1f);
		// numba is offset by 4 and truncated: 1 loads scene 5 and 2 loads scene 6.
		Application.LoadLevel((int)(4 + numba));
		yield return new WaitForSeconds(0.1f);
		
		DisplayCash = GameObject.FindGameObjectWithTag("DisplayCash");
		this.MenuManager = GameObject.FindGameObjectWithTag("MenuMan");
		Player = GameObject.FindGameObjectWithTag("Player");
		if(DisplayCash != null){
			DisplayCash.SendMessage("DisplayCash", CurrentCash);}
		
		
	} // END DELIVERYLEVEL
	
	
	//Next Scene---------
	//Goes to next rendered scene that is in the settings/building manager.
	public virtual IEnumerator NextScene ()
	{
		// Unpaused first so the wait below can finish.
		Time.timeScale = 1;
		InstOnce = false;
		// Increments before loading, so SceneNumber matches the scene just requested; from 2 this
		// loads 3.
		SceneNumber++;
		
		Application.LoadLevel(SceneNumber);
		yield return new WaitForSeconds(0.1f);
		
		DisplayCash = GameObject.FindGameObjectWithTag("DisplayCash");
		this.MenuManager = GameObject.FindGameObjectWithTag("MenuMan");
		Player = GameObject.FindGameObjectWithTag("Player");
		if(DisplayCash != null){
			DisplayCash.SendMessage("DisplayCash", CurrentCash);}
		
		
	} // END NEXTSCENE
	//Last scene
	public virtual IEnumerator LastScene ()
	{
		
		// Unpaused first, since the wait below uses scaled time.
		Time.timeScale = 1;
		//Loading here makes it so you cant reaccess extra money/cheat for money.
		LoadAllFiles();
		// Steps back one build index, so from 4 this loads 3; InstOnce is left unchanged here.
		SceneNumber--;
		
		Application.LoadLevel(SceneNumber);
		yield return new WaitForSeconds(0.1f);
		
		DisplayCash = GameObject.FindGameObjectWithTag("DisplayCash");
		this.MenuManager = GameObject.FindGameObjectWithTag("MenuMan");
		Player = GameObject.FindGameObjectWithTag("Player");
		if(DisplayCash != null){
			DisplayCash.SendMessage("DisplayCash", CurrentCash);}
		
	} // END LASTSCENE
	
	//Used when changing prices on the upgrades in the upgrade scenes.-
	public virtual void CheckMoney (Transform cashtxt)
	{
		
		// Replies to the caller's object so it can read the current cash without holding a
		// reference to this object.
		cashtxt.SendMessage("CashAmount", CurrentCash);
		
	} // END CHECKMONEY
	
	//Set Hire values
	public virtual void StoreGunner1 (float Gunner)
	{
		
		// The Store methods only change memory; SaveAllFiles must run for the values to reach
		// disk.
		Hire_1 = Gunner;
		
	} // END STOREGUNNER1
	
	public virtual void StoreGunner2 (float Gunner)
	{
		
		Hire_2 = Gunner;
		
	} // END STOREGUNNER2
	
	public virtual void StoreGunner3 (float Gunner)
	{
		
		Hire_3 = Gunner;
		
	} // END STOREGUNNER3
	
	public virtual void StoreOff (float OffenseStore)
	{
		
		Offense = OffenseStore;
		
	} // END STOREOFF
	
	public virtual void StoreDef (float DefenseStore)
	{
		
		Defense = DefenseStore;
		
	} // END STOREDEF
	
	//Reads the floats sent from hired script
	public virtual void FloatReader (GameObject reader)
	{
		
		// InstOnce limits the setup to once per scene load; repeated calls do nothing until a
		// scene-changing method clears the flag.
		if(!InstOnce){
			
			// InstDriver goes first, then the cash, then each crew and upgrade value in a fixed
			// order.
			reader.SendMessage("InstDriver");
			reader.SendMessage("CurrentCash", CurrentCash);
			
			// Zero counts as not hired or not bought, so no message is sent for that slot.
			if(Hire_1 != 0){reader.SendMessage("Gunner_FrontPass", Hire_1);}
			if(Hire_2 != 0){reader.SendMessage("Gunner_BackDriv", Hire_2);}
			if(Hire_3 != 0){reader.SendMessage("Gunner_BackPass", Hire_3);}
			if(Offense != 0){reader.SendMessage("OffenseNum", Offense);}
			if(Defense != 0){reader.SendMessage("DefenseNum", Defense);}
			
			InstOnce = true;}
		
	} // END FLOATREADER
	
	//Send floats to the menu script.
	public virtual void LevelSelectionData (GameObject menuObj)
	{
		// The caller passes its own object, which also replaces the stored MenuManager reference
		// used by later methods.
		this.MenuManager = menuObj;
		// Twenty-five values go out, the seven tower values first and then the delivery groups,
		// each under its own message name that the receiving menu must handle.
		this.MenuManager.SendMessage("T1float", TowerOne);
		this.MenuManager.SendMessage("T2float", TowerTwo);
		this.MenuManager.SendMessage("T3float", TowerThree);
		this.MenuManager.SendMessage("T4float", TowerFour);
		this.MenuManager.SendMessage("T5float", TowerFive);
		this.MenuManager.SendMessage("T6float", TowerSix);
		this.MenuManager.SendMessage("T7float", TowerSeven);
		this.MenuManager.SendMessage("_1D1float", OneDeliv_1);
		this.MenuManager.SendMessage("_1D2float", OneDeliv_2);
		this.MenuManager.SendMessage("_1D3float", OneDeliv_3);
		this.MenuManager.SendMessage("_2D1float", TwoDeliv_1);
		this.MenuManager.SendMessage("_2D2float", TwoDeliv_2);
		this.MenuManager.SendMessage("_2D3float", TwoDeliv_3);
		this.MenuManager.SendMessage("_3D1float", ThreeDeliv_1);
		this.MenuManager.SendMessage("_3D2float", ThreeDeliv_2);
		this.MenuManager.SendMessage("_3D3float", ThreeDeliv_3);
		this.MenuManager.SendMessage("_4D1float", FourDeliv_1);
		this.MenuManager.SendMessage("_4D2float", FourDeliv_2);
		this.MenuManager.SendMessage("_4D3float", FourDeliv_3);
		this.MenuManager.SendMessage("_5D1float", FiveDeliv_1);
		this.MenuManager.SendMessage("_5D2float", FiveDeliv_2);
		this.MenuManager.SendMessage("_6D1float", SixDeliv_1);
		this.MenuManager.SendMessage("_6D2float", SixDeliv_2);
		this.MenuManager.SendMessage("_6D3float", SixDeliv_3);
		this.MenuManager.SendMessage("_6D4float", SixDeliv_4);
		
	} // END LEVELSELECTIONDATA
	
	
	//Save level scores----------
	public virtual void SaveLevelData ()
	{
		
		//------
		StreamWriter stream_1 = new StreamWriter(Application.persistentDataPath+
															"/"+TowerOneFile);//ah
		// As in SaveAllFiles, each value overwrites its own one-line file; all twenty-five are
		// written so LoadLevelData can later open each one.
		stream_1.WriteLine(TowerOne);
		stream_1.Close();
		
		StreamWriter stream_2 = new StreamWriter(Application.persistentDataPath+
															"/"+TowerTwoFile);//ai
		stream_2.WriteLine(TowerTwo);
		stream_2.Close();
		
		StreamWriter stream_3 = new StreamWriter(Application.persistentDataPath+
															"/"+TowerThreeFile);//aj
		stream_3.WriteLine(TowerThree);
		stream_3.Close();
		
		StreamWriter stream_4 = new StreamWriter(Application.persistentDataPath+
															"/"+TowerFourFile);//ak
		stream_4.WriteLine(TowerFour);
		stream_4.Close();
		
		StreamWriter stream_5 = new StreamWriter(Application.persistentDataPath+
															"/"+TowerFiveFile);//al
		stream_5.WriteLine(TowerFive);
		stream_5.Close();
		
		StreamWriter stream_6 = new StreamWriter(Application.persistentDataPath+
															"/"+TowerSixFile);//am
		stream_6.WriteLine(TowerSix);
		stream_6.Close();
		
		StreamWriter stream_7 = new StreamWriter(Application.persistentDataPath+
															"/"+TowerSevenFile);//an
		stream_7.WriteLine(TowerSeven);
		stream_7.Close();
		//------------------------------------------
		StreamWriter stream_8 = new StreamWriter(Application.persistentDataPath+
															"/"+OneDeliv_1File);//ao
		stream_8.WriteLine(OneDeliv_1);
		stream_8.Close();
		
		StreamWriter stream_9 = new StreamWriter(Application.persistentDataPath+
															"/"+OneDeliv_2File);//ap
		stream_9.WriteLine(OneDeliv_2);
		stream_9.Close();
		
		StreamWriter stream_10 = new StreamWriter(Application.persistentDataPath+
															"/"+OneDeliv_3File);//aq
		stream_10.WriteLine(OneDeliv_3);
		stream_10.Close();
		//-----------------------------------
		StreamWriter stream_11 = new StreamWriter(Application.persistentDataPath+
															"/"+TwoDeliv_1File);//ar
		stream_11.WriteLine(TwoDeliv_1);
		stream_11.Close();
		
		StreamWriter stream_12 = new StreamWriter(Application.persistentDataPath+
															"/"+TwoDeliv_2File);//as
		stream_12.WriteLine(TwoDeliv_2);
		stream_12.Close();
		
		StreamWriter stream_13 = new StreamWriter(Application.persistentDataPath+
															"/"+TwoDeliv_3File);//at
		stream_13.WriteLine(TwoDeliv_3);
		stream_13.Close();
		//-------------------------------
		StreamWriter stream_14 = new StreamWriter(Application.persistentDataPath+
															"/"+ThreeDeliv_1File);//au
		stream_14.WriteLine(ThreeDeliv_1);
		stream_14.Close();
		
		StreamWriter stream_15 = new StreamWriter(Application.persistentDataPath+
															"/"+ThreeDeliv_2File);//av
		stream_15.WriteLine(ThreeDeliv_2);
		stream_15.Close();
		
		StreamWriter stream_16 = new StreamWriter(Application.persistentDataPath+
															"/"+ThreeDeliv_3File);//aw
		stream_16.WriteLine(ThreeDeliv_3);
		stream_16.Close();
		//-------------------------------
		StreamWriter stream_17 = new StreamWriter(Application.persistentDataPath+
															"/"+FourDeliv_1File);//ay
		stream_17.WriteLine(FourDeliv_1);
		stream_17.Close();
		
		StreamWriter stream_18 = new StreamWriter(Application.persistentDataPath+
															"/"+FourDeliv_2File);//az
		stream_18.WriteLine(FourDeliv_2);
		stream_18.Close();
		
		StreamWriter stream_19 = new StreamWriter(Application.persistentDataPath+
															"/"+FourDeliv_3File);//ba
		stream_19.WriteLine(FourDeliv_3);
		stream_19.Close();
		//---------------------
		StreamWriter stream_20 = new StreamWriter(Application.persistentDataPath+
															"/"+FiveDeliv_1File);//bb
		stream_20.WriteLine(FiveDeliv_1);
		stream_20.Close();
		
		StreamWriter stream_21 = new StreamWriter(Application.persistentDataPath+
															"/"+FiveDeliv_2File);//bc
		stream_21.WriteLine(FiveDeliv_2);
		stream_21.Close();
		//----------------------
		StreamWriter stream_22 = new StreamWriter(Application.persistentDataPath+
															"/"+SixDeliv_1File);//be
		stream_22.WriteLine(SixDeliv_1);
		stream_22.Close();
		
		StreamWriter stream_23 = new StreamWriter(Application.persistentDataPath+
															"/"+SixDeliv_2File);//bf
		stream_23.WriteLine(SixDeliv_2);
		stream_23.Close();
		
		StreamWriter stream_24 = new StreamWriter(Application.persistentDataPath+
															"/"+SixDeliv_3File);//bg
		stream_24.WriteLine(SixDeliv_3);
		stream_24.Close();
		
		StreamWriter stream_25 = new StreamWriter(Application.persistentDataPath+
															"/"+SixDeliv_4File);//bh
		stream_25.WriteLine(SixDeliv_4);
		stream_25.Close();
		
	} // END SAVELEVELDATA
	
	
	//Load level scores----------
	public virtual void LoadLevelData ()
	{
		
		//--------------
		StreamReader stream_1 = new StreamReader(Application.persistentDataPath+
													"/"+TowerOneFile);//ah
		// Every one of the twenty-five files must exist and hold a number; the first missing or
		// empty one throws and stops loading, leaving the fields after it unchanged.
		string s1 = stream_1.ReadLine();
		TowerOne = float.Parse(s1);
		stream_1.Close();
		
		StreamReader stream_2 = new StreamReader(Application.persistentDataPath+
													"/"+TowerTwoFile);//ai
		string s2 = stream_2.ReadLine();
		TowerTwo = float.Parse(s2);
		stream_2.Close();
		
		StreamReader stream_3 = new StreamReader(Application.persistentDataPath+
													"/"+TowerThreeFile);//aj
		string s3 = stream_3.ReadLine();
		TowerThree = float.Parse(s3);
		stream_3.Close();
		
		StreamReader stream_4 = new StreamReader(Application.persistentDataPath+
													"/"+TowerFourFile);//ak
		string s4 = stream_4.ReadLine();
		TowerFour = float.Parse(s4);
		stream_4.Close();
		
		StreamReader stream_5 = new StreamReader(Application.persistentDataPath+
													"/"+TowerFiveFile);//al
		string s5 = stream_5.ReadLine();
		TowerFive = float.Parse(s5);
		stream_5.Close();
		
		StreamReader stream_6 = new StreamReader(Application.persistentDataPath+
													"/"+TowerSixFile);//am
		string s6 = stream_6.ReadLine();
		TowerSix = float.Parse(s6);
		stream_6.Close();
		
		StreamReader stream_7 = new StreamReader(Application.persistentDataPath+
													"/"+TowerSevenFile);//an
		string s7 = stream_7.ReadLine();
		TowerSeven = float.Parse(s7);
		stream_7.Close();
		//------------
		StreamReader stream_8 = new StreamReader(Application.persistentDataPath+
													"/"+OneDeliv_1File);//ao
		string s8 = stream_8.ReadLine();
		OneDeliv_1 = float.Parse(s8);
		stream_8.Close();
		
		StreamReader stream_9 = new StreamReader(Application.persistentDataPath+
													"/"+OneDeliv_2File);//ap
		string s9 = stream_9.ReadLine();
		OneDeliv_2 = float.Parse(s9);
		stream_9.Close();
		
		StreamReader stream_10 = new StreamReader(Application.persistentDataPath+
													"/"+OneDeliv_3File);//aq
		string s10 = stream_10.ReadLine();
		OneDeliv_3 = float.Parse(s10);
		stream_10.Close();
		//------------
		StreamReader stream_11 = new StreamReader(Application.persistentDataPath+
													"/"+TwoDeliv_1File);//ar
		string s11 = stream_11.ReadLine();
		TwoDeliv_1 = float.Parse(s11);
		stream_11.Close();
		
		StreamReader stream_12 = new StreamReader(Application.persistentDataPath+
													"/"+TwoDeliv_2File);//as
		string s12 = stream_12.ReadLine();
		TwoDeliv_2 = float.Parse(s12);
		stream_12.Close();
		
		StreamReader stream_13 = new StreamReader(Application.persistentDataPath+
													"/"+TwoDeliv_3File);//at
		string s13 = stream_13.ReadLine();
		TwoDeliv_3 = float.Parse(s13);
		stream_13.Close();
		//------------
		StreamReader stream_14 = new StreamReader(Application.persistentDataPath+
													"/"+ThreeDeliv_1File);//au
		string s14 = stream_14.ReadLine();
		ThreeDeliv_1 = float.Parse(s14);
		stream_14.Close();
		
		StreamReader stream_15 = new StreamReader(Application.persistentDataPath+
													"/"+ThreeDeliv_2File);//av
		string s15 = stream_15.ReadLine();
		ThreeDeliv_2 = float.Parse(s15);
		stream_15.Close();
		
		StreamReader stream_16 = new StreamReader(Application.persistentDataPath+
													"/"+ThreeDeliv_3File);//aw
		string s16 = stream_16.ReadLine();
		ThreeDeliv_3 = float.Parse(s16);
		stream_16.Close();
		//	---------------
		StreamReader stream_17 = new StreamReader(Application.persistentDataPath+
													"/"+FourDeliv_1File);//ay
		string s17 = stream_17.ReadLine();
		FourDeliv_1 = float.Parse(s17);
		stream_17.Close();
		
		StreamReader stream_18 = new StreamReader(Application.persistentDataPath+
													"/"+FourDeliv_2File);//az
		string s18 = stream_18.ReadLine();
		FourDeliv_2 = float.Parse(s18);
		stream_18.Close();
		
		StreamReader stream_19 = new StreamReader(Application.persistentDataPath+
													"/"+FourDeliv_3File);//ba
		string s19 = stream_19.ReadLine();
		FourDeliv_3 = float.Parse(s19);
		stream_19.Close();
		//---------------
		StreamReader stream_20 = new StreamReader(Application.persistentDataPath+
													"/"+FiveDeliv_1File);//bb
		string s20 = stream_20.ReadLine();
		FiveDeliv_1 = float.Parse(s20);
		stream_20.Close();
		
		StreamReader stream_21 = new StreamReader(Application.persistentDataPath+
													"/"+FiveDeliv_2File);//bc
		string s21 = stream_21.ReadLine();
		FiveDeliv_2 = float.Parse(s21);
		stream_21.Close();
		//-----------------
		StreamReader stream_22 = new StreamReader(Application.persistentDataPath+
													"/"+SixDeliv_1File);//be
		string s22 = stream_22.ReadLine();
		SixDeliv_1 = float.Parse(s22);
		stream_22.Close();
		
		StreamReader stream_23 = new StreamReader(Application.persistentDataPath+
													"/"+SixDeliv_2File);//bf
		string s23 = stream_23.ReadLine();
		SixDeliv_2 = float.Parse(s23);
		stream_23.Close();
		
		StreamReader stream_24 = new StreamReader(Application.persistentDataPath+
													"/"+SixDeliv_3File);//bg
		string s24 = stream_24.ReadLine();
		SixDeliv_3 = float.Parse(s24);
		stream_24.Close();
		
		StreamReader stream_25 = new StreamReader(Application.persistentDataPath+
													"/"+SixDeliv_4File);//bh
		string s25 = stream_25.ReadLine();
		SixDeliv_4 = float.Parse(s25);
		stream_25.Close();
	} // END LOADLEVELDATA
	
} // END GAMEMANCOPYSAVE CLASS
