/*
 * Turns the voucher rows held by an R_FI_DOCU_HELPER into the extra DataTables that each
 * customer-specific print layout needs, picking the layout from the value of D.서버키. The
 * constructor runs the matching builder once. Each builder reads the helper's tables
 * (DtSourceDocu, DtSourceTax, DtNote, DtGroup, DtICNOTESE, DtKOISLINE) and fills private table
 * fields, which read-only properties expose under different prefixes. Some branches change the
 * helper's own tables in place rather than building new ones. The two internal 테크노파크 methods are
 * separate entry points that reshape a table a caller passes in.
 */
using System;
using Duzon.Common.Forms;
using Duzon.Common.Util;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Duzon.ERPU;
using System.Windows.Forms;

namespace account
{
    #region 전표인쇄 관련 업체 헬퍼

    public class R_FI_ICNOTESE_HELPER
    {
        /// <summary>
        /// Supplies every input table; the HTC, KPRA and NSU branches also change or share its
        /// tables directly.
        /// </summary>
        R_FI_DOCU_HELPER helper;
        /// <summary>
        /// Working table for the TCHP/GTP layout with no property of its own; 테크노파크Icnotese fills
        /// it, and 테크노파크Icnotese12 and 테크노파크Icnotese34 both read it, so it must be built first.
        /// </summary>
        private DataTable dtPRIDAVANIcnote;
        /// <summary>
        /// The four numbered tables below are exposed as DtTCHPIcnote1 to DtTCHPIcnote4; fields 1
        /// and 3 start null and are created on first use inside their builders.
        /// </summary>
        private DataTable dtPRIDAVANIcnote1;
        private DataTable dtPRIDAVANIcnote2;
        private DataTable dtPRIDAVANIcnote3;
        private DataTable dtPRIDAVANIcnote4;

        /// <summary>
        /// Exposed as DtKAHPIcnote, DtNSUIcnote and DtKOISIcnote; the PELNEREL tables are exposed
        /// as DtKPRAIcnote1 to DtKPRAIcnote3.
        /// </summary>
        private DataTable dtELTERAIcnote;
        private DataTable dtVALSAFENIcnote;
        private DataTable dtCALTANOIcnote;
        private DataTable dtPELNERELIcnote1;
        private DataTable dtPELNERELIcnote2;
        private DataTable dtPELNERELIcnote3;
        /// <summary>
        /// Exposed through the DtCBSIcnote properties; "_fist" holds the first 14 lines of each
        /// document and "_next" holds the lines after that.
        /// </summary>
        private DataTable dtGARNOVOIcnote1;
        private DataTable dtGARNOVOIcnote2_fist;
        private DataTable dtGARNOVOIcnote2_next;
        private DataTable dtGARNOVOIcnote3_fist;
        private DataTable dtGARNOVOIcnote3_next;

        R_FI_DOCU_METHOD _M = new R_FI_DOCU_METHOD();

        #region 속성

        /// <summary>
        /// All building happens here, once per instance. Tables that do not belong to the current
        /// server key stay null, and so do their properties.
        /// </summary>
        public R_FI_ICNOTESE_HELPER(R_FI_DOCU_HELPER helper)
        {
            this.helper = helper;
            업체별ICNOTESE();
        }

        /// <summary>
        /// These getters return the fields as they are, so a caller can change the returned tables.
        /// </summary>
        public DataTable DtTCHPIcnote1
        {
            get { return dtPRIDAVANIcnote1; }
        }
        public DataTable DtTCHPIcnote2
        {
            get { return dtPRIDAVANIcnote2; }
        }
        public DataTable DtTCHPIcnote3
        {
            get { return dtPRIDAVANIcnote3; }
        }
        public DataTable DtTCHPIcnote4
        {
            get { return dtPRIDAVANIcnote4; }
        }


        public DataTable DtKAHPIcnote
        {
            get { return dtELTERAIcnote; }
        }
        public DataTable DtNSUIcnote
        {
            get { return dtVALSAFENIcnote; }
        }
        public DataTable DtKOISIcnote
        {
            get { return dtCALTANOIcnote; }
        }
        public DataTable DtKPRAIcnote1
        {
            get { return dtPELNERELIcnote1; }
        }
        public DataTable DtKPRAIcnote2
        {
            get { return dtPELNERELIcnote2; }
        }
        public DataTable DtKPRAIcnote3
        {
            get { return dtPELNERELIcnote3; }
        }
        public DataTable DtCBSIcnote1
        {
            get { return dtGARNOVOIcnote1; }
        }
        public DataTable DtCBSIcnote2_fist
        {
            get { return dtGARNOVOIcnote2_fist; }
        }
        public DataTable DtCBSIcnote2_next
        {
            get { return dtGARNOVOIcnote2_next; }
        }
        public DataTable DtCBSIcnote3_fist
        {
            get { return dtGARNOVOIcnote3_fist; }
        }
        public DataTable DtCBSIcnote3_next
        {
            get { return dtGARNOVOIcnote3_next; }
        }

        #endregion

        #region 업체별

        /// <summary>
        /// Picks one builder from D.서버키. Several keys share a builder: "TCHP"/"GTP",
        /// "KAHP"/"KAHP1", the four KOIS keys, and "CBS"/"CBS2"/"DZSQL".
        /// </summary>
        private void 업체별ICNOTESE()
        {
            switch (D.서버키)
            {
                case "TCHP":
                case "GTP":
                    테크노파크ICNOTESE();
                    break;
                case "KAHP":
                case "KAHP1":
                    건강관리협회ICNOTESE();
                    break;
                case "NSU":
                    남서울대ICNOTESE();
                    break;
                case "KOIS":
                case "KOIS1":
                case "KOIS2":
                case "KOIS9":
                    코위즈ICNOTESE();
                    break;
                // For "HTC" no field is filled; the helper's DtSourceDocu is edited in place
                // instead.
                case "HTC":
                    휴먼택전표();
                    break;
                case "KPRA":
                    한국플라스틱전표();
                    break;
                case "CBS":
                case "CBS2":
                case "DZSQL":
                    CBSICNOTESE();
                    break;
                // Any other key builds nothing, and every property returns null.
                default:
                    return;
            }
        }

        #endregion

        #region brirarel
        /// <summary>
        /// The order is required: the two later steps read dtPRIDAVANIcnote, which the first step
        /// creates.
        /// </summary>
        private void 테크노파크ICNOTESE()
        {
            테크노파크Icnotese();
            테크노파크Icnotese12();
            테크노파크Icnotese34();
        }
        #endregion

        #region soldato

