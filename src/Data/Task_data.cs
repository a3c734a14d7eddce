/// <summary>Tasks in order: TaskType value, building id (-1 any), need, diamond reward, description.</summary>
public static class Task_data
{
    public static int[] type = { 6, 5, 7, 1, 2, 3, 4, 6 };
    public static int[] id = { 0, 4, 1, -1, -1, -1, -1, 1 };
    public static long[] need = { 1, 1, 1, 1000, 2, 1, 1, 3 };
    public static int[] reward = { 10, 10, 10, 10, 15, 15, 20, 20 };
    public static int[] des = { 320, 321, 322, 323, 324, 325, 326, 327 };
}
