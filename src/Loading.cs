/*
 * Rotates its object about the Z axis by -speed degrees every frame, so the spin rate follows the
 * frame rate.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public float speed;

	void Update(){
	transform.Rotate(0, 0, -speed);
	}
}
