/// <summary>Diamond store packs.</summary>
public static class StoreView_data
{
    /// <summary>
    /// Parallel to bonusDiamond and productId by pack index; its length also sizes the store text
    /// arrays in Scenes.
    /// </summary>
    public static double[] money = { 0.99, 4.99, 9.99, 19.99, 49.99, 99.99 };
    public static int[] bonusDiamond = { 80, 403, 807, 1535, 3959, 7676 };
    public static string[] productId = { "diamond80", "diamond403", "diamond807", "diamond1535", "diamond3959", "diamond7676" };
}
