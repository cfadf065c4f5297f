/*
 * Plays the 3-2-1 countdown and the brief Go flash for gameplay scripts. Those scripts start these
 * coroutines by name, which lets Stop321GoAnimation and StopGoAnimation cancel them. Start removes
 * a LoadingDialog object once the scene begins. Clip321Go uses index 0 for Go and indices 1 to 3
 * for the digits, so it needs at least four clips.
 */
using UnityEngine;
using System.Collections;

public class GamePlayAnimations : MonoBehaviour {
	public AudioClip[] Clip321Go;
	private tk2dSprite thisSprite;
	void Start(){
		try{
			Destroy(GameObject.Find("LoadingDialog"));
		}catch{}
	}
	private IEnumerator Play321GoAnimation(GameObject G){
		thisSprite = G.GetComponent<tk2dSprite> ();
		G.SetActive (true);
		// For each digit from 3 down to 1, the sprite named by that digit is shown and its
		// animation plays. The digit's clip plays only when soundStatus is 0, and then the sprite
		// fades out.
		for (int i = 3; i > 0; i--) {
			thisSprite.spriteId = thisSprite.GetSpriteIdByName (i.ToString ());
			yield return new WaitForSeconds (0.03f);
			thisSprite.color = new Color (1f, 1f, 1f, 1f);
			if(G != null){
				G.GetComponent<Animation> ().Play ("321Test");
				if (GameController.soundStatus == 0) {
					GetComponent<AudioSource> ().PlayOneShot (Clip321Go [i]);
				}
			}
			yield return new WaitForSeconds (0.15f);
			// Alpha falls by 0.05 about every 0.02 s, from 1 to roughly -0.1, which is around 22
			// steps. Each digit therefore lasts at least about 0.7 s in total.
			for (float f = 1f; f >= -0.1f; f -= 0.05f) {
				if(thisSprite != null){
					thisSprite.color = new Color (1f, 1f, 1f, f);
				}
				yield return new WaitForSeconds (0.02f);
			}
			yield return new WaitForSeconds (0.1f);
		}
		G.SetActive (false);
	}
	
	void OnDestroy(){
		thisSprite = null;
		Clip321Go = null;
	}
	
	/// <summary>
	/// Stopping by name works only because the coroutine was started by name from each round.
	/// </summary>
	public void Stop321GoAnimation(){
		StopCoroutine ("Play321GoAnimation");
	}
	
	private IEnumerator PlayGoAnimation(GameObject G){
		if (GameController.soundStatus == 0) {
			GetComponent<AudioSource> ().PlayOneShot (Clip321Go [0]);
		}
		G.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		G.SetActive (false);
	}
	
	public void StopGoAnimation(){
		StopCoroutine ("PlayGoAnimation");
	}
}
