/*
 * Swaps the menu between its main view and the credits view. ShowCredits hides the background
 * sprite and the play and credits buttons, then shows the credits box, text and back button.
 * Return reverses each change, and both play a click sound at the origin.
 */
using UnityEngine;

public class CreditsButton : MonoBehaviour {

	public GameObject playButton;
	public GameObject creditsButton;
	public GameObject backButton;
	public GameObject creditsText;
	public GameObject creditsBox;
	public GameObject background;
	public AudioClip clip;

	public void ShowCredits () {
		AudioSource.PlayClipAtPoint(clip, new Vector3(0, 0, 0));
		background.GetComponent<SpriteRenderer> ().enabled = false;
		playButton.SetActive (false);
		creditsButton.SetActive (false);
		creditsBox.SetActive (true);
		creditsText.SetActive (true);
		backButton.SetActive (true);
	}

	public void Return(){
		AudioSource.PlayClipAtPoint(clip, new Vector3(0, 0, 0));
		creditsText.SetActive (false);
		creditsBox.SetActive (false);
		background.GetComponent<SpriteRenderer> ().enabled = true;
		playButton.SetActive (true);
		creditsButton.SetActive (true);
		backButton.SetActive (false);
	}
}