        /// <summary>
        /// Builds the KAHP table of credit lines with expense note types F, G and H. It adds one
        /// subtotal row per document and budget-level triple, plus per-document and month/year
        /// totals, then blanks repeated level labels so they print once per group.
        /// </summary>
        private void 건강관리협회ICNOTESE()
        {
            // The DataView runs over a copy, so the row deletions below never reach the helper's
            // DtSourceDocu.
            dtELTERAIcnote = new
                DataView(helper.DtSourceDocu.Copy(), "TP_EPNOTE IN ('F','G','H')", "", DataViewRowState.CurrentRows).ToTable();

            // Returning here leaves dtELTERAIcnote empty, and DtKAHPIcnote returns that empty
            // table.
            if (dtELTERAIcnote == null || dtELTERAIcnote.Rows.Count == 0) return;

            DataRow[] rowar = dtELTERAIcnote.Select("TP_DRCR = '1'");

            foreach (DataRow row in rowar)
            {
                row.Delete();
            }

            // AcceptChanges removes the deleted debit rows for good; without it they would stay
            // with Deleted state and break the Select and Compute calls that follow.
            dtELTERAIcnote.AcceptChanges();

            List<string> colname = new List<string>(new string[] { "CD_PC", "NO_DOCU", "NO_DOLINE", "DT_ACCT", "NM_DEPT", "TP_EPNOTE", "NM_BUDGET", "NM_1LEVEL", "NM_2LEVEL", "NM_3LEVEL", "CD_1LEVEL", "CD_2LEVEL", "CD_3LEVEL", "NM_PARTNER", "AM_CR", "CD_BUDGET", "CD_BIZPLAN", "CD_BGACCT", "NM_NOTE", "CD_UMNG5", "DEC_LEASE" });

            // The loop runs over the source's columns because dtELTERAIcnote has the same column
            // set, and removing columns from the collection that is being enumerated would throw.
            foreach (DataColumn column in helper.DtSourceDocu.Columns)
            {
                if (!colname.Contains(column.ColumnName)) dtELTERAIcnote.Columns.Remove(column.ColumnName);
            }

            // Computed columns; SORT_GUBUN is "1" for a detail row and "2" for a subtotal row, so
            // a subtotal sorts after its details.
            dtELTERAIcnote.Columns.Add("NM_123LEVEL", typeof(string));
            dtELTERAIcnote.Columns.Add("CNT_NEWON", typeof(decimal));
            dtELTERAIcnote.Columns.Add("CNT_CHULJANG", typeof(decimal));
            dtELTERAIcnote.Columns.Add("CNT_DTOTAL", typeof(decimal));
            dtELTERAIcnote.Columns.Add("CNT_MTOTAL", typeof(decimal));
            dtELTERAIcnote.Columns.Add("CNT_YTOTAL", typeof(decimal));
            dtELTERAIcnote.Columns.Add("AM_DTOTAL", typeof(decimal));
            dtELTERAIcnote.Columns.Add("AM_MTOTAL", typeof(decimal));
            dtELTERAIcnote.Columns.Add("AM_YTOTAL", typeof(decimal));
            dtELTERAIcnote.Columns.Add("SORT_GUBUN", typeof(string));

            DataView dv = dtELTERAIcnote.DefaultView;

            // One row per distinct NO_DOCU and CD_1LEVEL/CD_2LEVEL/CD_3LEVEL; the next loop gives
            // it every other column so the Merge at the end lines the columns up.
            DataTable 소계Table = dv.ToTable(true, new string[] { "NO_DOCU", "CD_1LEVEL", "CD_2LEVEL", "CD_3LEVEL" });

            foreach (DataColumn column in dtELTERAIcnote.Columns)
            {
                if (!소계Table.Columns.Contains(column.ColumnName)) 소계Table.Columns.Add(column.ColumnName, column.DataType);
            }

            foreach (DataRow row in 소계Table.Rows)
            {
                // If any level code is empty, the whole build stops with an exception that names
                // the document.
                if (D.GetString(row["CD_1LEVEL"]) == string.Empty || D.GetString(row["CD_2LEVEL"]) == string.Empty || D.GetString(row["CD_3LEVEL"]) == string.Empty) throw new Exception("전표번호 [" + D.GetString(row["NO_DOCU"]) + "]는 실적미집계 예산계정입니다");

                // Every subtotal row comes from these detail rows, so rowar always has at least
                // one entry. The names shown are copied from the first match.
                rowar = dtELTERAIcnote.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND CD_1LEVEL = '" + D.GetString(row["CD_1LEVEL"]) + "' AND CD_2LEVEL = '" + D.GetString(row["CD_2LEVEL"]) + "' AND CD_3LEVEL = '" + D.GetString(row["CD_3LEVEL"]) + "'");

                row["NM_PARTNER"] = "[소 계]";
                row["SORT_GUBUN"] = "2";
                row["NM_123LEVEL"] = D.GetString(rowar[0]["NM_1LEVEL"]) + " " + D.GetString(rowar[0]["NM_2LEVEL"]) + " " + D.GetString(rowar[0]["NM_3LEVEL"]);
                row["NM_DEPT"] = D.GetString(rowar[0]["NM_DEPT"]);
                row["DT_ACCT"] = D.GetString(rowar[0]["DT_ACCT"]);
                row["NM_BUDGET"] = D.GetString(rowar[0]["NM_BUDGET"]);
                row["NM_1LEVEL"] = D.GetString(rowar[0]["NM_1LEVEL"]);
                row["NM_2LEVEL"] = D.GetString(rowar[0]["NM_2LEVEL"]);
                row["NM_3LEVEL"] = D.GetString(rowar[0]["NM_3LEVEL"]);

                // Sums the group's DEC_LEASE into CNT_NEWON when CD_UMNG5 is "1", and into
                // CNT_CHULJANG otherwise, along with AM_CR. Example: lines (DEC_LEASE 2, CD_UMNG5
                // "1", AM_CR 100) and (3, "2", 50) give a subtotal with CNT_NEWON 2, CNT_CHULJANG
                // 3 and AM_CR 150.
                foreach (DataRow row2 in rowar)
                {
                    if (D.GetString(row2["CD_UMNG5"]) == "1") row["CNT_NEWON"] = D.GetDecimal(row["CNT_NEWON"]) + D.GetDecimal(row2["DEC_LEASE"]);
                    else row["CNT_CHULJANG"] = D.GetDecimal(row["CNT_CHULJANG"]) + D.GetDecimal(row2["DEC_LEASE"]);

                    row["AM_CR"] = D.GetDecimal(row["AM_CR"]) + D.GetDecimal(row2["AM_CR"]);
                }
            }


            // These totals are taken before the subtotal rows are merged in, so each document's
            // amounts are counted once. Both dictionaries are read below by NO_DOCU at index 0.
            Dictionary<string, decimal[]> dic1 = _M.GetSum(dtELTERAIcnote, "NO_DOCU", false, new string[] { "DEC_LEASE" });
            Dictionary<string, decimal[]> dic2 = _M.GetSum(dtELTERAIcnote, "NO_DOCU", false, new string[] { "AM_CR" });

            dtELTERAIcnote.Merge(소계Table);

            List<string> 세부사업명 = new List<string>();

            decimal 금월출장 = 0;
            decimal 금년출장 = 0;
            decimal 금월명수 = 0;
            decimal 금년명수 = 0;

            // 세부사업명 records the NO_DOCU values already seen, so the stored procedure and the
            // month/year totals run only the first time each document is met in this loop.
            foreach (DataRow row in dtELTERAIcnote.Rows)
            {
                if (!세부사업명.Contains(D.GetString(row["NO_DOCU"])))
                {
                    SpInfo spInfo = new SpInfo();

                    spInfo.SpNameSelect = "UP_FI_DOCU_PRINT_ELTERA";
                    spInfo.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, D.GetString(row["CD_PC"]), D.GetString(row["DT_ACCT"]) };
                    ResultData result = Global.MainFrame.FillDataTable(spInfo) as ResultData;

                    // The two output parameters are the month and year values stored in CNT_MTOTAL
                    // and CNT_YTOTAL; a null output becomes 0.
                    금월명수 = result.OutParamsSelect[0, 0] == null ? 0 : D.GetDecimal(result.OutParamsSelect[0, 0]);
                    금년명수 = result.OutParamsSelect[0, 1] == null ? 0 : D.GetDecimal(result.OutParamsSelect[0, 1]);

                    rowar = dtELTERAIcnote.Select("NO_DOCU ='" + D.GetString(row["NO_DOCU"]) + "'");

                    // Fills 금월출장 and 금년출장 by ref from the document's rows. Rows that follow get
                    // the most recently computed values until a new NO_DOCU appears.
                    _M.GetMYTotal_ELTERA(rowar, ref 금월출장, ref 금년출장);
                }

                // Subtotal rows already hold summed counts, so only detail rows copy their own
                // DEC_LEASE into the matching count column.
                if (D.GetString(row["SORT_GUBUN"]) != "2")
                {
                    if (D.GetString(row["CD_UMNG5"]) == "1") row["CNT_NEWON"] = D.GetDecimal(row["DEC_LEASE"]);
                    else row["CNT_CHULJANG"] = D.GetDecimal(row["DEC_LEASE"]);
                }

                row["NM_DEPT"] = "[ " + D.GetString(row["NM_DEPT"]) + " ]";
                row["CNT_DTOTAL"] = dic1[D.GetString(row["NO_DOCU"])][0];
                row["AM_DTOTAL"] = dic2[D.GetString(row["NO_DOCU"])][0];
                row["CNT_MTOTAL"] = 금월명수;
                row["CNT_YTOTAL"] = 금년명수;
                row["AM_MTOTAL"] = 금월출장;
                row["AM_YTOTAL"] = 금년출장;
                row["NM_123LEVEL"] = D.GetString(row["NM_1LEVEL"]) + " " + D.GetString(row["NM_2LEVEL"]) + " " + D.GetString(row["NM_3LEVEL"]);
                // Detail rows come from the source with an empty SORT_GUBUN, so here they get "1";
                // subtotal rows keep "2".
                row["SORT_GUBUN"] = D.GetString(row["SORT_GUBUN"]) == string.Empty ? "1" : D.GetString(row["SORT_GUBUN"]);

                세부사업명.Add(D.GetString(row["NO_DOCU"]));
            }

