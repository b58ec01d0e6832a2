/*
 * Runs one gameplay level. It reads the level number from the level-loading arguments, turns on
 * that level's object, places the player, counts down a timer and shows the success, fail or pause
 * panels. Results arrive through LevelUp and LevelFail: other scripts reach LevelUp through the
 * static ins, and the countdown calls LevelFail when it expires. Each of these starts a coroutine
 * that shows the saved total score and, after three seconds, the matching panel. Set_Controll ties
 * the gameplay UI's visibility to the countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using MadLevelManager;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

	[Header("Rate Link ")]
	public string RateLink;
	/// <summary>
	/// Other scripts use this static handle to report results, for example SetPos calling LevelUp;
	/// Start assigns it only while it is null.
	/// </summary>
	public static LevelManager ins;
	/// <summary>
	/// MarkLevelCompleted sets this, and WaitForAnimation reads it to decide whether to advance to
	/// another level.
	/// </summary>
	private bool completed = false;
	public int LevelIndex;
	[Header("Canvases ")]

	public GameObject canvasSuccess;
	public GameObject canvasFail;
	public GameObject canvasPause;
	public Canvas UiCanvas;


	[Header("New Addition")]
	public GameObject[] Levels;
	public string[] LevelInstructions;
	public Transform[] PlayerPositionsC;
	public Transform PlayerC;
	public Text _LevelInstruction;
	/// <summary>
	/// Seconds left in the countdown; ConvertTime lowers it each frame it runs and fails the level
	/// once it drops below 1.
	/// </summary>
	public float myTimer;
	public Text TimerText;
	/// <summary>
	/// While true, Update skips the countdown; Set_Controll, LevelUp and timer expiry set it.
	/// </summary>
	public bool timeStop;
	public Text SuccessScore;
	public Text FailScore;
	public int TotalScore;
	public GameObject Boy;
	public GameObject Girl;

	void Awake() {

		// The arguments must hold a plain integer, or int.Parse throws; the value indexes Levels,
		// LevelInstructions and PlayerPositionsC, so each array needs an entry at that index.
		LevelIndex = int.Parse (MadLevel.arguments);
	}

	void Start() {

		// Resets the time scale in case the scene was left at 0 by Pause before a reload.
		Time.timeScale = 1;
		if (ins == null) {
			ins = this;
		}
		OnStartGAme ();
		TotalScore = PlayerPrefs.GetInt ("TotalScore");

		ConsoliAds.Instance.ShowInterstitial (1);
		ConsoliAds.Instance.ShowBanner (0);
		StartCoroutine (FbAddCall ());
		// Shows another interstitial 150 seconds after the level starts.
		StartCoroutine (AppLoveAddCall());

	}

	IEnumerator FbAddCall() {

		yield return new WaitForSeconds (10f);
	}

	IEnumerator AppLoveAddCall() {

		yield return new WaitForSeconds (150f);
		ConsoliAds.Instance.ShowInterstitial (3);
	}


	public void LevelTimeSet(float TimeC) {
		
		myTimer = TimeC;
	}

	public void OnStartGAme() {

		Levels [LevelIndex].SetActive (true);
		_LevelInstruction.text = LevelInstructions [LevelIndex];
		PlayerC.position = PlayerPositionsC [LevelIndex].position;
		PlayerC.rotation = PlayerPositionsC [LevelIndex].rotation;
	}

	/// <summary>
	/// Passing true shows the gameplay UI and resumes the countdown; passing false hides it and
	/// stops the countdown.
	/// </summary>
	public void Set_Controll(bool Yes_No) {
		UiCanvas.enabled = Yes_No;

		if (Yes_No == true) {
			timeStop = false;
		}
		if (Yes_No == false) {
			timeStop = true;
		}
	}
		
	void Update() {
		if (!timeStop) {
			ConvertTime ();
		}

	}

	void ConvertTime() {
		// Checking if we have at least 1 second left or our countdown will enter negatives.
		if (myTimer > 1) {
			// Reducing our seconds by Time.deltaTime each frame of our game.
			myTimer -= Time.deltaTime; 
			// Taking the minutes out of seconds.
			int minutes = Mathf.FloorToInt(myTimer / 60F); 
			// Taking the seconds out of seconds converted to minutes.
			int seconds = Mathf.FloorToInt(myTimer - minutes * 60); 
			// Example: 125.4 seconds gives minutes 2 and seconds 5, shown as 2:05.
			string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
			TimerText.text = niceTime; 
		}
		// If we have less than 1 second left, end.
		if (myTimer < 1) {
			// Stopping the countdown keeps Update from calling LevelFail again on later frames.
			timeStop = true;
			LevelFail(true);
			print("Fail Time");
		}   
	}

	// Animation Panel Off
	public void OK() {
		// Starts the countdown; on level index 5 it also sets both characters running toward their
		// waypoints through RunC.
		Set_Controll (true);
		if (LevelIndex == 5) {
			Girl.GetComponent<RunC> ().P_Run = true;
			Boy.GetComponent<RunC> ().P_Run = true;
		}

	}

	IEnumerator Wait_Success() {

		// Example: at LevelIndex 2 the bonus is 500, so the saved total grows by 350 + 500 = 850.
		int Bonus = LevelIndex * 250;
		PlayerPrefs.SetInt ("TotalScore",TotalScore + 350 + Bonus);
		TotalScore = PlayerPrefs.GetInt ("TotalScore"); 
		SuccessScore.text = TotalScore + " $";

		yield return new WaitForSeconds (3f);
		// After the delay the UI is hidden, the success panel shown, and the level recorded as
		// completed in the level profile.
		Set_Controll (false);
		canvasSuccess.SetActive (true);
		MarkLevelCompleted();
	}

	public void LevelUp(bool Completed) {
		if (Completed == true) {
			StartCoroutine("Wait_Success");
			// Stops the countdown so the timer cannot fail the level during the success delay.
			timeStop = true;
			Completed = false;
		}
	}

	IEnumerator Wait_Fail() {
		// Shows the saved total unchanged, so a failed level adds nothing to the score.
		TotalScore = PlayerPrefs.GetInt ("TotalScore"); 
		FailScore.text = TotalScore + " $";

		yield return new WaitForSeconds (3f);
		canvasFail.SetActive (true);
	}

	public void LevelFail(bool Fail) {
		if (Fail == true) {
			StartCoroutine("Wait_Fail");
			Fail = false;
		}
	}
		

	public void Pause() {

		ConsoliAds.Instance.HideBanner ();
		Set_Controll (false);
		canvasPause.SetActive (true);
		// With time scale 0 the WaitForSeconds delays also freeze, so pending success or fail
		// panels wait until Resume.
		Time.timeScale = 0;
	}

	public void Resume() {
		Time.timeScale = 1;
		Set_Controll (true);
		canvasPause.SetActive (false);
	}


	public void Next() {
		ConsoliAds.Instance.HideBanner ();
		ConsoliAds.Instance.ShowInterstitial (2);
		SceneManager.LoadScene ("LevelSelection");
	}

	public void Home() {
		ConsoliAds.Instance.HideBanner ();
		Destroy (GameObject.Find ("MusicManager"));
		SceneManager.LoadScene ("MainMenu");
	}

	public void Restart() {
		ConsoliAds.Instance.HideBanner ();
		ConsoliAds.Instance.ShowInterstitial (2);
		// Reloads the current scene by its build index, resetting this manager's state, including
		// the countdown.
		SceneManager.LoadScene (Application.loadedLevel);
	}

	public void Rate() {
		Application.OpenURL(RateLink);
	}
		
	void MarkLevelCompleted() {
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		completed = true;
	}

	/// <summary>
	/// When run, waits 2.2 seconds. It advances only if the level was marked completed, continuing
	/// through an extension when possible, otherwise loading the next level in the group, otherwise
	/// doing nothing.
	/// </summary>
	IEnumerator WaitForAnimation() {
		yield return new WaitForSeconds(2.2f);

		if (completed) {
			if (MadLevel.hasExtension && MadLevel.CanContinue())
			{
				MadLevel.Continue();
			}
			else if (MadLevel.HasNextInGroup(MadLevel.Type.Level))
			{
				MadLevel.LoadNextInGroup(MadLevel.Type.Level);
			}		
		}
	}

}
