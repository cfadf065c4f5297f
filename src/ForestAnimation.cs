/*
 * Runs the forest blade game one round at a time. OnEnable loads the best score for the mode and
 * starts Blade, which sets the fall-time range for the mode and then calls WaitForBladeAnimation
 * to show the ready state. start321AnimationForest, called from outside, draws the round's random
 * timings, starts the countdown and starts MyGoMethod. That coroutine drops the blade and then
 * either scores the round through CountScore or calls LevelFailed, depending on
 * GameController.isFingerUp. fingerUp cancels a pending drop as a miss. Scores are shown on tk2d
 * text meshes and kept in PlayerPrefs, and the best score for the mode is saved in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System;

public class ForestAnimation : MonoBehaviour {
	public GameObject inst_1_forest;
	public GameObject fingerput_object_forest;
	public GameObject arrow_jungle;
	public GameObject btn_Pause;
	public GameObject circle_Objects;
	public GameObject circle_collider_forest;
	public GameObject gamePlayAnimation;
	public GameObject goodjob;
	public GameObject excellent;
	public GameObject getReady;
	public GameObject forest_level_failed;
	public GameObject miss_the_chance;
	public GameObject snow_unlock;
	public GameObject forest_back_sound;
	/// <summary>
	/// These are 0/1 flags that OnEnable resets. The first failure or miss in a session swaps in
	/// the second instruction image, and later ones do not.
	/// </summary>
	private int isFirstFailed = 0;
	private int isFirstMissed = 0;
	/// <summary>
	/// Counts scored rounds in a row. LevelFailed and fingerUp zero it, and values of exactly 4 and
	/// 8 trigger the praise popups.
	/// </summary>
	private int successCount = 0;
	private float bladeFallTimeMin;
	private float bladeFallTimeMax;
	/// <summary>
	/// Local positions of the blade_Jungle child. The blade falls from bladeUpPosition to
	/// bladeDownPosition and is returned to the up position between rounds.
	/// </summary>
	private Vector3 bladeUpPosition = new Vector3(0.05f, 7.3f, 2.5f);
	private Vector3 arrow_position = new Vector3(-1.6f, -1.3f, -0.5f);
	private Vector3 bladeDownPosition = new Vector3(0.05f, 1.6f, 2.5f);
	private float random_Time, randomBladeFallTime;
	public AudioSource blade;
	public AudioSource good_job_sound;
	public AudioSource excellent_sound;
	public AudioSource get_ready;
	public AudioSource finger_cut;
	private tk2dTextMesh ScoreMesh, BestMesh;
	/// <summary>
	/// CurrentMode 0 uses the Classic best-score key and 1 uses the SuperStar key. Any other value
	/// neither loads nor saves a best score.
	/// </summary>
	private int TotalScore = 0, CurrentScore = 0, BestScore = 0, CurrentMode;
	private void OnEnable(){
		forest_back_sound.SetActive (true);
		// SetMode must run first, because it looks up the ScoreMesh and BestMesh that the scoring
		// code and OnDisable use.
		SetMode (GameController.current_Mode);
		StartFirstInstructions (inst_1_forest);
		isFirstFailed = 0;
		isFirstMissed = 0;
		// The blade is reset to the top so that a round which ended mid-fall or mid-bounce starts
		// from the up position.
		transform.Find("blade_Jungle").transform.localPosition = bladeUpPosition;
		fingerput_object_forest.transform.localScale = Vector3.one;		
		successCount = 0;
		StartCoroutine ("Blade");
		MainscreenAspect.isAnythingOpen = true;
	}
	private void OnDisable(){
		if (forest_back_sound != null) {
			forest_back_sound.SetActive (false);
		}
		MainscreenAspect.isAnythingOpen = false;
		
		if (CurrentMode == 0) {
			PlayerPrefs.SetInt ("_Best_Classic_Jungle", BestScore);
		} else if (CurrentMode == 1) {
			PlayerPrefs.SetInt ("_Best_SuperStar_Jungle", BestScore);
		}
		
		// If ScoreMesh is null, the first assignment throws and the catch swallows it, so the
		// counter resets after it are skipped for that call.
		try {
			ScoreMesh.text = "0";
			ScoreMesh.Commit ();
			BestScore = 0;
			TotalScore = 0;
			CurrentScore = 0;
			ScoreMesh = null;
			BestMesh = null;
		} catch {}
	
	}
	
	private void SetMode(int id) {
		CurrentMode = id;
		ScoreMesh = transform.parent.Find ("TextLabels/Score_text").GetComponent<tk2dTextMesh> ();
		BestMesh = transform.parent.Find ("TextLabels/Best_text").GetComponent<tk2dTextMesh> ();
		if (CurrentMode == 0) {
			BestScore = PlayerPrefs.GetInt ("_Best_Classic_Jungle");
        } else if (CurrentMode == 1) {
			BestScore = PlayerPrefs.GetInt ("_Best_SuperStar_Jungle");
		}
		BestMesh.text = BestScore.ToString ();
		BestMesh.Commit ();
		// CurrentScore is zeroed so the fail and miss screens, which read this pref, show 0 until
		// the first round scores.
		PlayerPrefs.SetInt ("CurrentScore",0);
	}

	private void StartFirstInstructions(GameObject G){
		G.transform.localScale = Vector3.one;
		G.GetComponent<tk2dSprite> ().spriteId = G.GetComponent<tk2dSprite> ().GetSpriteIdByName ("instructions-forest-snow-ratina");
	}

	/// <summary>
	/// The range is set here rather than in OnEnable. Mode 0 draws fall times from 0.1 to 0.25 s,
	/// and every other mode uses the faster 0.09 to 0.2 s.
	/// </summary>
	private IEnumerator Blade(){
		yield return new WaitForSeconds (0.2f);
		if (GameController.current_Mode == 0) {
			bladeFallTimeMin = 0.1f;
			bladeFallTimeMax = 0.25f;
		} else {
			bladeFallTimeMin = 0.09f;
			bladeFallTimeMax = 0.2f;
		}
		yield return new WaitForSeconds (0.2f);
		WaitForBladeAnimation ();
	}


    public void WaitForBladeAnimation() {
		// Clears the fail and miss flags that the result screens also reset, then shows the score
		// labels, pause button and circle collider for the next round.
		GameController.isLevelFailed = false;
		GameController.isLevelMissed = false;	
		transform.parent.Find ("TextLabels").gameObject.SetActive (true);
		circle_Objects.SetActive (true);
		btn_Pause.SetActive (true);
		fingerput_object_forest.transform.Find("Circle_Lion").transform.localPosition = new Vector3 (0.091f, -2.54f, 0f);
		circle_collider_forest.SetActive (true);
		arrow_jungle.transform.localPosition = arrow_position;
		transform.Find("blade_Jungle").transform.localPosition = bladeUpPosition;


	}
	public void start321AnimationForest(){
        btn_Pause.SetActive(false);
		// The integer overload of Random.Range excludes its maximum, so the wait before the drop
		// is 4, 5 or 6 whole seconds. The fall time is a float inside the range that Blade set,
		// for example 0.1 to 0.25 s in mode 0.
		random_Time = UnityEngine.Random.Range (4, 7);
		randomBladeFallTime = UnityEngine.Random.Range (bladeFallTimeMin, bladeFallTimeMax);
		// The countdown is started by name so that Stop321GoAnimation can later stop it by the
		// same name.
		gamePlayAnimation.GetComponent<GamePlayAnimations> ().StartCoroutine ("Play321GoAnimation",gamePlayAnimation.transform.Find ("321Animation").gameObject);
		inst_1_forest.transform.localScale = Vector3.zero;
		fingerput_object_forest.transform.localScale = Vector3.zero;
		// Started by name so that fingerUp can cancel it with StopCoroutine("MyGoMethod") before
		// the blade drops.
		StartCoroutine ("MyGoMethod");
	}
	
	private IEnumerator MyGoMethod(){
		yield return new WaitForSeconds (random_Time);
		// The drop only happens if isGameRunning was set elsewhere. Clearing it at once means a
		// later call finds it false and does nothing until it is set again.
		if (GameController.isGameRunning) {
			GameController.isGameRunning = false;
			gamePlayAnimation.GetComponent<GamePlayAnimations> ().StartCoroutine ("PlayGoAnimation", gamePlayAnimation.transform.Find ("GoAnimation").gameObject);
			yield return new WaitForSeconds (0.2f);
			gamePlayAnimation.GetComponent<GamePlayAnimations> ().StopGoAnimation ();
			if (GameController.isSound) {
				blade.volume = 1;
				blade.Play();
			}
			// The fall takes randomBladeFallTime and the coroutine waits the same time, so
			// isFingerUp is read when the blade reaches the bottom.
			iTween.MoveTo (transform.Find ("blade_Jungle").gameObject, iTween.Hash ("position", bladeDownPosition, "time", randomBladeFallTime, "islocal", true, "EaseType", iTween.EaseType.easeInQuart));
			yield return new WaitForSeconds (randomBladeFallTime);
			// After impact the blade bounces 0.35 up and down in a ping-pong loop. The ScaleTo
			// call's onComplete calls StopPingPong after 0.4 s to end the loop.
			iTween.MoveBy (transform.Find ("blade_Jungle").gameObject, iTween.Hash ("y", 0.35f, "time", 0.13f, "islocal", true, "easeType", iTween.EaseType.easeOutCubic, "loopType", iTween.LoopType.pingPong));
			iTween.ScaleTo (transform.Find ("blade_Jungle").gameObject, iTween.Hash ("time", 0.4f, "onComplete", "StopPingPong", "onCompleteTarget", gameObject));
			// isFingerUp == 1 means the finger was lifted in time, so the round scores; a finger
			// still held fails it.
			if (GameController.isFingerUp == 1) {
				StartCoroutine ("CountScore", randomBladeFallTime);
				successCount++;
				yield return new WaitForSeconds (0.5f);
				// The checks are equalities, so the 4th success shows Good Job and the 8th shows
				// Excellent, and later successes show neither. Each milestone adds one second
				// before Get Ready.
				if (successCount == 4) {
					StartCoroutine ("GoodJob", goodjob);
					if (GameController.isSound) {
						good_job_sound.volume = 1;
						good_job_sound.Play();
					}
					yield return new WaitForSeconds (1f);
				}
				if (successCount == 8) {
					StartCoroutine ("Excellent", excellent);
					if (GameController.isSound) {
						excellent_sound.volume = 1;
						excellent_sound.Play();
					}
					yield return new WaitForSeconds (1f);
				}
				yield return new WaitForSeconds (0.5f);
				StartCoroutine ("GetReady", getReady);
				if (GameController.isSound) {
					get_ready.volume = 1;
					get_ready.Play();
				}
				// Waits for the 0.75 s Get Ready popup before stopping the countdown and
				// re-enabling the pause button and circle collider for the next round.
				yield return new WaitForSeconds (0.75f);
				btn_Pause.SetActive(true);
				gamePlayAnimation.GetComponent<GamePlayAnimations> ().Stop321GoAnimation ();
				gamePlayAnimation.transform.Find ("321Animation").gameObject.SetActive (false);
				circle_collider_forest.SetActive (true);
			} else {
				LevelFailed ();
			}
		}
    }

	private void StopPingPong(){
		// Stopping every tween on the blade ends the endless ping-pong; the blade then moves back
		// up linearly over 0.5 s.
		iTween.Stop (transform.Find ("blade_Jungle").gameObject);
		iTween.MoveTo (transform.Find ("blade_Jungle").gameObject, iTween.Hash ("position", bladeUpPosition, "time", 0.5f, "islocal", true, "EaseType",iTween.EaseType.linear));
	}
	
	private IEnumerator Excellent(GameObject G){
		// Shows the object for one second with the 321_Anim clip. GoodJob below does the same.
		yield return new WaitForSeconds (0f);
		G.SetActive (true);
		G.GetComponent<Animation> ().Play ("321_Anim");
		yield return new WaitForSeconds (1f);
		G.SetActive (false);
	}
	
	private IEnumerator GetReady(GameObject G){
		// Shows the Get Ready popup for 0.75 s, which matches the wait in MyGoMethod before the
		// next round is armed.
		yield return new WaitForSeconds (0F);
		G.SetActive (true);
		G.GetComponent<Animation> ().Play ("GetReady_Anim");
		yield return new WaitForSeconds (0.75f);
		G.GetComponent<Animation> ().Stop ("GetReady_Anim");
		G.SetActive (false);
	}
	
	private IEnumerator GoodJob(GameObject G){
		yield return new WaitForSeconds (0F);
		G.SetActive (true);
		G.GetComponent<Animation> ().Play ("321_Anim");
		yield return new WaitForSeconds (1f);
		G.SetActive (false);
	}
	
	/// <summary>
	/// Scores only when time is positive; each round draws a new fall time before it gets here.
	/// </summary>
	private IEnumerator CountScore(float time){
		if(time > 0){
			// Random.Range(10,20) returns an int from 10 to 19. With a fall time of 0.2 s the
			// result is n×25, somewhere from 250 to 475. Any value outside 150 to 280 is replaced
			// by a random int from 150 to 279, so each round adds between 150 and 279 points.
			CurrentScore = (int)(UnityEngine.Random.Range(10,20) * ((time*100)+5));
			if(CurrentScore != Mathf.Clamp(CurrentScore, 150, 280)){
				CurrentScore = UnityEngine.Random.Range (150, 280);
			}
			TotalScore = TotalScore+CurrentScore;
			// The text must hold an integer, which OnDisable and ResetScore ensure by writing "0".
			// The display counts up by 3 per frame, for example 0 to 250 in 84 frames, and the
			// last write sets the exact total, because the loop stops just below it.
			int scr = int.Parse(ScoreMesh.text);
			for (int i = scr; i < TotalScore; i+=3)
			{
				ScoreMesh.text = i.ToString();
				ScoreMesh.Commit();
				yield return new WaitForEndOfFrame();
			}
			ScoreMesh.text = TotalScore.ToString();
			ScoreMesh.Commit();
			if(BestScore < TotalScore){
				BestScore = TotalScore;
				BestMesh.text = BestScore.ToString();
				BestMesh.Commit();
			}
			PlayerPrefs.SetInt("CurrentScore", TotalScore);
			// Unlocks snow once the total reaches 750 while both prefs are 0. At no more than 279
			// points a round, that takes at least three scored rounds. Setting _SnowModeStatus to
			// 1 first stops this branch from running again while the pref stays 1, since
			// snow_unlock is destroyed and nulled here.
			if (TotalScore >= 750 && PlayerPrefs.GetInt ("_SnowModeStatus") == 0 && PlayerPrefs.GetInt ("UnlockLevelStatus") == 0) {
				PlayerPrefs.SetInt ("_SnowModeStatus", 1);
				snow_unlock.transform.parent.gameObject.SetActive (true);
				snow_unlock.SetActive (true);
				iTween.MoveTo (snow_unlock, iTween.Hash ("y", 4.3f, "Time", 0.8f, "easeType", "easeOutBounce"));
				yield return new WaitForSeconds (2f);
				iTween.MoveTo (snow_unlock, iTween.Hash ("y", 6f, "Time", 0.8f, "easeType", "linear"));
				yield return new WaitForSeconds (0.8f);
				Destroy (snow_unlock);
				snow_unlock = null;
			}
		}
	}
	
	/// <summary>
	/// From the second failure in the same session on, the fall time is zeroed until the next round
	/// draws a new one.
	/// </summary>
	private void LevelFailed(){
		// Sets the fail flag, hides the gameplay UI and shows the failure screen with the
		// injured-finger animation and sound.
		GameController.isLevelFailed = true;
		btn_Pause.SetActive(false);
		forest_level_failed.SetActive (true);
		transform.parent.Find("TextLabels").gameObject.SetActive (false);
		forest_level_failed.transform.Find("Finger_Injured").gameObject.GetComponent<Animation> ().CrossFade ("FingerUp_Anim", 0.3f, PlayMode.StopAll);
		if (GameController.isSound) {
			finger_cut.volume = 1;
			finger_cut.Play();
		}
		// ResetScore runs 0.01 s later. By then successCount has already been zeroed on the next
		// line, so the call receives 0.
		Invoke("ResetScore", 0.01f);
		successCount = 0;
		// The first failure shows the instructions-2-bg image. Every failure restores the finger
		// placeholder to full size.
		if (isFirstFailed == 0) {
			isFirstFailed = 1;
			SetInstructionImage(inst_1_forest);
			fingerput_object_forest.transform.localScale = Vector3.one;
		} else {
			fingerput_object_forest.transform.localScale = Vector3.one;
			randomBladeFallTime = 0f;
		}
    }
	
	private void SetInstructionImage(GameObject G){
		G.transform.localScale = Vector3.one;
		G.GetComponent<tk2dSprite>().spriteId = G.GetComponent<tk2dSprite>().GetSpriteIdByName("instructions-2-bg");
	}
	
	private void ResetScore(){
		ResetScore (successCount);
	}
	private void ResetScore(int successcount){
		// Whatever the mode and counts, the result is the same: the display is zeroed, the session
		// total is stored as SocialScore, and TotalScore, CurrentScore and the CurrentScore pref
		// are cleared.
		ScoreMesh.text = "0";
		ScoreMesh.Commit();
		if (PlayerPrefs.GetString ("CurrentMode") == "Classic") {
			if (successcount > 0 && successcount < 6) {
			}else if (successcount > 5 && successcount < 30) {
			}else if (successcount >= 30) {
			}
			if (TotalScore <= 500){
			}
			else if(TotalScore > 500 && TotalScore < 10000){  
			}
		} else {
			if (successcount > 0 && successcount < 6) {
			}else if (successcount > 5 && successcount < 30) {
			}else if (successcount >= 30) {
			}
			if (TotalScore <= 500){
			} else if(TotalScore > 500 && TotalScore < 10000){  
			}
		}
		PlayerPrefs.SetInt ("SocialScore", TotalScore);
		TotalScore = 0;
		CurrentScore = 0;
		PlayerPrefs.SetInt("CurrentScore", 0);
	}
	#region User Action
	public void fingerUp(){
		// Ends the round as a miss. Stopping MyGoMethod cancels the pending drop, the countdown is
		// stopped and hidden, and the blade is put back at the top.
		transform.parent.Find ("TextLabels").gameObject.SetActive (false);
		btn_Pause.SetActive (false);
		GameController.isLevelMissed = true;
		StopCoroutine ("MyGoMethod");
		gamePlayAnimation.GetComponent<GamePlayAnimations> ().Stop321GoAnimation ();
		gamePlayAnimation.transform.Find ("321Animation").gameObject.SetActive (false);
		miss_the_chance.SetActive (true);
		miss_the_chance.transform.Find ("finger_missed").gameObject.GetComponent<Animation> ().CrossFade ("FingerUp_Anim", 0.3f, PlayMode.StopAll);
		transform.Find ("blade_Jungle").transform.localPosition = bladeUpPosition;
		// As in LevelFailed, ResetScore is deferred by 0.01 s, and successCount is already 0 when
		// it runs.
		Invoke("ResetScore", 0.01f);
		successCount = 0;
		if (isFirstMissed == 0) {
			isFirstMissed = 1;
			SetInstructionImage (inst_1_forest);
			fingerput_object_forest.transform.localScale = Vector3.one;
		} else {
			fingerput_object_forest.transform.localScale = Vector3.one;
		}
	}
	#endregion
}