            // Sorts so that within each document every level group lists its detail rows first and
            // its "[소 계]" row last.
            dtELTERAIcnote.DefaultView.Sort = "NO_DOCU,CD_1LEVEL, CD_2LEVEL, CD_3LEVEL, SORT_GUBUN ASC";

            string lvs = string.Empty; bool f = true;

            // Walks the rows in sorted view order and clears NM_123LEVEL whenever it matches the
            // row before. Example: three rows labelled "A B C" keep the label only on the first.
            // Writing through a DataRowView changes the underlying table row.
            foreach (DataRowView row in dtELTERAIcnote.DefaultView)
            {
                if (f) lvs = D.GetString(row["NM_123LEVEL"]); else
                {
                    if (lvs == D.GetString(row["NM_123LEVEL"])) row["NM_123LEVEL"] = string.Empty; else lvs = D.GetString(row["NM_123LEVEL"]);
                }

                f = false;
            }
        }

        #endregion

        #region privaria

        /// <summary>
        /// For each DtGroup document, sums AM_ACTSUM and AM_JSUM over its DtICNOTESE rows and
        /// copies the four level names from the first of those rows. A document with no matching
        /// rows stops the build with an exception.
        /// </summary>
        private void 남서울대ICNOTESE()
        {
            foreach (DataRow parent in helper.DtGroup.Rows)
            {
                DataRow[] rowar = helper.DtICNOTESE.Select("NO_DOCU = '" + D.GetString(parent["NO_DOCU"]) + "'");

                if (rowar == null || rowar.Length == 0) throw new Exception("수입결의전표인지 확인하세요!");

                decimal 당월 = 0;
                decimal 누계 = 0;

                foreach (DataRow row in rowar)
                {
                    당월 += D.GetDecimal(row["AM_ACTSUM"]);
                    누계 += D.GetDecimal(row["AM_JSUM"]);
                }

                parent["AM_ACTSUM"] = 당월;
                parent["AM_JSUM"] = 누계;

                parent["NM_1LEVEL"] = rowar[0]["NM_1LEVEL"];
                parent["NM_2LEVEL"] = rowar[0]["NM_2LEVEL"];
                parent["NM_3LEVEL"] = rowar[0]["NM_3LEVEL"];
                parent["NM_4LEVEL"] = rowar[0]["NM_4LEVEL"];
            }

            // This is the same object as helper.DtGroup, not a copy, so DtNSUIcnote and the helper
            // share these edited rows.
            dtVALSAFENIcnote = helper.DtGroup;
        }

        #endregion

        #region sydetor

