/*
 * Wraps a ReportHelper print job and turns its Printing events into calls on subclass hooks. Init
 * builds the helper and its PrintOption and subscribes the event handler; ShowDialog then starts
 * the print. On PreparePrint the script file name is stored, the helper is initialized, and
 * CreateInstance must assign Instance before the approval box and bindings are set on it. On
 * StartPrinting each callback goes to OnPrint. On StopPrinting with NormalEnd, SucceedPrint sets
 * IsPrintSucceed.
 */
using System;
using Duzon.Windows.Print;
using Duzon.Common.Forms;
using Duzon.Common.Util;
using static Duzon.ERPU.MA;

namespace account
{
    public abstract class PrintBase
    {
        #region 변수

        ReportHelper _rdf;
        PrintOption _option;

        string _rdfShortName;
        string _printFile;
        string _결재제목;

        /// <summary>
        /// Stays false unless a StopPrinting event with NormalEnd arrives and SucceedPrint returns
        /// true.
        /// </summary>
        bool _IsPrintSucceed = false;

        IPrint _instance;

        #endregion
        #region 생성자

        /// <summary>
        /// This constructor leaves RDF and Option null, so a subclass must call Init before
        /// ShowDialog.
        /// </summary>
        protected PrintBase()
        {

        }

        protected PrintBase(string rdfShortName)
        {
            Init(rdfShortName);
        }

        /// <summary>
        /// Subscribing here links every later Print call on this helper to reportHelper_Printing.
        /// </summary>
        protected void Init(string rdfShortName)
        {
            _rdfShortName = rdfShortName;
            _rdf = new ReportHelper(rdfShortName, "DEFAULT");
            _option = _rdf.CreatePrintOption();
            _rdf.Printing += new ReportHelper.PrintEventHandler(reportHelper_Printing);
        }
        #endregion
        #region 추상함수

        protected abstract void CreateInstance();
        protected abstract bool OnPrint(PrintArgs args);
        protected abstract bool SucceedPrint(PrintArgs args);

        #endregion
        #region Event Handler
        /// <summary>
        /// Returning false reports failure back to the helper. Actions other than the three handled
        /// here return true.
        /// </summary>
        bool reportHelper_Printing(object sender, PrintArgs args)
        {
            try
            {
                if (args.Action == PrintActionEnum.PreparePrint)
                {
                    if (!OnPreparePrint(args))
                    {
                        System.Diagnostics.Debug.WriteLine("OnPreparePrint");
                        return false;
                    }
                }
                else if (args.Action == PrintActionEnum.StartPrinting)
                {
                    if (!OnPrint(args))
                    {
                        System.Diagnostics.Debug.WriteLine("OnPrint");
                        return false;
                    }
                }
                else if (args.Action == PrintActionEnum.StopPrinting)
                {
                    // Other stop statuses leave IsPrintSucceed unchanged.
                    if (args.PrintStatus == PrintStatus.NormalEnd)
                    {
                        this._IsPrintSucceed = SucceedPrint(args);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // An exception thrown from any subclass hook is shown through MsgEnd and becomes a
                // false result.
                Global.MainFrame.MsgEnd(e);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// The order matters: CreateInstance must set Instance before 결재란셋팅 and SetBinding use it.
        /// </summary>
        bool OnPreparePrint(PrintArgs args)
        {
            PrintFile = args.scriptFile.ToUpper();
            RDF.Initialize();
            CreateInstance();
            결재란셋팅();
            Instance.SetBinding();
            return true;
        }

        private void 결재란셋팅()
        {
            Instance.결재란셋팅();
        }

        #region Property
        protected string RDFShortName
        {
            get { return this._rdfShortName; }
        }

        protected string PrintFile
        {
            get { return this._printFile; }
            set { this._printFile = value; }
        }

        public ReportHelper RDF
        {
            get { return this._rdf; }
        }

        public PrintOption Option
        {
            get { return this._option; }
        }

        /// <summary>
        /// This property can only be set; Get결재제목 reads the value back.
        /// </summary>
        public string Set결재제목 { set { _결재제목 = value; } }
        /// <summary>
        /// Falls back to a fixed default title when the value is null or empty.
        /// </summary>
        public string Get결재제목 { get { if (string.IsNullOrEmpty(_결재제목)) return "결재"; else return _결재제목; } }

        public bool IsPrintSucceed
        {
            get { return this._IsPrintSucceed; }
        }

        protected IPrint Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }
        #endregion
        #region 메서드
        /// <summary>
        /// An AccessViolationException shows only its message, and other exceptions go through
        /// MsgEnd. Nothing is rethrown, so callers must read IsPrintSucceed to learn the outcome.
        /// </summary>
        public void ShowDialog()
        {
            try
            {
                this._rdf.Print();
            }
            catch (System.AccessViolationException ex)
            {
                Global.MainFrame.ShowMessage(ex.Message);
            }
            catch (Exception ex)
            {
                Global.MainFrame.MsgEnd(ex);
            }
        }
        #endregion		
    }
}
