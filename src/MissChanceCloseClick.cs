/*
 * Closes the missed-chance screen. After the tap animation and a 0.2 s wait, it pops stack
 * entries, hides the object then on top, reopens the classic or super-star mode screen according
 * to current_Mode, shows MainScreen and finally hides its own parent.
 */
using UnityEngine;
using System.Collections;

public class MissChanceCloseClick : MonoBehaviour {

	public GameObject classicMode, superStarMode;
	public AudioSource tap_audio;

	private void OnMouseDown() {
		if (GameController.isButtonTaped)
		{
			GameController.isButtonTaped = false;
			if (GameController.isSound) {
				tap_audio.Play ();
			}
			iTween.PunchScale(gameObject, iTween.Hash("amount",GameController.buttonPunchScale, "time",0.8f,"delay",0f, "onComplete","ButtonTapEnable", "onCompleteTarget", gameObject));
		}
	}
	
	private void ButtonTapEnable() {
		StartCoroutine ("CheckMode");
	}
	
	private IEnumerator CheckMode(){
		yield return new WaitForSeconds (0.2f);
		GameController.instance.Pop ();
		// Any current_Mode other than 0 opens superStarMode. MainScreen is found as a sibling of
		// classicMode, so classicMode must be assigned even in that case.
		if (GameController.current_Mode == 0) {
			GameController.instance.Peek().SetActive(false);
			classicMode.transform.localScale = Vector3.one;
			classicMode.SetActive(true);
		} else {
			GameController.instance.Peek().SetActive(false);
			superStarMode.transform.localScale = Vector3.one;
			superStarMode.SetActive(true);			
		}
		GameController.instance.Pop ();
		classicMode.transform.parent.Find ("MainScreen").gameObject.SetActive (true);
		GameController.isButtonTaped = true;
		transform.parent.gameObject.SetActive (false);
	}
}