        /// <summary>
        /// Reduces all KOIS voucher rows to one set of header values: the first suitable value of
        /// each field, running totals, and tax amounts split into four groups. It groups lines by
        /// side, account and A02, pivots them into debit/credit columns, then stamps the header
        /// values and the B1–B7 labels onto every pivoted row.
        /// </summary>
        private void 코위즈ICNOTESE()
        {
                string NM_PC = string.Empty;
                string DT_ACCT = string.Empty;
                string NM_DEPT = string.Empty;
                string NM_ACCT = string.Empty;
                string A02 = string.Empty;
                string TAX_NM_TP_TAX = string.Empty;
                string DT_WRITE = string.Empty;
                string DT_START = string.Empty;
                string NM_PUMM = string.Empty;
                string NM_DOCU_NOTE = string.Empty;
                string NO_DOCU = string.Empty;

                decimal AM_CR = 0;
                decimal AM_DR = 0;
                decimal TAX_AM_TAXSTD = 0;
                decimal TAX_AM_ADDTAX = 0;

                decimal TAX_AM_1 = 0;
                decimal TAX_AM_2 = 0;
                decimal TAX_AM_3 = 0;
                decimal TAX_AM_4 = 0;

                List<string> listdoc = new List<string>();

                string LN_PARTNER = string.Empty;
                string DC_ADS1_H = string.Empty;
                string NM_CEO = string.Empty;
                string NO_COMPANY = string.Empty;
                string NO_TEL = string.Empty;

                // Largest AM_AMT among credit lines with a non-empty A02; it is used below to pick
                // the A02 of the largest credit line.
                decimal mxcr = D.GetDecimal(helper.DtSourceDocu.Compute("MAX(AM_AMT)", "TP_DRCR = '2' AND A02 <> ''"));
                decimal sumdr = 0;
                sumdr = D.GetDecimal(helper.DtSourceDocu.Compute("SUM(AM_DR)", string.Empty));

                foreach (DataRow row in helper.DtSourceDocu.Rows)
                {
                    // Both merges run before this row's TAX_ and NM_DOCU_NOTE columns are read
                    // further down in the same pass.
                    _M.MegerTax(helper.DtSourceDocu, helper.DtSourceTax, row);
                    _M.MergeNote(helper.DtSourceDocu, helper.DtNote, row);

                    if (NM_PC == string.Empty) NM_PC = D.GetString(row["NM_PC"]);
                    if (DT_ACCT == string.Empty) DT_ACCT = D.GetString(row["DT_ACCT"]);
                    if (NM_DEPT == string.Empty) NM_DEPT = D.GetString(row["NM_DEPT"]);
                    // The account name comes from the first credit line whose CD_RELATION is not
                    // "31". The start date at the next branch comes from the first line whose
                    // CD_RELATION is "31".
                    if (NM_ACCT == string.Empty && D.GetString(row["TP_DRCR"]) == "2" && D.GetString(row["CD_RELATION"]) != "31") NM_ACCT = D.GetString(row["NM_ACCT"]);
                    // Takes A02 from the first row whose AM_AMT equals the largest credit amount,
                    // skipping the "***" value.
                    if (A02 == string.Empty && D.GetString(row["A02"]) != "***" && mxcr == D.GetDecimal(row["AM_AMT"])) A02 = D.GetString(row["A02"]);
                    if (TAX_NM_TP_TAX == string.Empty) TAX_NM_TP_TAX = D.GetString(row["TAX_NM_TP_TAX"]);
                    if (DT_WRITE == string.Empty) DT_WRITE = D.GetString(row["DT_WRITE"]);
                    if (DT_START == string.Empty && D.GetString(row["CD_RELATION"]) == "31") DT_START = D.GetString(row["DT_START"]);
                    if (NM_PUMM == string.Empty) NM_PUMM = D.GetString(row["NM_PUMM"]);
                    if (NM_DOCU_NOTE == string.Empty)
                    {
                        // Splits the note into lines after removing carriage returns, so "\r\n"
                        // and "\n" breaks are treated alike.
                        string[] arrayly = D.GetString(row["NM_DOCU_NOTE"]).Replace("\r", "").Split(new string[] { "\n" }, StringSplitOptions.None);
                        NM_DOCU_NOTE = _M.GetAttachData(arrayly, 14); // 14행씩 데이터를 갖고 있음
                    }

                    AM_CR += D.GetDecimal(row["AM_CR"]);

                    // AM_DR counts only debit lines with CD_ACITEM 11101000, 11103000 or 11107000.
                    // sumdr above covers every line's AM_DR and fills DR_SUM.
                    if (D.GetString(row["TP_DRCR"]) == "1" && (D.GetString(row["CD_ACITEM"]) == "11101000" || D.GetString(row["CD_ACITEM"]) == "11103000" || D.GetString(row["CD_ACITEM"]) == "11107000"))
                    {
                       AM_DR += D.GetDecimal(row["AM_DR"]);
                    }

                    TAX_AM_TAXSTD += D.GetDecimal(row["TAX_AM_TAXSTD"]);
                    TAX_AM_ADDTAX += D.GetDecimal(row["TAX_AM_ADDTAX"]);

                    if (!listdoc.Contains(D.GetString(row["NO_DOCU"]))) listdoc.Add(D.GetString(row["NO_DOCU"]));

                    // Partner details come from the first row with a non-empty A06; the address
                    // joins DC_ADS1_H and DC_ADS1_D with no separator.
                    if (LN_PARTNER == string.Empty && D.GetString(row["A06"]) != string.Empty)
                    {
                        LN_PARTNER = D.GetString(row["LN_PARTNER"]);
                        DC_ADS1_H = D.GetString(row["DC_ADS1_H"]) + D.GetString(row["DC_ADS1_D"]);
                        NM_CEO = D.GetString(row["NM_CEO"]);
                        NO_COMPANY = D.GetString(row["NO_COMPANY"]);
                        NO_TEL = D.GetString(row["NO_TEL"]);
                    }

                    // Sorts each row's TAX_AM_TAXSTD by TAX_TP_TAX: codes 11, 12, 13 and 18 go to
                    // TAX_AM_1; 16, 17, 19 and 1A go to TAX_AM_2; 14 and 15 go to TAX_AM_3; any
                    // other code, including empty, goes to TAX_AM_4.
                    if (D.GetString(row["TAX_TP_TAX"]) == "11" || D.GetString(row["TAX_TP_TAX"]) == "12" || D.GetString(row["TAX_TP_TAX"]) == "13" || D.GetString(row["TAX_TP_TAX"]) == "18")
                        TAX_AM_1 += D.GetDecimal(row["TAX_AM_TAXSTD"]);
                    else if (D.GetString(row["TAX_TP_TAX"]) == "16" || D.GetString(row["TAX_TP_TAX"]) == "17" || D.GetString(row["TAX_TP_TAX"]) == "19" || D.GetString(row["TAX_TP_TAX"]) == "1A")
                        TAX_AM_2 += D.GetDecimal(row["TAX_AM_TAXSTD"]);
                    else if (D.GetString(row["TAX_TP_TAX"]) == "14" || D.GetString(row["TAX_TP_TAX"]) == "15")
                        TAX_AM_3 += D.GetDecimal(row["TAX_AM_TAXSTD"]);
                    else
                        TAX_AM_4 += D.GetDecimal(row["TAX_AM_TAXSTD"]);
                }

                string[] cols = new string[] { "NM_ACCT", "CD_ACCT" };
                string[] cols2 = new string[] { "TP_DRCR", "CD_ACCT", "A02" };

                // One row for each distinct TP_DRCR, CD_ACCT and A02 combination; each becomes one
                // line of the pivot input.
                DataTable dttemp = helper.DtSourceDocu.DefaultView.ToTable(true, cols2);

                DataTable dttemp2 = new DataTable();

                List<string> fixeds = new List<string>();
                fixeds.Add("COUNT");
                fixeds.Add("NM_ACCT");
                fixeds.Add("TP_DRCR");
                fixeds.Add("NM_PC");
                fixeds.Add("NM_DEPT");
                fixeds.Add("CD_ACCT");
                fixeds.Add("A02_NEW");
                fixeds.Add("A02");
                fixeds.Add("TAX_NM_TP_TAX");
                fixeds.Add("DT_WRITE");
                fixeds.Add("DT_ACCT");
                fixeds.Add("DT_START");
                fixeds.Add("NM_PUMM");
                fixeds.Add("NM_DOCU_NOTE");
                fixeds.Add("AM_CR");
                fixeds.Add("AM_DR");
                fixeds.Add("TAX_AM_TAXSTD");
                fixeds.Add("TAX_AM_ADDTAX");
                fixeds.Add("NO_DOCU");
                fixeds.Add("TAX_AM_1");
                fixeds.Add("TAX_AM_2");
                fixeds.Add("TAX_AM_3");
                fixeds.Add("TAX_AM_4");
                fixeds.Add("LN_PARTNER");
                fixeds.Add("DC_ADS1_H");
                fixeds.Add("NM_CEO");
                fixeds.Add("NO_COMPANY");
                fixeds.Add("NO_TEL");
                fixeds.Add("DR_SUM");

                List<string> DRcols = new List<string>();
                DRcols.Add("DR_NM_ACCT");
                DRcols.Add("DR_AM_DR");
                DRcols.Add("DR_A02");

                List<string> CRcols = new List<string>();
                CRcols.Add("CR_NM_ACCT");
                CRcols.Add("CR_AM_CR");
                CRcols.Add("CR_A02");

                List<string> cols3 = new List<string>();
                cols3.AddRange(fixeds.ToArray());
                cols3.AddRange(DRcols.ToArray());
                cols3.AddRange(CRcols.ToArray());

                foreach (string col in cols3.ToArray())
                {
                    // COUNT, DR_AM_DR, CR_AM_CR and DR_SUM are decimal columns; every other
                    // column, including AM_CR and AM_DR, is a string column here.
                    if (col == "COUNT" || col == "DR_AM_DR" || col == "CR_AM_CR" || col == "DR_SUM") dttemp2.Columns.Add(col, typeof(decimal));
                    else dttemp2.Columns.Add(col, typeof(string));
                }
                foreach (DataRow row in dttemp.Rows)
                {
                    // The same filter selects the group's rows and drives both Compute sums, so a
                    // group's amounts are totalled. Example: two lines with AM_CR 100 and 200 in
                    // one group give AM_CR 300.
                    string temp1 = "TP_DRCR = '" + D.GetString(row["TP_DRCR"]) + "' AND CD_ACCT = '" + D.GetString(row["CD_ACCT"]) + "' AND A02 = '" + D.GetString(row["A02"]) + "'";
                    DataRow[] rowar = helper.DtSourceDocu.Select(temp1);

                    DataRow _new = dttemp2.NewRow();

                    foreach (DataColumn column in dttemp2.Columns)
                    {
                        // Same-named columns are copied from the group's first row; columns that
                        // exist only in this layout stay empty until later steps.
                        if (helper.DtSourceDocu.Columns.Contains(column.ColumnName)) _new[column.ColumnName] = rowar[0][column.ColumnName];
                    }

                    _new["AM_DR"] = D.GetDecimal(helper.DtSourceDocu.Compute("SUM(AM_DR)", temp1));
                    _new["AM_CR"] = D.GetDecimal(helper.DtSourceDocu.Compute("SUM(AM_CR)", temp1));

                    dttemp2.Rows.Add(_new);
                }
                dttemp2.AcceptChanges();

                // Builds the printed table from the grouped rows using the fixed, DR_ and CR_
                // column lists; every later step works on its result.
                dtCALTANOIcnote = this._M.GetDrCrTable(dttemp2, fixeds, DRcols, CRcols);

                string[] DF_NM = new string[7];

                // Rows.Find needs a primary key on DtKOISLINE. When no row matches "B1" to "B7",
                // that label stays null.
                for (int i = 1; i <= 7; i++)
                {
                    string colname = "B" + D.GetString(i);
                    DataRow row = helper.DtKOISLINE.Rows.Find(colname);
                    if (row != null) DF_NM[i - 1] = D.GetString(row["NM_SYSDEF"]);
                }

                // Adds the label columns only if the pivot did not already create them, so the
                // assignments below cannot fail on a missing column.
                if (!dtCALTANOIcnote.Columns.Contains("B1")) dtCALTANOIcnote.Columns.Add("B1");
                if (!dtCALTANOIcnote.Columns.Contains("B2")) dtCALTANOIcnote.Columns.Add("B2");
                if (!dtCALTANOIcnote.Columns.Contains("B3")) dtCALTANOIcnote.Columns.Add("B3");
                if (!dtCALTANOIcnote.Columns.Contains("B4")) dtCALTANOIcnote.Columns.Add("B4");
                if (!dtCALTANOIcnote.Columns.Contains("B5")) dtCALTANOIcnote.Columns.Add("B5");
                if (!dtCALTANOIcnote.Columns.Contains("B6")) dtCALTANOIcnote.Columns.Add("B6");
                if (!dtCALTANOIcnote.Columns.Contains("B7")) dtCALTANOIcnote.Columns.Add("B7");


                foreach (DataRow row in dtCALTANOIcnote.Rows)
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        string colname = "B" + D.GetString(i);
                        row[colname] = DF_NM[i - 1];
                    }

