/*
 * Opens the settings panel. After the tap punch, Settings is pushed to GameController and
 * activated, its bg_Transparent sprite fades in over 0.4 s, and four buttons slide in from the
 * left with staggered delays. Taps stay blocked until Btn_Back, the last to finish, calls TrueTap.
 */
using UnityEngine;

public class SettingClickEvent : MonoBehaviour
{
		public GameObject Settings;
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
				GameController.instance.PushObject(Settings);
				if (Settings != null) {
						Settings.SetActive (true);

						// ValueTo passes OnFadeIn a colour whose alpha rises from 0 to 1.
						iTween.ValueTo (gameObject, iTween.Hash ("time", 0.4f, "delay", 0f, "from", new Color (0f, 0f, 0f, 0f), "to", new Color (0f, 0f, 0f, 1f), "onupdate", "OnFadeIn"));
						// The delays are 0, 0.1 and 0.2 s for Restore, Sound and Help, so with 0.4
						// s each these slides end by 0.6 s.
						iTween.MoveFrom (Settings.transform.Find ("Btn_Help").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.2f, "time", 0.4f));
						iTween.MoveFrom (Settings.transform.Find ("Btn_Sound").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.1f, "time", 0.4f));
						iTween.MoveFrom (Settings.transform.Find ("Btn_Restore").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0f, "time", 0.4f));
						// Btn_Back starts farther left (-8.2) and ends at 0.3 + 0.4 = 0.7 s, the
						// latest of the four, so its onComplete fires only after every slide is
						// done.
						iTween.MoveFrom (Settings.transform.Find ("Btn_Back").gameObject,iTween.Hash ("x", -8.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.3f, "time", 0.4f, "onComplete", "TrueTap", "onCompleteTarget", gameObject));
		}
		}
		
		
		void TrueTap ()
		{
				GameController.isButtonTaped = true;
		}
		
		private void OnFadeIn (Color progress)
		{
				Settings.transform.Find ("bg_Transparent").gameObject.GetComponent<tk2dSprite> ().color = progress;
		}
}
