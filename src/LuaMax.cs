/*
 * Lua function taken as a C# delegate in MyTest (Global.GetInPath<LuaMax>("myMax")); the generated
 * DelegateBridge binds it to a Lua call with two numbers in and one number out.
 */
public delegate double LuaMax(double a, double b);
