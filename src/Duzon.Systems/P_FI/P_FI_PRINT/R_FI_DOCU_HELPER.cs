/*
 * Turns the voucher lines held in dtSourceDocu into DataTables shaped for printed voucher layouts,
 * one method per layout. Each method first copies rows out of dtSourceDocu through a DataView,
 * either the whole default view or only debit lines (TP_DRCR '1') ordered by NO_DOLINE, so its
 * edits land on the copy and not on the shared source. It then adds the columns the layout needs
 * and fills them row by row from management-item slots 1 to 8, from other lines of the same
 * voucher, or from database queries. All methods except 굿네이버스결의서 call AcceptChanges before
 * returning.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

using Duzon.Common.Forms;
using Duzon.ERPU;
using System.Windows.Forms;
using Duzon.Windows.Print;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// Builds the full-voucher layout: formats management-item values by item code, pulls extra
        /// per-line columns and document names from the database, extends the note with
        /// foreign-exchange details, and fills remittance and tax-invoice display fields.
        /// </summary>
        internal DataTable 송현()
        {
            // DefaultView.ToTable copies only the rows, in the order, that the default view
            // currently exposes, so any filter or sort set on dtSourceDocu's default view carries
            // into the printout.
            DataTable dt = dtSourceDocu.DefaultView.ToTable();

            // Each column is added only when missing, so a source that already carries it keeps
            // its values and Add never meets a duplicate name.
            if (!dt.Columns.Contains("APP_NO2")) dt.Columns.Add("APP_NO2", typeof(string));
            if (!dt.Columns.Contains("APP_NO3")) dt.Columns.Add("APP_NO3", typeof(string));
            if (!dt.Columns.Contains("APP_NO4")) dt.Columns.Add("APP_NO4", typeof(string));
            if (!dt.Columns.Contains("APP_NO5")) dt.Columns.Add("APP_NO5", typeof(string));
            if (!dt.Columns.Contains("APP_PERSON")) dt.Columns.Add("APP_PERSON", typeof(string));
            //추가부분
            if (!dt.Columns.Contains("RECEPT")) dt.Columns.Add("RECEPT", typeof(string));
            // D11 is filled from the slot whose code is D11 and later appended to NM_NOTE, so the
            // column must exist before the row loop starts.
            if (!dt.Columns.Contains("D11")) dt.Columns.Add("D11", typeof(string));

            if (!dt.Columns.Contains("GW_WRITE")) dt.Columns.Add("GW_WRITE", typeof(string));

            // bank_code carries the A08 item text from the slot loop to the card branch of the
            // remittance step within the same row.
            string bank_code = "";
            object cmdscalar;
            string NM_JANG;
            char[] charArray;

            foreach (DataRow dr in dt.Rows)
            {
                _M.MegerTax(dt, dtSourceTax, dr);
                _M.MegerRecept(dt, _dtRecept, dr);

                // Reset for each row so that a card-paid line never reuses the A08 bank text of an
                // earlier line.
                bank_code = "";

                #region ★ 전표 관리항목 설정
                int fi;

                // Slots 1 to 8 are checked; each slot's CD_MNG code decides how its NM_CD_MNGD
                // text is rewritten for print, and codes not listed here are left as stored.
                for (int s = 1; s < 9; s++)
                {
                    switch (D.GetString(dr["CD_MNG" + s]))
                    {
                        // For these codes an 8-character value is read as YYYYMMDD and rewritten
                        // as YYYY/MM/DD; an empty value or any other length stays unchanged.
                        case "B21":
                        case "B22":
                        case "B23":
                        case "C08":
                        case "C29":
                        case "D28":
                        case "D29":
                            if (D.GetString(dr["NM_CD_MNGD" + s.ToString()]) != "")
                            {
                                if (D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Length == 8)
                                {
                                    dr["NM_CD_MNGD" + s.ToString()] = D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(0, 4) + "/" + D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(4, 2) + "/" + D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(6, 2);
                                }
                            }

                            break;
                        // Four-decimal grouping, e.g. 1234.5 becomes "1,234.5000" and zero shows
                        // as "0.0000".
                        case "B25":
                        case "B26":
                        case "C04":
                            dr["NM_CD_MNGD" + s.ToString()] = string.Format("{0:###,##0.0000}", D.GetDecimal(dr["NM_CD_MNGD" + s.ToString()]));
                            break;
                        // Whole-number grouping with no zero placeholder: 1234567 becomes
                        // "1,234,567", 1234.6 rounds to "1,235", and zero prints as an empty
                        // string.
                        case "C05":
                        case "C16":
                        case "D43":
                        case "D48":
                        case "D01":
                            dr["NM_CD_MNGD" + s.ToString()] = string.Format("{0:###,###}", D.GetDecimal(dr["NM_CD_MNGD" + s.ToString()]));
                            break;
                        case "D02":
                            dr["NM_CD_MNGD" + s.ToString()] = string.Format("{0:###,##0.0000}", D.GetDecimal(dr["NM_CD_MNGD" + s.ToString()]));
                            break;
                        case "D16":
                        case "D17":
                            dr["NM_CD_MNGD" + s.ToString()] = string.Format("{0:###,###}", D.GetDecimal(dr["NM_CD_MNGD" + s.ToString()]));
                            break;
                        case "D08":
                            // Same four-decimal format as above with a percent sign appended, e.g.
                            // 12.5 becomes "12.5000%".
                            dr["NM_CD_MNGD" + s.ToString()] = string.Format("{0:###,##0.0000}", D.GetDecimal(dr["NM_CD_MNGD" + s.ToString()])) + "%";
                            break;
                        // Up to two optional decimals: 12.5 gives "12.5%", while zero yields only
                        // "%" because every digit placeholder in this format is optional.
                        case "D06":
                            dr["NM_CD_MNGD" + s.ToString()] = string.Format("{0:###,###,###.##}", D.GetDecimal(dr["NM_CD_MNGD" + s.ToString()])) + "%";
                            break;
                        // A 16-character value is read as two YYYYMMDD dates back to back and
                        // printed as the range "YYYY/MM/DD ~ YYYY/MM/DD"; other lengths are left
                        // alone.
                        case "D34":
                            if (D.GetString(dr["NM_CD_MNGD" + s.ToString()]) != "")
                            {
                                if (D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Length == 16)
                                {
                                    dr["NM_CD_MNGD" + s.ToString()] = D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(0, 4) + "/" + D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(4, 2) + "/" + D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(6, 2) + " ~ " +
                                        D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(8, 4) + "/" + D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(12, 2) + "/" + D.GetString(dr["NM_CD_MNGD" + s.ToString()]).Substring(14, 2);
                                }
                            }

                            break;
                        // The raw D11 item text is copied to its own column, where the
                        // foreign-exchange step below appends it to the note.
                        case "D11":
                            dr["D11"] = D.GetString(dr["NM_CD_MNGD" + s]).ToString();
                            break;
                        case "A08":
                            if (D.GetString(dr["NM_CD_MNGD" + s]).Length > 0)
                            {
                                fi = D.GetString(dr["NM_CD_MNGD" + s]).IndexOf("(");

                                // Keeps only the text before the first "(", e.g. "ABC(123)" gives
                                // "ABC"; without a parenthesis the whole text is kept. If several
                                // slots carry A08, the last one wins.
                                bank_code = fi < 0 ? D.GetString(dr["NM_CD_MNGD" + s]) : D.GetString(dr["NM_CD_MNGD" + s]).ToString().Substring(0, fi);
                            }
                            break;
                    }

                }
                #endregion

                #region ★ 결의서 추가컬럼
                string sql23 = "UP_FI_Z_SHHDS_DOCU_PRINT_S";

                // Runs once per voucher line with company code, NO_DOCU and NO_DOLINE; only the
                // first returned row is used.
                DataTable dt6 = DBHelper.GetDataTable(sql23, new object[] { Duzon.ERPU.MA.Login.회사코드, D.GetString(dr["NO_DOCU"]), D.GetString(dr["NO_DOLINE"]) });

                if (dt6 != null && dt6.Rows.Count > 0)
                {
                    foreach (DataColumn drr in dt6.Columns)
                    {
                        // Result columns that have no matching column in dt are skipped, so only
                        // columns the layout already holds are overwritten.
                        if (!dt.Columns.Contains(drr.ColumnName)) continue;
                        else
                            dr[drr.ColumnName] = dt6.Rows[0][drr.ColumnName];
                    }
                }
                #endregion

                #region ★ 전자결재품의서 문서코드 기입
                // GW_WRITE shows the writer name only for lines that have an ST_GWARE value; other
                // lines print it blank.
                if (D.GetString(dr["ST_GWARE"]).Equals(""))
                {
                    dr["GW_WRITE"] = "";
                }
                else
                {
                    dr["GW_WRITE"] = dr["NM_WRITE"];
                }
                // Looks up CD_FLAG1 for this document type under code field FI_J000002; single
                // quotes in both values are doubled before they are spliced into the SQL text.
                string sql1 = @"SELECT CD_FLAG1 FROM MA_CODEDTL WHERE CD_COMPANY = '" + Duzon.ERPU.MA.Login.회사코드.Replace("'", "''") + "' AND CD_FIELD  = 'FI_J000002' AND CD_SYSDEF = '" + dr["CD_DOCU"].ToString().Replace("'", "''") + "'";
                cmdscalar = Duzon.ERPU.DBHelper.ExecuteScalar(sql1);
                // NM_DOCU is replaced only when the lookup returns an object; with no matching row
                // the stored name stays.
                if (cmdscalar != null) dr["NM_DOCU"] = cmdscalar.ToString();
                #endregion

                #region 적요+외환거래정보 필드에 셋팅
                // Skipped for document type 15 and for a zero foreign amount; otherwise the note
                // gains currency, formatted amount, "@" and rate, then the D11 text captured by
                // the slot loop, which is why that loop must run first.
                if (D.GetString(dr["CD_DOCU"]) != "15" && D.GetDecimal(dr["AM_EXDO"]) != 0.00M)
                {
                    dr["NM_NOTE"] = string.Concat(D.GetString(dr["NM_NOTE"]), D.GetString(dr["NM_EXCH"]), 금액포맷팅(dr["AM_EXDO"].ToString()), "@", D.GetString(dr["RT_EXCH"]), D.GetString(dr["D11"]));
                }
                #endregion

                #region 세금계산서 관련 전표 정보 셋팅
                // Only lines with a tax-invoice number get a label: "수기발행" when TAX_YN_ISS is "0"
                // and JEONJASEND15_YN is "1", "전자세금계산서" otherwise. The flag is replaced by the
                // label, so the RECEPT step below sees the label.
                if (!D.GetString(dr["NO_TAX"]).Equals(""))
                {
                    if (dr["TAX_YN_ISS"].ToString() == "0" && dr["JEONJASEND15_YN"].ToString() == "1")
                        dr["TAX_YN_ISS"] = "수기발행";
                    else
                        dr["TAX_YN_ISS"] = "전자세금계산서";
                }
                #endregion

                #region ★ 송금처셋팅  NM_PARTBANK, CD_DEPOSIT
                //송금처 셋팅 (송금처원장->계좌정보->카드정보)
                if (!D.GetString(dr["CD_DEPOSIT"]).Equals(""))
                {
                    // Remittance source is picked in a fixed order: a CD_DEPOSIT entry wins, then
                    // a bank name with its account number, then a card number. Assigning
                    // CD_DEPOSIT to itself leaves it as is.
                    dr["NM_PARTBANK"] = dr["NM_DEPOSIT_2"].ToString();
                    dr["CD_DEPOSIT"] = dr["CD_DEPOSIT"].ToString();
                }
                else if (!D.GetString(dr["NM_BANK"]).Equals(""))
                {
                    dr["NM_PARTBANK"] = dr["NM_BANK"].ToString();
                    dr["CD_DEPOSIT"] = dr["NO_DEPOSIT"].ToString();
                }
                else if (!D.GetString(dr["CD_CARD"]).Equals(""))
                {
                    dr["NM_PARTBANK"] = string.Empty;
                    // Everything except the last four characters is masked: each character becomes
                    // "*" while "-" separators stay, e.g. "1234-5678-9012-3456" prints as
                    // "****-****-****-3456".
                    NM_JANG = dr["CD_CARD"].ToString().Substring(0, dr["CD_CARD"].ToString().Length - 4);

                    charArray = NM_JANG.ToCharArray();

                    foreach (Char ch in charArray)
                    {
                        if (ch.ToString() != "-")
                            dr["NM_PARTBANK"] = dr["NM_PARTBANK"] + "*";
                        else
                            dr["NM_PARTBANK"] = dr["NM_PARTBANK"] + "-";
                    }
                    dr["NM_PARTBANK"] = dr["NM_PARTBANK"] + dr["CD_CARD"].ToString().Substring(dr["CD_CARD"].ToString().Length - 4);
                    // For card lines CD_DEPOSIT takes the A08 text captured by the slot loop, or
                    // an empty string when this line had no A08 slot.
                    dr["CD_DEPOSIT"] = bank_code;
                }
                #endregion

                #region ★ 전자세금계산서구분값 표시 
                // RECEPT is filled only when a receipt table with rows exists; it prefers
                // RCT_NM_TP_RECEPTION and falls back to the TAX_YN_ISS label set above.
                if (_dtRecept != null && _dtRecept.Rows.Count > 0)
                    dr["RECEPT"] = dr["RCT_NM_TP_RECEPTION"].ToString() == "" ? dr["TAX_YN_ISS"].ToString() : dr["RCT_NM_TP_RECEPTION"].ToString();
                #endregion
            }

            // AcceptChanges marks every row unchanged, so the returned table carries no pending
            // edits.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// 결의서 양식
        /// </summary>
        internal DataTable 굿네이버스결의서()
        {
            // Builds a resolution layout that adds two code/name columns chosen by company code
            // and appends codes in parentheses to deposit and partner names.
            DataTable dt = dtSourceDocu.DefaultView.ToTable();
            // Add is unconditional here, so the source must not already contain A21A22 or A22A24,
            // or the call throws DuplicateNameException.
            dt.Columns.Add("A21A22", typeof(string));
            dt.Columns.Add("A22A24", typeof(string));

            foreach (DataRow dr in dt.Rows)
            {
                for (int s = 1; s < 9; s++)
                {
                    // && binds tighter than ||, so this reads as (company N1000 with code A21) or
                    // (company G1000 with code A22). The value is "code/name", a later matching
                    // slot overwrites an earlier one, and for any other company both columns stay
                    // empty.
                    if (Duzon.ERPU.MA.Login.회사코드 == "N1000" && D.GetString(dr["CD_MNG" + s]) == "A21" || Duzon.ERPU.MA.Login.회사코드 == "G1000" && D.GetString(dr["CD_MNG" + s]) == "A22")
                    {
                        if (D.GetString(dr["CD_MNGD" + s]).Length > 0)
                        {
                            dr["A21A22"] = D.GetString(dr["CD_MNGD" + s]).ToString() + "/" + D.GetString(dr["NM_MNGD" + s]).ToString();
                        }

                    }

                    // Same pattern for the second column: item A22 under N1000, item A24 under
                    // G1000.
                    if (Duzon.ERPU.MA.Login.회사코드 == "N1000" && D.GetString(dr["CD_MNG" + s]) == "A22" || Duzon.ERPU.MA.Login.회사코드 == "G1000" && D.GetString(dr["CD_MNG" + s]) == "A24")
                    {
                        if (D.GetString(dr["CD_MNGD" + s]).Length > 0)
                        {
                            dr["A22A24"] = D.GetString(dr["CD_MNGD" + s]).ToString() + "/" + D.GetString(dr["NM_MNGD" + s]).ToString();
                        }

                    }
                }

                // Names gain their code in parentheses, e.g. name "X" with number "01" becomes
                // "X(01)"; empty names stay empty.
                if (!D.GetString(dr["NM_DEPOSIT_2"]).Equals(""))
                {
                    dr["NM_DEPOSIT_2"] = D.GetString(dr["NM_DEPOSIT_2"]) + "(" + D.GetString(dr["NO_DEPOSIT_2"]) + ")";
                }

                if (!D.GetString(dr["LN_PARTNER"]).Equals(""))
                {
                    dr["LN_PARTNER"] = D.GetString(dr["LN_PARTNER"]) + "(" + D.GetString(dr["CD_PARTNER"]) + ")";
                }

                // Voucher numbers longer than 14 characters are cut to characters 0-1, 4-9, a
                // hyphen and 12-14, e.g. "ABCDEFGHIJKLMNO" becomes "ABEFGHIJ-MNO"; shorter numbers
                // are kept.
                if (D.GetString(dr["NO_DOCU"]).Length > 14) dr["NO_DOCU"] = D.GetString(dr["NO_DOCU"]).Substring(0, 2) + D.GetString(dr["NO_DOCU"]).Substring(4, 6) + "-" + D.GetString(dr["NO_DOCU"]).Substring(12, 3);
            }

            return dt;
        }

        /// <summary>
        /// Builds a card-expense layout with one row per debit line, enriched from the line that
        /// follows it in the same voucher and from the first credit line.
        /// </summary>
        internal DataTable callerio_법인카드용()
        {
            // dt holds debit lines (TP_DRCR '1') and dtR credit lines ('2'), both ordered by
            // NO_DOLINE; dtR is only ever read at its first row.
            DataTable dt = new DataView(dtSourceDocu, "TP_DRCR='1'", "NO_DOLINE", DataViewRowState.CurrentRows).ToTable();
            DataTable dtR = new DataView(dtSourceDocu, "TP_DRCR='2'", "NO_DOLINE", DataViewRowState.CurrentRows).ToTable();

            dt.Columns.Add("D34", typeof(string));
            dt.Columns.Add("AM_AMT_SUM", typeof(decimal));
            dt.Columns.Add("TRADE_DATE", typeof(string));
            dt.Columns.Add("TRADE_PLACE", typeof(string));
            dt.Columns.Add("ADS", typeof(string));
            dt.Columns.Add("NO_ACCSEQ", typeof(decimal));
            dt.Columns.Add("AM_ACTJAN", typeof(decimal));
            dt.Columns.Add("CD_ACCT_CR", typeof(string));
            dt.Columns.Add("NM_ACCT_CR", typeof(string));

            foreach (DataRow dr in dt.Rows)
            {
                int iNoLine = D.GetInt(dr["NO_DOLINE"]) + 1;
                DataRow[] row = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'" + "AND NO_DOLINE ='" + iNoLine + "'", "", DataViewRowState.CurrentRows);

                // 전표금액 소계(라인합)
                decimal decAmtSum = D.GetDecimal(dt.Compute("SUM(AM_AMT)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));

                // decAmtSum sums AM_AMT over this voucher's debit lines only, since dt holds no
                // credit lines; e.g. debits of 100 and 250 give 350 on both rows. The slot loop
                // reads codes from the paired line, but D34 from this row's own slots.
                for (int s = 1; s < 9; s++)
                {
                    if (row != null && row.Length > 0)
                    {
                        switch (D.GetString(row[0]["CD_MNG" + s]))
                        {
                            // Characters 5-6 and 8-9 are kept as month and day, e.g. "YYYY-MM-DD"
                            // becomes "MM.DD"; values of 9 characters or fewer are ignored.
                            case "B21":
                                if (D.GetString(row[0]["NM_MNGD" + s]).Length > 9)
                                    dr["TRADE_DATE"] = D.GetString(row[0]["NM_MNGD" + s]).ToString().Substring(5, 2) + "." + D.GetString(row[0]["NM_MNGD" + s]).ToString().Substring(8, 2);
                                break;
                            // B22 is written into a column this method does not add, so it must
                            // come with dtSourceDocu.
                            case "B22":
                                dr["B22"] = D.GetString(row[0]["NM_MNGD" + s]).ToString();
                                break;
                        }
                    }
                    if (D.GetString(dr["CD_MNG" + s]) == "D34")
                        dr["D34"] = D.GetString(dr["NM_MNGD" + s]).ToString();

                }

                foreach (DataColumn dc in dt.Columns)
                {
                    if (row != null && row.Length > 0)
                    {
                        switch (dc.ColumnName)
                        {
                            // Trade place is the paired line's note up to its first "/", e.g.
                            // "Store/lunch" gives "Store"; a note without "/" leaves it empty.
                            case "TRADE_PLACE":
                                if (row[0]["NM_NOTE"].ToString() != string.Empty && row[0]["NM_NOTE"].ToString().Contains("/"))
                                    dr[dc.ColumnName] = row[0]["NM_NOTE"].ToString().Substring(0, row[0]["NM_NOTE"].ToString().IndexOf("/"));
                                break;
                            case "ADS":
                                dr[dc.ColumnName] = D.GetString(row[0]["DC_ADS1_H"]) + " " + D.GetString(row[0]["DC_ADS1_D"]);
                                break;
                            case "LN_PARTNER":
                            case "NM_CEO":
                                dr[dc.ColumnName] = D.GetString(row[0][dc.ColumnName]);
                                break;
                            // Credit account code and name come from the first credit line of the
                            // whole source, not one filtered by this voucher, and are set only
                            // when a paired line exists.
                            case "CD_ACCT_CR":
                                dr[dc.ColumnName] = D.GetString(dtR.Rows[0]["CD_ACCT"]);
                                break;
                            case "NM_ACCT_CR":
                                dr[dc.ColumnName] = D.GetString(dtR.Rows[0]["NM_ACCT"]);
                                break;
                        }

                    }
                    switch (dc.ColumnName)
                    {
                        // These columns are filled whether or not a paired line exists.
                        case "NO_ACCSEQ":
                            dr[dc.ColumnName] = Duzon.ERPU.FI.FI.Basic.회계기수(dr["DT_ACCT"].ToString());
                            break;
                        case "AM_AMT_SUM":
                            dr[dc.ColumnName] = decAmtSum;
                            break;
                        // AM_ACTJAN is this row's AM_ACTSUM minus AM_JSUM, e.g. 1000 - 300 = 700;
                        // both columns must already exist in the source.
                        case "AM_ACTJAN":
                            dr[dc.ColumnName] = D.GetDecimal(dr["AM_ACTSUM"]) - D.GetDecimal(dr["AM_JSUM"]);
                            break;
                    }

                }

            }

            dt.AcceptChanges();
            return dt;
        }


        /// <summary>
        /// Variant of the card layout that also fetches budget figures for each debit line and
        /// shows the executed amount net of this voucher.
        /// </summary>
        internal DataTable 하이자산운용_법인카드용2()
        {
            DataTable dt = new DataView(dtSourceDocu, "TP_DRCR='1'", "NO_DOLINE", DataViewRowState.CurrentRows).ToTable();
            DataTable dtR = new DataView(dtSourceDocu, "TP_DRCR='2'", "NO_DOLINE", DataViewRowState.CurrentRows).ToTable();

            dt.Columns.Add("D34", typeof(string));
            dt.Columns.Add("AM_AMT_SUM", typeof(decimal));
            dt.Columns.Add("TRADE_DATE", typeof(string));
            dt.Columns.Add("TRADE_PLACE", typeof(string));
            dt.Columns.Add("ADS", typeof(string));
            dt.Columns.Add("NO_ACCSEQ", typeof(decimal));
            dt.Columns.Add("AM_ACTJAN", typeof(decimal));
            dt.Columns.Add("CD_ACCT_CR", typeof(string));
            dt.Columns.Add("NM_ACCT_CR", typeof(string));

            foreach (DataRow dr in dt.Rows)
            {
                // 예산 관련 금액 체크 - 코드 필수
                object[] param = null;
                decimal decAM_ACTSUM = 0;
                decimal decAM_JSUM = 0;
                decimal decAM_ACTJAN = 0;
                // rowR holds this voucher's credit lines; its first row feeds CR_NM_ACCT below.
                DataRow[] rowR = dtSourceDocu.Select("TP_DRCR = '2' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
                // Budget figures are fetched only when both a budget code and a budget account are
                // set; otherwise all three stay 0.
                if (D.GetString(dr["CD_BUDGET"]) != "" && D.GetString(dr["CD_BGACCT"]) != "")
                {
                    // The last parameter is the first six characters of DT_ACCT, the year and
                    // month when the date is stored as YYYYMMDD.
                    param = new object[]{
                       Global.MainFrame.LoginInfo.CompanyCode
                       ,D.GetString(dr["CD_BUDGET"])
                       ,D.GetString(dr["CD_BIZPLAN"])
                       ,D.GetString(dr["CD_BGACCT"])
                       ,D.GetString(dr["DT_ACCT"]).Substring(0,6)
                    };

                    DataSet ds = Duzon.ERPU.DBHelper.GetDataSet("UP_FI_Z_HIAM_ABUDGET_S", param);

                    // The procedure's result is read as three tables, one per figure, each taken
                    // from its first row; an empty table leaves that figure at 0.
                    if(ds.Tables[0].Rows.Count > 0) 
                        decAM_ACTSUM = D.GetDecimal(ds.Tables[0].Rows[0]["AM_ACTSUM"]);
                    if(ds.Tables[1].Rows.Count > 0)
                        decAM_JSUM = D.GetDecimal(ds.Tables[1].Rows[0]["AM_JSUM"]);
                    if(ds.Tables[2].Rows.Count > 0)
                        decAM_ACTJAN = D.GetDecimal(ds.Tables[2].Rows[0]["AM_ACTJAN"]);
                }

                int iNoLine = D.GetInt(dr["NO_DOLINE"]) + 1;
                DataRow[] row = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'" + "AND NO_DOLINE ='" + iNoLine + "'", "", DataViewRowState.CurrentRows);

                // 전표금액 소계(라인합)
                decimal decAmtSum = D.GetDecimal(dt.Compute("SUM(AM_AMT)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));


                for (int s = 1; s < 9; s++)
                {
                    if (row != null && row.Length > 0)
                    {
                        switch (D.GetString(row[0]["CD_MNG" + s]))
                        {
                            case "B21":
                                // Unlike callerio_법인카드용, empty B21 and B22 values on the paired
                                // line do not overwrite this row.
                                if (D.GetString(row[0]["NM_MNGD" + s]) != string.Empty)
                                {
                                    if (D.GetString(row[0]["NM_MNGD" + s]).Length > 9)
                                        dr["TRADE_DATE"] = D.GetString(row[0]["NM_MNGD" + s]).ToString().Substring(5, 2) + "." + D.GetString(row[0]["NM_MNGD" + s]).ToString().Substring(8, 2);
                                }
                                break;
                            case "B22":
                                if (D.GetString(row[0]["NM_MNGD" + s]) != string.Empty)
                                    dr["B22"] = D.GetString(row[0]["NM_MNGD" + s]).ToString();
                                break;
                        }
                    }
                    if (D.GetString(dr["CD_MNG" + s]) == "D34")
                        dr["D34"] = D.GetString(dr["NM_MNGD" + s]).ToString();

                }

                foreach (DataColumn dc in dt.Columns)
                {
                    if (row != null && row.Length > 0)
                    {
                        switch (dc.ColumnName)
                        {
                            case "TRADE_PLACE":
                                if (row[0]["NM_NOTE"].ToString() != string.Empty && row[0]["NM_NOTE"].ToString().Contains("/"))
                                    dr[dc.ColumnName] = row[0]["NM_NOTE"].ToString().Substring(0, row[0]["NM_NOTE"].ToString().IndexOf("/"));
                                break;
                            case "ADS":
                                dr[dc.ColumnName] = D.GetString(row[0]["DC_ADS1_H"]) + " " + D.GetString(row[0]["DC_ADS1_D"]);
                                break;
                            case "LN_PARTNER":
                            case "NM_CEO":
                                dr[dc.ColumnName] = D.GetString(row[0][dc.ColumnName]);
                                break;
                            case "CD_ACCT_CR":
                                dr[dc.ColumnName] = D.GetString(dtR.Rows[0]["CD_ACCT"]);
                                break;
                            case "NM_ACCT_CR":
                                dr[dc.ColumnName] = D.GetString(dtR.Rows[0]["NM_ACCT"]);
                                break;
                        }

                    }
                    switch (dc.ColumnName)
                    {
                        case "NO_ACCSEQ":
                            dr[dc.ColumnName] = Duzon.ERPU.FI.FI.Basic.회계기수(dr["DT_ACCT"].ToString());
                            break;
                        case "AM_AMT_SUM":
                            dr[dc.ColumnName] = decAmtSum;
                            break;
                        // AM_ACTSUM, AM_JSUM and CR_NM_ACCT are written only if dtSourceDocu
                        // already has those columns, since this method does not add them.
                        case "AM_ACTSUM":
                            dr[dc.ColumnName] = decAM_ACTSUM;
                            break;
                        // Example: budget 1000, executed 400 and this voucher's debits 350 print
                        // AM_JSUM 50 and AM_ACTJAN 600; AM_ACTJAN uses the executed figure before
                        // this voucher is subtracted.
                        case "AM_JSUM":
                            dr[dc.ColumnName] = decAM_JSUM - decAmtSum;
                            break;
                        case "AM_ACTJAN":
                            dr[dc.ColumnName] = decAM_ACTSUM - decAM_JSUM;
                            break;
                        case "CR_NM_ACCT":
                            dr[dc.ColumnName] = D.GetString(rowR[0][dc.ColumnName]);
                            break;
                    }

                }

            }

            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Card layout variant that takes budget and executed figures from the debit lines
        /// themselves, using each voucher's maximum, and zeroes the budget columns when no budget
        /// figure exists.
        /// </summary>
        internal DataTable callerio_법인카드용3()
        {
            DataTable dt = new DataView(dtSourceDocu, "TP_DRCR='1'", "NO_DOLINE", DataViewRowState.CurrentRows).ToTable();
            DataTable dtR = new DataView(dtSourceDocu, "TP_DRCR='2'", "NO_DOLINE", DataViewRowState.CurrentRows).ToTable();

            dt.Columns.Add("D34", typeof(string));
            dt.Columns.Add("AM_AMT_SUM", typeof(decimal));
            dt.Columns.Add("TRADE_DATE", typeof(string));
            dt.Columns.Add("TRADE_PLACE", typeof(string));
            dt.Columns.Add("ADS", typeof(string));
            dt.Columns.Add("NO_ACCSEQ", typeof(decimal));
            dt.Columns.Add("AM_ACTJAN", typeof(decimal));
            dt.Columns.Add("CD_ACCT_CR", typeof(string));
            dt.Columns.Add("NM_ACCT_CR", typeof(string));
            // AM_JSUM_COPY keeps the executed figure before this voucher's amount is subtracted
            // from it.
            dt.Columns.Add("AM_JSUM_COPY", typeof(decimal));

            foreach (DataRow dr in dt.Rows)
            {
                int iNoLine = D.GetInt(dr["NO_DOLINE"]) + 1;
                DataRow[] row = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'" + "AND NO_DOLINE ='" + iNoLine + "'", "", DataViewRowState.CurrentRows);

                // 전표금액 소계(라인합)
                decimal decAmtSum = D.GetDecimal(dt.Compute("SUM(AM_AMT)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));
                // Maxima are taken over this voucher's debit lines in dt, so one line carrying the
                // figure is enough for every line of that voucher.
                decimal decActSum = D.GetDecimal(dt.Compute("MAX(AM_ACTSUM)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));
                decimal decJsum = D.GetDecimal(dt.Compute("MAX(AM_JSUM)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));

                for (int s = 1; s < 9; s++)
                {
                    if (row != null && row.Length > 0)
                    {
                        switch (D.GetString(row[0]["CD_MNG" + s]))
                        {
                            case "B21":
                                if (D.GetString(row[0]["NM_MNGD" + s]) != string.Empty)
                                {
                                    if (D.GetString(row[0]["NM_MNGD" + s]).Length > 9)
                                        dr["TRADE_DATE"] = D.GetString(row[0]["NM_MNGD" + s]).ToString().Substring(5, 2) + "." + D.GetString(row[0]["NM_MNGD" + s]).ToString().Substring(8, 2);
                                }
                                break;
                            case "B22":
                                dr["B22"] = D.GetString(row[0]["NM_MNGD" + s]).ToString();
                                break;
                        }
                    }
                    if (D.GetString(dr["CD_MNG" + s]) == "D34")
                        dr["D34"] = D.GetString(dr["NM_MNGD" + s]).ToString();

                }

                foreach (DataColumn dc in dt.Columns)
                {
                    if (row != null && row.Length > 0)
                    {
                        switch (dc.ColumnName)
                        {
                            case "TRADE_PLACE":
                                if (row[0]["NM_NOTE"].ToString() != string.Empty && row[0]["NM_NOTE"].ToString().Contains("/"))
                                    dr[dc.ColumnName] = row[0]["NM_NOTE"].ToString().Substring(0, row[0]["NM_NOTE"].ToString().IndexOf("/"));
                                break;
                            case "ADS":
                                dr[dc.ColumnName] = D.GetString(row[0]["DC_ADS1_H"]) + " " + D.GetString(row[0]["DC_ADS1_D"]);
                                break;
                            case "LN_PARTNER":
                            case "NM_CEO":
                                dr[dc.ColumnName] = D.GetString(row[0][dc.ColumnName]);
                                break;
                            case "CD_ACCT_CR":
                                dr[dc.ColumnName] = D.GetString(dtR.Rows[0]["CD_ACCT"]);
                                break;
                            case "NM_ACCT_CR":
                                dr[dc.ColumnName] = D.GetString(dtR.Rows[0]["NM_ACCT"]);
                                break;
                        }

                    }
                    switch (dc.ColumnName)
                    {
                        case "NO_ACCSEQ":
                            dr[dc.ColumnName] = Duzon.ERPU.FI.FI.Basic.회계기수(dr["DT_ACCT"].ToString());
                            break;
                        case "AM_AMT_SUM":
                            dr[dc.ColumnName] = decAmtSum;
                            break;
                        case "AM_ACTSUM":
                            // With no budget figure, AM_ACTSUM, AM_JSUM and AM_ACTJAN print 0;
                            // continue here just moves on to the next column, as break would.
                            if (decActSum==0){ dr[dc.ColumnName] = 0; continue; }
                            dr[dc.ColumnName] = decActSum;
                            break;
                        case "AM_JSUM_COPY":
                            dr[dc.ColumnName] = decJsum;
                            break;
                        // Example: maxima 1000 and 400 with debits 350 print AM_JSUM 50, AM_ACTJAN
                        // 600 and AM_JSUM_COPY 400.
                        case "AM_JSUM": 
                            if (decActSum == 0) { dr[dc.ColumnName] = 0;  continue; }
                            dr[dc.ColumnName] = decJsum - decAmtSum;
                            break;
                        case "AM_ACTJAN":
                            if (decActSum == 0) { dr[dc.ColumnName] = 0;  continue; }
                            dr[dc.ColumnName] = decActSum - decJsum;
                            break;
                    }

                }

            }

            // Rows are accepted so the returned copy has no pending changes.
            dt.AcceptChanges();
            return dt;
        }

    }
}
