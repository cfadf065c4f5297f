/*
 * Handles a tap on an on-screen back button. It plays the tap sound if sound is on and punches the
 * button's scale; when the tween ends, it hides and pops the top object of GameController's screen
 * stack and clears the unlock and help flags. The shared isButtonTaped flag blocks further taps
 * until this finishes.
 */
using UnityEngine;

public class BackButtonClickEvent : MonoBehaviour
{
    GameObject gameObject_back;
    public AudioSource tap_audio;

    void OnMouseDown()
    {
        if (GameController.isButtonTaped)
        {
            GameController.isButtonTaped = false;
            if (GameController.isSound)
            {
                tap_audio.Play();
            }
            // Scale the GameObject
            //To generate menu punch effect on the buttons when clicked
            iTween.PunchScale(gameObject, iTween.Hash("amount", GameController.buttonPunchScale, "time", 0.8f, "delay", 0.0f, "onComplete", "ButtonTapEnable", "onCompleteTarget", this.gameObject));
        }
    }
    void ButtonTapEnable()
    {
        // Nothing is popped when the stack is empty, but taps are still re-enabled.
        gameObject_back = GameController.instance.Peek();
        if (gameObject_back != null)
        {
            GameController.isUnlockInapp = false;
            GameController.isHelp = false;
            GameController.instance.Peek().SetActive(false);
            GameController.instance.Pop();
        }
        GameController.isButtonTaped = true;
    }
}
