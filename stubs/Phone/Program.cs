// The stand-in phone's start: each argument is one tap, named by the text on screen, or "back".
using System;

namespace HSMetaDetector.Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var api = Environment.GetEnvironmentVariable("HSMETADETECTOR_API");
            if (string.IsNullOrEmpty(api))
            {
                Console.Error.WriteLine("Set HSMETADETECTOR_API to the API stand-in's address, such as http://127.0.0.1:8080.");
                Environment.Exit(2);
            }
            var phone = new Phone(api);
            Console.WriteLine(phone.Screen());
            foreach (var tap in args)
            {
                Console.WriteLine($">>> tap: {tap}");
                phone.Tap(tap);
                Console.WriteLine(phone.Screen());
            }
        }
    }
}
