/*
 * Runs the shark round. On enable it loads the best score for the mode, plays the intro, opens the
 * mouth and shows the touch circle. After start321AnimationShark, MyGoMethod waits a random few
 * seconds and then snaps the mouth shut over a random close time. It then scores the round if the
 * finger was lifted in time (isFingerUp 1) or calls LevelFailed. A lift before the bite arrives
 * through fingerUp and cancels MyGoMethod as a miss. CountScore raises the total and best score,
 * and OnDisable saves the best score and clears the labels.
 */
using UnityEngine;
using System.Collections;

public class SharkAnimation:MonoBehaviour {
	
	
	public GameObject inst_1_shark;
	public GameObject fingerput_object_shark;
	public GameObject btn_Pause;
	public GameObject circle_Collider_shark;
	public GameObject gamePlayAnimation;
	public GameObject arrow_shark;
	public GameObject circle_shark;
	public GameObject getReady;
	public GameObject goodjob;
	public GameObject excellent;
	public GameObject shark_LevelFailed;
	public GameObject miss_the_chance;
	public GameObject forest_unlock;
	public GameObject shark_back_sound;
	
	
	/// <summary>
	/// Each flag is 0 until the first failure or miss after enable. The first one shows the second
	/// instruction image, and later ones zero randomMouthCloseTime instead.
	/// </summary>
	private int isFirstFailed;
	private int isFirstMissed;
	private int successCount;
	/// <summary>
	/// Bounds in seconds for the bite's close time, chosen by mode in SharkScale.
	/// </summary>
	private float sharkMouthCloseTime_Min;
	private float sharkMouthCloseTime_Max;
	
	Vector3 arrow_position = new Vector3(-1.6f,-1.3f,-0.5f);
	/// <summary>
	/// Drawn anew each round in start321AnimationShark. It sets the close animation's speed, the
	/// time the player has to lift, and the points CountScore awards.
	/// </summary>
	private float randomMouthCloseTime;
	
	
	public AudioSource shark_Roar;
	public AudioSource shark_bite;
	public AudioSource finger_cut;
	public AudioSource good_job;
	public AudioSource excellent_sound;
	public AudioSource get_ready;
	
	
	/// <summary>
	/// Seconds MyGoMethod waits before the bite. The int overload of Random.Range gives 4, 5 or 6.
	/// </summary>
	private float random_time;
	private tk2dSpriteAnimator thisAnimatedSprite;
	
	private tk2dTextMesh ScoreMesh;
	private tk2dTextMesh BestMesh;
	
	private int TotalScore;
	private int CurrentScore;
	private int BestScore;
	
	/// <summary>
	/// Mode captured when enabled. It picks which best-score key OnDisable writes.
	/// </summary>
	private int CurrentMode;
	
	private void OnEnable()
	{
		
		shark_back_sound .SetActive (true);
		// SetMode fetches thisAnimatedSprite and the score labels, which the coroutines started
		// after it rely on.
		SetMode (GameController .current_Mode );
		StartCoroutine ("SharkScale");
		StartFirstInstructions (inst_1_shark );
		isFirstFailed =0;
		isFirstMissed =0;
		fingerput_object_shark .transform .localScale = Vector3.one;
		successCount =0;

		MainscreenAspect .isAnythingOpen =true ;
		
	}
	
