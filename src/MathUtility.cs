/*
 * Integer helpers: the sign of a float as -1, 0 or 1, and wrapping an int into [min, min + length).
 */
public static class MathUtility
{
    public static int Sign(float value)
    {
        return value > 0 ? 1 : (value < 0 ? -1 : 0);
    }

    public static int Repeat(this int value, int min, int length)
    {
        int offset = (value - min) % length;
        if (offset < 0)
        {
            offset += length;
        }
        return min + offset;
    }
}
