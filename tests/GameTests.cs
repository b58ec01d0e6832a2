/*
 * Drives the game through Game.Step with console-style input lines and checks the lines the stub
 * engine writes, along with a few fields of LevelManager.ins and PlayerPrefs. Each test gets a new
 * instance, whose constructor sends console output to its own writer and restarts the game, so
 * objects from earlier tests are gone. PlayerPrefs and MadLevelProfile are static and carry over
 * between tests, so score tests read the total before playing.
 */
using System;
using System.IO;
using MadLevelManager;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests stay in one class, which xunit runs one at a time.
public class GameTests {
	readonly StringWriter seen = new StringWriter();

	public GameTests() {
		Console.SetOut(seen);
		// Setting timeScale to 0 first lets MainMenu check that starting the game sets it back to
		// 1.
		Time.timeScale = 0;
		Game.Start();
	}

	static LevelManager Manager { get { return LevelManager.ins; } }

	// Plays input lines; the output then ends with what is shown.
	void Play(string lines, string shown = "") {
		// Each line ends with a zero-length frame; EndsWith checks only the tail, so the default
		// "" always passes.
		foreach (var line in lines.Split('\n')) Game.Step(line);
		Assert.EndsWith(shown, seen.ToString());
	}

	/// <summary>
	/// At time scale 1 this is 29 frames and then 2 more, so the canvas must open between 2.9 and
	/// 3.1 seconds.
	/// </summary>
	void OpensAfterThreeSeconds(GameObject canvas) {
		Play("wait 2.9");
		Assert.False(canvas.activeSelf);
		Play("wait 0.2");
		Assert.True(canvas.activeSelf);
	}

	[Fact]
	public void SplashShowsItsAd() { Assert.Contains("ad: splash", seen.ToString()); }

	[Fact]
	public void MainMenu() {
		Assert.Equal(1, Time.timeScale);
		// The tail begins with the menu's ad start, so each button wrote exactly its one line, in
		// order.
		Play("MainMenu Rate\nMainMenu More\nMainMenu Exit\nMainMenu Play",
			"ads initialised\nopen https://example.com/rate\nopen https://example.com/more\nquit\nscene LevelSelection\n");
	}

	[Fact]
	public void SoundSwitchesMusicAndButton() {
		Play("MainMenu SoundTrigger", "MusicManager volume 0\nSoundButton shows off\n");
		Play("MainMenu SoundTrigger", "MusicManager volume 0.7\nSoundButton shows on\n");
	}

	[Fact]
	public void MusicSurvivesScenesUntilHome() {
		var music = GameObject.Find("MusicManager");
		Play("MainMenu Play\nlevel 1");
		Assert.Same(music, GameObject.Find("MusicManager"));
		Play("LevelManager Home");
		// Destroying the first one found and then finding none shows only one music object is left
		// after going home.
		UnityEngine.Object.Destroy(GameObject.Find("MusicManager"));
		Assert.Null(GameObject.Find("MusicManager"));
	}

	[Fact]
	public void LevelStartShowsItsLevel() {
		PlayerPrefs.SetInt("TotalScore", 1234);
		// Level 3 uses Start3, at x 3 turned 90, and the manager must read the 1234 set
		// beforehand.
		Play("level 3", "scene Level\nLevel3 shown\nInstruction: Instruction 3\nPlayer at <3, 0, 10>\nad: interstitial 1\nad: banner 0\n");
		Assert.Equal((90f, 1234), (Manager.PlayerC.rotation.Y, Manager.TotalScore));
	}

	[Fact]
	public void StartDelayTurnsControlsOn() {
		Play("level 2\nwait 1.9");
		Assert.False(Manager.UiCanvas.enabled);
		Play("wait 0.2");
		Assert.True(Manager.UiCanvas.enabled);
	}

	[Fact]
	public void CountdownShowsMinutesThenFails() {
		Play("level 1\nLevelManager OK");
		// 75.4 seconds shows as minutes and whole seconds, 1:15.
		Play("LevelManager LevelTimeSet 75.4", "Timer: 1:15\n");
		Play("LevelManager LevelTimeSet 1.5\nwait 0.5");
		OpensAfterThreeSeconds(Manager.canvasFail);
	}

