/*
 * Builds the tile set picker: a random entry numbered 0, then one entry per AllFields name
 * numbered from 1. Start scrolls to and marks the saved set. OnDisable commits a changed choice to
 * PlayerInfo.Static and, when a MahjongManager is attached, refreshes the tiles on the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoContent : MonoBehaviour
{
    public GameObject prefabItem = null;
    public MyToggleGroup toggleGroup = null;
    public MahjongManager manager = null;

    public NormalizePositionSettings np = null;

    /// <summary>
    /// Toggle number last committed, so an unchanged choice is not saved again or re-sent to
    /// analytics.
    /// </summary>
    private int prevToggle = 0;

    void Awake()
    {
        RectTransform rect = Instantiate(prefabItem).GetComponent<RectTransform>();
        rect.transform.SetParent(transform);
        rect.localScale = Vector3.one;
        ItemContent item = rect.GetComponent<ItemContent>();
        item.image.sprite = Resources.Load<Sprite>("graphics/menu/settings/icon_random");
        item.number = 0;

        for (int i = 0; i < AllFields.size; i++)
        {
            rect = Instantiate(prefabItem).GetComponent<RectTransform>();
            rect.transform.SetParent(transform);
            rect.localScale = Vector3.one;
            item = rect.GetComponent<ItemContent>();
            // Icons are loaded by AllFields.allNames[i], so that array must hold at least
            // AllFields.size names.
            item.image.sprite = Resources.Load<Sprite>("graphics/menu/settings/" + AllFields.allNames[i]);
            item.number = i + 1;
        }
    }

    void Start()
    {
        RectTransform copy = transform.GetChild(PlayerInfo.Static.numDibs + 1).GetComponent<RectTransform>();
        ScrollRect sr = transform.parent.parent.GetComponent<ScrollRect>();
        sr.horizontalNormalizedPosition = 0;
        // Centres the content on the chosen set's item, child numDibs + 1 after the random one,
        // before np.Apply can override the position.
        sr.content.anchoredPosition = new Vector2(-copy.anchoredPosition.x + sr.content.rect.width / 2f, sr.content.anchoredPosition.y);

        if (PlayerInfo.Static.randomDibs)
        {
            toggleGroup.SetNumber(0, true);
        }
        else
        {
            toggleGroup.SetNumber(PlayerInfo.Static.numDibs + 1, true);
        }
        prevToggle = toggleGroup.number;
        // Runs after the centring above, so any axis set on np overrides it.
        np.Apply();
    }

    void OnDisable()
    {
        if (prevToggle == toggleGroup.number) return;
        prevToggle = toggleGroup.number;
        if (PlayerInfo.Static.numDibs != toggleGroup.number - 1)
        {
            AdSDK.SendEvent("DIBS_SET_" + toggleGroup.number);
        }
        if (toggleGroup.number == 0)
        {
            PlayerInfo.Static.randomDibs = true;
            // Choosing random draws a concrete set index now, from 0 to AllFields.size - 1.
            PlayerInfo.Static.numDibs = Random.Range(0, AllFields.size);
        }
        else
        {
            PlayerInfo.Static.randomDibs = false;
            PlayerInfo.Static.numDibs = toggleGroup.number - 1;
        }

        if (manager != null)
        {
            // The order matters: sprites are updated first, then every picked tile is unpicked,
            // then the minimum scale is recomputed.
            manager.UpdateTileSprites();
            manager.mapManager.UnpickAllDibs(manager.map, true);
            manager.UpdateMinScale();
        }
    }
}
