/*
 * Fills report variables for documents identified by NO_DOCU by answering the StartPrinting
 * callbacks that PrintBase forwards. The constructor builds an R_FI_DOCU_HELPER for the accounting
 * unit and the document numbers, and picks one of three print types from the report short name.
 * OnPrint sends each callback by args.id or by variable name to a routine that finds the current
 * page's document number, selects that document's rows in a helper table, and writes one column
 * into args.value. After a normal end, CreatePrintHistory inserts one history row per document
 * number unless the company setting turns this off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Duzon.Windows.Print;
using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.ERPU;
using static Duzon.ERPU.MA;
using System.Windows.Forms;


namespace account
{
    public abstract class R_FI_DOCU_BASE : PrintBase, IPrint
    {
        string _회계단위;
        string[] _전표번호들;

        protected R_FI_DOCU_HELPER helper;
        protected R_FI_EPNOTESE_HELPER ephelper;
        protected R_FI_ICNOTESE_HELPER ichelper;

        /// <summary>
        /// Reloaded on every note or parameter callback; it only holds the most recent lookup.
        /// </summary>
        Dictionary<string, List<string>> nm_notes = null;

        /// <summary>
        /// When this holds the callback's id, Link takes priority over every other branch in
        /// OnPrint.
        /// </summary>
        protected Dictionary<int, DataTable> Link = null;

        protected DocuPrintType docuPrintType = DocuPrintType.지출결의서;

        LinkIdDocu _Lid = new LinkIdDocu();

        #region bindId 기본값
        /// <summary>
        /// Subclasses assign report table IDs here. While 결재란표ID is -1, 결재란셋팅 does nothing.
        /// </summary>
        protected int 기본전표ID = -1;
        // 예산고정표
        protected int 예산고정표ID = -1;
        protected int 차대고정표ID = -1;
        protected int 거래처고정표ID = -1;
        protected int 결재란표ID = -1;
        /// <summary>
        /// Chooses whether GetCurrentDataRow reads DtGroup (true) or DtSourceDocu (false).
        /// </summary>
        protected bool 그룹테이블페이징 = true;
        protected bool 품의테이블사용 = false;
        #endregion

        #region 생성자
        protected R_FI_DOCU_BASE()
            : base()
        {

        }

        /// <summary>
        /// The short name is upper-cased before it is compared, so "r_fi_epnotese_0" gives 지출결의서
        /// and creates ephelper. Any name other than the two listed gives 대체전표, with neither
        /// ephelper nor ichelper created.
        /// </summary>
        protected R_FI_DOCU_BASE(string shortName, string 회계단위, params string[] 전표번호)
            : base(shortName)
        {
        	this._회계단위 = 회계단위;
            this._전표번호들 = 전표번호;

            this.helper = new account.R_FI_DOCU_HELPER(회계단위, 전표번호);

            string s = shortName.ToUpper();

            if (s == "R_FI_EPNOTESE_0")
            {
                docuPrintType = DocuPrintType.지출결의서;

                ephelper = new account.R_FI_EPNOTESE_HELPER(helper);
            }
            else if (s == "R_FI_ICNOTESE_0")
            {
                docuPrintType = DocuPrintType.수입결의서;

                ichelper = new account.R_FI_ICNOTESE_HELPER(helper);
            }
            else docuPrintType = DocuPrintType.대체전표;
            
        }
        #endregion
        #region SetBind
        public virtual void SetBinding()
        {
            R_FI_DOCU_SETDATAMAP mmir = new R_FI_DOCU_SETDATAMAP(this.RDF);
        }
        #endregion
        #region override
        protected override bool OnPrint(PrintArgs args)
        {
            if (Link != null && Link.ContainsKey(args.id))
            {
                // DtGroup is handed to _Lid before the table registered for this id is linked.
                _Lid.DtGroup = this.helper.DtGroup;

                _Lid.Link(args, Link[args.id]);

                return true;
            }
            else
            {

                // This check runs before the id checks, so @NM_PUMM0 is filled for any table id.
                if (args.var == "@NM_PUMM0")
                {
                    if (!품의테이블사용)
                    {
                        OnPrint_품의내역(args);
                        return true;
                    }
                }

                // The first matching branch wins. A @DR_SUM inside the 차대고정표 table is handled by
                // OnPrint_차대고정표, not by the sum branch below.
                if (args.id == 기본전표ID)
                {
                    OnPrint_기본전표(args);
                    return true;
                }

                else if (args.id == 예산고정표ID)
                {
                    OnPrint_예산고정표(args);
                    return true;

                }
                else if (args.id == 차대고정표ID)
                {
                    OnPrint_차대고정표(args);
                    return true;
                }
                else if (args.var == "@DR_SUM" || args.var == "@CR_SUM")
                {
                    DataRow drGroup = GetCurrentDataRow(args.page);

                    if (drGroup != null)
                    {
                        if (args.var == "@DR_SUM")
                            args.value = drGroup["AM_DR_SUM"].ToString();
                        if (args.var == "@CR_SUM")
                            args.value = drGroup["AM_CR_SUM"].ToString();
                    }
                    return true;
                }
                else if (args.var.Length == 9 && args.var.Substring(0, 8) == "@NM_NOTE")
                {
                    OnPrint_적요(args);
                    return true;
                }
                else if (args.var.Length == 11 && args.var.Substring(0, 10) == "@NM_BUDGET")
                {
                    OnPrint(args, "NM_BUDGET");
                    return true;
                }
                else if (args.id == 거래처고정표ID)
                {
                    OnPrint_거래처고정표(args);
                    return true;

                }
                else return true;

            }
        }

        /// <summary>
        /// The result becomes IsPrintSucceed in PrintBase.
        /// </summary>
        protected override bool SucceedPrint(PrintArgs args)
        {
            return CreatePrintHistory();
        }
        #region 출력이력
        bool CreatePrintHistory()
        {
            // 설정값
            System.Data.DataTable dtEnv = DBHelper.GetDataTable("SELECT CD_ENV FROM MA_ENVD WHERE CD_COMPANY = '" + D.GetString(Login.회사코드).Replace("'", "''") + "' AND TP_ENV = 'YN_DOCURPTHS'");

            // When the setting row is missing, history is written. When it is "N", nothing is
            // written and the print is not counted as succeeded.
            if (dtEnv.Rows.Count > 0 && D.GetString(dtEnv.Rows[0]["CD_ENV"]) == "N") return false;

            if (_전표번호들 == null || _전표번호들.Length == 0) return false;
                        
            // Each column's DefaultValue fills every new row, so the loop only sets NO_DOCU. The
            // time is read once, so all rows share it.
            DataTable dtHistory = new DataTable();

            dtHistory.Columns.Add("CD_PC", typeof(string));
            dtHistory.Columns["CD_PC"].DefaultValue = _회계단위;

            dtHistory.Columns.Add("NO_DOCU", typeof(string));

            dtHistory.Columns.Add("DT_PRT", typeof(string));
            dtHistory.Columns["DT_PRT"].DefaultValue = Global.MainFrame.GetStringToday;

            dtHistory.Columns.Add("DT_TIME", typeof(string));
            dtHistory.Columns["DT_TIME"].DefaultValue = Global.MainFrame.GetDateTimeToday().ToLongTimeString();

            dtHistory.Columns.Add("CD_IP", typeof(string));
            dtHistory.Columns["CD_IP"].DefaultValue = BusinessInfo.ClientInfo.ClientIP;

            dtHistory.Columns.Add("ID_USER", typeof(string));
            dtHistory.Columns["ID_USER"].DefaultValue = Login.사원번호;



            foreach (string 전표번호 in _전표번호들)
            {
                DataRow dr = dtHistory.NewRow();

                dr["NO_DOCU"] = 전표번호;

                dtHistory.Rows.Add(dr);
            }


            SpInfo spInfo = new SpInfo();

            spInfo.CompanyID = Login.회사코드;
            spInfo.UserID = Login.사용자아이디;

            spInfo.DataValue = dtHistory;

            spInfo.SpNameInsert = "UP_FI_DOCU_PRTHISTORY_I";
            spInfo.SpParamsInsert = new string[] { "NO_DOCU", "CD_PC", "CD_COMPANY", "DT_PRT", "DT_TIME", "CD_IP", "ID_USER" };



            // The return value is the Save result, which becomes IsPrintSucceed.
            return DBHelper.Save(spInfo);
        }
        #endregion
        #endregion
        #region 결재란셋팅(override시 기본결재란 사용하지 않음)

        /// <summary>
        /// When 결재란표ID is set, the helper's own approval printing is turned off and the decision
        /// box is placed in that table, with the title passed through DD.
        /// </summary>
        public virtual void 결재란셋팅()
        {
            if (결재란표ID == -1)
                return;

            this.RDF.SetUsePrintApprove(false);
            this.RDF.PrintHelper.SetDecision(결재란표ID, RDF.PrintHelper.GetDecision(), Global.MainFrame.DD(Get결재제목), true);
        }

        #endregion
        #region 출력 기본부속메서드
        void OnPrint(PrintArgs args, string param)
        {

            nm_notes = this.helper.GetParam(1, param);


            string no_docu = GetCurrentNoDocu(args.page);
            List<string> lstnotes = null;

            if (nm_notes.ContainsKey(no_docu))
                lstnotes = nm_notes[no_docu];


            int nCount = D.GetTailNum(args.var);

            // A missing document, a -1 index or an index past the list's end each leave args.value
            // unset.
            if (lstnotes == null) return;
            if (nCount == -1) return;
            if (lstnotes.Count <= nCount) return;

            SetValue(args, lstnotes[nCount], nCount);

        }

        void OnPrint_적요(PrintArgs args)
        {
            nm_notes = this.helper.GetNmNotes(1);

            string no_docu = GetCurrentNoDocu(args.page);
            List<string> lstnotes = null;

            if (nm_notes.ContainsKey(no_docu))
                lstnotes = nm_notes[no_docu];


            int nCount = D.GetTailNum(args.var);

            if (lstnotes == null) return;
            if (nCount == -1) return;
            if (lstnotes.Count <= nCount) return;

            SetValue(args, lstnotes[nCount], nCount);
        }

        /// <summary>
        /// Returns an empty string when no row exists for the page. The later Select calls then
        /// filter on an empty NO_DOCU.
        /// </summary>
        string GetCurrentNoDocu(int page)
        {
            DataRow drCurrent = GetCurrentDataRow(page);

            if (drCurrent == null) return string.Empty;

            return D.GetString(drCurrent["NO_DOCU"]);
        }

        /// <summary>
        /// Pages count from 1, so page 1 reads row 0. A page beyond the row count returns null.
        /// </summary>
        DataRow GetCurrentDataRow(int page)
        {
            if (this.그룹테이블페이징)
            {
                if (this.helper.DtGroup.Rows.Count < page) return null;

                return this.helper.DtGroup.Rows[page - 1];
            }
            else
            {
                if (this.helper.DtSourceDocu.Rows.Count < page) return null;

                return this.helper.DtSourceDocu.Rows[page - 1];
            }
        }

        void SetValue(PrintArgs args, object value, int index)
        {
            string s = args.var.Substring(1, args.var.Length - 2);
            string strVar = "@" + s + index.ToString();

            if (args.var == strVar)
                args.value = D.GetString(value);
        }

        void OnPrint_기본전표(PrintArgs args)
        {
            DataTable dtTable = this.helper.DtSourceDocu;

            if (dtTable == null || dtTable.Rows.Count == 0) return;

            string no_docu = GetCurrentNoDocu(args.page);

            DataRow[] drs = dtTable.Select("NO_DOCU = '" + no_docu + "'");

            if (drs == null || drs.Length == 0) return;

            int nCount = D.GetTailNum(args.var);

            if (nCount == -1) return;
            if (drs.Length <= nCount) return;

            DataRow drCurrent = drs[nCount];

            string s = args.var.Substring(1, args.var.Length - 2);
            string strVar = "@" + s + nCount.ToString();

            if (args.var == strVar)
            {
                if (drCurrent.Table.Columns.Contains(s))
                    args.value = D.GetString(drCurrent[s]);
            }
        }

        /// <summary>
        /// Writes NM_PUMM from the current page's row when that column exists, whichever table the
        /// row comes from.
        /// </summary>
        void OnPrint_품의내역(PrintArgs args)
        {

            DataRow drCurrent = GetCurrentDataRow(args.page);


            if (drCurrent != null)
            {
                if (drCurrent.Table.Columns.Contains("NM_PUMM"))
                    args.value = drCurrent["NM_PUMM"].ToString();
            }

        }





        /// <summary>
        /// Uses the same row and column rule as OnPrint_기본전표, but against DtPartners.
        /// </summary>
        void OnPrint_거래처고정표(PrintArgs args)
        {
            DataTable dtTable = this.helper.DtPartners;

            if (dtTable == null || dtTable.Rows.Count == 0) return;

            string no_docu = GetCurrentNoDocu(args.page);

            DataRow[] drs = dtTable.Select("NO_DOCU = '" + no_docu + "'");

            if (drs == null || drs.Length == 0) return;

            int nCount = D.GetTailNum(args.var);

            if (nCount == -1) return;
            if (drs.Length <= nCount) return;

            DataRow drCurrent = drs[nCount];

            string s = args.var.Substring(1, args.var.Length - 2);
            string strVar = "@" + s + nCount.ToString();

            if (args.var == strVar)
            {
                if (drCurrent.Table.Columns.Contains(s))
                    args.value = D.GetString(drCurrent[s]);
            }
        }


        void OnPrint_예산고정표(PrintArgs args)
        {

            if (args.var == "") return;

            DataTable dtTable = null;

            // The print type decides the argument: "1" for 지출결의서, "2" for 수입결의서, "-1" otherwise.
            if (docuPrintType == DocuPrintType.지출결의서)
                dtTable = this.helper.GetTableEPNOTE("1");

            else if (docuPrintType == DocuPrintType.수입결의서)
                dtTable = this.helper.GetTableEPNOTE("2");

            else dtTable = this.helper.GetTableEPNOTE("-1");

            if (dtTable == null || dtTable.Rows.Count == 0) return;

            string no_docu = GetCurrentNoDocu(args.page);

            DataRow[] drs = dtTable.Select("NO_DOCU = '" + no_docu + "'");

            if (drs == null || drs.Length == 0) return;

            int nCount = D.GetTailNum(args.var);

            if (nCount == -1) return;

            // This equals drs.Length <= nCount. Unlike the other tables, no check is made that the
            // column exists before it is read.
            if (drs.Length < nCount + 1) return;

            DataRow drCurrent = drs[nCount];

            string s = args.var.Substring(1, args.var.Length - 2);
            string strVar = "@" + s + nCount.ToString();

            if (args.var == strVar)
                args.value = D.GetString(drCurrent[s]);
        }

        void OnPrint_차대고정표(PrintArgs args)
        {
            #region NEW
            // The length guard keeps the three-character Substring below in range.
            if (string.IsNullOrEmpty(args.var) || args.var.Length <= 3) return;

            string s = args.var.Substring(0, 3);
            // The sum names are tested before the "@DR" and "@CR" prefixes, because they share
            // those prefixes.
            if (args.var == "@DR_SUM" || args.var == "@CR_SUM")
            {
                DataRow drGroup = GetCurrentDataRow(args.page);

                if (drGroup != null)
                {
                    if (args.var == "@DR_SUM")
                        args.value = drGroup["AM_DR_SUM"].ToString();
                    if (args.var == "@CR_SUM")
                        args.value = drGroup["AM_CR_SUM"].ToString();
                }
            }

            else if (s == "@DR")
            {
                if (helper.DtDr != null && helper.DtDr.Rows.Count > 0)
                    OnPrint_차대고정표2(args, helper.DtDr);
            }
            else if (s == "@CR")
            {
                if (helper.DtCr != null && helper.DtCr.Rows.Count > 0)
                    OnPrint_차대고정표2(args, helper.DtCr);
            }
            #endregion
        }

        /// <summary>
        /// Selects the current document's rows in DtDr or DtCr and writes the column named by the
        /// variable's middle part from the nth row, using the same rebuilt-name match as SetValue.
        /// </summary>
        void OnPrint_차대고정표2(PrintArgs args,DataTable table)
        {
            if (table == null || table.Rows.Count == 0) return;
            else if (args.var.Length <= 3) return;

            string no_docu = GetCurrentNoDocu(args.page);

            DataRow[] drs = table.Select("NO_DOCU = '" + no_docu + "'");

            if (drs == null || drs.Length == 0) return;

            int nCount = D.GetTailNum(args.var);

            if (nCount == -1) return;

            if (drs.Length < nCount + 1) return;

            DataRow drCurrent = drs[nCount];

            string s = args.var.Substring(1, args.var.Length - 2);
            string strVar = "@" + s + nCount.ToString();

            if (args.var == strVar)
                args.value = D.GetString(drCurrent[s]);
        }

        #endregion
        #region Enums

        /// <summary>
        /// The constructor sets this from the report short name. OnPrint_예산고정표 uses it to choose
        /// which table to read.
        /// </summary>
        public enum DocuPrintType 
        { 
            지출결의서, 수입결의서, 대체전표 
        }
        #endregion
    }
}
