/*
 * Builds the background picker and saves what it selects. Awake adds a random entry numbered 0,
 * then COUNT preset entries numbered 1 to COUNT. Start marks the saved choice in the toggle group
 * and schedules InvokeStart to scroll that entry into view. The choice is only written to
 * PlayerInfo.Static in OnDisable, which also reloads the game background sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundContent : MonoBehaviour
{
    /// <summary>
    /// Number of preset entries. Their icons load as icon_bg_0 up to icon_bg_5, so a sprite
    /// resource must exist for each index.
    /// </summary>
    public const int COUNT = 6;
    public GameObject prefabItem = null;
    public MyToggleGroup toggleGroup = null;
    public Image bgUI = null;
    public SpriteRenderer bg = null;
    public NormalizePositionSettings np = null;
    /// <summary>
    /// Toggle number last committed. OnDisable compares against it, so closing the panel without a
    /// change saves nothing.
    /// </summary>
    private int prevToggle = 0;

    void Awake()
    {
        RectTransform rect = Instantiate(prefabItem).GetComponent<RectTransform>();
        rect.SetParent(GetComponent<RectTransform>());
        rect.localScale = Vector3.one;
        ItemContent item = rect.GetComponent<ItemContent>();
        item.image.sprite = Resources.Load<Sprite>("graphics/menu/settings/icon_random");
        item.number = 0;

        for (int i = 0; i < COUNT; i++)
        {
            rect = Instantiate(prefabItem).GetComponent<RectTransform>();
            rect.SetParent(GetComponent<RectTransform>());
            rect.localScale = Vector3.one;
            item = rect.GetComponent<ItemContent>();
            item.image.sprite = Resources.Load<Sprite>("graphics/menu/settings/icon_bg_" + i);
            item.number = i + 1;
        }
    }

    void InvokeStart()
    {
        // Child 0 is the random item, so the chosen preset is child numBackground + 1.
        RectTransform copy = transform.GetChild(PlayerInfo.Static.numBackground + 1).GetComponent<RectTransform>();
        ScrollRect sr = transform.parent.parent.GetComponent<ScrollRect>();
        Rect rectt = sr.GetComponent<RectTransform>().rect;
        // Puts the chosen item at the viewport centre, clamped so the content edges never come
        // inside the viewport. Example: content 1000 wide, viewport 400, item at x 300 gives -300
        // + 500 = 200, which lies within -300 to 300 and is kept.
        float val = -copy.anchoredPosition.x + sr.content.rect.width / 2f;
        val = Mathf.Min(val, sr.content.rect.width / 2f - rectt.width / 2f);
        val = Mathf.Max(val, rectt.width / 2f - sr.content.rect.width / 2f);
        sr.content.anchoredPosition = new Vector2(val, sr.content.anchoredPosition.y);
        np.Apply();
    }

    void Start()
    {
        // Called through Invoke with a short delay rather than directly, so the centring runs
        // after this Start has set the toggle.
        Invoke("InvokeStart", 0.001f);
        if (PlayerInfo.Static.randomBackground)
        {
            toggleGroup.SetNumber(0, true);
        }
        else
        {
            toggleGroup.SetNumber(PlayerInfo.Static.numBackground + 1, true);
        }
        prevToggle = toggleGroup.number;
    }

    void OnDisable()
    {
        if (prevToggle == toggleGroup.number) return;
        prevToggle = toggleGroup.number;
        // Fires the analytics event only when the toggle differs from the stored preset, which is
        // number - 1.
        if (PlayerInfo.Static.numBackground != toggleGroup.number - 1)
        {
            AdSDK.SendEvent("BG_SET_" + toggleGroup.number);
        }
        if (toggleGroup.number == 0)
        {
            PlayerInfo.Static.randomBackground = true;
            PlayerInfo.Static.numBackground = Random.Range(0, AllFields.size);
        }
        else
        {
            PlayerInfo.Static.randomBackground = false;
            PlayerInfo.Static.numBackground = toggleGroup.number - 1;
        }

        if (bgUI != null)
        {
            bgUI.sprite = Resources.Load<Sprite>("graphics/Atlses/Game/background_game");
        }

        if (bg != null)
        {
            bg.sprite = Resources.Load<Sprite>("graphics/Atlses/Game/background_game");
        }
        // The previously loaded background sprites are no longer referenced after reassignment, so
        // unloading can free them.
        Resources.UnloadUnusedAssets();
    }
}
