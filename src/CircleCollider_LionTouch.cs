/*
 * Turns a press and release on the lion's touch circle into the start and end of a round.
 * GameController.isFingerUp and isGameRunning are the shared flags that LionAnimation also reads.
 */
using UnityEngine;

public class CircleCollider_LionTouch : MonoBehaviour {
	public GameObject lion_animation;
	
	void OnMouseDown() {
		if(GameController.isFingerUp==1 && !GameController.isGameRunning){
			GameController.isGameRunning=true;
			GameController.isFingerUp=0;
			lion_animation.GetComponent<LionAnimation>().start321AnimationLion();
			transform.parent.Find("Circle_Lion").gameObject.SetActive(false);
			lion_animation.GetComponent<LionAnimation>().btn_Pause.SetActive(false);
		}
	}
	
	void OnMouseUp(){
		lion_animation.GetComponent<LionAnimation>().circle_Collider_Lion.SetActive(false);
		// Only a release while the round is still running, before MyGoMethod clears isGameRunning
		// at the bite, counts as lifting too early.
		if(GameController.isFingerUp==0 && GameController.isGameRunning) {
			lion_animation.GetComponent<LionAnimation>().fingerUp();
		}
		GameController.isGameRunning=false;
		GameController.isFingerUp=1;
	}
}
