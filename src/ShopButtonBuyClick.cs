/*
 * Handles the shop's buy buttons. After the tap punch, ButtonTapEnable chooses the item by this
 * object's name and writes a matching Debug.Log line; a name not in the list does nothing. Taps
 * are re-enabled at the end whichever branch ran.
 */
using System;
using UnityEngine;

public class ShopButtonBuyClick : MonoBehaviour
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
				if (gameObject.name.Equals ("Buy_MoreBlood")) {
						Debug.Log ("More Blood Purchase.");
				} else if (gameObject.name.Equals ("Buy_RemoveBlood")) {
						Debug.Log ("Remove Blood.");
				} else if (gameObject.name.Equals ("Buy_UnlockAllLevel")) {
						Debug.Log ("Unlock All Levels.");
				} else if (gameObject.name.Equals ("Buy_RemoveAds")) {
						Debug.Log ("Remove Ads.");
				} else if (gameObject.name.Equals ("Buy_InAppCombo")) {
						Debug.Log ("InApp Combo");
				} else {
				}
		// Unlike the panel-opening buttons, there is no follow-up animation here, so taps are
		// restored immediately.
		GameController.isButtonTaped = true;
		}
}
