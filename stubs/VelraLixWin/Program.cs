// Stand-in for the manager's main program that the launcher starts; no part of the launcher.
// It says that it started and ends with the exit code that STANDIN_EXIT_CODE gives (0 when unset).
using System;

namespace VelraLixWin {
    class Program {
        static int Main(string[] args) {
            Console.WriteLine("VelraLixWin stand-in started");
            string code = Environment.GetEnvironmentVariable("STANDIN_EXIT_CODE");
            return string.IsNullOrEmpty(code) ? 0 : int.Parse(code);
        }
    }
}
