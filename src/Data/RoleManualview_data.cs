/// <summary>Team manual: staff combos (role id + 1) and their income bonus in percent.</summary>
public static class RoleManualview_data
{
    public static int[] id = { 0, 1, 2, 3, 4, 5, 6, 7 };
    public static int[] bonusValue = { 5, 8, 10, 15, 12, 18, 25, 30 };
    public static int[] length = { 2, 3, 2, 4, 2, 3, 4, 4 };
    public static int[,] group =
    {
        { 1, 2, 3, 4 },
        { 3, 4, 5, 6 },
        { 6, 7, 8, 9 },
        { 8, 9, 10, 11 },
        { 12, 13, 14, 15 },
        { 14, 15, 16, 17 },
        { 17, 18, 19, 20 },
        { 1, 5, 10, 20 }
    };
}