                    // Non-empty A02 values are wrapped in brackets, for example "X" becomes "[X]";
                    // empty values stay empty.
                    row["DR_A02"] = D.GetString(row["DR_A02"]) == string.Empty ? string.Empty : "[" + D.GetString(row["DR_A02"]) + "]";
                    row["CR_A02"] = D.GetString(row["CR_A02"]) == string.Empty ? string.Empty : "[" + D.GetString(row["CR_A02"]) + "]";
                    row["NM_PC"] = NM_PC;
                    row["NM_DEPT"] = NM_DEPT;
                    // CD_ACCT is overwritten with the header account name chosen in the first
                    // pass, and AM_CR/AM_DR with the overall totals, so every row carries the same
                    // header values.
                    row["CD_ACCT"] = NM_ACCT;
                    row["A02_NEW"] = A02;
                    row["TAX_NM_TP_TAX"] = TAX_NM_TP_TAX;
                    row["DT_ACCT"] = DT_ACCT;
                    row["DT_WRITE"] = DT_WRITE;
                    row["DT_START"] = DT_START;
                    row["NM_PUMM"] = NM_PUMM;
                    row["NM_DOCU_NOTE"] = NM_DOCU_NOTE;
                    row["AM_CR"] = AM_CR;
                    row["AM_DR"] = AM_DR;
                    row["TAX_AM_TAXSTD"] = TAX_AM_TAXSTD;
                    row["TAX_AM_ADDTAX"] = TAX_AM_ADDTAX;
                    // With more than 10 documents only the first and last are shown, in order of
                    // first appearance. Example: 12 documents give "first  ~  last". Ten or fewer
                    // are passed to _M.GetEtc with a comma.
                    row["NO_DOCU"] = listdoc.Count > 10 ? listdoc[0] + "  ~  " + listdoc[listdoc.Count - 1] : _M.GetEtc(listdoc.ToArray(), ",");
                    row["TAX_AM_1"] = TAX_AM_1;
                    row["TAX_AM_2"] = TAX_AM_2;
                    row["TAX_AM_3"] = TAX_AM_3;
                    row["TAX_AM_4"] = TAX_AM_4;
                    row["LN_PARTNER"] = LN_PARTNER;
                    row["DC_ADS1_H"] = DC_ADS1_H;
                    row["NM_CEO"] = NM_CEO;
                    row["NO_COMPANY"] = NO_COMPANY ;
                    row["NO_TEL"] = NO_TEL;
                    row["DR_SUM"] = sumdr;
                }
            
        }

        #endregion

        #region lorsaro

        /// <summary>
        /// Edits the helper's DtSourceDocu in place: accounts whose level is not "3" get a
        /// single-space name, and when management item 1 is "A02" its displayed value is taken from
        /// CD_A02.
        /// </summary>
        private void 휴먼택전표()
        {
            foreach (DataRow row in helper.DtSourceDocu.Rows)
            {
                if (D.GetString(row["TP_ACLEVEL"]) != "3") row["NM_ACCT"] = " ";
                if (D.GetString(row["CD_MNG1"]) == "A02") row["NM_MNGD1"] = row["CD_A02"];
            }
        }
        #endregion

        #region zenvario
        /// <summary>
        /// Builds three KPRA tables: one representative line per document, the partner credit
        /// lines, and a debit/credit pivot of every line.
        /// </summary>
        private void 한국플라스틱전표()
        {
            // The key makes Rows.Find below possible. It is set on the helper's own table and
            // requires NO_DOCU/NO_DOLINE pairs to be unique.
            helper.DtSourceDocu.PrimaryKey = new DataColumn[] { helper.DtSourceDocu.Columns["NO_DOCU"], helper.DtSourceDocu.Columns["NO_DOLINE"] };

            dtPELNERELIcnote1 = helper.DtSourceDocu.Clone();
            dtPELNERELIcnote2 = helper.DtSourceDocu.Clone();

            List<string> NOdocu = new List<string>();

            foreach (DataRow row in helper.DtSourceDocu.Rows)
            {
                if (!NOdocu.Contains(D.GetString(row["NO_DOCU"])))
                {
                    // NOdocu lets each document contribute one row to the first table, found at
                    // the line number GetMaxDoline returns for side "2" with MIN.
                    int doline = _M.GetMaxDoline(helper.DtSourceDocu, D.GetString(row["NO_DOCU"]), "2", R_FI_DOCU_METHOD.MaxMin.MIN);

                    DataRow temprow = helper.DtSourceDocu.Rows.Find(new object[] { row["NO_DOCU"], doline });

                    dtPELNERELIcnote1.ImportRow(temprow);

                    NOdocu.Add(D.GetString(row["NO_DOCU"]));
                }

                // Only credit-side lines with a partner code go into the second table; rows are
                // copied with ImportRow, so the source keeps them.
                if (D.GetString(row["TP_DRCR"]) == "1" || D.GetString(row["CD_PARTNER"]) == string.Empty) continue;

                dtPELNERELIcnote2.ImportRow(row);
            }

            List<string> cols = new List<string>(new string[] { "NO_DOCU", "TP_DRCR", "NM_ACCT", "AM_CR", "AM_DR" });

            List<string> DRcols = new List<string>();
            DRcols.Add("DR_NM_ACCT");
            DRcols.Add("DR_AM_DR");

            List<string> CRcols = new List<string>();
            CRcols.Add("CR_NM_ACCT");
            CRcols.Add("CR_AM_CR");

            List<string> cols3 = new List<string>();
            cols3.AddRange(cols.ToArray());
            cols3.AddRange(DRcols.ToArray());
            cols3.AddRange(CRcols.ToArray());

            DataTable dttemp2 = new DataTable();

            foreach (string col in cols3.ToArray())
            {
                if (col == "AM_CR" || col == "AM_DR" || col == "DR_AM_DR" || col == "CR_AM_CR") dttemp2.Columns.Add(col, typeof(decimal));
                else dttemp2.Columns.Add(col, typeof(string));
            }

            // Copies every source line into the pivot input, keeping only NO_DOCU, TP_DRCR,
            // NM_ACCT and the two amounts.
            foreach (DataRow row in helper.DtSourceDocu.Rows)
            {
                DataRow _new = dttemp2.NewRow();

                foreach (DataColumn column in dttemp2.Columns)
                {
                    if (helper.DtSourceDocu.Columns.Contains(column.ColumnName)) _new[column.ColumnName] = row[column.ColumnName];
                }

                dttemp2.Rows.Add(_new);
            }
            dttemp2.AcceptChanges();

            dtPELNERELIcnote3 = _M.GetDrCrTable2(dttemp2, cols, DRcols, CRcols);
        }

        #endregion

        #region GARNOVO

        /// <summary>
        /// Builds the CBS tables from credit lines only: a per-budget-account summary with
        /// execution rate, and amount and tax lists split into a first part of 14 lines and a
        /// continuation per document.
        /// </summary>
        private void CBSICNOTESE()
        {
            // The DataView sort makes each later table inherit NO_DOCU, NO_DOLINE order.
            DataTable DtSourceDocu = new
                          DataView(helper.DtSourceDocu, "TP_DRCR = '2'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            DataTable temp1 = DtSourceDocu.Copy();

            // Tax list input: credit lines that carry a tax document number.
            DataTable temp2 = new
                           DataView(DtSourceDocu, "NO_TAX <> ''", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            // Budget input: lines with a budget account that does not start with "T"; SUBSTRING in
            // a DataColumn expression counts from 1.
            DtSourceDocu = new
                           DataView(DtSourceDocu, "CD_BGACCT <> '' AND SUBSTRING(CD_BGACCT, 1, 1) <> 'T'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            // 관련연구과제비 첨부
            DataTable dttable = DtSourceDocu.DefaultView.ToTable(true, "NO_DOCU", "CD_BUDGET", "CD_BGACCT");

            dttable.Columns.Add("NM_3LEVEL", typeof(string));
            dttable.Columns.Add("NM_BGACCT", typeof(string));
            dttable.Columns.Add("AM_ACTSUM", typeof(decimal));
            dttable.Columns.Add("AM_JSUM", typeof(decimal));
            dttable.Columns.Add("AM_AMT", typeof(decimal));
            dttable.Columns.Add("AM_ALLAMT", typeof(decimal));
            dttable.Columns.Add("RATE", typeof(decimal));

            foreach (DataRow row in dttable.Rows)
            {
                string temp = "NO_DOCU = '" + row["NO_DOCU"] + "' AND CD_BUDGET = '" +
                               row["CD_BUDGET"] + "' AND CD_BGACCT = '" + row["CD_BGACCT"] + "'";

                DataRow[] rows = DtSourceDocu.Select(temp);

                row["NM_3LEVEL"] = rows[0]["NM_3LEVEL"];
                row["NM_BGACCT"] = rows[0]["NM_BGACCT"];
                row["AM_ACTSUM"] = rows[0]["AM_ACTSUM"];
                // AM_JSUM is taken from the group's lowest NO_DOLINE only, while AM_AMT adds up
                // every line. Their sum is the cumulative amount.
                decimal mindoline = D.GetDecimal(DtSourceDocu.Compute("MIN(NO_DOLINE)", temp));
                row["AM_JSUM"] = D.GetDecimal(DtSourceDocu.Compute("MIN(AM_JSUM)", temp + " AND NO_DOLINE = " + mindoline));
                row["AM_AMT"] = D.GetDecimal(DtSourceDocu.Compute("SUM(AM_AMT)", temp));
                row["AM_ALLAMT"] = D.GetDecimal(row["AM_JSUM"]) + D.GetDecimal(row["AM_AMT"]);
                // A zero AM_ACTSUM gives a rate of 0 instead of dividing by zero. Example: AM_JSUM
                // 200 and AM_AMT 50 against AM_ACTSUM 1000 pass 0.25 to _M.절사 with 4, and its
                // result is multiplied by 100.
                if (D.GetDecimal(row["AM_ACTSUM"]) == 0) row["RATE"] = 0;
                else row["RATE"] = _M.절사(D.GetDecimal(row["AM_ALLAMT"]) / D.GetDecimal(row["AM_ACTSUM"]), 4) * 100;
            }

            dtGARNOVOIcnote1 = dttable;

            // A DtGroup document with no budget line still gets a row holding only its NO_DOCU, so
            // every grouped document appears in the summary.
            foreach (DataRow row in helper.DtGroup.Rows)
            {
                DataRow[] rowar = dtGARNOVOIcnote1.Select("NO_DOCU = '" + row["NO_DOCU"] + "'");

                if (rowar.Length > 0) continue;

                DataRow newrow = dtGARNOVOIcnote1.NewRow();
                newrow["NO_DOCU"] = row["NO_DOCU"];
                dtGARNOVOIcnote1.Rows.Add(newrow);
            }

            // 전표금액내역 첨부
            temp1.Columns.Add("AM_CR_FIRST", typeof(decimal));
            temp1.Columns.Add("AM_CR_NEXT", typeof(decimal));

            // Both split tables are clones of temp1 after the two amount columns are added, so
            // they share its schema.
            dtGARNOVOIcnote2_fist = temp1.Clone();
            dtGARNOVOIcnote2_next = temp1.Clone();

            List<object> docs = new List<object>();

            // docs ensures each document's lines are numbered and split only once, even though the
            // outer loop meets every line.
            foreach (DataRow row in temp1.Rows)
            {
                if (docs.Contains(row["NO_DOCU"])) continue;

                decimal sum = 0;

                DataRow[] rows = temp1.Select("NO_DOCU = '" + row["NO_DOCU"] + "'");

                int count = 0;

                // COUNT numbers the document's lines from 1; the code relies on temp1 having a
                // COUNT column from the source.
                foreach (DataRow row1 in rows)
                {
                    count += 1;
                    row1["COUNT"] = count;

                    if (count <= 14)
                    {
                        row1["AM_CR_NEXT"] = row1["AM_CR_FIRST"] = row1["AM_CR"];
                        sum += D.GetDecimal(row1["AM_CR"]);

                        // When a document has more than 14 lines, the first-page rows print AM_CR
                        // as 0 and keep their amounts in AM_CR_FIRST/AM_CR_NEXT.
                        if (rows.Length > 14) row1["AM_CR"] = 0;

                        dtGARNOVOIcnote2_fist.ImportRow(row1);
                        continue;
                    }

                    row1["AM_CR_NEXT"] = row1["AM_CR"];

                    if (count == 15) row1["AM_CR"] = D.GetDecimal(row1["AM_CR"]) + sum;

                    dtGARNOVOIcnote2_next.ImportRow(row1);
                }

                docs.Add(row["NO_DOCU"]);
            }

            // _M.MakeDummyRow is called with 5, 14 and 30, and the results are re-sorted
            // afterwards, so any rows it adds are placed by NO_DOCU (and NO_DOLINE).
            _M.MakeDummyRow(dtGARNOVOIcnote1, 5);
            _M.MakeDummyRow(dtGARNOVOIcnote2_fist, 14);
            _M.MakeDummyRow(dtGARNOVOIcnote2_next, 30);

            dtGARNOVOIcnote1 = new DataView(dtGARNOVOIcnote1, string.Empty, "NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();
            dtGARNOVOIcnote2_fist = new DataView(dtGARNOVOIcnote2_fist, string.Empty, "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
            dtGARNOVOIcnote2_next = new DataView(dtGARNOVOIcnote2_next, string.Empty, "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            // 부가세/공급대가 내역
            temp2.Columns.Add("TAX_AM_TAXSTD_FIRST", typeof(decimal));
            temp2.Columns.Add("TAX_AM_ADDTAX_FIRST", typeof(decimal));
            temp2.Columns.Add("TAX_AM_TAXSTD_NEXT", typeof(decimal));
            temp2.Columns.Add("TAX_AM_ADDTAX_NEXT", typeof(decimal));

            // The tax split follows the same 14-line rule as the amount split; sum2 totals the
            // supply amount (TAX_AM_TAXSTD) and sum1 the VAT (TAX_AM_ADDTAX).
            dtGARNOVOIcnote3_fist = temp2.Clone();
            dtGARNOVOIcnote3_next = temp2.Clone();

            docs = new List<object>();

            foreach (DataRow row in temp2.Rows)
            {
                if (docs.Contains(row["NO_DOCU"])) continue;

                decimal sum1 = 0;
                decimal sum2 = 0;

                DataRow[] rows = temp2.Select("NO_DOCU = '" + row["NO_DOCU"] + "'");

                int count = 0;

                foreach (DataRow row1 in rows)
                {
                    count += 1;
                    row1["COUNT"] = count;

                    if (count <= 14)
                    {
                        row1["TAX_AM_TAXSTD_NEXT"] = row1["TAX_AM_TAXSTD_FIRST"] = row1["TAX_AM_TAXSTD"];
                        row1["TAX_AM_ADDTAX_NEXT"] = row1["TAX_AM_ADDTAX_FIRST"] = row1["TAX_AM_ADDTAX"];
                        sum2 += D.GetDecimal(row1["TAX_AM_TAXSTD"]);
                        sum1 += D.GetDecimal(row1["TAX_AM_ADDTAX"]);

                        // Only documents with more than 14 tax lines have their first-page amounts
                        // zeroed; the values stay in the _FIRST/_NEXT columns.
                        if (rows.Length > 14)
                        {
                            row1["TAX_AM_TAXSTD"] = 0;
                            row1["TAX_AM_ADDTAX"] = 0;
                        }

                        dtGARNOVOIcnote3_fist.ImportRow(row1);
                        continue;
                    }
                    row1["TAX_AM_TAXSTD_NEXT"] = row1["TAX_AM_TAXSTD"];
                    row1["TAX_AM_ADDTAX_NEXT"] = row1["TAX_AM_ADDTAX"];

                    if (count == 15)
                    {
                        row1["TAX_AM_TAXSTD"] = D.GetDecimal(row1["TAX_AM_TAXSTD"]) + sum2;
                        row1["TAX_AM_ADDTAX"] = D.GetDecimal(row1["TAX_AM_ADDTAX"]) + sum1;
                    }

                    dtGARNOVOIcnote3_next.ImportRow(row1);
                }

                docs.Add(row["NO_DOCU"]);
            }

            _M.MakeDummyRow(dtGARNOVOIcnote3_fist, 14);
            _M.MakeDummyRow(dtGARNOVOIcnote3_next, 30);

            dtGARNOVOIcnote3_fist = new DataView(dtGARNOVOIcnote3_fist, string.Empty, "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
            dtGARNOVOIcnote3_next = new DataView(dtGARNOVOIcnote3_next, string.Empty, "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
        }


        #endregion

        #region brirarel
        /// <summary>
        /// Builds dtPRIDAVANIcnote from the credit lines in document/line order. It adds the
        /// supply-plus-VAT total, the amount in words with figures, and the deposit account
        /// details.
        /// </summary>
        private void 테크노파크Icnotese()
        {
            dtPRIDAVANIcnote = new
                           DataView(helper.DtSourceDocu, "TP_DRCR = '2'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            dtPRIDAVANIcnote.Columns.Add("AM_HANGLE_SUM", typeof(string));
            dtPRIDAVANIcnote.Columns.Add("AM_SUM", typeof(decimal));
            dtPRIDAVANIcnote.Columns.Add("NO_DEPOSIT_2_DR", typeof(string));
            dtPRIDAVANIcnote.Columns.Add("NO_DEPOSIT_NM_BANK_PARTNER", typeof(string));

            for (int i = 0; i < dtPRIDAVANIcnote.Rows.Count; i++)
            {
                // A non-empty partner code is shown in parentheses, for example "123" becomes
                // "(123)".
                if (D.GetString(dtPRIDAVANIcnote.Rows[i]["CD_PARTNER"]) != string.Empty) dtPRIDAVANIcnote.Rows[i]["CD_PARTNER"] = "(" + D.GetString(dtPRIDAVANIcnote.Rows[i]["CD_PARTNER"]) + ")";

                _M.MegerTax(dtPRIDAVANIcnote, helper.DtSourceTax, dtPRIDAVANIcnote.Rows[i]);

                // For relation codes 30 and 31, a line whose CD_MNG equals its NO_TAX takes the
                // supply amount as AM_CR. An account 12700 or 30500 line pushes its supply amount
                // and VAT onto the line just before it, so the order from the sorted view matters.
                if (D.GetString(dtPRIDAVANIcnote.Rows[i]["CD_RELATION"]) == "30" || D.GetString(dtPRIDAVANIcnote.Rows[i]["CD_RELATION"]) == "31")
                {
                    if (D.GetString(dtPRIDAVANIcnote.Rows[i]["CD_MNG"]) == D.GetString(dtPRIDAVANIcnote.Rows[i]["NO_TAX"]))
                    {
                        dtPRIDAVANIcnote.Rows[i]["AM_CR"] = dtPRIDAVANIcnote.Rows[i]["TAX_AM_TAXSTD"];
                        dtPRIDAVANIcnote.Rows[i]["AM_SUM"] = D.GetDecimal(dtPRIDAVANIcnote.Rows[i]["AM_CR"]) + D.GetDecimal(dtPRIDAVANIcnote.Rows[i]["TAX_AM_ADDTAX"]);
                    }
                    if (D.GetString(dtPRIDAVANIcnote.Rows[i]["CD_ACCT"]) == "12700" || D.GetString(dtPRIDAVANIcnote.Rows[i]["CD_ACCT"]) == "30500")
                    {
                        dtPRIDAVANIcnote.Rows[i - 1]["AM_CR"] = dtPRIDAVANIcnote.Rows[i]["TAX_AM_TAXSTD"];
                        dtPRIDAVANIcnote.Rows[i - 1]["TAX_AM_ADDTAX"] = dtPRIDAVANIcnote.Rows[i]["TAX_AM_ADDTAX"];
                        dtPRIDAVANIcnote.Rows[i - 1]["AM_SUM"] = D.GetDecimal(dtPRIDAVANIcnote.Rows[i - 1]["AM_CR"]) + D.GetDecimal(dtPRIDAVANIcnote.Rows[i - 1]["TAX_AM_ADDTAX"]);
                    }
                }
                else
                {
                    // Any other line gets 0 VAT when none is set, and AM_SUM is its credit amount
                    // plus VAT.
                    if (D.GetString(dtPRIDAVANIcnote.Rows[i]["TAX_AM_ADDTAX"]) == string.Empty)
                        dtPRIDAVANIcnote.Rows[i]["TAX_AM_ADDTAX"] = 0;

                    dtPRIDAVANIcnote.Rows[i]["AM_SUM"] = D.GetDecimal(dtPRIDAVANIcnote.Rows[i]["AM_CR"]) + D.GetDecimal(dtPRIDAVANIcnote.Rows[i]["TAX_AM_ADDTAX"]);
                }

                // "{0:##,###}" inserts thousands separators, so 1234567 gives "( \ 1,234,567 )",
                // and a zero gives "( \  )" because # prints no digit for zero.
                dtPRIDAVANIcnote.Rows[i]["AM_HANGLE_SUM"] = D.GetString(dtPRIDAVANIcnote.Rows[i]["AM_DR_SUM_HANGLE"]) +
                                                        "( \\ " + string.Format("{0:##,###}", dtPRIDAVANIcnote.Rows[i]["AM_CR_SUM"]) + " )";

                // The deposit account comes from the document's source line at the number
                // GetMaxDoline returns for side "1" with MAX. When no such line exists, only the
                // two deposit columns stay empty.
                int doline = _M.GetMaxDoline(helper.DtSourceDocu, D.GetString(dtPRIDAVANIcnote.Rows[i]["NO_DOCU"]), "1", R_FI_DOCU_METHOD.MaxMin.MAX);

                DataRow[] rowar = helper.DtSourceDocu.Select("NO_DOCU = '" +
                    D.GetString(dtPRIDAVANIcnote.Rows[i]["NO_DOCU"]) + "' AND NO_DOLINE = " + doline);

                if (rowar == null || rowar.Length == 0) continue;

                dtPRIDAVANIcnote.Rows[i]["NO_DEPOSIT_2_DR"] = D.GetString(rowar[0]["NO_DEPOSIT_2"]);
                // C15, when present, replaces the deposit number and bank name joined by a space.
                dtPRIDAVANIcnote.Rows[i]["NO_DEPOSIT_NM_BANK_PARTNER"] = D.GetString(dtPRIDAVANIcnote.Rows[i]["C15"]) != string.Empty ? D.GetString(dtPRIDAVANIcnote.Rows[i]["C15"]) :
                                                         D.GetString(dtPRIDAVANIcnote.Rows[i]["NO_DEPOSIT"]) + " " + D.GetString(dtPRIDAVANIcnote.Rows[i]["NM_BANK_PARTNER"]);
            }
        }
        /// <summary>
        /// Builds dtPRIDAVANIcnote2 from the credit lines minus accounts 12700/30500, whose amounts
        /// were already moved to the line before. It also collects into dtPRIDAVANIcnote1 one line
        /// per document, at the number GetMaxDoline returns for side "2" with MIN.
        /// </summary>
        private void 테크노파크Icnotese12()
        {
            dtPRIDAVANIcnote2 = new DataView(dtPRIDAVANIcnote, "CD_ACCT NOT IN ('12700','30500')", "NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();

            List<string> lists = new List<string>();

            foreach (DataRow row in dtPRIDAVANIcnote2.Rows)
            {
                if (!lists.Contains(D.GetString(row["NO_DOCU"])))
                {
                    int doline = _M.GetMaxDoline(dtPRIDAVANIcnote2, D.GetString(row["NO_DOCU"]), "2", R_FI_DOCU_METHOD.MaxMin.MIN);

                    // The first document creates the table through ToTable; later documents are
                    // merged into it.
                    if (dtPRIDAVANIcnote1 == null) dtPRIDAVANIcnote1 = new DataView(dtPRIDAVANIcnote2,
                                "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND NO_DOLINE = " + doline, "", DataViewRowState.CurrentRows).ToTable();
                    else dtPRIDAVANIcnote1.Merge(new DataView(dtPRIDAVANIcnote2,
                                              "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND NO_DOLINE = " + doline, "", DataViewRowState.CurrentRows).ToTable());

                    lists.Add(D.GetString(row["NO_DOCU"]));
                }
            }

            // The table is re-sorted by NO_DOCU after _M.MakeDummyRow(…, 10), so any rows it adds
            // fall into document order.
            _M.MakeDummyRow(dtPRIDAVANIcnote2, 10);

            dtPRIDAVANIcnote2 = new DataView(dtPRIDAVANIcnote2, "", "NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();
        }

        /// <summary>
        /// Unlike the step above, this keeps every credit line, including accounts 12700/30500, in
        /// dtPRIDAVANIcnote4. dtPRIDAVANIcnote3 takes one representative line per document, chosen
        /// the same way.
        /// </summary>
        private void 테크노파크Icnotese34()
        {
            dtPRIDAVANIcnote4 = dtPRIDAVANIcnote.Copy();

            List<string> lists = new List<string>();

            foreach (DataRow row in dtPRIDAVANIcnote4.Rows)
            {
                if (!lists.Contains(D.GetString(row["NO_DOCU"])))
                {
                    int doline = _M.GetMaxDoline(dtPRIDAVANIcnote4, D.GetString(row["NO_DOCU"]), "2", R_FI_DOCU_METHOD.MaxMin.MIN);

                    if (dtPRIDAVANIcnote3 == null) dtPRIDAVANIcnote3 = new DataView(dtPRIDAVANIcnote4,
                                "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND NO_DOLINE = " + doline, "", DataViewRowState.CurrentRows).ToTable();
                    else dtPRIDAVANIcnote3.Merge(new DataView(dtPRIDAVANIcnote4,
                                              "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND NO_DOLINE = " + doline, "", DataViewRowState.CurrentRows).ToTable());

                    lists.Add(D.GetString(row["NO_DOCU"]));
                }
            }
        }
        /// <summary>
        /// Collapses the caller's table into one summary row: amount columns come from the first
        /// row, AM_HANGLE_SUM is rebuilt from the total of AM_CR_SUM, and NO_DOCU names the first
        /// document plus how many more. The table must have at least one row, since Rows[0] is
        /// read.
        /// </summary>
        internal DataTable 테크노파크5(DataTable dt)
        {
            DataTable dttable3 = dt.Clone();
            // 금액집계현황

            int recordCount = dt.Rows.Count;
            decimal sum = 0;

            foreach (DataRow row in dt.Rows)
            {
                sum += D.GetDecimal(row["AM_CR_SUM"]);
            }

            DataRow newRow = dttable3.NewRow();

            foreach (DataColumn column in dt.Columns)
            {
                if (column.ColumnName == "AM_HANGLE_SUM")
                {
                    // The words come from D.GetHangleAmt(sum); the figures use the same "( \ n )"
                    // format as the per-line text.
                    newRow[column.ColumnName] = D.GetHangleAmt(sum) + "( \\ " + string.Format("{0:##,###}", sum) + " )";
                }
                else if (column.ColumnName == "NO_DOCU")
                {
                    // Example: three rows give the first NO_DOCU followed by "외 2건"; a single row
                    // gives just its NO_DOCU.
                    newRow[column.ColumnName] = recordCount <= 1 ? D.GetString(dt.Rows[0][column.ColumnName]) :
                                                                  D.GetString(dt.Rows[0][column.ColumnName]) + "외 " + (recordCount - 1) + "건";
                }
                else
                {
                    newRow[column.ColumnName] = dt.Rows[0][column.ColumnName];
                }
            }

            dttable3.Rows.Add(newRow);

            return dttable3;
        }

        /// <summary>
        /// Copies dt's rows into a new table with COUNT renumbered from 1. Rows whose NO_DOLINE is
        /// "99999" are left out. NO_DOCU values of length 15 are replaced by a label built from the
        /// first row's document number and dt2's row count.
        /// </summary>
        internal DataTable 테크노파크6(DataTable dt, DataTable dt2)
        {
            DataTable dttable3 = dt.Clone();

            // Only dt2's row count is used; it sets the "외 N건" count.
            int recordCount = dt2.Rows.Count;
            bool init = true;
            string docno = string.Empty;
            int count = 1;
            int line = 1;

            foreach (DataRow row in dt.Rows)
            {
                DataRow newrow = dttable3.NewRow();

                if (init)
                {
                    if (D.GetString(row["NO_DOCU"]).Length == 15) docno = D.GetString(row["NO_DOCU"]); else docno = D.GetString(row["NO_DOCU"]);

                    init = false;
                }

                // The rename is written into the caller's dt row itself, before the skip check.
                // Example: dt2 with 4 rows turns a 15-character NO_DOCU into docno followed by "외
                // 3건".
                if (D.GetString(row["NO_DOCU"]).Length == 15)
                {
                    row["NO_DOCU"] = recordCount <= 1 ? docno : docno + "외 " + (recordCount - 1) + "건";
                }

                // "99999" lines keep their renamed NO_DOCU in dt but are not copied, and they do
                // not use up a COUNT number.
                if (D.GetString(row["NO_DOLINE"]) == "99999") continue;

                foreach (DataColumn column in dt.Columns)
                {
                    // count goes up only for copied rows, so COUNT runs 1, 2, 3 … with no gaps.
                    if (column.ColumnName == "COUNT")
                    {
                        newrow[column.ColumnName] = count++;
                    }
                    else newrow[column.ColumnName] = row[column.ColumnName];
                }

                dttable3.Rows.Add(newrow);
            }

            return dttable3;
        }
        #endregion
    }
    #endregion
}
