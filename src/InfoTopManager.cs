/*
 * Shows queued notices, each a text with a sprite, one at a time, and survives scene loads. The
 * show methods only enqueue. Update starts a show when nothing is showing, and Invoke delays then
 * run the chain: StartShow, the Open clip, WaitForClose, the showTime wait, the Close clip and
 * CloseCallBack. That chain either starts the next notice or clears showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoTopManager : MonoBehaviour
{
    public static InfoTopManager inst;

    public Text message;
    public Image logo;
    public Animation animate;

    public float showTime;
    float openTime;
    float closeTime;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        inst = this;
        showing = false;
        // Clips named Open and Close must exist, because their lengths time the Invoke chain.
        openTime = animate.GetClip("Open").length;
        closeTime = animate.GetClip("Close").length;
    }

    Queue<string> messages = new Queue<string>();
    Queue<Sprite> sprites = new Queue<Sprite>();

    bool showing;

    public void ShowAchieve(WhatText what, string id)
    {
        messages.Enqueue(Texts.GetText(WhatText.AchieveComplited) + ": \"" + Texts.GetText(what) + "\"!");
        // If no sprite name in StaticValue.achieves matches id, the sprite at index 0 is used.
        int index = 0;
        for (int i = 0; i < StaticValue.achieves.Length; i++)
        {
            if (StaticValue.achieves[i].name.Equals(id))
            {
                index = i;
                break;
            }
        }
        Sprite sprite = StaticValue.achieves[index];
        sprites.Enqueue(sprite);
    }

    /// <summary>
    /// Texts and sprites are queued in step, one of each per notice, so StartShow pairs them
    /// correctly.
    /// </summary>
    public void ShowMessage(string text, Sprite sprite)
    {
        messages.Enqueue(text);
        sprites.Enqueue(sprite);
    }

    void Update()
    {
        if (!showing && messages.Count > 0)
        {
            showing = true;
            StartShow();
        }
    }

    void StartShow()
    {
        message.text = messages.Dequeue();
        logo.sprite = sprites.Dequeue();
        animate.Play("Open");
        Invoke("WaitForClose", openTime);
    }

    void WaitForClose()
    {
        Invoke("Close", showTime);
    }

    void Close()
    {
        animate.Play("Close");
        Invoke("CloseCallBack", closeTime);
    }

    void CloseCallBack()
    {
        if (messages.Count > 0)
        {
            StartShow();
        }
        else
        {
            showing = false;
        }
    }
}
