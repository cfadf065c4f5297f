/*
 * Starts the unlock-all-levels purchase. After the tap punch, PurchaseUnlockAllLevels is called on
 * the UnlockAllLevels component of this object's grandparent, and taps are re-enabled as soon as
 * that call returns.
 */
using UnityEngine;

public class UnlockAllModesClick : MonoBehaviour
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
				transform.parent.parent.transform.GetComponent<UnlockAllLevels>().PurchaseUnlockAllLevels();
				GameController.isButtonTaped = true;
		}
}
