/*
 * Starts and ends a shark round on press and release of this circle. The GameController flags
 * isFingerUp and isGameRunning act as a gate shared with the animation scripts, so a press starts
 * a countdown only when no round is running.
 */
using UnityEngine;

public class CircleColliderSharkTouch :MonoBehaviour{
	
	public GameObject shark_animation;
	

	void OnMouseDown()
	{
		if (GameController .isFingerUp==1 && !GameController .isGameRunning){
			GameController .isGameRunning=true ;
			GameController .isFingerUp =0;
			shark_animation .GetComponent<SharkAnimation>().start321AnimationShark();
			transform .parent .Find("Circle_Lion").gameObject .SetActive (false);
			shark_animation.GetComponent <SharkAnimation>().btn_Pause.SetActive (false);
		}
	}
	
	void OnMouseUp()
	{
		shark_animation .GetComponent <SharkAnimation >().circle_Collider_shark .SetActive (false);
		// If both flags still hold here, the lift came before MyGoMethod cleared isGameRunning at
		// the bite, so it counts as a miss.
		if (GameController.isFingerUp==0 && GameController .isGameRunning)
		{
			shark_animation .GetComponent <SharkAnimation>().fingerUp();
		}
		GameController .isGameRunning =false;
		GameController .isFingerUp=1;
	}
}
