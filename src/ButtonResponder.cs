/*
 * Turns a numeric button code into a game action. Most actions write shared static fields on
 * Monitor (alertStatus, gameStatus, key counts, alert texts), save progress in PlayerPrefs and
 * load scenes. The overridden click, hold and exit handlers all end up in respondToButtonClick,
 * and ClickButtonNum lets a caller run any code's action by setting buttonNumber first. Codes 1–11
 * are menu and in-game actions, 100–104 answer alert dialogs, 121 reopens the map, and 201–205
 * drive player selection. Every frame, OnUpdate disables ordinary buttons while an alert is
 * showing and hides the player arrows at the ends of the range.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class ButtonResponder : ButtonListener {

	/// <summary>
	/// Chooses the branch in respondToButtonClick and OnUpdate. ClickButtonNum overwrites it, so a
	/// button used that way keeps the new code afterwards.
	/// </summary>
	public int buttonNumber;
	private bool prevStatus;
	
	/// <summary>
	/// Each button instance clears the shared alert state when it starts, so a freshly loaded scene
	/// begins with no alert up.
	/// </summary>
	public override void OnStart(){
		Monitor.alertStatus = 0;	
	}
	
	/// <summary>
	/// Only code 4 reacts to holding. Monitor.backCam stays true while the button is held and is
	/// cleared again on exit or click.
	/// </summary>
	public override void OnButtonHold(){
		switch(buttonNumber){
		case 4:
			Monitor.backCam = true;
			break;
		}
	}
	
	public override void OnButtonExit(){
		switch(buttonNumber){
		case 4:
			Monitor.backCam = false;
			break;
		}
	}
	
	
	public override void OnButtonClicked(){
		respondToButtonClick();
	}
	
	public override void ClickButtonNum(int num){
		buttonNumber = num;
		respondToButtonClick();	
	}
	
	public override void respondToButtonClick(){
		switch(buttonNumber){
		// Keeps the current selectedLevel and reopens the area map with one key required and
		// availableKeys read from remainingLives.
		case 121: //LevelMapPrompt
			Monitor.alertStatus = 1;
			Monitor.delegateObject.activateLoading();
			Monitor.gameStatus = 0;
			Monitor.requiredKeys = 1; 
			Monitor.availableKeys = PlayerPrefs.GetInt("remainingLives");
			Application.LoadLevel("AreaScene");	
		break;
			
		case 1:
			// Beyond level 1 a new game would discard progress, so only the warning alert 6 is
			// raised; at level 1 the map loads at once with selectedLevel forced to 1.
			if(PlayerPrefs.GetInt("selectedLevel") > 1){
				Monitor.responseHeading = "Alert!";
				Monitor.responseDescription = "You will lose current game progress.";
				Monitor.alertStatus = 6;
			}
			else {
				Monitor.alertStatus = 1;
				Monitor.delegateObject.activateLoading();
				Monitor.gameStatus = 0;
				Monitor.requiredKeys = 1; //initially always one key required
				Monitor.availableKeys = PlayerPrefs.GetInt("remainingLives");
				int selectedLevel = 1;
				PlayerPrefs.SetInt("selectedLevel",selectedLevel);
				Application.LoadLevel("AreaScene");
			}
		break;
			
		case 2:
			Monitor.alertStatus = 1;
			Monitor.delegateObject.activateLoading();
			Monitor.gameStatus = 0;
			Application.LoadLevel("HelpScene");
		break;
		
		case 3:
			Monitor.alertStatus = 1;
			Monitor.delegateObject.activateLoading();
			Monitor.gameStatus = 0;
			Time.timeScale = 1;
			Application.LoadLevel("FirstScene");
		break;
		
		
		case 4:
			Monitor.backCam = false;
		break;
		
		case 5:
			// Pausing works only during play (gameStatus 1): it shows an interstitial, sets status
			// 10 and slows time to 0.001 rather than stopping it. Case 6 resumes by restoring
			// scale 1 and status 1.
			if(Monitor.gameStatus == 1){
				JCBridge.LaunchAdInterstitial();
				Monitor.gameStatus = 10;
				Time.timeScale = 0.001f;
			}
		break;
		
		case 6:
			Time.timeScale = 1;
			Monitor.gameStatus = 1;
		break;
		
		case 7: //For rewarded AD
			Time.timeScale = 1;
			JCBridge.LaunchRewardVideoAd();
		break;
		
		case 8:
			Time.timeScale = 1;
			Monitor.gameStatus = 0;
			// Advances selectedLevel by one before opening player selection. Case 9 does the same
			// but returns to FirstScene behind the loading overlay.
			PlayerPrefs.SetInt("selectedLevel", PlayerPrefs.GetInt("selectedLevel") + 1);
			Application.LoadLevel("PlayerSelection");
		break;
		
		case 9:
			Monitor.alertStatus = 1;
			Monitor.delegateObject.activateLoading();
			Monitor.gameStatus = 0;
			Time.timeScale = 1;
			PlayerPrefs.SetInt("selectedLevel", PlayerPrefs.GetInt("selectedLevel") + 1);
			Application.LoadLevel("FirstScene");
		break;
		
		case 10:	
			Time.timeScale = 1;
			Monitor.alertStatus = 0;
			// Closes the alert and leaves ending the game to GamePlay's delegate.
			GamePlay.@delegate.EndGame();
			break;
		
		case 11:
			Monitor.alertStatus = 6;
			break;
		
		///////////////////////OK
		case 100:
			Time.timeScale = 1;
			int pack = 1;
			// pack starts at 1 and becomes i+1 for every i from 1 to 3 whose inAppGemsGiven[i] is
			// below the shortfall requiredKeys − remainingLives, so the highest such i decides.
			// With a shortfall of 4 and inAppGemsGiven[1..3] of 3, 5, 10, only i=1 qualifies and
			// pack is 2.
			for(int i=1; i<=3; i++)
				if((Monitor.requiredKeys - PlayerPrefs.GetInt("remainingLives")) > Monitor.inAppGemsGiven[i]) pack = i+1; 
			buyThisGemPack(pack);
			break;
			
		case 101: //////////////////Card
			Time.timeScale = 1;
			Monitor.alertStatus = 0;
			break;
			
		case 102: ///////////////////Credit
			Time.timeScale = 1;
		
			int value = PlayerPrefs.GetInt("remainingLives");
		
			// A player holding at least requiredKeys lives spends them; fewer go to the buy prompt.
			if(value >= Monitor.requiredKeys){
				// Deducts the cost from the saved lives, mirrors the new balance into
				// availableKeys and reloads the current scene, which restarts the level.
				int tempVal = PlayerPrefs.GetInt("remainingLives");
				tempVal -= Monitor.requiredKeys;
				PlayerPrefs.SetInt("remainingLives", tempVal);
				Monitor.availableKeys = (int)PlayerPrefs.GetInt("remainingLives");
				Monitor.requiredKeys *= 1;
				
				Monitor.alertStatus = 1;
				Monitor.delegateObject.activateLoading();
				Monitor.alertStatus = 0;
				Application.LoadLevel(Application.loadedLevel);
			}
			else{
				// Same pack choice as code 100; the chosen pack's amount and price fill the buy
				// prompt shown as alert 2.
				pack = 1;
				for(int i=1; i<=3; i++)
					if((Monitor.requiredKeys - PlayerPrefs.GetInt("remainingLives")) > Monitor.inAppGemsGiven[i]) pack = i+1; 
			
				Monitor.responseHeading = "Not Enough Lifes!";
				Monitor.responseDescription = "Buy "+Monitor.inAppGemsGiven[pack]+" lifes for $"+Monitor.inAppGemsPrice[pack]+"?";
				Monitor.alertStatus = 2;
			}
			break;
		
		case 103: ///////////////////////OK It is shown when the level is cleared.
			Time.timeScale = 1;
			Monitor.alertStatus = 0;
			// After the last level, progress wraps to level 1 and firstTime is cleared, so
			// LevelsMap plays its intro slide again.
			if(PlayerPrefs.GetInt("selectedLevel") > Monitor.MAX_LEVEL){
				PlayerPrefs.SetInt("firstTime",0);
				PlayerPrefs.SetInt("selectedLevel",1);
				Application.LoadLevel("FirstScene");
			}	
			break;
		
		case 104: //OK of Exit
			Monitor.alertStatus = 1;
			Monitor.delegateObject.activateLoading();
			Monitor.gameStatus = 0;
			Time.timeScale = 1;
			// From FirstScene the exit confirmation starts a fresh run on the map; from any other
			// scene it returns to FirstScene. Both paths reset selectedLevel to 1.
			if(Application.loadedLevelName.Contains("FirstScene")){
				PlayerPrefs.SetInt("selectedLevel",1);
				Monitor.gameStatus = 0;
				Application.LoadLevel("AreaScene");
				break;
			}
			PlayerPrefs.SetInt("selectedLevel",1);
			Application.LoadLevel("FirstScene");
		break;
		
		case 201: //Player 1 right/Next
			// Player numbers run from 1 to 4, and SelectedPlayer on PlayerSelection's delegate
			// refreshes the choice after each step.
			if(PlayerSelection.playerNumber < 4)
			{
				PlayerSelection.playerNumber++;
				PlayerSelection.@delegate.SelectedPlayer();
			}
			break;
		case 202: //Player left/Prev
			if(PlayerSelection.playerNumber > 1 && PlayerSelection.playerNumber > -4)
			{
				PlayerSelection.playerNumber--;
				PlayerSelection.@delegate.SelectedPlayer();
			}
			print ("Left");
			
			break;
		case 203: //Ok
			Application.LoadLevel("FirstScene");
			Monitor.alertStatus = 1;
			Monitor.delegateObject.activateLoading();
			
			break;
		case 204: //Play
			Application.LoadLevel("AreaScene");
			break;
		case 205: //Setting
			break;
		}
	
	}
	
	public override void OnUpdate(){
		// While alertStatus is nonzero, only the dialog codes 100–104 stay clickable; every other
		// button, including 121, is disabled.
		if(Monitor.alertStatus != 0 && buttonNumber != 100 && buttonNumber != 101 && buttonNumber != 102 && buttonNumber != 103 && buttonNumber != 104)
			isEnabled = false;
		else isEnabled = true;
		
		// The next arrow shows only below player 4 and the previous arrow everywhere except player
		// 1, matching the limits in cases 201 and 202.
		if(this.buttonNumber == 201){
			if(PlayerSelection.playerNumber < 4)
				rawImageComponent.enabled = true;
			else
				rawImageComponent.enabled = false;
		}
		if(this.buttonNumber == 202){
			if(PlayerSelection.playerNumber != 1)
				rawImageComponent.enabled = true;
			else
				rawImageComponent.enabled = false;
		}
		
	}
	
	/// <summary>
	/// Credits the pack's lives to remainingLives, syncs availableKeys and shows a success alert
	/// (status 4) with the cash sound.
	/// </summary>
	public override void giveThisGemPack(int pack){
		
		PlayerPrefs.SetInt("remainingLives", PlayerPrefs.GetInt("remainingLives") + Monitor.inAppGemsGiven[pack]);
		Monitor.availableKeys = (int) PlayerPrefs.GetInt("remainingLives");
		Monitor.responseHeading = "Purchase Successful!";
		Monitor.responseDescription = "" + Monitor.inAppGemsGiven[pack] + " keys pack purchased.";
		Monitor.alertStatus = 4;
		
		MusicPlayingScript.@delegate.playCashSound();
	}
	
	/// <summary>
	/// Only records the request: alert 1 goes up and JCBridge.inAppRequest holds the pack index.
	/// Crediting is done by giveThisGemPack, which this method does not call.
	/// </summary>
	public override void buyThisGemPack(int pack){
		Monitor.alertStatus = 1;
		JCBridge.inAppRequest = pack;
	}
}
