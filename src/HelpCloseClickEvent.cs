/*
 * Closes the help panel. After the tap punch, the parent slides out to x 7.2 over 0.3 s.
 * ResetPosition then restores taps, clears GameController.isHelp, and hides and pops the top
 * GameController entry.
 */
using UnityEngine;

public class HelpCloseClickEvent : MonoBehaviour
{
	public AudioSource tap_audio;
		void OnMouseDown ()
		{
				if (GameController.isButtonTaped == true) {
						GameController.isButtonTaped = false;
						if (GameController.isSound == true) {
								tap_audio.Play ();
						}
						iTween.PunchScale (this.gameObject, iTween.Hash ("amount", GameController.buttonPunchScale, "time", 0.8f, "delay", 0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", gameObject));
				}
		}
		
		
		private void ButtonTapEnable ()
		{
				iTween.MoveTo (transform.parent.gameObject, iTween.Hash("x", 7.2f, "easeType", iTween.EaseType.easeInCirc, "time", 0.3f, "delay", 0f, "onComplete", "ResetPosition", "onCompleteTarget", gameObject));
				
		}
		
		
		private void ResetPosition ()
		{
				GameController.isButtonTaped = true;
				GameController.isHelp = false;
				// Moves the parent back to its resting local position once it is off screen, so
				// the next opening slide ends there.
				transform.parent.transform.localPosition = new Vector3 (0f, 0f, -2f);
				// The object returned by Peek is deactivated before Pop is called.
				GameController.instance.Peek().SetActive(false);
				GameController.instance.Pop();
		}
}
