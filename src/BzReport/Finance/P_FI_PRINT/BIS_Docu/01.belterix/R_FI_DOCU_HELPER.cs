/*
 * Each internal method reshapes the shared line table dtSourceDocu (or DtSourceDocu) for one print
 * layout and returns the result. Most work on a copy: they filter rows, collapse repeated lines of
 * a document, add display columns and fill them from database queries built with the login company
 * code. Three private methods (talnerex, SMSIF전표, velnonex) and 대명 change the shared table
 * directly instead. Several methods compare each row only with the row before it, so they depend
 * on the rows of one NO_DOCU being adjacent. No method here calls another.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Duzon.Common.Forms;
using Duzon.ERPU;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        #region -> 하츠2
        /// <summary>
        /// Builds the 하츠2 table from a copy of dtSourceDocu, so the shared table is left unchanged.
        /// </summary>
        internal DataTable 하츠2()
        {
            DataTable dt = dtSourceDocu.Copy();
            foreach (DataRow row in dt.Rows)
            {
                // Keeps only rows whose CD_ACCT contains "103" anywhere or equals "110001"
                // exactly; the others are marked deleted and dropped by the AcceptChanges that
                // follows.
                if (!D.GetString(row["CD_ACCT"]).Contains("103") && D.GetString(row["CD_ACCT"]) != "110001") row.Delete();
            }
            // Committing here removes the deleted rows before the next pass, so the duplicate
            // check below sees only surviving rows.
            dt.AcceptChanges();
            string no_docu = string.Empty, cd_acct = string.Empty;
            foreach (DataRow row in dt.Rows)
            {
                // A row is dropped only when both NO_DOCU and CD_ACCT match the row just before
                // it; e.g. keys (A,103x), (A,103x), (A,110001), (A,103x) keep rows 1, 3 and 4.
                if (D.GetString(row["NO_DOCU"]) == no_docu && D.GetString(row["CD_ACCT"]) == cd_acct)
                {
                    row.Delete();
                }
                else
                {
                    no_docu = D.GetString(row["NO_DOCU"]);
                    cd_acct = D.GetString(row["CD_ACCT"]);
                }
            }
            dt.AcceptChanges();
            if (!dt.Columns.Contains("DT_ISSUE")) dt.Columns.Add("DT_ISSUE");
            if (!dt.Columns.Contains("DT_DUE")) dt.Columns.Add("DT_DUE");
            if (!dt.Columns.Contains("기간")) dt.Columns.Add("기간");
            // The period comes from the whole dtSourceDocu, not the filtered copy, so every row
            // gets the same "min ~ max" text of DT_ACCT over all source rows.
            string dt_acct = D.GetString(dtSourceDocu.Compute("MIN(DT_ACCT)", null)) + " ~ " + D.GetString(dtSourceDocu.Compute("MAX(DT_ACCT)", null));
            foreach (DataRow row in dt.Rows)
            {
                row["기간"] = dt_acct;
                // Only rows with an empty NM_DEPOSIT and CD_RELATION "45" or "40" are relabelled
                // and looked up; other rows keep DT_ISSUE and DT_DUE as they were.
                if (D.GetString(row["NM_DEPOSIT"]) == string.Empty)
                {
                    string cd_relation = D.GetString(row["CD_RELATION"]);
                    if (cd_relation == "45" || cd_relation == "40")
                    {
                        row["NM_DEPOSIT"] = "받을어음106";
                        // One FI_BILLREC query per matching row, keyed by login company, NO_DOCU
                        // and NO_DOLINE, with single quotes doubled in each value; only the first
                        // returned row is used, and with none the dates stay unset.
                        string sql = " SELECT DT_ISSUE, DT_DUE FROM FI_BILLREC WHERE CD_COMPANY ='" + D.GetString(global::Duzon.ERPU.MA.Login.회사코드).Replace("'", "''") + "' AND NO_DOCU = '" + D.GetString(row["NO_DOCU"]).Replace("'", "''") + "' AND NO_DOLINE = '" + D.GetString(row["NO_DOLINE"]).Replace("'", "''") + "'";
                        DataTable dt1 = DBHelper.GetDataTable(sql);
                        if (dt1.Rows.Count > 0)
                        {
                            row["DT_ISSUE"] = D.GetString(dt1.Rows[0]["DT_ISSUE"]);
                            row["DT_DUE"] = D.GetString(dt1.Rows[0]["DT_DUE"]);
                        }
                    }
                }
            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> 하츠3
        /// <summary>
        /// Keeps rows whose CD_ACCT contains "201", collapses each document to one row, then adds
        /// supply, tax and total amounts per document to a copy of dtSourceDocu.
        /// </summary>
        internal DataTable 하츠3()
        {
            DataTable dt = dtSourceDocu.Copy();

            foreach (DataRow row in dt.Rows)
            {
                if (!D.GetString(row["CD_ACCT"]).Contains("201")) row.Delete();
            }
            dt.AcceptChanges();

            string no_docu = string.Empty;
            foreach (DataRow row in dt.Rows)
            {
                // Only the first row of each consecutive run of one NO_DOCU survives; a document
                // whose rows are split by another document keeps one row per run.
                if (D.GetString(row["NO_DOCU"]) == no_docu)
                {
                    row.Delete();
                }
                else no_docu = D.GetString(row["NO_DOCU"]);

            }
            dt.AcceptChanges();

            if (!dt.Columns.Contains("AM_SUPPLY")) dt.Columns.Add("AM_SUPPLY");
            if (!dt.Columns.Contains("AM_TAX")) dt.Columns.Add("AM_TAX");
            if (!dt.Columns.Contains("AM_SUM")) dt.Columns.Add("AM_SUM");
            if (!dt.Columns.Contains("기간")) dt.Columns.Add("기간");
            string dt_acct = D.GetString(dtSourceDocu.Compute("MIN(DT_ACCT)", null)) + " ~ " + D.GetString(dtSourceDocu.Compute("MAX(DT_ACCT)", null));

            foreach (DataRow row in dt.Rows)
            {
                row["기간"] = dt_acct;
                // Reads the document's CD_ACCT '121001' line from DtSourceDocu rather than the
                // filtered copy; only the first match is used.
                DataRow[] rows = DtSourceDocu.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND CD_ACCT = '121001'");
                decimal am_supply = 0, am_tax = 0;
                if (rows.Length != 0)
                {
                    // Scans management slots 1 to 8; each slot coded "C05" sets the supply from
                    // NM_MNGD of the same slot, so the last matching slot wins. Example: slot 3
                    // coded C05 with NM_MNGD3 1000 and AM_DR 100 gives AM_SUPPLY 1000, AM_TAX 100,
                    // AM_SUM 1100.
                    for (int i = 1; i <= 8; i++)
                    {
                        if (D.GetString(rows[0]["CD_MNG" + D.GetString(i)]) == "C05")
                        {
                            am_supply = D.GetDecimal(rows[0]["NM_MNGD" + D.GetString(i)]);
                            row["AM_SUPPLY"] = am_supply;
                        }
                    }
                    am_tax = D.GetDecimal(rows[0]["AM_DR"]);
                }
                // Without a '121001' line both amounts stay 0, so AM_TAX and AM_SUM are 0 and
                // AM_SUPPLY is not written.
                row["AM_TAX"] = am_tax;
                row["AM_SUM"] = am_supply + am_tax;
            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> 하츠4
        /// <summary>
        /// Same "201" filter and per-document collapse as 하츠3, then fills payment method, formatted
        /// accounting date, account number and bank name on each remaining row.
        /// </summary>
        internal DataTable 하츠4()
        {

            DataTable dt = dtSourceDocu.Copy();

            foreach (DataRow row in dt.Rows)
            {
                if (!D.GetString(row["CD_ACCT"]).Contains("201")) row.Delete();
            }
            dt.AcceptChanges();

            string no_docu = string.Empty;
            foreach (DataRow row in dt.Rows)
            {
                if (D.GetString(row["NO_DOCU"]) == no_docu)
                {
                    row.Delete();
                }
                else no_docu = D.GetString(row["NO_DOCU"]);

            }
            dt.AcceptChanges();

            if (!dt.Columns.Contains("결재방법")) dt.Columns.Add("결재방법", Type.GetType("System.String"));
            if (!dt.Columns.Contains("회계일자")) dt.Columns.Add("회계일자", Type.GetType("System.String"));
            if (!dt.Columns.Contains("기준방법")) dt.Columns.Add("기준방법", Type.GetType("System.String"));
            if (!dt.Columns.Contains("계좌번호")) dt.Columns.Add("계좌번호", Type.GetType("System.String"));
            if (!dt.Columns.Contains("NO")) dt.Columns.Add("NO", Type.GetType("System.String"));

            foreach (DataRow row in dt.Rows)
            {
                string nm_actype = string.Empty;
                string dt_acct = D.GetString(row["DT_ACCT"]);
                string no_account = string.Empty;
                // Only CD_ACTYPE "40" gets the transfer label and takes NM_DEPOSIT as the account
                // number; any other type leaves both empty.
                if (D.GetString(row["CD_ACTYPE"]) == "40")
                {
                    nm_actype = "계좌이체";
                    no_account = D.GetString(row["NM_DEPOSIT"]);
                }
                row["결재방법"] = nm_actype;
                // Expects DT_ACCT of at least eight characters: the first four, next two and next
                // two are joined by hyphens, so abcdefgh becomes abcd-ef-gh.
                row["회계일자"] = dt_acct.Substring(0, 4) + "-" + dt_acct.Substring(4, 2) + "-" + dt_acct.Substring(6, 2);
                row["계좌번호"] = no_account;
                // NM_BANK is overwritten with NM_BANK_PARTNER; both columns must already exist in
                // the source.
                row["NM_BANK"] = row["NM_BANK_PARTNER"];
            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> talnerex
        /// <summary>
        /// Hands each row of dtSourceDocu, with dtSourceDocu and dtSourceTax, to _M.MegerTax;
        /// nothing is copied or returned, so any change made there stays in the shared tables.
        /// </summary>
        private void talnerex()
        {
            foreach (DataRow row in dtSourceDocu.Rows)
            {
                _M.MegerTax(dtSourceDocu, dtSourceTax, row);
            }
        }
        #endregion

        #region --> velnenia
        internal DataTable 디아이티()
        {
            DataTable dt = dtSourceDocu.Copy();
            string no_docu = string.Empty;
            int last_index = 8, docu_count = 0, docu_line = 0, line = 1;
            foreach (DataRow row in dt.Rows)
            {
                // Rows with ST_DOCU "1" have NO_ACCT cleared to DBNull in the copy.
                if (D.GetString(row["ST_DOCU"]) == "1") row["NO_ACCT"] = System.DBNull.Value;
                if (D.GetString(row["NO_DOCU"]) != no_docu)
                {
                    // The page total counts every row of the document in dtSourceDocu, while the
                    // page number advances over consecutive rows of the copy, so the two agree
                    // only when a document's rows are contiguous.
                    DataRow[] rows = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'");
                    if (rows.Length < last_index) docu_count = 1;
                    else if (rows.Length % last_index == 0) docu_count = rows.Length / last_index;
                    else docu_count = rows.Length / last_index + 1;
                    docu_line = 0;
                    line = 1;
                }
                // docu_line counts rows already seen in this document; at 8, 16, 24 and so on the
                // page number steps up by one.
                if (docu_line >= last_index && docu_line % last_index == 0)
                {
                    line += 1;
                }
                row["SEQ_NUMBER"] = D.GetString(line) + "/" + D.GetString(docu_count);
                no_docu = D.GetString(row["NO_DOCU"]);
                docu_line += 1;
            }
            // No AcceptChanges here, so the edited rows stay in a modified state in the returned
            // copy.
            return dt;
        }
        #endregion

        #region -> renvara
        /// <summary>
        /// Returns a copy with DR_AM_EXDO and CR_AM_EXDO cut to whole numbers toward zero, e.g.
        /// 12.7 becomes 12 and -3.9 becomes -3.
        /// </summary>
        internal DataTable 에스케이플라즈마()
        {
            DataTable dt = dtSourceDocu.Copy();
            decimal am, am1, am2;
            foreach (DataRow row in dt.Rows)
            {
                am = D.GetDecimal(row["DR_AM_EXDO"]);
                am1 = D.GetDecimal(row["CR_AM_EXDO"]);
                am2 = Math.Truncate(am);
                // Values that read as zero are not written back, so those cells keep their
                // original contents.
                if (am != 0) row["DR_AM_EXDO"] = Math.Truncate(am);
                if (am1 != 0) row["CR_AM_EXDO"] = Math.Truncate(am1);

            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> solnotra2
        /// <summary>
        /// Adds company, formatted business number and top cost center group columns to a copy,
        /// filling empty company code and name from the login.
        /// </summary>
        internal DataTable 대성산업2()
        {
            DataTable dt = dtSourceDocu.Copy();

            if (!dt.Columns.Contains("CD_COMPANY")) dt.Columns.Add("CD_COMPANY");
            if (!dt.Columns.Contains("NM_COMPANY")) dt.Columns.Add("NM_COMPANY");
            if (!dt.Columns.Contains("NO_COMPANY_2")) dt.Columns.Add("NO_COMPANY_2");
            if (!dt.Columns.Contains("NM_CCGRP")) dt.Columns.Add("NM_CCGRP");
            if (!dt.Columns.Contains("CD_CCGRP")) dt.Columns.Add("CD_CCGRP");
            string cd_ccgrp, nm_ccgrp;
            StringBuilder queryBuilder;
            DataTable tempTable;
            StringBuilder queryBuilder2;       // 두 번째 쿼리 저장 String Builder  
            DataTable tempTable2;
            foreach (DataRow row in dt.Rows)
            {
                if (D.GetString(row["CD_COMPANY"]) == string.Empty) row["CD_COMPANY"] = Duzon.ERPU.MA.Login.회사코드;
                if (D.GetString(row["NM_COMPANY"]) == string.Empty) row["NM_COMPANY"] = Duzon.ERPU.MA.Login.회사명;
                if (D.GetString(row["NO_COMPANY_2"]) == string.Empty)
                {
                    // Ten characters become 3-2-5 groups (1234567890 gives 123-45-67890), eleven
                    // become 4-2-5; any other length leaves NO_COMPANY_2 empty.
                    if (D.GetString(row["NO_COMPANY"]).Length == 10) row["NO_COMPANY_2"] = D.GetString(row["NO_COMPANY"]).Substring(0, 3) + "-" + D.GetString(row["NO_COMPANY"]).Substring(3, 2) + "-" + D.GetString(row["NO_COMPANY"]).Substring(5, 5);
                    else if (D.GetString(row["NO_COMPANY"]).Length == 11) row["NO_COMPANY_2"] = D.GetString(row["NO_COMPANY"]).Substring(0, 4) + "-" + D.GetString(row["NO_COMPANY"]).Substring(4, 2) + "-" + D.GetString(row["NO_COMPANY"]).Substring(6, 5);
                }
                cd_ccgrp = string.Empty;
                nm_ccgrp = string.Empty;

                queryBuilder = new StringBuilder();
                queryBuilder.Append(" SELECT  CD_CCGRP");
                queryBuilder.Append(" FROM    MA_GRPCC");
                // Finds the group directly linked to the row's CD_CC; with no MA_GRPCC row,
                // cd_ccgrp stays empty.
                queryBuilder.Append(" WHERE   CD_COMPANY = '" + D.GetString(global::Duzon.ERPU.MA.Login.회사코드).Replace("'", "''") + "' AND CD_CC = '" + D.GetString(row["CD_CC"]).Replace("'", "''") + "'");
                tempTable = DBHelper.GetDataTable(queryBuilder.ToString());
                if (tempTable.Rows.Count > 0) cd_ccgrp = D.GetString(tempTable.Rows[0]["CD_CCGRP"]);
                // Climbs through HD_CCGRP, one query per level, until a group with empty HD_CCGRP
                // is reached or a code has no MA_CCGRP row. Example: G3 under G2 under G1, G1 at
                // the top, gives CD_CCGRP G1 with G1's name; if G2's parent code has no row, the
                // loop stops holding that code with G2's name.
                while (true)
                {
                    queryBuilder2 = new StringBuilder();
                    queryBuilder2.Append(" SELECT  NM_CCGRP,CD_CCGRP, HD_CCGRP");
                    queryBuilder2.Append(" FROM    MA_CCGRP");
                    queryBuilder2.Append(" WHERE   CD_COMPANY = '" + D.GetString(global::Duzon.ERPU.MA.Login.회사코드).Replace("'", "''") + "' AND CD_CCGRP = '" + cd_ccgrp.Replace("'", "''") + "'");
                    tempTable2 = DBHelper.GetDataTable(queryBuilder2.ToString());
                    if (tempTable2.Rows.Count > 0)
                    {
                        nm_ccgrp = D.GetString(tempTable2.Rows[0]["NM_CCGRP"]);
                        if (D.GetString(tempTable2.Rows[0]["HD_CCGRP"]) == string.Empty)
                        {
                            break;
                        }
                        else
                        {
                            cd_ccgrp = D.GetString(tempTable2.Rows[0]["HD_CCGRP"]);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                row["CD_CCGRP"] = cd_ccgrp;
                row["NM_CCGRP"] = nm_ccgrp;
            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> torsato
        /// <summary>
        /// In a copy, inserts " ~ " into 16-character values of management slots coded "C02", so
        /// AAAAAAAABBBBBBBB becomes AAAAAAAA ~ BBBBBBBB.
        /// </summary>
        internal DataTable 비덴트()
        {
            DataTable dt = dtSourceDocu.Copy();

            foreach (DataRow row in dt.Rows)
            {
                for (int i = 1; i <= 8; i++) if (D.GetString(row["CD_MNG" + D.GetString(i)]) == "C02")
                {
                    string str = D.GetString(row["NM_CD_MNGD" + D.GetString(i)]);
                    // Values already holding a tilde, ASCII or the wide "∼", are skipped so
                    // formatted text is not split again; lengths other than 16 are left alone.
                    if (str.Contains("~") || str.Contains("∼"))
                    {
                        continue;
                    }
                    if (str.Length == 16) row["NM_CD_MNGD" + D.GetString(i)] = str.Substring(0, 8) + " ~ " + str.Substring(8, 8);
                }
            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> obsania
        /// <summary>
        /// Adds NM_EXCH to a copy, filled on each row with a nonempty CD_EXCH from the NM_SYSDEF of
        /// field 'MA_B000005' in MA_CODEDTL.
        /// </summary>
        internal DataTable 구영테크()
        {
            DataTable dt = dtSourceDocu.Copy();
            if (!dt.Columns.Contains("NM_EXCH")) dt.Columns.Add("NM_EXCH");
            string sql;
            DataTable dt2;
            foreach (DataRow row in dt.Rows)
            {
                if (D.GetString(row["CD_EXCH"]) != string.Empty)
                {
                    // The company code here comes from Global.MainFrame.LoginInfo rather than
                    // Login.회사코드 used by the other lookups; one query runs per row, with no reuse
                    // for repeated codes.
                    sql = "SELECT NM_SYSDEF, CD_FLAG1 FROM MA_CODEDTL WHERE CD_FIELD = 'MA_B000005' AND CD_COMPANY = '" + D.GetString(global::Duzon.Common.Forms.Global.MainFrame.LoginInfo.CompanyCode).Replace("'", "''") + "' AND CD_SYSDEF = '" + D.GetString(row["CD_EXCH"]).Replace("'", "''") + "'";
                    dt2 = DBHelper.GetDataTable(sql);
                    row["NM_EXCH"] = dt2.Rows[0]["NM_SYSDEF"];
                }
            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> ellerex
        /// <summary>
        /// Reduces a copy to the first row of each consecutive NO_DOCU run, e.g. A, A, B, A keeps
        /// rows 1, 3 and 4.
        /// </summary>
        internal DataTable 현대이엔티()
        {
            DataTable dt = dtSourceDocu.Copy();
            if (!dt.Columns.Contains("FIRST_LINE")) dt.Columns.Add("FIRST_LINE");
            string no_docu = string.Empty;
            foreach (DataRow row in dt.Rows)
            {
                if (no_docu == D.GetString(row["NO_DOCU"]))
                {
                    no_docu = D.GetString(row["NO_DOCU"]);
                    row.Delete();
                }
                else no_docu = D.GetString(row["NO_DOCU"]);
            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> telbenix
        /// <summary>
        /// Returns a new table holding the current rows of dtSourceDocu sorted by DT_ACCT; the
        /// source itself is not reordered.
        /// </summary>
        internal DataTable 세화아이엠씨()
        {
            DataTable dt = new DataView(dtSourceDocu, "", "DT_ACCT", DataViewRowState.CurrentRows).ToTable();
            return dt;
        }
        #endregion

        #region -> TELRANIX
        /// <summary>
        /// Does what talnerex does, but reads the rows through DtSourceDocu.
        /// </summary>
        private void SMSIF전표()
        {
            foreach (DataRow row in DtSourceDocu.Rows)
            {
                _M.MegerTax(DtSourceDocu, dtSourceTax, row);
            }
        }
        #endregion

        #region -> selvavo
        /// <summary>
        /// Copy of dtSourceDocu without any row whose TP_DRCR is '2'.
        /// </summary>
        internal DataTable 여도()
        {
            DataTable dt = dtSourceDocu.Copy();
            DataRow[] rows = dt.Select("TP_DRCR = '2'");
            foreach (DataRow row in rows) row.Delete();
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        #region -> beltania
        internal DataTable 현대씨앤알()
        {
            // New table of current rows sorted by DT_ACCT, then NO_ACCT within the same date.
            DataTable dt = new DataView(dtSourceDocu, "", "DT_ACCT, NO_ACCT", DataViewRowState.CurrentRows).ToTable();
            return dt;
        }
        #endregion

        #region -> selvavo
        /// <summary>
        /// Works on DtSourceDocu itself and returns that same table: each row goes through
        /// _M.MegerTax first, then rows with TAX_YN_ISS "2" get "(전자)" put before the tax name.
        /// Without AcceptChanges the edits stay pending on the shared table.
        /// </summary>
        internal DataTable 대명()
        {
            foreach (DataRow row in DtSourceDocu.Rows)
            {
                _M.MegerTax(DtSourceDocu, dtSourceTax, row);
                if (D.GetString(row["TAX_YN_ISS"]) == "2") row["NM_TAX"] = "(전자)" + D.GetString(row["NM_TAx"]);
            }
            return DtSourceDocu;
        }
        #endregion

        #region ->ixvifen
        /// <summary>
        /// Adds NO_TDOCU and five slots of SABUN, ASSIGNTYPE and DAY to a copy, filled from the
        /// stored procedure UP_FI_Z_RMS_DOCU_PRINT.
        /// </summary>
        internal DataTable 제이에스티나()
        {
            DataTable dt = dtSourceDocu.Copy();
            if (!dt.Columns.Contains("NO_TDOCU")) dt.Columns.Add("NO_TDOCU", typeof(System.String));
            if (!dt.Columns.Contains("SABUN1")) dt.Columns.Add("SABUN1", typeof(System.String));
            if (!dt.Columns.Contains("ASSIGNTYPE1")) dt.Columns.Add("ASSIGNTYPE1", typeof(System.String));
            if (!dt.Columns.Contains("DAY1")) dt.Columns.Add("DAY1", typeof(System.String));

            if (!dt.Columns.Contains("SABUN2")) dt.Columns.Add("SABUN2", typeof(System.String));
            if (!dt.Columns.Contains("ASSIGNTYPE2")) dt.Columns.Add("ASSIGNTYPE2", typeof(System.String));
            if (!dt.Columns.Contains("DAY2")) dt.Columns.Add("DAY2", typeof(System.String));

            if (!dt.Columns.Contains("SABUN3")) dt.Columns.Add("SABUN3", typeof(System.String));
            if (!dt.Columns.Contains("ASSIGNTYPE3")) dt.Columns.Add("ASSIGNTYPE3", typeof(System.String));
            if (!dt.Columns.Contains("DAY3")) dt.Columns.Add("DAY3", typeof(System.String));

            if (!dt.Columns.Contains("SABUN4")) dt.Columns.Add("SABUN4", typeof(System.String));
            if (!dt.Columns.Contains("ASSIGNTYPE4")) dt.Columns.Add("ASSIGNTYPE4", typeof(System.String));
            if (!dt.Columns.Contains("DAY4")) dt.Columns.Add("DAY4", typeof(System.String));

            if (!dt.Columns.Contains("SABUN5")) dt.Columns.Add("SABUN5", typeof(System.String));
            if (!dt.Columns.Contains("ASSIGNTYPE5")) dt.Columns.Add("ASSIGNTYPE5", typeof(System.String));
            if (!dt.Columns.Contains("DAY5")) dt.Columns.Add("DAY5", typeof(System.String));
            string no_docu = string.Empty;
            DataTable dt1 = null;

            foreach (DataRow row in dt.Rows)
            {
                // The procedure runs once per consecutive run of NO_DOCU, with the login company
                // code and the document number; later rows of the same document reuse dt1.
                if (D.GetString(row["NO_DOCU"]) != no_docu)
                {
                    object[] obj = { Duzon.ERPU.MA.Login.회사코드, D.GetString(row["NO_DOCU"]) };
                    dt1 = DBHelper.GetDataTable("UP_FI_Z_RMS_DOCU_PRINT", obj);
                }
                if (dt1.Rows.Count > 0)
                {
                    string sql;
                    DataTable dt2;
                    // Counts LINENUM rows in IF_DO_APPLINE for the first result row's LEGACYKEY;
                    // this query runs for every row, not once per document.
                    sql = "SELECT LINENUM FROM IF_DO_APPLINE WHERE LEGACYKEY ='" + D.GetString(dt1.Rows[0]["LEGACYKEY"]).Replace("'", "''") + "'";
                    dt2 = DBHelper.GetDataTable(sql);
                    row["NO_TDOCU"] = dt1.Rows[0]["NO_TDOCU"];
                    row["SABUN1"] = dt1.Rows[0]["SABUN1"];
                    row["ASSIGNTYPE1"] = dt1.Rows[0]["ASSIGNTYPE1"];
                    row["DAY1"] = dt1.Rows[0]["DAY1"];

                    // The count decides where source slots 2 onward land so they end at slot 5:
                    // with 3 lines, slots 2 and 3 go to 4 and 5; with 5 lines all map straight
                    // across. Any other count fills only NO_TDOCU and slot 1.
                    switch (dt2.Rows.Count)
                    {
                        case 2: //4단
                            row["SABUN5"] = dt1.Rows[0]["SABUN2"];
                            row["ASSIGNTYPE5"] = dt1.Rows[0]["ASSIGNTYPE2"];
                            row["DAY5"] = dt1.Rows[0]["DAY2"];
                            break;
                        case 3: //5단
                            row["SABUN4"] = dt1.Rows[0]["SABUN2"];
                            row["ASSIGNTYPE4"] = dt1.Rows[0]["ASSIGNTYPE2"];
                            row["DAY4"] = dt1.Rows[0]["DAY2"];

                            row["SABUN5"] = dt1.Rows[0]["SABUN3"];
                            row["ASSIGNTYPE5"] = dt1.Rows[0]["ASSIGNTYPE3"];
                            row["DAY5"] = dt1.Rows[0]["DAY3"];
                            break;
                        case 4: //6단
                            row["SABUN3"] = dt1.Rows[0]["SABUN2"];
                            row["ASSIGNTYPE3"] = dt1.Rows[0]["ASSIGNTYPE2"];
                            row["DAY3"] = dt1.Rows[0]["DAY2"];

                            row["SABUN4"] = dt1.Rows[0]["SABUN3"];
                            row["ASSIGNTYPE4"] = dt1.Rows[0]["ASSIGNTYPE3"];
                            row["DAY4"] = dt1.Rows[0]["DAY3"];

                            row["SABUN5"] = dt1.Rows[0]["SABUN4"];
                            row["ASSIGNTYPE5"] = dt1.Rows[0]["ASSIGNTYPE4"];
                            row["DAY5"] = dt1.Rows[0]["DAY4"];
                            break;
                        case 5: //7단
                            row["SABUN2"] = dt1.Rows[0]["SABUN2"];
                            row["ASSIGNTYPE2"] = dt1.Rows[0]["ASSIGNTYPE2"];
                            row["DAY2"] = dt1.Rows[0]["DAY2"];

                            row["SABUN3"] = dt1.Rows[0]["SABUN3"];
                            row["ASSIGNTYPE3"] = dt1.Rows[0]["ASSIGNTYPE3"];
                            row["DAY3"] = dt1.Rows[0]["DAY3"];

                            row["SABUN4"] = dt1.Rows[0]["SABUN4"];
                            row["ASSIGNTYPE4"] = dt1.Rows[0]["ASSIGNTYPE4"];
                            row["DAY4"] = dt1.Rows[0]["DAY4"];

                            row["SABUN5"] = dt1.Rows[0]["SABUN5"];
                            row["ASSIGNTYPE5"] = dt1.Rows[0]["ASSIGNTYPE5"];
                            row["DAY5"] = dt1.Rows[0]["DAY5"];
                            break;
                    }
                }
                no_docu = D.GetString(row["NO_DOCU"]);
            }
            return dt;
        }
        #endregion

        #region ->cysato
        /// <summary>
        /// In a copy, replaces NM_CD_MNGD1 on every row of a document with the first nonempty
        /// NM_CD_MNGD1 among that document's TP_DRCR '2' rows in dtSourceDocu.
        /// </summary>
        internal DataTable 신진엠택()
        {
            DataTable dt = dtSourceDocu.Copy();
            string no_docu = string.Empty, nm_cd_mngd = string.Empty;
            DataTable dt2;
            foreach (DataRow row in dt.Rows)
            {
                if (no_docu != D.GetString(row["NO_DOCU"]))
                {
                    // The search runs once per consecutive run of NO_DOCU, over current rows of
                    // the source filtered through a DataView.
                    dt2 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND TP_DRCR='2'", string.Empty, DataViewRowState.CurrentRows).ToTable();
                    foreach (DataRow row2 in dt2.Rows)
                    {
                        // Stops at the first nonempty value in the view's row order.
                        if (D.GetString(row2["NM_CD_MNGD1"]) != null && D.GetString(row2["NM_CD_MNGD1"]) != string.Empty)
                        {
                            nm_cd_mngd = D.GetString(row2["NM_CD_MNGD1"]);
                            break;
                        }
                        else nm_cd_mngd = string.Empty;
                    }
                }
                row["NM_CD_MNGD1"] = nm_cd_mngd;
                no_docu = D.GetString(row["NO_DOCU"]);
            }
            dt.AcceptChanges();
            return dt;
        }
        #endregion

        /// <summary>
        /// Runs the same search as 신진엠택 but on dtSourceDocu itself: adds NM_CD_MNGD1_DR if missing,
        /// writes the found value there so NM_CD_MNGD1 is kept, and commits with AcceptChanges;
        /// nothing is returned.
        /// </summary>
        private void velnonex()
        {
            DataTable dt = dtSourceDocu;
            if (!dtSourceDocu.Columns.Contains("NM_CD_MNGD1_DR")) dtSourceDocu.Columns.Add("NM_CD_MNGD1_DR");
            string no_docu = string.Empty, nm_cd_mngd = string.Empty;
            DataTable dt2;
            foreach (DataRow row in dtSourceDocu.Rows)
            {
                if (no_docu != D.GetString(row["NO_DOCU"]))
                {
                    dt2 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND TP_DRCR='2'", string.Empty, DataViewRowState.CurrentRows).ToTable();
                    foreach (DataRow row2 in dt2.Rows)
                    {
                        if (D.GetString(row2["NM_CD_MNGD1"]) != null && D.GetString(row2["NM_CD_MNGD1"]) != string.Empty)
                        {
                            nm_cd_mngd = D.GetString(row2["NM_CD_MNGD1"]);
                            break;
                        }
                        else nm_cd_mngd = string.Empty;
                    }
                }
                row["NM_CD_MNGD1_DR"] = nm_cd_mngd;
                no_docu = D.GetString(row["NO_DOCU"]);
            }
            dtSourceDocu.AcceptChanges();
        }

    }
}