	/// <summary>
	/// A mode other than 0 or 1 loads no best score, so BestScore keeps its previous value (0 after
	/// a disable).
	/// </summary>
	private void SetMode (int id)
	{
		CurrentMode = id;

		ScoreMesh = transform .parent .Find ("TextLabels/Score_text").GetComponent<tk2dTextMesh> ();
		BestMesh = transform .parent .Find ("TextLabels/Best_text").GetComponent<tk2dTextMesh> ();
		thisAnimatedSprite = transform.GetChild (0).GetComponent<tk2dSpriteAnimator> ();
		
		if (CurrentMode == 0) 
		{
			
			BestScore = PlayerPrefs.GetInt ("_Best_Classic_Shark");
			
		} 
		else if (CurrentMode == 1) 
		{
			
			BestScore = PlayerPrefs.GetInt ("_Best_SuperStar_Shark");
			
		}

		BestMesh.text = BestScore.ToString ();
		BestMesh .Commit ();
		
		// Zeroes the saved current score so each enable starts a fresh total.
		PlayerPrefs.SetInt ("CurrentScore", 0);
	}
	
	
	private void StartFirstInstructions (GameObject G)
	{
		
		G .transform .localScale = Vector3 .one;
		G .GetComponent <tk2dSprite >().spriteId = G.GetComponent<tk2dSprite>().GetSpriteIdByName("instructions-1-bg-ratina");
		
	}

	
	private void OnDisable()
	{

		if (shark_back_sound != null) {
			shark_back_sound.SetActive (false);
		}

		MainscreenAspect .isAnythingOpen =false ;
		// Switches to the close clip at (int)(8 / 0.01) = 800 fps, so the mouth shuts almost at
		// once.
		StartShark_MouthClose_Animation (0.01f);
	
		// The best score is written once per disable, not each time a new best is reached.
		if (CurrentMode == 0) 
		{
			
			PlayerPrefs.SetInt ("_Best_Classic_Shark", BestScore);
			
		} 
		else if (CurrentMode == 1) 
		{
			
			PlayerPrefs.SetInt ("_Best_SuperStar_Shark", BestScore);
			
		}
		
		// An exception anywhere in this reset is swallowed, so later fields may stay unreset. The
		// nulled references are fetched again by SetMode on the next enable.
		try{
			
			transform.localScale  = new Vector3(0.1f,0.1f,1f);
			ScoreMesh.text ="0";
			ScoreMesh.Commit();
			
			BestScore = 0;
			TotalScore = 0;
			CurrentScore =0;
			
			thisAnimatedSprite = null;
			ScoreMesh = null;
			BestMesh = null;
			
		}catch{
			
		}
	}
	
	/// <summary>
	/// Waits 0.5 s and plays the scale-in clip. It then sets the close bounds (0.09 to 0.21 s in
	/// mode 0, 0.07 to 0.17 s otherwise, read from GameController rather than CurrentMode), and
	/// after 2.5 s more opens the round.
	/// </summary>
	IEnumerator SharkScale () {
		
		yield return new WaitForSeconds (0.5f);
		gameObject .GetComponent <Animation >().CrossFade ("SharkScale",0.3f,PlayMode.StopAll );
		
		if (GameController.current_Mode == 0) {
			
			sharkMouthCloseTime_Min = 0.09f;
			sharkMouthCloseTime_Max = 0.21f;
			
		} else {
			
			sharkMouthCloseTime_Min = 0.07f;
			sharkMouthCloseTime_Max = 0.17f;
			
		}
		
		yield return new WaitForSeconds (2.5f);
		
		StartCoroutine ("WaitForAnimationComplete");
		
	}
	
	
	/// <summary>
	/// Clears the failed and missed flags, shows the labels, roars and opens the mouth. After 0.5 s
	/// it shows the circle, turns on the touch collider, blinks the eyes and shows the pause
	/// button.
	/// </summary>
	IEnumerator WaitForAnimationComplete () {
		
		GameController.isLevelFailed = false;
		GameController .isLevelMissed =false;
		
		transform.parent .Find ("TextLabels").gameObject.SetActive (true);
		
		if(GameController .isSound ==true )
		{
			
			shark_Roar.volume =1f;
			shark_Roar .Play();
			
		}
		
		StartShark_MouthOpen_Animation ();
		
		arrow_shark.transform.localPosition = arrow_position;
		yield return new WaitForSeconds (0.5f);
		
		circle_shark .SetActive (true);
		
		transform.GetChild (0).gameObject.GetComponent<Animation> ().CrossFade ("SharkUpScale", 0.3f, PlayMode.StopAll);
		
		circle_Collider_shark .SetActive (true);

		transform.GetChild (0).Find ("SharkEyes").transform.GetComponent<SharkEyeBlink> ().StartCoroutine ("BlinkSharkEyes");
				
		btn_Pause .SetActive (true);
		
	}
	
