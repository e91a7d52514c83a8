// The device program: starts the app as Android would and reads its commands from standard input.
using System;

namespace AndroidDevice
{
    static class Program
    {
        static int Main(string[] args)
        {
            string data = "device-data", screens = null, engine = Phone.DefaultEngine;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data": data = args[i + 1]; break;
                    case "--screens": screens = args[i + 1]; break;
                    case "--engine": engine = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: AndroidDevice [--data DIR] [--screens DIR] [--engine PATH]");
                        return 2;
                }
            }
            using var phone = new Phone(data, screens, engine);
            phone.Start();
            Console.WriteLine("device: started; commands: screen, tap N, touch N X Y, type N TEXT, back, sleep, resume, wait MS, quit");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.Write(phone.Execute(line));
            return 0;
        }
    }
}
