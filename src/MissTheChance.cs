/*
 * Backs the missed-chance screen. When shown, it registers with GameController's stack, starts its
 * sound object and fills level_MissScore from the CurrentScore pref 0.01 s later. When hidden, it
 * resets the finger_missed position and clears isLevelMissed.
 */
using UnityEngine;

public class MissTheChance : MonoBehaviour {
	private tk2dTextMesh ScoreMesh;

    public GameObject fingermiss_sound;

    void OnEnable()
    {
        GameController.instance.PushObject(gameObject);
        fingermiss_sound.SetActive(true);
        Invoke("SetScore", 0.01f);
        MainscreenAspect.isAnythingOpen = true;
    }
    void OnDisable()
    {
        // Puts finger_missed back at its starting local position before the screen is next shown.
        transform.Find("finger_missed").transform.localPosition = new Vector3(-2.67f, -7f, -0.2f);
        GameController.isLevelMissed = false;
        if (fingermiss_sound != null)
        {
            fingermiss_sound.SetActive(false);
        }
        MainscreenAspect.isAnythingOpen = false;
    }
	void SetScore(){
		ScoreMesh = transform.Find ("level_MissScore").GetComponent<tk2dTextMesh> ();
		ScoreMesh.text = PlayerPrefs.GetInt ("CurrentScore").ToString();
		ScoreMesh.Commit ();
	}
}
