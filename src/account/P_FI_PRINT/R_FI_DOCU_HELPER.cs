/*
 * Prepares voucher print data. It queries document rows for the login company, adds print-only
 * columns to the shared dtSourceDocu table and fills them one row at a time, then hands off to a
 * routine chosen by the server key. SelectEpdocuPrintData and 빈데이터 both turn document numbers into
 * a quoted SQL IN list and filter by company and a CD_PC value. ModifySourceData reads
 * dtSourcePumm and the _dt관리항목 field it loads. It must run only once on a given table, because
 * most of its column additions are unguarded. 업체별_DOCU and 업체별_DOCU1 do nothing but dispatch on
 * D.서버키.
 */
namespace account
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Duzon.ERPU;
    using Duzon.Common.Util;
    using Duzon.Windows.Print;
    using Duzon.Common.Forms;
    using System.Windows.Forms;

    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// Returns the FI_EPDOCU rows linked to the given documents. Each row carries its evidence
        /// name from DZSN_FI_EVID, plus NO_DOCU and NO_DOLINE from the matching FI_DOCU line. The
        /// filter is the login company code and this._cd_pc. dtNo_docu must have a NO_DOCU column
        /// and at least one row. With no rows, the list stays empty and Remove(-1) throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private DataTable SelectEpdocuPrintData(DataTable dtNo_docu)
        {
            string No_docus = string.Empty;

            // Each number is wrapped in single quotes with a trailing comma, and embedded quotes
            // are doubled so they stay inside the SQL literal. Example: rows D1 and O'K build
            // "'D1','O''K',".
            foreach (DataRow row in dtNo_docu.Rows)
            {
                No_docus += "'" + D.GetString(row["NO_DOCU"]).Replace("'", "''") + "',";
            }
            // Drops the final comma, so the example becomes "'D1','O''K'". The IN clause below can
            // then read it.
            No_docus = No_docus.Remove(No_docus.Length - 1);

            string query = string.Empty;
            query += "SELECT DISTINCT A.*, C.NM_EVID, B.NO_DOCU, B.NO_DOLINE FROM FI_EPDOCU A ";
            // FI_DOCU is joined on company, CD_PC and document number, and also on
            // FI_EPDOCU.ROW_ID matching FI_DOCU.NO_MDOCU. Only document lines that point at that
            // ROW_ID are returned.
            query += "INNER JOIN FI_DOCU B ON A.NO_DOCU = B.NO_DOCU AND A.CD_PC = B.CD_PC AND A.CD_COMPANY = B.CD_COMPANY AND A.ROW_ID = B.NO_MDOCU ";
            // This is a left join, so an FI_EPDOCU row whose CD_EVID has no match is still
            // returned, with NM_EVID null.
            query += "LEFT OUTER JOIN DZSN_FI_EVID C ON A.CD_COMPANY = C.CD_COMPANY AND A.CD_EVID = C.CD_EVID ";
            // The company code and CD_PC are put in as quoted literals with single quotes doubled,
            // the same way as the document numbers.
            query += "WHERE A.CD_COMPANY = '" + D.GetString(Duzon.Common.Forms.Global.MainFrame.LoginInfo.CompanyCode).Replace("'", "''") + "' ";
            query += "AND A.CD_PC = '" + D.GetString(this._cd_pc).Replace("'", "''") + "' ";
            query += "AND A.NO_DOCU IN (" + No_docus + ") ";

             // DISTINCT drops duplicate result rows that the join can produce when several
             // document lines reference the same ROW_ID.
             DataTable dtResult = DBHelper.GetDataTable(query);

             return dtResult;
        }

        /// <summary>
        /// Adds to dt a row for each document number that exists in FI_DOCU for cd_pc and the login
        /// company but is not yet in dt. The table passed in is changed in place and the same
        /// instance is returned.
        /// </summary>
        private DataTable 빈데이터(String cd_pc, String No_Docu_Pipe, DataTable dt)
        {
            // No_Docu_Pipe must end with a '|' separator, which this removes. Example: "D1|D2|"
            // becomes "D1|D2". Without a trailing '|', the last character of the last number is
            // cut off instead. An empty string throws here.
            No_Docu_Pipe = No_Docu_Pipe.Remove(No_Docu_Pipe.Length - 1);
            // Split on '|'. Adjacent separators would yield empty tokens, which become '' entries
            // in the IN list.
            string[] Arr = No_Docu_Pipe.Split('|');
            string No_docus = string.Empty;

            foreach (var token in Arr)
            {
                // Same quoting as in SelectEpdocuPrintData: "D1|D2" becomes "'D1','D2',", and the
                // trailing comma is removed on the next step.
                No_docus += "'" + token.Replace("'", "''") + "',";
            }
            No_docus = No_docus.Remove(No_docus.Length - 1);

            string query;
            // GROUP BY NO_DOCU returns each existing document number once, even though FI_DOCU has
            // one row per document line.
            query = "SELECT NO_DOCU FROM FI_DOCU WHERE NO_DOCU IN(" + No_docus + ") AND CD_PC = '" + D.GetString(cd_pc).Replace("'", "''") + "' AND CD_COMPANY = '" + D.GetString(Duzon.Common.Forms.Global.MainFrame.LoginInfo.CompanyCode).Replace("'", "''") + "' GROUP BY NO_DOCU";
            // Numbers that are not found in FI_DOCU are left out of tmp, so they never get a row
            // added to dt.
            DataTable tmp = Duzon.ERPU.DBHelper.GetDataTable(query);

            foreach (DataRow datarow in tmp.Rows)
            {
                // Skips numbers that already have a row in dt, so calling this with overlapping
                // input does not create duplicates.
                if (dt.Select("NO_DOCU = '" + D.GetString(datarow["NO_DOCU"]) + "'").Length == 0)
                {
                    // The new row gets only NO_DOCU. All other columns keep their defaults, which
                    // are null unless the table sets DefaultValue.
                    DataRow row = dt.NewRow();
                    row["NO_DOCU"] = D.GetString(datarow["NO_DOCU"]);
                    // Rows are appended at the end of dt, after any existing rows, in the order
                    // the query returned them.
                    dt.Rows.Add(row);
                }
            }

            // This is the same DataTable object that was passed in, not a copy.
            return dt;
        }

        #region 데이터 채우기

        /// <summary>
        /// 로컬 전표
        /// </summary>
        private void ModifySourceData()
        {
            // With no source table there is nothing to format, and none of the columns below are
            // added.
            if (dtSourceDocu == null) return;

            // NM_PARTNER is the only column added conditionally, because the query may already
            // supply it. Every other Columns.Add throws DuplicateNameException if the column
            // exists, so this method can run only once on a given table.
            if (!dtSourceDocu.Columns.Contains("NM_PARTNER")) dtSourceDocu.Columns.Add("NM_PARTNER", typeof(String));
            // COUNT receives a 1-based line number within each document, set in the loop below.
            dtSourceDocu.Columns.Add("COUNT", typeof(int));
            dtSourceDocu.Columns.Add("TITLE", typeof(String));
            // DR_NM_ACCT and CR_NM_ACCT receive NM_ACCT on the debit or the credit side only,
            // chosen by TP_DRCR.
            dtSourceDocu.Columns.Add("DR_NM_ACCT", typeof(String));
            dtSourceDocu.Columns.Add("CR_NM_ACCT", typeof(String));
            // The A, B and C columns receive names from GetNMMNG for the same-named item codes,
            // assigned one by one in the loop.
            dtSourceDocu.Columns.Add("A01", typeof(String)); dtSourceDocu.Columns.Add("A02", typeof(String));
            dtSourceDocu.Columns.Add("A03", typeof(String)); dtSourceDocu.Columns.Add("A04", typeof(String));
            dtSourceDocu.Columns.Add("A05", typeof(String)); dtSourceDocu.Columns.Add("A06", typeof(String));
            dtSourceDocu.Columns.Add("A07", typeof(String)); dtSourceDocu.Columns.Add("A09", typeof(String));
            dtSourceDocu.Columns.Add("A08", typeof(String)); dtSourceDocu.Columns.Add("A21", typeof(String));
            dtSourceDocu.Columns.Add("A22", typeof(String)); dtSourceDocu.Columns.Add("A23", typeof(String));
            dtSourceDocu.Columns.Add("A24", typeof(String)); dtSourceDocu.Columns.Add("A25", typeof(String));

            dtSourceDocu.Columns.Add("B03", typeof(String)); dtSourceDocu.Columns.Add("B21", typeof(String));
            dtSourceDocu.Columns.Add("B22", typeof(String)); dtSourceDocu.Columns.Add("B23", typeof(String));
            dtSourceDocu.Columns.Add("B24", typeof(String)); dtSourceDocu.Columns.Add("B25", typeof(String));
            dtSourceDocu.Columns.Add("B26", typeof(String)); dtSourceDocu.Columns.Add("B50", typeof(String));
            dtSourceDocu.Columns.Add("B51", typeof(String));

            dtSourceDocu.Columns.Add("C01", typeof(String)); dtSourceDocu.Columns.Add("C02", typeof(String));
            dtSourceDocu.Columns.Add("C05", typeof(String)); dtSourceDocu.Columns.Add("C08", typeof(String));
            dtSourceDocu.Columns.Add("C14", typeof(String)); dtSourceDocu.Columns.Add("C15", typeof(String));
            dtSourceDocu.Columns.Add("C16", typeof(String));
            dtSourceDocu.Columns.Add("C18", typeof(String)); dtSourceDocu.Columns.Add("C19", typeof(String));
            dtSourceDocu.Columns.Add("C28", typeof(String)); dtSourceDocu.Columns.Add("C36", typeof(String));

            //코드 데이터
            dtSourceDocu.Columns.Add("CD_A02", typeof(String)); dtSourceDocu.Columns.Add("CD_A03", typeof(String));
            dtSourceDocu.Columns.Add("CD_A04", typeof(String)); dtSourceDocu.Columns.Add("CD_A06", typeof(String));
            dtSourceDocu.Columns.Add("CD_A07", typeof(String));
            dtSourceDocu.Columns.Add("CD_A08", typeof(String)); dtSourceDocu.Columns.Add("CD_A21", typeof(String));
            dtSourceDocu.Columns.Add("CD_B24", typeof(String));
            dtSourceDocu.Columns.Add("CD_C19", typeof(String)); dtSourceDocu.Columns.Add("CD_A05", typeof(String));
            dtSourceDocu.Columns.Add("CD_A22", typeof(String)); dtSourceDocu.Columns.Add("CD_A23", typeof(String));
            dtSourceDocu.Columns.Add("CD_A24", typeof(String)); dtSourceDocu.Columns.Add("CD_A25", typeof(String));
            dtSourceDocu.Columns.Add("CD_C03", typeof(String));
            dtSourceDocu.Columns.Add("CD_C14", typeof(String));

            dtSourceDocu.Columns.Add("NMD_MNGD", typeof(String));

            // Debit and credit amounts split from AM_EXDO. The side that does not apply is set to
            // 0 rather than left null.
            dtSourceDocu.Columns.Add("DR_AM_EXDO", typeof(decimal)); dtSourceDocu.Columns.Add("CR_AM_EXDO", typeof(decimal));

            dtSourceDocu.Columns.Add("전표구분", typeof(string));
            dtSourceDocu.Columns.Add("전표유형", typeof(string));
            dtSourceDocu.Columns.Add("제좌", typeof(int));

            // YY, MM and DD hold each row's own DT_ACCT split into 4, 2 and 2 characters.
            dtSourceDocu.Columns.Add("YY", typeof(string));
            dtSourceDocu.Columns.Add("MM", typeof(string));
            dtSourceDocu.Columns.Add("DD", typeof(string));

            // YYF, MMF and DDF are taken from the first row of the table, not the minimum date, so
            // they match the range start only if rows are sorted by DT_ACCT.
            dtSourceDocu.Columns.Add("YYF", typeof(string));
            dtSourceDocu.Columns.Add("MMF", typeof(string));
            dtSourceDocu.Columns.Add("DDF", typeof(string));

            // YYT, MMT and DDT are taken from the last row of the table in the same way.
            dtSourceDocu.Columns.Add("YYT", typeof(string));
            dtSourceDocu.Columns.Add("MMT", typeof(string));
            dtSourceDocu.Columns.Add("DDT", typeof(string));
            // NO_COMPANY_F holds NO_COMPANY reformatted with dashes when it is exactly 10
            // characters long.
            dtSourceDocu.Columns.Add("NO_COMPANY_F", typeof(string));
            dtSourceDocu.Columns.Add("CD_ACCT_ITEM", typeof(string));

            // SEQ_NUMBER holds "part/total" for each document, and FROM_TO holds the overall date
            // range text.
            DtSourceDocu.Columns.Add("SEQ_NUMBER", typeof(string));
            DtSourceDocu.Columns.Add("FROM_TO", typeof(string));

            // NM_PUMM1 to NM_PUMM16 are copied from the first dtSourcePumm row with the same
            // NO_DOCU.
            for (int idx = 1; idx <= 16; idx++)
            {
                dtSourceDocu.Columns.Add("NM_PUMM" + idx.ToString(), typeof(string));
            }

            // Eight slots, matching the CD_MNG1..8, NM_MNGD1..8 and CD_MNGD1..8 columns that the
            // loop reads.
            for (int idx = 1; idx <= 8; idx++)
            {
                DtSourceDocu.Columns.Add("NM_CD_MNGD" + idx, typeof(String));
            }

            for (int idx = 1; idx <= 8; idx++)
            {
                DtSourceDocu.Columns.Add("TP_MNGFORM" + idx, typeof(String));
            }
            for (int idx = 1; idx <= 8; idx++)
            {
                DtSourceDocu.Columns.Add("NM_MNGD_FM" + idx, typeof(String));
            }

            // AM_ACC and AM_JAN are computed from AM_JSUM, AM_AMT and AM_ACTSUM, which must be
            // non-null decimals because the loop casts them directly.
            dtSourceDocu.Columns.Add("AM_ACC", typeof(decimal));
            dtSourceDocu.Columns.Add("AM_JAN", typeof(decimal));

            DtSourceDocu.Columns.Add("AM_TAXVAT", typeof(String));

            #region 로컬 전표 소스 수정
            #region 초기화
            // COUNT is the running line counter within the current document, and NO_DOCU remembers
            // the previous row's document number for comparison.
            int COUNT = 1;

            string NO_DOCU = string.Empty; string NO_COMPANY_First = string.Empty;
            string NO_COMPANY_Second = string.Empty; string NO_COMPANY_Third = string.Empty;

            // bef_NO_DOLINE and bef_NO_EMP are not read by the loop below.
            int bef_NO_DOLINE = 0; int bef_NO_EMP = 0;
            // Group size for SEQ_NUMBER: each block of 6 rows in one document counts as one part.
            int num = 6;

            // Loads every DZSN_FI_MNG row for the login company into the _dt관리항목 field. The loop
            // uses it to look up TP_MNGFORM by CD_MNG.
            _dt관리항목 = Duzon.ERPU.DBHelper.GetDataTable("SELECT * FROM DZSN_FI_MNG WHERE CD_COMPANY ='" + D.GetString(Duzon.Common.Forms.Global.MainFrame.LoginInfo.CompanyCode).Replace("'", "''") + "'");

            // Collects document numbers whose SEQ_NUMBER has already been assigned, so each
            // document is paged only once.
            List<string> 페이지수 = new List<string>();
            // MIN and MAX of DT_ACCT over all rows feed FROM_TO. On a string column the comparison
            // is by text, which gives date order for fixed-width yyyyMMdd values.
            string min = D.GetString(dtSourceDocu.Compute("MIN(DT_ACCT)", ""));
            string max = D.GetString(dtSourceDocu.Compute("MAX(DT_ACCT)", ""));
            #endregion
            #region 기본셋팅
            // A single pass over the rows in table order. COUNT and SEQ_NUMBER depend on that
            // order.
            foreach (DataRow row in dtSourceDocu.Rows)
            {
                var No_Docu = D.GetString(row["NO_DOCU"]);
                var No_DoLine = D.GetString(row["NO_DOLINE"]);
                var Tp_Drcr = D.GetString(row["TP_DRCR"]);

                if (D.GetString(row["NO_COMPANY"]) != "" && D.GetString(row["NO_COMPANY"]).Length == 10)
                {
                    NO_COMPANY_Second = D.GetString(row["NO_COMPANY"]).Substring(0, 3);
                    NO_COMPANY_Third = D.GetString(row["NO_COMPANY"]).Substring(3, 2);
                    NO_COMPANY_First = D.GetString(row["NO_COMPANY"]).Substring(5, 5);
                }
                else
                {
                    // Clears the three parts so that a value from an earlier row never carries
                    // over.
                    NO_COMPANY_Second = NO_COMPANY_Third = NO_COMPANY_First = string.Empty;
                }

                // Lines of the same document are numbered 1, 2, 3 only while they are consecutive.
                // If rows of two documents interleave, the counter restarts at 1 on each switch.
                if (No_Docu == NO_DOCU)
                {
                    row["COUNT"] = COUNT = COUNT + 1;
                }
                else
                {
                    row["COUNT"] = COUNT = 1;
                }

                NO_DOCU = No_Docu;

                // TP_DRCR "1" fills the debit side and "2" the credit side. Any other value leaves
                // both the name and amount columns for this row null.
                if (Tp_Drcr == "1")
                {
                    row["DR_NM_ACCT"] = row["NM_ACCT"];
                    row["DR_AM_EXDO"] = row["AM_EXDO"];
                    row["CR_AM_EXDO"] = (decimal)0;
                }
                else if (Tp_Drcr == "2")
                {
                    row["CR_NM_ACCT"] = row["NM_ACCT"];
                    row["CR_AM_EXDO"] = row["AM_EXDO"];
                    row["DR_AM_EXDO"] = (decimal)0;
                }

                // Only a two-character NM_TP_DOCU gets a TITLE. Its two characters are spaced
                // apart and followed by the DD text. For any other length, TITLE stays null.
                if (D.GetString(row["NM_TP_DOCU"]).Length == 2)
                {
                    row["TITLE"] = D.GetString(row["NM_TP_DOCU"]).Substring(0, 1) + "  " + D.GetString(row["NM_TP_DOCU"]).Substring(1, 1) + "  " + Global.MainFrame.DD("전  표");
                }

                row["전표구분"] = D.GetString(row["NM_TP_DOCU"]) + Global.MainFrame.DD("전표");

                // The DD suffix is appended only when NM_DOCU does not already contain "전표", so
                // the word is not doubled.
                if (!D.GetString(row["NM_DOCU"]).Contains("전표"))
                {
                    row["전표유형"] = D.GetString(row["NM_DOCU"]) + Global.MainFrame.DD("전표");
                }
                else
                {
                    row["전표유형"] = D.GetString(row["NM_DOCU"]);
                }

                row["A01"] = GetNMMNG(row, "A01");
                row["A02"] = GetNMMNG(row, "A02");
                row["A03"] = GetNMMNG(row, "A03");
                row["A05"] = GetNMMNG(row, "A05");
                // The A06 name is stored in both A06 and NM_PARTNER, replacing any NM_PARTNER
                // value the query returned.
                row["A06"] = row["NM_PARTNER"] = GetNMMNG(row, "A06");
                row["A04"] = GetNMMNG(row, "A04");
                row["A07"] = GetNMMNG(row, "A07");
                row["A08"] = GetNMMNG(row, "A08");
                row["A09"] = GetNMMNG(row, "A09");
                row["A21"] = GetNMMNG(row, "A21");
                row["A22"] = GetNMMNG(row, "A22");
                row["A23"] = GetNMMNG(row, "A23");
                row["A24"] = GetNMMNG(row, "A24");
                row["A25"] = GetNMMNG(row, "A25");
                row["B03"] = GetNMMNG(row, "B03");
                row["B21"] = GetNMMNG(row, "B21");
                row["B22"] = GetNMMNG(row, "B22");
                row["B23"] = GetNMMNG(row, "B23");
                row["B24"] = GetNMMNG(row, "B24");
                row["B25"] = GetNMMNG(row, "B25");
                row["B26"] = GetNMMNG(row, "B26");
                row["B50"] = GetNMMNG(row, "B50");
                row["B51"] = GetNMMNG(row, "B51");
                row["C01"] = GetNMMNG(row, "C01");
                row["C02"] = GetNMMNG(row, "C02");
                row["C05"] = GetNMMNG(row, "C05");
                row["C08"] = GetNMMNG(row, "C08");
                row["C14"] = GetNMMNG(row, "C14");
                row["C15"] = GetNMMNG(row, "C15");
                row["C16"] = GetNMMNG(row, "C16");
                row["C18"] = GetNMMNG(row, "C18");
                row["C19"] = GetNMMNG(row, "C19");
                row["C28"] = GetNMMNG(row, "C28");
                row["C36"] = GetNMMNG(row, "C36");
                row["CD_A02"] = GetCDMNG(row, "A02");
                row["CD_A03"] = GetCDMNG(row, "A03");
                row["CD_A04"] = GetCDMNG(row, "A04");
                row["CD_A06"] = GetCDMNG(row, "A06");
                row["CD_A07"] = GetCDMNG(row, "A07");
                row["CD_A08"] = GetCDMNG(row, "A08");
                row["CD_A21"] = GetCDMNG(row, "A21");
                row["CD_C19"] = GetCDMNG(row, "C19");
                row["CD_B24"] = GetCDMNG(row, "B24");
                row["CD_A05"] = GetCDMNG(row, "A05");
                row["CD_A22"] = GetCDMNG(row, "A22");
                row["CD_A23"] = GetCDMNG(row, "A23");
                row["CD_A24"] = GetCDMNG(row, "A24");
                row["CD_A25"] = GetCDMNG(row, "A25");
                row["CD_C03"] = GetCDMNG(row, "C03");
                row["CD_C14"] = GetCDMNG(row, "C14");
                row["NMD_MNGD"] = GetNMD_MNGD(row);

                // DT_ACCT must be at least 8 characters long, or Substring throws
                // ArgumentOutOfRangeException. The split is 4/2/2.
                row["YY"] = row["DT_ACCT"].ToString().Substring(0, 4);
                row["MM"] = row["DT_ACCT"].ToString().Substring(4, 2);
                row["DD"] = row["DT_ACCT"].ToString().Substring(6, 2);

                // Every row gets the same start and end parts, taken from the first and last rows
                // of the table.
                row["YYF"] = dtSourceDocu.Rows[0]["DT_ACCT"].ToString().Substring(0, 4);
                row["MMF"] = dtSourceDocu.Rows[0]["DT_ACCT"].ToString().Substring(4, 2);
                row["DDF"] = dtSourceDocu.Rows[0]["DT_ACCT"].ToString().Substring(6, 2);

                row["YYT"] = dtSourceDocu.Rows[dtSourceDocu.Rows.Count - 1]["DT_ACCT"].ToString().Substring(0, 4);
                row["MMT"] = dtSourceDocu.Rows[dtSourceDocu.Rows.Count - 1]["DT_ACCT"].ToString().Substring(4, 2);
                row["DDT"] = dtSourceDocu.Rows[dtSourceDocu.Rows.Count - 1]["DT_ACCT"].ToString().Substring(6, 2);

                // Joined with '-' characters. When the parts are empty this produces "--".
                row["NO_COMPANY_F"] = NO_COMPANY_Second + '-' + NO_COMPANY_Third + '-' + NO_COMPANY_First;
                // Builds the text "yyyy년 MM월 dd일 ~ yyyy년 MM월 dd일" from the MIN and MAX values
                // computed before the loop. Both need at least 8 characters.
                row["FROM_TO"] = min.Substring(0, 4) + "년 " + min.Substring(4, 2) + "월 " + min.Substring(6, 2) + "일 ~ " + max.Substring(0, 4) + "년 " + max.Substring(4, 2) + "월 " + max.Substring(6, 2) + "일";
                //품의번호 설정
                DataRow[] dataRows = dtSourcePumm.Select("NO_DOCU = '" + No_Docu + "'");
                // If no dtSourcePumm row matches, the NM_PUMM columns stay null. Only the first
                // match is used when there are several.
                if (dataRows != null && dataRows.Length > 0)
                {
                    for (int idx = 1; idx <= 16; idx++)
                    {
                        row["NM_PUMM" + idx.ToString()] = dataRows[0]["NM_PUMM" + idx.ToString()];
                    }
                }
                //합계금액설정
                row["AM_ACC"] = (decimal)row["AM_JSUM"] + (decimal)row["AM_AMT"];
                // AM_ACC is AM_JSUM plus AM_AMT, and AM_JAN is AM_ACTSUM minus AM_ACC. Example:
                // 100 + 50 gives 150, and 500 - 150 gives 350. A null in any source column throws
                // InvalidCastException.
                row["AM_JAN"] = (decimal)row["AM_ACTSUM"] - (decimal)row["AM_ACC"];



                // 서버키 DIT인 경우에만 '제좌' 필드에 데이터를 넣어준다.
                if (Duzon.ERPU.MA.ServerKey(false, "DIT")) row["제좌"] = _M.제좌(this.DtSourceDocu, No_Docu, row);

                //사용자정의 코드/명 수정
                for (int idx = 1; idx <= 8; idx++)
                {
                    // NM_MNGDn is overwritten with MNGD.GetFrometedData's result first. The
                    // NM_CD_MNGDn text below is then built from that new value, not the value
                    // loaded from the query.
                    row["NM_MNGD" + D.GetString(idx)] = MNGD.GetFrometedData(row["CD_MNG" + idx], row["NM_MNGD" + idx]);

                    // A slot with an empty CD_MNG is skipped entirely, so its NM_CD_MNGD and
                    // TP_MNGFORM stay null.
                    if (D.GetString(row["CD_MNG" + idx]) != string.Empty)
                    {
                        // With both name and code present, the result is "name(code)". Example:
                        // "Sales" and "01" give "Sales(01)".
                        if (D.GetString(row["NM_MNGD" + idx.ToString()]) != string.Empty && D.GetString(row["CD_MNGD" + idx.ToString()]) != string.Empty)
                        {
                            row["NM_CD_MNGD" + idx.ToString()] = D.GetString(row["NM_MNGD" + idx.ToString()]) + "(" + D.GetString(row["CD_MNGD" + idx.ToString()]) + ")";
                        }

                        else if (D.GetString(row["NM_MNGD" + idx.ToString()]) != string.Empty && D.GetString(row["CD_MNGD" + idx.ToString()]) == string.Empty)
                        {
                            // A name without a code is stored as the name alone.
                            row["NM_CD_MNGD" + idx.ToString()] = D.GetString(row["NM_MNGD" + idx.ToString()]);
                        }
                        else if (D.GetString(row["NM_MNGD" + idx.ToString()]) == string.Empty && D.GetString(row["CD_MNGD" + idx.ToString()]) != string.Empty)
                        {
                            // A code without a name is stored as the code alone. When both are
                            // empty, NM_CD_MNGD stays null.
                            row["NM_CD_MNGD" + idx.ToString()] = D.GetString(row["CD_MNGD" + idx.ToString()]);
                        }

                        if (D.GetString(row["CD_MNG" + idx.ToString()]) != string.Empty)
                        {
                            // Looks up the item's form type by CD_MNG in the table loaded before
                            // the loop. Only the first matching row is used.
                            DataRow[] dataRows1 = _dt관리항목.Select("CD_MNG = '" + D.GetString(row["CD_MNG" + idx.ToString()]) + "'");
                            if (dataRows1.Length > 0)
                            {
                                row["TP_MNGFORM" + idx.ToString()] = D.GetString(dataRows1[0]["TP_MNGFORM"]);
                            }
                            else
                            {
                                // When CD_MNG is not found in the company's item table, an error
                                // message naming the code is stored in place of the form type, so
                                // the gap shows up on the printout.
                                row["TP_MNGFORM" + idx.ToString()] = ("CD_MNG = '" + D.GetString(row["CD_MNG" + idx.ToString()]) + "'" + " 관리항목 오류");
                            }
                        }
                    }
                }
                #endregion

                // Builds CD_ACCT, a dash, and the last two characters of CD_ACITEM. Example:
                // "10100" and "0003" give "10100-03". A one-character CD_ACITEM throws.
                if (D.GetString(row["CD_ACITEM"]) != "")
                {
                    row["CD_ACCT_ITEM"] = D.GetString(row["CD_ACCT"]) + "-" + D.GetString(row["CD_ACITEM"]).Substring(D.GetString(row["CD_ACITEM"]).Length - 2, 2);
                }

                #region 전표 종류(ex : 1/2 ...)설정
                var no_docu = D.GetString(row["NO_DOCU"]);
                // Paging runs when a document number is first seen, and it writes SEQ_NUMBER to
                // all of that document's rows at once, including rows later in the table.
                if (!페이지수.Contains(no_docu))
                {
                    페이지수.Add(no_docu);

                    DataRow[] drs = dtSourceDocu.Select("NO_DOCU = '" + no_docu + "'");
                    int Cnt_Tot = 0;
                    // Total parts is the row count divided by 6, rounded up, with a minimum of 1.
                    // Examples: 5 rows give 1, 6 rows give 1, and 13 rows give 3.
                    if (drs.Length < num) Cnt_Tot = 1;
                    else if(drs.Length % num == 0) Cnt_Tot = drs.Length / num;
                    else Cnt_Tot = drs.Length / num + 1;

                    int Cnt_Idx = 1;
                    for (int ii = 0; ii < drs.Length; ii++)
                    {
                        // The part index rises at each multiple of 6 from row 6 on. With 13 rows,
                        // rows 0-5 get "1/3", rows 6-11 get "2/3" and row 12 gets "3/3".
                        if (ii >= num && ii % num == 0)
                            Cnt_Idx++;
                        drs[ii]["SEQ_NUMBER"] = D.GetString(Cnt_Idx) + "/" + D.GetString(Cnt_Tot);
                    }
                }
                // Runs on every row after all of the row's columns above are set.
                _M.DDSeting(dtSourceDocu, row);
                #endregion
            }
            #endregion

            // The 그룹웨어 step runs after all rows are filled, unless GW환경변수 is "0" or the other
            // listed value.
            if ((GW환경변수 != "0") && GW환경변수 != "이전사용업체") 그룹웨어();
            // 결재다단계 runs last, and only when _M.결제다단계설정() returns true.
            if (_M.결제다단계설정()) { 결재다단계(); }
        }

        /// <summary>
        /// Picks one routine by the server key D.서버키. Some keys share a routine, and any key not
        /// listed falls through to 패키지전표. Exactly one case runs, and the first case is the only one
        /// that calls two routines, in order.
        /// </summary>
        private void 업체별_DOCU()
        {
            switch (D.서버키)
            {
                // This key runs two routines one after the other. The second routine is also the
                // only target of another key further down.
                case "NSU":
                    남서울대전표();
                    충청대전표();
                    break;
                case "DIT":
                    동의과학대전표();
                    break;
                case "AJU":
                case "AJU2":
                    //국세청 표준전자세금계산서때문에 추가
                    아주전표();
                    break;
                case "SANGNAK":
                    상락푸드전표();
                    break;
                case "CHONGGU":
                    청구건설전표();
                    break;
                case "V2":
                    충청대전표();
                    break;
                case "SAFETY":
                    dalderex전표();
                    break;
                case "PEACE2":
                    평화발레오전표();
                    break;
                case "UST":
                    UST전표();
                    break;
                case "DORTEREX":
                    ENWIZ전표();
                    break;
                case "ALL":
                    올앳전표();
                    break;
                case "STAR":
                case "STAR1":
                    파이낸스타전표();
                    break;
                case "DSEC":
                    디섹전표();
                    break;
                case "KL":
                case "KL1":
                    케이엘넷전표();
                    break;
                case "CITYGAS":
                case "CITYGAS1":
                case "CITYGAS2":
                    obberix전표();
                    break;
                case "INVON":
                    인본건설전표();
                    break;
                case "HICS":
                    현대손사전표();
                    break;
                case "KIEC":
                    pelbelix전표();
                    break;
                case "KICOX":
                case "SVC2":
                    산단공전표();
                    break;
                case "KTOA":
                case "KTOA1":
                    caltanex전표();
                    break;
                case "HDS":
                case "HDS1":
                case "HDS2":
                    현대HDS전표();
                    break;
                case "JALLAVIO":
                case "JALLAVIO1":
                    HNIP전표();
                    break;
                case "ESAN":
                case "ESAN1":
                    이산전표();
                    break;
                case "GMPU":
                    GMP전표();
                    break;
                case "PLUS":
                    한겨례플러스전표();
                    break;
                case "NIKON":
                case "NIKON1":
                    니콘전표();
                    break;
                case "MCORE_WOO":
                    tellarix전표();
                    break;
                case "CVNET":
                    CVNET전표();
                    break;
                case "SEDAE":
                case "SEDAE1":
                    세대에너텍전표();
                    break;
                case "KIN":
                    경일산업개발전표();
                    break;
                case "KAHP":
                case "KAHP1":
                    건강관리협회전표();
                    break;
                case "YWD":
                case "YWD1":
                case "YWD2":
                case "YWD3":
                case "YWD4":
                    영우디지털전표();
                    break;
                case "TCHP":
                    테크노파크전표();
                    break;
                case "EEHWA":
                case "EEHWA_1":
                    이화공영전표();
                    break;
                case "SOON":
                case "SOON1":
                    순일기업전표();
                    break;
                case "SBA":
                    서울산업통상전표();
                    break;
                case "HJS":
                case "HJS1":
                    현진스틸전표();
                    break;
                case "NOK":
                case "NOK1":
                    닌텐도전표();
                    break;
                case "HANA":
                    하나모듈전표();
                    break;
                case "SDDT":
                    신동디지텍전표();
                    break;
                case "KEMTI":
                    생활환경전표();
                    break;
                case "PSI":
                    평산에스아이전표();
                    break;
                case "SGK":
                case "SGK1":
                    jaltevex전표();
                    break;
                case "HANSM":
                    한진SM전표();
                    break;
                case "JSTT":
                    ixnebex전표();
                    break;
                case "EAGON":
                case "EAGON1":
                    이건전표();
                    break;
                case "KNIT":
                    경남정보기술전표();
                    break;
                case "THINK":
                case "SUNGJEE":
                case "119":
                    팅크웨어전표();
                    break;
                case "MTBS":
                    미쓰비시전표();
                    break;
                case "SAMJ":
                    삼전전표();
                    break;
                case "KSD":
                case "KSD1":
                case "KSD2":
                    예탁결재원전표();
                    break;
                case "KOIS":
                case "KOIS1":
                case "KOIS2":
                case "KOIS9":
                    코위즈전표();
                    break;
                case "HTC":
                    휴먼택전표();
                    break;
                case "GNTU":
                case "FNTU":
                case "MSTU":
                    지엔텔전표();
                    break;
                case "CHDA":
                    청담러닝전표();
                    break;
                case "SHIT":
                case "SHIT1":
                    galmedor();
                    break;
                case "DAYOUA":
                case "HAPPYCOM":
                    대유에이텍전표();
                    break;
                case "PKIC":
                    백광산업전표();
                    break;
                case "MONAMI":
                case "MONAMI1":
                    모나미전표();
                    break;
                case "ITMS":
                    세일여행사전표();
                    break;
                case "ORAN":
                case "ORANGE":
                case "ORANGE1":
                case "MCORE_07":
                    오렌지전표();
                    break;
                case "DAEJ":
                case "DAEJ1":
                    대진공업전표();
                    break;
                case "JSCNG":
                    지수씨앤지전표();
                    break;
                case "DSIC":
                case "DSIC2":
                    대신정보통신전표();
                    break;
                case "HWTS":
                case "PAMC":
                    한화투자신탁전표();
                    break;
                case "CBS":
                case "CBS2":
                case "DZSQL":
                    CBS전표();
                    break;
                case "COSONE":
                case "KOSONE":
                    코스원전표();
                    break;
                case "SSFUND":
                case "SSFUND2":
                    삼성투신전표();
                    break;
                case "YTN":
                case "YTN1":
                    YTN전표();
                    break;
                case "HKAM":
                    흥국투자신탁전표();
                    break;
                case "WEMADE":
                    위메이드전표();
                    break;
                case "GEOYOUNG":
                    지오영전표();
                    break;
                case "GEOYOUNG2":
                    지오영전표();
                    break;
                case "GEOYOUNG3":
                    지오영전표();
                    break;
                case "BBQ":
                case "BHC":
                    제너시스전표();
                    break;
                case "MNSOFT":
                case "MNSOFT2":
                    엠앤소프트전표();
                    break;
                case "KII":
                    대생보험심사전표();
                    break;
                case "CRW":
                    크라운제과전표();
                    break;
                case "ENERVIS":
                    에너비스전표();
                    break;
                case "JSERP":
                    정석기업전표();
                    break;
                case "KESI":
                    evrafen전표();
                    break;
                case "DONGWHA":
                    동화면세점전표();
                    break;
                case "LDCRP":
                case "LDCRP1":
                    pellerix();
                    break;
                case "KEST":
                    ralbevio전표();
                    break;
                case "BMT":
                    비엠티전표();
                    break;
                case"YHTV":
                    gardarex전표();
                    break;
                case "HNSP":
                case "HNSP2":
                    홈앤쇼핑전표();
                    break;
                case "HWINDU": 
                    renrodex();
                    break;
                case "SJMCR":
                case "KW":
                case "HRS":
                case "GNFM":
                case "MOOK":
                case "ED":
                    renrodex2();
                    break;
                case "EXRK":
                case "EXRK1":
                    calvavia();
                    break;
                case "JH":
                case "RECAM":
                case "ICCHEMICAL":
                case "SHINKI":
                // Several keys share 원시트투전표, and each group passes its own integer (6, 3 or 10).
                // The routine itself decides what that number means.
                case "LPE":
                case "ICONTROLS":
                    원시트투전표(6);
                    break;
                case "HANSUNG":
                    원시트투전표(3);
                    break;
                case "CTHCARE":
                    garmeria();
                    break;
                case "SWPNC":
                    세화피엔씨전표();
                    break;
                case "TEST":
                    dralarex전표();
                    break;
                case "TWLOGICS":
                    pelvolor();
                    break;
                case "MNK":
                    welrarix();
                    break;
                case "SUHO":
                    원시트투전표(10);
                    break;
                case "MGBOX":
                    syriria();
                    break;
                case "KYCU":
                case "208":
                case "209":
                    lorvedor();
                    break;
                case "DYENB":
                    zaltatix();
                    break;
                case "SKBBM":
                    landanix();
                    break;
                case "BEPA":
                case "BEPA1":
                    syrono();
                    break;
                case "CSC":
                case "KOMAS":
                    selvaria();
                    break;
                case "EASYBIO":
                case "SEOUL":
                case "DODRAM":
                case "EASYFARMS":
                    elnevik();
                    break;
                case "PALDO":
                    elletia();
                    break;
                case "MIRAEN":
                case "MIRAEN2":
                    welsano();
                    break;
                case "INITECH":
                case "INITECH2":
                    belrovel();
                    break;
                case "DOMINO2":
                    belvatia();
                    break;
                case "WELL":
                    talnerex();
                    break;
                case "SMSIF":
                    SMSIF전표();
                    break;
                case "KORFNT":
                case "KOREAF":
                    velnonex();
                    break;
                case "IRIVER":
                    sytavio();
                    break;
                // Keys not matched above use this routine.
                default:
                    패키지전표();
                    break;
            }
        }

        /// <summary>
        /// A separate dispatch that handles only two server keys and does nothing for any other.
        /// One of those keys also has a case in 업체별_DOCU, so it reaches a routine in each switch
        /// when both methods are called.
        /// </summary>
        private void 업체별_DOCU1()
        {
            switch (D.서버키)
            {
                case "WELL":
                    웰리브전표();
                    break;
                case "TIMEHOLD":
                    타임홀딩스전표();
                    break;
            }
        }
        #endregion
    }
}
