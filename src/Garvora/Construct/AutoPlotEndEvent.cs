/*
 * An empty CitrusGameEvent subclass whose type alone signals that story playback has ended.
 */
using PelviRio;

namespace Garvora.Construct
{
    public class AutoPlotEndEvent : CitrusGameEvent
    {
        //剧情结束
    }
}
