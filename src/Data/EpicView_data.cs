/// <summary>Diamond skills: 0 income, 1 staff capacity, 2 recruiting, 3 water, 4 power, 5..7 speed of shop kind 0..2.</summary>
public static class EpicView_data
{
    /// <summary>
    /// The row index into property and diamond; name and des are parallel to it by the same index.
    /// </summary>
    public static int[] id = { 0, 1, 2, 3, 4, 5, 6, 7 };
    public static int[] name = { 300, 301, 302, 303, 304, 305, 306, 307 };
    public static int[] des = { 310, 311, 312, 313, 314, 315, 316, 317 };
    /// <summary>
    /// Five for every skill, matching the five columns of property and diamond.
    /// </summary>
    public static int[] count = { 5, 5, 5, 5, 5, 5, 5, 5 };
    /// <summary>
    /// Indexed as [skill, column]: row 1, column 2 gives 0.75, and the matching diamond entry is
    /// 80.
    /// </summary>
    public static float[,] property =
    {
        { 0.1f, 0.2f, 0.35f, 0.5f, 0.75f },
        { 0.25f, 0.5f, 0.75f, 1, 1.5f },
        { 0.1f, 0.2f, 0.35f, 0.5f, 0.75f },
        { 0.05f, 0.1f, 0.16f, 0.2f, 0.25f },
        { 0.05f, 0.1f, 0.16f, 0.2f, 0.25f },
        { 0.05f, 0.1f, 0.16f, 0.2f, 0.25f },
        { 0.05f, 0.1f, 0.16f, 0.2f, 0.25f },
        { 0.05f, 0.1f, 0.16f, 0.2f, 0.25f }
    };
    /// <summary>
    /// Each cost doubles along its row, 10 to 160, and row 1 is twice that.
    /// </summary>
    public static int[,] diamond =
    {
        { 10, 20, 40, 80, 160 },
        { 20, 40, 80, 160, 320 },
        { 10, 20, 40, 80, 160 },
        { 10, 20, 40, 80, 160 },
        { 10, 20, 40, 80, 160 },
        { 10, 20, 40, 80, 160 },
        { 10, 20, 40, 80, 160 },
        { 10, 20, 40, 80, 160 }
    };
}
