/*
 * Reshapes the voucher-line table held in dtSourceDocu into tables for specific print layouts.
 * Some methods rewrite dtSourceDocu in place, adding columns and overwriting values, and then
 * return it. Because of this, a later call on the same instance sees those changes. Other methods
 * build a fresh table by grouping lines per document, spreading them across fixed slots, or
 * mapping them into debit and credit columns. Extra data comes from _dtGw, _dtCardTemp, direct
 * queries through DBHelper, and _M helpers.
 */
using Duzon.ERPU;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Drawing.Imaging;

namespace account
{
    /// <summary>
    /// <para>* Summary       = 페이지 헬퍼 + 데이터 가공 (페이지 본분이랑 가까운 코드 모음)</para>
    /// </summary>
    #region # 페이지 함수

    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// 전용 관리항목 처리 (A06 관리항목 제외)
        /// </summary>
        /// <returns></returns>
        internal DataTable KRCC전용DRF()
        {
            // The column is added only when missing, because DataTable throws on a duplicate
            // column name. This lets the method run more than once on the same table.
            if (!dtSourceDocu.Columns.Contains("DT_NO_ACCT"))
                dtSourceDocu.Columns.Add("DT_NO_ACCT", typeof(string));

            // Rows are edited in place, so the table returned is dtSourceDocu itself and not a
            // copy.
            foreach (DataRow row in dtSourceDocu.Rows)
            {
                // pass is a read cursor over source slots 1 to 8 and j is the write slot. Items
                // whose CD_MNG is "A06" are squeezed out and the rest shift left. Example: if only
                // CD_MNG2 is "A06", j=1 reads slot 1, j=2 skips to 3, and so on until j=7 reads 8.
                // At j=8, pass reaches 9 and the slot is blanked.
                int pass = 1;
                for(int j = 1; j <= 8;j++)
                {
                    // The pass <= 8 test comes first, so CD_MNG9 is never read.
                    while(pass <= 8 && D.GetString(row["CD_MNG" + pass]) == "A06")
                    {
                        pass++;
                    }
                    // Once every source slot has been consumed, all remaining target slots are
                    // cleared.
                    if(pass == 9)
                    {
                        row["NM_MNG" + j] = string.Empty;
                        row["NM_MNGD" + j] = string.Empty;
                        continue;
                    }

                    // pass is never less than j, so a slot is always read before it can be
                    // overwritten. When pass equals j, the copy is onto itself.
                    row["NM_MNG" + j] = row["NM_MNG" + pass];
                    row["NM_MNGD" + j] = row["NM_MNGD" + pass];
                    pass++;
                }
                // DT_ACCT must have at least 8 characters, or Substring throws. An 8-character
                // yyyyMMdd value becomes yyyy/MM/dd.
                string str = D.GetString(row["DT_ACCT"]);
                str = str.Substring(0, 4) + "/" + str.Substring(4, 2) + "/" + str.Substring(6, 2);
                // Only rows whose ST_DOCU is "2" get DT_NO_ACCT. Other rows keep their earlier
                // value, which is empty when the column was just added.
                if(D.GetString(row["ST_DOCU"]) == "2")
                    row["DT_NO_ACCT"] = str + "-" + row["NO_ACCT"]; 
            }
            return dtSourceDocu;
        }

