using UnityEngine;

/// <summary>
/// The tile sets. Every value is read for the current set, PlayerInfo.Static.numDibs; the sprites
/// live under graphics/dibs/&lt;name&gt;/ in sheet order.
/// </summary>
public static class AllFields
{
    public static readonly string[] allNames = new string[] { "classic" };

    /// <summary>
    /// Sheet of the classic set: three suits 1 to 9 (0..26), four winds (27..30), three dragons
    /// (31..33), then four flowers and four seasons, each a grouped kind: 42 sprites, 36 kinds.
    /// </summary>
    static readonly Entry[][] fields = new Entry[][]
    {
        new Entry[] { new Entry(false, 0, 33), new Entry(true, 34, 37), new Entry(true, 38, 41) },
    };

    // Tile width and height, and the offset of each layer above, in world units.
    static readonly float[] widths = new float[] { 1f };
    static readonly float[] heights = new float[] { 1.3f };
    static readonly float[] layerWidths = new float[] { -0.1f };
    static readonly float[] layerHeights = new float[] { 0.1f };
    static readonly Vector2[] shadows = new Vector2[] { new Vector2(0.05f, -0.05f) };

    public static int size { get { return allNames.Length; } }
    public static string name { get { return allNames[PlayerInfo.Static.numDibs]; } }
    public static Entry[] field { get { return fields[PlayerInfo.Static.numDibs]; } }
    public static float d_w { get { return widths[PlayerInfo.Static.numDibs]; } }
    public static float d_h { get { return heights[PlayerInfo.Static.numDibs]; } }
    public static float d_wz { get { return layerWidths[PlayerInfo.Static.numDibs]; } }
    public static float d_hz { get { return layerHeights[PlayerInfo.Static.numDibs]; } }
    public static Vector2 shadowPosition { get { return shadows[PlayerInfo.Static.numDibs]; } }
}
