/*
 * Dismisses an alert popup when its OK button is tapped. The tap plays a sound and a punch-scale
 * animation. When the punch ends, the overlay sprite fades out and the button's parent shrinks,
 * and then the grandparent is hidden and the alert flag cleared. The shared
 * GameController.isButtonTaped flag blocks every button from the first press until SetObject sets
 * it back to true.
 */
using UnityEngine;

public class AlertOkClickEvent : MonoBehaviour {
	public AudioSource tap_audio;
	
	void OnMouseDown(){
		if (GameController.isButtonTaped) {
			GameController.isButtonTaped = false;
			if (GameController.isSound) {
				tap_audio.Play ();
			}
			iTween.PunchScale (gameObject, 
			                   iTween.Hash("amount", GameController.buttonPunchScale, 
			            "time", 0.8f, "delay",
			            0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", gameObject));
		}
	}
	
	void ButtonTapEnable(){
		// Fades alpha from 1 to 0 over 0.2 s; iTween calls OnFadeInAlert every frame with the
		// interpolated color.
		iTween.ValueTo (gameObject, iTween.Hash ("time", 0.2f, "delay", 0f, "easeType",iTween.EaseType.easeInCirc, "from", new Color (0, 0, 0, 1), 
		                                         "to", new Color (0, 0, 0, 0), "onupdate", "OnFadeInAlert"));
		// SetObject runs when this 0.2 s tween completes, the same length as the fade, so the
		// popup is hidden only after both have played.
		iTween.ScaleTo (transform.parent.gameObject, iTween.Hash (
			"easeType",iTween.EaseType.easeInQuart,"time", 0.2f, "delay", 0f, "onComplete",
			"SetObject", "onCompleteTarget", gameObject));
		
	}
	
	private void SetObject(){
		GameController.isAlert = false;
		// The grandparent also holds alert_trans, the overlay faded above, so deactivating it
		// hides the whole alert.
		transform.parent.parent.gameObject.SetActive (false);
		GameController.isButtonTaped = true;
	}
	
	private void OnFadeInAlert(Color progress){
		transform.parent.parent.Find ("alert_trans").gameObject.GetComponent<tk2dSprite> ().color = progress;
	}
	
}
