/*
 * Shows the level-failed screen. On enable it pushes itself onto GameController's stack, turns on
 * the scream sound object, picks the finger and background sprites from the _BloodStatus pref, and
 * shows the saved CurrentScore. OnDisable moves InjuredFinger back to its off-screen start and
 * clears isLevelFailed.
 */
using UnityEngine;
using System.Collections;

public class LevelFailBloodController : MonoBehaviour {
	private tk2dSprite thisSprite;
	private tk2dTextMesh ScoreMesh;
	public GameObject ScreenBlood, InjuredFinger, finger_scream_sound;
	
	void OnEnable() {
		GameController.instance.PushObject (gameObject);
		finger_scream_sound.SetActive (true);
		MainscreenAspect.isAnythingOpen = true;
		SetBloods(PlayerPrefs.GetInt("_BloodStatus"));
		// The score label, LevelfailedScore, is looked up and filled 0.01 s after activation
		// instead of in OnEnable.
		Invoke("SetLevelFailScore", 0.01f);
	}
	
	void SetLevelFailScore(){
		ScoreMesh = transform.Find ("LevelfailedScore").GetComponent<tk2dTextMesh> ();
		ScoreMesh.text = PlayerPrefs.GetInt ("CurrentScore").ToString();
		ScoreMesh.Commit ();
	}

	void OnDisable(){
		InjuredFinger.transform.localPosition = new Vector3(-2.6f, -7f, -0.2f);
		GameController.isLevelFailed = false;
		if (finger_scream_sound != null) {
			finger_scream_sound.SetActive (false);
		}
		MainscreenAspect.isAnythingOpen = false;
	}

	private IEnumerator CallInterestialAds(){
		// The fail counter persists in PlayerPrefs across sessions. After one second, the check
		// matches every fourth failure (4, 8, 12 and so on) while _RemoveAdStatus is 0.
		int LevelFailedCount = PlayerPrefs.GetInt("TotalLevelFailCount") + 1;
		PlayerPrefs.SetInt("TotalLevelFailCount", LevelFailedCount);
		yield return new WaitForSeconds(1f);
		if(PlayerPrefs.GetInt ("_RemoveAdStatus") == 0 && LevelFailedCount % 4 == 0){
		}
	}
	
	/// <summary>
	/// id 0 uses the normal blood sprites and id 1 the heavier ones. id 2 hides the background by
	/// scaling it to zero and uses the missed-chance finger. Any other value leaves the sprites
	/// unchanged. thisSprite is reused as scratch for each lookup.
	/// </summary>
	private void SetBloods(int id){
		if (id == 0) {
			ScreenBlood.transform.localScale = new Vector3 (1.0f, 1.3f, 1.0f);
			thisSprite = InjuredFinger.GetComponent<tk2dSprite> ();
			thisSprite.spriteId = thisSprite.GetSpriteIdByName ("injured-finger");
			thisSprite = ScreenBlood.GetComponent<tk2dSprite> ();
			thisSprite.spriteId = thisSprite.GetSpriteIdByName ("game-over-bg");
		} else if (id == 1) {
			ScreenBlood.transform.localScale = new Vector3 (1.0f, 1.3f, 1.0f);
			thisSprite = InjuredFinger.GetComponent<tk2dSprite> ();
			thisSprite.spriteId = thisSprite.GetSpriteIdByName ("finger-more-blood");
			thisSprite = ScreenBlood.GetComponent<tk2dSprite> ();
			thisSprite.spriteId = thisSprite.GetSpriteIdByName ("more-blood-bg");
		} else if(id == 2) {
			ScreenBlood.transform.localScale = new Vector3 (0f, 0f, 1f);
			thisSprite = InjuredFinger.GetComponent<tk2dSprite>();
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("miss-the-chance-finger-ratina");
		}
	}

	private void ShopVisited(){
		if (PlayerPrefs.GetString ("CurrentMode") == "Classic") {

		} else {

		}
	}
}
