using System;
using System.IO;
using Duzon.ERPU;
using NUnit.Framework;

namespace account
{
    /// <summary>runs a print class as the host does, on the stand-in engine, and keeps what it printed</summary>
    static class Run
    {
        public static string Folder(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        /// <param name="layout">the form's fields ("table-id var"), in place of the example's layout</param>
        public static string Print(PrintBase print, string form, out string errors, params string[] layout)
        {
            string forms = Folder("forms");
            if (layout.Length > 0)
            {
                forms = Path.Combine(Path.GetTempPath(), "P_FI_PRINT.Tests.forms");
                Directory.CreateDirectory(forms);
                File.WriteAllLines(Path.Combine(forms, form), layout);
            }
            Environment.SetEnvironmentVariable("P_FI_PRINT_FORM", form);
            Environment.SetEnvironmentVariable("P_FI_PRINT_FORMS", forms);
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

    /// <summary>each test starts on the example database, and the server key it set is put back after it</summary>
    public abstract class OnExampleDatabase
    {
        string 서버키;

        [SetUp]
        public void LoadDatabase()
        {
            DBHelper.Load(Run.Folder("data/db.xml"));
            서버키 = D.서버키;
        }

        [TearDown]
        public void RestoreServerKey()
        {
            D.서버키 = 서버키;
        }
    }
}
