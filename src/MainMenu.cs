/*
 * Handles the main menu: it starts the ad service, resets the time scale, and offers buttons for
 * level selection, the rate and more links, quitting and toggling sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	[Header("Rate Link and More Link")]
	public string RateLink;
	public string MoreLink;
	public AudioClip SoundClick;
	public AudioSource audioC;
	public GameObject SettinPanel;
	public Sprite onC;
	public Sprite offC;
	public Button SoundButton;
	public bool SoundOn_Off;


	// Use this for initialization
	void Start () {

		ConsoliAds.Instance.initialize (true);
		Time.timeScale = 1;

	}

	// Update is called once per frame
	void Update () {
		
	}

	public void Play() {
		
		SceneManager.LoadScene ("LevelSelection");
	}

	public void Rate() {
		Application.OpenURL(RateLink);
	}

	public void More() {
		Application.OpenURL(MoreLink);
	}

	public void Exit() {
		Application.Quit ();
	}

	public void SoundTrigger() {
		// Each press flips the flag: on sets volume 0.7 and the on sprite, off mutes the source
		// and shows the off sprite.
		SoundOn_Off = !SoundOn_Off;
		if (SoundOn_Off) {
			audioC.volume = 0.7f;
			SoundButton.image.sprite = onC;
		}

		if (SoundOn_Off == false) {
			audioC.volume = 0;
			SoundButton.image.sprite = offC;
		}
	}
}
