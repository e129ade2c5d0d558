/*
 * Builds print-ready DataTables for specific voucher layouts from the voucher lines held in
 * dtSourceDocu, which must be loaded before any method here runs. Each method groups the source
 * lines by NO_DOCU, account or date using string row filters. It then either collapses each group
 * into summary rows, copies selected lines, or stamps page numbers onto rows produced by
 * DocuSetting or AcctSetting. Several results are stored in fields of the partial class, such as
 * dtixverel and dt미래엔, as well as returned, so a later call that uses the same field replaces the
 * earlier result. 투자자교육협의회전용 also adds columns to dtSourceDocu itself, and clones taken afterwards
 * carry them.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.ERPU;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        #region ▶ 드레곤플라이전용전표 영역

        /// <summary>
        /// Returns only an empty schema with a debit side (DR_ prefix) and a credit side (CR_
        /// prefix) on each row, each with account, amount, note and eight management-item names,
        /// followed by voucher header columns; no rows are filled here.
        /// </summary>
        internal DataTable CreateColDivDrCr()
        {
            DataTable dtReturn = new DataTable();
            dtReturn.Columns.Add("DR_CD_ACCT", typeof(string));
            dtReturn.Columns.Add("DR_NM_ACCT", typeof(string));
            dtReturn.Columns.Add("DR_AM_DR", typeof(decimal));
            dtReturn.Columns.Add("DR_NM_NOTE", typeof(string));
            dtReturn.Columns.Add("DR_NM_CD_MNGD1", typeof(string));
            dtReturn.Columns.Add("DR_NM_CD_MNGD2", typeof(string));
            dtReturn.Columns.Add("DR_NM_CD_MNGD3", typeof(string));
            dtReturn.Columns.Add("DR_NM_CD_MNGD4", typeof(string));
            dtReturn.Columns.Add("DR_NM_CD_MNGD5", typeof(string));
            dtReturn.Columns.Add("DR_NM_CD_MNGD6", typeof(string));
            dtReturn.Columns.Add("DR_NM_CD_MNGD7", typeof(string));
            dtReturn.Columns.Add("DR_NM_CD_MNGD8", typeof(string));
            dtReturn.Columns.Add("CR_CD_ACCT", typeof(string));
            dtReturn.Columns.Add("CR_NM_ACCT", typeof(string));
            dtReturn.Columns.Add("CR_AM_CR", typeof(decimal));
            dtReturn.Columns.Add("CR_NM_NOTE", typeof(string));
            dtReturn.Columns.Add("CR_NM_CD_MNGD1", typeof(string));
            dtReturn.Columns.Add("CR_NM_CD_MNGD2", typeof(string));
            dtReturn.Columns.Add("CR_NM_CD_MNGD3", typeof(string));
            dtReturn.Columns.Add("CR_NM_CD_MNGD4", typeof(string));
            dtReturn.Columns.Add("CR_NM_CD_MNGD5", typeof(string));
            dtReturn.Columns.Add("CR_NM_CD_MNGD6", typeof(string));
            dtReturn.Columns.Add("CR_NM_CD_MNGD7", typeof(string));
            dtReturn.Columns.Add("CR_NM_CD_MNGD8", typeof(string));
            dtReturn.Columns.Add("DT_WRITE", typeof(string));
            dtReturn.Columns.Add("DT_ACCT", typeof(string));
            dtReturn.Columns.Add("NO_DOCU", typeof(string));
            dtReturn.Columns.Add("NM_DEPT", typeof(string));
            dtReturn.Columns.Add("NO_ACCT", typeof(string));
            dtReturn.Columns.Add("NM_WRITE", typeof(string));
            dtReturn.Columns.Add("NM_COMPANY", typeof(string));
            dtReturn.Columns.Add("전표구분", typeof(string));
            dtReturn.Columns.Add("NM_PUMM", typeof(string));
            dtReturn.Columns.Add("ST_DOCU", typeof(string));
            
            return dtReturn;
        }

        #endregion

        /// <summary>
        /// ixverel전용 데이터생성
        /// </summary>
        internal DataTable 투자자교육협의회전용()
        {
            #region ▶ 증빙담당추가
            // The three EPDOCU columns are added to dtSourceDocu itself before it is cloned below,
            // so dtixverel inherits them and MergeEpdocu has columns to write into; the Contains
            // checks stop repeated calls from failing on duplicate column names.
            if (!dtSourceDocu.Columns.Contains("EPDOCU_ROW_ID"))
                dtSourceDocu.Columns.Add("EPDOCU_ROW_ID", typeof(string));
            if (!dtSourceDocu.Columns.Contains("EPDOCU_CD_EVID"))
                dtSourceDocu.Columns.Add("EPDOCU_CD_EVID", typeof(string));
            if (!dtSourceDocu.Columns.Contains("EPDOCU_NM_EVID"))
                dtSourceDocu.Columns.Add("EPDOCU_NM_EVID", typeof(string));

            DataView dvNO_DOCU = dtSourceDocu.DefaultView;
            // Distinct voucher numbers; this one list drives both the evidence lookup and the
            // per-voucher loop.
            DataTable dtNO_DOCU = dvNO_DOCU.ToTable(true, "NO_DOCU");
            //증빙담당
            DataTable dtEpdocu = SelectEpdocuPrintData(dtNO_DOCU);
            #endregion

            // Clone copies only the schema, so dtixverel starts empty on every call.
            dtixverel = dtSourceDocu.Clone();

            foreach (DataRow dr in dtNO_DOCU.Rows)
            {
                // Lines of one voucher ordered by NO_DOLINE; the pairing below depends on this
                // order because it reads the line right after each matched debit.
                DataTable dt = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'", "NO_DOLINE", DataViewRowState.CurrentRows).ToTable();
                string strFilter = "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND TP_DRCR = '1' AND CD_ACGRP LIKE '55%'";
                DataRow[] drs = dt.Select(strFilter, "NO_DOLINE");

                // A voucher with no debit line whose CD_ACGRP starts with 55 produces no output
                // row at all.
                if (drs.Length < 1) continue;

                // i is also advanced inside the body to consume the lines attached to a matched
                // debit, so those lines are never tested as candidates themselves.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Same test as the filter above: a debit line (TP_DRCR 1) in an account group
                    // beginning with 55 opens a new output row.
                    if (D.GetString(dt.Rows[i]["CD_ACGRP"]).Substring(0,2) == "55" && D.GetString(dt.Rows[i]["TP_DRCR"]) == "1")
                    {
                        DataRow row = dtixverel.NewRow();
                        //차변라인복사
                        foreach (DataColumn col in dtixverel.Columns)
                        {
                            if (dtSourceDocu.Columns.Contains(col.ColumnName))
                                row[col.ColumnName] = dt.Rows[i][col.ColumnName];
                        }
                        //차변라인중 원천세 정보확보
                        if (i < dt.Rows.Count - 1 && D.GetString(dt.Rows[i + 1]["CD_RELATION"]) == "30")
                        {
                            // When the line right after the debit has CD_RELATION 30, its debit
                            // amount becomes AM_TAXVAT and its NM_TAX is taken; the bounds test
                            // keeps i + 1 inside the table.
                            row["AM_TAXVAT"] = dt.Rows[i + 1]["AM_DR"];
                            row["NM_TAX"] = dt.Rows[i + 1]["NM_TAX"];

                            // Skipping the tax line here makes the credit scan below start after
                            // it.
                            i++;
                        }

                        // AM_CR copied from the debit line is reset so it accumulates only the
                        // credit lines that follow.
                        row["AM_CR"] = 0;
                        //대변복사
                        while (i < dt.Rows.Count - 1)
                        {
                            if (D.GetString(dt.Rows[i + 1]["TP_DRCR"]) == "2")
                            {
                                string strCompany = D.GetString(dt.Rows[i + 1]["NO_COMPANY_F"]);
                                // LN_PARTNER and C15 are overwritten for each credit line, so the
                                // last credit line in the run wins; the partner name carries
                                // NO_COMPANY_F in parentheses.
                                row["LN_PARTNER"] = dt.Rows[i + 1]["LN_PARTNER"] + "(" + strCompany + ")";
                                row["C15"] = dt.Rows[i + 1]["C15"];
                                row["AM_CR"] = D.GetDecimal(row["AM_CR"]) + D.GetDecimal(dt.Rows[i + 1]["AM_CR"]);
                            }
                            else
                                break;

                            // Consumed credit lines advance i, so the outer loop resumes at the
                            // first line after the run.
                            i++;
                        }

                        // One output row per matched debit line, so a voucher with two such debits
                        // yields two rows.
                        dtixverel.Rows.Add(row);
                    }
                }

            }

            //증빙담당 정보 삽입
            _M.MergeEpdocu(dtixverel, dtEpdocu);

            return dtixverel;
        }

         #region ▶ 미래엔전용
        
        /// <summary>
        /// Collapses all selected lines into one row per distinct account, with grand totals
        /// repeated on each row and a header string written into DT_ACCT.
        /// </summary>
        internal DataTable 미래엔전용1()
        {
            DataView dv = dtSourceDocu.DefaultView;
            DataTable dtTemp, dtTemp2;
            DataRow row;

            string q;
            DataTable dt, dt2, dt3;
            DataRow r;

            decimal dec차변합계, dec대변합계;
            string ST, ED, dt_acct;

            dtTemp = dv.ToTable(true, "DT_ACCT");//전표일자의 수를 파악

            // Only a selection with a single accounting date qualifies; otherwise the user sees a
            // message and null is returned, so callers must handle null.
            if (dtTemp.Rows.Count > 1)
            {
                Global.MainFrame.ShowMessage("묶음전표 인쇄요건에 해당되지 않는 전표가 있습니다.");
                return null;
            }
            
            dtTemp2 = dv.ToTable(true, "CD_ACCT"); //계정과목별 수를 파악


            // Clone gives the schema only, so AM_DR_SUM and AM_CR_SUM written below must already
            // be columns of dtSourceDocu, or the assignment throws.
            dt미래엔 = dtSourceDocu.Clone();

            foreach (DataRow drTemp2 in dtTemp2.Rows)
            {
                row = drTemp2;
                q = "CD_ACCT = '" + D.GetString(row["CD_ACCT"]) + "'";

                // All lines of this account, across every voucher in the selection.
                dt = new DataView(dtSourceDocu, q, "", DataViewRowState.CurrentRows).ToTable();
                dt2 = dt.DefaultView.ToTable(true, "LN_PARTNER");
                dt3 = dt.DefaultView.ToTable(true, "NM_NOTE");

                // The distinct tables above are built before this check, but their Rows[0] is read
                // only after it, when dt has at least one row.
                if (dt.Rows.Count < 1) continue;

                r = dt미래엔.NewRow();
                        
                foreach (DataColumn col in dt미래엔.Columns)
                {
                    // Columns that are not summed take the values of the account's first line.
                    if (dtSourceDocu.Columns.Contains(col.ColumnName))
                        r[col.ColumnName] = dt.Rows[0][col.ColumnName];
                }

                // With more than one distinct partner, the first is shown followed by " 외 ", the
                // count of the others and "건"; example: partners A, B and C give "A 외 2건". NM_NOTE
                // follows the same rule.
                r["LN_PARTNER"] = dt2.Rows.Count <= 1 ? D.GetString(dt2.Rows[0]["LN_PARTNER"]) : D.GetString(dt2.Rows[0]["LN_PARTNER"]) + " 외 " + (dt2.Rows.Count - 1) + "건";
                r["NM_NOTE"] = dt3.Rows.Count <= 1 ? D.GetString(dt3.Rows[0]["NM_NOTE"]) : D.GetString(dt3.Rows[0]["NM_NOTE"]) + " 외 " + (dt3.Rows.Count - 1) + "건";
                // Every row of dt already satisfies q, so these are plain sums of the account's
                // debit and credit amounts.
                r["AM_DR"] = dt.Compute("SUM(AM_DR)", q);
                r["AM_CR"] = dt.Compute("SUM(AM_CR)", q);
                dt미래엔.Rows.Add(r);
            }

            // Totals over the summary rows equal the totals of the whole selection and are copied
            // onto every row.
            dec차변합계 = D.GetDecimal(dt미래엔.Compute("SUM(AM_DR)", ""));
            dec대변합계 = D.GetDecimal(dt미래엔.Compute("SUM(AM_CR)", ""));
            // The lowest and highest voucher numbers in string order give the range printed on
            // each row.
            ST = D.GetString(dtSourceDocu.Compute("MIN(NO_DOCU)", ""));
            ED = D.GetString(dtSourceDocu.Compute("MAX(NO_DOCU)", ""));

            foreach (DataRow r2 in dt미래엔.Rows)
            {
                r = r2;
                r["AM_DR_SUM"] = dec차변합계;
                r["AM_CR_SUM"] = dec대변합계;
                dt_acct = D.GetString(r["DT_ACCT"]);

                // DT_ACCT is read before being overwritten, so the date part is the row's own.
                // Voucher numbers are split after their tenth character with a hyphen, and a
                // yyyyMMdd date becomes yyyy-MM-dd. NO_DOCU shorter than 10 characters or DT_ACCT
                // shorter than 8 makes Substring throw.
                r["DT_ACCT"] = ST.Substring(0, 10) + "-" + ST.Substring(10) + " ~ " + ED.Substring(0, 10) + "-" + ED.Substring(10) + " 회계일자 : " + dt_acct.Substring(0, 4) + "-" + dt_acct.Substring(4, 2) + "-" + dt_acct.Substring(6, 2);
            }

            return dt미래엔;
        }


        /// <summary>
        /// Lists individual lines only for the (DT_ACCT, CD_ACCT) pairs that occur on more than one
        /// line, the detail behind rows that a per-account summary merges.
        /// </summary>
        internal DataTable 미래엔부표()
        {
            DataTable dTable = dtSourceDocu.Clone();
            DataTable dtNO_DOCU;
            DataRow row, r;
            string q;

            dtNO_DOCU = dtSourceDocu.DefaultView.ToTable(true, new string[] { "DT_ACCT", "CD_ACCT" });

            // When every date and account pair has exactly one line, nothing would be listed, so
            // null is returned instead of an empty table.
            if (dtSourceDocu.Rows.Count == dtNO_DOCU.Rows.Count ) return null;

            row = null;
            DataRow[] rows = null;

            //같은 일자, 같은 계정의 전표가 여럿일 경우 다행으로 만든다.
            foreach (DataRow r1 in dtNO_DOCU.Rows)
            {
                r = r1;
                q = "DT_ACCT = '" + D.GetString(r["DT_ACCT"]) + "' AND CD_ACCT = '" + D.GetString(r["CD_ACCT"]) + "'";
                rows = dtSourceDocu.Select(q);

                // Pairs with a single line are skipped.
                if (rows.Length > 1)
                {
                    foreach (DataRow r2 in rows)
                    {
                        //ROW복사
                        row = dTable.NewRow();
                        // Only the listed fields are copied; other columns of the cloned schema
                        // stay null.
                        row["CD_ACCT"] = r2["CD_ACCT"];
                        row["NM_ACCT"] = r2["NM_ACCT"];
                        row["NM_ACHTEM"] = r2["NM_ACHTEM"];
                        row["NM_ACITEM"] = r2["NM_ACITEM"];
                        row["NO_DOCU"] = r2["NO_DOCU"];
                        row["AM_DR"] = r2["AM_DR"];
                        row["AM_CR"] = r2["AM_CR"];
                        row["NM_NOTE"] = r2["NM_NOTE"];

                        // Management slots 1 to 8 are copied in all four of their code and name
                        // columns.
                        for (int i = 1; i <= 8; i++)
                        {
                            row["CD_MNG" + i.ToString()] = r2["CD_MNG" + i.ToString()];
                            row["NM_MNG" + i.ToString()] = r2["NM_MNG" + i.ToString()];
                            row["NM_MNGD" + i.ToString()] = r2["NM_MNGD" + i.ToString()];
                            row["NM_CD_MNGD" + i.ToString()] = r2["NM_CD_MNGD" + i.ToString()];
                        }

                        row["LN_PARTNER"] = r2["LN_PARTNER"];
                        row["A03"] = r2["A03"];
                        row["A04"] = r2["A04"];
                        row["A05"] = r2["A05"];
                        row["A09"] = r2["A09"];
                        row["DT_START"] = r2["DT_START"];
                        row["CD_MNG"] = r2["CD_MNG"];
                        row["TP_TAX"] = r2["TP_TAX"];
                        row["NM_FUND"] = r2["NM_FUND"];
                        row["CD_CARD"] = r2["CD_CARD"];
                        row["NM_TAX"] = r2["NM_TAX"];
                        row["DT_ACCT"] = r2["DT_ACCT"];
                        row["NM_WRITE"] = r2["NM_WRITE"];
                        row["NM_DEPT"] = r2["NM_DEPT"];
                        row["전표구분"] = r2["전표구분"];

                        dTable.Rows.Add(row);
                    }
                }


            }

            return dTable;
        }

        /// <summary>
        /// Same summary as 미래엔전용1 but keyed per voucher and account. It has no single-date check
        /// and no grand totals, and DT_ACCT is left as copied from the first line.
        /// </summary>
        internal DataTable 미래엔전용2()
        {
            DataView dv = dtSourceDocu.DefaultView;
            DataTable dtTemp;

            string q;
            DataTable dt, dt2, dt3;
            DataRow r;

            dtTemp = dv.ToTable(true, new string[] { "NO_DOCU", "CD_ACCT" });

            dt미래엔 = dtSourceDocu.Clone();

            foreach (DataRow dr in dtTemp.Rows)
            {
                q = "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_ACCT = '" + D.GetString(dr["CD_ACCT"]) + "'";

                dt = new DataView(dtSourceDocu, q, "", DataViewRowState.CurrentRows).ToTable();
                dt2 = dt.DefaultView.ToTable(true, "LN_PARTNER");
                dt3 = dt.DefaultView.ToTable(true, "NM_NOTE");

                if (dt.Rows.Count < 1) continue;

                r = dt미래엔.NewRow();

                foreach (DataColumn col in dt미래엔.Columns)
                {
                    if (dtSourceDocu.Columns.Contains(col.ColumnName))
                        r[col.ColumnName] = dt.Rows[0][col.ColumnName];
                }

                r["LN_PARTNER"] = dt2.Rows.Count <= 1 ? D.GetString(dt2.Rows[0]["LN_PARTNER"]) : D.GetString(dt2.Rows[0]["LN_PARTNER"]) + " 외 " + (dt2.Rows.Count - 1) + "건";
                r["NM_NOTE"] = dt3.Rows.Count <= 1 ? D.GetString(dt3.Rows[0]["NM_NOTE"]) : D.GetString(dt3.Rows[0]["NM_NOTE"]) + " 외 " + (dt3.Rows.Count - 1) + "건";
                r["AM_DR"] = dt.Compute("SUM(AM_DR)", q);
                r["AM_CR"] = dt.Compute("SUM(AM_CR)", q);
                dt미래엔.Rows.Add(r);
            }

            return dt미래엔;
        }

        #endregion

        #region ▶ VelneLor전용

        /// <summary>
        /// Page numbering for the rows from DocuSetting: six lines per page, and each row receives
        /// "page/total" in DG_SEQ_NUM.
        /// </summary>
        internal DataTable 테크윈전용1()
        {
            int iMaxLine = 6;

            DataTable dtReturn = this.DocuSetting();
            if (dtReturn == null) return null;

            if (!dtReturn.Columns.Contains("DG_SEQ_NUM"))
                dtReturn.Columns.Add("DG_SEQ_NUM", typeof(string));

            // Voucher numbers come from dtSourceDocu, while the rows stamped are those of dtReturn
            // matched by NO_DOCU.
            DataView dv = dtSourceDocu.DefaultView;

            DataTable dtNO_DOCU = dv.ToTable(true, "NO_DOCU");

            foreach (DataRow dr in dtNO_DOCU.Rows)
            {
                string strFilter = "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'";
                DataRow[] drs = dtReturn.Select(strFilter);

                string strNO_DOCU = D.GetString(dr["NO_DOCU"]);
                int iPageCount = drs.Length;
                // Ceiling of lines divided by 6, at least 1. Example: 13 lines give 13 / 6 + 1 = 3
                // pages.
                if (drs.Length < iMaxLine) iPageCount = 1;
                else if (drs.Length % iMaxLine == 0)
                    iPageCount = drs.Length / iMaxLine;
                else
                    iPageCount = drs.Length / iMaxLine + 1;

                int iSEQ_NUM = 1;
                for (int i = 0; i < drs.Length; i++)
                {
                    if (i >= iMaxLine && i % iMaxLine == 0)
                        iSEQ_NUM++;

                    drs[i]["DG_SEQ_NUM"] = D.GetString(iSEQ_NUM) + "/" + D.GetString(iPageCount);
                }
            }

            return dtReturn;
        }

        /// <summary>
        /// Numbering for AcctSetting output, where each account within a voucher starts a new page
        /// of up to 15 lines.
        /// </summary>
        internal DataTable 테크윈전용2()
        {
            int iMaxLine = 15;

            DataTable dtReturn = this.AcctSetting();
            if (dtReturn == null) return null;

            if (!dtReturn.Columns.Contains("DG_SEQ_NUM"))
                dtReturn.Columns.Add("DG_SEQ_NUM", typeof(string));

            DataView dv = dtReturn.DefaultView;

            DataTable dt = dv.ToTable(true, "NO_DOCU");

            foreach (DataRow dr in dt.Rows)
            {
                string strFilter = "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'";

                DataRow[] drs = dtReturn.Select(strFilter);

                // Distinct accounts of the current voucher; their order sets the page order.
                DataTable dtCD_ACCT = new DataView(dtReturn, strFilter, "", DataViewRowState.CurrentRows).ToTable().DefaultView.ToTable(true, "CD_ACCT");

                int icnt = 1;
                // Total pages are one per account plus one for every further 15 lines of that
                // account, via (n - 1) / 15. Example: account A with 20 lines and B with 3 give 2
                // + 1 + 0 = 3.
                int iTotalCnt = dtCD_ACCT.Rows.Count;
                foreach (DataRow drCD_ACCT in dtCD_ACCT.Rows)
                {
                    string strFilter2 = strFilter + " AND CD_ACCT = '" + D.GetString(drCD_ACCT["CD_ACCT"]) + "'";
                    DataRow[] drs2 = dtReturn.Select(strFilter2);
                    if (drs2.Length % iMaxLine < 0) continue;
                    iTotalCnt = iTotalCnt + ((drs2.Length - 1) / iMaxLine);
                }

                // The second pass assigns the numbers, continuing from page 1 across accounts.
                foreach (DataRow drCD_ACCT in dtCD_ACCT.Rows)
                {
                    string strFilter2 = strFilter + " AND CD_ACCT = '" + D.GetString(drCD_ACCT["CD_ACCT"]) + "'";
                    DataRow[] drs2 = dtReturn.Select(strFilter2);
                    if (drs2.Length < 1) continue;

                    for (int i = 0; i < drs2.Length; i++)
                    {
                        if (i >= iMaxLine && i % iMaxLine == 0)
                            icnt++;

                        drs2[i]["DG_SEQ_NUM"] = D.GetString(icnt) + "/" + D.GetString(iTotalCnt);
                    }

                    // After each account the counter moves on so the next account begins a fresh
                    // page, giving B "3/3".
                    icnt++;
                }
            }

            return dtReturn;
        }

        #endregion

        #region ▶ 이지바이오전용

        /// <summary>
        /// Keeps only debit lines (TP_DRCR 1), in source order.
        /// </summary>
        internal DataTable 이지바이오정산결의서()
        {
            DataTable dt = new DataView(dtSourceDocu, "TP_DRCR = '1'", "", DataViewRowState.CurrentRows).ToTable();
            return dt;
        }

        /// <summary>
        /// Produces one row per non-73 line of each voucher, each carrying voucher-level tax,
        /// excluded amount and bank details.
        /// </summary>
        internal DataTable 이지바이오입금결의서_현업용_73제외()
        {
            dt이지바이오입금결의서_현업용_73제외 = dtSourceDocu.Clone();
            if (!dt이지바이오입금결의서_현업용_73제외.Columns.Contains("TAX_AM_ADDTAX_30"))
            {
                // Added without a type, so this column holds the tax amount as a string.
                dt이지바이오입금결의서_현업용_73제외.Columns.Add("TAX_AM_ADDTAX_30");
            }
            if (!dt이지바이오입금결의서_현업용_73제외.Columns.Contains("AM_DR_SUM"))
            {
                dt이지바이오입금결의서_현업용_73제외.Columns.Add("AM_DR_SUM", typeof(decimal));
            }

            DataView dv = dtSourceDocu.DefaultView;
            DataTable dtNO_DOCU = dv.ToTable(true, "NO_DOCU");

            DataTable dt = null, dt2 = null, dt3 = null;

            decimal dec총합계 = 0, dec부가세 = 0, dec제외금액 = 0;

            // Vouchers come from dtGroup, not from the distinct list built above, so dtGroup must
            // already hold a NO_DOCU column listing the vouchers wanted.
            foreach (DataRow drNO_DOCU in dtGroup.Rows)
            {
                #region ▶ 제외전표 생성 및 부가세 구하기
                dt = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drNO_DOCU["NO_DOCU"]) + "' AND TP_DRCR = '1' AND CD_ACTYPE <> '73' ", "", DataViewRowState.CurrentRows).ToTable();
                dt2 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drNO_DOCU["NO_DOCU"]) + "' AND TP_DRCR = '2'", "", DataViewRowState.CurrentRows).ToTable();
                // dt3 holds the voucher's lines from either side whose CD_ACTYPE is not 73; these
                // are the rows copied out.
                dt3 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drNO_DOCU["NO_DOCU"]) + "' AND CD_ACTYPE <> '73' ", "", DataViewRowState.CurrentRows).ToTable();
                DataTable dtTemp3 = dt2.DefaultView.ToTable("CD_PARTNER");
                dec총합계 = 0;
                dec부가세 = 0;
                // The voucher's VAT is the debit plus credit amounts of its CD_RELATION 30 lines,
                // so a tax line on either side counts.
                dec부가세 = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU = '" + D.GetString(drNO_DOCU["NO_DOCU"]) + "' AND CD_RELATION = '30'"))
                    + D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", "NO_DOCU = '" + D.GetString(drNO_DOCU["NO_DOCU"]) + "' AND CD_RELATION = '30'"));// 부가세 계산
                dec총합계 = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU = '" + D.GetString(drNO_DOCU["NO_DOCU"]) + "' "));//총합계 계산
                // Debit total of the CD_ACTYPE 73 lines, the lines left out of the output; it is
                // written into AM_DR_SUM.
                dec제외금액 = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU = '" + D.GetString(drNO_DOCU["NO_DOCU"]) + "' AND CD_ACTYPE = '73'"));

                foreach (DataRow drRow3 in dt3.Rows)
                {
                    // Lines with CD_RELATION 73 are also left out, on top of the CD_ACTYPE filter.
                    if (D.GetString(drRow3["CD_RELATION"]) != "73")
                    {
                        //ROW copy
                        DataRow row = dt이지바이오입금결의서_현업용_73제외.NewRow();
                        foreach (DataColumn col in dt이지바이오입금결의서_현업용_73제외.Columns)
                        {
                            if (dtSourceDocu.Columns.Contains(col.ColumnName))
                                row[col.ColumnName] = drRow3[col.ColumnName];
                        }

                        // Partner, bank and deposit details come from the voucher's first non-73
                        // line, so all rows of a voucher show the same values. NM_BANK and
                        // NM_DEPOSIT are taken from the _2 columns, and NO_DEPOSIT comes from C15.
                        string strC15 = D.GetString(dt3.Rows[0]["C15"]);

                        row["TAX_AM_ADDTAX_30"] = dec부가세;
                        row["DT_END"] = dt3.Rows[0]["DT_END"];
                        row["LN_PARTNER"] = dt3.Rows[0]["LN_PARTNER"];
                        row["NM_BANK"] = dt3.Rows[0]["NM_BANK_2"];
                        row["NO_DEPOSIT"] = strC15;
                        row["NM_DEPOSIT"] = dt3.Rows[0]["NM_DEPOSIT_2"];
                        row["AM_DR_SUM"] = dec제외금액;
                        dt이지바이오입금결의서_현업용_73제외.Rows.Add(row);
                    }
                }
                #endregion
            }

            // Marks all added rows as unchanged before returning.
            dt이지바이오입금결의서_현업용_73제외.AcceptChanges();
            return dt이지바이오입금결의서_현업용_73제외;
        }

        #endregion

        #region ▶ KRCC전용

        /// <summary>
        /// Splits each voucher into pages of five lines, shifts the management items when one of
        /// them is A06, and adds page numbers and per-page subtotals.
        /// </summary>
        internal DataTable KRCC전용()
        {
            // Clone and then Copy yields an empty table with the source schema, separate from
            // dtSourceDocu.
            DataTable dtReturn = dtSourceDocu.Clone().Copy();
            if (!dtReturn.Columns.Contains("CNT")) dtReturn.Columns.Add("CNT", typeof(int));
            if (!dtReturn.Columns.Contains("AM_DR_SUB")) dtReturn.Columns.Add("AM_DR_SUB", typeof(decimal));
            if (!dtReturn.Columns.Contains("AM_CR_SUB")) dtReturn.Columns.Add("AM_CR_SUB", typeof(decimal));
            if (!dtReturn.Columns.Contains("SEQ_NUM")) dtReturn.Columns.Add("SEQ_NUM", typeof(string));
            if (!dtReturn.Columns.Contains("DT_NO_ACCT")) dtReturn.Columns.Add("DT_NO_ACCT", typeof(string));

            DataTable dtTemp = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU");

            foreach (DataRow row in dtTemp.Rows)
            {
                string strFilter = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'";
                DataTable dtTemp2 = new DataView(dtSourceDocu, strFilter, "", DataViewRowState.CurrentRows).ToTable();

                int iLineCnt = dtTemp2.Rows.Count;
                int iMaxLine = 5;
                int iPageCnt = 0;
                if (iLineCnt < iMaxLine) iPageCnt = 1;
                else if (iLineCnt % iMaxLine == 0)
                    iPageCnt = iLineCnt / iMaxLine;
                else
                    iPageCnt = iLineCnt / iMaxLine + 1;

                int iIdx = 0;
                for (int i = 1; i <= iPageCnt; i++)
                {
                    // j counts page slots, but a row is added only while source lines remain, so
                    // the last page is not padded with blank rows.
                    for (int j = 0; j < iMaxLine; j++)
                    {
                        DataRow dr = dtReturn.NewRow();
                        if (iIdx < dtTemp2.Rows.Count)
                        {
                            #region ▶ 현재상계 사업장 확인 숫자
                            // iPlant is the first management slot (1–8) whose code is A06, or 0
                            // when there is none.
                            int iPlant = 0;

                            if (D.GetString(dtTemp2.Rows[iIdx]["CD_MNG1"]) == "A06") iPlant = 1;
                            else if (D.GetString(dtTemp2.Rows[iIdx]["CD_MNG2"]) == "A06") iPlant = 2;
                            else if (D.GetString(dtTemp2.Rows[iIdx]["CD_MNG3"]) == "A06") iPlant = 3;
                            else if (D.GetString(dtTemp2.Rows[iIdx]["CD_MNG4"]) == "A06") iPlant = 4;
                            else if (D.GetString(dtTemp2.Rows[iIdx]["CD_MNG5"]) == "A06") iPlant = 5;
                            else if (D.GetString(dtTemp2.Rows[iIdx]["CD_MNG6"]) == "A06") iPlant = 6;
                            else if (D.GetString(dtTemp2.Rows[iIdx]["CD_MNG7"]) == "A06") iPlant = 7;
                            else if (D.GetString(dtTemp2.Rows[iIdx]["CD_MNG8"]) == "A06") iPlant = 8;
                            #endregion

                            foreach (DataColumn col in dtReturn.Columns)
                            {
                                if (dtTemp2.Columns.Contains(col.ColumnName))
                                {
                                    // Only eight-character NM_MNGDn and CD_MNGDn columns are
                                    // shifted; NM_CD_MNGDn is longer and is copied unchanged. Slot
                                    // n takes slot n + iPlant when that is at most 8, otherwise
                                    // keeps its own value, and slot 8 is blanked. Example with
                                    // iPlant 2: slot 1 takes slot 3, slot 6 takes slot 8, slot 7
                                    // keeps slot 7 and slot 8 becomes empty.
                                    if ((col.ColumnName.Contains("NM_MNGD") || col.ColumnName.Contains("CD_MNGD")) && col.ColumnName.Length == 8 && iPlant > 0)
                                    {
                                        int iNo = D.GetInt(Regex.Replace(col.ColumnName, @"\D", ""));
                                        string strColName = (iPlant + iNo) <= 8 ? col.ColumnName.Substring(0, 7) + D.GetString(iPlant + iNo) : col.ColumnName;
                                        dr[col.ColumnName] = iNo == 8 ? "" : dtTemp2.Rows[iIdx][strColName]; //현재상계 정보 조회
                                    }
                                    else if (col.ColumnName.Contains("NM_MNG") && col.ColumnName.Length == 7 && iPlant > 0)
                                    {
                                        // Seven-character NM_MNGn columns follow the same shift;
                                        // CD_MNGn names do not contain NM_MNG and are copied as
                                        // they are.
                                        int iNo = D.GetInt(Regex.Replace(col.ColumnName, @"\D", ""));
                                        string strColName = (iPlant + iNo) <= 8 ? col.ColumnName.Substring(0, 6) + D.GetString(iPlant + iNo) : col.ColumnName;
                                        dr[col.ColumnName] = iNo == 8 ? "" : dtTemp2.Rows[iIdx][strColName]; //현재상계 정보 조회
                                    }
                                    else
                                        dr[col.ColumnName] = dtTemp2.Rows[iIdx][col.ColumnName];
                                }
                            }
                            // Header values come from the voucher's first line, so every row of it
                            // shows the same voucher number and date.
                            dr["NO_DOCU"] = dtTemp2.Rows[0]["NO_DOCU"];
                            // CNT is the page number, used below to group rows for subtotals.
                            dr["CNT"] = i;
                            dr["SEQ_NUM"] = D.GetString(i) + "/" + D.GetString(iPageCnt);
                            string strDT_ACCT1 = D.GetString(dtTemp2.Rows[0]["DT_ACCT"]);
                            // An eight-character DT_ACCT becomes yyyy/MM/dd; other lengths are
                            // used unchanged.
                            if (strDT_ACCT1.Length == 8)
                                strDT_ACCT1 = strDT_ACCT1.Substring(0, 4) + "/" + strDT_ACCT1.Substring(4, 2) + "/" + strDT_ACCT1.Substring(6, 2);

                            // DT_NO_ACCT is filled only when ST_DOCU is 2, and then joins the date
                            // with NO_ACCT.
                            if (D.GetString(dtTemp2.Rows[0]["ST_DOCU"]) == "2")
                                dr["DT_NO_ACCT"] = strDT_ACCT1 + "-" + dtTemp2.Rows[0]["NO_ACCT"];
                            iIdx++;
                            dtReturn.Rows.Add(dr);
                        }
                    }
                }
            }

            //전표 페이지별 합계 구하기
            DataView dvCNT = dtReturn.DefaultView;
            // Distinct voucher and page pairs, one subtotal for each printed page.
            DataTable dtCNT = dvCNT.ToTable(true, new string[] { "NO_DOCU", "CNT" });

            foreach (DataRow row in dtCNT.Rows)
            {
                string CNT = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND CNT = '" + D.GetString(row["CNT"]) + "'";

                DataTable dt1 = new DataView(dtReturn, CNT, "", DataViewRowState.CurrentRows).ToTable();
                DataRow[] drs = dtReturn.Select(CNT);

                // Sums are taken from a copy of the page's rows and written onto the matching rows
                // of dtReturn found with the same filter. Example: page lines of 100 and 200 put
                // AM_DR_SUB 300 on both.
                decimal dec차변합계 = D.GetDecimal(dt1.Compute("SUM(AM_DR)", ""));
                decimal dec대변합계 = D.GetDecimal(dt1.Compute("SUM(AM_CR)", ""));

                foreach (DataRow drRow in drs)
                {
                    drRow["AM_DR_SUB"] = dec차변합계;
                    drRow["AM_CR_SUB"] = dec대변합계;
                }
            }

            // Marks every built row as unchanged before the table is returned.
            dtReturn.AcceptChanges();
            return dtReturn;
        }
        #endregion
    }
}
