/*
 * Opens the superstar mode screen. After the tap punch, superstarMode is pushed to GameController
 * and activated. The mode is recorded as 1 in GameController.current_Mode and as "Superstar" in
 * PlayerPrefs, and ModeSelected(0) is called on MainscreenAspect. Its Bg_Transparent sprite then
 * fades in over 0.4 s while five children slide in from alternating sides, each starting 0.2 s
 * after the last.
 */
using UnityEngine;

public class SuperstarModeClick : MonoBehaviour
{
		public GameObject superstarMode;
		public AudioSource tap_audio;
		void OnMouseDown ()
		{
				if (GameController.isButtonTaped == true) {
						GameController.isButtonTaped = false;
						if (GameController.isSound == true) {
								tap_audio.Play ();
						}
						iTween.PunchScale (gameObject, iTween.Hash ("amount", GameController.buttonPunchScale, "time", 0.8f, "delay", 0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", gameObject));
				}
		}
		
		
		private void ButtonTapEnable ()
		{
				GameController.instance.PushObject (superstarMode);
				if (superstarMode != null) {
						superstarMode.SetActive (true);
						// The mode is stored both for the running session and in PlayerPrefs under
						// "CurrentMode".
						GameController.current_Mode = 1;
						PlayerPrefs.SetString ("CurrentMode", "Superstar");
			transform.parent.parent.GetComponent<MainscreenAspect>().ModeSelected(0);
						iTween.ValueTo (gameObject, iTween.Hash ("time", 0.4f, "delay", 0f, "from", new Color (0f, 0f, 0f, 0f), "to", new Color (0f, 0f, 0f, 1f), "onupdate", "OnFadeIn"));
				iTween.MoveFrom (superstarMode.transform.Find ("LionMode").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0f, "time", 0.4f));
				iTween.MoveFrom (superstarMode.transform.Find ("SharkMode").gameObject,iTween.Hash ("x", 7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.2f, "time", 0.4f));
				iTween.MoveFrom (superstarMode.transform.Find ("ForestMode").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.4f, "time", 0.4f));
				iTween.MoveFrom (superstarMode.transform.Find ("SnowMode").gameObject,iTween.Hash ("x", 7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.6f, "time", 0.4f));
				// The back button starts at 0.8 s and ends at 1.2 s, the last of the five, so its
				// TrueTap re-enables taps only after every slide has finished.
				iTween.MoveFrom (superstarMode.transform.Find ("Back_SuperstarMode").gameObject,iTween.Hash ("x", -7.2f,"easeType", iTween.EaseType.easeOutCirc, "delay", 0.8f, "time", 0.4f, "onComplete", "TrueTap", "onCompleteTarget", gameObject));
				}
		}
		
		
		
		void TrueTap ()
		{
				GameController.isButtonTaped = true;
		}
		
		private void OnFadeIn (Color progress)
		{
				superstarMode.transform.Find ("Bg_Transparent").gameObject.GetComponent<tk2dSprite> ().color = progress;
		}
}
