/*
 * Runs the snow level's reaction round, in which a blade hangs above the finger target and drops
 * after a random countdown. OnEnable loads the best score for the current mode, shows the first
 * instruction image and starts Blade. Blade picks the fall time range and arms the board through
 * WaitForSnowBlade. start321AnimationSnow, called from outside, starts the countdown and
 * MyGoMethod. MyGoMethod drops the blade and then scores and re-arms if GameController.isFingerUp
 * is 1, or calls LevelFailed if it is not. fingerUp ends a round early as a miss, and scores are
 * mirrored to PlayerPrefs keys that other screens read.
 */
using UnityEngine;
using System.Collections;

public class SnowAnimation : MonoBehaviour {
	public GameObject inst_1_snow;
	public GameObject fingerput_object_snow;
	public GameObject arrow_snow;
	public GameObject btn_Pause;
	public GameObject circle_Objects;
	public GameObject circle_collider_snow;
	public GameObject gamePlayAnimation;
	public GameObject goodjob;
	public GameObject excellent;
	public GameObject getReady;
	public GameObject snow_level_failed;
	public GameObject miss_the_chance;
	public GameObject snow_back_sound;
	/// <summary>
	/// isFirstFailed and isFirstMissed are 0/1 flags reset in OnEnable; the first fail or miss of a
	/// session switches the instruction image.
	/// </summary>
	private int isFirstFailed;
	private int isFirstMissed;
	/// <summary>
	/// Counts consecutive scored rounds since the last fail or miss; a count of 4 shows Good Job
	/// and a count of 8 shows Excellent.
	/// </summary>
	private int successCount;
	// Blade movement
	private Vector3 bladeUpPosition = new Vector3 (0.05f, 7.3f, 2.5f);
	private Vector3 arrow_position = new Vector3(-1.6f,-1.3f,-0.5f);
	private Vector3 bladeDownPosition = new Vector3(0.05f,1.6f,2.5f);

	/// <summary>
	/// Bounds in seconds for the random blade fall duration, set in Blade from the mode.
	/// </summary>
	float bladeFallTimeMin;
	float bladeFallTimeMax;

	/// <summary>
	/// random_Time is the countdown before the drop. randomBladeFallTime is both the drop duration
	/// and the wait before the finger check, and it is passed to CountScore as the scoring input.
	/// </summary>
	float random_Time;
	float randomBladeFallTime;

	public AudioSource blade;
	public AudioSource good_job_sound;
	public AudioSource excellent_sound;
	public AudioSource get_ready;
	public AudioSource finger_cut;

	private tk2dTextMesh ScoreMesh;
	private tk2dTextMesh BestMesh;
	/// <summary>
	/// TotalScore is the running score of the current streak and CurrentScore the last round's
	/// points. BestScore is the per-mode record, loaded in SetMode and saved in OnDisable.
	/// </summary>
	private int TotalScore = 0;
	private int CurrentScore = 0;
	private int BestScore = 0;
	/// <summary>
	/// 0 selects the classic best-score keys and 1 the superstar keys; any other value loads and
	/// saves no best score.
	/// </summary>
	private int CurrentMode;


	private void OnEnable(){
		snow_back_sound.SetActive (true);
		// SetMode looks up ScoreMesh and BestMesh, which CountScore and ResetScore depend on, so
		// it must run before any round.
		SetMode (GameController.current_Mode);
		StartFirstInstructions (inst_1_snow);
		isFirstFailed = 0;
		isFirstMissed = 0;
		// Puts the blade back at its raised position whatever state the last session left it in.
		transform.Find ("blade_Snow").transform.localPosition = bladeUpPosition;
		fingerput_object_snow.transform.localScale = Vector3.one;
		successCount = 0;
		StartCoroutine ("Blade");
		MainscreenAspect.isAnythingOpen = true;
	}

	private void SetMode(int id){
		CurrentMode = id;
		ScoreMesh = transform.parent.Find("TextLabels/Score_text").GetComponent<tk2dTextMesh>();
		BestMesh = transform.parent.Find("TextLabels/Best_text").GetComponent<tk2dTextMesh>();
		if(CurrentMode==0){
			BestScore=PlayerPrefs.GetInt("_Best_Classic_Snow");
		}else if(CurrentMode==1){
			BestScore=PlayerPrefs.GetInt("_Best_SuperStar_Snow");
		}
		BestMesh.text=BestScore.ToString();
		BestMesh.Commit();
		// Clears the stored current score at the start of each session.
		PlayerPrefs.SetInt("CurrentScore", 0);
	}

