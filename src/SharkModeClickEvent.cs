/*
 * Handles a tap on the shark mode button. The shared isButtonTaped flag lets one tap through,
 * plays a sound and a punch scale, and on completion either opens the shark game or shows the
 * unlock panel. The flag is set true again after opening, or when the panel's fade finishes.
 */
using UnityEngine;

public class SharkModeClickEvent :MonoBehaviour
{
	public GameObject sharkGamePlay;
	public GameObject unlockLevelInApp;
	public AudioSource tap_audio;
	int levelLockStatus;
	int currentModeStatus;
	
	
	void OnMouseDown()
	{
		
		if (GameController .isButtonTaped) {
			
			GameController .isButtonTaped=false ;
			
			if (GameController.isSound == true) {
				
				tap_audio.Play ();
				
			}
			
			iTween.PunchScale (gameObject, iTween.Hash
				("amount", GameController.buttonPunchScale,
				 "time", 0.8f,
				 "delay", 0.0f,
				 "onComplete", "ButtonTapEnable",
				 "onCompleteTarget", gameObject
				 ));
		}
		
	}
	
	private void ButtonTapEnable ()
	{
		
		// If all levels are unlocked (status 1), shark mode opens whatever _SharkModeStatus holds.
		// A missing key reads as 0.
		levelLockStatus = PlayerPrefs .GetInt ("UnlockLevelStatus",0);
		
		if(levelLockStatus == 1)
		{
			
			GameController .instance .PushObject (sharkGamePlay);
			
			transform.parent.GetComponent<LevelSelection> ().ModeClicked (2);
			PlayerPrefs.SetString ("PlayMode","Under Water Killer");
			sharkGamePlay .SetActive (true);
			
			// Deactivates every child of the grandparent, the button's own parent included, which
			// hides the level selection.
			foreach(Transform child in transform .parent .parent .transform)
			{
				
				child.gameObject .SetActive (false);
				
			}
			
			GameController .isButtonTaped = true;
			
		}
		else
		{
			
			// A _SharkModeStatus of 0 means shark mode is still locked, so the unlock panel opens
			// instead of the game.
			currentModeStatus = PlayerPrefs .GetInt ("_SharkModeStatus",0);
			
			if(currentModeStatus == 0)
			{
				
				unlockLevelInApp.SetActive (true);
				
				unlockLevelInApp.GetComponent<UnlockAllLevels>().SetScoreAndMode ("1750");
				GameController .isUnlockInapp =true ;
				GameController .instance .PushObject (unlockLevelInApp);
				
				// Fades bg_trans from clear to opaque black over 0.3 s through OnFadeIn. The tap
				// gate reopens only when TrueTap runs at the end.
				iTween.ValueTo (gameObject, iTween.Hash
				                ("time", 0.3f, "from", new UnityEngine.Color (0, 0, 0, 0), "to", new UnityEngine.Color (0, 0, 0, 1), "onupdate", "OnFadeIn",
				                 "onComplete", "TrueTap",
				                 "onCompleteTarget", gameObject
				                 ));
				
				// Slides the container in from x = -7.2 to where it sits, over 0.5 s.
				iTween.MoveFrom (unlockLevelInApp.transform.Find ("unlock_container").gameObject, 
				                 iTween.Hash ("x", -7.2f,
				            "easeType", iTween.EaseType.easeOutCirc,
				            "time", 0.5f));
				
			}
			else
			{
				
				GameController .instance .PushObject (sharkGamePlay);
				transform.parent.GetComponent<LevelSelection> ().ModeClicked (2);
				PlayerPrefs.SetString ("PlayMode","Under Water Killer");
				sharkGamePlay .SetActive (true);
				
				foreach(Transform child in transform .parent .parent .transform)
				{
					
					child.gameObject .SetActive (false);
					
				}
				GameController .isButtonTaped = true;
				
			}
			
			
		}
		
	}
	
	private void TrueTap()
	{
		GameController .isButtonTaped =true ;
	}
	
	void OnFadeIn (UnityEngine.Color progress)
	{
		unlockLevelInApp .transform .Find ("bg_trans").gameObject .GetComponent<tk2dSprite> ().color = progress;
	}
}