        /// <summary>
        /// 전표단위로 계정과목 및 관리항목 그룹핑
        /// </summary>
        /// <param name="str그룹"></param>
        /// <returns></returns>
        internal DataTable 에스알에스코리아전용(string str그룹)
        {
            // Clone copies the schema without rows, so temp starts as an empty table with the
            // source columns.
            DataTable temp = dtSourceDocu.Clone().Copy();
            DataView dv = dtSourceDocu.DefaultView;
            // Distinct document numbers taken through DefaultView, so any filter already set on
            // that view also applies here.
            DataTable dtNoDocu = dv.ToTable(true, "NO_DOCU");
            foreach (DataRow row in dtNoDocu.Rows)
            {
                string query = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'";
                DataTable dtTemp = new DataView(dtSourceDocu, query, "NO_DOCU", DataViewRowState.CurrentRows).ToTable();

                DataView dvTemp = dtTemp.DefaultView;
                // Each distinct (CD_ACCT, grouping column) pair within one document becomes
                // exactly one output row.
                DataTable dtTemp2 = dvTemp.ToTable(true, new string[] { "CD_ACCT", str그룹 });
                foreach (DataRow row2 in dtTemp2.Rows)
                {
                    // ISNULL makes a null grouping value compare as an empty string inside the
                    // filter expression.
                    string query2 = "CD_ACCT = '" + D.GetString(row2["CD_ACCT"]) + "'" +
                        " AND ISNULL(" + str그룹 + ",'') = '" + D.GetString(row2[str그룹]) + "'";

                    // Sorting by NO_DOLINE last makes Rows[0] the lowest line of the group. That
                    // row supplies every non-summed column.
                    DataTable dtData = new DataView(dtTemp, query2, "NO_DOCU, CD_ACCT, " + str그룹 + ", NO_DOLINE", DataViewRowState.CurrentRows).ToTable();

                    // Skips a pair that the filter fails to match again.
                    if (dtData.Rows.Count < 1)
                        continue;
                    DataRow row3 = temp.NewRow();
                    foreach (DataColumn tempColumn in temp.Columns)
                    {
                        if (!dtData.Columns.Contains(tempColumn.ColumnName))
                            continue;
                        // Only columns named exactly AM_DR or AM_CR (length 5) are summed. Longer
                        // names that contain them are copied from the first row. Example: two
                        // lines with AM_DR 100 and 250 for the same account and group give one row
                        // with AM_DR 350.
                        if (tempColumn.ColumnName.Contains("AM_DR") && tempColumn.ColumnName.Length == 5)
                            row3[tempColumn.ColumnName] = D.GetDecimal(dtData.Compute("SUM(AM_DR)", ""));
                        else if (tempColumn.ColumnName.Contains("AM_CR") && tempColumn.ColumnName.Length == 5)
                            row3[tempColumn.ColumnName] = D.GetDecimal(dtData.Compute("SUM(AM_CR)", ""));
                        else
                            row3[tempColumn.ColumnName] = dtData.Rows[0][tempColumn.ColumnName];
                    }
                    temp.Rows.Add(row3);
                }
          }

            // Rows come out in discovery order: documents first, then their account/group pairs.
            return temp;
        }

