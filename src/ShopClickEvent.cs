/*
 * Opens the shop. After the tap punch, Shop is activated and pushed to GameController, its
 * Shop_Transparent sprite fades in over 0.7 s, and five children slide in from alternating sides.
 * TrueTap is tied to the fade rather than to a slide, and it re-enables taps when the fade ends.
 */
using UnityEngine;

public class ShopClickEvent : MonoBehaviour
{
		public GameObject Shop;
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
				if (Shop != null) {
						Shop.SetActive (true);
						GameController.instance.PushObject(Shop);
						// The 0.7 s fade matches the latest slide end: InAppCombo (0.4 + 0.3) and
						// Btn_Back (0.5 + 0.2) both finish at 0.7 s, so all motion is done when
						// TrueTap runs.
						iTween.ValueTo (gameObject, iTween.Hash ("time", 0.7f, "delay", 0f, "from", new Color (0f, 0f, 0f, 0f), "to", new Color (0f, 0f, 0f, 1f), "onupdate", "OnFadeIn", "onComplete", "TrueTap", "onCompleteTarget", gameObject));
						iTween.MoveFrom (Shop.transform.Find ("MoreBlood").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "time", 0.4f, "delay", 0f));
						// MoveFrom starts an item at the given x and moves it to its current
						// position. Positive 7.2 brings it in from the right and -7.2 from the
						// left.
						iTween.MoveFrom (Shop.transform.Find ("RemoveBlood").gameObject,iTween.Hash ("x", 7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.1f, "time", 0.4f));
						iTween.MoveFrom (Shop.transform.Find ("UnlockAllLevel").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.2f, "time", 0.4f));
						iTween.MoveFrom (Shop.transform.Find ("InAppCombo").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.4f, "time", 0.3f));
						iTween.MoveFrom (Shop.transform.Find ("Btn_Back").gameObject,iTween.Hash ("x", 7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.5f, "time", 0.2f));
				}
		}
		
		
		
		private void TrueTap ()
		{
				GameController.isButtonTaped = true;
		}
		
		private void OnFadeIn (Color progress)
		{
				Shop.transform.Find ("Shop_Transparent").gameObject.GetComponent<tk2dSprite> ().color = progress;
		}
}
