/*
 * Steps the saved language forward or back through the Language enum, wrapping at both ends, and
 * refreshes every LangItem.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LanguageRegulator : MonoBehaviour
{

    public void NextLanguage()
    {
        int i = (int)PlayerInfo.Static.language + 1;
        // The wrap assumes Language values run from 0 to Length - 1. Example: with three
        // languages, Next from 2 gives 3, which wraps to 0.
        if (i >= Enum.GetValues(typeof(Language)).Length)
        {
            i = 0;
        }
        PlayerInfo.Static.language = (Language)i;
        LangItem.UpdateAll();
    }

    public void PreviousLanguage()
    {
        int i = (int)PlayerInfo.Static.language - 1;
        if (i < 0)
        {
            i = Enum.GetValues(typeof(Language)).Length - 1;
        }
        PlayerInfo.Static.language = (Language)i;
        LangItem.UpdateAll();
    }
}
