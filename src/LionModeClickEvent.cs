/*
 * Opens the lion game when tapped. isButtonTaped blocks other taps during the 0.8 s punch. When
 * the punch ends, ButtonTapEnable pushes the gameplay onto GameController's stack, calls
 * ModeClicked(1), shows the gameplay, hides every child of the grandparent and re-enables taps.
 */
using UnityEngine;

public class LionModeClickEvent : MonoBehaviour
{
	public GameObject lionGamePlay;
	public AudioSource tap_audio;
	
	void OnMouseDown()
	{
		if(GameController.isButtonTaped)
		{	
			GameController.isButtonTaped=false;
			if(GameController.isSound)
			{
				tap_audio.Play();
			}
			
			iTween.PunchScale(this.gameObject, iTween.Hash("amount",GameController.buttonPunchScale,"time",0.8f,"delay",0f,"onComplete","ButtonTapEnable","onCompleteTarget",this.gameObject));
		}
	}
	
	void ButtonTapEnable(){
		GameController.instance.PushObject(lionGamePlay);
		transform.parent.GetComponent<LevelSelection>().ModeClicked(1);
		PlayerPrefs.SetString("PlayMode","King Of The Forest");
		lionGamePlay.SetActive(true);
		
		foreach (Transform child in transform.parent.parent){
			child.gameObject.SetActive(false);
		}
		GameController.isButtonTaped=true;
	}
}