	private void StartFirstInstructions(GameObject G){
		G.transform.localScale = Vector3.one;
		G.GetComponent<tk2dSprite> ().spriteId = G.GetComponent<tk2dSprite> ().GetSpriteIdByName ("instructions-forest-snow-ratina");
	}

	private void OnDisable(){
			if(snow_back_sound != null){
			 snow_back_sound.SetActive(false);
			}
		MainscreenAspect.isAnythingOpen = false;
		// The best score is written back under the same per-mode key it was read from.
		if(CurrentMode==0){
			PlayerPrefs.SetInt("_Best_Classic_Snow", BestScore);
		}else if(CurrentMode==1){
			PlayerPrefs.SetInt("_Best_SuperStar_Snow", BestScore);
		}
		// Any exception while resetting the score label is caught and ignored, so the rest of
		// OnDisable is not interrupted. The nulled meshes are looked up again by SetMode on the
		// next enable.
		try{

			ScoreMesh.text="0";
			ScoreMesh.Commit();
			BestScore=0;
			TotalScore=0;
			CurrentScore=0;
			ScoreMesh=null;
			BestMesh=null;
		}catch{

		}
	}

	/// <summary>
	/// Waits 0.2 s and picks the fall range by mode: classic gets 0.1 to 0.25 s and any other mode
	/// a faster 0.09 to 0.2 s. It then waits another 0.2 s and arms the board.
	/// </summary>
	IEnumerator Blade(){

		yield return new WaitForSeconds(0.2f);

		if (GameController.current_Mode == 0) {
			bladeFallTimeMin = 0.1f;
			bladeFallTimeMax = 0.25f;
		} else {
			bladeFallTimeMin = 0.09f;
			bladeFallTimeMax = 0.2f;
		}
		yield return new WaitForSeconds(0.2f);
		WaitForSnowBlade ();
	}



	/// <summary>
	/// Arms a round: clears the fail and miss flags, shows the score labels, the pause button and
	/// the finger target, and resets the arrow and blade positions.
	/// </summary>
	public void WaitForSnowBlade() {
		GameController.isLevelFailed = false;
		GameController.isLevelMissed = false;
		transform.parent.Find("TextLabels").gameObject.SetActive(true);
		circle_Objects.SetActive (true);
		btn_Pause.SetActive (true);
		fingerput_object_snow.transform.Find ("Circle_Lion").transform.localPosition = new Vector3(0.091f,-2.54f,0);
		circle_collider_snow.SetActive (true);
		arrow_snow.transform.localPosition = arrow_position;
		transform.Find ("blade_Snow").transform.localPosition = bladeUpPosition;
	}

	public void start321AnimationSnow() {
		btn_Pause.SetActive (false);
		circle_Objects.SetActive (false);
		// Random.Range with int arguments excludes the upper bound, so the countdown is 4, 5 or 6
		// seconds; the fall time is a float between the mode's bounds.
		random_Time = Random.Range (4,7);
		randomBladeFallTime = Random.Range (bladeFallTimeMin,bladeFallTimeMax);
		gamePlayAnimation.GetComponent<GamePlayAnimations> ().StartCoroutine ("Play321GoAnimation",gamePlayAnimation.transform.Find("321Animation").gameObject);
		inst_1_snow.transform.localScale = Vector3.zero;
		fingerput_object_snow.transform.localScale = Vector3.zero;
		StartCoroutine ("MyGoMethod");
	}

