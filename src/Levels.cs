using System.Globalization;
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Reads the text resource levels/&lt;level&gt;: one tile a line as "x y z" in grid units, halves
    /// allowed. The dibs keep the file's order.
    /// </summary>
    public static DibMap LoadLevel(int level)
    {
        DibMap map = new DibMap();
        TextAsset text = Resources.Load<TextAsset>("levels/" + level);
        foreach (string line in text.text.Split('\n'))
        {
            string[] xyz = line.Trim().Split(' ');
            if (xyz.Length == 3)
            {
                map.dibs.Add(new Dib(new Vector3(
                    float.Parse(xyz[0], CultureInfo.InvariantCulture),
                    float.Parse(xyz[1], CultureInfo.InvariantCulture),
                    float.Parse(xyz[2], CultureInfo.InvariantCulture))));
            }
        }
        return map;
    }
}
