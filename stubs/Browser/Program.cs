// Start of the program under the browser stand-in: the host page prints the screen at start and after
// each command read from standard input, one a line (see README.md for the commands).
using System;

namespace Browser
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            HostPage page = new HostPage(Console.Out);
            page.Start();
            page.PrintScreen();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                page.Command(line);
                page.PrintScreen();
            }
        }
    }
}
