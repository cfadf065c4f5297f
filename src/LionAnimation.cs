/*
 * Runs the lion round loop. On enable it loads the best score for the current mode and scales the
 * lion in, and WaitForAnimationComplete then opens the mouth and arms the touch circle. A press
 * calls start321AnimationLion, which starts MyGoMethod. After a random wait the mouth closes, and
 * whether the finger was lifted by then decides between CountScore and LevelFailed. An early lift
 * reported by CircleCollider_LionTouch calls fingerUp instead, which stops MyGoMethod. The best
 * score is written to PlayerPrefs in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class LionAnimation : MonoBehaviour
{
	public GameObject inst_1_lion;
	public GameObject fingerput_object_lion;
	/// <summary>
	/// The arrow is put back at this local position each time the mouth opens for a new round.
	/// </summary>
	private Vector3 arrow_position = new Vector3(-1.6f, -1.3f, -0.5f);
	
	public GameObject btn_Pause;
	public GameObject circle_Collider_Lion;
	public GameObject gamePlayAnimation;
	public GameObject lionLevelFailed;
	
	public GameObject arror_lion;
	public GameObject circle_lion;
	public GameObject goodJob;
	public GameObject excellent;
	public GameObject getReady;
	public GameObject missTheChance;
	public GameObject shark_unlock;
	public GameObject lion_back_sound;
	
	private int isFirstFailed;
	private int isFirstMissed;
	private int successCount = 0;
	
	/// <summary>
	/// These are the bounds of the random bite duration. LionScale sets them per mode, and they
	/// stay zero until then.
	/// </summary>
	private float lionMouthCloseTime_Min = 0;
	private float lionMouthCloseTime_Max = 0;
	/// <summary>
	/// Chosen once per press in start321AnimationLion, then used for the close-animation speed, the
	/// wait before the check, and the score.
	/// </summary>
	private float randomMouthCloseTime;
	
	public AudioSource lion_Roar;
	public AudioSource lion_bite;
	public AudioSource finger_cut;
	public AudioSource good_job;
	public AudioSource excellent_sound;
	public AudioSource get_ready;

	/// <summary>
	/// Whole seconds before the bite; the int overload of Random.Range(4,7) gives 4, 5 or 6.
	/// </summary>
	private float random_time;
	private tk2dSpriteAnimator thisAnimatedSprite;
	private tk2dTextMesh ScoreMesh,BestMesh;
	private int TotalScore,CurrentScore,BestScore,CurrentMode;
			
	/// <summary>
	/// SetMode caches the animator and text meshes that the delayed LionScale chain and CountScore
	/// later use.
	/// </summary>
	void OnEnable(){
		lion_back_sound.SetActive(true);
		SetMode(GameController.current_Mode);
		StartCoroutine(LionScale());
		
		StartFirstInstructions(inst_1_lion);
		
		isFirstFailed=0;
		isFirstMissed=0;
		fingerput_object_lion.transform.localScale = Vector3.one;
		successCount=0;
		MainscreenAspect.isAnythingOpen=true;		
	}
	
	/// <summary>
	/// Caches the score meshes and the animator on the first child, then loads the best score for
	/// mode 0 or 1. Any other mode leaves BestScore unchanged.
	/// </summary>
	void SetMode(int id)
	{
		CurrentMode=id;
		ScoreMesh=transform.parent.Find("TextLabels/Score_text").GetComponent<tk2dTextMesh>();
		BestMesh=transform.parent.Find("TextLabels/Best_text").GetComponent<tk2dTextMesh>();
		thisAnimatedSprite=transform.GetChild(0).GetComponent<tk2dSpriteAnimator>();
		
		if(CurrentMode==0)
			BestScore=PlayerPrefs.GetInt("_Best_Classic_Lion");
		else if(CurrentMode==1)
			BestScore=PlayerPrefs.GetInt("_Best_SuperStar_Lion");
		
		BestMesh.text=BestScore.ToString();
		BestMesh.Commit();
		
		PlayerPrefs.SetInt("CurrentScore",0);		
	}
	
	void StartFirstInstructions(GameObject G) {
		G.transform.localScale = Vector3.one;
		G.GetComponent<tk2dSprite>().spriteId=G.GetComponent<tk2dSprite>().GetSpriteIdByName("instructions-1-bg-ratina");
	}
	
	/// <summary>
	/// Snaps the mouth shut (0.01 s gives a clip rate of 800 fps) and saves the best score for the
	/// mode. It then resets scale, position and cached references; the try block swallows any
	/// exception from that reset.
	/// </summary>
	void OnDisable() {
		MainscreenAspect.isAnythingOpen=false;
		StartLion_MouthClose_Animation(0.01f);
		if(lion_back_sound!=null) {
			lion_back_sound.SetActive(false);
		}
		
	    if(CurrentMode==0)
			PlayerPrefs.SetInt("_Best_Classic_Lion",BestScore);
		else if(CurrentMode==1)
			PlayerPrefs.SetInt("_Best_SuperStar_Lion",BestScore);
		
		try{
		transform.localScale=new Vector3(0.1f,0.1f,1);
		transform.localPosition=Vector3.zero;
		ScoreMesh.text="0";
		ScoreMesh.Commit();
		BestScore=0;
		TotalScore=0;
		CurrentScore=0;
		thisAnimatedSprite=null;
		ScoreMesh=null;
		BestMesh=null;
		}catch{}
	}
	
	/// <summary>
	/// Waits 0.5 s and plays the lionScale grow, then sets the bite window: 0.12–0.22 s in mode 0,
	/// 0.08–0.18 s otherwise. After 0.75 s more it hands over to WaitForAnimationComplete.
	/// </summary>
	IEnumerator LionScale() {
		yield return new WaitForSeconds(0.5f);
		gameObject.GetComponent<Animation>().CrossFade("lionScale",0.3f, PlayMode.StopAll);
		
		if(GameController.current_Mode == 0)
		{
			lionMouthCloseTime_Min = 0.12f;
			lionMouthCloseTime_Max = 0.22f;
		}
		else
		{
			lionMouthCloseTime_Min = 0.08f;
			lionMouthCloseTime_Max = 0.18f;
		}
		
		yield return new WaitForSeconds(0.75f);
		StartCoroutine("WaitForAnimationComplete");
		
	}
	
	/// <summary>
	/// Starts a round, and is also called by RetryClickButton. It clears the fail and miss flags,
	/// shows the labels, roars and opens the mouth. After 0.5 s it enables the circle, the eye
	/// blink and the pause button.
	/// </summary>
	IEnumerator WaitForAnimationComplete() {
		GameController.isLevelFailed=false;
		GameController.isLevelMissed=false;

		transform.parent.Find("TextLabels").gameObject.SetActive(true);
		
		if(GameController.isSound)
		{
			lion_Roar.volume = 1;
			lion_Roar.Play();
		}
		
		StartLion_MouthOpen_Animation();
		arror_lion.transform.localPosition = arrow_position;
		yield return new WaitForSeconds(0.5f);
		
		circle_lion.SetActive(true);
		transform.GetChild(0).gameObject.GetComponent<Animation>().CrossFade("lionUpScale",0.3f, PlayMode.StopAll);
		circle_Collider_Lion.SetActive(true);		
		transform.GetChild(0).Find("Lion_Eyes").transform.GetComponent<LionEyeBlink>().StartCoroutine("BlinkLionEyes");
		btn_Pause.SetActive(true);	
	}
	
	private void StartLion_MouthOpen_Animation(){
		thisAnimatedSprite.Play("LionMouthOpenAnim");
	}
	
	public void start321AnimationLion() {
		btn_Pause.SetActive(false);
		random_time = Random.Range(4,7);
		randomMouthCloseTime = Random.Range(lionMouthCloseTime_Min, lionMouthCloseTime_Max);
		gamePlayAnimation.GetComponent<GamePlayAnimations>().StartCoroutine("Play321GoAnimation",gamePlayAnimation.transform.Find("321Animation").gameObject);
		
		inst_1_lion.transform.localScale = Vector3.zero;
		fingerput_object_lion.transform.localScale = Vector3.zero;
		StartCoroutine("MyGoMethod");
		gameObject.GetComponent<Animation>().Stop("lionScale");	
	}

	
	/// <summary>
	/// After random_time, if the finger is still down, isGameRunning is cleared, so a release from
	/// then on is not a miss. The mouth then closes over randomMouthCloseTime, and isFingerUp == 1
	/// afterwards means the player let go in time.
	/// </summary>
	IEnumerator MyGoMethod() {
		yield return new WaitForSeconds(random_time);
		if(GameController.isGameRunning) {
			GameController.isGameRunning=false;
			gamePlayAnimation.GetComponent<GamePlayAnimations>().StartCoroutine("PlayGoAnimation",gamePlayAnimation.transform.Find("GoAnimation").gameObject);
			
			yield return new WaitForSeconds(0.2f);
			gamePlayAnimation.GetComponent<GamePlayAnimations>().StopGoAnimation();
			StartLion_MouthClose_Animation(randomMouthCloseTime);
			if(GameController.isSound)
			{
				lion_bite.volume=1;
				lion_bite.Play();
			}
			
			yield return new WaitForSeconds(randomMouthCloseTime);
			
			// On success the round is scored and the mouth reopens. Good Job shows on the 4th
			// success in a row and Excellent on the 8th. Then the circle is re-armed for the next
			// press.
			if(GameController.isFingerUp == 1) {			
				StartCoroutine("CountScore",randomMouthCloseTime);
				successCount++;	
				yield return new WaitForSeconds(1f);
				if(successCount==4) {
					StartCoroutine("GoodJob",goodJob);
					if(GameController.isSound)
					{
						good_job.volume=1;
						good_job.Play();
					}
					yield return new WaitForSeconds(1f);
				}
				if(successCount==8) {
					StartCoroutine("Excellent",excellent);
					if(GameController.isSound)
					{
						excellent_sound.volume=1;
						excellent_sound.Play();
					}
					yield return new WaitForSeconds(1f);		
				}				
				if(GameController.isSound)
				{
					lion_Roar.volume = 1;
					lion_Roar.Play();
				}

				StartLion_MouthOpen_Animation();
			
				yield return new WaitForSeconds(0.5f);

				StartCoroutine("GetReady",getReady);
				if(GameController.isSound)
				{
					get_ready.volume=1;
					get_ready.Play();
				}
				
				yield return new WaitForSeconds(0.75f);
				btn_Pause.SetActive(true);
				gamePlayAnimation.GetComponent<GamePlayAnimations>().Stop321GoAnimation();
				gamePlayAnimation.transform.Find("321Animation").gameObject.SetActive(false);
				circle_Collider_Lion.SetActive(true);
				transform.GetChild(0).Find("Lion_Eyes").transform.GetComponent<LionEyeBlink>().StartCoroutine("BlinkLionEyes");
				
			}else{
				LevelFailed();
			}
		}
	}
	
	/// <summary>
	/// ClipFps is 8 / time truncated to int, so a shorter time closes faster: 0.2 gives 40 fps and
	/// 0.15 gives 53.
	/// </summary>
	public void StartLion_MouthClose_Animation(float time){
		thisAnimatedSprite.Play("LionMouthCloseAnim");
		thisAnimatedSprite.ClipFps=(int)(8/time);
	}
	
	/// <summary>
	/// Shows G, plays 321_Anim and hides it again after 1 s. GoodJob does the same.
	/// </summary>
	IEnumerator Excellent(GameObject G) {
		yield return new WaitForSeconds(0f);	
		G.SetActive(true);
		G.GetComponent<Animation>().Play("321_Anim");
		yield return new WaitForSeconds(1f);
		G.SetActive(false);
	} 
	
	/// <summary>
	/// The 0.75 s display matches the wait in MyGoMethod before the circle is re-armed.
	/// </summary>
	IEnumerator GetReady(GameObject G) {
		yield return new WaitForSeconds(0f);	
		G.SetActive(true);
		G.GetComponent<Animation>().Play("GetReady_Anim");
		yield return new WaitForSeconds(0.75f);
		G.GetComponent<Animation>().Stop("GetReady_Anim");
		G.SetActive(false);
	}
	
	IEnumerator GoodJob(GameObject G) {
		yield return new WaitForSeconds(0f);	
		G.SetActive(true);
		G.GetComponent<Animation>().Play("321_Anim");
		yield return new WaitForSeconds(1f);
		G.SetActive(false);
	} 
	
	/// <summary>
	/// The finger was caught by the bite. This shows the injured finger, resets the score and the
	/// streak, and brings back the finger prompt with the second instruction image.
	/// </summary>
	private void LevelFailed(){
		GameController.isLevelFailed=true;
		btn_Pause.SetActive(false);
		lionLevelFailed.SetActive(true);
		transform.parent.Find("TextLabels").gameObject.SetActive(false);
		lionLevelFailed.transform.Find("Finger_Injured").gameObject.GetComponent<Animation>().CrossFade("FingerUp_Anim",0.3f,PlayMode.StopAll);
		if(GameController.isSound)
		{
			finger_cut.volume=1;
			finger_cut.Play();
		}
		// Invoke looks up the parameterless ResetScore by name and runs it after 0.01 s.
		Invoke("ResetScore",0.01f);
		successCount=0;
		
		
		if(isFirstFailed==0){
			isFirstFailed=1;
			SetInstructionImage(inst_1_lion);
			fingerput_object_lion.transform.localScale = Vector3.one;
		} else {
			fingerput_object_lion.transform.localScale = Vector3.one;	
		}
	}

	void SetInstructionImage(GameObject G) {
		G.transform.localScale = Vector3.one;
		G.GetComponent<tk2dSprite>().spriteId=G.GetComponent<tk2dSprite>().GetSpriteIdByName("instructions-2-bg");
	}
	
	private void ResetScore(){
		ResetScore(successCount);
	}
	
	/// <summary>
	/// Stores the run's TotalScore as SocialScore before zeroing the score state.
	/// </summary>
	private void ResetScore(int successcount){
		ScoreMesh.text="0";
		ScoreMesh.Commit();
		
		PlayerPrefs.SetInt("SocialScore",TotalScore);
		TotalScore=0;
		CurrentScore=0;
		PlayerPrefs.SetInt("CurrentScore",0);
	}
	
	/// <summary>
	/// The finger was lifted before the bite. Stopping MyGoMethod prevents any bite or score. The
	/// mouth closes over 0.2 s, the miss animation plays, and score and streak reset as in
	/// LevelFailed.
	/// </summary>
	public void fingerUp() {
		transform.parent.Find("TextLabels").gameObject.SetActive(false);
		btn_Pause.SetActive(false);
		GameController.isLevelMissed=true;
		StopCoroutine("MyGoMethod");
		gamePlayAnimation.GetComponent<GamePlayAnimations>().Stop321GoAnimation();
		gamePlayAnimation.transform.Find("321Animation").gameObject.SetActive(false);
		missTheChance.SetActive(true);
		StartLion_MouthClose_Animation(0.2f);
		missTheChance.transform.Find("finger_missed").gameObject.GetComponent<Animation>().CrossFade("FingerUp_Anim",0.3f,PlayMode.StopAll);
		
		Invoke("ResetScore",0.01f);
		successCount=0;
		if(isFirstMissed==0){
			isFirstMissed=1;
			SetInstructionImage(inst_1_lion);
			fingerput_object_lion.transform.localScale = Vector3.one;
		} else {
			fingerput_object_lion.transform.localScale = Vector3.one;	
		}	
	}
	
	
	/// <summary>
	/// Example for time 0.15: time*100+5 = 20, times an integer from 10 to 19, gives 200 to 380.
	/// Any result outside 150..280 is replaced by a fresh integer from 150 to 279. The label then
	/// counts up by 3 per frame to TotalScore.
	/// </summary>
	IEnumerator CountScore(float time){
		if(time>0){
			
			CurrentScore=(int)(Random.Range(10,20)*(time*100+5));
			if(CurrentScore!=Mathf.Clamp(CurrentScore,150,280))
				CurrentScore=Random.Range(150,280);
			
			TotalScore+=CurrentScore;
			
			int scr=int.Parse(ScoreMesh.text);
			for(int  i=scr;i<TotalScore;i+=3){
				ScoreMesh.text=i.ToString();
				ScoreMesh.Commit();
				yield return new WaitForEndOfFrame();
			}
			ScoreMesh.text=TotalScore.ToString();
			ScoreMesh.Commit();
			// The best score updates live but is only saved in OnDisable.
			if(BestScore<TotalScore)
			{
				BestScore=TotalScore;
				BestMesh.text=BestScore.ToString();
				BestMesh.Commit();
			}
			PlayerPrefs.SetInt("CurrentScore",TotalScore);
			
			// A total of 750 unlocks shark mode once, provided neither status is set. The banner
			// drops in, waits 2 s, leaves and is destroyed, so shark_unlock is null afterwards.
			if(TotalScore>=750 && PlayerPrefs.GetInt("_SharkModeStatus")==0 && PlayerPrefs.GetInt("UnlockLevelStatus") == 0){
				PlayerPrefs.SetInt("_SharkModeStatus",1);
				shark_unlock.transform.parent.gameObject.SetActive(true);
				shark_unlock.gameObject.SetActive(true);
				iTween.MoveTo(shark_unlock,iTween.Hash("y",4.3f,"Time",0.8f,"easeType","easeOutBounce"));
				yield return new WaitForSeconds(2);
				iTween.MoveTo(shark_unlock,iTween.Hash("y",6f,"Time",0.8f,"easeType","linear"));
				yield return new WaitForSeconds(0.8f);
				Destroy(shark_unlock);
				shark_unlock=null;
			}
		}
	}
}
