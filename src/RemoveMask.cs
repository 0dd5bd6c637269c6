/*
 * Event with no payload, raised when the power mask panel closes.
 */
using PelviRio;

public class RemoveMask : CitrusGameEvent
{

}