        /// <summary>
        /// cysavo 전용 선,후 7행 출력
        /// </summary>
        /// <param name="관리항목구분자"></param>
        /// <returns></returns>
        internal DataTable 대주중공업(string 관리항목구분자)
        {
            // temp starts empty with the source schema. Each output row stands for one printed
            // page of up to seven voucher lines.
            DataTable temp = dtSourceDocu.Clone().Copy();
            // Adds the seven numbered slot columns (account, partner, note, debit, credit) that
            // each page row fills.
            for (int i = 1; i <= 7; i++)
            {
                string num = i.ToString();
                if (!temp.Columns.Contains("CD_ACCT_" + num))
                    temp.Columns.Add("CD_ACCT_" + num, typeof(string));
                if (!temp.Columns.Contains("NM_ACCT_" + num))
                    temp.Columns.Add("NM_ACCT_" + num, typeof(string));
                if (!temp.Columns.Contains("NM_PARTNER_" + num))
                    temp.Columns.Add("NM_PARTNER_" + num, typeof(string));
                if (!temp.Columns.Contains("NM_NOTE_" + num))
                    temp.Columns.Add("NM_NOTE_" + num, typeof(string));
                if (!temp.Columns.Contains("AM_DR_" + num))
                    temp.Columns.Add("AM_DR_" + num, typeof(decimal));
                if (!temp.Columns.Contains("AM_CR_" + num))
                    temp.Columns.Add("AM_CR_" + num, typeof(decimal));
            }

            // Adds the per-document expense columns, filled later from the query result.
            if (!temp.Columns.Contains("AM_CASH"))
                temp.Columns.Add("AM_CASH", typeof(decimal));

            if (!temp.Columns.Contains("AM_BILL"))
                temp.Columns.Add("AM_BILL", typeof(decimal));

            if (!temp.Columns.Contains("NO_DAY"))
                temp.Columns.Add("NO_DAY", typeof(string));

            if (!temp.Columns.Contains("AM_EX"))
                temp.Columns.Add("AM_EX", typeof(decimal));

            if (!temp.Columns.Contains("DT_EXPENSE"))
                temp.Columns.Add("DT_EXPENSE", typeof(string));

            // Takes a snapshot of the current rows, used only to collect document numbers.
            DataTable dt = new DataView(DtSourceDocu, "", "", DataViewRowState.CurrentRows).ToTable();
            DataView dv = dt.DefaultView;
            DataTable dtnodocu = dv.ToTable(true, "NO_DOCU");
            // With no documents, the method returns null instead of a table, so callers must
            // handle null.
            if (dtnodocu.Rows.Count < 1)
                return null;
            string tempNo = string.Empty;
            foreach (DataRow row in dtnodocu.Rows)
            {
                // Builds a quoted, comma-separated list for the IN clause, doubling single quotes
                // inside each value.
                tempNo += "'" + D.GetString(row["NO_DOCU"]).Replace("'", "''") + "',";
            }

            // Drops the trailing comma left by the loop.
            if (tempNo.Length > 0)
                tempNo = tempNo.Remove(tempNo.Length - 1);

            // Expense rows are limited to the login company and the documents being printed.
            string query = @"SELECT * FROM FI_Z_MELVITIA_DOCU_EXPENSE WHERE " +
                                    " CD_COMPANY = '" + D.GetString(Duzon.ERPU.MA.Login.회사코드).Replace("'", "''") +
                                    "' AND NO_DOCU IN (" + tempNo + ")";

            DataTable dtExpense = DBHelper.GetDataTable(query); //지출결의금액관련 디비값 가져오기

            DataView dv2 = dt.DefaultView;
            DataTable dtN = dv2.ToTable(true, "NO_DOCU");

            // Each document produces its own set of page rows.
            foreach (DataRow rr in dtN.Rows)
            {
                string query2 = "NO_DOCU = '" + D.GetString(rr["NO_DOCU"]) + "'";
                DataTable dtTemp = new DataView(dtSourceDocu, query2, "", DataViewRowState.CurrentRows).ToTable();
                int dtRowCount = dtTemp.Rows.Count;
                // 출력될 행의 개수
                int 한행개수 = 7;

                // pageCount is the ceiling of the line count divided by 7, with a minimum of 1.
                // For example, 14 lines give 2 pages, 15 lines give 3, and 0 lines give one page
                // with empty slots.
                int pageCount = 0;
                if (dtRowCount < 한행개수)
                    pageCount = 1;
                else if (dtRowCount % 한행개수 == 0)
                    pageCount = dtRowCount / 한행개수;
                else
                    pageCount = (dtRowCount / 한행개수) + 1;

                // t is a cursor over the document's lines and carries across pages. Page i starts
                // at line i*7.
                int t = 0;
                for (int i = 0; i < pageCount; i++)
                {
                    // Header columns of a page are copied from the first line that lands on it.
                    DataRow row = temp.NewRow();
                    // 첫페이지 출력전까지는 기본 컬럼에 데이터 추가(NM_LOGOPATH, TITLE, NO_DOCU, NM_DEPT, NM_WRITE, DT_WRITE, NM_SUPPLY, BIZ_AREA, DT_ACCT, NO_ACCT, NM_PC, DT_PRINTED, NM_USER)
                    if (t < dtTemp.Rows.Count)
                    {
                        foreach (DataColumn dc in temp.Columns)
                        {
                            if (dtTemp.Columns.Contains(dc.ColumnName))
                                row[dc.ColumnName] = dtTemp.Rows[t][dc.ColumnName];
                        }
                    }

                    // Slots 1 to 7 take consecutive lines. Slots past the last line stay empty,
                    // but t still advances.
                    for (int j = 1; j <= 한행개수; j++)
                    {
                        string num = j.ToString();
                        if (t < dtTemp.Rows.Count)
                        {
                            row["CD_ACCT_" + num] = dtTemp.Rows[t]["CD_ACCT"];
                            row["NM_ACCT_" + num] = dtTemp.Rows[t]["NM_ACCT"];

                            // When NM_PARTNER is empty, the partner slot takes _M.GetIsMNG with
                            // code "D99" if the flag is "KA", otherwise with "D58".
                            if (D.GetString(dtTemp.Rows[t]["NM_PARTNER"]) != string.Empty)
                                row["NM_PARTNER_" + num] = dtTemp.Rows[t]["NM_PARTNER"];
                            else
                            {
                                if (관리항목구분자 == "KA")//제품안전 거래처
                                    row["NM_PARTNER_" + num] = _M.GetIsMNG(dtTemp.Rows[t], "D99");
                                else//거래처
                                    row["NM_PARTNER_" + num] = _M.GetIsMNG(dtTemp.Rows[t], "D58");
                            }
                            row["NM_NOTE_" + num] = dtTemp.Rows[t]["NM_NOTE"];
                            row["AM_DR_" + num] = dtTemp.Rows[t]["AM_DR"];
                            row["AM_CR_" + num] = dtTemp.Rows[t]["AM_CR"];
                        }

                        // Expense values for the document are written to every page row. They are
                        // the same for each slot, so repeated writes change nothing.
                        if (dtExpense.Rows.Count > 0)
                        {
                            DataRow[] rows3 = dtExpense.Select(query2);
                            if (rows3.Length > 0)
                            {
                                row["AM_CASH"] = rows3[0]["AM_CASH"];
                                row["AM_BILL"] = rows3[0]["AM_BILL"];
                                // NO_DAY is wrapped as "(N일)" for printing.
                                row["NO_DAY"] = "(" + D.GetString(rows3[0]["NO_DAY"]) + "일)";
                                row["AM_EX"] = rows3[0]["AM_EX"];
                                row["DT_EXPENSE"] = rows3[0]["DT_EXPENSE"];
                            }
                        }

                        t++;
                    }
                    temp.Rows.Add(row);
                }
            }
            // The page rows are returned sorted by DT_ACCT, NO_ACCT and NO_DOCU.
            return new DataView(temp, string.Empty, "DT_ACCT, NO_ACCT, NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();
        }

        internal DataTable 대주중공업2()
        {
            // Adds three columns directly to dtSourceDocu, so they remain for later calls on this
            // instance.
            if (!dtSourceDocu.Columns.Contains("D58"))
                dtSourceDocu.Columns.Add("D58", typeof(string));
            if (!dtSourceDocu.Columns.Contains("C02"))
                dtSourceDocu.Columns.Add("C02", typeof(string));
            if (!dtSourceDocu.Columns.Contains("D99"))
                dtSourceDocu.Columns.Add("D99", typeof(string));

            foreach (DataRow row in dtSourceDocu.Rows)
            {
                row["D58"] = _M.GetIsMNG(row, "D58");
                row["D99"] = _M.GetIsMNG(row, "D99");
                // A 16-character C02 value is read as two 8-character yyyyMMdd parts and shown as
                // yyyy/MM/dd~yyyy/MM/dd. Any other length is stored unchanged.
                string str = _M.GetIsMNG(row, "C02");
                if (str.Length == 16)
                {
                    string year1 = str.Substring(0, 4);
                    string month1 = str.Substring(4, 2);
                    string day1 = str.Substring(6, 2);
                    string year2 = str.Substring(8, 4);
                    string month2 = str.Substring(12, 2);
                    string day2 = str.Substring(14, 2);
                    // The arguments are strings, so the numeric format patterns leave the
                    // substrings as they are. Only the slashes and tilde are added.
                    row["C02"] = String.Format("{0:000#}/{1:0#}/{2:0#}~{3:000#}/{4:0#}/{5:0#}", year1, month1, day1, year2, month2, day2);
                }
                else
                    row["C02"] = str;
            }
            // Returns a sorted copy, but dtSourceDocu itself has already been changed.
            return new DataView(dtSourceDocu, string.Empty, "DT_ACCT, NO_ACCT, NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();
        }

        /// <summary>
        /// dorlevik 전용
        /// </summary>
        /// <returns></returns>
        internal DataTable 포스코()
        {
            // Without _dtGw, the source is returned untouched and no approval columns are added.
            if (_dtGw == null)
                return dtSourceDocu;

            // Creates approval slots 0 to 6 (seven in all), each with duty, employee, department
            // and date.
            for (int i = 0; i <= 6; i++)
            {
                if (!dtSourceDocu.Columns.Contains("GW_NM_DUTY_RESP" + i))
                    dtSourceDocu.Columns.Add("GW_NM_DUTY_RESP" + i, typeof(string));

                if (!dtSourceDocu.Columns.Contains("GW_NM_EMP" + i))
                    dtSourceDocu.Columns.Add("GW_NM_EMP" + i, typeof(string));

                if (!dtSourceDocu.Columns.Contains("GW_NM_DEPT" + i))
                    dtSourceDocu.Columns.Add("GW_NM_DEPT" + i, typeof(string));

                if (!dtSourceDocu.Columns.Contains("GW_DT_APP" + i))
                    dtSourceDocu.Columns.Add("GW_DT_APP" + i, typeof(string));
            }

            foreach (DataRow row in dtSourceDocu.Rows)
            {
                // Gathers the approval rows that belong to this voucher line's document.
                DataRow[] rows = _dtGw.Select("NO_DOCU = '" + row["NO_DOCU"] + "'");
                if (rows.Length == 0)
                    continue;

                foreach (DataRow gwrow in rows)
                {
                    // GW_NO_GWSEQ selects the slot. Sequences above 6 are dropped, and duplicates
                    // let the later row overwrite.
                    int i = D.GetInt(gwrow["GW_NO_GWSEQ"]);
                    if (i > 6) continue;

                    // The duty label is always filled. Name, department and date are filled only
                    // when GW_ST_APP is "Y".
                    row["GW_NM_DUTY_RESP" + i] = gwrow["GW_NM_DUTY_RESP"];

                    if (D.GetString(gwrow["GW_ST_APP"]) == "Y")
                    {
                        row["GW_NM_EMP" + i] = gwrow["GW_NM_EMP"];
                        row["GW_NM_DEPT" + i] = gwrow["GW_NM_DEPT"];
                        row["GW_DT_APP" + i] = gwrow["GW_DT_APP"];
                    }

                }

            }
            return dtSourceDocu; 
        }

        /// <summary>
        /// alvetix 전용
        /// </summary>
        /// <returns></returns>
        internal DataTable 시몬스전용()
        {
            
            // Keeps only rows whose AM_AMT is not zero, as a new table. dtSourceDocu is not
            // changed.
            DataTable temp = new DataView(dtSourceDocu, "AM_AMT <> 0", string.Empty, DataViewRowState.CurrentRows).ToTable();

            return temp;
        }

        /// <summary>
        /// elnevik
        /// </summary>
        /// <returns></returns>
        internal DataTable 이지바이오전용1()
        {
            // Drops CD_ACTYPE '75' lines, keeping lines where it is null because of ISNULL, and
            // orders by document and line.
            DataTable dt = new DataView(dtSourceDocu, "ISNULL(CD_ACTYPE,'') <> '75'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            if (!dt.Columns.Contains("AM_DRCR_SUM"))
                dt.Columns.Add("AM_DRCR_SUM", typeof(decimal));

            // Caches each document's total, so Compute and Select run once per document and not
            // once per line.
            Dictionary<string, decimal> dic = new Dictionary<string, decimal>();

            // These holders carry values from the document's first '75' line to the line being
            // written.
            object ln_price3 = null, dt_end = null, no_deposit = null;
            foreach (DataRow row in dt.Rows)
            {
                string noDocu = D.GetString(row["NO_DOCU"]);
                if (!dic.ContainsKey(noDocu))
                {
                    // The sum is taken from the unfiltered source, over the '75' lines that were
                    // removed from dt. Example: a document with a '75' line of 500 gives 500 on
                    // each of its kept lines.
                    decimal sumSet = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_AMT)", "NO_DOCU = '" + noDocu + "' AND CD_ACTYPE = '75'"));
                    DataRow[] row1 = dtSourceDocu.Select("NO_DOCU = '" + noDocu + "' AND CD_ACTYPE = '75'");
                    if (row1.Length > 0)
                    {
                        // Only the first matching '75' line supplies DT_END, LN_PARTNER and the
                        // C15 value.
                        dt_end = row1[0]["DT_END"];

                        ln_price3 = row1[0]["LN_PARTNER"];
                        no_deposit = row1[0]["C15"];
                    }

                    dic.Add(noDocu, sumSet);
                }
                // dt must already have DT_END, LN_PARTNER and NO_DEPOSIT columns, since they are
                // assigned without being added.
                row["AM_DRCR_SUM"] = dic[noDocu];
                row["DT_END"] = dt_end;
                row["LN_PARTNER"] = ln_price3;
                row["NO_DEPOSIT"] = no_deposit;

                // The holders are cleared after every row. Only the first kept line of a document,
                // the one that ran the lookup, gets those three values; later lines of the same
                // document receive null.
                no_deposit = null;
                ln_price3 = null;
                dt_end = null;
            }

            return dt;
        }

        /// <summary>
        /// drarivo 전용 : 기본, 차변, 대변 컬럼으로 나누어 출력용 테이블을 만든다.
        /// </summary>
        /// <returns></returns>
        internal DataTable 패키지06()
        {
            // 보고서의 기본 컬럼
            List<string> 기본 = new List<string>();
            // Header columns shared by both sides of the report.
            기본.Add("NM_PC");
            기본.Add("NM_WRITE");
            기본.Add("NM_DEPT");
            기본.Add("DT_ACCT");
            기본.Add("DT_WRITE");
            기본.Add("NO_DOCU");
            기본.Add("NO_ACCT");
            기본.Add("TP_DRCR");
            기본.Add("TITLE");

            // 차변 컬럼, 계정과목을 포함하여 ~NM_MNGD8까지 가지고 있다
            List<string> DR = new List<string>();
            // Debit-side columns, each a source column name with a "DR_" prefix.
            DR.Add("DR_CD_ACCT");
            DR.Add("DR_NM_ACCT");
            DR.Add("DR_NM_NOTE");
            DR.Add("DR_AM_DR");
            DR.Add("DR_NM_MNG1");
            DR.Add("DR_NM_MNG2");
            DR.Add("DR_NM_MNG3");
            DR.Add("DR_NM_MNG4");
            DR.Add("DR_NM_MNG5");
            DR.Add("DR_NM_MNG6");
            DR.Add("DR_NM_MNG7");
            DR.Add("DR_NM_MNG8");
            DR.Add("DR_NM_MNGD1");
            DR.Add("DR_NM_MNGD2");
            DR.Add("DR_NM_MNGD3");
            DR.Add("DR_NM_MNGD4");
            DR.Add("DR_NM_MNGD5");
            DR.Add("DR_NM_MNGD6");
            DR.Add("DR_NM_MNGD7");
            DR.Add("DR_NM_MNGD8");

            // 대변 컬럼, 계정과목을 포함하여 ~NM_MNGD8까지 가지고 있다
            List<string> CR = new List<string>();
            // Credit-side columns, each a source column name with a "CR_" prefix.
            CR.Add("CR_CD_ACCT");
            CR.Add("CR_NM_ACCT");
            CR.Add("CR_NM_NOTE");
            CR.Add("CR_AM_CR");
            CR.Add("CR_NM_MNG1");
            CR.Add("CR_NM_MNG2");
            CR.Add("CR_NM_MNG3");
            CR.Add("CR_NM_MNG4");
            CR.Add("CR_NM_MNG5");
            CR.Add("CR_NM_MNG6");
            CR.Add("CR_NM_MNG7");
            CR.Add("CR_NM_MNG8");
            CR.Add("CR_NM_MNGD1");
            CR.Add("CR_NM_MNGD2");
            CR.Add("CR_NM_MNGD3");
            CR.Add("CR_NM_MNGD4");
            CR.Add("CR_NM_MNGD5");
            CR.Add("CR_NM_MNGD6");
            CR.Add("CR_NM_MNGD7");
            CR.Add("CR_NM_MNGD8");

            // 기본, DR, CR 모든 컬럼 합치기
            List<string> flist = new List<string>();
            // The concatenation order (header, debit, credit) sets the column order of tempTable.
            flist.AddRange(기본.ToArray());
            flist.AddRange(DR.ToArray());
            flist.AddRange(CR.ToArray());

            // 임시 테이블
            DataTable tempTable = new DataTable();
            // 기본, DR, CR의 EACH 타입을 지정하여 테이블에 COLUMN을 만든다
            foreach (string s in flist.ToArray())
            {
                // Only the two amount columns are decimal. Every other column is a string.
                if (s == "DR_AM_DR" || s == "CR_AM_CR")
                    tempTable.Columns.Add(s, typeof(decimal));
                else
                    tempTable.Columns.Add(s, typeof(string));
            }

            // dtSourceDocu의 한 행에 기본과 각DR, 각CR의 하나씩을 포함 시키면서 테이블 행만큼 반복
            foreach (DataRow row in DtSourceDocu.Rows)
            {
                // Each source row fills both the debit and the credit columns with the same
                // unprefixed values.
                DataRow tempRow = tempTable.NewRow();

                //tempTable의 컬럼을 비교 돌리면서 기본, 각DR, 각CR의 DR_은 빼고 mapping시킨다.
                foreach (DataColumn column in tempTable.Columns)
                {
                    // 같은 이름의 컬럼이 있으면 그대로 가져온다
                    if (DtSourceDocu.Columns.Contains(column.ColumnName))
                        tempRow[column.ColumnName] = row[column.ColumnName];
                    // DR_ 또는 CR_을 뺀 이름의 컬럼에서 가져온다
                    else if (dtSourceDocu.Columns.Contains(column.ColumnName.Replace("DR_", string.Empty)))
                        tempRow[column.ColumnName] = row[column.ColumnName.Replace("DR_", string.Empty)];
                    else if (dtSourceDocu.Columns.Contains(column.ColumnName.Replace("CR_", string.Empty)))
                        tempRow[column.ColumnName] = row[column.ColumnName.Replace("CR_", string.Empty)];
                }
                // 행추가 후 테이블에 포함
                tempTable.Rows.Add(tempRow);
            }
            // Marks all rows unchanged before the table is passed to _M.GetDrCrTable3 with the
            // three column lists.
            tempTable.AcceptChanges();

            // 기본, DR, CR 을 명확하게 나누어서 컬럼을 다시 출력하고자 할 때 사용
            DataTable changedDocu = _M.GetDrCrTable3(tempTable, 기본, DR, CR);

            return changedDocu;
        }

        /// <summary>
        /// dranotra 전용
        /// </summary>
        /// <returns></returns>
        internal DataTable 삼성카드전용()
        {
            // Fixed output schema. Its column order matters, because BUDGET and BUDGET_USE must be
            // filled before BUDGET_JAN reads them.
            DataTable temp = new DataTable();
                temp.Columns.Add("NO_DOCU", typeof(string));
                temp.Columns.Add("NO_ACCT", typeof(string));
                temp.Columns.Add("TRADE_DATE", typeof(string));
                temp.Columns.Add("TRADE_PLACE", typeof(string));
                temp.Columns.Add("MCC_CODE_NAME", typeof(string));
                temp.Columns.Add("NM_EMP", typeof(string));
                temp.Columns.Add("NM_ACCT", typeof(string));
                temp.Columns.Add("SUPPLY_AMT", typeof(decimal));
                temp.Columns.Add("ADMIN_AMT", typeof(decimal));
                temp.Columns.Add("NM_ST_CARD", typeof(string));
                temp.Columns.Add("ACCT_NO", typeof(string));
                temp.Columns.Add("NM_BUDGET", typeof(string));
                temp.Columns.Add("ADMIN_NO", typeof(string));
                temp.Columns.Add("TRADE_TIME", typeof(string));
                temp.Columns.Add("S_IDNO", typeof(string));
                temp.Columns.Add("NM_NOTE", typeof(string));
                temp.Columns.Add("MERC_ADDR", typeof(string));
                temp.Columns.Add("VAT_AMT", typeof(decimal));
                temp.Columns.Add("SERVICE_CHARGE", typeof(decimal));
                temp.Columns.Add("DT_ACCT", typeof(string));
                temp.Columns.Add("NM_BGACCT", typeof(string));
                temp.Columns.Add("BUDGET", typeof(string));
                temp.Columns.Add("BUDGET_USE", typeof(string));
                temp.Columns.Add("BUDGET_JAN", typeof(string));


            // Distinct projection of the columns needed below, read through the source's
            // DefaultView.
            DataTable dt = dtSourceDocu.DefaultView.ToTable(true, new string[] { "CD_PC", "NO_DOCU", "NO_DOLINE", "NO_ACCT" , "NM_ACCT", "CD_BUDGET", "NM_BUDGET", "NM_NOTE", "DT_ACCT", "CD_BGACCT" ,"NM_BGACCT" ,"AM_DR",
            "CD_RELATION", "AM_ACTSUM", "AM_JSUM","TP_DRCR", "AM_TAXSTD"});
            // Produces one output row per record in _dtCardTemp, matched to voucher lines through
            // NODE_CODE and NO_DOCU.
            foreach (DataRow row in _dtCardTemp.Rows)
            {
                DataRow tempRow = temp.NewRow();

                // Debit lines (TP_DRCR '1') of the card's unit and document. Rows1[0] supplies
                // DT_ACCT and the default columns.
                string tempStr1 = "CD_PC = '" + row["NODE_CODE"] + "' AND NO_DOCU = '" + row["NO_DOCU"] + "' AND TP_DRCR = '1'";
                DataRow[] rows1 = dt.Select(tempStr1, "", DataViewRowState.CurrentRows);

                // The same debit lines, further limited to those whose budget code and budget
                // account are not a single space.
                string tempStr2 = "CD_PC = '" + row["NODE_CODE"] + "' AND NO_DOCU = '" + row["NO_DOCU"] + "' AND CD_BUDGET <> ' ' AND CD_BGACCT<>' ' AND TP_DRCR = '1'";
                DataRow[] rows2 = dt.Select(tempStr2, "", DataViewRowState.CurrentRows);

                DataTable dt2 = null;
                // Budget figures are fetched only when budget lines exist. The call uses the first
                // budget line's codes, the first debit line's DT_ACCT, and the fixed arguments
                // "***" and "1".
                if (rows2.Length != 0)
                {
                    dt2 = DBHelper.GetDataTable(
                     "UP_FI_Z_DRAVOZA_PRINT_NEW2",
                     Duzon.ERPU.MA.Login.회사코드
                     , rows2[0]["CD_BUDGET"]
                     , "***"
                     , rows2[0]["CD_BGACCT"]
                     , "1"
                     , rows1[0]["DT_ACCT"]);
                }

                // The two branches differ only in how DT_ACCT is shown and in VAT_AMT and
                // SUPPLY_AMT. In the else branch, those two amount columns go through the default
                // mapping.
                if (D.GetString(row["YN_VAT"]) == "Y")
                {
                    foreach (DataColumn c in temp.Columns)
                    {
                        string columnName = c.ColumnName;
                        switch (columnName)
                        {
                            // BUDGET is AM_ACTSUM minus AM_JSUM from the first returned row. For
                            // example, 1,000,000 - 300,000 = 700,000, formatted through _M.
                            case "BUDGET":
                                if (rows2.Length != 0)
                                {
                                    tempRow["BUDGET"] = _M.GetFromated금액(D.GetDecimal(dt2.Rows[0]["AM_ACTSUM"]) - D.GetDecimal(dt2.Rows[0]["AM_JSUM"]));
                                }
                                else
                                    tempRow["BUDGET"] = "";
                                break;
                            // BUDGET_USE adds up AM_DR over every budget line, reading back the
                            // value formatted on the previous step. For example, 30,000 + 20,000 =
                            // 50,000.
                            case "BUDGET_USE":
                                if (rows2.Length != 0)
                                {
                                    foreach (DataRow r in rows2)
                                    {
                                        tempRow["BUDGET_USE"] = _M.GetFromated금액(D.GetDecimal(tempRow["BUDGET_USE"]) + D.GetDecimal(r["AM_DR"]));
                                    }
                                }
                                else
                                    tempRow["BUDGET_USE"] = "";
                                break;
                            // BUDGET_JAN is BUDGET minus BUDGET_USE, both already set because they
                            // come earlier in column order. Example: 700,000 - 50,000 = 650,000.
                            case "BUDGET_JAN":
                                if (rows2.Length != 0)
                                {
                                    if (tempRow["BUDGET"] != null || tempRow["BUDGET_USE"] != null)
                                    {
                                        tempRow["BUDGET_JAN"] = _M.GetFromated금액(D.GetDecimal(tempRow["BUDGET"]) - D.GetDecimal(tempRow["BUDGET_USE"]));
                                    }
                                    else
                                        tempRow["BUDGET_JAN"] = "0";
                                }
                                else
                                    tempRow["BUDGET_JAN"] = "";
                                break;
                            case "DT_ACCT":
                                // Shows the first six characters of DT_ACCT as year then month,
                                // with 년 and 월 suffixes. At least six characters are required.
                                tempRow["DT_ACCT"] = rows1[0]["DT_ACCT"].ToString().Substring(0, 4) + "년" + rows1[0]["DT_ACCT"].ToString().Substring(4, 2) + "월";
                                break;
                            case "VAT_AMT":
                                // Reads the second debit line, so at least two debit lines are
                                // needed. The amount is used only when that line's CD_RELATION is
                                // "30"; otherwise it is 0.
                                tempRow["VAT_AMT"] = _M.GetFromated금액(D.GetString(rows1[1]["CD_RELATION"]) == "30" ? D.GetDecimal(rows1[1]["AM_DR"]) : 0);
                                break;
                            case "SUPPLY_AMT":
                                // Same rule as VAT_AMT, but uses AM_TAXSTD from the second debit
                                // line.
                                tempRow["SUPPLY_AMT"] = _M.GetFromated금액(D.GetString(rows1[1]["CD_RELATION"]) == "30" ? D.GetDecimal(rows1[1]["AM_TAXSTD"]) : 0);
                                break;
                            default:
                                {
                                    // _dtCardTemp > tempRow에 컬럼이 포함되는지 확인
                                    if (_dtCardTemp.Columns.Contains(c.ColumnName))
                                        tempRow[c.ColumnName] = row[c.ColumnName];
                                    // dt > tempRow에 컬럼이 포함되는지 확인
                                    else if (dt.Columns.Contains(c.ColumnName))
                                        tempRow[c.ColumnName] = rows1[0][c.ColumnName];
                                    // For other columns, a value from the card record takes
                                    // priority over the first matching voucher line. Columns found
                                    // in neither stay empty.
                                    break;
                                }

                        }
                    }
                }
                else
                {
                    // Non-VAT path: same budget logic, with VAT_AMT and SUPPLY_AMT left to the
                    // default mapping.
                    foreach (DataColumn c in temp.Columns)
                    {
                        string columnName = c.ColumnName;
                        switch (columnName)
                        {
                            case "BUDGET":
                                if (rows2.Length != 0)
                                {
                                    tempRow["BUDGET"] = _M.GetFromated금액(D.GetDecimal(dt2.Rows[0]["AM_ACTSUM"]) - D.GetDecimal(dt2.Rows[0]["AM_JSUM"]));
                                }
                                else
                                    tempRow["BUDGET"] = "";
                                break;
                            case "BUDGET_USE":
                                if (rows2.Length != 0)
                                {
                                    foreach (DataRow r in rows2)
                                    {
                                        tempRow["BUDGET_USE"] = _M.GetFromated금액(D.GetDecimal(tempRow["BUDGET_USE"]) + D.GetDecimal(r["AM_DR"]));
                                    }
                                }
                                else
                                    tempRow["BUDGET_USE"] = "";
                                break;
                            case "BUDGET_JAN":
                                if (rows2.Length != 0)
                                {
                                    if (tempRow["BUDGET"] != null || tempRow["BUDGET_USE"] != null)
                                    {
                                        tempRow["BUDGET_JAN"] = _M.GetFromated금액(D.GetDecimal(tempRow["BUDGET"]) - D.GetDecimal(tempRow["BUDGET_USE"]));
                                    }
                                    else
                                        tempRow["BUDGET_JAN"] = "0";
                                }
                                else
                                    tempRow["BUDGET_JAN"] = "";
                                break;
                            case "DT_ACCT":
                                // DT_ACCT keeps only its first six characters, the yyyyMM part,
                                // without suffixes.
                                tempRow["DT_ACCT"] = rows1[0]["DT_ACCT"].ToString().Substring(0, 6);
                                break;
                            default:
                                {
                                    // _dtCardTemp > tempRow에 컬럼이 포함되는지 확인
                                    if (_dtCardTemp.Columns.Contains(c.ColumnName))
                                        tempRow[c.ColumnName] = row[c.ColumnName];
                                    // dt > tempRow에 컬럼이 포함되는지 확인
                                    else if (dt.Columns.Contains(c.ColumnName))
                                        tempRow[c.ColumnName] = rows1[0][c.ColumnName];
                                    break;
                                }

                        }       
                    }
                }
                temp.Rows.Add(tempRow);
            }
            // All built rows are marked unchanged before the table is returned.
            temp.AcceptChanges();
            return temp;
        }
    }
    #endregion # 페이지 함수
}
