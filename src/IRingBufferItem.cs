/// <summary>
/// An element of a RingBuffer; isUsed marks it as handed out.
/// </summary>
public interface IRingBufferItem
{
    bool isUsed { get; set; }
}
