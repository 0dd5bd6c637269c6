/// <summary>
/// The channels the build can be set to: None, iOS or GooglePlay.
/// </summary>
public enum ChannelType
{
    None,
    iOS,
    GooglePlay,
}
