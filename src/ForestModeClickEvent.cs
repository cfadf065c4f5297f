/*
 * Opens the forest gameplay from level selection when tapped. After the punch-scale animation, an
 * unlocked mode is pushed onto GameController's stack, made active, and every child of the
 * grandparent is hidden. A locked mode instead shows the unlock panel with a background fade and a
 * slide-in. isButtonTaped stays false until one of these paths finishes.
 */
using UnityEngine;

public class ForestModeClickEvent : MonoBehaviour {
	private int levelLockStatus, currentModeStatus;
	public GameObject forestGameplay;
	public GameObject unlockLevelInApp;
	public AudioSource tap_audio;

    private void OnMouseDown() {
		if (GameController.isButtonTaped)
		{
            GameController.isButtonTaped=false;
			if (GameController.isSound) {
				tap_audio.Play ();
			}
			iTween.PunchScale(gameObject, iTween.Hash("amount",GameController.buttonPunchScale, "time",0.8f,"delay",0f, "onComplete","ButtonTapEnable", "onCompleteTarget", gameObject));

		}
	}

	private void ButtonTapEnable(){
		// Either pref opens the mode: UnlockLevelStatus for all levels, or _JungleModeStatus for
		// this mode alone. Both count as locked (0) when unset.
		levelLockStatus = PlayerPrefs.GetInt ("UnlockLevelStatus", 0);
		if (levelLockStatus == 1) {
			GameController.instance.PushObject (forestGameplay);
			transform.parent.GetComponent<LevelSelection>().ModeClicked(3);
			PlayerPrefs.SetString("PlayMode","Fairyland Forest");
			forestGameplay.SetActive (true);
			// This loop also deactivates this button's own parent, so it runs after forestGameplay
			// has been pushed and activated.
			foreach (Transform child in transform.parent.parent) {
				child.gameObject.SetActive (false);
			}
			GameController.isButtonTaped=true;
		} else {
			currentModeStatus = PlayerPrefs.GetInt("_JungleModeStatus", 0);
            if (currentModeStatus == 0)
            {
                unlockLevelInApp.SetActive(true);
				unlockLevelInApp.GetComponent<UnlockAllLevels>().SetScoreAndMode ("21250");
				GameController.isUnlockInapp = true;
				GameController.instance.PushObject (unlockLevelInApp);
				// Taps are re-enabled only in TrueTap, after the 0.3 s fade that OnFadeIn applies
				// to bg_trans as its alpha rises from 0 to 1. The container slides in from x -7.2
				// over 0.5 s.
				iTween.ValueTo (gameObject, iTween.Hash("time",0.3f, "from",new Color(0f,0f,0f,0f), "to",new Color(0f,0f,0f,1f), "onupdate","OnFadeIn", "onComplete","TrueTap", "onCompleteTarget", gameObject));
				iTween.MoveFrom (unlockLevelInApp.transform.Find("unlock_container").gameObject,iTween.Hash("x", -7.2f, "easeType",iTween.EaseType.easeOutCirc, "time", 0.5f));
			}
			else
			{
				GameController.instance.PushObject (forestGameplay);
				transform.parent.GetComponent<LevelSelection>().ModeClicked(3);
				PlayerPrefs.SetString("PlayMode","Fairyland Forest");
				forestGameplay.SetActive (true);
				foreach (Transform child in transform.parent.parent) {
					child.gameObject.SetActive (false);
				}
				GameController.isButtonTaped=true;
			}
		}
	}

	private void TrueTap(){
		GameController.isButtonTaped=true;
	}

	private void OnFadeIn(Color progress) {
		unlockLevelInApp.transform.Find("bg_trans").gameObject.GetComponent<tk2dSprite>().color = progress;
	}
}
