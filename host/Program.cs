using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int code = new HostConsole(Console.Out).Main(args, Console.In);
            // Leaving play mode destroys the scene, so what it started ends (e.g. the dump tool's connection).
            HostEngine.Reset();
            return code;
        }
    }
}
