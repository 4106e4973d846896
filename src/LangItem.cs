using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows whatIsThis on the Text beside it, in the current language.
/// </summary>
public class LangItem : MonoBehaviour
{
    static List<LangItem> all = new List<LangItem>();

    public WhatText whatIsThis;

    void Awake()
    {
        all.Add(this);
        Show();
    }

    void OnDestroy()
    {
        all.Remove(this);
    }

    /// <summary>
    /// The text is remembered, so a later language change shows it again.
    /// </summary>
    public void SetText(WhatText what)
    {
        whatIsThis = what;
        Show();
    }

    void Show()
    {
        GetComponent<Text>().text = Texts.GetText(whatIsThis);
    }

    public static void UpdateAll()
    {
        foreach (LangItem item in all)
        {
            item.Show();
        }
    }
}
