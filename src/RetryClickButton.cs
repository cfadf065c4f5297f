/*
 * Retry button. After the tap punch it pops the top of GameController's stack. It then restarts
 * the round for whichever gameplay is now on top, matched by GameObject name, and hides its own
 * panel.
 */
using UnityEngine;

public class RetryClickButton : MonoBehaviour {
	public GameObject lionAnimation;
	public GameObject sharkAnimation;
	public GameObject forestAnimation;
	public GameObject snowAnimation;
	public AudioSource tap_audio;
	
	void OnMouseDown(){
		if(GameController.isButtonTaped)
		{	
			GameController.isButtonTaped=false;
			if(GameController.isSound){
				tap_audio.Play();
			}
			
			iTween.PunchScale(this.gameObject, iTween.Hash("amount",GameController.buttonPunchScale,"time",0.8f,"delay",0f,"onComplete","ButtonTapEnable","onCompleteTarget",this.gameObject));
		}
	}
	
	void ButtonTapEnable(){
		GameController.instance.Pop();
		// If the name matches none of the four, nothing restarts, but taps are still re-enabled
		// and the panel still closes.
		if(GameController.instance.Peek().name.Equals("LionGamePlay") == true)
		{
			// Restarts at the mouth-open step, skipping the scale-in that OnEnable runs.
			lionAnimation.GetComponent<LionAnimation>().StartCoroutine("WaitForAnimationComplete"); // Lion Level Restart
		}
		else if(GameController.instance.Peek().name.Equals("GamePlayShark") == true)
		{
			sharkAnimation.GetComponent<SharkAnimation>().StartCoroutine("WaitForAnimationComplete");
		}
		else if(GameController.instance.Peek().name.Equals("ForestGamePlay") == true)
		{
			forestAnimation.GetComponent<ForestAnimation>().WaitForBladeAnimation();
		}
		else if(GameController.instance.Peek().name.Equals("SnowGamePlay") == true)
		{
			snowAnimation.GetComponent<SnowAnimation>().WaitForSnowBlade();
		}
		
		GameController.isButtonTaped=true;
		transform.parent.gameObject.SetActive(false);	
	}
}
