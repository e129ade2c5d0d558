/*
 * Builds the data behind several printed voucher layouts by enriching rows of the document tables
 * DtSourceDocu and dtSourceDocu. Each private method adds the display columns it needs (most check
 * Contains first), then fills them from existing row values: account and deposit details,
 * tax-invoice kinds, currency flags, formatted management fields or Korean amount words. Some
 * methods also write their results into separate tables held in fields (the dt건양 tables,
 * dtsyrono1_2, dtsyrono6, dtsyrono7). No method here calls another, and none depends on another's
 * output.
 */
using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.ERPU;

using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// welrarix
        /// </summary>
        private void welrarix()
        {
            // 전표 라인 + 세금계산서 라인 머지
            foreach (DataRow row in DtSourceDocu.Rows)
            {
                // Every row goes through _M.MegerTax with the tax table before anything else runs,
                // so the TAX_ columns read below are in place.
                _M.MegerTax(DtSourceDocu, dtSourceTax, row);
            }
            // Columns are added only when missing, so running this again does not throw a
            // duplicate-column error.
            if (!DtSourceDocu.Columns.Contains("D27")) DtSourceDocu.Columns.Add("D27", typeof(string));
            if (!DtSourceDocu.Columns.Contains("TAX_DR")) DtSourceDocu.Columns.Add("TAX_DR", typeof(decimal));
            if (!DtSourceDocu.Columns.Contains("NO_DEPOSIT_MNK")) DtSourceDocu.Columns.Add("NO_DEPOSIT_MNK", typeof(string));
            if (!DtSourceDocu.Columns.Contains("NM_BANK_PARTNER_MNK")) DtSourceDocu.Columns.Add("NM_BANK_PARTNER_MNK", typeof(string));
            if (!DtSourceDocu.Columns.Contains("NM_DEPOSIT_MNK")) DtSourceDocu.Columns.Add("NM_DEPOSIT_MNK", typeof(string));

            // These locals carry the values taken from one document's credit lines across later
            // rows. They are cleared only when NO_DOCU changes.
            string strNO_DOCU = string.Empty, strNO_DEPOSIT = string.Empty, strNM_BANK_PARTNER = string.Empty, strNM_DEPOSIT = string.Empty, strB22 = string.Empty, strD27 = string.Empty;
            string _NM_D27, _NM_C15;
            string[] _DEPOSIT;
            DataRow[] dr_cur;
            foreach (DataRow row in DtSourceDocu.Rows)
            {
                // Both values are read for every row, but they are used only on a credit row that
                // starts a new document.
                _NM_D27 = GetNMMNG(row, "D27");
                _NM_C15 = GetNMMNG(row, "C15");
                // For every CD_RELATION except "30", TAX_DR is the debit amount less the added
                // tax. For example, AM_DR 110 and TAX_AM_ADDTAX 10 give 100. Rows with "30" keep
                // whatever TAX_DR already holds.
                if (D.GetString(row["CD_RELATION"]) != "30")
                {
                    row["TAX_DR"] = D.GetDecimal(row["AM_DR"]) - D.GetDecimal(row["TAX_AM_ADDTAX"]);
                }
                // Only credit lines (TP_DRCR "2") capture and spread the deposit, B22 and D27
                // values. Debit lines just receive them through the Select below.
                if (D.GetString(row["TP_DRCR"]) == "2")
                {
                    // The values are captured only on the first credit row of each NO_DOCU.
                    // strNO_DOCU starts empty, so the first credit row with a document number
                    // always triggers it. Later credit rows of the same document reuse the
                    // captured values.
                    if (strNO_DOCU != D.GetString(row["NO_DOCU"]))
                    {
                        strNO_DOCU = string.Empty; strNO_DEPOSIT = string.Empty; strNM_BANK_PARTNER = string.Empty; strNM_DEPOSIT = string.Empty; strB22 = string.Empty; strD27 = string.Empty;

                        if (D.GetString(row["B22"]) != "")
                        {
                            strB22 = D.GetString(row["B22"]);
                        }

                        // The C15 value is read as slash-separated deposit details. With three
                        // parts, "A/B/C" gives bank partner A, number B and holder C. With four
                        // parts, the first part is dropped. Any other count leaves all three
                        // empty.
                        if (D.GetString(_NM_C15) != ""
                            && strNO_DEPOSIT == string.Empty
                            && strNM_BANK_PARTNER == string.Empty
                            && strNM_DEPOSIT == string.Empty)
                        {
                            _DEPOSIT = _NM_C15.Split('/');
                            if (_DEPOSIT.Length == 3)
                            {
                                strNO_DEPOSIT = _DEPOSIT[1];
                                strNM_BANK_PARTNER = _DEPOSIT[0];
                                strNM_DEPOSIT = _DEPOSIT[2];
                            }
                            else if (_DEPOSIT.Length == 4)
                            {
                                strNO_DEPOSIT = _DEPOSIT[2];
                                strNM_BANK_PARTNER = _DEPOSIT[1];
                                strNM_DEPOSIT = _DEPOSIT[3];
                            }
                        }

                        if (D.GetString(_NM_D27) != "")
                        {
                            strD27 = _NM_D27;
                        }
                    }
                    // This is stored after the comparison, so the next credit row can tell whether
                    // it belongs to the same document.
                    strNO_DOCU = D.GetString(row["NO_DOCU"]);

                    // The filter runs against dtSourceDocu. It matches lines of the current
                    // document where at least one of the five target columns is non-null. Rows
                    // where all five are null are not updated.
                    dr_cur = dtSourceDocu.Select("NO_DOCU = '" + strNO_DOCU + "' AND ( B22 IS NOT NULL OR NO_DEPOSIT_MNK IS NOT NULL " +
                                                 "OR NM_BANK_PARTNER_MNK IS NOT NULL OR NM_DEPOSIT_MNK IS NOT NULL OR D27 IS NOT NULL)");

                    // Every matching row is overwritten, including with empty strings when nothing
                    // was captured.
                    foreach (DataRow row2 in dr_cur)
                    {
                        row2["B22"] = strB22;
                        row2["NO_DEPOSIT_MNK"] = strNO_DEPOSIT;
                        row2["NM_BANK_PARTNER_MNK"] = strNM_BANK_PARTNER;
                        row2["NM_DEPOSIT_MNK"] = strNM_DEPOSIT;
                        row2["D27"] = strD27;
                    }
                }
            }
        }

        /// <summary>
        /// pelvolor
        /// </summary>
        private void pelvolor()
        {
            // 외화약식 표시 추가
            // NM_EXCH2 컬럼 추가, 환종 코드로 환율 소수점자리 정보 조회 후 데이터 테이블에 저장

            DtSourceDocu.Columns.Add("NM_EXCH2", typeof(string));
            // The company code's single quotes are doubled before it is concatenated into the SQL
            // literal.
            string strSql = "SELECT CD_SYSDEF, CD_FLAG1 FROM MA_CODEDTL WHERE CD_FIELD = 'MA_B000005' AND CD_COMPANY = '"
                             + D.GetString(Global.MainFrame.LoginInfo.CompanyCode).Replace("'", "''") + "'";
            // The code table is read once, and each row below is matched against it in memory.
            DataTable dt = DBHelper.GetDataTable(strSql);
            DataRow[] drTemp = null;
            foreach (DataRow dr in DtSourceDocu.Rows)
            {
                // Each row's CD_B24 is matched against CD_SYSDEF.
                drTemp = dt.Select("CD_SYSDEF = '" + D.GetString(dr["CD_B24"]) + "'");
                if (drTemp.Length > 0)
                {
                    // Only the first match is used. Rows with no match keep NM_EXCH2 null.
                    dr["NM_EXCH2"] = drTemp[0]["CD_FLAG1"].ToString();
                }
            }
            dt.Dispose();
        }

        /// <summary>
        /// syriria
        /// </summary>
        private void syriria()
        {
            // As in welrarix, _M.MegerTax runs for every row first, so TAX_YN_ISS is read after
            // the merge.
            foreach (DataRow row in DtSourceDocu.Rows)
            {
                _M.MegerTax(DtSourceDocu, dtSourceTax, row);
            }
            if (!DtSourceDocu.Columns.Contains("NM_ISS")) DtSourceDocu.Columns.Add("NM_ISS", typeof(string));

            foreach (DataRow row in DtSourceDocu.Rows)
            {
                // TAX_YN_ISS "0" gives the paper tax invoice label and "2" the electronic one. Any
                // other value leaves NM_ISS untouched.
                if (D.GetString(row["TAX_YN_ISS"]) == "0")
                    row["NM_ISS"] = "종이세금계산서";
                else if (D.GetString(row["TAX_YN_ISS"]) == "2")
                    row["NM_ISS"] = "전자세금계산서";
            }
        }

        /// <summary>
        /// 건양사이버대학
        /// </summary>
        private void lorvedor()
        {
            // The budget and side columns are added before cloning, so all five result tables
            // below carry them.
            if (!DtSourceDocu.Columns.Contains("NM_BUDGET_DR")) DtSourceDocu.Columns.Add("NM_BUDGET_DR", typeof(string));
            if (!DtSourceDocu.Columns.Contains("NM_BUDGET_CR")) DtSourceDocu.Columns.Add("NM_BUDGET_CR", typeof(string));
            if (!DtSourceDocu.Columns.Contains("TP_DR")) DtSourceDocu.Columns.Add("TP_DR", typeof(string));
            if (!DtSourceDocu.Columns.Contains("TP_CR")) DtSourceDocu.Columns.Add("TP_CR", typeof(string));
            if (!DtSourceDocu.Columns.Contains("SUM_AM_DR")) DtSourceDocu.Columns.Add("SUM_AM_DR", typeof(string));

            // Clone copies structure only. Each table starts empty and is filled by one of the
            // loops below.
            dt건양2 = DtSourceDocu.Clone();
            dt건양3 = DtSourceDocu.Clone();
            dt건양4 = DtSourceDocu.Clone();
            dt건양차대변 = DtSourceDocu.Clone();
            dt건양예산집행 = DtSourceDocu.Clone();

            DataView dv = DtSourceDocu.DefaultView;
            // This gives the distinct (CD_PC, NO_DOCU) pairs. Each of the following loops emits
            // output for one pair at a time.
            DataTable dt = dv.ToTable(true, "CD_PC", "NO_DOCU");
            // Column lists for the side-by-side pairing. NM_BUDGET is redirected to NM_BUDGET_DR
            // or NM_BUDGET_CR, depending on the side.
            string[] str차변 = { "NO_DOCU", "CD_PC", "DR_NM_ACCT", "AM_DR", "NM_BUDGET", "TP_DR" };
            string[] str대변 = { "NO_DOCU", "CD_PC", "CR_NM_ACCT", "AM_CR", "NM_BUDGET", "TP_CR" };
            // iLoopCnt counts debit entries placed in dt건양차대변 and iLoopCnt2 counts credit entries.
            // Neither is reset between pairs.
            int iLoopCnt = 0, iLoopCnt2 = 0;
            string[] str적요 = { "NO_DOCU", "CD_PC", "NM_PC", "DT_WRITE", "NM_WRITE", "NM_1LEVEL", "NM_2LEVEL", "NM_3LEVEL" };
            string[] str빌린돈 = { "NO_DOCU", "CD_PC", "NM_BUDGET", "NM_PUMM", "SUM_AM_DR", "NM_NOTE" };
            string[] str대금상환 = { "NO_DOCU", "CD_PC", "DT_END", "LN_PARTNER", "NO_DEPOSIT", "NM_BANK_PARTNER", "NM_DEPOSIT" };
            // 건양사이버대학 기안서
            foreach (DataRow drTemp in dt.Rows)
            {
                string SearchText = "NO_DOCU ='" + D.GetString(drTemp["NO_DOCU"]) + "' AND CD_PC = '"
                    + D.GetString(drTemp["CD_PC"]) + "'";
                // The header fields come from the first line of the pair, in dtSourceDocu's row
                // order.
                DataRow[] dr적요 = dtSourceDocu.Select(SearchText);
                DataRow drSendDt = dt건양2.NewRow();

                foreach (string str in str적요)
                {
                    drSendDt[str] = dr적요[0][str];
                }

                dt건양2.Rows.Add(drSendDt);
            }

            // 건양사이버대학 지출결의서
            foreach (DataRow drTemp in dt.Rows)
            {
                string SearchText = "NO_DOCU ='" + D.GetString(drTemp["NO_DOCU"]) + "' AND CD_PC = '"
                    + D.GetString(drTemp["CD_PC"]) + "'";
                DataRow[] dr적요 = dtSourceDocu.Select(SearchText);
                DataRow drSendDt = dt건양3.NewRow();

                foreach (string str in str빌린돈)
                {
                    // SUM_AM_DR is the total of AM_DR over all lines of the pair, stored in a
                    // string column. Every other field is copied from the pair's first line.
                    drSendDt[str] = (str == "SUM_AM_DR") ? dtSourceDocu.Compute("SUM(AM_DR)", SearchText)
                        : dr적요[0][str];
                }

                dt건양3.Rows.Add(drSendDt);
            }

            // 건양사이버대학
            foreach (DataRow drTemp in dt.Rows)
            {
                string SearchText = "NO_DOCU ='" + D.GetString(drTemp["NO_DOCU"]) + "' AND CD_PC = '"
                    + D.GetString(drTemp["CD_PC"]) + "'";
                DataRow[] dr대금상환 = dtSourceDocu.Select(SearchText);
                DataRow drSendDt = dt건양4.NewRow();

                // One payment row per pair is built from the first line's due date, partner and
                // deposit fields.
                foreach (string str in str대금상환)
                    drSendDt[str] = dr대금상환[0][str];

                dt건양4.Rows.Add(drSendDt);
            }

            // 건양사이버대학 차변  대변 예산 
            foreach (DataRow drTemp in dt.Rows)
            {
                string SearchText = "NO_DOCU ='" + D.GetString(drTemp["NO_DOCU"]) + "' AND CD_PC = '"
                    + D.GetString(drTemp["CD_PC"]) + "'";
                DataRow[] dr예산집행 = dtSourceDocu.Select(SearchText);

                // Debit and credit lines are laid side by side. A side fills an existing row when
                // the other side has already created rows past its own count. Otherwise it appends
                // a new row.
                foreach (DataRow dr in dr예산집행)
                {
                    if (D.GetString(dr["TP_DRCR"]) == "1")
                    {
                        // Example: D1 adds row 0 (counts 1,0). D2 adds row 1 (2,0). C1 then sees 0
                        // < 2 and fills the credit side of row 0 (2,1).
                        if (iLoopCnt < iLoopCnt2)
                        {
                            foreach (string str in str차변)
                            {
                                if (str == "NM_BUDGET") dt건양차대변.Rows[iLoopCnt]["NM_BUDGET_DR"] = dr[str];
                                else dt건양차대변.Rows[iLoopCnt][str] = dr[str];
                            }
                        }
                        else
                        {
                            DataRow dr2 = dt건양차대변.NewRow();

                            foreach (string str in str차변)
                            {
                                if (str == "NM_BUDGET") dr2["NM_BUDGET_DR"] = dr[str];
                                else dr2[str] = dr[str];
                            }
                            dt건양차대변.Rows.Add(dr2);
                        }
                        iLoopCnt++;
                    }
                    else if (D.GetString(dr["TP_DRCR"]) == "2")
                    {
                        // This mirrors the debit branch. A credit fills the row already opened by
                        // a debit at the same index, or appends one.
                        if (iLoopCnt2 < iLoopCnt)
                        {
                            foreach (string str in str대변)
                            {
                                if (str == "NM_BUDGET") dt건양차대변.Rows[iLoopCnt2]["NM_BUDGET_CR"] = dr[str];
                                else dt건양차대변.Rows[iLoopCnt2][str] = dr[str];
                            }
                        }
                        else
                        {
                            DataRow dr2 = dt건양차대변.NewRow();

                            foreach (string str in str대변)
                            {
                                if (str == "NM_BUDGET") dr2["NM_BUDGET_CR"] = dr[str];
                                else dr2[str] = dr[str];
                            }
                            dt건양차대변.Rows.Add(dr2);
                        }
                        iLoopCnt2++;
                    }
                }

                //단일전표 집행액 내역
                dt건양예산집행 = new DataView(dtSourceDocu, "CD_BGACCT <> '' AND CD_BGACCT IS NOT NULL", "TP_DRCR DESC", DataViewRowState.CurrentRows).ToTable();
                // Both counters are raised to the larger value, so the next pair starts on a fresh
                // row. In the example above, (2,1) becomes (2,2).
                if (iLoopCnt > iLoopCnt2) iLoopCnt2 = iLoopCnt;
                else iLoopCnt = iLoopCnt2;
            }
        }

        private void zaltatix()
        {
            // Management fields 1 through 8 are reformatted in place, according to their
            // TP_MNGFORM type.
            foreach (DataRow dr in DtSourceDocu.Rows)
            {
                for (int i = 1; i <= 8; i++)
                {
                    // Type "1" with exactly eight characters is split 4/2/2 with slashes, so
                    // "12345678" becomes "1234/56/78". Type "2" is formatted with group
                    // separators, so 1234567 becomes "1,234,567". Because the pattern has only #
                    // placeholders, zero produces an empty string.
                    if (D.GetString(dr["NM_MNGD" + i.ToString()]) != "" && D.GetString(dr["NM_MNGD" + i.ToString()]).Length == 8 && D.GetString(dr["TP_MNGFORM" + i.ToString()]) == "1")
                    {
                        dr["NM_MNGD" + i.ToString()] = string.Concat(D.GetString(dr["NM_MNGD" + i.ToString()]).Substring(0, 4), "/", D.GetString(dr["NM_MNGD" + i.ToString()]).Substring(4, 2), "/", D.GetString(dr["NM_MNGD" + i.ToString()]).Substring(6, 2));
                    }
                    else if (D.GetString(dr["TP_MNGFORM" + i.ToString()]) == "2")
                        dr["NM_MNGD" + i.ToString()] = string.Format("{0:###,###,###}", D.GetDecimal(dr["NM_MNGD" + i.ToString()]));
                }
            }
        }

        /// <summary>
        /// landanix
        /// </summary>
        private void landanix()
        {
            // A credit line with either listed account item, found in dtSourceDocu, changes the
            // title of every row in DtSourceDocu.
            string strFilter = "CD_ACITEM IN ('25300','26200') AND TP_DRCR = '2'";
            DataRow[] row = dtSourceDocu.Select(strFilter);
            if (row.Length > 0)
            {
                foreach (DataRow dr in DtSourceDocu.Rows)
                {
                    dr["TITLE"] = "미지급 전표";
                }
            }
        }

        /// <summary>
        /// syrono
        /// </summary>
        private void syrono()
        {
            // Debit lines, ordered by document and line number, are captured before any columns
            // are added. This table lacks the new columns.
            dtsyrono1_2 = new DataView(dtSourceDocu, "TP_DRCR = '1'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
            // These copies are replaced later: dtsyrono7 is copied again after the enrichment, and
            // dtsyrono6 is rebuilt as a clone.
            dtsyrono6 = dtSourceDocu.Copy();
            dtsyrono7 = dtSourceDocu.Copy();
            if (!dtSourceDocu.Columns.Contains("C17")) dtSourceDocu.Columns.Add("C17", typeof(string));
            if (!dtSourceDocu.Columns.Contains("C15_GUBUN")) dtSourceDocu.Columns.Add("C15_GUBUN", typeof(string));
            if (!dtSourceDocu.Columns.Contains("YY_BAN")) dtSourceDocu.Columns.Add("YY_BAN", typeof(string));
            if (!dtSourceDocu.Columns.Contains("MM_BAN")) dtSourceDocu.Columns.Add("MM_BAN", typeof(string));
            if (!dtSourceDocu.Columns.Contains("DD_BAN")) dtSourceDocu.Columns.Add("DD_BAN", typeof(string));
            if (!dtSourceDocu.Columns.Contains("BEPA_AM_DR")) dtSourceDocu.Columns.Add("BEPA_AM_DR", typeof(string));
            if (!dtSourceDocu.Columns.Contains("D90")) dtSourceDocu.Columns.Add("D90", typeof(string));
            if (!dtSourceDocu.Columns.Contains("DR_A09")) dtSourceDocu.Columns.Add("DR_A09", typeof(string));
            if (!dtSourceDocu.Columns.Contains("DR_A07")) dtSourceDocu.Columns.Add("DR_A07", typeof(string));
            if (!dtSourceDocu.Columns.Contains("AM_DR_HANGLE")) dtSourceDocu.Columns.Add("AM_DR_HANGLE", typeof(string));

            // The A09 and A07 values come from the first credit line only and are applied to every
            // row below.
            DataRow[] drTemp = dtSourceDocu.Select("TP_DRCR = '2'");
            string strA09 = string.Empty, strA07 = string.Empty;
            if (drTemp.Length > 0)
            {
                strA09 = GetNMMNG(drTemp[0], "A09");
                strA07 = GetNMMNG(drTemp[0], "A07");
            }

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // _M.MergeBanH runs per row before the BANH_DT_ACCT value is read.
                _M.MergeBanH(dtSourceDocu, dtBANH, dr);
                // Any non-empty C15 marks the row as an account deposit.
                dr["C15_GUBUN"] = (D.GetString(dr["C15"]) != "") ? "계좌입금" : "";
                dr["C17"] = GetNMMNG(dr, "C17");
                // An eight-character date is split 4/2/2, so "12345678" gives YY_BAN "1234",
                // MM_BAN "56" and DD_BAN "78". Any other length leaves the three columns empty.
                if (D.GetString(dr["BANH_DT_ACCT"]) != "" && D.GetString(dr["BANH_DT_ACCT"]).Length == 8)
                {
                    dr["YY_BAN"] = D.GetString(dr["BANH_DT_ACCT"]).Substring(0, 4);
                    dr["MM_BAN"] = D.GetString(dr["BANH_DT_ACCT"]).Substring(4, 2);
                    dr["DD_BAN"] = D.GetString(dr["BANH_DT_ACCT"]).Substring(6, 2);
                }

                dr["AM_DR_HANGLE"] = "일금" + D.GetHangleAmt((decimal)dr["AM_DR"]);
                // BEPA_AM_DR gets the same wording as AM_DR_HANGLE, but only for negative debit
                // amounts.
                if (D.GetDecimal(dr["AM_DR"]) < 0) dr["BEPA_AM_DR"] = "일금" + D.GetHangleAmt((decimal)dr["AM_DR"]);
                string strD90 = GetNMMNG(dr, "D90");
                if (D.GetString(strD90) != "") dr["D90"] = strD90;
                // DR_A09 and DR_A07 are set only when the credit-side value was non-empty.
                if (D.GetString(strA09) != "") dr["DR_A09"] = strA09;
                if (D.GetString(strA07) != "") dr["DR_A07"] = strA07;
            }
            // This copy is taken after the loop, so dtsyrono7 includes every column and value
            // added above.
            dtsyrono7 = dtSourceDocu.Copy();

            #region 총집행액

            DataView dv = DtSourceDocu.DefaultView;
            // One entry per distinct document number, with each document becoming one or more rows
            // in dtsyrono6.
            DataTable dt = dv.ToTable(true, "NO_DOCU");
            Dictionary<string, decimal[]> dic_dr_cr;
            DataRow DtNewRow;
            int iCntDr, iCntCr, iCnt, iLoop;
            DataRow row;

            // Totals are looked up by NO_DOCU below, with index 0 read as the debit total and
            // index 1 as the credit total.
            dic_dr_cr = _M.GetSum(dtSourceDocu, "NO_DOCU", false, new string[] { "AM_DR", "AM_CR" });

            // The new table has the source columns plus four debit and four credit slots, the
            // totals and GUBUN.
            dtsyrono6 = dtSourceDocu.Clone();
            if (!dtsyrono6.Columns.Contains("AM_DR_SUM")) dtsyrono6.Columns.Add("AM_DR_SUM", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("AM_CR_SUM")) dtsyrono6.Columns.Add("AM_CR_SUM", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("AM_DR_SUM2")) dtsyrono6.Columns.Add("AM_DR_SUM2", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("AM_CR_SUM2")) dtsyrono6.Columns.Add("AM_CR_SUM2", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("Z_NM_ACCT1")) dtsyrono6.Columns.Add("Z_NM_ACCT1", typeof(string));
            if (!dtsyrono6.Columns.Contains("Z_NM_ACCT2")) dtsyrono6.Columns.Add("Z_NM_ACCT2", typeof(string));
            if (!dtsyrono6.Columns.Contains("Z_NM_ACCT3")) dtsyrono6.Columns.Add("Z_NM_ACCT3", typeof(string));
            if (!dtsyrono6.Columns.Contains("Z_NM_ACCT4")) dtsyrono6.Columns.Add("Z_NM_ACCT4", typeof(string));
            if (!dtsyrono6.Columns.Contains("Z_AM_DR1")) dtsyrono6.Columns.Add("Z_AM_DR1", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("Z_AM_DR2")) dtsyrono6.Columns.Add("Z_AM_DR2", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("Z_AM_DR3")) dtsyrono6.Columns.Add("Z_AM_DR3", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("Z_AM_DR4")) dtsyrono6.Columns.Add("Z_AM_DR4", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("Z_NM_4LEVEL1")) dtsyrono6.Columns.Add("Z_NM_4LEVEL1", typeof(string));
            if (!dtsyrono6.Columns.Contains("Z_NM_4LEVEL2")) dtsyrono6.Columns.Add("Z_NM_4LEVEL2", typeof(string));
            if (!dtsyrono6.Columns.Contains("Z_NM_4LEVEL3")) dtsyrono6.Columns.Add("Z_NM_4LEVEL3", typeof(string));
            if (!dtsyrono6.Columns.Contains("Z_NM_4LEVEL4")) dtsyrono6.Columns.Add("Z_NM_4LEVEL4", typeof(string));
            if (!dtsyrono6.Columns.Contains("Z_AM_CR1")) dtsyrono6.Columns.Add("Z_AM_CR1", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("Z_AM_CR2")) dtsyrono6.Columns.Add("Z_AM_CR2", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("Z_AM_CR3")) dtsyrono6.Columns.Add("Z_AM_CR3", typeof(decimal));
            if (!dtsyrono6.Columns.Contains("Z_AM_CR4")) dtsyrono6.Columns.Add("Z_AM_CR4", typeof(decimal));

            if (!dtsyrono6.Columns.Contains("AM_DR_SUM_HANGLE")) dtsyrono6.Columns.Add("AM_DR_SUM_HANGLE", typeof(string));
            if (!dtsyrono6.Columns.Contains("AM_CR_SUM_HANGLE")) dtsyrono6.Columns.Add("AM_CR_SUM_HANGLE", typeof(string));
            if (!dtsyrono6.Columns.Contains("GUBUN")) dtsyrono6.Columns.Add("GUBUN", typeof(decimal));

            foreach (DataRow dtRow in dt.Rows)
            {
                DataRow[] drDebit = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(dtRow["NO_DOCU"]) + "' AND TP_DRCR = '1'");
                DataRow[] drCredit = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(dtRow["NO_DOCU"]) + "' AND TP_DRCR = '2'");
                // The header row is the first credit line with a budget account. Without one, the
                // first credit line is used.
                DataRow[] drCreditBudget = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(dtRow["NO_DOCU"]) + "' AND TP_DRCR = '2' AND CD_BGACCT <> ''");
                if (drCreditBudget.Length > 0) row = drCreditBudget[0];
                else
                {
                    // Documents with no credit lines produce no row in dtsyrono6.
                    if (drCredit.Length < 1)
                    {
                        continue;
                    }

                    row = drCredit[0];
                }
                iCntDr = drDebit.Length;        // 차변
                iCntCr = drCredit.Length;       // 대변
                // The larger of the two line counts decides how many four-slot rows are needed.
                iCnt = iCntDr >= iCntCr ? iCntDr : iCntCr;
                // This is a ceiling division by four. For example, 3 debits and 6 credits give
                // iCnt 6 and two rows: the first holds debits 1–3 and credits 1–4, the second
                // credits 5–6. With zero lines there is still one row.
                iLoop = iCnt > 4 ? (iCnt + 3) / 4 : 1;
                int iCntDrTemp = 0, iCntCrTemp = 0;
                for (int i = 0; i < iLoop; i++)
                {
                    DtNewRow = dtsyrono6.NewRow();
                    // Every source column is copied from the header row. The target is indexed by
                    // Caption and the source by ColumnName.
                    foreach (DataColumn col in dtSourceDocu.Columns) DtNewRow[col.Caption] = row[col.ColumnName];
                    // GUBUN is the zero-based index of the row within its document.
                    DtNewRow["GUBUN"] = i;
                    for (int j = 1; j <= 4; j++)
                    {
                        // Each row takes up to four more debit lines. The running index keeps its
                        // place between rows, so no line is repeated.
                        if (iCntDrTemp + 1 > iCntDr) break;
                        DtNewRow["Z_NM_ACCT" + D.GetString(j)] = D.GetString(drDebit[iCntDrTemp]["NM_ACCT"]);
                        DtNewRow["Z_AM_DR" + D.GetString(j)] = D.GetDecimal(drDebit[iCntDrTemp++]["AM_DR"]);
                    }
                    for (int j = 1; j <= 4; j++)
                    {
                        if (iCntCrTemp + 1 > iCntCr) break;
                        // Credit slots hold the NM_4LEVEL name rather than the account name used
                        // on the debit side.
                        DtNewRow["Z_NM_4LEVEL" + D.GetString(j)] = D.GetString(drCredit[iCntCrTemp]["NM_4LEVEL"]);
                        DtNewRow["Z_AM_CR" + D.GetString(j)] = D.GetDecimal(drCredit[iCntCrTemp++]["AM_CR"]);
                    }
                    string strTemp = D.GetString(row["NO_DOCU"]);
                    DtNewRow["AM_DR_SUM"] = dic_dr_cr[strTemp][0];
                    DtNewRow["AM_CR_SUM"] = dic_dr_cr[strTemp][1];
                    // The SUM2 totals are set only on the document's last row and are zero
                    // elsewhere. The plain SUM columns repeat on every row.
                    DtNewRow["AM_DR_SUM2"] = (i + 1 == iLoop) ? dic_dr_cr[strTemp][0] : 0;
                    DtNewRow["AM_CR_SUM2"] = (i + 1 == iLoop) ? dic_dr_cr[strTemp][1] : 0;
                    DtNewRow["AM_DR_SUM_HANGLE"] = "일금" + D.GetHangleAmt(dic_dr_cr[strTemp][0]);
                    DtNewRow["AM_CR_SUM_HANGLE"] = "일금" + D.GetHangleAmt(dic_dr_cr[strTemp][1]);
                    dtsyrono6.Rows.Add(DtNewRow);
                }
            }

            #endregion
        }
    }
}
