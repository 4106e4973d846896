/*
 * Serializable location data with a static current selection. It supplies a title in the saved
 * language and a two-digit-index analytics code, both from its own entry and from
 * Location.choosed.
 */
using System;
using UnityEngine;
[Serializable]
public class Location
{
    /// <summary>
    /// The location chosen for play. It is set to the first entry by Locations.Awake and replaced
    /// by LocationLoader.LoadLocation.
    /// </summary>
    public static Location choosed;
    [HideInInspector]
    public int countStars;
    public int countMax;

    /// <summary>
    /// Titles indexed by the Language enum value, so there must be one entry per language.
    /// </summary>
    public string[] locals;
    public string title
    {
        get
        {
            return locals[(int)PlayerInfo.Static.language];
        }
    }

    [HideInInspector]
    public LocationWindow window = null;

    public string prefix;

    public string toLocalAnalytics
    {
        get
        {
            int num = 0;
            // The search starts at 1, so entry 0, or a location not in the list, produces 00.
            for (int i = 1; i < Locations.list.Length; i++)
            {
                if (Locations.list[i] == this)
                {
                    num = i;
                    break;
                }
            }
            string s = string.Empty;
            if (num < 10)
            {
                s = "0" + num.ToString();
            }
            else
            {
                s = num.ToString();
            }
            // Index padded to two digits, then the prefix in upper case. Example: index 3 with
            // prefix abc gives 03ABC, and index 12 gives 12ABC.
            return s + prefix.ToUpper();
        }
    }

    public static string toAnalytics
    {
        get
        {
            int num = 0;
            for (int i = 1; i < Locations.list.Length; i++)
            {
                if (Locations.list[i] == choosed)
                {
                    num = i;
                    break;
                }
            }
            string s = string.Empty;
            if (num < 10)
            {
                s = "0" + num.ToString();
            }
            else
            {
                s = num.ToString();
            }
            // Location.choosed must be set, or reading its prefix throws.
            return s + choosed.prefix.ToUpper();
        }
    }
}
