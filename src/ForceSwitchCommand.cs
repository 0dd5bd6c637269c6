/*
 * Event type that carries one Puzzle.ActionCommand in its public command field.
 */
using PelviRio;

public class ForceSwitchCommand : CitrusGameEvent
{
    public Puzzle.ActionCommand command;
}
