using UnityEngine;

public class SoundPlay : MonoBehaviour
{
    public void Play(int index)
    {
        Sounds.Play((Musics)index);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape plays the sound for index 5.
            Play(5);
        }
    }
}
