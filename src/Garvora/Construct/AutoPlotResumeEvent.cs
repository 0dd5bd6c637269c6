/*
 * An empty CitrusGameEvent subclass whose type alone signals resuming automatic story playback.
 */
using PelviRio;

namespace Garvora.Construct
{
    public class AutoPlotResumeEvent : CitrusGameEvent
    {
        //启动自动剧情
    }
}
