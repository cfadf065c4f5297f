/*
 * Same press and release handling as the shark circle, for the snow round. A press that passes the
 * GameController gate starts SnowAnimation's countdown. A release hides the circle, reports a lift
 * while the round runs, and reopens the gate.
 */
using UnityEngine;

public class CircleColliderSnowTouch :MonoBehaviour{

	public GameObject snow_Animation;
	

	void OnMouseDown()
	{
		if (GameController .isFingerUp==1 && !GameController .isGameRunning){
			GameController .isGameRunning=true ;
			GameController .isFingerUp=0;
			snow_Animation.GetComponent <SnowAnimation>().start321AnimationSnow();
			transform.parent .Find("Circle_Lion").gameObject .SetActive (false);
			snow_Animation.GetComponent <SnowAnimation >().btn_Pause.SetActive (false);
		}
	}
	
	void OnMouseUp()
	{

		snow_Animation.GetComponent <SnowAnimation >().circle_collider_snow .SetActive (false);
		// While the round is still running, the lift is reported to SnowAnimation as a miss before
		// both flags are reset.
		if (GameController.isFingerUp==0 && GameController .isGameRunning)
		{
			snow_Animation.GetComponent <SnowAnimation>().fingerUp();
		}
		GameController .isGameRunning =false;
		GameController .isFingerUp=1;
	}
}
