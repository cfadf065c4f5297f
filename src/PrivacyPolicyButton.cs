/*
 * Handles the consent popup's accept and privacy-policy buttons. They use the same tap lock and
 * sound as the other buttons, but punch by a fixed 0.1 on each axis.
 */
using UnityEngine;

public class PrivacyPolicyButton : MonoBehaviour {
	public AudioSource tap_audio;
	
	void OnMouseDown(){
		if (GameController.isButtonTaped) {
			GameController.isButtonTaped = false;
			if(GameController.isSound){
				tap_audio.Play();
			}
			iTween.PunchScale (gameObject, 
			                   iTween.Hash("amount", new Vector3(.1f,.1f,.1f), 
			            "time", 0.8f, "delay",
			            0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", gameObject));
		}
	}
	
	void ButtonTapEnable(){
		GameController.isButtonTaped = true;
		if (gameObject.name.Equals("btn-accept")) {
			// The popup's grandparent is hidden, and then a stored 1 records that consent was
			// given.
			transform.parent.parent.gameObject.SetActive(false);
			PlayerPrefs.SetInt("user_consent_taken", 1);
		}
		else if(gameObject.name.Equals("privacypolicy")){
			// Application.OpenURL hands the page to the system to open.
			Application.OpenURL("http://www.lannolin.example/privacypolicy.html");
		}
	}
}