	IEnumerator MyGoMethod() {
		yield return new WaitForSeconds (random_Time);
		// Continues only if isGameRunning is still true after the wait, and clears it so the drop
		// happens once per round.
		if (GameController.isGameRunning == true) {
			GameController.isGameRunning = false;
			gamePlayAnimation.GetComponent<GamePlayAnimations> ().StartCoroutine ("PlayGoAnimation",gamePlayAnimation.transform.Find("GoAnimation").gameObject);
			// Go is shown for 0.2 s before the blade moves.
			yield return new WaitForSeconds (0.2f);
			gamePlayAnimation.GetComponent<GamePlayAnimations> ().StopGoAnimation ();

			// The drop lasts randomBladeFallTime and the coroutine waits exactly that long, so the
			// finger is checked as the blade lands.
			iTween.MoveTo(transform.Find("blade_Snow").gameObject,iTween.Hash("position",bladeDownPosition,"time",randomBladeFallTime,"islocal",true,
			                                                                             "EaseType",iTween.EaseType.easeInQuart));
			if (GameController.isSound) {
				blade.volume = 1;
				blade.Play ();
			}
			yield return new WaitForSeconds (randomBladeFallTime);

			// Bounces the blade 0.35 up and back in an endless ping-pong. The 0.4 s ScaleTo's
			// completion calls StopPingPong, which ends the bounce and raises the blade.
			iTween.MoveBy(transform.Find("blade_Snow").gameObject,iTween.Hash("y",0.35f,"time",0.13f,"islocal",true,"easeType",iTween.EaseType.easeOutCubic,
			                                                                            "loopType",iTween.LoopType.pingPong));
			iTween.ScaleTo(transform.Find("blade_Snow").gameObject,iTween.Hash("time",0.4f,"onComplete","StopPingPong","onCompleteTarget",gameObject));
			if (GameController.isFingerUp == 1) {

				// Scoring runs as its own coroutine, so the counter animates while this one goes
				// on with the feedback.
				StartCoroutine("CountScore",randomBladeFallTime);
				successCount++;
				yield return new WaitForSeconds(0.5f);
				// Only counts of exactly 4 and 8 add a banner, a sound and an extra 1 s wait. For
				// example, the 8th success plays Excellent and waits 1 s more before Get Ready.
				if(successCount==4){
					StartCoroutine ("GoodJob",goodjob);
					if (GameController.isSound) {
						good_job_sound.volume = 1;
						good_job_sound.Play ();
					}
					yield return new WaitForSeconds(1f);
				}
				if(successCount==8){
					StartCoroutine ("Excellent",excellent);
					if (GameController.isSound) {
						excellent_sound.volume = 1;
						excellent_sound.Play ();
					}
					yield return new WaitForSeconds(1f);
				}
				yield return new WaitForSeconds(0.5f);
				// Get Ready plays for 0.75 s, and then the pause button and finger collider come
				// back for the next round; successCount is kept.
				StartCoroutine("GetReady",getReady);
				if (GameController.isSound) {
					get_ready.volume = 1;
					get_ready.Play ();
				}
				yield return new WaitForSeconds (0.75f);
				btn_Pause.SetActive (true);
				gamePlayAnimation.GetComponent<GamePlayAnimations> ().Stop321GoAnimation ();
				gamePlayAnimation.transform.Find("321Animation").gameObject.SetActive (false);
				circle_collider_snow.SetActive (true);
			} else {
				LevelFailed();
			}
		}
	}

	void StopPingPong(){
		// iTween.Stop removes every tween on the blade, including the endless ping-pong, before
		// the 0.5 s linear return to the raised position.
		iTween.Stop (transform.Find ("blade_Snow").gameObject);
		iTween.MoveTo(transform.Find("blade_Snow").gameObject,iTween.Hash("position",bladeUpPosition,"time",0.5f,
		                                                                             "islocal",true,"EaseType",iTween.EaseType.linear));
	}

	/// <summary>
	/// A round's points are Random.Range(10,20) (an int from 10 to 19) times (time×100 + 5), kept
	/// only if they fall within 150 to 280. For example, time 0.15 gives a factor of 20: a draw of
	/// 10 yields 200 and is kept, while 19 yields 380 and is replaced by a fresh random 150 to 279.
	/// </summary>
	IEnumerator CountScore(float time){
		
	
		if (time > 0) {
		CurrentScore=(int)(Random.Range(10,20)*((time*100)+ 5));
			if(CurrentScore!=Mathf.Clamp(CurrentScore,150,280)){
				CurrentScore=Random.Range(150,280);
			}
			TotalScore += CurrentScore;
			// Parses the label's current text, which this class only ever sets to integer strings.
			int scr = int.Parse(ScoreMesh.text);
			
			// Counts up from the shown value in steps of 3, one frame apart, and then snaps to the
			// exact total.
			for (int i=scr; i<TotalScore;i=i+3){
				ScoreMesh.text = i.ToString();
				ScoreMesh.Commit();
				yield return new WaitForEndOfFrame();
			}
			
				ScoreMesh.text = TotalScore.ToString();
				ScoreMesh.Commit();
				// A new best updates its label at once but is persisted only in OnDisable.
				if (BestScore<TotalScore){
					BestScore=TotalScore;
					BestMesh.text=BestScore.ToString();
					BestMesh.Commit();
				}
						PlayerPrefs.SetInt("CurrentScore",TotalScore);
			}
		}

