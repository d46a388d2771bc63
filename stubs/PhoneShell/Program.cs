// Stand-in for the phone itself: one typed command a line (show, tap, type, draw, pick, answer, back, tiles, tile, quit).
using System;

namespace PhoneShell
{
    public static class Program
    {
        public static void Main()
        {
            Phone phone = new Phone();
            Console.Write(phone.Start());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") break;
                Console.WriteLine("> " + line);
                Console.Write(phone.Run(line));
            }
        }
    }
}
