using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return new HostConsole(Console.Out).Main(args, Console.In);
        }
    }
}