	/// <summary>
	/// Shows the banner, plays 321_Anim for 1 s and then hides it; GoodJob does the same for its
	/// own object.
	/// </summary>
	IEnumerator Excellent(GameObject G){
		yield return new WaitForSeconds(0f);
		G.SetActive (true);
		G.GetComponent<Animation> ().Play ("321_Anim");
		yield return new WaitForSeconds (1f);
		G.SetActive (false);
	}

	/// <summary>
	/// Stops its animation before hiding after 0.75 s, which matches the wait in MyGoMethod.
	/// </summary>
	IEnumerator GetReady(GameObject G){
		yield return new WaitForSeconds(0f);
		G.SetActive (true);
		G.GetComponent<Animation> ().Play ("GetReady_Anim");
		yield return new WaitForSeconds (0.75f);
		G.GetComponent<Animation> ().Stop ("GetReady_Anim");
		G.SetActive (false);
	}

	IEnumerator GoodJob(GameObject G){
		yield return new WaitForSeconds(0f);
		G.SetActive (true);
		G.GetComponent<Animation> ().Play ("321_Anim");
		yield return new WaitForSeconds (1f);
		G.SetActive (false);
	}


	/// <summary>
	/// Shows the failed overlay with the injured-finger animation and clears the streak. On the
	/// first fail of a session it also switches the instruction image; the finger target is shown
	/// again either way.
	/// </summary>
	void LevelFailed(){
		GameController.isLevelFailed = true;
		btn_Pause.SetActive (false);
		snow_level_failed.SetActive (true);
		transform.parent.Find("TextLabels").gameObject.SetActive(false);
		snow_level_failed.transform.Find("Finger_Injured").gameObject.GetComponent<Animation>().CrossFade ("FingerUp_Anim",0.3f,PlayMode.StopAll);
		if (GameController.isSound) {
			finger_cut.volume = 1;
			finger_cut.Play ();
		}
		// Invoke can only call a method without arguments, so the private parameterless ResetScore
		// forwards to the public one 0.01 s later.
		Invoke ("ResetScore", 0.01f);
		successCount = 0;
		if (isFirstFailed == 0) {
			isFirstFailed = 1;
			SetInstructionImage (inst_1_snow);
			fingerput_object_snow.transform.localScale = Vector3.one;
		} else {
			fingerput_object_snow.transform.localScale = Vector3.one;
		}
	}

	private void SetInstructionImage(GameObject G){
		G.transform.localScale = Vector3.one;
		G.GetComponent<tk2dSprite> ().spriteId = G.GetComponent<tk2dSprite> ().GetSpriteIdByName ("instructions-2-bg");
	}
	private void ResetScore (){
		ResetScore (successCount);
	}
	public void ResetScore(int successcount){
		ScoreMesh.text = "0";
		ScoreMesh.Commit ();
		// Saves the finished streak's total as SocialScore for the share buttons before the score
		// is zeroed.
		PlayerPrefs.SetInt("SocialScore",TotalScore);
		TotalScore = 0;
		CurrentScore = 0;
		PlayerPrefs.SetInt("CurrentScore",0);
	}

	/// <summary>
	/// Called when the finger lifts early. StopCoroutine by name works because MyGoMethod was
	/// started by its string name. It hides the countdown, shows the missed overlay and raises the
	/// blade at once.
	/// </summary>
	public void fingerUp(){
		transform.parent.Find("TextLabels").gameObject.SetActive(false);
		btn_Pause.SetActive (false);
		GameController.isLevelMissed = true;
		StopCoroutine ("MyGoMethod");
		gamePlayAnimation.GetComponent<GamePlayAnimations> ().Stop321GoAnimation ();
		gamePlayAnimation.transform.Find("321Animation").gameObject.SetActive (false);
		miss_the_chance.SetActive (true);
		miss_the_chance.transform.Find("finger_missed").gameObject.GetComponent<Animation> ().CrossFade ("FingerUp_Anim",0.3f,PlayMode.StopAll);
		transform.Find ("blade_Snow").transform.localPosition = bladeUpPosition;
		Invoke ("ResetScore", 0.01f);
		successCount = 0;
		if (isFirstMissed == 0) {
			isFirstMissed = 1;
			SetInstructionImage (inst_1_snow);
			fingerput_object_snow.transform.localScale = Vector3.one;
		} else {
			fingerput_object_snow.transform.localScale = Vector3.one;
		}
	}
}
