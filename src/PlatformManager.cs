using UnityEngine;

public class PlatformManager : SimpleSingleton<PlatformManager>
{
	public ChannelType GetChannelType()
	{
		var type = ChannelType.None;

		type = ChannelType.GooglePlay;

		return type;
	}

	public string GetChannelString()
	{
		var channelString = string.Empty;
		var type = GetChannelType();
		switch (type)
		{
			case ChannelType.iOS:
				channelString = "iOS";
			break;

			case ChannelType.GooglePlay:
				channelString = "GooglePlay";
			break;

			default:
				channelString = string.Empty;
			break;
		}

		return channelString;
	}

    public string GetPlatformString()
    {
#if UNITY_ANDROID
            return "Android";
#elif UNITY_IOS
            return "iOS";
#else
            return "Editor";
#endif
    }
}
