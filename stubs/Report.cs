// Stand-in for the host's report engine (Duzon.Windows.Print), a renderer that is not rebuilt.
// Print() takes the form from the setting P_FI_PRINT_FORM (the real engine lets the user pick it),
// raises Printing with PreparePrint, then StartPrinting once per field of the form's layout on each
// page, then StopPrinting, and writes what was printed as plain text to standard output.
// A layout is a text file named like the form in the folder P_FI_PRINT_FORMS: one field a line,
// "table-id var"; one page per row of the table bound at id 1 (or of the bound DataView).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Duzon.Windows.Print
{
    public enum PrintActionEnum { PreparePrint, StartPrinting, StopPrinting, PTA_PAINT_STOP }
    public enum PrintStatus { NormalEnd }
    public enum LineAttr { LA_NONE, LA_TOP }
    public enum ExportMode { EXCEL_LINE }

    public class LineWidth { public int bottom; }

    public class PrintArgs
    {
        public PrintActionEnum Action;
        public PrintStatus PrintStatus;
        public string scriptFile;
        public int id;
        public string var;
        public string value;
        public int page;
        public int row;
        public int dataIndex;
        public LineAttr lineAttr;
        public LineWidth lineWidth = new LineWidth();
    }

    public class PrintOption
    {
        public enum TotalLineOption { Normal, TopBottom, LeftTopRightBottom }

        internal readonly List<string> Settings = new List<string>();

        public void 소계음영(string file, TotalLineOption option) { Settings.Add("소계음영 " + file + " " + option); }
    }

    public class PrintHelper
    {
        internal readonly List<string> Settings = new List<string>();
        internal string Decision;

        public string[] GetDecision() { return new[] { "담당", "검토", "승인" }; }

        public void SetDecision(int id, string[] boxes, string title, bool show)
        {
            Decision = "결재란 " + id + " " + title + ": " + string.Join(" | ", boxes) + (show ? "" : " (숨김)");
        }

        public void SetExcelMode(ExportMode mode) { Settings.Add("SetExcelMode " + mode); }
        public void SetExcelMode(int mode) { Settings.Add("SetExcelMode " + mode); }
    }

    public class ReportHelper
    {
        public delegate bool PrintEventHandler(object sender, PrintArgs args);
        public event PrintEventHandler Printing;

        readonly string _shortName;
        readonly SortedDictionary<string, DataTable> _tables = new SortedDictionary<string, DataTable>();
        readonly List<KeyValuePair<string, string>> _data = new List<KeyValuePair<string, string>>();
        readonly List<string> _settings = new List<string>();
        PrintOption _option;
        DataView _view;

        public ReportHelper(string shortName, string kind)
        {
            _shortName = shortName;
            PrintHelper = new PrintHelper();
        }

        public PrintHelper PrintHelper { get; private set; }
        public string[] DynamicFixedCols { set { _settings.Add("DynamicFixedCols " + string.Join(",", value)); } }

        public PrintOption CreatePrintOption() { return _option = new PrintOption(); }

        public void Initialize()
        {
            _tables.Clear(); _data.Clear(); _settings.Clear(); _view = null;
            PrintHelper = new PrintHelper();
        }

        public void SetDataTable(DataTable dt, int id) { _tables[id.ToString()] = dt; }
        public void SetDataTable(DataTable dt) { SetDataTable(dt, 1); }
        public void SetDataTable(string name, DataTable dt) { _tables[name] = dt; }
        public void SetDataView(DataView dv) { _view = dv; }
        public void SetData(string key, string value) { _data.Add(new KeyValuePair<string, string>(key, value)); }
        public void SetDrfStringData(string key, string value) { SetData(key, value); }

        public void SetFixedformStyle(int style) { _settings.Add("SetFixedformStyle " + style); }
        public void SetAutoTextHeightWidth(bool on) { _settings.Add("SetAutoTextHeightWidth " + on); }
        public void SetNoDataNotPaint(bool on) { _settings.Add("SetNoDataNotPaint " + on); }
        public void SetRDFPapersizeSeting(bool on) { _settings.Add("SetRDFPapersizeSeting " + on); }
        public void SetUsePrintApprove(bool on) { _settings.Add("SetUsePrintApprove " + on); }
        public void SetDecisionIncreaseLeft(bool on) { _settings.Add("SetDecisionIncreaseLeft " + on); }
        public void SetDecisionPaintPage(string pages) { _settings.Add("SetDecisionPaintPage " + pages); }
        public void DynamicCaptions(string[] tags, string[] captions, int beginCol, int endCol)
        {
            _settings.Add("DynamicCaptions " + string.Join(",", captions) + " " + beginCol + "-" + endCol);
        }
        public void DynamicDatas(string[] tags) { _settings.Add("DynamicDatas " + string.Join(",", tags)); }

        public void Print()
        {
            string form = Environment.GetEnvironmentVariable("P_FI_PRINT_FORM");
            if (string.IsNullOrEmpty(form)) form = _shortName + ".RDF";
            Console.WriteLine("== 출력물 " + form + " (" + _shortName + ")");

            if (!Raise(new PrintArgs { Action = PrintActionEnum.PreparePrint, scriptFile = form })) return;

            foreach (string s in _settings.Concat(_option == null ? new List<string>() : _option.Settings).Concat(PrintHelper.Settings))
                Console.WriteLine("설정 " + s);
            if (PrintHelper.Decision != null) Console.WriteLine(PrintHelper.Decision);
            foreach (var kv in _data) Console.WriteLine("값 " + kv.Key + " = " + kv.Value);
            DataTable view = _view == null ? null : _view.ToTable();
            if (view != null) WriteTable("뷰", view);
            foreach (var t in _tables) WriteTable("표 " + t.Key, t.Value);

            List<string[]> fields = Layout(form);
            DataTable pageSource = view ?? (_tables.ContainsKey("1") ? _tables["1"] : null);
            int pages = fields.Count == 0 ? 0 : pageSource == null ? 1 : Math.Max(1, pageSource.Rows.Count);
            for (int page = 1; page <= pages; page++)
                foreach (string[] field in fields)
                {
                    var args = new PrintArgs { Action = PrintActionEnum.StartPrinting, scriptFile = form, id = int.Parse(field[0]), var = field[1], page = page, row = page, dataIndex = page - 1 };
                    if (!Raise(args)) return;
                    Console.WriteLine("p" + page + " [" + args.id + "] " + args.var + " = " + args.value);
                }

            Raise(new PrintArgs { Action = PrintActionEnum.StopPrinting, PrintStatus = PrintStatus.NormalEnd, scriptFile = form });
        }

        bool Raise(PrintArgs args)
        {
            return Printing == null || Printing(this, args);
        }

        static List<string[]> Layout(string form)
        {
            string folder = Environment.GetEnvironmentVariable("P_FI_PRINT_FORMS");
            string path = string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, form);
            if (path == null || !File.Exists(path)) return new List<string[]>();
            return File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries)).ToList();
        }

        static void WriteTable(string title, DataTable dt)
        {
            if (dt == null) { Console.WriteLine(title + ": (없음)"); return; }
            Console.WriteLine(title + " " + dt.TableName + " (" + dt.Rows.Count + "행): " + string.Join(" | ", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow dr in dt.Rows)
                Console.WriteLine("  " + string.Join(" | ", dr.ItemArray.Select(v => Convert.ToString(v))));
        }
    }
}
