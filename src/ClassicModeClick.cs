/*
 * Opens the classic mode selection screen from the main menu. A tap is accepted only while
 * GameController.isButtonTaped is true; it clears the flag, plays the tap sound if sound is on and
 * punches the button. When the punch ends, ButtonTapEnable registers the screen with
 * GameController, activates it and records mode 0. It then fades in the screen's backdrop and
 * slides the mode and back buttons in from alternating sides. TrueTap restores tapping when the
 * last slide ends.
 */
using UnityEngine;

public class ClassicModeClick : MonoBehaviour {
	public GameObject classicMode;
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
		GameController.instance.PushObject(classicMode);
		if (classicMode != null) {
			classicMode.SetActive (true);
			// Mode 0 is read elsewhere as classic: SnowAnimation picks its slower blade fall range
			// and the classic best-score key for it.
			GameController.current_Mode = 0;
			PlayerPrefs.SetString("CurrentMode","Classic");
			transform.parent.parent.GetComponent<MainscreenAspect>().ModeSelected(0);
			iTween.ValueTo (gameObject, iTween.Hash ("time", 0.4f, "delay", 0f, "from", new Color(0, 0, 0, 0), 
			                                         "to", new Color(0, 0, 0, 1), "onupdate", "OnFadeIn"));
			// MoveFrom starts each button 7.2 units left (negative) or right of its resting place
			// and eases it back. Delays of 0, 0.2, 0.4, 0.6 and 0.8 s stagger the five buttons, so
			// the back button lands at 1.2 s.
			iTween.MoveFrom (classicMode.transform.Find ("LionMode").gameObject, 
			                 iTween.Hash ("x", -7.2f, "easeType", iTween.EaseType.easeOutCirc, "delay", 0f, "time", 0.4f));
			iTween.MoveFrom (classicMode.transform.Find ("SharkMode").gameObject, 
			                 iTween.Hash ("x", 7.2f, "easeType", iTween.EaseType.easeOutCirc, "delay", 0.2f, "time", 0.4f));
			iTween.MoveFrom (classicMode.transform.Find ("ForestMode").gameObject, 
			                 iTween.Hash ("x", -7.2f, "easeType", iTween.EaseType.easeOutCirc, "delay", 0.4f, "time", 0.4f));
			iTween.MoveFrom (classicMode.transform.Find ("SnowMode").gameObject, 
			                 iTween.Hash ("x", 7.2f, "easeType", iTween.EaseType.easeOutCirc, "delay", 0.6f, "time", 0.4f));
			// Only this last tween has onComplete, so taps stay blocked until the whole sequence
			// has landed.
			iTween.MoveFrom (classicMode.transform.Find ("Back_classicMode").gameObject, 
			                 iTween.Hash ("x", -7.2f, "easeType", iTween.EaseType.easeOutCirc, "delay", 0.8f, "time", 0.4f,"onComplete","TrueTap","onCompleteTarget",gameObject));
		}
	}
	void TrueTap(){
		GameController.isButtonTaped = true;
	}
	private void OnFadeIn(Color progress){
		classicMode.transform.Find ("Bg_Transparent").gameObject.GetComponent<tk2dSprite> ().color = progress;
	}
	
}