	[Fact]
	public void ControlsAndTheRun() {
		Play("level 5\nLevelManager OK", "Boy at <-20, 0, 10>\nBoy plays Run\nGirl at <20, 0, 10>\nGirl plays Run\n");
		// While controls are off, a second of waiting and the Boy touching the Girl write nothing
		// after "UiCanvas off".
		Play("LevelManager Set_Controll false\nLevelManager LevelTimeSet 50\nwait 1\nBoy OnTriggerEnter Girl", "UiCanvas off\n");
		// Half a second with controls on takes the timer from 0:50 to 0:49.
		Play("LevelManager Set_Controll true\nwait 0.5\nBoy OnTriggerEnter Boss", "UiCanvas on\nTimer: 0:50\nTimer: 0:49\nBoy plays Cheer\n");
		Assert.Equal(-180, Manager.Boy.transform.rotation.Y);
	}

	[Fact]
	public void CutSceneSwapsScenesThenSucceeds() {
		var total = PlayerPrefs.GetInt("TotalScore");
		// SetP1 Boss puts Boy at x 0 and SetP2 BoyGoal puts Girl at x -20; the scene swap at
		// showTime 1 must not come within 0.9 seconds.
		Play("level 4\nSetPos SetP1 Boss\nSetPos SetP2 BoyGoal\nSetPos ShowScene\nwait 0.9", "Boy at <0, 0, 10>\nGirl at <-20, 0, 10>\n");
		Play("wait 0.2", "Scene1 hidden\nScene2 shown\n");
		Play("wait 5");
		Assert.Equal(total + 1350, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void SuccessSavesTheRewardAtOnce() {
		var total = PlayerPrefs.GetInt("TotalScore") + 1100;
		// The tail shows LevelUp false wrote nothing.
		Play("level 3\nwait 2.1\nLevelManager LevelTimeSet 2\nLevelManager LevelUp false", "Timer: 0:02\n");
		Play("LevelManager LevelUp true", "SuccessScore: " + total + " $\n");
		OpensAfterThreeSeconds(Manager.canvasSuccess);
		Assert.DoesNotContain("Fail", seen.ToString());
		// Success turns the controls off and marks "Level 3" complete.
		Assert.Equal((false, true), (Manager.UiCanvas.enabled, MadLevelProfile.IsCompleted("Level 3")));
	}

	[Fact]
	public void FailShowsTheTotal() {
		var total = PlayerPrefs.GetInt("TotalScore");
		Play("level 0\nLevelManager LevelFail false", "ad: banner 0\n");
		Play("LevelManager LevelFail true", "FailScore: " + total + " $\n");
		OpensAfterThreeSeconds(Manager.canvasFail);
	}

	[Fact]
	public void PauseFreezesTimeUntilResume() {
		// The tail shows five paused seconds did not open the success canvas; after Resume it
		// still takes the full three seconds.
		Play("level 2\nLevelManager OK\nLevelManager LevelUp true\nLevelManager Pause\nwait 5", "ad: banner hidden\nUiCanvas off\nPauseCanvas shown\n");
		Play("LevelManager Resume", "UiCanvas on\nPauseCanvas hidden\n");
		OpensAfterThreeSeconds(Manager.canvasSuccess);
	}

	[Fact]
	public void AfterALevel() {
		Play("level 4\nLevelManager Pause");
		var old = Manager;
		Play("LevelManager Restart");
		Assert.NotSame(old, Manager);
		// Restart replaces the manager, keeps level 4 and undoes the pause's time scale.
		Assert.Equal((4, 1f), (Manager.LevelIndex, Time.timeScale));
		Play("LevelManager Rate\nLevelManager Next", "open https://example.com/rate\nad: banner hidden\nad: interstitial 2\nscene LevelSelection\n");
		Play("level 1\nLevelManager Home", "scene MainMenu\nad: splash\nads initialised\n");
	}
}
