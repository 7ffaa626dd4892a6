/*
 * Drives the end-of-level panel. Update polls Monitor.gameStatus. Status 21 (level finished) fills
 * the labels and times and then moves to 22. Status 23 (game over) fills only the labels and moves
 * to 24, so each result starts the animation once. typeTheText launches an interstitial, types the
 * heading one letter at a time, then hands off to blinkDescriptionLabel, which toggles the
 * description and reschedules itself through an iTween oncomplete callback. Times are stored in
 * hundredths of a second and shown as mm:ss:hh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class GameOver : MonoBehaviour {

	public Text headingLabel;
	public Text descriptionLabel;
	public Text timeTaken;
	public Text timeBest;
	
	public AudioClip tickSound;
	public AudioClip hitSound;
	
	public Transform star_1;
	public Transform star_2;
	public Transform star_3;
	public Transform bestTimeBadge;
	
	private string headingStr;
	private string descriptionStr;
	private bool notExecuted;
	
	/// <summary>
	/// Captured in Start. The blink tween scales to this same value, so while the scale is
	/// unchanged the tween serves only as a 0.55 s timer.
	/// </summary>
	private Vector3 actualScale;
	
	public Font arabicFont;
	public Font englishFont;
	
	public virtual void Awake(){
	}
	
	// Use this for initialization
	public virtual void Start () {
		resetAll();
		notExecuted = true;
		actualScale = transform.localScale;
	}
	
	public virtual void resetAll(){
		headingLabel.text = string.Empty;
		descriptionLabel.text = string.Empty;
		headingStr = string.Empty;
		descriptionStr = string.Empty;
		descriptionLabel.gameObject.SetActive(false);
		
		
		// Stars and badge are shrunk to zero only when star_1 is assigned; in that case star_2,
		// star_3 and bestTimeBadge must be assigned too.
		if(star_1 != null){
			star_1.localScale = Vector3.zero;
			star_2.localScale = Vector3.zero;
			star_3.localScale = Vector3.zero;
			bestTimeBadge.localScale = Vector3.zero;
		}
	}
	
	// A win (gameStatus 21) or a death (23) gives the heading; the description gives the kills.
	public virtual void setLabelText(){
		headingStr = (Monitor.gameStatus == 21) ? "LEVEL FINISHED" : "GAME OVER";
		descriptionStr = "Enemies Killed : " + Monitor.enemiesLabel;
	}
	
	public virtual void Update(){
		if(Monitor.gameStatus == 21){
			resetAll();
			setLabelText();
			setTimes();
			StartCoroutine(typeTheText());
			// Moving to 22 in the same frame keeps Update from resetting and restarting the
			// coroutine on the next frame; 345 does the same for 24.
			Monitor.gameStatus = 22;
		}
		if(Monitor.gameStatus == 23){
			resetAll();
			setLabelText();
			StartCoroutine(typeTheText());
			Monitor.gameStatus = 24;
		}
	}
	
	public virtual IEnumerator typeTheText(){
		 JCBridge.LaunchAdInterstitial();
		// The heading grows by one character per step, so "GAME OVER" (9 characters) takes about
		// 1.17 s before the description starts blinking.
		for(int i=0; i<headingStr.Length; i++){
			headingLabel.text = headingStr.Substring(0, i+1);
			yield return new WaitForSeconds(0.13f);
		}
		blinkDescriptionLabel();
	}
	
	public virtual void setTimes(){
		int timeValue = Monitor.timeTaken;
		// timeTaken counts hundredths: 12345 gives 123 whole seconds, that is minutes 2, seconds 3
		// and hundredths 45, shown as 02:03:45.
		int tempTime = timeValue/100;
		string minVal = string.Empty + (tempTime/60);
		string secVal = string.Empty + (tempTime%60);
		string tinyVal = string.Empty + (timeValue%100);
		// Each part below 10 gets a leading zero so it shows as two digits.
		if(UnityBuiltins.parseInt(minVal) < 10) minVal = "0"+minVal;
		if(UnityBuiltins.parseInt(secVal) < 10) secVal = "0"+secVal;
		if(UnityBuiltins.parseInt(tinyVal) < 10) tinyVal = "0"+tinyVal;
		
		timeTaken.text = "Time Taken: "+minVal+":"+secVal+":"+tinyVal;
			
		timeValue = PlayerPrefs.GetInt("bestTime_" + PlayerPrefs.GetInt("selectedLevel"));
		tempTime = timeValue/100;
		minVal = string.Empty + (tempTime/60);
		secVal = string.Empty + (tempTime%60);
		tinyVal = string.Empty + (timeValue%100);
		if(UnityBuiltins.parseInt(minVal) < 10) minVal = "0"+minVal;
		if(UnityBuiltins.parseInt(secVal) < 10) secVal = "0"+secVal;
		if(UnityBuiltins.parseInt(tinyVal) < 10) tinyVal = "0"+tinyVal;
		
		// Language 0 uses the English font, left alignment and a non-negative x. Any other
		// language uses the Arabic font, right alignment and a non-positive x. Switching languages
		// therefore mirrors the label across its parent's origin.
		if(PlayerPrefs.GetInt("SelectedLanguage")==0)
		{
			timeBest.font = englishFont;
			timeBest.alignment = TextAnchor.UpperLeft;
			float xValue = timeBest.rectTransform.localPosition.x <= 0 ? -1 * timeBest.rectTransform.localPosition.x
							 : timeBest.rectTransform.localPosition.x;
			Vector3 newPosition = timeBest.rectTransform.localPosition;
			newPosition.x = xValue;
			timeBest.rectTransform.localPosition = newPosition;
			timeBest.fontSize = 45;
			timeBest.lineSpacing = 0.52f;
		}
		else
		{
			timeBest.font = arabicFont;
			float xValue = timeBest.rectTransform.localPosition.x <= 0 ? timeBest.rectTransform.localPosition.x
							 : -1 * timeBest.rectTransform.localPosition.x;
							 Vector3 newPosition = timeBest.rectTransform.localPosition;
			newPosition.x = xValue;
			timeBest.rectTransform.localPosition = newPosition;
			timeBest.alignment = TextAnchor.UpperRight;
			timeBest.fontSize = 50;
			timeBest.lineSpacing = 0.48f;
		}
		timeBest.text = Monitor.finalLabel;
		
		// A previous best of 0 is treated as none, so the extra line is appended only for a
		// nonzero value, formatted the same way.
		if(Monitor.prevTimeTaken != 0)
		{
			timeValue = Monitor.prevTimeTaken;
			tempTime  = timeValue/100;
			minVal    = string.Empty + (tempTime/60);
			secVal    = string.Empty + (tempTime%60);
			tinyVal   = string.Empty + (timeValue%100);
			if(UnityBuiltins.parseInt(minVal) < 10) minVal = "0"+minVal;
			if(UnityBuiltins.parseInt(secVal) < 10) secVal = "0"+secVal;
			if(UnityBuiltins.parseInt(tinyVal) < 10) tinyVal = "0"+tinyVal;
			timeBest.text += "\nPrevious Best Time: " + minVal+":"+secVal+":"+tinyVal;
		}
	}
	
	public virtual void vibrateSelf(){
		iTween.ShakePosition(transform.gameObject,iTween.Hash("x",5,"y",-5,"time",0.1f));
	}
	
	public virtual void blinkDescriptionLabel(){
		// Each call fills the description and flips its active state. The ScaleTo oncomplete calls
		// this method again, so the label blinks every 0.55 s with no stop condition on this
		// object.
		bool prevState = true;
		descriptionLabel.text = descriptionStr;
		if(descriptionLabel.gameObject.activeSelf == prevState)
            descriptionLabel.gameObject.SetActive(false);
        else if (!descriptionLabel.gameObject.activeSelf)
			descriptionLabel.gameObject.SetActive(true);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",actualScale, "time",0.55f,"oncomplete","blinkDescriptionLabel","oncompletetarget",gameObject));
	}
}
