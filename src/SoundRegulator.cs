/*
 * Binds a slider to the saved sound effect volume and moves a fill graphic to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundRegulator : MonoBehaviour {

    public RectTransform fill;

    void Awake()
    {
        Slider slider = GetComponent<Slider>();
        slider.value = PlayerInfo.Static.soundVolume;
        SetVolume(slider.value);
    }

    public void SetVolume(float volume)
    {
        // Only the saved setting changes here; no audio source is adjusted.
        PlayerInfo.Static.soundVolume = volume;

        Vector3 temp = fill.anchoredPosition;

        float size = fill.rect.width - 20;

        // Same mapping as the music slider: volume 0 puts the fill at -(width - 20) and volume 1
        // puts it at 0.
        temp.x = volume * size - size;
        fill.anchoredPosition = temp;
    }
}
