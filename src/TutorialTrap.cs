/*
 * Marks where the tutorial waits: when the player enters, time freezes, the hold lifts and the
 * trap moves out of view.
 */
using UnityEngine;

public class TutorialTrap : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        string otherTag = other.gameObject.tag;

        if (otherTag == "Player")
        {
            TutorialManager.instance.pauseScreen();
            TutorialManager.instance.setUnHold();
            _hideMe();
        }
    }

    private void _hideMe()
    {
        // Moved away rather than disabled, so TutorialManager can place it again.
        gameObject.transform.position = new Vector3(0,20f,0);
    }
}