	private void StartShark_MouthOpen_Animation ()
	{
		
		thisAnimatedSprite .Play ("SharkMouthOpenAnim");
		
	}
	
	/// <summary>
	/// Called by the touch circle on press. It draws this round's wait and close time before
	/// MyGoMethod reads them, for example a close time of 0.15 s within 0.09 to 0.21 s.
	/// </summary>
	public void start321AnimationShark ()
	{
		
		btn_Pause .SetActive (false);
		random_time = Random.Range (4, 7);
		
		randomMouthCloseTime = Random.Range (sharkMouthCloseTime_Min, sharkMouthCloseTime_Max);
		gamePlayAnimation.GetComponent<GamePlayAnimations> ().StartCoroutine ("Play321GoAnimation", gamePlayAnimation.transform.Find ("321Animation").gameObject);
		inst_1_shark.transform .localScale = Vector3.zero;
		fingerput_object_shark.transform .localScale = Vector3.zero;
		
		StartCoroutine ("MyGoMethod");
		gameObject .GetComponent<Animation>().Stop ("SharkScale");
		
	}
	
	/// <summary>
	/// Runs the bite only if the finger is still down after the wait. Clearing isGameRunning first
	/// means a later lift no longer counts as a miss. After the close time, isFingerUp 1 means the
	/// player lifted in time, while 0 means the finger was caught. fingerUp stops this coroutine by
	/// name when the lift comes earlier.
	/// </summary>
	IEnumerator MyGoMethod () {
		
		yield return new WaitForSeconds (random_time);
		if (GameController.isGameRunning)
		{
			
			GameController .isGameRunning =false;
			gamePlayAnimation.GetComponent<GamePlayAnimations> ().StartCoroutine ("PlayGoAnimation", gamePlayAnimation.transform.Find ("GoAnimation").gameObject);
			yield return new WaitForSeconds (0.2f);
			gamePlayAnimation.GetComponent<GamePlayAnimations> ().StopGoAnimation ();
			
			StartShark_MouthClose_Animation (randomMouthCloseTime);
			
			if(GameController .isSound ==true )
			{
				shark_bite.volume =1f;
				shark_bite .Play();
			}
			yield return new WaitForSeconds (randomMouthCloseTime);
			if (GameController.isFingerUp == 1) {
				// Started separately so the score count-up runs while the praise and reopen steps
				// continue.
				StartCoroutine ("CountScore", randomMouthCloseTime);
				successCount++;
				yield return new WaitForSeconds (1.0f);
				
				// Only the exact counts 4 and 8 show praise. After that, nothing shows until a
				// failure or miss resets successCount.
				if(successCount ==4)
				{
					
					StartCoroutine ("GoodJob",goodjob );
					
					if(GameController .isSound ==true )
					{
						good_job.volume =1f;
						good_job .Play ();
						
					}
					yield return new WaitForSeconds(1f);
					
				}
				
				if(successCount ==8)
				{
					
					StartCoroutine ("Excellent",excellent );
					
					if(GameController .isSound ==true )
					{
						excellent_sound.volume =1;
						excellent_sound .Play ();
						
					}
					yield return new WaitForSeconds(1f);
					
				}
				
				if(GameController .isSound ==true )
				{
					shark_Roar.volume =1f;
					shark_Roar .Play();
				}
				StartShark_MouthOpen_Animation ();
				yield return new WaitForSeconds(0.5f);
				
				StartCoroutine("GetReady",getReady );
				
				if(GameController .isSound ==true )
				{
					get_ready.volume =1f;
					get_ready .Play ();
				}
				yield return new WaitForSeconds(0.75f);
				
				// Rearms the round: the pause button, the hidden countdown, the touch collider and
				// an eye blink, so the next press can start another countdown.
				btn_Pause .SetActive (true);
				
				gamePlayAnimation.GetComponent<GamePlayAnimations> ().Stop321GoAnimation ();
				gamePlayAnimation.transform.Find ("321Animation").gameObject.SetActive (false);
				
				circle_Collider_shark .SetActive (true);
				transform.GetChild (0).Find ("SharkEyes").transform.GetComponent<SharkEyeBlink> ().StartCoroutine ("BlinkSharkEyes");
				
			} else {
				LevelFailed ();
			}
		}
		
	}
	
