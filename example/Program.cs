// The host's part, and no more: creates the print class named on the command line, hands it
// the host's data and calls ShowDialog(), as the ERP main program does.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace account
{
    static class Program
    {
        const string Usage = @"usage: P_FI_PRINT.Example.exe CLASS FORM ARGS...
  R_FI_TAXINOUT FORM 양식 기간 FROM TO 사업장 유형 DATA.xml
  R_FI_STANDARD FORM SHORTNAME requireSetData(Y/N) 결재란여부(Y/N) [DATA.xml [KEY=VALUE...]]
  R_FI_DOCU|R_FI_EPNOTESE|R_FI_ICNOTESE FORM 회계단위 전표번호...";

        /// <summary>
        /// Returns 2 after printing the usage text when the arguments are too few or malformed, and
        /// 0 once the dialog has run. args[0] picks the print class and args[1] is the form, so at
        /// least three arguments are needed before any case is tried.
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 3) { Console.Error.WriteLine(Usage); return 2; }
            string here = AppDomain.CurrentDomain.BaseDirectory;
            // These defaults only fill variables that are unset or empty, so values already set by
            // the caller win. Both paths are relative to the executable's folder, not the current
            // directory.
            Default("P_FI_PRINT_FORMS", Path.Combine(here, "forms"));
            Default("P_FI_PRINT_DB", Path.Combine(here, "data", "db.xml"));
            // Unlike the two defaults, the form name always overwrites any existing value.
            Environment.SetEnvironmentVariable("P_FI_PRINT_FORM", args[1]);

            PrintBase print;
            switch (args[0])
            {
                case "R_FI_TAXINOUT":
                    // Nine arguments are needed: class, form, 양식, 기간, FROM, TO, 사업장, 유형 and the
                    // data file. An unknown 양식 or 기간 name makes Enum.Parse throw rather than print
                    // the usage text.
                    if (args.Length < 9) goto default;
                    print = new R_FI_TAXINOUT((R_FI_TAXINOUT.양식)Enum.Parse(typeof(R_FI_TAXINOUT.양식), args[2]),
                        (R_FI_TAXINOUT.기간)Enum.Parse(typeof(R_FI_TAXINOUT.기간), args[3]), args[4], args[5], args[6], args[7], ReadTable(args[8]));
                    break;
                case "R_FI_STANDARD":
                    if (args.Length < 5) goto default;
                    // Only an exact "Y" counts as true; "y" or "N" both give false.
                    var standard = new R_FI_STANDARD(args[2], args[3] == "Y", args[4] == "Y");
                    if (args.Length > 5)
                        standard.NoSheetData = new Dictionary<string, object> { { args[1].ToUpper(), ReadTable(args[5]) } };
                    // Each argument from the seventh on is split at its first '=' only, so "A=B=C"
                    // maps key A to "B=C". An argument without '=' prints the usage text.
                    string[][] map = args.Skip(6).Select(a => a.Split(new[] { '=' }, 2)).ToArray();
                    if (map.Any(m => m.Length < 2)) goto default;
                    if (map.Length > 0)
                        standard.DataMap = new SetDataMap(map.Select(m => m[0]).ToArray(), map.Select(m => m[1]).ToArray());
                    print = standard;
                    break;
                case "R_FI_DOCU":
                    // With exactly three arguments the voucher list passed on is empty.
                    print = new R_FI_DOCU(args[2], args.Skip(3).ToArray());
                    break;
                case "R_FI_EPNOTESE":
                    print = new R_FI_EPNOTESE(args[2], args.Skip(3).ToArray());
                    break;
                case "R_FI_ICNOTESE":
                    print = new R_FI_ICNOTESE(args[2], args.Skip(3).ToArray());
                    break;
                default:
                    Console.Error.WriteLine(Usage); return 2;
            }

            print.ShowDialog();
            // The exit code stays 0 whatever IsPrintSucceed reports; success is only visible in
            // this output line.
            Console.WriteLine("IsPrintSucceed = " + print.IsPrintSucceed);
            return 0;
        }

        static void Default(string name, string value)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)))
                Environment.SetEnvironmentVariable(name, value);
        }

        static DataTable ReadTable(string path)
        {
            var dt = new DataTable();
            // The path is tried as given, relative to the current directory, first; otherwise it
            // is resolved against the executable's folder. DataTable.ReadXml cannot infer a
            // schema, so the file must carry its own.
            dt.ReadXml(File.Exists(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
            return dt;
        }
    }
}
