/*
 * Toggles game sound from the settings screen. The state is kept in the PlayerPrefs key
 * "_SoundStatus" and in GameController.soundStatus, where 0 is on and 1 is off. Turning it off
 * deactivates AudioManager, and the SettingsScreen on the parent is told the new value to update
 * its button.
 */
using UnityEngine;

public class SoundClick : MonoBehaviour
{
		public GameObject AudioManager;
		public AudioSource tap_audio;
		private int sound_status;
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
				// A missing key reads as 0 (on), so the first tap turns sound off. Stored 0 leads
				// to SoundOff, which stores 1; the next tap reads 1 and SoundOn stores 0.
				sound_status = PlayerPrefs.GetInt ("_SoundStatus", 0);
				if (sound_status == 0) {
						SoundOff ();
				} else {
						SoundOn ();
				}
				GameController.isButtonTaped = true;
		}
		private void SoundOff ()
		{
				PlayerPrefs.SetInt ("_SoundStatus", 1);
				AudioManager.SetActive (false);
				GameController.soundStatus = 1;
                transform.parent.GetComponent<SettingsScreen>().SetSoundStatus_Button(1);
		}
		private void SoundOn ()
		{
				PlayerPrefs.SetInt ("_SoundStatus", 0);
				AudioManager.SetActive (true);
				GameController.soundStatus = 0;
				transform.parent.GetComponent<SettingsScreen>().SetSoundStatus_Button(0);
		}
}
