/*
 * Opens the pause panel 0.6 s after a tap, only while taps are enabled; it never clears
 * isButtonTaped itself.
 */
using UnityEngine;

public class PauseClickEvent : MonoBehaviour
{
	public GameObject pauseContainer;
	void OnMouseDown()
	{
		if(GameController.isButtonTaped)
		{	
			Invoke("ButtonTapEnable",0.6f);
		}
	}
	
	void ButtonTapEnable(){
		pauseContainer.SetActive(true);
	}
}
