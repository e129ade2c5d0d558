using System;
using System.IO;

namespace account
{
    /// <summary>runs a print class as the host does, on the stand-in engine, and keeps what it printed</summary>
    static class Run
    {
        public static string Folder(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        public static string Print(PrintBase print, string form, out string errors)
        {
            Environment.SetEnvironmentVariable("P_FI_PRINT_FORM", form);
            Environment.SetEnvironmentVariable("P_FI_PRINT_FORMS", Folder("forms"));
            TextWriter stdout = Console.Out, stderr = Console.Error;
            var output = new StringWriter();
            var error = new StringWriter();
            Console.SetOut(output);
            Console.SetError(error);
            try { print.ShowDialog(); }
            finally { Console.SetOut(stdout); Console.SetError(stderr); }
            errors = error.ToString();
            return output.ToString();
        }
    }
}
