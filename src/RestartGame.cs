/*
 * A restart request with no arguments; a Lua function can stand behind it (DelegateBridge).
 */
public delegate void RestartGame();
