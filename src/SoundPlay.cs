/*
 * Plays a Musics sound by number for UI events, and plays the Close sound when Escape is pressed.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour
{
    public void Play(int index)
    {
        // The int argument lets inspector events, which take an int, select a Musics value.
        Sounds.Play((Musics)index);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Play((int)Musics.Close);
        }
    }
}
