/// <summary>
/// Holds an Offset and a Range int array, both set by the constructor.
/// </summary>
public class ItemKey
{
    public int[] Range = null;
    public int[] Offset = new int[1];

    public ItemKey(int[] o, int[] r) { Offset = o; Range = r; }
}
