/*
 * Marks the level selection screen as open while it is enabled. Shortly after enabling, it hides
 * the lock overlays of every mode whose unlock status is stored as 1 in PlayerPrefs.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

		void OnEnable(){
		MainscreenAspect.isAnythingOpen = true;
		// Runs on a short delay after enabling rather than inside OnEnable itself.
		Invoke ("UnlockAllLevels", 0.01f);
		}
		void OnDisable(){
		MainscreenAspect.isAnythingOpen = false;
		}

		void UnlockAllLevels(){
		// Scaling a mode's first child to zero hides it but leaves it active.
		if (PlayerPrefs.GetInt("_SharkModeStatus") == 1){
			gameObject.transform.Find("SharkMode").transform.GetChild(0).transform.localScale=Vector3.zero;
				}
		if (PlayerPrefs.GetInt("_JungleModeStatus") == 1){
			gameObject.transform.Find("ForestMode").transform.GetChild(0).transform.localScale=Vector3.zero;
				}
		if (PlayerPrefs.GetInt("_SnowModeStatus") == 1){
			gameObject.transform.Find("SnowMode").transform.GetChild(0).transform.localScale=Vector3.zero;
				}

		// The global unlock flag hides every descendant tagged Lock; GetComponentsInChildren also
		// returns this object's own transform.
		if (PlayerPrefs.GetInt("UnlockLevelStatus") == 1){
			foreach (Transform lockTag in gameObject.GetComponentsInChildren<Transform>()){
				if(lockTag.CompareTag("Lock")){
					 lockTag.transform.localScale=Vector3.zero;
				}
			}
		}
	}

	public void ModeClicked(int id){
	}
}
