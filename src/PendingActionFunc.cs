using System;

/// <summary>
/// A step of an ActionSequence; it calls next when it is done.
/// </summary>
public delegate void PendingActionFunc(Action next);

/// <summary>
/// A step of an ActionSequence meant for a tween; next goes to the tween's completion.
/// </summary>
public delegate void PendingDoTweenActionFuc(Action next);
