/*
 * Plays named clips on this object's Animation; releasing Escape while blocker is active plays the
 * close clip and hides blocker.
 */
using UnityEngine;

public class AnimationBTNS : MonoBehaviour {
    public GameObject blocker;
    public void Animate(string clip)
    {
        GetComponent<Animation>().Play(clip);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && blocker.activeSelf)
        {
            Animate("BTNS Close");
            blocker.SetActive(false);
        }
    }
}
