/// <summary>Lucky wheel: even slots minutes of income, odd slots diamonds.</summary>
public static class LuckRandom_data
{
    public static int[] Glod = { 5, 5, 10, 10, 30, 20 };
}