	IEnumerator CountScore (float time)
	{
		
		// A zero time adds no points; LevelFailed and fingerUp zero it from the second failure on,
		// but each round draws a new one before the bite.
		if (time > 0) 
		{
			// The int draw is 10 to 19. For example, time 0.15 with a draw of 12 gives 12 × (15 +
			// 5) = 240. Time 0.21 with 19 gives 494, which falls outside the range and is redrawn.
			CurrentScore = (int)(Random.Range (10, 20) * ((time * 100) + 5));
			
			// Clamp differs from the value exactly when it lies outside 150 to 280. The
			// replacement draw is an int from 150 to 279.
			if (CurrentScore != Mathf.Clamp (CurrentScore, 150, 280)) 
			{
				
		
				CurrentScore = Random.Range (150, 280);
				
			}
			
			TotalScore += CurrentScore;
			
			// Counts up from the shown number in steps of 3, one per frame, then writes the exact
			// total. The label must hold an integer, or Parse throws.
			int scr = int.Parse (ScoreMesh.text);
			
			for (int i = scr; i < TotalScore; i+= 3) 
			{
				
				ScoreMesh.text = i.ToString ();
				ScoreMesh.Commit ();
				yield return new WaitForEndOfFrame ();
				
			}
			
			ScoreMesh.text = TotalScore.ToString ();
			ScoreMesh.Commit ();
			
			if (BestScore < TotalScore) 
			{
				
				BestScore = TotalScore;
				BestMesh.text = BestScore.ToString ();
				BestMesh.Commit ();
				
			}
			
			PlayerPrefs.SetInt ("CurrentScore", TotalScore);
			
			// At a total of 1250 or more, with both flags 0, this unlocks jungle mode and drops in
			// the banner, holds it 2 s, lifts it out and destroys it. Setting _JungleModeStatus
			// first stops later passes from reaching the destroyed banner.
			if ((TotalScore >= 1250) && (PlayerPrefs.GetInt ("_JungleModeStatus") == 0) && (PlayerPrefs.GetInt ("UnlockLevelStatus") == 0)) 
			{
				
				PlayerPrefs.SetInt ("_JungleModeStatus", 1);
				
				forest_unlock.transform.parent.gameObject.SetActive (true);
				forest_unlock.SetActive (true);
				
				iTween.MoveTo (forest_unlock, iTween.Hash ("y", 4.3f, "Time", 0.8f, "easeType", "easeOutBounce"));
				
				yield return new WaitForSeconds (2f);
				
				iTween.MoveTo (forest_unlock, iTween.Hash ("y", 6.0f, "Time", 0.8f, "easeType", "linear"));
				
				yield return new WaitForSeconds (.8f);
				
				Destroy (forest_unlock);
				forest_unlock = null;
				
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Shows the message, plays its 321_Anim clip and hides it after 1 s. GoodJob does the same
	/// with its own object.
	/// </summary>
	IEnumerator Excellent (GameObject G){
		
		yield return new WaitForSeconds (0f);
		
		G .SetActive (true);
		G.GetComponent<Animation> ().Play ("321_Anim");
		
		yield return new WaitForSeconds(1f);
		
		G.SetActive (false);
		
	}
	
	/// <summary>
	/// Shows the get-ready object for 0.75 s, which matches the wait MyGoMethod takes before
	/// rearming.
	/// </summary>
	IEnumerator GetReady (GameObject G) {
		
		yield return new WaitForSeconds (0f);
		
		G.SetActive (true);
		G.GetComponent<Animation> ().Play ("GetReady_Anim");
		
		yield return new WaitForSeconds(0.75f);
		G .GetComponent<Animation> ().Stop ("GetReady_Anim");
		
		G.SetActive (false);
		
	}
	
	IEnumerator GoodJob(GameObject G){
		
		yield return new WaitForSeconds (0f);
		
		G.SetActive (true);
		G.GetComponent<Animation> ().Play ("321_Anim");
		
		yield return new WaitForSeconds(1.0f);
		
		G.SetActive (false);
		
	}
	
	/// <summary>
	/// The clip's speed comes from the wanted duration. For example, a time of 0.15 gives (int)(8 /
	/// 0.15) = 53 fps, and 0.2 gives 40 fps.
	/// </summary>
	public void StartShark_MouthClose_Animation (float time) 
	{
		thisAnimatedSprite .Play ("SharkMouthCloseAnim");
		thisAnimatedSprite.ClipFps = (int)(8f / time);
		
	}
	
	/// <summary>
	/// Runs when the mouth closes on a finger still down. It shows the failed panel and the
	/// injured-finger clip, schedules the score reset and clears the success streak.
	/// </summary>
	private void LevelFailed()
	{
		
		GameController.isLevelFailed = true;
		btn_Pause .SetActive (false);
		
		shark_LevelFailed.SetActive (true);
		transform.parent.Find ("TextLabels").gameObject.SetActive (false);
		
		shark_LevelFailed
			.transform.Find ("Finger_Injured").gameObject.GetComponent<Animation> ()
			.CrossFade ("FingerUp_Anim", 0.3f, PlayMode.StopAll);
		if (GameController .isSound ==true )
		{
			finger_cut .volume =1f;
			finger_cut.Play ();
		}

		// Invoke finds the parameterless ResetScore by name and runs it 0.01 s later.
		Invoke("ResetScore",0.01f);
		successCount =0;

		if (isFirstFailed == 0) 
		{
			
			isFirstFailed = 1;
			SetInstructionImage (inst_1_shark);
			fingerput_object_shark.transform .localScale = Vector3.one;
			
		} else {
			
			fingerput_object_shark.transform .localScale = Vector3.one;
			randomMouthCloseTime = 0.0f;
			
		}
		
	}
	
	private void SetInstructionImage (GameObject G)
	{
		
		G .transform .localScale = Vector3 .one;
		G .GetComponent <tk2dSprite >().spriteId = G.GetComponent<tk2dSprite>().GetSpriteIdByName("instructions-2-bg");
		
	}
	
	
	private void ResetScore ()
	{
		
		ResetScore (successCount);
		
	}
	
	
	/// <summary>
	/// Saves the finished total under SocialScore before zeroing it, then clears the label and the
	/// saved current score.
	/// </summary>
	private void ResetScore (int successcount)
	{
		
		ScoreMesh.text="0";
		ScoreMesh.Commit ();
		
		PlayerPrefs.SetInt ("SocialScore", TotalScore);
		
		TotalScore = 0;
		CurrentScore = 0;
		
		PlayerPrefs.SetInt ("CurrentScore", 0);
		
	}
	
	/// <summary>
	/// Handles a lift before the bite. It stops MyGoMethod, which was started by name, and hides
	/// the countdown. It shows the missed panel while the mouth closes at 40 fps, then resets
	/// score, streak and instructions as LevelFailed does.
	/// </summary>
	public void fingerUp()
	{
		transform.parent .Find ("TextLabels").gameObject.SetActive (false);
		btn_Pause .SetActive (false);
		GameController .isLevelMissed =true ;
		StopCoroutine ("MyGoMethod");
		gamePlayAnimation.GetComponent<GamePlayAnimations> ().Stop321GoAnimation ();
		gamePlayAnimation.transform.Find ("321Animation").gameObject.SetActive (false);
		miss_the_chance.SetActive (true);
		StartShark_MouthClose_Animation (0.2f);
		
		miss_the_chance.transform
			.Find ("finger_missed").gameObject.GetComponent<Animation> ()
			.CrossFade ("FingerUp_Anim", 0.3f, PlayMode.StopAll);
		
		Invoke("ResetScore",0.01f);
		successCount =0;
		if (isFirstMissed == 0) 
		{
			
			isFirstMissed = 1;
			SetInstructionImage (inst_1_shark);
			fingerput_object_shark.transform .localScale = Vector3.one;
			
		} else 
		{
			
			fingerput_object_shark.transform .localScale = Vector3.one;
			randomMouthCloseTime = 0.0f;
			
		}
	}
}
