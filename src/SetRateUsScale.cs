/*
 * Collapses the child "container" to zero width and height whenever this object is enabled or
 * disabled, so it starts hidden until scaled up.
 */
using UnityEngine;

public class SetRateUsScale : MonoBehaviour
{
		void OnDisable ()
		{
				transform.Find ("container").transform.localScale = new Vector3 (0, 0, 1);
		}
		
		void OnEnable ()
		{
				transform.Find ("container").transform.localScale = new Vector3 (0, 0, 1);
		}
}
