/*
 * Starts the snow level from level selection, or shows an unlock panel while the level is locked.
 * After the usual tap lock, sound and punch, ButtonTapEnable checks the global UnlockLevelStatus
 * and then the mode's own _SnowModeStatus. If either is 1, it opens the game screen, hides every
 * child of the button's grandparent and re-enables taps. Otherwise it shows the unlock panel,
 * fades its backdrop in and slides its container from the left. On that path taps stay blocked
 * until TrueTap.
 */
using UnityEngine;

public class SnowModeClickEvent : MonoBehaviour {
	private int levelLockStatus;
	private int currentModeStatus;
	public GameObject SnowGamePlay;
	public GameObject unlockLevelInApp;
	public AudioSource tap_audio;
	
	void OnMouseDown(){
		if (GameController.isButtonTaped) {
			GameController.isButtonTaped = false;
			if (GameController.isSound) {
				tap_audio.Play ();
			}
			iTween.PunchScale (gameObject, 
			                   iTween.Hash("amount", GameController.buttonPunchScale, 
			            "time", 0.8f, "delay",
			            0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", gameObject));
		}
	}
	
	void ButtonTapEnable(){
		// The default of 0 treats a missing key as locked.
		levelLockStatus = PlayerPrefs.GetInt ("UnlockLevelStatus",0);
		if (levelLockStatus == 1) {
			GameController.instance.PushObject(SnowGamePlay);
			// 4 identifies this mode to LevelSelection.ModeClicked.
			transform.parent.GetComponent<LevelSelection>().ModeClicked(4);
			// The share buttons insert this PlayMode string into the score message.
			PlayerPrefs.SetString("PlayMode","Season Of White");
			SnowGamePlay.SetActive (true);
			// Deactivates every child of the grandparent, including this button's own parent
			// screen.
			foreach (Transform child in transform.parent.parent.transform) {
				child.gameObject.SetActive (false);
			}
			
			GameController.isButtonTaped = true;
			
		} else {
			currentModeStatus = PlayerPrefs.GetInt ("_SnowModeStatus",0);
			if (currentModeStatus == 0) {
				unlockLevelInApp.SetActive (true);
				unlockLevelInApp.GetComponent<UnlockAllLevels> ().SetScoreAndMode ("3750");
				GameController.isUnlockInapp=true;
				
				
				GameController.instance.PushObject(unlockLevelInApp);
				// The 0.3 s fade passes each color to OnFadeIn and then calls TrueTap, the only
				// place taps are re-enabled on this path.
				iTween.ValueTo (gameObject, iTween.Hash ("time", 0.3f, "from",
				                                         new Color (0, 0, 0, 0), "to", new Color (0, 0, 0, 1), "onupdate", "OnFadeIn", "onComplete", "TrueTap", "onCompleteTarget", gameObject));
				iTween.MoveFrom (unlockLevelInApp.transform.Find ("unlock_container").gameObject, iTween.Hash ("x", -7.2f, "easeType", iTween.EaseType.easeOutCirc, "time", 0.5f));
				
			} else {
				GameController.instance.PushObject(SnowGamePlay);
				transform.parent.GetComponent<LevelSelection>().ModeClicked(4);
				PlayerPrefs.SetString("PlayMode","Season Of White");
				SnowGamePlay.SetActive (true);
				foreach (Transform child in transform.parent.parent.transform) {
					child.gameObject.SetActive (false);
				}
				
				GameController.isButtonTaped = true;
			}
		}
	}
	void TrueTap(){
		GameController.isButtonTaped = true;
	}
	private void OnFadeIn(Color progress){
		unlockLevelInApp.transform.Find ("bg_trans").gameObject.GetComponent<tk2dSprite> ().color = progress;
	}
}
