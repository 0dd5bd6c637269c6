/*
 * Event with no payload, raised when the power mask panel opens.
 */
using PelviRio;

public class AddMask : CitrusGameEvent
{

}
