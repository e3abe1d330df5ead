/*
 * Runs a pizza-making minigame as a chain of touch stages. TouchHit moves pizzaStage forward and
 * starts each step: the dough smash on a swinging gauge, the toss charge, the catch, sauce,
 * cheese, the oven and collecting the pizza. EndHit handles the release. FixedUpdate drives the
 * smash, toss and catch gauges every physics step, and isFrozen pauses the smash and catch gauges.
 * Each step ends by enabling a later entry of objectColliders, so those colliders decide which
 * touch can come next. Pizza count and capacity are requested from the object tagged
 * GameController through SendMessage, and finished counts are stored and saved back there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
	[System.Serializable]
	public class pizzalevel : MonoBehaviour
	{
		public GameObject	GameManager;
		
		//Current pizza in progress
		public GameObject	doughPrefab, currentDough, currentSpread, currentFinal;
		public Transform	positionForDough;
		public Animator	handsAnim;
		
		//glitch
		public bool	softglitch;
		
		//goos and buttons
		public GameObject	menuGoo, backButton, makepizButton, bckGarage, delivTime,
							redoButton, makeMoreButton, morePizzaTip;
		
		//stage number and bool for touch;
		public bool	touchOver;
		/// <summary>
		/// Stays 0 until the first accepted touch. Each accepted TouchHit adds one, and values 1 to
		/// 9 pick the step. FailYellow takes one back so the smash can be repeated, and ResetPizza
		/// sets it back to 0.
		/// </summary>
		public int	pizzaStage = 0;
		
		//objects to disable
		public GameObject	sauceTip;
		/// <summary>
		/// Indices 0 to 8 are used. A stage turns off its own collider, and a release or a later
		/// coroutine turns on the next one. Index 2 is only ever turned off, in RestartTime.
		/// </summary>
		public GameObject[]	objectColliders;
		
		//prevent multiple hits
		public GameObject	lastHitAction;
		/// <summary>
		/// Seconds since the last accepted touch. HitSafety sets safeToHit back to true once this
		/// passes 0.6, so touches closer together than that are ignored.
		/// </summary>
		public float	btweenHitTimer;
		public bool	safeToHit = true;
		
		//cheese
		public bool	cheesy;
		public GameObject	cheeTip;
		public bool	morChee;
		
		//toss/catch gauge set
		public GameObject	cGaugeUI;
		public Animation	cBarAnim;
		/// <summary>
		/// barNum is the toss fill level. It rises by tossDifficulty per second while startGauge is
		/// set, and it doubles as the playback time of the "Fillup" clip.
		/// </summary>
		public float	barNum,tossDifficulty;
		
		//fail thing
		public bool	isEndTouch;
		
		//catch gauge set
		public float	catchDiff;
		public bool	startGauge;
		public GameObject	catchUI;
		
		//float for catch gauge
		public float	barPos = -2.37f;
		public Transform	catchBar;
		public bool	catchingUp = true;
		public float	cSpeed = 1;
		
		//first rotating gauge
		public GameObject	gaugeUI;
		public Transform	gagBar;
		/// <summary>
		/// isFrozen stops both the smash gauge rotation and the catch bar movement. isGoingUp is
		/// true while the smash bar's z angle is falling toward 180.
		/// </summary>
		public bool	isFrozen,isGoingUp = true;
		public Vector3	origRot;
		public float	speed;
		/// <summary>
		/// Signed degrees the smash bar turns per fixed step before the difficulty factor. Its sign
		/// flips at the ends of the swing.
		/// </summary>
		private float	gSpeed = 3;
		public float	currentRot, difficulty = 1;
		public Transform bar1, bar2;
		/// <summary>
		/// Angle of the smash bar captured when the smash touch lands, compared against the sweet
		/// spot in DoughSmack.
		/// </summary>
		public float	rotHit;
		
		//texts
		public GameObject	textRating, BADtextRating, PlusText;
		
		//restart bool
		public bool	isAltFail, restart;
		
		//oven
		public Animator	ovenAnim;
		
		//pizza tracker
		public int	totalPizzaCount, maxPizzas;
		public GameObject	fullPizzaCapacityText, pizzaText;
		public string	finalsting;
		public GameObject[] PizzaStacks;
		
		//loading issues
		public GameObject	loadOverlay;
		
		//sound stuff
		public AudioSource	audiYo;
		public AudioClip[] foley;
		/// <summary>
		/// Pizzas added per finished pizza. ThisPizzaCap sets it only for caps of 3, 5, 7 and 10;
		/// any other cap leaves it unchanged.
		/// </summary>
		public float	pizzaMultiplier;
		public AudioSource	ButtonPressSound;
		
		//load issue
		public GameObject	loadProtect;

		/// <summary>
		/// Runs as a coroutine, so the waits spread the setup over about two seconds.
		/// </summary>
		public IEnumerator Start ()
		{
			// origRot and gSpeed are taken from the scene values before any gauge moves.
			origRot = gagBar.rotation.eulerAngles;
			gSpeed = speed;
			// The first dough is spawned by ResetPizza after its own 0.2 second wait. Its
			// DeletePizza call needs currentDough to already point at an object with a parent.
			StartCoroutine(ResetPizza());
			GameManager = GameObject.FindGameObjectWithTag("GameController");
			PizzaCap();
			HowManyPizzas();
			yield return new WaitForSeconds (0.3f);
			loadProtect.SetActive (false);
            // SetDifficulty reads totalPizzaCount, maxPizzas and pizzaMultiplier, so it runs after
            // the two requests above.
            SetDifficulty();
			finalsting = totalPizzaCount.ToString() + "/" + maxPizzas.ToString();
			pizzaText.SendMessage("NameHere",finalsting);
            // All stage colliders start off. makepizza later turns on index 0 to begin a pizza.
            foreach (GameObject obj in objectColliders){
                obj.SetActive(false);
            }
            yield return new WaitForSeconds(1.7f);
            bckGarage.SetActive(true);
            // The deliver button appears only once there is at least one pizza to deliver.
            if(totalPizzaCount > 0)
            delivTime.SetActive(true);
        }

		//*****************	Start Game Stuff	*********************
		public void HowManyPizzas (){
			GameManager.SendMessage("HowMuchPizza",gameObject);
		}
		
		/// <summary>
		/// Takes the stored count, shows that many stacks, and then offers either the make button
		/// or the "full" text depending on the cap.
		/// </summary>
		public void ThisMuchPizza (int num){
			totalPizzaCount = num;
			DisplayStacks();
			if(totalPizzaCount < maxPizzas){
				makepizButton.SetActive(true);
			}else{
				fullPizzaCapacityText.SetActive(true);
				makepizButton.SetActive(false);
			}
		}
		
		public void PizzaCap (){
			GameManager.SendMessage("WhatPizzaCap",gameObject);
		}
		
		/// <summary>
		/// The cap arrives as a float and is truncated to an int. Larger caps give a bigger
		/// pizzaMultiplier: 3→1, 5→2, 7→3, 10→4.
		/// </summary>
		public void ThisPizzaCap (float num){
			maxPizzas = (int)num;
			if(num == 3){
				pizzaMultiplier = 1;
			}
			if(num == 5){
				pizzaMultiplier = 2;
			}
			if(num == 7){
				pizzaMultiplier = 3;
			}
			if(num == 10){
				pizzaMultiplier = 4;
			}
		}
		
		/// <summary>
		/// Walks exactly 12 entries, so PizzaStacks must hold at least 12. Any count of 12 or more
		/// shows all of them.
		/// </summary>
		public void DisplayStacks (){
			for(int i=0;i<12;i++){
				if(i<totalPizzaCount){
					PizzaStacks[i].gameObject.SetActive(true);
				}else{
					PizzaStacks[i].gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Worked example: with a count of 2, a multiplier of 2 and a cap of 5, Clamp(4,1,5) is 4,
		/// so difficulty is 0.8. The bars then sit at 270±8*0.2, which is 271.6 and 268.4, and
		/// tossDifficulty is 3*(2.4+1)=10.2. Once difficulty reaches 1 both bars meet at 270, and
		/// difficulty can climb to 0.2*maxPizzas.
		/// </summary>
		public void SetDifficulty(){
			difficulty = 0.2f * Mathf.Clamp (totalPizzaCount + pizzaMultiplier, 1, maxPizzas);
			float clampDif = Mathf.Clamp (difficulty, 0,1);
			float barAddOne = 270 + 8*Mathf.Abs(clampDif-1);
			Vector3 bar1Rot = bar1.eulerAngles;
			bar1Rot.z = barAddOne;
			bar1.eulerAngles = bar1Rot;
			float barAddTwo = 270 -8*Mathf.Abs(clampDif-1);
			Vector3 bar2Rot = bar2.eulerAngles;
			bar2Rot.z = barAddTwo;
			bar2.eulerAngles = bar2Rot;
			tossDifficulty = 3 * (3*difficulty + 1);
		}
		
		/// <summary>
		/// Stores and saves the count before loading level 4. The short waits let the overlay and
		/// button sound start first.
		/// </summary>
		public IEnumerator ToGarage (){
			loadOverlay.SetActive(true);
			ButtonPressSound.Play();
			yield return new WaitForSeconds (0.1f);
			GameManager.SendMessage("StorePizza",totalPizzaCount);
			GameManager.SendMessage("SaveAllFiles");
			yield return new WaitForSeconds (0.2f);

			GameManager.SendMessage("FiniteLevelLoader",4);
		}
		
		/// <summary>
		/// Same store and save sequence as ToGarage, but it also asks for music and loads the game
		/// level instead.
		/// </summary>
		public IEnumerator GoDeliver (){
			ButtonPressSound.Play();
			loadOverlay.SetActive(true);
            yield return new WaitForSeconds (0.1f);
            GameManager.SendMessage ("StorePizza", totalPizzaCount);
			GameManager.SendMessage ("StartMusic");
			GameManager.SendMessage("SaveAllFiles");
			yield return new WaitForSeconds (0.2f);
            GameManager.SendMessage("GameLevelLoader");
		}
		//*****************End Start Game Stuff *********************
		
		public void FixedUpdate (){
			rotateSmash();
			tossGauge();
			catchGauge();
			if(safeToHit == false){
				HitSafety();
			}
		}

		public void HitSafety (){
			btweenHitTimer += Time.deltaTime;
			if(btweenHitTimer > 0.6f){
				safeToHit = true;
			}
		}

		/// <summary>
		/// The bar swings between z angles of 180 and 270, reversing only once it has passed an end
		/// while moving toward it. The turn is per fixed step and not scaled by time. The factor
		/// 1+|Clamp(difficulty,1,2)-1| stays at 1 up to difficulty 1; at difficulty 1.4 it makes
		/// each step 1.4 times larger.
		/// </summary>
		public void rotateSmash (){
			currentRot = gagBar.eulerAngles.z;
			float clampDif = Mathf.Clamp (difficulty, 1,2);
			if(currentRot < 180 && isGoingUp == true){
				isGoingUp = false;
				gSpeed = -1 * speed;
			}else if(currentRot > 270 && isGoingUp == false){
				gSpeed = speed;
				isGoingUp = true;
			}
			if(isFrozen == false){
			    gagBar.Rotate(new Vector3(0,0,-1)* gSpeed * (1+Mathf.Abs(clampDif-1)));
            }
		}
		
		/// <summary>
		/// softglitch is cleared here on every fixed step, whether or not the gauge is running.
		/// </summary>
		public void tossGauge (){
			softglitch = false;
			if(startGauge == true){
				barNum += Time.deltaTime * tossDifficulty;
                // Holding too long throws anyway once the fill reaches 4.2, and the catch phase
                // starts as on release. That value is above tossOtherPoint, so the throw rates as
                // the worst one.
                if(barNum >= 4.2f){
                    TossPizza ();
                    startGauge = false;
                    StartCoroutine(PostGauge());
                }

                // Setting the clip speed to 0 and its time to barNum scrubs "Fillup" to a frame
                // matching the fill instead of playing it.
                cBarAnim["Fillup"].time = barNum;
				cBarAnim["Fillup"].speed = 0.0f;
				cBarAnim.Play("Fillup");
			}
		}
		
		/// <summary>
		/// Example: with cSpeed 1, catchDiff 0.6 and difficulty 0.8, the bar moves 1+0.6+1.6=3.2
		/// units per second. A worse throw therefore makes the catch bar faster.
		/// </summary>
		public void catchGauge (){
			if(barPos < -2.37f && catchingUp == false){
				catchingUp = true;
				cSpeed = -cSpeed;
            }
			if(barPos > 1.78f && catchingUp == true){
				catchingUp = false;
				cSpeed = -cSpeed;
            }
			if(isFrozen == false){
				barPos += Time.deltaTime * (cSpeed * (1+catchDiff+(difficulty*2)));
				Vector3 newCatchBarPos = catchBar.localPosition; newCatchBarPos.y = barPos;
				catchBar.localPosition = newCatchBarPos;
			}
		}
		
		public void makepizza (){
			ButtonPressSound.Play();
			objectColliders[0].SetActive(true);
			menuGoo.SetActive(false);
			backButton.SetActive(true);
			handsAnim.SetBool("start",true);
			makepizButton.SetActive(false);
		}
		
		public void Back (){
			ButtonPressSound.Play();
			objectColliders[0].SetActive(false);
			menuGoo.SetActive(true);
			backButton.SetActive(false);
			handsAnim.SetBool("start",false);
			makepizButton.SetActive(true);
		}
		
		/// <summary>
		/// Only one branch runs per touch, chosen by the new stage value. The cooldown is armed
		/// after any accepted touch, even one with no matching stage.
		/// </summary>
		public void TouchHit (){
			if(safeToHit == true){
				pizzaStage++;
				if(pizzaStage == 1){
					backButton.SetActive(false);
					StartCoroutine(ChargeDoughSmack());
					objectColliders[0].SetActive(false);
				}
				
				if(pizzaStage == 2){
					DoughSmack();
					objectColliders[1].SetActive(false);
				}
				
				if(pizzaStage == 3){
					StartCoroutine(PizzaGrab());
					objectColliders[1].SetActive(false);
				}
				
				if(pizzaStage == 4){
					isFrozen = false;
					objectColliders[3].SetActive(false);
					startGauge = true;
					handsAnim.SetBool("chargetoss",true);
				}
				
				if(pizzaStage == 5){
					CatchPizza();
					objectColliders[4].SetActive(false);
				}
				
				if(pizzaStage == 6){
					objectColliders[5].SetActive(false);
					StartCoroutine(GetSauce());
				}
				
				if(pizzaStage == 7){
					objectColliders[6].SetActive(false);
					StartCoroutine(GetCheese());
				}
				
				if(pizzaStage == 8){
					StartCoroutine(PushButton());
					objectColliders[7].SetActive(false);
				}
				
				if(pizzaStage == 9){
					StartCoroutine(PlusOnePizza());
					objectColliders[8].SetActive(false);
				}
				//hit safe
				safeToHit = false;
				btweenHitTimer = 0;
			}
		}
		
		/// <summary>
		/// Releasing the finger fires the toss if the toss gauge is charging. It also stops grating
		/// cheese. On stages 1 and 3 the release is what enables the next stage's collider.
		/// </summary>
		public void EndHit (){
			touchOver = true;
			if(startGauge == true){
				TossPizza();
				startGauge = false;
				StartCoroutine(PostGauge());
			}
			DragAlil();
			if(pizzaStage == 1){
				objectColliders[1].SetActive(true);
			}
			if(pizzaStage == 3){
				objectColliders[3].SetActive(true);
			}
		}
		//*****Stage STuff *****
		public IEnumerator ChargeDoughSmack (){
			handsAnim.SetBool("roller",true);
			yield return new WaitForSeconds (0.45f);
			gaugeUI.SetActive(true);
		}
		
		/// <summary>
		/// Example: at difficulty 0.8 the window is 215-1.8=213.2 to 221+1.8=222.8, and at
		/// difficulty 1 it is 215 to 221. Angles below the window count as too hard; angles above
		/// count as too soft.
		/// </summary>
		public void DoughSmack (){
			audiYo.volume = 1f;
			audiYo.clip = foley[0];
			audiYo.Play();
			handsAnim.SetBool("failmate",false);
			rotHit = currentRot;
			isFrozen = true;
			handsAnim.SetBool("smash",true);
			float sweetspot = 215 - (9*Mathf.Abs(1-difficulty));
			float sweetspottwo = 221 + (9*Mathf.Abs(1-difficulty));
			if((rotHit >= sweetspot) && (rotHit <= sweetspottwo)){
				StartCoroutine(OnPoint());
			}else if (rotHit < sweetspot){
				StartCoroutine(FailRed());
			}else if (rotHit > sweetspottwo){
				StartCoroutine(FailYellow());
			}
			
		}
		
		/// <summary>
		/// A fill between 2.8 and 4 is good and leaves catchDiff at 0. Below 2.8 gives 0.6, and
		/// above 4 gives 1. A fill of exactly 2.8 or 4 matches no branch, so catchDiff keeps its
		/// old value and no rating shows.
		/// </summary>
		public void TossPizza (){
			
			float tossPoint = 2.8f;
			float tossOtherPoint = 4f;
			audiYo.clip = foley[1];
			audiYo.Play();
			handsAnim.SetBool("throw",true);
			if(barNum > tossPoint && barNum < tossOtherPoint){
				catchDiff = 0;
				textRating.SetActive(true);
				textRating.SendMessage("NameHere","GOOD THROW");
				textRating.SendMessage("PopLoop");
			}else if(barNum > tossOtherPoint){
				catchDiff = 1;
				BADtextRating.SetActive(true);
				BADtextRating.SendMessage("NameHere","WORSE THROW");
				BADtextRating.SendMessage("PopLoop");
			}else if(barNum < tossPoint){
				catchDiff = 0.6f;
				BADtextRating.SetActive(true);
				BADtextRating.SendMessage("NameHere","BAD THROW");
				BADtextRating.SendMessage("PopLoop");
			}
		}
		
		/// <summary>
		/// Turns on collider 4 at once so the catch touch is accepted. The catch bar only starts
		/// moving, and its UI appears, after 0.4 seconds.
		/// </summary>
		public IEnumerator PostGauge (){
			cGaugeUI.SetActive(false);
			objectColliders[4].SetActive(true);
			yield return new WaitForSeconds (0.4f);
			catchUI.SetActive(true);
			isFrozen = false;

		}
		
		/// <summary>
		/// Freezes the catch bar first so barPos is fixed. Only a position strictly between -0.85
		/// and 0.85 counts as a good catch.
		/// </summary>
		public void CatchPizza (){
			isFrozen = true;
			float catchSweetSpot = -0.85f;
			float catchSweetSpotTwo = 0.85f;
			audiYo.clip = foley[2];
			audiYo.Play();
			if(barPos <= catchSweetSpot || barPos >= catchSweetSpotTwo){
                StartCoroutine(CrapCatch());
            }else{
                StartCoroutine(GoodCatch());
            }
		}

		/// <summary>
		/// After the rating and the delay, it enables the sauce collider (index 5) and the spread
		/// object for the next stage.
		/// </summary>
		public IEnumerator GoodCatch (){
			handsAnim.SetBool("catch",true);
			textRating.SetActive(true);
			textRating.SendMessage("NameHere","GREAT CATCH");
			textRating.SendMessage("PopLoop");
			yield return new WaitForSeconds(0.2f);
			catchUI.SetActive(false);
			yield return new WaitForSeconds (1.74f);
			objectColliders[5].SetActive(true);
			currentSpread.SetActive(true);
			//keep this in
			SendMessage("Win");
		}
		
		/// <summary>
		/// Ends this attempt. restart is set and the redo button is shown, and no further collider
		/// is enabled.
		/// </summary>
		public IEnumerator CrapCatch (){
			handsAnim.SetBool("badcatch",true);
			BADtextRating.SetActive(true);
			BADtextRating.SendMessage("NameHere","BAD CATCH");
			BADtextRating.SendMessage("PopLoop");
			yield return new WaitForSeconds(0.2f);
			restart = true;
			redoButton.SetActive(true);
			catchUI.SetActive(false);
			//keep this in
			SendMessage("Loss");
		}
		
		/// <summary>
		/// Collider 1 is turned off, then back on after 0.3 seconds, so the following touch becomes
		/// stage 3 (grabbing the dough).
		/// </summary>
		public IEnumerator OnPoint (){
			softglitch = true;
			handsAnim.SetBool("roller",false);
			textRating.SetActive(true);
			textRating.SendMessage("NameHere","PERFECTO");
			textRating.SendMessage("PopLoop");
			currentDough.SendMessage("Flat");
			objectColliders[1].SetActive(false);
			yield return new WaitForSeconds (0.3f);
			gaugeUI.SetActive(false);
			objectColliders[1].SetActive(true);
			//keep this in			
			SendMessage("Win");
		}
		
		/// <summary>
		/// A too-hard smash ends the attempt, just like a bad catch.
		/// </summary>
		public IEnumerator FailRed (){
			handsAnim.SetBool("roller",false);
			handsAnim.SetBool("failmate",true);
			BADtextRating.SetActive(true);
			BADtextRating.SendMessage("NameHere","TOO HARD");
			BADtextRating.SendMessage("PopLoop");
			gaugeUI.SetActive(false);
			currentDough.SendMessage("TooHard");
			yield return new WaitForSeconds (0.4f);
			redoButton.SetActive(true);
			restart = true;
			SendMessage("Loss");
		}
		
		/// <summary>
		/// Steps pizzaStage back to 1 and unfreezes the gauge after 0.3 seconds. Collider 1 is then
		/// re-enabled, so the player can smash again.
		/// </summary>
		public IEnumerator FailYellow (){
			pizzaStage--;
			textRating.SetActive(true);
			textRating.SendMessage("NameHere","TOO SOFT");
			textRating.SendMessage("PopLoop");
			currentDough.SendMessage("TooSoft");
			objectColliders[1].SetActive(false);
			yield return new WaitForSeconds (0.3f);
			isFrozen = false;
			handsAnim.SetBool("smash",false);
			yield return new WaitForSeconds (0.3f);
			if(softglitch == false)
			objectColliders[1].SetActive(true);
		}
		
		public IEnumerator PizzaGrab (){
			handsAnim.SetBool("toss",true);
			yield return new WaitForSeconds (0.15f);
			currentDough.SetActive(false);
			yield return new WaitForSeconds (0.15f);
			cGaugeUI.SetActive(true);
		}
		
		/// <summary>
		/// The current difficulty is passed to the spread one second after the sauce animation
		/// starts.
		/// </summary>
		public IEnumerator GetSauce (){
			handsAnim.SetBool("sauce",true);
			sauceTip.SetActive(true);
			audiYo.clip = foley[3];
			audiYo.Play();
			yield return new WaitForSeconds(1f);
			currentSpread.SendMessage("Saucy",difficulty);
		}
		
		public void PourNow (){
			handsAnim.SetBool("pour",true);
		}
		
		public void PourNever (){
			handsAnim.SetBool("pour",false);
		}
		
		public void PerfectSauce (){
			handsAnim.SetBool("sauce",false);
			objectColliders[6].SetActive(true);
			sauceTip.SetActive(false);
			textRating.SendMessage("NameHere","GOOD SAUCE");
			textRating.SendMessage("PopLoop");
			SendMessage("Win");
		}
		
		public void MoreSauce (){
			textRating.SendMessage("NameHere","MORE SAUCE");
			textRating.SendMessage("PopLoop");
		}
		
		public IEnumerator ShitSauce (){
			handsAnim.SetBool("failmate",true);
			handsAnim.SetBool("sauce",false);
			sauceTip.SetActive(false);
			BADtextRating.SendMessage("NameHere","TOO MUCH SAUCE");
			BADtextRating.SendMessage("PopLoop");
			yield return new WaitForSeconds (0.4f);
			redoButton.SetActive(true);
			restart = true;
			SendMessage("Loss");
		}
		
		/// <summary>
		/// cheesy turns true only after 0.5 seconds. DragAlot and DragAlil do nothing until then.
		/// </summary>
		public IEnumerator GetCheese (){
			handsAnim.SetBool("cheese",true);
			cheeTip.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			cheesy = true;
		}
		
		/// <summary>
		/// morChee is set on each drag, so MoreChee shows its text at most once per drag.
		/// </summary>
		public void DragAlot (){
			if(cheesy == true){
				audiYo.volume = 0.3f;
				audiYo.clip = foley[4];
				audiYo.Play();
				handsAnim.SetBool("grating",true);
				currentSpread.SendMessage("Cheesy");
				cheeTip.SetActive(false);
				morChee = true;
			}
		}
		
		public void DragAlil (){
			if(cheesy == true){
				handsAnim.SetBool("grating",false);
				currentSpread.SendMessage("Cheesaint");
				cheeTip.SetActive(true);
			}
		}
		
		/// <summary>
		/// Turns cheesy off so later drags are ignored, then enables the oven collider (index 7).
		/// </summary>
		public void PerfectChee (){
			handsAnim.SetBool("cheese",false);
			objectColliders[7].SetActive(true);
			handsAnim.SetBool("skipChee",true);
			cheesy = false;
			cheeTip.SetActive(false);
			textRating.SendMessage("NameHere","GREAT CHEESE");
			textRating.SendMessage("PopLoop");
			SendMessage("Win");
		}
		
		public void MoreChee (){
			textRating.SetActive(true);
			if(morChee == true){
				textRating.SendMessage("NameHere","MORE CHEESE");
				textRating.SendMessage("PopLoop");
				morChee = false;
			}
		}
		
		public IEnumerator BadChee (){
			handsAnim.SetBool("failmate",true);
			handsAnim.SetBool("cheese",false);
			cheesy = false;
			cheeTip.SetActive(false);
			BADtextRating.SendMessage("NameHere","TOO MUCH CHEESE");
			BADtextRating.SendMessage("PopLoop");
			yield return new WaitForSeconds (0.4f);
			redoButton.SetActive(true);
			restart = true;
			SendMessage("Loss");
		}
		
		/// <summary>
		/// Timeline: the oven starts; at 1.5 seconds the spread is swapped for the finished pizza;
		/// at 2.7 seconds the tip and collider 8 appear; at 3.7 seconds the pizza's "close" flag is
		/// set.
		/// </summary>
		public IEnumerator PushButton (){
			handsAnim.SetBool("button",true);
			ovenAnim.SetBool("ovengo",true);
			handsAnim.SetBool("skipChee",false);
			audiYo.volume = 1f;
			audiYo.clip = foley[5];
			audiYo.Play();
			yield return new WaitForSeconds(1.5f);
			currentSpread.SetActive(false);
			currentFinal.SetActive(true);
			audiYo.volume = 1f;
			audiYo.clip = foley[6];
			audiYo.Play();
			yield return new WaitForSeconds(1.2f);
			morePizzaTip.SetActive(true);
			objectColliders[8].SetActive(true);
			yield return new WaitForSeconds(1f);
			//close this
			Animator animPizza = (Animator)currentFinal.GetComponent(typeof(Animator));
			animPizza.SetBool("close",true);
		}
		
		/// <summary>
		/// Example with a cap of 5 and a multiplier of 2: a count of 3 becomes 5, and a count of 4
		/// becomes 6, which is clamped to 5. The new count is saved right away. SetDifficulty then
		/// makes the next pizza harder.
		/// </summary>
		public IEnumerator PlusOnePizza (){
			SendMessage("CatchPhrase");
			ButtonPressSound.Play();
			morePizzaTip.SendMessage("FadeOut");
			Animator animPizza = (Animator)currentFinal.GetComponent(typeof(Animator));
			animPizza.SetBool("done",true);
			PlusText.SetActive(true);
			PlusText.SendMessage("NameHere","+" + pizzaMultiplier.ToString() + " PIZZA");
			PlusText.SendMessage("PopLoop");
			totalPizzaCount = (int)(totalPizzaCount + pizzaMultiplier);
			totalPizzaCount = Mathf.Clamp(totalPizzaCount,0,maxPizzas);
			finalsting = totalPizzaCount.ToString() + "/" + maxPizzas.ToString();
			pizzaText.SendMessage("NameHere",finalsting);
			GameManager.SendMessage("StorePizza",totalPizzaCount);
			GameManager.SendMessage("SaveAllFiles");
			SetDifficulty();
			objectColliders[0].SetActive(false);
			yield return new WaitForSeconds (2.2f);
			morePizzaTip.SendMessage("FadeIn");
			morePizzaTip.SendMessage("Reset");
			morePizzaTip.SetActive(false);
			//show this
			PizzaDone();
			DisplayStacks();
		}
		
		/// <summary>
		/// Shows the make-more button only while under the cap. The garage and deliver buttons are
		/// shown either way.
		/// </summary>
		public void PizzaDone (){
			menuGoo.SetActive(true);
			if(totalPizzaCount < maxPizzas){
				makeMoreButton.SetActive(true);
			}else{
				fullPizzaCapacityText.SetActive(true);
			}
			bckGarage.SetActive(true);
			delivTime.SetActive(true);
		}
		
		/// <summary>
		/// ResetPizza runs alongside this coroutine. Both wait 0.2 seconds, so collider 0 comes
		/// back as the new dough is spawned.
		/// </summary>
		public IEnumerator RestartTime (){
			StartCoroutine(ResetPizza());
			menuGoo.SetActive(false);
			restart = false;
			objectColliders[2].SetActive(false);
			redoButton.SetActive(false);
			makeMoreButton.SetActive(false);
			backButton.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			objectColliders[0].SetActive(true);
		}
		
		/// <summary>
		/// The dough, spread and final objects are found by component type in the new instance.
		/// GetComponentInChildren also checks the root, so the first Animator found becomes
		/// currentDough.
		/// </summary>
		public IEnumerator ResetPizza (){
			handsAnim.SetBool("failmate",true);
			backButton.SetActive(false);
			catchUI.SetActive(false);
			pizzaStage = 0;
			yield return new WaitForSeconds(0.2f);
			DeletePizza();
			GameObject newPizza = (GameObject)Instantiate(doughPrefab,positionForDough.position,positionForDough.rotation);
			currentDough = newPizza.gameObject.GetComponentInChildren(typeof(Animator)).gameObject;
			currentSpread = newPizza.gameObject.GetComponentInChildren(typeof(SauceCheeseAdder)).gameObject;
			currentFinal = newPizza.gameObject.GetComponentInChildren(typeof(FinalPizza)).gameObject;
			currentSpread.SetActive(false);
			currentFinal.SetActive(false);
			isFrozen = false;
			// Clearing barNum and scrubbing "Fillup" to 0 empties the toss gauge for the next
			// attempt.
			barNum = 0;
			cBarAnim["Fillup"].time = barNum;
			cBarAnim["Fillup"].speed = 0.0f;
			cBarAnim.Play("Fillup");
			// Every stage flag is cleared so the next attempt starts from the start of each
			// animation. "failmate" stays true, as it was set above.
			ovenAnim.SetBool("ovengo",false);
			handsAnim.SetBool("smash",false);
			handsAnim.SetBool("roller",false);
			handsAnim.SetBool("toss",false);
			handsAnim.SetBool("chargetoss",false);
			handsAnim.SetBool("throw",false);
			handsAnim.SetBool("catch",false);
			handsAnim.SetBool("badcatch",false);
			handsAnim.SetBool("grating",false);
			handsAnim.SetBool("pour",false);
			handsAnim.SetBool("cheese",false);
			handsAnim.SetBool("sauce",false);
			handsAnim.SetBool("button",false);
		}
		
		/// <summary>
		/// Destroys the parent of the dough object. This removes the whole spawned instance only
		/// when the dough sits directly under the prefab root.
		/// </summary>
		public void DeletePizza (){
			Destroy(currentDough.transform.parent.gameObject);
		}
	}
