/*
 * Uses the same tap-and-punch flow as PauseLevelClick but quits to the main menu. After
 * deactivating the active gameplay it pops two stack entries, shows mainmenu and re-enables taps.
 * It then hides every child of the grandparent, including this button's own panel.
 */
using UnityEngine;
using System.Collections;

public class PauseQuitClickEvent : MonoBehaviour
{
	public GameObject mainmenu;
	public GameObject lionAnimation;
	public GameObject sharkAnimation;
	public GameObject forestAnimation;
	public GameObject snowAnimation;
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
		foreach (Transform obj in fingerput.GetComponentInChildren<Transform>()) {
			obj.gameObject.SetActive(false);
		}
		if (lionAnimation.transform.parent.gameObject.activeSelf) {
			lionAnimation.transform.parent.gameObject.SetActive(false);
		} else if (sharkAnimation.transform.parent.gameObject.activeSelf) {
			sharkAnimation.transform.parent.gameObject.SetActive(false);
		} else if (forestAnimation.transform.parent.gameObject.activeSelf) {
			forestAnimation.transform.parent.gameObject.SetActive(false);
		} else {
			snowAnimation.transform.parent.gameObject.SetActive(false);
		}
		
		// Pops twice where PauseLevelClick pops once, because this returns further back, to the
		// main menu.
		GameController.instance.Pop();
		GameController.instance.Pop();
		mainmenu.SetActive(true);
		GameController.isButtonTaped=true;
		
		foreach (Transform child in transform.parent.parent){
			child.gameObject.SetActive(false);
		}
	}
}
