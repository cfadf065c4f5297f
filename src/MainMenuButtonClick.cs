/*
 * Shared handler for several menu buttons that chooses its action by GameObject name once the tap
 * animation ends. A tap is taken only while GameController.isButtonTaped is true. It then plays
 * the tap sound when sound is on and punch-scales the button. ButtonTapEnable runs at the end of
 * the punch, restores the flag and acts. Rate-us opens a page through MainscreenAspect, and the
 * share buttons pass a title and a message to ShareApp.
 */
using UnityEngine;

public class MainMenuButtonClick : MonoBehaviour {
	public AudioSource tap_audio;
	
	void OnMouseDown(){
		if (GameController.isButtonTaped) {
			GameController.isButtonTaped = false;
			if(GameController.isSound){
				tap_audio.Play();
			}
			iTween.PunchScale (gameObject, 
			                   iTween.Hash("amount", GameController.buttonPunchScale, 
			            "time", 0.8f, "delay",
			            0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", gameObject));
		}
	}
	
	void ButtonTapEnable(){
		GameController.isButtonTaped = true;
		// Names are matched exactly; a name that matches no branch only re-enables taps.
		if (gameObject.name.Equals("RateUs")) {
			transform.parent.parent.GetComponent<MainscreenAspect>().OpenRateUsPage(0);
		} else if (gameObject.name.Equals ("Fb")) {
			// The plain Fb, Tweeter and Mail buttons send fixed promotional text with a store
			// link.
			ShareApp.Instance.shareText ("Finger Slayer - Wild","Finger Slayer Wild is the most thrilling reaction time game! Get it now from the Google Play! See how long your finger can survive the carnage!https://play.google.com/store/apps/details?id=com.lannolin.fingerslayerwild");
		} else if(gameObject.name.Equals("Tweeter")){
			ShareApp.Instance.shareText ("Finger Slayer Wild","Finger Slayer Wild is the most thrilling reaction time game! Get it from the Google Play! https://play.google.com/store/apps/details?id=com.lannolin.fingerslayerwild");
		} else if(gameObject.name.Equals("Mail")){
			ShareApp.Instance.shareText ("Finger Slayer Wild","Finger Slayer Wild is the most thrilling reaction time game! Get it from the Google Play! https://play.google.com/store/apps/details?id=com.lannolin.fingerslayerwild");
		} else if (gameObject.name.Equals ("btn_Fb")) {
			// The btn_ variants build the message from the stored SocialScore and PlayMode.
			// SnowAnimation.ResetScore writes SocialScore and the mode buttons write PlayMode, so
			// the message reports the last finished run.
			ShareApp.Instance.shareText ("Finger Slayer - Wild", "I just scored "+PlayerPrefs.GetInt("SocialScore")+" points in "+ 
			                             PlayerPrefs.GetString("PlayMode") + " mode of Finger Slayer Wild. Try to beat it!" + 
			                             "https://play.google.com/store/apps/details?id=com.lannolin.fingerslayerwild");
		} else if(gameObject.name.Equals("btn_Tweeter")){
			ShareApp.Instance.shareText("Finger Slayer Wild", "I just scored "+PlayerPrefs.GetInt("SocialScore")+" points in "+ 
			                            PlayerPrefs.GetString("PlayMode") + " mode of Finger Slayer Wild. Try to beat it! " + 
			                            "https://play.google.com/store/apps/details?id=com.lannolin.fingerslayerwild");
		}
		else if(gameObject.name.Equals("btn_Mail")){
			ShareApp.Instance.shareText("Finger Slayer Wild","Finger Slayer Wild is the most thrilling reaction time game! Get it from the Google Play! https://play.google.com/store/apps/details?id=com.lannolin.fingerslayerwild");

				}
		GameController.isButtonTaped = true;
		}
		
		
}
