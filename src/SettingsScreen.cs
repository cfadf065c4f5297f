/*
 * Settings panel that sets MainscreenAspect.isAnythingOpen while enabled. On enable it saves
 * GameController.soundStatus to PlayerPrefs and shows the matching sound sprite.
 */
using UnityEngine;

public class SettingsScreen : MonoBehaviour
{
	void OnEnable(){
		MainscreenAspect.isAnythingOpen=true;
		PlayerPrefs.SetInt("_SoundStatus",GameController.soundStatus);
		SetSoundStatus(GameController.soundStatus);
	}
	
	void OnDisable() {
		MainscreenAspect.isAnythingOpen=false;
	}
	
	/// <summary>
	/// Status 1 shows the sound-off sprite and 0 the sound-on one; any other value leaves the
	/// sprite unchanged.
	/// </summary>
	void SetSoundStatus(int id) {
		tk2dSprite ts=transform.Find("Btn_Sound").GetComponent<tk2dSprite>();
		if(id==1)
		{
			ts.spriteId=ts.GetSpriteIdByName("sound-off-down");
		}else if(id==0)
		{
			ts.spriteId=ts.GetSpriteIdByName("sound-on-down");
		}
	}
	
	public void SetSoundStatus_Button(int id) {
		SetSoundStatus(id);
	}
	
	void HelpOpened() {
	}	
}
