/*
 * Builds the extra columns and derived tables that voucher printouts read from the journal rows in
 * DtSourceDocu/dtSourceDocu, with one set of methods per print layout. renrodex and renrodex2 add
 * printable voucher numbers and the entry/author name columns, and renrodex also reformats ten-
 * and thirteen-character NM_MNGD values with hyphens. calvavia adds per-voucher debit and credit
 * totals, and 원시트투전표 stamps "page/total" numbers. renrerio전표 copies the rows into dtMELDEVIABA1
 * and enriches them from two stored procedures. 세화피엔씨전표 fills dtBELDANEX (per voucher) and then
 * dtBELDANEX2 (per account), each paged six lines at a time. Several methods add columns without
 * checking, so each of them can run only once on a given table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Duzon.ERPU;
using Duzon.Windows.Print;
using Duzon.Common.Forms;
using Duzon.Common.Util;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// Adds the printable voucher-number and name columns and fills them row by row.
        /// Columns.Add throws if a column name already exists, so neither this nor renrodex2 can be
        /// run twice, or after the other, on the same table.
        /// </summary>
        void renrodex()
        {
            //컬럼정의
            DtSourceDocu.Columns.Add("NO_DOCU_R1", typeof(string));
            DtSourceDocu.Columns.Add("NO_DOCU_R2", typeof(string));
            DtSourceDocu.Columns.Add("NM_LORLENIA1", typeof(string));
            DtSourceDocu.Columns.Add("NM_LORLENIA2", typeof(string));

            // These columns are overwritten below with the result of GetNMMNG for each row;
            // NM_LORLENIA2 later reads them, so the conversion has to come first.
            DtSourceDocu.Columns.Add("B02", typeof(string));
            DtSourceDocu.Columns.Add("B01", typeof(string));
            DtSourceDocu.Columns.Add("B04", typeof(string));
            DtSourceDocu.Columns.Add("B05", typeof(string));
            DtSourceDocu.Columns.Add("B06", typeof(string));
            
            //전표번호 박을 자리수
            DataTable dt = DBHelper.GetDataTable("SELECT SERIAL FROM MA_AUTOSEQ WHERE NO_AUTOSEQ = 'FI04' AND CD_COMPANY = '" + D.GetString(Global.MainFrame.LoginInfo.CompanyCode).Replace("'", "''") + "' ");
            // Width for zero-padding the account number, read from the FI04 row of MA_AUTOSEQ for
            // the logged-in company. Doubling single quotes keeps the company code inside the SQL
            // string literal. The query must return a row, because Rows[0] throws on an empty
            // result.
            int serial = D.GetInt(dt.Rows[0]["SERIAL"]);

            string No_acct;
            char ch;
            int a = 0;

            // Columns were added through DtSourceDocu, but the rows walked here come from
            // dtSourceDocu.
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // Each B-column is replaced by GetNMMNG's result for that row and that column
                // name.
                dr["B02"] = GetNMMNG(dr, "B02");
                dr["B01"] = GetNMMNG(dr, "B01");
                dr["B04"] = GetNMMNG(dr, "B04");
                dr["B05"] = GetNMMNG(dr, "B05");
                dr["B06"] = GetNMMNG(dr, "B06");

                //전표번호 박을 자리수 만큼 앞에 0으로 채움
                No_acct = D.GetString(dr["NO_ACCT"]).PadLeft(serial, '0');

                //전표번호 앞에 글자 제거
                a = 0;

                // Counts the leading characters that are not numeric, stopping at the first one
                // char.IsNumber accepts. If NO_DOCU has no numeric character at all, a ends up
                // equal to its length.
                foreach (char c in D.GetString(dr["NO_DOCU"]))
                {
                    ch = c;

                    if (!char.IsNumber(ch))
                        a += 1;//숫자가 아니면 하나씩 더해줌
                    else
                        break;
                }
                // Drops the counted prefix; for example "FI001" gives a = 2 and "001". A value
                // with no numeric character gives an empty string.
                string NO_DOCU_R1 = D.GetString(dr["NO_DOCU"]).Substring(a, D.GetString(dr["NO_DOCU"]).Length - a);
                // Joins DT_ACCT and the padded NO_ACCT: with serial 5, NO_ACCT "12" becomes
                // "00012". PadLeft leaves a value that is already serial or more characters long
                // unchanged.
                string NO_DOCU_R2 = D.GetString(dr["DT_ACCT"]) + No_acct;

                dr["NO_DOCU_R1"] = NO_DOCU_R1;
                dr["NO_DOCU_R2"] = NO_DOCU_R2;

                // Entry name: A03 when it is non-empty, otherwise A02.
                dr["NM_LORLENIA1"] = (D.GetString(dr["A03"]) != "" ? dr["A03"] : dr["A02"]);//입력자
                // Author name: the first non-empty value among B03, B02, B01 and B04, falling back
                // to B05. B02, B01 and B04 already hold the GetNMMNG results here.
                dr["NM_LORLENIA2"] = (D.GetString(dr["B03"]) != "" ? dr["B03"] : (D.GetString(dr["B02"]) != "" ? dr["B02"] : (D.GetString(dr["B01"]) != "" ? dr["B01"] : (D.GetString(dr["B04"]) != "" ? dr["B04"] : dr["B05"]))));//작성자

                // Checks the eight management-item slots. Only slots whose CD_MNG is "C01" and
                // whose NM_MNGD is non-empty are reformatted; the local named CD_MNGD holds the
                // NM_MNGD value.
                for (int idx = 1; idx <= 8; idx++)
                {
                    string CD_MNGD = D.GetString(dr["NM_MNGD" + idx.ToString()]);
                    string CD2_MNGD = D.GetString(dr["CD_MNGD" + idx.ToString()]);

                    if (CD_MNGD != string.Empty && D.GetString(dr["CD_MNG" + idx.ToString()]) == "C01")
                    {
                        // When NO_COMPANY equals this fixed ten-digit value, thirteen-character
                        // values get the 6+7 layout; otherwise ten-character values get the 3-2-5
                        // layout. Values of any other length stay as they are.
                        if (D.GetString(dr["NO_COMPANY"]) == "8888888888")
                        {
                            //주민번호일 경우 앞 6자리 뒤에 '-' 붙임
                            if (CD_MNGD.Length == 13)
                            {
                                // Example: "1234561234567" becomes "123456-1234567".
                                dr["NM_MNGD" + idx.ToString()] = CD_MNGD.Substring(0, 6) + "-" + CD_MNGD.Substring(6, CD_MNGD.Length - 6);
                            }
                        }
                        else
                        {
                            //사업자번호일 경우 3,5번째 자리에 '-' 붙임
                            if (CD_MNGD.Length == 10)
                            {
                                // Example: "1234567890" becomes "123-45-67890".
                                dr["NM_MNGD" + idx.ToString()] = CD_MNGD.Substring(0, 3)
                                                               + "-"
                                                               + CD_MNGD.Substring(3, 2)
                                                               + "-"
                                                               + CD_MNGD.Substring(5, CD_MNGD.Length - 5);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same column setup and per-row derivation as renrodex, without the hyphen formatting of
        /// the management-item slots.
        /// </summary>
        void renrodex2()
        {
            //컬럼정의
            DtSourceDocu.Columns.Add("NO_DOCU_R1", typeof(string));
            DtSourceDocu.Columns.Add("NO_DOCU_R2", typeof(string));
            DtSourceDocu.Columns.Add("NM_LORLENIA1", typeof(string));
            DtSourceDocu.Columns.Add("NM_LORLENIA2", typeof(string));

            DtSourceDocu.Columns.Add("B02", typeof(string));
            DtSourceDocu.Columns.Add("B01", typeof(string));
            DtSourceDocu.Columns.Add("B04", typeof(string));
            DtSourceDocu.Columns.Add("B05", typeof(string));
            DtSourceDocu.Columns.Add("B06", typeof(string));

            //전표번호 박을 자리수
            DataTable dt = DBHelper.GetDataTable("SELECT SERIAL FROM MA_AUTOSEQ WHERE NO_AUTOSEQ = 'FI04' AND CD_COMPANY = '" + D.GetString(Global.MainFrame.LoginInfo.CompanyCode).Replace("'", "''") + "' ");
            int serial = D.GetInt(dt.Rows[0]["SERIAL"]);

            string No_acct;
            char ch;
            int a = 0;

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                dr["B02"] = GetNMMNG(dr, "B02");
                dr["B01"] = GetNMMNG(dr, "B01");
                dr["B04"] = GetNMMNG(dr, "B04");
                dr["B05"] = GetNMMNG(dr, "B05");
                dr["B06"] = GetNMMNG(dr, "B06");

                //전표번호 박을 자리수 만큼 앞에 0으로 채움
                No_acct = D.GetString(dr["NO_ACCT"]).PadLeft(serial, '0');

                //전표번호 앞에 글자 제거
                a = 0;

                foreach (char c in D.GetString(dr["NO_DOCU"]))
                {
                    ch = c;

                    if (!char.IsNumber(ch))
                        a += 1;//숫자가 아니면 하나씩 더해줌
                    else
                        break;
                }
                string NO_DOCU_R1 = D.GetString(dr["NO_DOCU"]).Substring(a, D.GetString(dr["NO_DOCU"]).Length - a);
                string NO_DOCU_R2 = D.GetString(dr["DT_ACCT"]) + No_acct;

                dr["NO_DOCU_R1"] = NO_DOCU_R1;
                dr["NO_DOCU_R2"] = NO_DOCU_R2;

                dr["NM_LORLENIA1"] = (D.GetString(dr["A03"]) != "" ? dr["A03"] : dr["A02"]);//입력자
                dr["NM_LORLENIA2"] = (D.GetString(dr["B03"]) != "" ? dr["B03"] : (D.GetString(dr["B02"]) != "" ? dr["B02"] : (D.GetString(dr["B01"]) != "" ? dr["B01"] : (D.GetString(dr["B04"]) != "" ? dr["B04"] : dr["B05"]))));//작성자
            }
        }


        /// <summary>
        /// Builds dtMELDEVIABA1 as a copy of DtSourceDocu with three extra columns. STAT_CD and
        /// AM_BDOCU are then filled from two stored-procedure results matched on voucher number,
        /// and on voucher plus line.
        /// </summary>
        void renrerio전표()
        {
            // Copy takes both schema and rows, so later edits here leave DtSourceDocu untouched.
            // The Contains checks let the columns already exist in the source.
            dtMELDEVIABA1 = DtSourceDocu.Copy();
            if (!dtMELDEVIABA1.Columns.Contains("NM_EMPDEPT")) dtMELDEVIABA1.Columns.Add("NM_EMPDEPT", typeof(string));
            if (!dtMELDEVIABA1.Columns.Contains("STAT_CD")) dtMELDEVIABA1.Columns.Add("STAT_CD", typeof(string));
            if (!dtMELDEVIABA1.Columns.Contains("AM_BDOCU")) dtMELDEVIABA1.Columns.Add("AM_BDOCU", typeof(string));

            foreach (DataRow dr in dtMELDEVIABA1.Rows)
            {
                // Writer and department combined, for example writer W and department D give
                // "W(D)".
                dr["NM_EMPDEPT"] = D.GetString(dr["NM_WRITE"]) + "(" + D.GetString(dr["NM_DEPT"]) + ")";
            }

            DataRow row;
            string P = string.Empty;
            string P2 = string.Empty;
            DataView dv = dtMELDEVIABA1.DefaultView;
            // One row per distinct NO_DOCU, so each voucher appears once in the parameter strings.
            DataTable dt = dv.ToTable(true, "NO_DOCU");

            foreach (DataRow dr in dt.Rows)
            {
                // P repeats company code plus voucher number followed by "|" for each voucher (for
                // example "C" and "V1","V2" give "CV1|CV2|"); P2 holds only the voucher numbers,
                // "V1|V2|".
                P = P + Global.MainFrame.LoginInfo.CompanyCode + D.GetString(dr["NO_DOCU"]) + "|";
                P2 = P2 + D.GetString(dr["NO_DOCU"]) + "|";
            }

            SpInfo sInfo = new SpInfo();

            sInfo.SpNameSelect = "UP_FI_Z_DOCU_SELVAREL_GWDOCU_PRINT";
            sInfo.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, P };
            // The first procedure receives the company code and P. Its rows are reduced to
            // distinct NO_DOCU/STAT_CD pairs below.
            DataTable dtGW = (DataTable)((ResultData)Global.MainFrame.FillDataTable(sInfo)).DataValue;
            DataView dv1 = dtGW.DefaultView;
            // If one voucher comes back with several STAT_CD values, each pair is applied in turn,
            // so the last pair in this table is the one that stays.
            DataTable dt1 = dv1.ToTable(true, "NO_DOCU", "STAT_CD");
            foreach (DataRow dr1 in dt1.Rows)
            {
                // Vouchers in the result that are not in dtMELDEVIABA1 are skipped.
                string filter = "NO_DOCU = '" + D.GetString(dr1["NO_DOCU"]) + "'";
                DataRow[] ret = dtMELDEVIABA1.Select(filter);
                if (ret.Length == 0)
                {
                    continue;
                }
                foreach (DataRow dr in ret)
                {
                    row = dr;
                    row["STAT_CD"] = D.GetString(dr1["STAT_CD"]);
                }
            }

            sInfo = new SpInfo();
            sInfo.SpNameSelect = "UP_FI_Z_DOCU_SELVAREL_BDOCU_PRINT";
            // The second procedure also takes _cd_pc. Its NO_DOCU/NO_DOLINE pair is matched
            // against NO_BDOCU/NO_BDOLINE in the copied rows, and the amount is stored as text.
            sInfo.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, _cd_pc, P2 };
            DataTable dtBDOCU = ((ResultData)Global.MainFrame.FillDataTable(sInfo)).DataValue as DataTable;

            foreach (DataRow dr1 in dtBDOCU.Rows)
            {
                string filter = "NO_BDOCU = '" + D.GetString(dr1["NO_DOCU"]) + "' AND NO_BDOLINE = '" + D.GetString(dr1["NO_DOLINE"]) + "'";
                DataRow[] ret = dtMELDEVIABA1.Select(filter);
                if (ret.Length == 0)
                {
                    continue;
                }
                foreach (DataRow dr in ret)
                {
                    dr["AM_BDOCU"] = D.GetString(dr1["AM_BDOCU"]);
                }
            }
            // Marks every edit as committed, so RowState on dtMELDEVIABA1 no longer reports the
            // added values as changes.
            dtMELDEVIABA1.AcceptChanges();
        }

        /// <summary>
        /// Adds voucher-level debit and credit totals to each row and hyphenates ten-character C01
        /// management items in both CD_MNGD and NM_MNGD.
        /// </summary>
        void calvavia()
        {
            //전표별 차변 대변 합계금액 추가
            decimal dr_sum = 0;
            decimal cr_sum = 0;

            // Added without a Contains check, so this can run only once per table.
            dtSourceDocu.Columns.Add("AM_DRSUM", typeof(decimal));
            dtSourceDocu.Columns.Add("AM_CRSUM", typeof(decimal));

            List<string> dolist_ = new List<string>();
            string strSQL;
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                strSQL = D.GetString(dr["NO_DOCU"]);
                // The totals are computed only when a NO_DOCU is seen for the first time. Later
                // rows take whatever dr_sum and cr_sum hold from the most recent computation.
                if (!dolist_.Contains(strSQL))
                {
                    dolist_.Add(dr["NO_DOCU"].ToString());
                    string filter = "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'";
                    dr_sum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)",filter));
                    cr_sum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", filter));
                }

                // For example, a voucher with AM_DR 100 and 50 on two lines gets AM_DRSUM 150 on
                // both rows.
                dr["AM_DRSUM"] = dr_sum;
                dr["AM_CRSUM"] = cr_sum;

                //사업자번호(10자리)
                for (int i = 1; i <= 8; i++)
                {
                    // Slots whose CD_MNG is not "C01" are skipped; in C01 slots, the code and the
                    // name are each formatted only when that value is exactly ten characters long.
                    if (D.GetString(dr["CD_MNG" + D.GetString(i)]) != "C01")
                    {
                        continue;
                    }
                    else
                    {
                        if (D.GetString(dr["CD_MNGD" + D.GetString(i)]).Length == 10)
                        {
                            // "1234567890" becomes "123-45-67890"; Substring(5, 5) takes the last
                            // five characters.
                            dr["CD_MNGD" + D.GetString(i)] = D.GetString(dr["CD_MNGD" + D.GetString(i)]).Substring(0, 3)
                                                             + "-"
                                                             + D.GetString(dr["CD_MNGD" + D.GetString(i)]).Substring(3, 2)
                                                             + "-"
                                                             + D.GetString(dr["CD_MNGD" + D.GetString(i)]).Substring(5, 5);
                        }

                        if (D.GetString(dr["NM_MNGD" + D.GetString(i)]).Length == 10)
                        {
                            dr["NM_MNGD" + D.GetString(i)] = D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(0, 3)
                                                              + "-"
                                                              + D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(3, 2)
                                                              + "-"
                                                              + D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(5, 5);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives every row a SEQ_NUM of "page/total pages" within its voucher, with MaxLine rows
        /// per page. Each voucher is handled once, tracked through dolist.
        /// </summary>
        void 원시트투전표(int MaxLine)
	    {
            //시트구성에 필요한 Column추가
            if (!DtSourceDocu.Columns.Contains("SEQ_NUM")) DtSourceDocu.Columns.Add("SEQ_NUM", typeof(string));

            List<string> dolist = new List<string>();

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                string strSQL = D.GetString(dr["NO_DOCU"]);
                if (dolist.Contains(strSQL))
                    continue;
                else
                    dolist.Add(dr["NO_DOCU"].ToString());

                // All rows of the current voucher, in the table's row order.
                DataRow[] datarow = dtSourceDocu.Select("NO_DOCU = '" + strSQL + "'");
                int cnt = 0;

                // Total pages, rounded up: MaxLine 6 and 14 rows give 14/6+1 = 3. Exactly 6 rows
                // give 6%6 == 0, so 1 page; fewer than 6 rows also give 1.
                if (datarow.Length < MaxLine)
                    cnt = 1;
                else if (datarow.Length % MaxLine == 0)
                    cnt = datarow.Length / MaxLine;
                else
                    cnt = datarow.Length / MaxLine + 1;
                int S_NUM = 1;
                for (int i = 0; i < datarow.Length; i++)
                {
                    // The page number goes up at indexes 6, 12, and so on, so with 14 rows indexes
                    // 0-5 get "1/3", 6-11 get "2/3" and 12-13 get "3/3".
                    if (i >= MaxLine && i % MaxLine == 0)
                        S_NUM++;

                    datarow[i]["SEQ_NUM"] = D.GetString(S_NUM) + "/" + D.GetString(cnt);
                }
            }
	    }

        /// <summary>
        /// Passes every row of DtSourceDocu, together with dtSourceTax, to _M.MegerTax; dralarex전표
        /// has the same body.
        /// </summary>
        void garmeria()
        {
            foreach (DataRow dr in DtSourceDocu.Rows)
            {
                _M.MegerTax(DtSourceDocu, dtSourceTax, dr); 
            }
        }
        
        /// <summary>
        /// Order matters: SUB1 adds SEQ_NUM to DtSourceDocu, and SUB2 clones DtSourceDocu
        /// afterwards, so dtBELDANEX2 has that column too.
        /// </summary>
        void 세화피엔씨전표()
        {
            세화피엔씨전표_SUB1();
            세화피엔씨전표_SUB2();
        }

        /// <summary>
        /// Fills dtBELDANEX from DtSourceDocu one voucher at a time. Vouchers with CD_DOCU "16" or
        /// "33" are reduced to one summary row per account, and all other vouchers are copied line
        /// by line.
        /// </summary>
        void 세화피엔씨전표_SUB1()
        {
            int MaxLine = 6;

            if (!DtSourceDocu.Columns.Contains("SEQ_NUM")) DtSourceDocu.Columns.Add("SEQ_NUM", typeof(string));
            // Clone copies only the schema, so dtBELDANEX starts empty with the same columns,
            // SEQ_NUM included.
            dtBELDANEX = DtSourceDocu.Clone();

            DataView dv = DtSourceDocu.DefaultView;
            // Distinct NO_DOCU/CD_DOCU pairs; a voucher with two CD_DOCU values would be processed
            // twice.
            DataTable dt = dv.ToTable(true, "NO_DOCU", "CD_DOCU");

            DataRow row;
            int nTemp = 0;
            string CD_NOOT = string.Empty;
            string NM_NOTE = string.Empty;
            string NM_NOTE_ADD = string.Empty;
            foreach (DataRow dr in dt.Rows)
            {
                string strSQL = D.GetString(dr["NO_DOCU"]);

                DataRow[] datarow = dtSourceDocu.Select("NO_DOCU = '" + strSQL + "'");

                int S_NUM = 1;

                // Plain page numbers with no total: six lines per page, so indexes 0-5 get "1" and
                // 6-11 get "2". These are written into the source rows before the copies are
                // taken.
                for (int i = 0; i < datarow.Length; i++)
                {
                    if (i >= MaxLine && i % MaxLine == 0) S_NUM++;
                    datarow[i]["SEQ_NUM"] = D.GetString(S_NUM);
                }

                // Only these two voucher kinds are summarised by account.
                if (D.GetString(dr["CD_DOCU"]).Equals("16") || D.GetString(dr["CD_DOCU"]).Equals("33"))
                {
                    DataTable ldt_Temp = new DataView(DtSourceDocu, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'", "", DataViewRowState.CurrentRows).ToTable();
                    DataView ldv_Temp = ldt_Temp.DefaultView;
                    // One summary row is built for each distinct account within the voucher.
                    DataTable ldt_acct = ldv_Temp.ToTable(true, new string[] { "NO_DOCU", "CD_ACCT", "CD_DOCU" });

                    foreach (DataRow n in ldt_acct.Rows )
                    {                       
                        // 신규 저장위치 생성
                        row = dtBELDANEX.NewRow();
                        NM_NOTE_ADD = string.Empty;

                        // 조건에 맞는 원천테이블 select
                        DataTable dt1 = new DataView(DtSourceDocu, "NO_DOCU = '" + D.GetString(n["NO_DOCU"]) + "' AND CD_ACCT = '" + D.GetString(n["CD_ACCT"]) + "'", "", DataViewRowState.CurrentRows).ToTable();
                        DataTable dt2  = null;

                        // Select된 원천테이블 -> 신규 저장위치로
                        if (dt1.Rows.Count > 0)
                        {
                            // nTemp is the number of lines this voucher has on this account; it
                            // drives the "외 N건" suffix.
                            nTemp = dt1.Rows.Count;
                            CD_NOOT = D.GetString(dt1.Rows[0]["CD_ACCT"]);

                            // Bill rows whose NO_BILL equals the first line's CD_MNG; the note
                            // text reads NM_TP_BILL from the first of them.
                            dt2 = new DataView(dtBELDANEX_BILL, "NO_BILL = '" + D.GetString(dt1.Rows[0]["CD_MNG"]) + "' ", "", DataViewRowState.CurrentRows).ToTable();
                            NM_NOTE = D.GetString(dt1.Rows[0]["LN_PARTNER"]) ;
                            for (int idx = 1; idx <= 8; idx++)
                            {
                                // Only the first slot with CD_MNG "B02" and a non-empty CD_MNGD
                                // adds "NO.<name>" to the note.
                                if (D.GetString(dt1.Rows[0]["CD_MNG"+D.GetString(idx)]) == "B02" && D.GetString(dt1.Rows[0]["CD_MNGD" + D.GetString(idx)]).Length > 0)
                                {
                                    NM_NOTE_ADD = NM_NOTE_ADD + "NO." + D.GetString(dt1.Rows[0]["NM_MNGD" + D.GetString(idx)]);
                                    // Splits DT_END into its first 4, next 2 and next 2 characters
                                    // joined by dots, so it needs at least eight characters.
                                    NM_NOTE_ADD = NM_NOTE_ADD + "(" + D.GetString(dt1.Rows[0]["DT_END"]).Substring(0, 4) + "." + D.GetString(dt1.Rows[0]["DT_END"]).Substring(4, 2) + "." + D.GetString(dt1.Rows[0]["DT_END"]).Substring(6, 2);
                                    NM_NOTE_ADD = NM_NOTE_ADD + " " + D.GetString(dt2.Rows[0]["NM_TP_BILL"]) + ")";
                                    break; // for문 빠져나감 (NO 한번만 나타리게)
                                }
                            }
                        }
                        row["전표유형"] = dt1.Rows[0]["전표유형"];
                        row["NM_TP_DOCU"] = dt1.Rows[0]["NM_TP_DOCU"];
                        row["NO_DOCU"] = dt1.Rows[0]["NO_DOCU"];
                        row["NO_ACCT"] = dt1.Rows[0]["NO_ACCT"];
                        row["CD_ACCT"] = dt1.Rows[0]["CD_ACCT"];
                        row["NM_ACCT"] = dt1.Rows[0]["NM_ACCT"];
                        row["DT_ACCT"] = dt1.Rows[0]["DT_ACCT"];
                        row["NM_DEPT"] = dt1.Rows[0]["NM_DEPT"];
                        row["LN_PARTNER"] = dt1.Rows[0]["LN_PARTNER"];
                        row["A09"] = dt1.Rows[0]["A09"];
                        row["A07"] = dt1.Rows[0]["A07"];
                        row["NM_PC"] = dt1.Rows[0]["NM_PC"];
                        // The amounts are the sums over all of the voucher's lines on this
                        // account; the other fields come from the first such line.
                        row["AM_DR"] = D.GetDecimal(dt1.Compute("SUM(AM_DR)", ""));
                        row["AM_CR"] = D.GetDecimal(dt1.Compute("SUM(AM_CR)", ""));
                        row["SEQ_NUM"] = dt1.Rows[0]["SEQ_NUM"];
                        row["CD_DOCU"] = dt1.Rows[0]["CD_DOCU"];

                        // The note wording is chosen by account code; every branch starts from the
                        // first line's LN_PARTNER.
                        if (CD_NOOT == "10301")
                        {
                            // For example, nTemp 3 with partner P gives "P외 2건 입금"; one line gives
                            // "P 입금".
                            row["NM_NOTE"] = (nTemp <= 1 ? NM_NOTE + " 입금" : NM_NOTE + "외 " + (nTemp - 1) + "건 입금");
                        }
                        else if (CD_NOOT == "10100")
                        {
                            row["NM_NOTE"] = (nTemp <= 1 ? NM_NOTE + " 현금입금" : NM_NOTE + "외 " + (nTemp - 1) + "건 현금입금");
                        }
                        else if (CD_NOOT == "11000")
                        {
                            row["NM_NOTE"] = NM_NOTE + " 입금";
                            // For this account the B02 detail is placed between "입금" and the count
                            // suffix, for example "P 입금NO.X(...)외 2건".
                            row["NM_NOTE"] = row["NM_NOTE"] + NM_NOTE_ADD;
                            row["NM_NOTE"] = row["NM_NOTE"] + (nTemp > 1 ? "외 " + (nTemp - 1) + "건" : "");
                        }
                        else if (CD_NOOT == "12001")
                        {
                            row["NM_NOTE"] = (nTemp <= 1 ? NM_NOTE + " 카드수금" : NM_NOTE + "외 " + (nTemp - 1) + "건 카드수금");
                        }
                        else
                        {
                            // Any other account: the partner name alone for one line, otherwise
                            // the copied LN_PARTNER plus the count.
                            row["NM_NOTE"] = (nTemp <= 1 ? NM_NOTE : D.GetString(row["LN_PARTNER"]) + "외 " + (nTemp - 1) + "건");
                        }

                        dtBELDANEX.Rows.Add(row);
                    }
                }
                else
                {
                    // Other vouchers: each line is copied as it is, keeping its own amounts,
                    // SEQ_NUM and NM_NOTE.
                    DataTable ldt_Temp = new DataView(DtSourceDocu, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'", "", DataViewRowState.CurrentRows).ToTable();
                    foreach (DataRow n in ldt_Temp.Rows)
                    {
                        row = dtBELDANEX.NewRow();
                        row["전표유형"] = n["전표유형"];
                        row["NM_TP_DOCU"] = n["NM_TP_DOCU"];
                        row["NO_DOCU"] = n["NO_DOCU"];
                        row["NO_ACCT"] = n["NO_ACCT"];
                        row["CD_ACCT"] = n["CD_ACCT"];
                        row["NM_ACCT"] = n["NM_ACCT"];
                        row["DT_ACCT"] = n["DT_ACCT"];
                        row["NM_DEPT"] = n["NM_DEPT"];
                        row["LN_PARTNER"] = n["LN_PARTNER"];
                        row["A09"] = n["A09"];
                        row["A07"] = n["A07"];
                        row["NM_PC"] = n["NM_PC"];
                        row["AM_DR"] = n["AM_DR"];
                        row["AM_CR"] = n["AM_CR"];
                        row["SEQ_NUM"] = n["SEQ_NUM"];
                        row["CD_DOCU"] = n["CD_DOCU"];
                        row["NM_NOTE"] = n["NM_NOTE"];

                        dtBELDANEX.Rows.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// 입금/출금전표 출력에 계정과목별로 요약
        ///</summary>
        void 세화피엔씨전표_SUB2()
        {
            // Fills dtBELDANEX2 with one row per distinct account across all vouchers, paged six
            // rows at a time.
            int MaxLine = 6;

            // When the column is newly added its values are null, so distinctness below then
            // depends only on CD_ACCT and NM_ACCT.
            if (!DtSourceDocu.Columns.Contains("SEQ_NUM2")) DtSourceDocu.Columns.Add("SEQ_NUM2", typeof(string));
            dtBELDANEX2 = DtSourceDocu.Clone();

            DataView dv = DtSourceDocu.DefaultView;
            // The page numbers are written into this distinct copy, not into DtSourceDocu.
            DataTable dt = dv.ToTable(true, "CD_ACCT", "NM_ACCT","SEQ_NUM2");

            int S_NUM = 1;

            // Position in the distinct list sets the page: the first six accounts are page "1",
            // the next six page "2".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i >= MaxLine && i % MaxLine == 0) S_NUM++;
                dt.Rows[i]["SEQ_NUM2"] = D.GetString(S_NUM);
            }

            // 11000 단일의 계정코드가 있을 경우에 대한 대비
            DataRow[] dr11000 = DtSourceDocu.Select("CD_ACCT = '11000' AND TP_DRCR = '1'");
            string CD_NOOT = string.Empty;
            string CD2_NOOT = string.Empty;
            DataRow row;

            foreach (DataRow dr in dt.Rows)
            {
                string ACCTCD = D.GetString(dr["CD_ACCT"]);

                // Every line with this account across the whole table; the first one supplies the
                // shared fields and the partner name.
                DataRow[] dr1 = dtSourceDocu.Select("CD_ACCT = '" + ACCTCD + "'");

                CD_NOOT = D.GetString(dr1[0]["LN_PARTNER"]);
                CD2_NOOT = string.Empty;

                int nCnt = dr1.Length;
                string strFilter = "CD_ACCT = '" + ACCTCD + "'";

                row = dtBELDANEX2.NewRow();
                // Copies each column that both tables have from the first matching line, and then
                // overrides the amounts and SEQ_NUM.
                foreach (DataColumn _dr in dtBELDANEX2.Columns)
                {
                    if (DtSourceDocu.Columns.Contains(_dr.ColumnName))
                    {
                        row[_dr.ColumnName] = dr1[0][_dr.ColumnName];
                    }
                }
                // Compute returns the summed object directly, for example lines of 100 and 50 give
                // AM_DR 150.
                row["AM_DR"] = dtSourceDocu.Compute("SUM(AM_DR)", strFilter);
                row["AM_CR"] = dtSourceDocu.Compute("SUM(AM_CR)", strFilter);
                // SEQ_NUM takes the account's page number from SEQ_NUM2.
                row["SEQ_NUM"] = dr["SEQ_NUM2"];

                if (ACCTCD == "10301")
                {
                    row["NM_NOTE"] = (nCnt <= 1 ? CD_NOOT + " 입금" : CD_NOOT + "외 " + (nCnt - 1) + "건 입금");
                }
                else if (ACCTCD == "10100")
                {
                    row["NM_NOTE"] = (nCnt <= 1 ? CD_NOOT + " 현금입금" : CD_NOOT + "외 " + (nCnt - 1) + "건 현금입금");
                }
                else if (ACCTCD == "11000")
                {
                    // The bill detail is added only when some line in the table has CD_ACCT
                    // "11000" with TP_DRCR "1"; the detail itself is read from this account's
                    // first line.
                    if (dr11000.Length > 0)
                    {
                        DataTable dt2 = new DataView(dtBELDANEX_BILL, "NO_BILL = '" + D.GetString(dr1[0]["CD_MNG"]) + "' ", "", DataViewRowState.CurrentRows).ToTable();
                        for (int idx = 1; idx <= 8; idx++)
                        {
                            if (D.GetString(dr1[0]["CD_MNG" + D.GetString(idx)]) == "B02" && D.GetString(dr1[0]["CD_MNGD" + D.GetString(idx)]).Length > 0)
                            {
                                CD2_NOOT = "NO." + D.GetString(dr1[0]["NM_MNGD" + D.GetString(idx)]);
                                CD2_NOOT = CD2_NOOT + "(" + D.GetString(dr1[0]["DT_END"]).Substring(0, 4) + "." + D.GetString(dr1[0]["DT_END"]).Substring(4, 2) + "." + D.GetString(dr1[0]["DT_END"]).Substring(6, 2);
                                CD2_NOOT = CD2_NOOT + " " + D.GetString(dt2.Rows[0]["NM_TP_BILL"]) + ")";
                                break; // for문 빠져나감 (NO 한번만 나타리게)
                            }
                        }

                        // For example, nCnt 2, partner P and detail X give "P 입금 X 외 1건".
                        row["NM_NOTE"] = (nCnt <= 1 ? CD_NOOT + " 입금 " + CD2_NOOT : CD_NOOT + " 입금 " + CD2_NOOT + " 외 " + (nCnt - 1) + "건");
                    }
                    else
                    {
                        row["NM_NOTE"] = (nCnt <= 1 ? CD_NOOT + " 입금" : CD_NOOT + "외 " + (nCnt - 1) + "건 입금");
                    }
                }
                else if (ACCTCD == "12001")
                {
                    row["NM_NOTE"] = (nCnt <= 1 ? CD_NOOT + " 카드수금" : CD_NOOT + "외 " + (nCnt - 1) + "건 카드수금");
                }
                else
                {
                    // Any other account: the partner name, plus "외 N건" when there is more than one
                    // line.
                    row["NM_NOTE"] = (nCnt <= 1 ? CD_NOOT : CD_NOOT + "외 " + (nCnt - 1) + "건");
                }

                dtBELDANEX2.Rows.Add(row);
            }
        }

        /// <summary>
        /// Same per-row call of _M.MegerTax with dtSourceTax as garmeria.
        /// </summary>
        void dralarex전표()
        {
            foreach (DataRow dr in DtSourceDocu.Rows)
            {
                _M.MegerTax(DtSourceDocu, dtSourceTax, dr);
            }
        }
    }
}
