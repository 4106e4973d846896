/*
 * Writes the multiplier and localized score labels, and shows progress by sliding a fill bar
 * sideways.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExperienceLine : MonoBehaviour
{
    public Text x;
    public Text exp;
    public RectTransform fillObject;

    public void SetExp(int points, int multi)
    {
        x.text = "X" + multi;
        exp.text = Texts.GetText(WhatText.Score) + ": " + points;
    }

    public void SetPercents(float percents)
    {
        float width = fillObject.rect.width;
        Vector2 anchor = fillObject.anchoredPosition;
        // A value of 0 puts the bar one full width to the left, 0.5 puts it half a width left, and
        // 1 puts it at 0.
        anchor.x = -width + width * percents;
        fillObject.anchoredPosition = anchor;
    }
}
