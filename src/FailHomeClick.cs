/*
 * Handles a tap on the fail screen's home button. The shared GameController.isButtonTaped flag
 * blocks other taps while a punch-scale animation plays, and when the animation finishes the
 * screen stack is unwound back to the main menu.
 */
using UnityEngine;

public class FailHomeClick : MonoBehaviour {
	public GameObject mainmenu;
	public AudioSource tap_audio;

    private void OnMouseDown() {
		if (GameController.isButtonTaped)
		{
            GameController.isButtonTaped=false;
			if (GameController.isSound) {
				tap_audio.Play ();
			}
			iTween.PunchScale(gameObject, iTween.Hash("amount",GameController.buttonPunchScale, "time",0.8f,"delay",0f, "onComplete","ButtonTapEnable", "onCompleteTarget", gameObject));

		}
	}

	private void ButtonTapEnable() {
		// Pops three entries and deactivates whatever is on top after the first pop, so the stack
		// must hold at least three objects. The tap flag is restored before this button's parent
		// screen is hidden.
		GameController.instance.Pop ();
		GameController.instance.Peek ().SetActive (false);
		GameController.instance.Pop ();
		GameController.instance.Pop ();
		mainmenu.SetActive (true);
		GameController.isButtonTaped=true;
		transform.parent.gameObject.SetActive (false);
	}
}
