/*
 * On start, gives this object's Image the game background sprite loaded from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundChangeOnLoad : MonoBehaviour
{
    void Start()
    {
        Image image = GetComponent<Image>();
        int num = PlayerInfo.Static.numBackground;

        if(PlayerInfo.Static.randomBackground)
        {
            // With int bounds, Random.Range excludes the upper bound, so num falls between 0 and
            // COUNT-1.
            num = Random.Range(0, BackgroundContent.COUNT);
        }

        image.sprite = Resources.Load<Sprite>("graphics/background_game");
    }
}
