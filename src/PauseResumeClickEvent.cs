using UnityEngine;

public class PauseResumeClickEvent : MonoBehaviour
{
	public AudioSource tap_audio;
	
	/// <summary>
	/// Resume only hides the pause panel; the gameplay underneath keeps its state.
	/// </summary>
	void OnMouseDown()
	{
		if(GameController.isButtonTaped)
		{	
			GameController.isButtonTaped=false;
			if(GameController.isSound){
				tap_audio.Play();
			}
			
			Vector3 punchVector3 = Vector3.zero;
			punchVector3 = GameController.buttonPunchScale;
			iTween.PunchScale(this.gameObject, iTween.Hash("amount",punchVector3,"time",0.8f,"delay",0f,"onComplete","ButtonTapEnable","onCompleteTarget",this.gameObject));
		}
	}
	
	void ButtonTapEnable(){			
		GameController.isButtonTaped=true;
		transform.parent.gameObject.SetActive(false);	
	}
}
