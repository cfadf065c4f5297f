/*
 * Opens the help panel: a tap plays the click sound and a 0.8 s punch, then ButtonTapEnable
 * activates Help and slides it in from x -7.2. The shared GameController.isButtonTaped flag stays
 * false from the tap until TrueTap runs at the end of the slide, so no other guarded button reacts
 * in between.
 */
using UnityEngine;

public class HelpClickEvent : MonoBehaviour
{
	public GameObject Help;
	public AudioSource tap_audio;
		void OnMouseDown ()
		{
				if (GameController.isButtonTaped == true) {
						// The flag is cleared before the punch starts, so a second tap during the
						// animation fails the check above.
						GameController.isButtonTaped = false;
						if (GameController.isSound == true) {
								tap_audio.Play ();
						} 
						iTween.PunchScale (this.gameObject, iTween.Hash ("amount", GameController.buttonPunchScale, "time", 0.8f, "delay", 0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", gameObject));
				}
		}
		private void ButtonTapEnable ()
		{		
				GameController.instance.PushObject(Help);
				if (Help != null) {
						Help.SetActive (true);
						GameController.isHelp = true;
						iTween.MoveFrom (Help, iTween.Hash("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "time", 0.4f, "delay", 0f, "onComplete", "TrueTap", "onCompleteTarget", gameObject));
				} else {
						// With no Help object there is no slide to call TrueTap, so taps are
						// re-enabled here.
						GameController.isButtonTaped = true;
				}

		}
		
		void TrueTap ()
		{
				GameController.isButtonTaped = true;
		}
}
