/*
 * Handles the quit dialog's buttons. After the tap punch, the dialog (this object's parent)
 * shrinks to zero over 0.2 s while the trans_quit sprite fades from opaque black to clear. When
 * the shrink ends, SetObject pops GameController, restores the scale, hides the grandparent and
 * re-enables taps. Only a button named "yes" also calls Application.Quit.
 */
using System;
using UnityEngine;

public class QuitClickEvent : MonoBehaviour
{
	public AudioSource tap_audio;
		void OnMouseDown ()
		{
				if (GameController.isButtonTaped == true) {
						// Clearing isButtonTaped here makes every guarded button ignore taps until
						// SetObject sets it back.
						GameController.isButtonTaped = false;
						if (GameController.isSound == true) {
								tap_audio.Play ();
						}
						iTween.PunchScale (this.gameObject, iTween.Hash ("amount", GameController.buttonPunchScale, "time", 0.8f, "delay", 0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", gameObject));
		}
		}
		
		
		
		private void ButtonTapEnable ()
		{
				if (gameObject.name.Equals ("yes")) {
						// ValueTo passes OnFadeOutQuit a colour whose alpha falls from 1 to 0,
						// over the same 0.2 s as the shrink.
						iTween.ValueTo (gameObject, iTween.Hash ("delay", 0f, "time", 0.2f, "easeType", iTween.EaseType.easeOutCirc, "from", new Color (0f, 0f, 0f, 1f), "to", new Color (0f, 0f, 0f, 0f), "onupdate", "OnFadeOutQuit"));
						iTween.ScaleTo (transform.parent.gameObject, iTween.Hash ("x", 0, "y", 0, "delay", 0f, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f, "onComplete", "SetObject", "onCompleteTarget", gameObject)); 
				} else {
						iTween.ValueTo (gameObject, iTween.Hash ("delay", 0f, "time", 0.2f, "easeType", iTween.EaseType.easeOutCirc, "from", new Color (0f, 0f, 0f, 1f), "to", new Color (0f, 0f, 0f, 0f), "onupdate", "OnFadeOutQuit"));
						iTween.ScaleTo (transform.parent.gameObject, iTween.Hash ("x", 0, "y", 0, "delay", 0f, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f, "onComplete", "SetObject", "onCompleteTarget", gameObject)); 
				}

				
		}


		
		void SetObject ()
		{
				GameController.instance.Pop ();
				// The scale is reset to one before the dialog is hidden, so it appears at full
				// size when shown again.
				transform.parent.localScale = Vector3.one;
				if (gameObject.name.Equals ("yes")) {
						GameController.isButtonTaped = true;
						// Taps are re-enabled and the dialog hidden before Application.Quit is
						// called.
						transform.parent.parent.gameObject.SetActive(false);
						Application.Quit ();		
				} else {
						transform.parent.parent.gameObject.SetActive(false);
						GameController.isButtonTaped = true;
				}
		}
		
		
		private void OnFadeOutQuit (Color progress)
		{
				transform.parent.parent.Find ("trans_quit").gameObject.GetComponent<tk2dSprite> ().color = progress;
		}
}
