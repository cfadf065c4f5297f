/*
 * Starts a forest round when the circle collider is pressed and ends it on release, using
 * GameController's static isFingerUp (1 when lifted, 0 when held) and isGameRunning flags. A press
 * starts a round only if the finger was up and no round is running; it then runs the countdown and
 * hides the lion circle and pause button.
 */
using UnityEngine;

public class CircleColliderForestTouch : MonoBehaviour
{
    public GameObject forest_Animation;

    void OnMouseDown()
    {
        if ((GameController.isFingerUp == 1))
        {
            if (GameController.isGameRunning == false)
            {
                GameController.isGameRunning = true;
                GameController.isFingerUp = 0;
                forest_Animation.GetComponent<ForestAnimation>().start321AnimationForest();
                transform.parent.Find("Circle_Lion").gameObject.SetActive(false);
                forest_Animation.GetComponent<ForestAnimation>().btn_Pause.SetActive(false);
            }
        }
    }
    void OnMouseUp()
    {
        // Release always hides this collider and resets both flags, so fingerUp runs only for a
        // round that a press started.
        forest_Animation.GetComponent<ForestAnimation>().circle_collider_forest.SetActive(false);
        if (GameController.isFingerUp == 0)
        {
            if (GameController.isGameRunning)
            {
                forest_Animation.GetComponent<ForestAnimation>().fingerUp();
            }
        }
        GameController.isGameRunning = false;
        GameController.isFingerUp = 1;
    }
}
