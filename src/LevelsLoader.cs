/*
 * Prepares the level select screen. Awake hides the banner and sets the background. The Start
 * coroutine sizes two content pages to the canvas width and fills page 0 with the chosen
 * location's levels. It then sets up snapping over two screens and hides the loading overlay one
 * frame later.
 */
using UnityEngine;

public class LevelsLoader : MonoBehaviour
{
    public GameObject prefabContent = null;
    public GameObject prefabLevel = null;
    public Sprite backgroundSprite = null;
    public RectTransform parentForContents = null;
    public RectTransform canvas = null;
    public ScrollRectSnap snapManager = null;
    public UnityEngine.UI.Image background = null;
    public PagesScrolling pageButtons = null;

    void Awake()
    {
        AdSDK.SetBannerVisible(false);
        background.sprite = backgroundSprite;
    }

    void OnDestroy()
    {
        parentForContents = null;
        canvas = null;
        snapManager = null;
        background = null;
        pageButtons = null;
    }

    System.Collections.IEnumerator Start()
    {
        // Child 1 only gets its spacing reset, while child 0 also receives level data, so child 0
        // must hold at least 15 children.
        RectTransform currentContent = parentForContents.GetChild(1).GetComponent<RectTransform>();
        currentContent.GetComponent<LevelsContent>().ResetSpacing(canvas.rect.width);
        currentContent = parentForContents.GetChild(0).GetComponent<RectTransform>();
        currentContent.GetComponent<LevelsContent>().ResetSpacing(canvas.rect.width);
        for (int i = 0; i < 15; i++)
        {
            RectTransform rt = currentContent.GetChild(i).GetComponent<RectTransform>();
            LevelBehaviour lr = rt.GetComponent<LevelBehaviour>();
            lr.level = GetLevel(i);
            // A level is locked unless PlayerInfo reports it opened for Location.choosed.
            lr.locked = !PlayerInfo.OpennedLevel(Location.choosed, i);
            lr.SetCountStars(lr.level.stars);
            lr = null;
        }
        snapManager.MyStart(2);
        // Waiting one frame lets the layout apply before the loading overlay is hidden.
        yield return null;

        Loading.SetActive(false);
    }

    Level GetLevel(int index)
    {
        Level lvl = new Level();
        lvl.stars = PlayerInfo.StarCount(Location.choosed, index);
        lvl.number = index;
        return lvl;
    }
}
