/*
 * Handles the win popup's buttons. Back loads the Menu scene, next advances
 * MahjongManager.levelChoosed and reloads Game, and reset sends an analytics event and then
 * reloads Game.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPopap : MonoBehaviour
{
    public Image[] stars;
    public Text[] timeChallenge;
    public AlphaCloser alphaShadow;
    public AlphaCloser alphaWindow;
    public Button next;
    public LangItem title;
    public Text plusMoney;
    public LangItem botDescription;
    public LangItem botButton;
    public Text gameTime;

    int counter;

    public void ButtonBack()
    {
        Application.LoadLevel("Menu");
    }

    public void ButtonNextLevel()
    {
        // With countMax 10, level 9 becomes 10 and Game loads; at 10 the button does nothing.
        if (MahjongManager.levelChoosed < Location.choosed.countMax)
        {
            MahjongManager.levelChoosed++;
            Application.LoadLevel("Game");
        }
    }

    public void ButtonResetLevel()
    {
        AdSDK.SendEvent("RESTARTED_POPUP_LVL_" + Location.toAnalytics + "_" + MahjongManager.levelEvent);
        Application.LoadLevel("Game");
    }
}
