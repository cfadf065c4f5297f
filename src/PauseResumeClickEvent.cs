/*
 * Resumes by closing the pause panel. A tap plays the click and punches the button while taps are
 * blocked. When the 0.8 s punch ends, taps are re-enabled and the parent panel is deactivated.
 */
using UnityEngine;

public class PauseResumeClickEvent : MonoBehaviour
{
	public AudioSource tap_audio;
	
	void OnMouseDown()
	{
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
		GameController.isButtonTaped=true;
		transform.parent.gameObject.SetActive(false);	
	}
}
