// Stand-in for the Unity namespaces that files only import (UnityEngine.SocialPlatforms, UnityEngine.Timeline) (engine not available here): one empty type each so the namespace exists.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset { }
}
