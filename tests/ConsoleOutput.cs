using System;
using System.IO;

namespace torneTec.DiagnosticsManagementExtensions.Tests
{
    /// <summary>
    /// The host's message handler and help manager stand-ins print what they show.
    /// </summary>
    internal static class ConsoleOutput
    {
        public static string Of(Action action)
        {
            var original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }

            return output.ToString();
        }
    }
}
