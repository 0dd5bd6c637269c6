/// <summary>
/// 棋盘格子坐标。y = 0 为最下面一行，Up = (0, 1)。
/// </summary>
public struct FastVector2Int : System.IEquatable<FastVector2Int>
{
    public int x;
    public int y;

    /// <summary>
    /// Valid only checks for non-negative coordinates, so Invalid fails it, and so does any
    /// position with a negative part.
    /// </summary>
    public static readonly FastVector2Int Invalid = new FastVector2Int(-1, -1);
    public static readonly FastVector2Int Zero = new FastVector2Int(0, 0);
    /// <summary>
    /// A lower-case alias that holds the same value as Zero.
    /// </summary>
    public static readonly FastVector2Int zero = Zero;
    public static readonly FastVector2Int One = new FastVector2Int(1, 1);
    public static readonly FastVector2Int Up = new FastVector2Int(0, 1);
    public static readonly FastVector2Int Down = new FastVector2Int(0, -1);
    public static readonly FastVector2Int Left = new FastVector2Int(-1, 0);
    public static readonly FastVector2Int Right = new FastVector2Int(1, 0);

    public FastVector2Int(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public bool Valid()
    {
        return x >= 0 && y >= 0;
    }

    public FastVector2Int Add(FastVector2Int other)
    {
        return new FastVector2Int(x + other.x, y + other.y);
    }

    public FastVector2Int Sub(FastVector2Int other)
    {
        return new FastVector2Int(x - other.x, y - other.y);
    }

    public static FastVector2Int operator +(FastVector2Int a, FastVector2Int b)
    {
        return a.Add(b);
    }

    public static FastVector2Int operator -(FastVector2Int a, FastVector2Int b)
    {
        return a.Sub(b);
    }

    /// <summary>
    /// Both Equals overloads go through this operator, so ==, IEquatable and object equality always
    /// agree.
    /// </summary>
    public static bool operator ==(FastVector2Int a, FastVector2Int b)
    {
        return a.x == b.x && a.y == b.y;
    }

    public static bool operator !=(FastVector2Int a, FastVector2Int b)
    {
        return !(a == b);
    }

    public bool Equals(FastVector2Int other)
    {
        return this == other;
    }

    public override bool Equals(object obj)
    {
        // Null, or a boxed value of any other type, gives false instead of throwing.
        return obj is FastVector2Int && this == (FastVector2Int)obj;
    }

    public override int GetHashCode()
    {
        // Multiplication binds before XOR, so (1, 2) gives 397 ^ 2 = 399. (1, 0) and (0, 1) give
        // 397 and 1, so swapped coordinates hash differently.
        return x * 397 ^ y;
    }

    public override string ToString()
    {
        // Prints as "(x, y)", for example "(3, -1)".
        return string.Format("({0}, {1})", x, y);
    }
}
