/*
 * Runs company-specific post-processing on the voucher print data before it is printed. Each
 * routine edits the source voucher table (reached as dtSourceDocu or DtSourceDocu) in place, swaps
 * in a re-sorted copy of it, or builds a secondary table or view from it: dtSHIT, dtTORRADOR,
 * dt반제리스트, dtTALVANOR, dtCALNONO, dtBRIROVIO or dtSourceDocuView. Several routines hand row-level
 * work to the helper _M, for management items, notes, tax merging, line lookup and debit/credit
 * pairing. None of these routines calls another one. Routines that add columns without first
 * checking Contains can run only once on a given table instance, because DataColumnCollection.Add
 * throws on a duplicate name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Duzon.Common.Forms;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        #region - 회사별 처리 로직

        #region - 웰리브전표 talnerex(0101)-talnerex
        /// <summary>
        /// Adds two display columns and fills them with trimmed copies of the voucher number and
        /// the amount-in-words. Columns.Add is called without a check, so running this twice on the
        /// same table throws.
        /// </summary>
        private void 웰리브전표()
        {
            this.dtSourceDocu.Columns.Add("NO_DOCU1", typeof(string));
            this.dtSourceDocu.Columns.Add("AM_DR_SUM_HANGLE1", typeof(string));

            for (int i = 0; i < this.dtSourceDocu.Rows.Count; i++)
            {
                // Replace removes every "FI" in the string, not only a leading one. For example
                // "FI0001" becomes "0001".
                this.dtSourceDocu.Rows[i]["NO_DOCU1"] = D.GetString(this.dtSourceDocu.Rows[i]["NO_DOCU"]).Replace("FI", "");
                // Strips "원정" from the amount spelled in words, wherever it appears.
                this.dtSourceDocu.Rows[i]["AM_DR_SUM_HANGLE1"] = D.GetString(this.dtSourceDocu.Rows[i]["AM_DR_SUM_HANGLE"]).Replace("원정", "");
            }

        }
        #endregion

        #region - 백광산업전표 syrorio(0301)-syrorio


        /// <summary>
        /// Does nothing, so the source table is printed unchanged.
        /// </summary>
        private void 백광산업전표()
        {
        }
        #endregion

        #region - 대유에이텍전표 privonex(0501)-caldeza

        /// <summary>
        /// Packs the non-empty management items NM_MNGD1..8 of each row into NM_MNGD1..4, keeping
        /// their order. For example, values in slots 2, 5 and 7 end up in slots 1, 2 and 3, and
        /// slot 4 is blanked. Slots 5..8 are never rewritten.
        /// </summary>
        private void 대유에이텍전표()
        {
            // Slots 1..4 are used and slot 0 is never touched. The array is reused across rows, so
            // it is cleared after each write-back.
            string[] arrMng = new string[5];
            int j;
            for (int i = 0; i < this.dtSourceDocu.Rows.Count; i++)
            {
                // Puts a line break before each "(" so the bracketed part prints on its own line.
                // For example "A(B)" becomes "A\r\n(B)".
                dtSourceDocu.Rows[i]["NM_ACCT"] = D.GetString(dtSourceDocu.Rows[i]["NM_ACCT"]).Replace("(", "\r\n(");

                j = 1;
                for (int ix = 1; ix <= 8; ix++)
                {
                    // DBNull.ToString() returns "", so null items are skipped like empty ones.
                    if (this.dtSourceDocu.Rows[i]["NM_MNGD" + ix.ToString()].ToString() != "")
                    {
                        arrMng[j] = (string)this.dtSourceDocu.Rows[i]["NM_MNGD" + ix.ToString()];
                        j = j + 1;
                        // Stops after four items have been collected, since only four target slots
                        // exist.
                        if (j >= 5) { break; }
                    }
                }

                for (int ix = 1; ix <= 4; ix++)
                {
                    // Writes back slots 1..4 and clears each one, so a value from one row cannot
                    // leak into the next.
                    this.dtSourceDocu.Rows[i]["NM_MNGD" + ix.ToString()] = arrMng[ix];
                    arrMng[ix] = "";
                }
            }
        }
        #endregion

        #region - galmedor obsazo][galmedor(0517)-quabevio
        private void galmedor()
        {
            //양쪽 선수금을 구해서...
            dtSHIT = dtSourceDocu.Copy();

            // Select takes a snapshot array, so the rows can be deleted without disturbing the
            // enumeration.
            DataRow[] insDelRow = dtSHIT.Select("AM_CR = 0");
            foreach (DataRow r in insDelRow)
            {
                r.Delete();
            }
            // Removes the deleted rows for good. Without this, the next loop would meet Deleted
            // rows, and reading CD_ACCT from a Deleted row throws.
            dtSHIT.AcceptChanges();

            foreach (DataRow r in dtSHIT.Rows)
            {
                // This empty branch keeps the row: the rows are Unchanged at this point, so only
                // the else branch marks one Deleted. The prefix tests run before the exact-code
                // test.
                if (D.GetString(D.GetString(r["CD_ACCT"]).Substring(0, 8)) == "31003010")
                {

                }
                else if (D.GetString(D.GetString(r["CD_ACCT"]).Substring(0, 8)) == "32011010")
                {
                    continue;
                }
                else if (D.GetString(D.GetString(r["CD_ACCT"]).Substring(0, 6)) == "310110")
                {
                    continue;
                }
                else if (D.GetString(r["CD_ACCT"]) == "320210000" || D.GetString(r["CD_ACCT"]) == "310070000")
                {
                    continue;
                }
                else
                {
                    // Delete on an Unchanged row only marks it Deleted. The row stays in Rows, so
                    // the foreach keeps going, and the AcceptChanges below removes it.
                    r.Delete();
                }
            }
            dtSHIT.AcceptChanges();

            dtSHIT.Columns.Add("NO_DOCU1", typeof(string));
            int serial;

            serial = 0;
            // Numbers follow the row order left after the removals. For example, three kept rows
            // get "1", "2" and "3".
            foreach (DataRow r in dtSHIT.Rows)
            {
                serial++;
                r["NO_DOCU1"] = D.GetString(serial);
            }
            dtSHIT.AcceptChanges();


        }
        #endregion

        #region - 모나미전표 alrenix(0430)-alrenix
        /// <summary>
        /// Reformats management items by their code. A C01 value of length 10 becomes 3-2-5 with
        /// dashes, for example "1234567890" becomes "123-45-67890". A B21, B22 or B23 value of
        /// length 8 becomes 4/2/2 with slashes, for example "12345678" becomes "1234/56/78". It
        /// then builds DtDocu영제외 without the all-zero lines.
        /// </summary>
        private void 모나미전표()
        {
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                for (int ix = 1; ix <= 8; ix++)
                {
                    // 거래처코드 포맷셋 000-00-00000
                    if (D.GetString(r["CD_MNG" + D.GetString(ix)]) == "C01"
                        && D.GetString(r["NM_MNGD" + D.GetString(ix)]).Length == 10)
                    {
                        r["NM_MNGD" + D.GetString(ix)] = D.GetString(r["NM_MNGD" + D.GetString(ix)]).Substring(0, 3)
                            + "-" + D.GetString(r["NM_MNGD" + D.GetString(ix)]).Substring(3, 2)
                            + "-" + D.GetString(r["NM_MNGD" + D.GetString(ix)]).Substring(5, 5);
                    }

                    // 회전어음 일자 포멧셋 0000/00/00
                    if ((D.GetString(r["CD_MNG" + D.GetString(ix)]) == "B21"
                        || D.GetString(r["CD_MNG" + D.GetString(ix)]) == "B22"
                        || D.GetString(r["CD_MNG" + D.GetString(ix)]) == "B23")
                        && D.GetString(r["NM_MNGD" + D.GetString(ix)]).Length == 8)
                    {
                        r["NM_MNGD" + D.GetString(ix)] = D.GetString(r["NM_MNGD" + D.GetString(ix)]).Substring(0, 4)
                            + "/" + D.GetString(r["NM_MNGD" + D.GetString(ix)]).Substring(4, 2)
                            + "/" + D.GetString(r["NM_MNGD" + D.GetString(ix)]).Substring(6, 2);
                    }
                }

            }
            // Keeps a row when either amount is non-zero, so only lines with both amounts zero are
            // dropped. The result is a detached copy, and the source table keeps those lines.
            DtDocu영제외 = new DataView(DtSourceDocu, "AM_DR <> 0 OR AM_CR <> 0", string.Empty, DataViewRowState.CurrentRows).ToTable();

        }
        #endregion

        #region - 세일여행사전표 lorritec(0426)-세일

        /// <summary>
        /// Adds eight NM_MNGD_NEW columns and CD_DEPOSIT_NM_BANK, then fills them on every row from
        /// _M.GetMNGD using the codes A06 and A02. Checking NM_MNGD_NEW1 alone guards all nine Add
        /// calls, so those columns have to be added together.
        /// </summary>
        private void 세일여행사전표()
        {
            if (!dtSourceDocu.Columns.Contains("NM_MNGD_NEW1"))
            {
                DtSourceDocu.Columns.Add("NM_MNGD_NEW1", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW2", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW3", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW4", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW5", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW6", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW7", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW8", typeof(string));
                DtSourceDocu.Columns.Add("CD_DEPOSIT_NM_BANK", typeof(string));
            }

            List<string> lstMngd = null;

            List<string> reqCd = new List<string>();
            reqCd.Add("A06");   //사업자번호
            reqCd.Add("A02");   //거래처명

            foreach (DataRow r in DtSourceDocu.Rows)
            {
                r["TP_DOCU_NM"] = D.GetString(r["TP_DOCU_NM"]);

                // The combined deposit/bank text is set only when NO_DEPOSIT is non-empty.
                // Otherwise CD_DEPOSIT_NM_BANK keeps whatever it already holds.
                if (D.GetString(r["NO_DEPOSIT"]) != string.Empty)
                    r["CD_DEPOSIT_NM_BANK"] = D.GetString(r["NO_DEPOSIT"]) + "/" + D.GetString(r["NM_BANK_PARTNER"]);

                lstMngd = _M.GetMNGD(r, reqCd);

                // i indexes the list and k is the one-based column suffix, and the two advance
                // together. The list has to hold no more than eight entries, because only
                // NM_MNGD_NEW1..8 exist.
                for (int i = 0, k = 1; i < lstMngd.Count; i++, k++)
                    r["NM_MNGD_NEW" + k.ToString()] = lstMngd[i];
            }
        }
        #endregion

        #region - 오렌지전표 pridadex(0502)-오렌지
        /// <summary>
        /// Attaches voucher notes, sets a title by voucher type, stamps the login company name, and
        /// builds a print-ready note. When _cd_pc is "0", notes are matched through a DOCU_NO_DOCU
        /// key copied from NO_DOCU on the note table. For any other _cd_pc, _M.MergeNote does the
        /// merging.
        /// </summary>
        private void 오렌지전표()
        {
            if (!dtSourceDocu.Columns.Contains("NM_COMP"))
                DtSourceDocu.Columns.Add("NM_COMP", typeof(string));

            if (!dtSourceDocu.Columns.Contains("DTL_NOTE"))
                DtSourceDocu.Columns.Add("DTL_NOTE", typeof(string));

            if (_cd_pc == "0")
                if (!DtNote.Columns.Contains("DOCU_NO_DOCU"))
                    DtNote.Columns.Add("DOCU_NO_DOCU", typeof(string));

            if (!dtSourceDocu.Columns.Contains("NM_DOCU_NOTE"))
                dtSourceDocu.Columns.Add("NM_DOCU_NOTE", typeof(string));

            DataRow r;

            if (_cd_pc == "0")
            {
                // Copies NO_DOCU into DOCU_NO_DOCU on the note table, so the Select below can
                // filter on the same column name that the source rows carry.
                foreach (DataRow row in DtNote.Rows)
                {
                    r = row;
                    r["DOCU_NO_DOCU"] = r["NO_DOCU"];
                }
            }

            foreach (DataRow row in DtSourceDocu.Rows)
            {
                r = row;

                if (_cd_pc == "0")
                {
                    // Reads DOCU_NO_DOCU from the source row, so the source table has to carry
                    // that column. Only the first matching note is used.
                    DataRow[] rowNote = dtNote.Select("DOCU_NO_DOCU = '" + D.GetString(r["DOCU_NO_DOCU"]) + "'");

                    if (rowNote != null && rowNote.Length > 0)
                        r["NM_DOCU_NOTE"] = rowNote[0]["NM_DOCU_NOTE"];
                }
                else
                    _M.MergeNote(DtSourceDocu, DtNote, r);
                // CD_DOCU "13" gets the expense-resolution title and every other code gets the
                // general title.
                if (r["CD_DOCU"].ToString() == "13")
                    r["TITLE"] = "지  출  결  의  서(전표)";
                else
                    r["TITLE"] = "일 반  전 표";

                r["NM_COMP"] = Global.MainFrame.LoginInfo.CompanyName;

                // Converts LF to CRLF, so each line break of the note shows in the printed text.
                r["DTL_NOTE"] = D.GetString(r["NM_DOCU_NOTE"]).Replace("\n", "\r\n");
            }
        }

        #endregion

        #region - 대진공업전표 jalvinor(0281)-jalvinor
        /// <summary>
        /// Fills NM_MNGD_NEW1..8 from _M.GetMNGD with codes A06 and A02, and joins deposit and bank
        /// into CD_DEPOSIT_NM_BANK. It works the same as the earlier NM_MNGD_NEW routine but leaves
        /// TP_DOCU_NM untouched.
        /// </summary>
        private void 대진공업전표()
        {

            if (!dtSourceDocu.Columns.Contains("NM_MNGD_NEW1"))
            {
                DtSourceDocu.Columns.Add("NM_MNGD_NEW1", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW2", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW3", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW4", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW5", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW6", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW7", typeof(string));
                DtSourceDocu.Columns.Add("NM_MNGD_NEW8", typeof(string));
                DtSourceDocu.Columns.Add("CD_DEPOSIT_NM_BANK", typeof(string));
            }

            List<string> lstMngd = null;

            List<string> reqCd = new List<string>();
            reqCd.Add("A06");   //사업자번호
            reqCd.Add("A02");   //거래처명

            foreach (DataRow r in DtSourceDocu.Rows)
            {
                if (D.GetString(r["NO_DEPOSIT"]) != string.Empty)
                    r["CD_DEPOSIT_NM_BANK"] = D.GetString(r["NO_DEPOSIT"]) + "/" + D.GetString(r["NM_BANK_PARTNER"]);
                lstMngd = _M.GetMNGD(r, reqCd);

                // Only NM_MNGD_NEW1..8 exist, so the list from GetMNGD has to hold at most eight
                // entries.
                for (int i = 0, k = 1; i < lstMngd.Count; i++, k++)
                    r["NM_MNGD_NEW" + k.ToString()] = lstMngd[i];
            }
        }
        #endregion

        #region - 지수씨앤지전표 alvonor(0409)-alvonor
        /// <summary>
        /// Replaces the field with a new table sorted by voucher and line. Any other object still
        /// holding the old table keeps the unsorted rows. ASC applies only to NO_DOLINE, but
        /// NO_DOCU sorts ascending by default anyway.
        /// </summary>
        private void 지수씨앤지전표()
        {
            dtSourceDocu = new DataView(DtSourceDocu, "", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
        }
        #endregion

        #region - 대신정보통신전표 대신(0619)-norlebex
        /// <summary>
        /// Builds dtTORRADOR with one row per voucher: the line that _M.GetMaxDoline returns for
        /// the "1" argument and the MIN option. That row is found through a composite key on
        /// voucher and line.
        /// </summary>
        private void 대신정보통신전표()
        {
            // Setting this key throws if any NO_DOCU/NO_DOLINE pair repeats, and Rows.Find below
            // depends on it.
            dtSourceDocu.PrimaryKey = new DataColumn[] { dtSourceDocu.Columns["NO_DOCU"], dtSourceDocu.Columns["NO_DOLINE"] };

            // Clone copies the schema only, so dtTORRADOR starts empty.
            dtTORRADOR = dtSourceDocu.Clone();

            List<string> docuList = new List<string>();

            foreach (DataRow r in dtSourceDocu.Rows)
            {
                string docu = D.GetString(r["NO_DOCU"]);
                // docuList ensures each voucher is imported only once, however many lines it has.
                if (docuList.Contains(docu))
                    continue;

                int doline = _M.GetMaxDoline(dtSourceDocu, docu, "1", R_FI_DOCU_METHOD.MaxMin.MIN);
                DataRow sourceRow = dtSourceDocu.Rows.Find(new object[] { docu, doline });

                dtTORRADOR.ImportRow(sourceRow);

                docuList.Add(docu);
            }

            return;
        }
        #endregion

        #region - CBS전표 velremex(0209)-GARNOVO
        /// <summary>
        /// Calls _M.MegerTax once for every source row, passing the tax table.
        /// </summary>
        private void CBS전표()
        {
            foreach (DataRow r in dtSourceDocu.Rows)
            {
                _M.MegerTax(dtSourceDocu, dtSourceTax, r);
            }
        }
        #endregion

        #region - 타임홀딩스전표 mibenia(0506)-mibenia
        /// <summary>
        /// Replaces the field with a copy sorted by account date, account number, voucher and line.
        /// </summary>
        private void 타임홀딩스전표()
        {
            dtSourceDocu = new DataView(DtSourceDocu, "", "DT_ACCT, NO_ACCT, NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
        }
        #endregion

        #region - 한화투자신탁전표 gartania(0510)-gartania
        /// <summary>
        /// Copies the account and note of debit lines into DR_ columns. It then builds dt반제리스트 from
        /// the opposite-side lines of vouchers that contain a line with TP_ACAREA '4' and ST_BAN
        /// '1', tags those lines with the flagged account, and puts one subtotal per group. Finally
        /// it sets up a view of the source sorted by write date and account.
        /// </summary>
        private void 한화투자신탁전표()
        {
            if (!dtSourceDocu.Columns.Contains("DR_NM_ACCT"))
                dtSourceDocu.Columns.Add("DR_NM_ACCT");

            if (!dtSourceDocu.Columns.Contains("DR_NM_NOTE"))
                dtSourceDocu.Columns.Add("DR_NM_NOTE");

            foreach (DataRow row in dtSourceDocu.Rows)
            {
                // Only debit lines ("1") get DR_ values, and credit lines keep nulls there.
                // Columns added without a type default to string.
                if (D.GetString(row["TP_DRCR"]) == "1")
                {
                    row["DR_NM_ACCT"] = D.GetString(row["NM_ACCT"]);
                    row["DR_NM_NOTE"] = D.GetString(row["NM_NOTE"]);
                }

            }

            if (!dtSourceDocu.Columns.Contains("BAN_ACCT"))
                dtSourceDocu.Columns.Add("BAN_ACCT", typeof(string));

            if (!dtSourceDocu.Columns.Contains("NM_BAN_ACCT"))
                dtSourceDocu.Columns.Add("NM_BAN_ACCT", typeof(string));

            if (!dtSourceDocu.Columns.Contains("AM_SUB_SUM"))
                dtSourceDocu.Columns.Add("AM_SUB_SUM", typeof(decimal));


            // Cloned after BAN_ACCT, NM_BAN_ACCT and AM_SUB_SUM are added, so the list has those
            // columns. Cloning earlier would make ItemArray not fit.
            dt반제리스트 = dtSourceDocu.Clone();
            
            DataView dvTemp =  new DataView(dtSourceDocu, "TP_ACAREA = '4' AND ST_BAN = '1'", "", DataViewRowState.CurrentRows);
            // Distinct on voucher, account and side, so a flagged account that appears twice on
            // the same side of one voucher is handled once.
            DataTable dtDocu = dvTemp.ToTable(true, "NO_DOCU", "CD_ACCT", "NM_ACCT", "TP_DRCR");

            foreach (DataRow r in dtDocu.Rows)
            {
                string code_acct_reverse = D.GetString(r["CD_ACCT"]);
                string name_acct_reverse = D.GetString(r["NM_ACCT"]);
                // Swaps 1 and 2. For example, a flagged debit account X tags every credit line of
                // that voucher with BAN_ACCT X.
                string tp_drcr_reverse = D.GetString(r["TP_DRCR"]) == "1" ? "2" : "1";

                DataRow[] dr파트너 = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(r["NO_DOCU"]) + "' AND TP_DRCR = '" + tp_drcr_reverse + "'");
                foreach (DataRow rx in dr파트너)
                {
                    rx["BAN_ACCT"] = code_acct_reverse;
                    rx["NM_BAN_ACCT"] = name_acct_reverse;
                    // The source row is tagged before ItemArray is copied, so both the source and
                    // the list carry BAN_ACCT. If two flagged accounts point at the same lines,
                    // the source keeps the last tag while the list gets a copy for each.
                    dt반제리스트.Rows.Add(rx.ItemArray);    
                }
                
            }
            // Descending voucher and line order makes the highest voucher/line of each
            // BAN_ACCT+CD_ACCT group come first, and that row receives the subtotal.
            dt반제리스트.DefaultView.Sort = "BAN_ACCT, CD_ACCT, NO_DOCU DESC, NO_DOLINE DESC";

            string code_acct_pre = "";
            string code_reverse_pre = "";
            string code_acct_cur;
            string code_reverse_cur;

            foreach (DataRowView rx in dt반제리스트.DefaultView)
            {
                code_reverse_cur = D.GetString(rx["BAN_ACCT"]);

                // Resetting the previous account when BAN_ACCT changes starts a new group, even
                // when CD_ACCT is the same across the boundary.
                if (code_reverse_pre != code_reverse_cur)
                    code_acct_pre = "";

                code_acct_cur = D.GetString(rx["CD_ACCT"]);

                if (code_acct_pre != code_acct_cur)
                {
                    string filter = "BAN_ACCT = '" + D.GetString(rx["BAN_ACCT"]) + "' AND CD_ACCT = '" + D.GetString(rx["CD_ACCT"]) + "'";
                    // Only the first row of each group gets the sum of AM_AMT, and the rest stay
                    // null. For example, a group with vouchers 1, 2 and 3 puts the total on
                    // voucher 3's row.
                    rx["AM_SUB_SUM"] = D.GetDecimal(dt반제리스트.Compute("SUM(AM_AMT)", filter));
                }

                code_acct_pre = code_acct_cur;
                code_reverse_pre = code_reverse_cur;
            }
            // The ascending re-sort moves the subtotal row to the bottom of its group for
            // printing.
            dt반제리스트.DefaultView.Sort = "BAN_ACCT, CD_ACCT, NO_DOCU, NO_DOLINE";

            dtSourceDocuView = new DataView(DtSourceDocu, "", "DT_WRITE, CD_ACCT ASC", DataViewRowState.CurrentRows);
        }
        #endregion

        #region - 코스원전표 raldelix(0301)-raldelix
        /// <summary>
        /// Stamps the earliest and latest DT_ACCT of the whole table onto every row as
        /// DT_ACCT_MAX_F and DT_ACCT_MAX_T. It then sets up a view sorted by voucher, line and
        /// write date.
        /// </summary>
        private void 코스원전표()
        {
            if (!dtSourceDocu.Columns.Contains("DT_ACCT_MAX_F"))
                dtSourceDocu.Columns.Add("DT_ACCT_MAX_F");

            if (!dtSourceDocu.Columns.Contains("DT_ACCT_MAX_T"))
                dtSourceDocu.Columns.Add("DT_ACCT_MAX_T");

            // Compute runs over all rows, so every row gets the same range whichever voucher it
            // belongs to.
            string dt_min = D.GetString(dtSourceDocu.Compute("MIN(DT_ACCT)", string.Empty));
            string dt_max = D.GetString(dtSourceDocu.Compute("MAX(DT_ACCT)", string.Empty));

            foreach (DataRow r in dtSourceDocu.Rows)
            {
                r["DT_ACCT_MAX_F"] = dt_min;
                r["DT_ACCT_MAX_T"] = dt_max;
            }

            dtSourceDocuView = new DataView(dtSourceDocu, string.Empty, "NO_DOCU, NO_DOLINE, DT_WRITE", DataViewRowState.CurrentRows);
        }
        #endregion

        #region - 삼성투신전표 jaldano(0334)-jaldano
        /// <summary>
        /// Drops lines with both amounts zero from dtTALVANOR. It then builds one TAX_ALL summary
        /// per voucher from the tax table and copies it onto every matching line. The zero-line
        /// removal happens even when there is no tax table.
        /// </summary>
        private void 삼성투신전표()
        {
            DataRow[] delRow = dtTALVANOR.Select("AM_DR = 0 AND AM_CR = 0");
            foreach (DataRow r in delRow)
            {
                r.Delete();
            }
            dtTALVANOR.AcceptChanges();

            if (DtSourceTax == null) 
                return;

            DataTable distincts = DtSourceTax.DefaultView.ToTable(true, "NO_DOCU");

            // A key on NO_DOCU lets Rows.Find below match each voucher line to its summary.
            distincts.PrimaryKey = new System.Data.DataColumn[] { distincts.Columns["NO_DOCU"] };

            if (!distincts.Columns.Contains("TAX_ALL")) distincts.Columns.Add("TAX_ALL", typeof(string));


            List<string> tacCheck = new List<string>();

            foreach (DataRow r in distincts.Rows)
            {
                string key = D.GetString(r["NO_DOCU"]);

                if (tacCheck.Contains(key)) continue;

                string filter = "NO_DOCU = '" + key + "'";



                string ln_partner = D.GetString(DtSourceTax.Compute("MAX(TAX_LN_PARTNER)", filter));
                //	거래처
                string tax_nm_tp_tax = D.GetString(DtSourceTax.Compute("MAX(TAX_NM_TP_TAX)", filter));
                //	과세구분
                string tax_am_taxstd = string.Format("{0:##,###}", DtSourceTax.Compute("SUM(TAX_AM_TAXSTD)", filter));
                //	공급가액
                string tax_am_addtax = string.Format("{0:##,###}", DtSourceTax.Compute("SUM(TAX_AM_ADDTAX)", filter));
                //	세액

                r["TAX_ALL"] = ln_partner + "/" + tax_nm_tp_tax + "/" + tax_am_taxstd + "/" + tax_am_addtax;


                tacCheck.Add(D.GetString(r["NO_DOCU"]));
            }





            foreach (DataColumn c in distincts.Columns)
            {

                // Only columns missing from dtTALVANOR are added, which in practice covers at
                // least TAX_ALL.
                if (dtTALVANOR.Columns.Contains(c.ColumnName)) continue;

                dtTALVANOR.Columns.Add(c.ColumnName, c.DataType);
            }

            foreach (DataRow r in dtTALVANOR.Rows)
            {
                DataRow rtax = distincts.Rows.Find(r["NO_DOCU"]);
                // Lines of vouchers without tax rows are skipped and keep null in TAX_ALL.
                if (rtax == null) continue;

                foreach (DataColumn c in distincts.Columns)
                {
                    r[c.ColumnName] = rtax[c.ColumnName];
                }
            }
        }
        #endregion

        #region - YTN전표 prilevio(0510)-prilevio
        /// <summary>
        /// Appends the request number and request date, plus the requesting department, to each
        /// voucher line. It clears NM_PUMM for vouchers not starting with "FI", and reformats
        /// management items NM_MNGD1..8 by their CD_MNG code or TP_MNGFORM.
        /// </summary>
        private void YTN전표()
        {
            // The key requires NO_DOCU to be unique in the request table, and setting it throws
            // otherwise.
            dtJALVABEX_DOCUPUMM.PrimaryKey = new DataColumn[] { dtJALVABEX_DOCUPUMM.Columns["NO_DOCU"] };

            if (!DtSourceDocu.Columns.Contains("NO_PUMM"))
                dtSourceDocu.Columns.Add("NO_PUMM", typeof(string));

            if (!DtSourceDocu.Columns.Contains("NM_PUMMDEPT"))
                dtSourceDocu.Columns.Add("NM_PUMMDEPT", typeof(string));

            foreach (DataRow row in DtSourceDocu.Rows)
            {
                DataRow row2 = this.dtJALVABEX_DOCUPUMM.Rows.Find(row["NO_DOCU"]);
                if (row2 != null)
                {

                    string dt_pumm;

                    if (D.GetString(row2["DT_PUMM"]).Length != 8)
                        dt_pumm = "";
                    else
                        dt_pumm = "(" + D.GetString(row2["DT_PUMM"]).Substring(0, 4) + "-" + D.GetString(row2["DT_PUMM"]).Substring(4, 2) + "-" + D.GetString(row2["DT_PUMM"]).Substring(6, 2) + ")";



                    row["NO_PUMM"] = row2["NO_PUMM"] + dt_pumm;

                    row["NM_PUMMDEPT"] = row2["NM_PUMMDEPT"];
                }

                // Substring(0, 2) requires NO_DOCU to be at least two characters long.
                if (D.GetString(row["NO_DOCU"]).Substring(0, 2) != "FI")
                    row["NM_PUMM"] = "";


                for (int i = 1; i <= 8; i++)
                {
                    // For A08 items, the code is appended in brackets after the name.
                    if (D.GetString(row["NM_MNGD" + i.ToString()]) != "" && D.GetString(row["CD_MNGD" + i.ToString()]) != "" && D.GetString(row["CD_MNG" + i.ToString()]) == "A08")
                        row["NM_MNGD" + i.ToString()] = D.GetString(row["NM_MNGD" + i.ToString()]) + "(" + D.GetString(row["CD_MNGD" + i.ToString()]) + ")";

                    if (D.GetString(row["NM_MNGD" + i.ToString()]) != "" && D.GetString(row["CD_MNGD" + i.ToString()]) != "" && D.GetString(row["CD_MNG" + i.ToString()]) == "A06")
                    {
                        string 사업자번호 = string.Empty;

                        // For A06 items, a 13-character NO_RES with FG_PARTNER "003" is shown as
                        // 6-7. Otherwise a 10-character NO_COMPANY is shown as 3-2-5, for example
                        // "1234567890" becomes "123-45-67890". If neither applies, the name gets
                        // "()".
                        if (D.GetString(row["NO_RES"]).Length == 13 && D.GetString(row["FG_PARTNER"]) == "003")
                        {
                            사업자번호 = D.GetString(row["NO_RES"]).Substring(0, 6) + "-" + D.GetString(row["NO_RES"]).Substring(6, 7);

                        }

                        else if (D.GetString(row["NO_COMPANY"]).Length == 10)
                        {
                            사업자번호 = D.GetString(row["NO_COMPANY"]).Substring(0, 3) + "-" + D.GetString(row["NO_COMPANY"]).Substring(3, 2) + "-" + D.GetString(row["NO_COMPANY"]).Substring(5, 5);
                        }

                        row["NM_MNGD" + i.ToString()] = D.GetString(row["NM_MNGD" + i.ToString()]) + "(" + 사업자번호 + ")";
                    }

                    // An 8-character item with TP_MNGFORM "1" becomes yyyy-MM-dd. This runs after
                    // the A08/A06 steps on the same cell, so a value already extended by those
                    // steps no longer has length 8.
                    if (D.GetString(row["NM_MNGD" + i.ToString()]) != "" && D.GetString(row["NM_MNGD" + i.ToString()]).Length == 8 && D.GetString(row["TP_MNGFORM" + i.ToString()]) == "1")
                        row["NM_MNGD" + i.ToString()] = D.GetString(row["NM_MNGD" + i.ToString()]).Substring(0, 4) + "-" + D.GetString(row["NM_MNGD" + i.ToString()]).Substring(4, 2) + "-" + D.GetString(row["NM_MNGD" + i.ToString()]).Substring(6, 2);


                    // D37 amounts get thousands separators, for example "1234567" becomes
                    // "1,234,567".
                    if (D.GetString(row["NM_MNGD" + i.ToString()]) != "" && D.GetString(row["CD_MNG" + i.ToString()]) == "D37")
                        row["NM_MNGD" + i.ToString()] = string.Format("{0:N0}", D.GetDecimal(row["NM_MNGD" + i.ToString()]));


                }

            }
        }
        #endregion

        #region - 흥국투자신탁전표 zenvevex(0526)-zenvevex

        /// <summary>
        /// Builds dtCALNONO from debit lines only, sorted by voucher and line. Each row holds its
        /// voucher's debit total in AM_DR_SUM, a string column because it is added without a type.
        /// </summary>
        private void 흥국투자신탁전표()
        {
            dtCALNONO = new DataView(dtSourceDocu, "TP_DRCR = '1'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            if (!dtCALNONO.Columns.Contains("AM_DR_SUM"))
                dtCALNONO.Columns.Add("AM_DR_SUM");

            foreach (DataRow r in dtCALNONO.Rows)
            {
                // The sum is recomputed for every row, so lines of one voucher repeat the same
                // total. Credit lines are already filtered out and do not count.
                decimal sum = D.GetDecimal(dtCALNONO.Compute("SUM(AM_DR)", "NO_DOCU = '" + D.GetString(r["NO_DOCU"]) + "'"));

                r["AM_DR_SUM"] = sum;
            }
        }
        #endregion

        #region - 위메이드전표 teltelin(0501)-teltelin
        /// <summary>
        /// Prefixes every management item with a space and splits the account name at '-' into
        /// NM_ACCT1 and NM_ACCT2.
        /// </summary>
        private void 위메이드전표()
        {
            if (!dtSourceDocu.Columns.Contains("NM_ACCT1"))
                dtSourceDocu.Columns.Add("NM_ACCT1", typeof(string));

            if (!dtSourceDocu.Columns.Contains("NM_ACCT2"))
                dtSourceDocu.Columns.Add("NM_ACCT2", typeof(string));

            foreach (DataRow r in dtSourceDocu.Rows)
            {
                for (int i = 1; i <= 8; i++)
                    r["NM_MNGD" + D.GetString(i)] = " " + r["NM_MNGD" + D.GetString(i)];


                string[] arrCdAcct = D.GetString(r["NM_ACCT"]).Split('-');

                r["NM_ACCT1"] = arrCdAcct[0];
                // Only the first two pieces are kept. For example "A-B-C" gives "A" and "B", and a
                // name without '-' gives an empty NM_ACCT2.
                r["NM_ACCT2"] = arrCdAcct.Length > 1 ? arrCdAcct[1] : string.Empty;

            }
        }
        #endregion

        #region - 지오영전표 veldevan(0505)-veldevan
        /// <summary>
        /// Copies 18 source fields into a new table laid out for debit/credit pairing, then passes
        /// it with the three column lists to _M.GetDrCrTable2 to produce dtBRIROVIO.
        /// </summary>
        private void 지오영전표()
        {
            List<string> lstSource = new List<string>();

            lstSource.Add("NO_DOCU");
            lstSource.Add("ST_DOCU");
            lstSource.Add("NO_ACCT");
            lstSource.Add("TP_DRCR");
            lstSource.Add("NM_PC");
            lstSource.Add("NM_DEPT");
            lstSource.Add("NM_WRITE");
            lstSource.Add("DT_ACCT");
            lstSource.Add("TITLE");
            lstSource.Add("CD_ACCT");
            lstSource.Add("NM_ACCT");
            lstSource.Add("NM_NOTE");
            lstSource.Add("AM_DR");
            lstSource.Add("AM_CR");
            lstSource.Add("NM_MNGD1");
            lstSource.Add("NM_MNGD2");
            lstSource.Add("NM_MNGD3");
            lstSource.Add("NM_MNGD4");

            List<string> lstChgDr = new List<string>();

            lstChgDr.Add("DR_CD_ACCT");
            lstChgDr.Add("DR_NM_ACCT");
            lstChgDr.Add("DR_NM_NOTE");
            lstChgDr.Add("DR_AM_DR");
            lstChgDr.Add("DR_NM_MNGD1");
            lstChgDr.Add("DR_NM_MNGD2");
            lstChgDr.Add("DR_NM_MNGD3");
            lstChgDr.Add("DR_NM_MNGD4");

            List<string> lstChgCr = new List<string>();

            lstChgCr.Add("CR_CD_ACCT");
            lstChgCr.Add("CR_NM_ACCT");
            lstChgCr.Add("CR_NM_NOTE");
            lstChgCr.Add("CR_AM_CR");
            lstChgCr.Add("CR_NM_MNGD1");
            lstChgCr.Add("CR_NM_MNGD2");
            lstChgCr.Add("CR_NM_MNGD3");
            lstChgCr.Add("CR_NM_MNGD4");


            // The concatenation order fixes the column order: 18 source, 8 DR_ and 8 CR_ columns.
            List<string> lstExport = new List<string>();
            lstExport.AddRange(lstSource.ToArray());
            lstExport.AddRange(lstChgDr.ToArray());
            lstExport.AddRange(lstChgCr.ToArray());

            DataTable dtTmp = new DataTable();

            foreach (string s in lstExport.ToArray())
            {
                // Only the two paired amount columns are decimal. The rest, including AM_DR and
                // AM_CR, are strings.
                if (s == "DR_AM_DR" || s == "CR_AM_CR")
                    dtTmp.Columns.Add(s, typeof(decimal));
                else
                    dtTmp.Columns.Add(s, typeof(string));
            }


            foreach (DataRow r in DtSourceDocu.Rows)
            {
                DataRow row = dtTmp.NewRow();

                foreach (DataColumn c in dtTmp.Columns)
                {
                    // Columns the source lacks, normally all DR_ and CR_ ones, are left DBNull for
                    // GetDrCrTable2 to fill.
                    if (DtSourceDocu.Columns.Contains(c.ColumnName))
                        row[c.ColumnName] = r[c.ColumnName];
                }

                dtTmp.Rows.Add(row);
            }
            dtTmp.AcceptChanges();

            dtBRIROVIO = _M.GetDrCrTable2(dtTmp, lstSource, lstChgDr, lstChgCr);

        }
        #endregion
        #endregion
    }

}
