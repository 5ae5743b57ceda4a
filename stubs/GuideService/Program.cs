// Stand-in for the guide web service (see GuideListener.cs): runs it on 127.0.0.1 at the port
// given as the first argument until the process is stopped.
using System;
using System.Threading;

namespace GuideService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (GuideListener listener = new GuideListener(int.Parse(args[0])))
            {
                Console.WriteLine("Guide service stand-in at " + listener.BaseAddress);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
