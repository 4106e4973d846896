/*
 * Toggles the mutedSound setting and shows matching normal and pressed sprites on its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MutingMusic : MonoBehaviour
{
    public Sprite on1;
    public Sprite on2;
    public Sprite off1;
    public Sprite off2;

    /// <summary>
    /// Fetches the Button component again on every access.
    /// </summary>
    private Button btn => GetComponent<Button>();

    void Awake()
    {
        UpdateBTN();
    }

    private void UpdateBTN()
    {
        // A new SpriteState replaces the whole button state, so only the pressed sprite is set and
        // the others are cleared.
        var state = new SpriteState();
        if (PlayerInfo.Static.mutedSound)
        {
            btn.image.sprite = off1;
            state.pressedSprite = off2;
        }
        else
        {
            btn.image.sprite = on1;
            state.pressedSprite = on2;
        }
        btn.spriteState = state;
    }

    public void Click()
    {
        PlayerInfo.Static.mutedSound = !PlayerInfo.Static.mutedSound;
        UpdateBTN();
    }
}
