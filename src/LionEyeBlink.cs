/*
 * Blinks the lion's eyes once. After 0.1 s each child is shown and plays LionEyeBlink, and 0.3 s
 * later the renderers are hidden while the objects stay active.
 */
using UnityEngine;
using System.Collections;

public class LionEyeBlink : MonoBehaviour {
	IEnumerator BlinkLionEyes() {
		yield return new WaitForSeconds(0.1f);
		foreach (Transform obj in transform) {
			obj.gameObject.SetActive(true);
			obj.GetComponent<Renderer>().enabled = true;	
			obj.GetComponent<tk2dSpriteAnimator>().Play("LionEyeBlink");
		}
		yield return new WaitForSeconds(0.3f);
		foreach (Transform obj in transform){
			obj.GetComponent<Renderer>().enabled = false;	
		}
	}
}
