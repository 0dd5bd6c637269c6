/*
 * An empty CitrusGameEvent subclass whose type alone signals pausing automatic story playback.
 */
using PelviRio;

namespace Garvora.Construct
{
    public class AutoPlotPauseEvent:CitrusGameEvent
    {
        //停止自动剧情
    }
}
