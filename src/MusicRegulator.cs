/*
 * Binds a slider to the saved music volume and moves a fill graphic to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicRegulator : MonoBehaviour
{
    public RectTransform fill;

    void Awake()
    {
        Slider slider = GetComponent<Slider>();
        slider.value = PlayerInfo.Static.musicVolume;
        SetVolume(slider.value);
    }

    public void SetVolume(float volume)
    {
        // Writes the same value to the playing music source and to the saved settings.
        Sounds.manager.musicSource.volume = PlayerInfo.Static.musicVolume = volume;

        Vector3 temp = fill.anchoredPosition;

        float size = fill.rect.width - 20;

        // Slides the fill left by the unfilled share of its width less 20. Example: width 220
        // gives size 200, so volume 0.25 puts x at -150 and volume 1 puts it at 0.
        temp.x = volume * size - size;
        fill.anchoredPosition = temp;
    }
}
