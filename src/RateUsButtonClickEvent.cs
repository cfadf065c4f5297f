/*
 * Handles the rate-us dialog's buttons. After the tap punch, the tra_rate sprite fades out over
 * 0.4 s. SetInactive, scheduled for the same 0.4 s, then collapses and hides the dialog, pops
 * GameController and re-enables taps.
 */
using System;
using UnityEngine;

public class RateUsButtonClickEvent : MonoBehaviour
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
				iTween.ValueTo (gameObject, iTween.Hash ("delay", 0.0f, "time", 0.4f, "easeType", iTween.EaseType.easeInCirc, "from", new Color (0f, 0f, 0f, 1f), "to", new Color (0f, 0f, 0f, 0f), "onupdate", "OnFadeOutRateus"));
				// Invoke is used because the fade has no onComplete, and its delay matches the
				// fade's 0.4 s time.
				Invoke ("SetInactive", 0.4f);
				
				

		}
		
		
		
		void SetInactive ()
		{
				// The container is collapsed to (0, 0, 1) so it starts from zero when the dialog
				// is next opened.
				transform.parent.transform.localScale = new Vector3 (0, 0, 1);
				transform.parent.parent.gameObject.SetActive(false);
				GameController.instance.Pop ();
				// btn_NotNow only closes the dialog. Any other button name also calls
				// OpenRateUsPage(1) on the MainScreen object under the great-grandparent.
				if (gameObject.name.Equals ("btn_NotNow")) {
				} else {
						transform.parent.parent.parent.Find ("MainScreen").GetComponent<MainscreenAspect> ().OpenRateUsPage (1);
				}
				GameController.isButtonTaped = true;
				
		}
		
		
		private void OnFadeOutRateus (Color progress)
		{
				transform.parent.parent.Find ("tra_rate").gameObject.GetComponent<tk2dSprite> ().color = progress;
		}
}
