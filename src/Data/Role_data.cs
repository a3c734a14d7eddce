/// <summary>Staff kinds: 20 kinds with their multipliers.</summary>
public static class Role_data
{
    /// <summary>
    /// Twenty entries, one per staff kind; Scenes sizes the staff icons by this length.
    /// </summary>
    public static int[] name =
    {
        280, 281, 282, 283, 284, 285, 286, 287, 288, 289,
        290, 291, 292, 293, 294, 295, 296, 297, 298, 299
    };
    /// <summary>
    /// line and countDown climb by 0.05 from 1 to 1.95, and spend climbs by 0.1 from 1 to 2.9, so
    /// kind 10 has 1.5 and 2.
    /// </summary>
    public static float[] line =
    {
        1, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f, 1.4f, 1.45f,
        1.5f, 1.55f, 1.6f, 1.65f, 1.7f, 1.75f, 1.8f, 1.85f, 1.9f, 1.95f
    };
    public static float[] countDown =
    {
        1, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f, 1.4f, 1.45f,
        1.5f, 1.55f, 1.6f, 1.65f, 1.7f, 1.75f, 1.8f, 1.85f, 1.9f, 1.95f
    };
    public static float[] spend =
    {
        1, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f,
        2, 2.1f, 2.2f, 2.3f, 2.4f, 2.5f, 2.6f, 2.7f, 2.8f, 2.9f
    };
}
