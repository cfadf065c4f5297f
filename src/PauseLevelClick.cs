/*
 * Pause-menu button that leaves the game for the mode's level screen. A tap plays the click,
 * punches the scale and blocks taps. On completion CheckMode waits 0.2 s and hides the finger
 * prompts, then deactivates whichever gameplay parent is active. It shows the classic or superstar
 * screen by current_Mode, pops one stack entry, shows MainScreen and re-enables taps.
 */
using UnityEngine;
using System.Collections;

public class PauseLevelClick : MonoBehaviour
{
	public GameObject lionAnimation;
	public GameObject sharkAnimation;
	public GameObject forestAnimation;
	public GameObject snowAnimation;
	public GameObject classicMode;
	public GameObject superStarMode;
	public GameObject fingerput;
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
		StartCoroutine("CheckMode");
	}
	
	IEnumerator CheckMode() {
		yield return new WaitForSeconds(0.2f);
		// GetComponentInChildren returns fingerput's own Transform, and enumerating a Transform
		// yields its direct children.
		foreach (Transform obj in fingerput.GetComponentInChildren<Transform>()) {
			obj.gameObject.SetActive(false);
		}
		// The checks run lion, shark, forest in that order. If none of those is active, the snow
		// parent is deactivated.
		if (lionAnimation.transform.parent.gameObject.activeSelf) {
			lionAnimation.transform.parent.gameObject.SetActive(false);
		} else if (sharkAnimation.transform.parent.gameObject.activeSelf) {
			sharkAnimation.transform.parent.gameObject.SetActive(false);
		} else if (forestAnimation.transform.parent.gameObject.activeSelf) {
			forestAnimation.transform.parent.gameObject.SetActive(false);
		} else {
			snowAnimation.transform.parent.gameObject.SetActive(false);
		}
			
		if(GameController.current_Mode==0)
		{
			classicMode.transform.localScale = Vector3.one;
			classicMode.SetActive(true);
		}
		else
		{
			superStarMode.transform.localScale = Vector3.one;
			superStarMode.SetActive(true);
		}
		
		GameController.instance.Pop();		
		classicMode.transform.parent.Find("MainScreen").gameObject.SetActive(true);
		
		GameController.isButtonTaped=true;		
		// This also deactivates the panel that holds this button, so it must be the last step.
		foreach (Transform child in transform.parent.parent){
			child.gameObject.SetActive(false);
		}
	}
}
