/*
 * A level button whose lock state follows its overlay object, with stars filled from the given
 * count. Clicking it starts loading the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelRect : MonoBehaviour
{
    const int MAX_STARS = 3;

    public Image preview;
    public GameObject lockedObject;

    [HideInInspector]
    public Level level;

    public Image[] star;
    public Sprite noStar;
    public Sprite yesStar;

    public Text number;

    public bool locked
    {
        get
        {
            return lockedObject.activeSelf;
        }
        set
        {
            GetComponent<Button>().interactable = !value;
            lockedObject.SetActive(value);
        }
    }

    /// <summary>
    /// Fills the first k of the three stars. For example, k 2 gives full, full, empty, and any k
    /// above 3 fills all three.
    /// </summary>
    public void SetCountStars(int k)
    {
        for(int i = 0; i < MAX_STARS; i++)
        {
            if(i < k)
                star[i].sprite = yesStar;
            else
                star[i].sprite = noStar;
        }
    }

    public void LoadThisLevel()
    {
        Sounds.Play(Musics.Other);
        level.LoadInit();
        StartCoroutine(level.GameLoad());
    }
}
