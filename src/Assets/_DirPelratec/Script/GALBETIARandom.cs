/// <summary>
/// Offers small random helpers, two drawing from one shared System.Random seeded by the tick count
/// and the rest from UnityEngine.Random. ThreadRandom adds a fraction of b to a, so results fall in
/// [a, a+b). plusMinus_range_base1 gives a factor near 1: for example, plusMin 0.1 and r 0.2 give
/// 0.7–0.9 or 1.1–1.3.
/// </summary>
public class GALBETIARandom
{
    private static System.Random cRandom = new System.Random(System.Environment.TickCount);

    public GALBETIARandom()
    {
    }

    public static float ThreadRandom(float a, float b)
    {
        return a + (float)GALBETIARandom.cRandom.NextDouble() * b;
    }

    public static float ThreadVaule()
    {
        return (float)GALBETIARandom.cRandom.NextDouble();
    }

    public static float plusMinus()
    {
        return UnityEngine.Random.value >= 0.5 ? -1 : 1;
    }

    public static float plusMinus(float r)
    {
        return UnityEngine.Random.value >= r ? -1 : 1;
    }

    public static float plusMinus_range_base1(float plusMin, float r)
    {
        float num = UnityEngine.Random.value >= 0.5 ? -1 : 1;
        float num2 = plusMin + UnityEngine.Random.value * r;
        return 1f + num * num2;
    }

    public static T GetAryRand<T>(T[] ary)
    {
        return ary[UnityEngine.Random.Range(0, ary.Length)];
    }
}
