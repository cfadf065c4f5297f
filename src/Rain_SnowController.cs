/*
 * Loops a weather effect. After a random wait of 5 to 9 whole seconds, the ParticleRenderer is
 * enabled for 5 s, with the rain sound for objects tagged "Rain" and the snow sound otherwise. The
 * effect is then disabled, and after another random wait the cycle restarts.
 */
using UnityEngine;
using System.Collections;

public class Rain_SnowController : MonoBehaviour {
	public AudioSource RainSound, SnowSound;

	void Start(){
		StartCoroutine (RandomizeRain ());
	}
		
	
	private IEnumerator RandomizeRain(){
		yield return new WaitForSeconds (Random.Range(5,10));
		transform.GetComponent<ParticleRenderer> ().enabled = true;
		if(transform.tag == "Rain"){
			if(GameController.isSound){
				RainSound.Play();
			}
		}else{
			if(GameController.isSound){
				SnowSound.Play();
			}
		}
		yield return new WaitForSeconds (5f);
		transform.GetComponent<ParticleRenderer> ().enabled = false;
		if(transform.tag == "Rain"){
			if(GameController.isSound){
				RainSound.Stop();
			}
		}else{
			if(GameController.isSound){
				SnowSound.Stop();
			}
		}
		yield return new WaitForSeconds (Random.Range(5,10));
		// Each cycle starts a fresh coroutine and the current one then ends, so one instance runs
		// at a time.
		StartCoroutine (RandomizeRain ());
	}
	
}
