/*
 * Blinks the eyes once. After 0.1 s each child eye is activated, shown and plays its blink clip,
 * and 0.3 s later every eye's renderer is hidden again.
 */
using UnityEngine;
using System.Collections;

public class SharkEyeBlink :MonoBehaviour
{
	
	IEnumerator BlinkSharkEyes()
	{
		yield return new WaitForSeconds (0.1f);
		
		foreach (Transform Eyes in transform) 
		{
			
			Eyes.gameObject.SetActive (true);
			Eyes.GetComponent<Renderer> ().enabled = true;

			Eyes.GetComponent<tk2dSpriteAnimator> ().Play ("SharkEyeBlink");
			
		}
		
		yield return new WaitForSeconds (0.3f);
		
		foreach (Transform Eyes in transform) 
		{
			
			Eyes.GetComponent<Renderer> ().enabled = false;
			
		}
		
	}

}
