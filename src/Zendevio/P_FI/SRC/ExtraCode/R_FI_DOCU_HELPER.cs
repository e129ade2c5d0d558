/*
 * Reshapes the class's accounting-document table into forms a printed report can bind. sytavio
 * widens DtSourceDocu in place with approver name, duty and day columns copied from dtGWLINE.
 * zallatro returns a copy of dtSourceDocu with four CASE columns whose sources depend on the
 * account code, and it queries FI_TAX for one code. 푸르온 pairs each document's debit and credit
 * lines into side-by-side rows. 비씨월드 lists the distinct document numbers as one comma-separated
 * string. The methods share only the table members they read, and none of them calls another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Duzon.Common.Forms;
using Duzon.ERPU;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// Adds approver columns for slots 1 to 6 and 21 to 26 (name, duty, day) and fills them
        /// from the first dtGWLINE row whose NO_DOCU matches. It returns the same table instance,
        /// not a copy.
        /// </summary>
        public DataTable sytavio()
        {
            // The presence of APP_NM_EMP_1 is the only guard. Once the columns exist, later calls
            // skip both the column creation and the fill and just return the table, so later
            // changes in dtGWLINE are not picked up. Adding the columns again without this check
            // would throw a duplicate-name error.
            if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_1"))
            {
                //결재선
                DtSourceDocu.Columns.Add("APP_NM_EMP_1", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_2", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_3", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_4", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_5", typeof(string));
                //보조결재선
                DtSourceDocu.Columns.Add("APP_NM_EMP_6", typeof(string));
                //참조
                DtSourceDocu.Columns.Add("APP_NM_EMP_21", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_22", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_23", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_24", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_25", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_26", typeof(string));

                //직위
                //결재선
                DtSourceDocu.Columns.Add("APP_DUTY_1", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_2", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_3", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_4", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_5", typeof(string));
                //보조결재선
                DtSourceDocu.Columns.Add("APP_DUTY_6", typeof(string));
                //참조
                DtSourceDocu.Columns.Add("APP_DUTY_21", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_22", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_23", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_24", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_25", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_26", typeof(string));

                //결재일
                //결재선
                DtSourceDocu.Columns.Add("APP_DTACCT_1", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_2", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_3", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_4", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_5", typeof(string));
                //보조결재선
                DtSourceDocu.Columns.Add("APP_DTACCT_6", typeof(string));
                //참조
                DtSourceDocu.Columns.Add("APP_DTACCT_21", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_22", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_23", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_24", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_25", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_26", typeof(string));

                DataRow[] _rows = null;

                // Rows with no match in dtGWLINE keep DBNull in all the new columns. When dtGWLINE
                // is null, every row keeps DBNull.
                foreach (DataRow row in DtSourceDocu.Rows)
                {
                    if (dtGWLINE != null)
                    {
                        // This is an exact-match lookup on NO_DOCU through a filter expression.
                        // When several rows share the number, only the first one returned is used.
                        _rows = dtGWLINE.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'");

                        if (_rows != null && _rows.Length != 0)
                        {
                            // Names and duties are copied as they are, including DBNull, with no
                            // check of length or format.
                            row["APP_NM_EMP_1"] = _rows[0]["APP_NM_EMP1"];
                            row["APP_NM_EMP_2"] = _rows[0]["APP_NM_EMP2"];
                            row["APP_NM_EMP_3"] = _rows[0]["APP_NM_EMP3"];
                            row["APP_NM_EMP_4"] = _rows[0]["APP_NM_EMP4"];
                            row["APP_NM_EMP_5"] = _rows[0]["APP_NM_EMP5"];
                            row["APP_NM_EMP_6"] = _rows[0]["APP_NM_EMP6"];

                            row["APP_DUTY_1"] = _rows[0]["APP_DUTY1"];
                            row["APP_DUTY_2"] = _rows[0]["APP_DUTY2"];
                            row["APP_DUTY_3"] = _rows[0]["APP_DUTY3"];
                            row["APP_DUTY_4"] = _rows[0]["APP_DUTY4"];
                            row["APP_DUTY_5"] = _rows[0]["APP_DUTY5"];
                            row["APP_DUTY_6"] = _rows[0]["APP_DUTY6"];

                            // A day column is filled only when the source value reads as exactly
                            // eight characters, and it then keeps characters 5 to 8: a source of
                            // 12345678 gives 5678. Any other length leaves the target DBNull, so a
                            // short or empty value never reaches Substring, which would throw.
                            if (D.GetString(_rows[0]["APP_DTACCT1"]).Length == 8) row["APP_DTACCT_1"] = D.GetString(_rows[0]["APP_DTACCT1"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT2"]).Length == 8) row["APP_DTACCT_2"] = D.GetString(_rows[0]["APP_DTACCT2"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT3"]).Length == 8) row["APP_DTACCT_3"] = D.GetString(_rows[0]["APP_DTACCT3"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT4"]).Length == 8) row["APP_DTACCT_4"] = D.GetString(_rows[0]["APP_DTACCT4"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT5"]).Length == 8) row["APP_DTACCT_5"] = D.GetString(_rows[0]["APP_DTACCT5"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT6"]).Length == 8) row["APP_DTACCT_6"] = D.GetString(_rows[0]["APP_DTACCT6"]).Substring(4, 4);

                            // Slots 21 to 26 repeat the same copy, mapping APP_NM_EMPnn to
                            // APP_NM_EMP_nn and APP_DUTYnn to APP_DUTY_nn.
                            row["APP_NM_EMP_21"] = _rows[0]["APP_NM_EMP21"];
                            row["APP_NM_EMP_22"] = _rows[0]["APP_NM_EMP22"];
                            row["APP_NM_EMP_23"] = _rows[0]["APP_NM_EMP23"];
                            row["APP_NM_EMP_24"] = _rows[0]["APP_NM_EMP24"];
                            row["APP_NM_EMP_25"] = _rows[0]["APP_NM_EMP25"];
                            row["APP_NM_EMP_26"] = _rows[0]["APP_NM_EMP26"];

                            row["APP_DUTY_21"] = _rows[0]["APP_DUTY21"];
                            row["APP_DUTY_22"] = _rows[0]["APP_DUTY22"];
                            row["APP_DUTY_23"] = _rows[0]["APP_DUTY23"];
                            row["APP_DUTY_24"] = _rows[0]["APP_DUTY24"];
                            row["APP_DUTY_25"] = _rows[0]["APP_DUTY25"];
                            row["APP_DUTY_26"] = _rows[0]["APP_DUTY26"];

                            // The same eight-character rule as slots 1 to 6 applies here.
                            if (D.GetString(_rows[0]["APP_DTACCT21"]).Length == 8) row["APP_DTACCT_21"] = D.GetString(_rows[0]["APP_DTACCT21"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT22"]).Length == 8) row["APP_DTACCT_22"] = D.GetString(_rows[0]["APP_DTACCT22"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT23"]).Length == 8) row["APP_DTACCT_23"] = D.GetString(_rows[0]["APP_DTACCT23"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT24"]).Length == 8) row["APP_DTACCT_24"] = D.GetString(_rows[0]["APP_DTACCT24"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT25"]).Length == 8) row["APP_DTACCT_25"] = D.GetString(_rows[0]["APP_DTACCT25"]).Substring(4, 4);
                            if (D.GetString(_rows[0]["APP_DTACCT26"]).Length == 8) row["APP_DTACCT_26"] = D.GetString(_rows[0]["APP_DTACCT26"]).Substring(4, 4);
                        }
                    }
                }

                // Commits the filled values so the rows end in the Unchanged state. Without this,
                // every row would report as Modified to later change tracking such as GetChanges.
                DtSourceDocu.AcceptChanges();
            }



            return DtSourceDocu;
        }

        /// <summary>
        /// Returns a copy of dtSourceDocu with CASE1 to CASE4 filled per row according to CD_ACCT.
        /// </summary>
        internal DataTable zallatro()
        {
            // Copy takes both schema and rows, so the CASE columns and the values set below never
            // reach dtSourceDocu.
            DataTable dtm = dtSourceDocu.Copy();

            //case 1~4 컬룸 추가
            if (!dtm.Columns.Contains("CASE1")) dtm.Columns.Add("CASE1", typeof(string));
            // Each CASE column is added only if missing. A source that already carries one keeps
            // its type, and it keeps its existing values for rows that fall to the default branch.
            if (!dtm.Columns.Contains("CASE2")) dtm.Columns.Add("CASE2", typeof(string));
            if (!dtm.Columns.Contains("CASE3")) dtm.Columns.Add("CASE3", typeof(string));
            if (!dtm.Columns.Contains("CASE4")) dtm.Columns.Add("CASE4", typeof(string));

            foreach (DataRow row in dtm.Rows)
            {
                // Codes not listed fall to default and leave CASE1 to CASE4 as they were, which is
                // DBNull for freshly added columns. Several branches set a column to an empty
                // string instead, and a report sees that differently from DBNull.
                switch (D.GetString(row["CD_ACCT"]))
                {
                    case "25200":	//받을(지급)어음
                    case "11000":	//외상매출금
                        row["CASE1"] = row["A09"]; // CASE1 = 어음번호
                        row["CASE2"] = row["B50"]; // CASE2 = 만기일
                        row["CASE3"] = row["B23"]; // CASE3 = 승인번호
                        row["CASE4"] = row["B51"]; // CASE4 = 수취일
                        break;
                    case "13500":	//입금보류금
                        row["CASE1"] = row["A01"];
                        // CASE2 is set only when CD_C14 is "24". Otherwise it keeps its prior
                        // value, which is DBNull when the column was just added.
                        if (D.GetString(row["CD_C14"]) == "24") row["CASE2"] = row["A08"]; // CASE2 = 계약번호 OR 발생근거
                        row["CASE3"] = "";
                        row["CASE4"] = row["C14"];	// CASE4 = 계좌번호
                        break;
                    case "25500":	//미지급금
                        // Builds and runs one aggregate query per matching row, so a table with
                        // many 25500 lines issues as many database calls. Single quotes inside
                        // NO_DOCU are doubled before the value goes inside the SQL literal.
                        String sqlQ1 = "SELECT MAX(NM_DOCUM) NM_DOCUM, MAX(NO_TO) NO_TO " +
                                    "FROM FI_TAX " +
                                    "WHERE CD_COMPANY = '" + Global.MainFrame.LoginInfo.CompanyCode + "'" +
                                    " AND NO_DOCU = '" + D.GetString(row["NO_DOCU"]).Replace("'", "''") + "'";
                        DataTable dt1 = DBHelper.GetDataTable(sqlQ1);
                        row["CASE1"] = row["A01"];

                        // With MAX and no GROUP BY, the query yields one row even when nothing in
                        // FI_TAX matches, and its columns are then NULL. So CASE2 can receive
                        // DBNull here.
                        if (dt1.Rows.Count > 0)
                        {
                            if (D.GetString(row["CD_C14"]) == "14" ||
                                D.GetString(row["CD_C14"]) == "15")
                            {
                                row["CASE2"] = dt1.Rows[0]["NO_TO"]; // CASE2 = 승인번호 OR 계약일
                            }
                        }
                        row["CASE3"] = "";
                        row["CASE4"] = row["C14"]; // CASE4 = 은행
                        break;
                    case "13300":	//선급비용
                        row["CASE1"] = "";
                        row["CASE2"] = row["CD_C03"]; // CASE2 = 계약일
                        row["CASE3"] = row["B23"]; // CASE3 = 승인번호
                        row["CASE4"] = "";
                        break;
                    // Fills the same four columns from the same fields as the 25200 and 11000
                    // branch.
                    case "25201":	//지급어음
                        row["CASE1"] = row["A09"]; // CASE1 = 어음번호
                        row["CASE2"] = row["B50"]; // CASE2 = 만기일
                        row["CASE3"] = row["B23"]; // CASE3 = 승인번호
                        row["CASE4"] = row["B51"]; // CASE4 = 수취일
                        break;
                    case "52800":	//사무용품비
                    case "52401":	//교육훈련비
                    case "52402":	//출판인쇄비
                    case "52403":	//도서구독료
                    case "52404":	//회의비
                    case "14900":	//가지급금
                    case "52701":	//숙직비
                    case "52702":	//접대비
                    case "52703":	//임차료
                    case "52704":	//기밀비
                    case "52705":	//교통비
                    case "53301":	//법인세
                    case "53302":	//농어촌특별세
                    case "53303":	//지방소득세
                    case "53304":	//개별소비세
                    case "53305":	//주세
                    case "53306":	//교육세
                    case "53307":	//교통세
                    case "53308":	//부가세
                        // All the listed expense and tax codes share this branch. Only CASE1
                        // carries a value, from CD_A05, and the other three are set to empty
                        // strings.
                        row["CASE1"] = row["CD_A05"];	// CASE1 = 원천납부증권번호
                        row["CASE2"] = "";
                        row["CASE3"] = "";
                        row["CASE4"] = "";
                        break;
                    default:
                        break;
                }
            }

            return dtm;
        }

        /// <summary>
        /// Pivots dtSourceDocu so that, for each document, the i-th debit line (TP_DRCR '1') and
        /// the i-th credit line (TP_DRCR '2') share one output row. DR_ and CR_ columns hold each
        /// side's fields, and unprefixed columns hold shared fields.
        /// </summary>
        internal DataTable 푸르온()
        {
            // Because this reads DefaultView, any RowFilter already set on it limits which
            // document numbers are found. The per-document views below still read all current rows
            // of the table.
            DataView dv = dtSourceDocu.DefaultView;
            // ToTable with distinct set to true gives one row per NO_DOCU value, and these rows
            // drive the outer loop.
            DataTable dt = dv.ToTable(true, new string[] { "NO_DOCU" });

            // Column names encode where each value comes from. A DR_ or CR_ prefix is stripped to
            // find the source column on that side, and any other name is copied directly.
            DataTable dtReturn = new DataTable();
            dtReturn.Columns.Add("NO_DOCU", typeof(string));
            dtReturn.Columns.Add("CD_PC", typeof(string));
            dtReturn.Columns.Add("NM_PC", typeof(string));
            dtReturn.Columns.Add("CD_DOCU", typeof(string));
            dtReturn.Columns.Add("NM_DOCU", typeof(string));
            dtReturn.Columns.Add("CD_DEPT", typeof(string));
            dtReturn.Columns.Add("NM_DEPT", typeof(string));
            dtReturn.Columns.Add("CD_WDEPT", typeof(string));
            dtReturn.Columns.Add("NM_WDEPT", typeof(string));
            dtReturn.Columns.Add("ID_WRITE", typeof(string));
            dtReturn.Columns.Add("NM_WRITE", typeof(string));
            dtReturn.Columns.Add("NO_ACCT", typeof(string));
            dtReturn.Columns.Add("DT_ACCT", typeof(string));
            dtReturn.Columns.Add("ST_DOCU", typeof(string));

            dtReturn.Columns.Add("DR_DT_WRITE", typeof(string));
            dtReturn.Columns.Add("CR_DT_WRITE", typeof(string));
            dtReturn.Columns.Add("AM_DR", typeof(string));
            dtReturn.Columns.Add("AM_CR", typeof(string));
            dtReturn.Columns.Add("DR_NO_DOLINE", typeof(string));
            dtReturn.Columns.Add("CR_NO_DOLINE", typeof(string));
            dtReturn.Columns.Add("DR_CD_RELATION", typeof(string));
            dtReturn.Columns.Add("CR_CD_RELATION", typeof(string));
            dtReturn.Columns.Add("DR_AM_AMT", typeof(string));
            dtReturn.Columns.Add("CR_AM_AMT", typeof(string));
            dtReturn.Columns.Add("DR_CD_ACCT", typeof(string));
            dtReturn.Columns.Add("DR_NM_ACCT", typeof(string));
            dtReturn.Columns.Add("CR_CD_ACCT", typeof(string));
            dtReturn.Columns.Add("CR_NM_ACCT", typeof(string));
            dtReturn.Columns.Add("DR_NM_NOTE", typeof(string));
            dtReturn.Columns.Add("CR_NM_NOTE", typeof(string));
            dtReturn.Columns.Add("DR_CD_MNG1", typeof(string));
            dtReturn.Columns.Add("DR_CD_MNG2", typeof(string));
            dtReturn.Columns.Add("DR_CD_MNG3", typeof(string));
            dtReturn.Columns.Add("DR_CD_MNG4", typeof(string));
            dtReturn.Columns.Add("DR_CD_MNG5", typeof(string));
            dtReturn.Columns.Add("DR_CD_MNG6", typeof(string));
            dtReturn.Columns.Add("DR_CD_MNG7", typeof(string));
            dtReturn.Columns.Add("DR_CD_MNG8", typeof(string));
            dtReturn.Columns.Add("CR_CD_MNG1", typeof(string));
            dtReturn.Columns.Add("CR_CD_MNG2", typeof(string));
            dtReturn.Columns.Add("CR_CD_MNG3", typeof(string));
            dtReturn.Columns.Add("CR_CD_MNG4", typeof(string));
            dtReturn.Columns.Add("CR_CD_MNG5", typeof(string));
            dtReturn.Columns.Add("CR_CD_MNG6", typeof(string));
            dtReturn.Columns.Add("CR_CD_MNG7", typeof(string));
            dtReturn.Columns.Add("CR_CD_MNG8", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNG1", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNG2", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNG3", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNG4", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNG5", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNG6", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNG7", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNG8", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNG1", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNG2", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNG3", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNG4", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNG5", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNG6", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNG7", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNG8", typeof(string));

            dtReturn.Columns.Add("DR_NM_MNGD1", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNGD2", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNGD3", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNGD4", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNGD5", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNGD6", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNGD7", typeof(string));
            dtReturn.Columns.Add("DR_NM_MNGD8", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNGD1", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNGD2", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNGD3", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNGD4", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNGD5", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNGD6", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNGD7", typeof(string));
            dtReturn.Columns.Add("CR_NM_MNGD8", typeof(string));

            dtReturn.Columns.Add("DR_CD_BUDGET", typeof(string));
            dtReturn.Columns.Add("CR_CD_BUDGET", typeof(string));
            dtReturn.Columns.Add("DR_NM_BUDGET", typeof(string));
            dtReturn.Columns.Add("CR_NM_BUDGET", typeof(string));
            dtReturn.Columns.Add("DR_CD_BIZCAR", typeof(string));
            dtReturn.Columns.Add("CR_CD_BIZCAR", typeof(string));
            dtReturn.Columns.Add("DR_NM_BIZCAR", typeof(string));
            dtReturn.Columns.Add("CR_NM_BIZCAR", typeof(string));
            dtReturn.Columns.Add("DR_TP_EVIDENCE", typeof(string));
            dtReturn.Columns.Add("CR_TP_EVIDENCE", typeof(string));
            dtReturn.Columns.Add("DR_NM_EVIDENCE", typeof(string));
            dtReturn.Columns.Add("CR_NM_EVIDENCE", typeof(string));

            DataTable dtTempDR;
            DataTable dtTempCR;

            foreach (DataRow dr in dt.Rows)
            {
                // Each view selects the current rows of one document on one side. Rows with any
                // other TP_DRCR value go to neither table and never appear in the output.
                dtTempDR = new DataView(dtSourceDocu, "NO_DOCU = '" + dr["NO_DOCU"] + "' AND TP_DRCR = '1'", "", DataViewRowState.CurrentRows).ToTable();
                dtTempCR = new DataView(dtSourceDocu, "NO_DOCU = '" + dr["NO_DOCU"] + "' AND TP_DRCR = '2'", "", DataViewRowState.CurrentRows).ToTable();

                // Merge 처리를 각각의 테이블 행 중 가장 큰 행의 갯수만큼 해야 DataTables error 해결
                int count = dtTempDR.Rows.Count >= dtTempCR.Rows.Count ? dtTempDR.Rows.Count : dtTempCR.Rows.Count;

                // count is the row count of the larger side. A document with 3 debit and 1 credit
                // lines yields 3 rows, the last two with their CR_ columns left DBNull. A document
                // with no lines on either side yields none.
                for (int i = 0; i < count; i++)
                {
                    DataRow drNew = dtReturn.NewRow();
                    foreach (DataColumn dc in dtReturn.Columns)
                    {
                        // For DR_AM_AMT, temp is DR and final is AM_AMT. Every column name here
                        // has at least five characters, so both Substring calls stay in range; a
                        // name shorter than three characters would throw.
                        string final = dc.ColumnName.Substring(3, (dc.ColumnName.Length - 3));
                        string temp = dc.ColumnName.Substring(0, 2);

                        // A prefixed column whose source name is missing from that side's table is
                        // left DBNull.
                        switch (temp)
                        {
                            case "DR":
                                // Row i exists on this side only while i is below its row count.
                                // Past that point, the DR_ columns of the output row stay DBNull.
                                if (dtTempDR.Rows.Count > i)
                                {
                                    if (dtTempDR.Columns.Contains(final)) drNew[dc.ColumnName] = dtTempDR.Rows[i][final];
                                }
                                break;

                            case "CR":
                                if (dtTempCR.Rows.Count > i)
                                {
                                    if (dtTempCR.Columns.Contains(final)) drNew[dc.ColumnName] = dtTempCR.Rows[i][final];
                                }
                                break;

                            // Unprefixed names such as NO_DOCU, AM_DR or ST_DOCU land here,
                            // because their first two letters match neither prefix.
                            default:
                                if (dc.ColumnName == "NO_DOCU" || dc.ColumnName == "NO_ACCT")
                                {
                                    // Shared values come from the side with more rows, or from the
                                    // credit side when the counts are equal, because only the
                                    // longer side is sure to have a row i. With 2 debit and 2
                                    // credit lines, rows 0 and 1 both take NO_DOCU from the credit
                                    // table.
                                    if (dtTempDR.Rows.Count > dtTempCR.Rows.Count)
                                        drNew[dc.ColumnName] = dtTempDR.Rows[i][dc.ColumnName];
                                    else
                                        drNew[dc.ColumnName] = dtTempCR.Rows[i][dc.ColumnName];
                                }
                                else
                                {
                                    // Uses the same choice of side as above, but the column must
                                    // exist in that side's table. If it does not, the value stays
                                    // DBNull.
                                    DataTable dtTemp = dtTempDR.Rows.Count > dtTempCR.Rows.Count ? dtTempDR : dtTempCR;
                                    if (dtTemp.Columns.Contains(dc.ColumnName))
                                        drNew[dc.ColumnName] = dtTemp.Rows[i][dc.ColumnName];
                                }
                                break;
                        }
                    }
                    dtReturn.Rows.Add(drNew);
                }
            }

            // Marks all built rows Unchanged before the table is returned.
            dtReturn.AcceptChanges();
            return dtReturn;
        }
        #region -> NO_DOCU 들을 콤마로 구분한 String으로 보냄

        /// <summary>
        /// Appends each distinct NO_DOCU followed by a comma, then removes the final comma. With
        /// values A and B, the loop yields "A,B," and the method returns "A,B".
        /// </summary>
        internal string 비씨월드()
        {
            // Reads through DefaultView, so any filter set on it narrows the list. Distinct
            // collapses repeated numbers.
            DataView dv = dtSourceDocu.DefaultView;
            DataTable dt = dv.ToTable(true, new string[] { "NO_DOCU" });

            string retValStr = string.Empty;
            foreach (DataRow row in dt.Rows)
            {
                retValStr += D.GetString(row["NO_DOCU"]) + ",";
            }

            // With no rows the string is empty and LastIndexOf would return -1, so the method
            // returns early before Remove could throw.
            if (retValStr.Length == 0) return retValStr;

            return retValStr.Remove(retValStr.ToString().LastIndexOf(","), 1);
        }
        #endregion
    }
}
