/*
 * Reshapes a loaded voucher source table for several print layouts, one method per layout. Each
 * method either rewrites rows of the source table in place, or builds a separate result from it:
 * dtDRADAREL, dtBELNEZO, dtTHINK and dtTHINK2, dtGNTU합계, or the sorted dtSourceDocuView. No method
 * calls another. Each one expects the source table to be loaded with the columns it reads. Many of
 * the in-place rewrites prepend or append text to existing columns, so running the same method
 * twice on one load stacks the formatting.
 */
namespace account
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Duzon.Common.Forms;
    using Duzon.ERPU;
    using Duzon.Windows.Print;
    using System.Linq;
    using System.Windows.Forms;



    public partial class R_FI_DOCU_HELPER
    {
        #region // 전표출력시작

        #region // lanletec

       

        /// <summary>
        /// Builds a fresh dtDRADAREL with header, debit and credit columns. It has _M.GetDrCrTable
        /// fill the table document by document, then adds combined "name[code]" account columns.
        /// </summary>
        void 하나모듈전표()
        {
            // These header names, and the debit and credit lists below, serve twice: they define
            // the dtDRADAREL layout and they are passed to the fill call. The names in the lists
            // must therefore match the table's columns.
            List<string> arlHead = new List<string>();
            arlHead.Add("NO_DOCU");//전표번호
            arlHead.Add("DT_ACCT");//회계일자
            arlHead.Add("NM_DEPT");//부서명(결의자)
            arlHead.Add("COUNT");//전표건수(결의자)

            List<string> arlDR = new List<string>();
            arlDR.Add("DR_CD_MNGD1");//차변관리항목1코드
            arlDR.Add("DR_CD_MNGD2");//차변관리항목2코드
            arlDR.Add("DR_CD_MNGD3");//차변관리항목3코드
            arlDR.Add("DR_NM_MNGD1");//차변관리항목1명
            arlDR.Add("DR_NM_MNGD2");//차변관리항목2명
            arlDR.Add("DR_NM_MNGD3");//차변관리항목3명
            arlDR.Add("DR_CD_ACCT");//차변계정과목코드
            arlDR.Add("DR_NM_ACCT");//차변계정과목명
            arlDR.Add("DR_NM_NOTE");//차변적요명
            arlDR.Add("DR_AM_DR");//차변데이타원화금액

            List<string> arlCR = new List<string>();
            arlCR.Add("CR_CD_MNGD1");//대변관리항목1코드
            arlCR.Add("CR_CD_MNGD2");//대변관리항목2코드
            arlCR.Add("CR_CD_MNGD3");//대변관리항목3코드
            arlCR.Add("CR_NM_MNGD1");//대변관리항목1명
            arlCR.Add("CR_NM_MNGD2");//대변관리항목2명
            arlCR.Add("CR_NM_MNGD3");//대변관리항목3명
            arlCR.Add("CR_CD_ACCT");//대변계정과목코드
            arlCR.Add("CR_NM_ACCT");//대변계정과목명
            arlCR.Add("CR_NM_NOTE");//대변적요명
            arlCR.Add("CR_AM_CR");//대변데이타원화금액

            // The full layout is 4 header, 10 debit and 10 credit names, which makes 24 columns in
            // that order.
            List<string> arlColList = new List<string>();
            arlColList.AddRange(arlHead.ToArray());
            arlColList.AddRange(arlDR.ToArray());
            arlColList.AddRange(arlCR.ToArray());

            // A new table is made on every call, so any earlier dtDRADAREL contents are dropped.
            this.dtDRADAREL = new DataTable();

            // 레이아웃
            foreach (string name in arlColList.ToArray())
            {
                // Only the two amounts and COUNT get decimal columns; every other layout column is
                // a string.
                if (name == "DR_AM_DR" || name == "CR_AM_CR" || name == "COUNT")
                    this.dtDRADAREL.Columns.Add(name, typeof(System.Decimal));
                else
                    this.dtDRADAREL.Columns.Add(name, typeof(string));
            }

            DataView view = this.DtSourceDocu.DefaultView;
            bool distinct = true;
            string[] fieldlsit = { "NO_DOCU" };  //필드리스트  
            // ToTable with distinct set yields one row per distinct NO_DOCU, and this list drives
            // the per-document loop below.
            DataTable dt = view.ToTable(distinct, fieldlsit);

            foreach (DataRow r in dt.Rows)
            {
                #region // 원천데이터

                // Splits the current document's lines into debit (TP_DRCR '1') and credit (TP_DRCR
                // '2'), each ordered by NO_DOLINE. Lines with any other TP_DRCR value land in
                // neither array.
                DataRow[] dr = this.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(r["NO_DOCU"]) + "' AND TP_DRCR = '1'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows);
                DataRow[] cr = this.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(r["NO_DOCU"]) + "' AND TP_DRCR = '2'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows);

                int reckon = 0;

                // The longer side sets the row count, and a tie goes to the debit side. For
                // example, 3 debit and 2 credit lines give reckon 3, while 2 and 2 give debit with
                // reckon 2.
                if (dr.Length >= cr.Length)
                {
                    this._M._차대기준 = R_FI_DOCU_METHOD.차대기준.차변;
                    reckon = dr.Length;
                }
                else
                {
                    this._M._차대기준 = R_FI_DOCU_METHOD.차대기준.대변;
                    reckon = cr.Length;
                }
                // The same dtDRADAREL is passed by ref for every document, so each call works on
                // one accumulating table. The side chosen above is both stored on _M and passed as
                // an argument.
                _M.GetDrCrTable(ref this.dtDRADAREL, dr, cr,
                    this._M._차대기준, reckon
                    , arlHead
                    , arlDR
                    , arlCR);

                #endregion
            }

            #region // 계정과목코드추가

            // These two columns are added only after filling, so they sit outside the 24-column
            // layout lists given to the fill call.
            this.dtDRADAREL.Columns.Add("DR_NM_CD_ACCT", typeof(string));
            this.dtDRADAREL.Columns.Add("CR_NM_CD_ACCT", typeof(string));
            
            foreach (DataRow dr in this.dtDRADAREL.Rows)
            {
                // The combined value is written only when the code is non-empty. For example, name
                // "Cash" with code "1010" gives "Cash[1010]", while an empty code leaves the
                // column unset.
                if (D.GetString(dr["DR_CD_ACCT"]) != string.Empty)
                    dr["DR_NM_CD_ACCT"] = D.GetString(dr["DR_NM_ACCT"]) + "[" + D.GetString(dr["DR_CD_ACCT"]) + "]";

                if (D.GetString(dr["CR_CD_ACCT"]) != string.Empty)
                    dr["CR_NM_CD_ACCT"] = D.GetString(dr["CR_NM_ACCT"]) + "[" + D.GetString(dr["CR_CD_ACCT"]) + "]";
            }

            #endregion
        }

        #endregion

        #region //1.0

        /// <summary>
        /// For every source row and each of slots 1 to 8, when CD_MNGi holds "A05", NM_MNGDi is
        /// overwritten with the CD_MNGDi value. Other slots keep their names.
        /// </summary>
        void 신동디지텍전표()
        {
            for (int c = 0; c < this.DtSourceDocu.Rows.Count; c++)
            {
                for (int i = 1; i <= 8; i++)
                {
                    if (D.GetString(this.DtSourceDocu.Rows[c]["CD_MNG" + i.ToString()]) == "A05")
                        this.DtSourceDocu.Rows[c]["NM_MNGD" + D.GetString(i)] = D.GetString(this.DtSourceDocu.Rows[c]["CD_MNGD" + D.GetString(i)]);
                }
            }
        }

        #endregion
        #region  // 2.0

        /// <summary>
        /// Collapses the source into dtBELNEZO, with one row per distinct NO_DOCU and CD_ACCT pair.
        /// The debit and credit amounts of that pair are summed into the row.
        /// </summary>
        void 생활환경전표()
        {
            // These columns are copied from the first matching line only. If lines in one group
            // differ in any of them, only the first line's values survive.
            string[] colList1 = {
                                     "NO_DOCU"
                                    , "TITLE"
                                    , "NM_PC"
                                    , "NM_DEPT"
                                    , "DT_ACCT"
                                    , "NO_ACCT"
                                    , "NM_WRITE"
                                    , "CD_ACCT"
                                    , "NM_ACITEM"
                                    , "NM_ACCT"
                                };

            // This is the grouping key. Its distinct pairs become the rows of dtBELNEZO.
            string[] colList2 = {
                                  "NO_DOCU"
                                 , "CD_ACCT"
                                };

            DataView view = this.DtSourceDocu.DefaultView;
            DataTable target = view.ToTable(true, colList2);

            // Clone copies only the schema, so dtBELNEZO starts empty but carries every source
            // column, including AM_DR and AM_CR.
            this.dtBELNEZO = dtSourceDocu.Clone();

            DataRow row = null;
            DataRow[] dr = null;

            string filter = string.Empty;

            foreach (DataRow dr1 in target.Rows)
            {
                row = dtBELNEZO.NewRow();

                filter = "NO_DOCU ='" + D.GetString(dr1["NO_DOCU"]) + "' AND CD_ACCT = '" + D.GetString(dr1["CD_ACCT"]) + "'";

                // Each filter is built from a pair read out of this same table, and the first
                // match supplies the copied header values.
                dr = this.dtSourceDocu.Select(filter);

                foreach (string name in colList1)
                {
                    row[name] = dr[0][name];
                }

                // Compute uses the same filter as the select. For example, two debit lines of 100
                // and 50 in one group give AM_DR 150.
                row["AM_DR"] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", filter));
                row["AM_CR"] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", filter));

                this.dtBELNEZO.Rows.Add(row);
            }

            // AcceptChanges marks the new rows as unchanged, so the table holds no pending
            // additions.
            this.dtBELNEZO.AcceptChanges();
        }

        #endregion

        #region // dalverel(cylevio)

        /// <summary>
        /// Adds NMD_MNGD_NEW if it is absent, then fills it for each row. The same loop rewrites
        /// NM_PARTNER in place.
        /// </summary>
        void 평산에스아이전표()
        {
            if (this.dtSourceDocu.Columns.Contains("NMD_MNGD_NEW") == false)
                this.DtSourceDocu.Columns.Add("NMD_MNGD_NEW", typeof(string));

            List<string> sel = null;

            // The two lists, ("A06", "A02") and ("A08"), are handed to _M.GetMNGD for every row.
            List<string> fir배치 = new List<string>();
            List<string> sed배치 = new List<string>();
            fir배치.Add("A06");
            fir배치.Add("A02");

            sed배치.Add("A08");

            foreach (DataRow dr in this.DtSourceDocu.Rows)
            {
                // This overwrites the existing name. For example, code "P01" and name "Kim" give
                // "P01 Kim", and a second run would prefix the code again.
                dr["NM_PARTNER"] = D.GetString(dr["CD_PARTNER"]) + " " + D.GetString(dr["NM_PARTNER"]);

                sel = _M.GetMNGD(dr, fir배치, sed배치);

                // The list returned for the row and the separator "*" go to _M.GetEtc, and its
                // result is the stored value.
                dr["NMD_MNGD_NEW"] = _M.GetEtc(sel.ToArray(), "*");
            }
        }
        #endregion

        #region // jaltevex
        /// <summary>
        /// Adds seven derived display columns when they are missing, then fills them row by row
        /// from the code and name column pairs.
        /// </summary>
        void jaltevex전표()
        {
            if (this.dtSourceDocu.Columns.Contains("A06_07_08_NEW") == false)
                this.DtSourceDocu.Columns.Add("A06_07_08_NEW", typeof(string));
            
            if (this.dtSourceDocu.Columns.Contains("A02_NEW") == false)
                this.DtSourceDocu.Columns.Add("A02_NEW", typeof(string));

            if (this.dtSourceDocu.Columns.Contains("A03_NEW") == false)
                this.DtSourceDocu.Columns.Add("A03_NEW", typeof(string));

            if (this.dtSourceDocu.Columns.Contains("A21_NEW") == false)
                this.DtSourceDocu.Columns.Add("A21_NEW", typeof(string));

            if (this.dtSourceDocu.Columns.Contains("B24_NEW") == false)
                this.DtSourceDocu.Columns.Add("B24_NEW", typeof(string));

            if (this.dtSourceDocu.Columns.Contains("B25_NEW") == false)
                this.DtSourceDocu.Columns.Add("B25_NEW", typeof(string));

            if (this.dtSourceDocu.Columns.Contains("B26_NEW") == false)
                this.DtSourceDocu.Columns.Add("B26_NEW", typeof(string));

            foreach (DataRow dr in this.DtSourceDocu.Rows)
            {
                // The first non-empty code among A06, A07 and A08 wins, shown as "[code]name".
                // When all three are empty, A06_07_08_NEW is not written for that row.
                if(D.GetString(dr["CD_A06"]) != string.Empty)
                    dr["A06_07_08_NEW"] = "[" + D.GetString(dr["CD_A06"]) + "]" + D.GetString(dr["A06"]);
                else if(D.GetString(dr["CD_A07"]) != string.Empty)
                    dr["A06_07_08_NEW"] = "[" + D.GetString(dr["CD_A07"]) + "]" + D.GetString(dr["A07"]);
                else if(D.GetString(dr["CD_A08"]) != string.Empty)
                    dr["A06_07_08_NEW"] = "[" + D.GetString(dr["CD_A08"]) + "]" + D.GetString(dr["A08"]);

                // A02, A03 and B24 show only the name, and only when the matching code is present.
                // A21 adds the bracketed code in front. An absent code gives an empty string.
                dr["A02_NEW"] = D.GetString(dr["CD_A02"]) != string.Empty ? D.GetString(dr["A02"]) : string.Empty;
                dr["A03_NEW"] = D.GetString(dr["CD_A03"]) != string.Empty ? D.GetString(dr["A03"]) : string.Empty;
                dr["A21_NEW"] = D.GetString(dr["CD_A21"]) != string.Empty ? ("[" + D.GetString(dr["CD_A21"]) + "]" + D.GetString(dr["A21"])) : string.Empty;
                dr["B24_NEW"] = D.GetString(dr["CD_B24"]) != string.Empty ? D.GetString(dr["B24"]) : string.Empty;
                
                // Combines B24_NEW with A22. For example, B24 "X" with A22 "Y" gives "X'/Y". B24
                // "X" with empty A22 gives "X'/". Empty B24 with A22 "Y" gives five spaces then
                // "/Y". When both are empty, B24_NEW stays empty.
                if(D.GetString(dr["B24_NEW"]) == string.Empty && D.GetString(dr["A22"]) != string.Empty)
                    dr["B24_NEW"] = "     /" + dr["A22"];
                else if (D.GetString(dr["B24_NEW"]) != string.Empty && D.GetString(dr["A22"]) == string.Empty)
                    dr["B24_NEW"] = dr["B24_NEW"] + "'/";
                else if (D.GetString(dr["B24_NEW"]) != string.Empty && D.GetString(dr["A22"]) != string.Empty)
                    dr["B24_NEW"] = dr["B24_NEW"] + "'/" + dr["A22"];

                // Both columns take whatever GetNMMNG returns for the row and the given code.
                dr["B25_NEW"] = GetNMMNG(dr, "B25");
                dr["B26_NEW"] = GetNMMNG(dr, "B26");
            }
        }
        #endregion

        #region // 한진에스엠

        /// <summary>
        /// Sets a two-column key on dtBANH, adds derived columns to the source, then fills each
        /// row's budget total, percentage, composite number and relation text.
        /// </summary>
        void 한진SM전표()
        {
            // Setting PrimaryKey throws if dtBANH already holds duplicate NO_DOCU and NO_DOLINE
            // pairs. Once set, rows can be located with Rows.Find on that pair.
            if (this.dtBANH != null)
                this.dtBANH.PrimaryKey = new DataColumn[] { this.dtBANH.Columns["NO_DOCU"], this.dtBANH.Columns["NO_DOLINE"] };

            // Each column is added only when it is absent, so repeat calls reuse the existing
            // columns.
            if (this.DtSourceDocu.Columns.Contains("DT_NO_ACCT") == false)
                this.DtSourceDocu.Columns.Add("DT_NO_ACCT", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("NO_BDOCU") == false)
                this.DtSourceDocu.Columns.Add("NO_BDOCU", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("AM_JSUM_NEW") == false)
                this.DtSourceDocu.Columns.Add("AM_JSUM_NEW", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("BAN_RATE") == false)
                this.DtSourceDocu.Columns.Add("BAN_RATE", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("CD_A08_B21") == false)
                this.DtSourceDocu.Columns.Add("CD_A08_B21", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("B21_C05_C14") == false)
                this.DtSourceDocu.Columns.Add("B21_C05_C14", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("B26") == false)
                this.DtSourceDocu.Columns.Add("B26", typeof(string));

            foreach (DataRow dr in this.DtSourceDocu.Rows)
            {
                // A zero AM_ACTSUM is replaced by 1 so the percentage below never divides by zero.
                decimal onephs집행금액 = D.GetDecimal(dr["AM_ACTSUM"]) == 0 ? 1 : D.GetDecimal(dr["AM_ACTSUM"]);

                // Rows without a CD_BGACCT get 0. Other rows get AM_JSUM plus AM_AMT.
                decimal sumsudweong = D.GetString(dr["CD_BGACCT"]) == string.Empty ? 0 : D.GetDecimal(dr["AM_JSUM"]) + D.GetDecimal(dr["AM_AMT"]);

                dr["AM_JSUM_NEW"] = sumsudweong;

                // For example, a sum of 150 against AM_ACTSUM 200 gives 150 / 200 * 100 = 75.
                decimal 반율 = sumsudweong / onephs집행금액 * 100;

                // The percentage and 1 are passed to _M.절사, and "%" is appended to the result.
                dr["BAN_RATE"] = D.GetString(_M.절사(반율, 1)) + "%";

                // Only an 8-character DEC_LEASE is used. It is split 4-2-2 with dashes and NO_ACCT
                // is appended, so "ABCDEFGH" with NO_ACCT "7" gives "ABCD-EF-GH-7".
                if (D.GetString(dr["DEC_LEASE"]) != string.Empty && D.GetString(dr["DEC_LEASE"]).Length == 8)
                    dr["DT_NO_ACCT"] = D.GetString(dr["DEC_LEASE"]).Substring(0, 4)
                        + "-" + D.GetString(dr["DEC_LEASE"]).Substring(4, 2)
                        + "-" + D.GetString(dr["DEC_LEASE"]).Substring(6, 2)
                        + "-" + D.GetString(dr["NO_ACCT"]);

                string s = string.Empty;
                if (D.GetString(dr["B21"]) != string.Empty && D.GetString(dr["B21"]).Length == 8)
                    s = "(" + D.GetString(dr["B21"]).Substring(4, 2) + "." + D.GetString(dr["B21"]).Substring(6, 2) + ")";

                // B21_C05_C14 is filled only when CD_RELATION is "30" or "31". Other rows keep
                // their existing value.
                if (D.GetString(dr["CD_RELATION"]) == "30"
                    || D.GetString(dr["CD_RELATION"]) == "31")
                    dr["B21_C05_C14"] = D.GetString(dr["B21"]) + "/" + D.GetString(dr["C05"]) + "/" + D.GetString(dr["C14"]);

                // B26 is overwritten with GetNMMNG's result even when the source already had a B26
                // column.
                dr["B26"] = GetNMMNG(dr, "B26");

            }
        }

        #endregion

        #region // ixnebex전표

        /// <summary>
        /// Adds display columns that join codes with names, reformats 15-character document
        /// numbers, spreads the first four management entries into separate columns, then builds a
        /// view sorted by date and document.
        /// </summary>
        void ixnebex전표()
        {
            if (this.DtSourceDocu.Columns.Contains("CD_NM_WDEPT") == false)
                this.DtSourceDocu.Columns.Add("CD_NM_WDEPT", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("ID_NM_WRITE") == false)
                this.DtSourceDocu.Columns.Add("ID_NM_WRITE", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("NO_DOCU_NEW") == false)
                this.DtSourceDocu.Columns.Add("NO_DOCU_NEW", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("NM_MNGD_1") == false)
                this.DtSourceDocu.Columns.Add("NM_MNGD_1", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("NM_MNGD_2") == false)
                this.DtSourceDocu.Columns.Add("NM_MNGD_2", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("NM_MNGD_3") == false)
                this.DtSourceDocu.Columns.Add("NM_MNGD_3", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("NM_MNGD_4") == false)
                this.DtSourceDocu.Columns.Add("NM_MNGD_4", typeof(string));

            List<string> fir배치 = new List<string>();
            List<string> mnglist = null;

            fir배치.Add("A06");
            fir배치.Add("A09");

            foreach (DataRow dr in this.DtSourceDocu.Rows)
            {
                // Joins code and name with a single space, for example "D10 Sales".
                dr["CD_NM_WDEPT"] = D.GetString(dr["CD_WDEPT"]) + " " + D.GetString(dr["NM_DEPT"]);
                dr["ID_NM_WRITE"] = D.GetString(dr["ID_WRITE"]) + " " + D.GetString(dr["NM_WRITE"]);

                // An empty A06 is replaced in place by A09. This happens before GetMNGD reads the
                // row.
                if (D.GetString(dr["A06"]) == string.Empty)
                    dr["A06"] = dr["A09"];

                // Only a 15-character NO_DOCU is reformatted. The first two characters and the one
                // at index 10 are dropped, so "AB12345678-9012" gives "1234/56/78-9012".
                if (D.GetString(dr["NO_DOCU"]).Length == 15)
                {
                    dr["NO_DOCU_NEW"] = D.GetString(dr["NO_DOCU"]).Substring(2, 4)
                        + "/" + D.GetString(dr["NO_DOCU"]).Substring(6, 2)
                        + "/" + D.GetString(dr["NO_DOCU"]).Substring(8, 2)
                        + "-" + D.GetString(dr["NO_DOCU"]).Substring(11, 4);
                }

                // Only the first list ("A06", "A09") is given here; the second argument is null.
                mnglist = _M.GetMNGD(dr, fir배치, null);

                // Up to four returned entries go into NM_MNGD_1 to NM_MNGD_4 in order. Any beyond
                // the fourth are ignored, and fewer leave the later columns unset.
                if(mnglist.Count >= 1)
                    dr["NM_MNGD_1"] = mnglist[0];
                if(mnglist.Count >= 2)
                    dr["NM_MNGD_2"] = mnglist[1];
                if(mnglist.Count >= 3)
                    dr["NM_MNGD_3"] = mnglist[2];
                if(mnglist.Count >= 4)
                    dr["NM_MNGD_4"] = mnglist[3];
            }

            // The view keeps every current row unfiltered and orders it by DT_ACCT then NO_DOCU.
            this.dtSourceDocuView = new DataView(this.DtSourceDocu, "", "DT_ACCT, NO_DOCU ASC", DataViewRowState.CurrentRows);

        }

        #endregion

        #region // zaldarex

        /// <summary>
        /// Changes no rows. It only replaces dtSourceDocuView with an unfiltered view of the
        /// current rows in the stated order.
        /// </summary>
        void 이건전표()
        {
            // 일자, 전표번호순, 적요+관리항목 번호별
            this.dtSourceDocuView = new DataView(this.DtSourceDocu, "", "DT_ACCT, NO_ACCT, NO_DOCU ASC"
                , DataViewRowState.CurrentRows);
        }

        #endregion

        #region // brisalio

        /// <summary>
        /// For every filled slot 1 to 8, appends the code in parentheses to the name in place. For
        /// example, name "Seoul" with code "S1" gives "Seoul(S1)".
        /// </summary>
        void 경남정보기술전표()
        {
            foreach (DataRow dr in this.dtSourceDocu.Rows)
            {
                for (int i = 1; i <= 8; i++)
                {
                    if (D.GetString(dr["CD_MNGD" + i]) != "")
                        dr["NM_MNGD" + i] = D.GetString(dr["NM_MNGD" + i])
                            + "(" + D.GetString(dr["CD_MNGD" + i]) + ")";
                }
            }
        }

        #endregion

        #region // galnoren

        /// <summary>
        /// Prepares notes and group names in the source, then splits it into dtTHINK and dtTHINK2
        /// with 8 as the limit. In each part, SUM_ALL shows the document's debit total on the
        /// document's first row only.
        /// </summary>
        void 팅크웨어전표()
        {
            // Both dictionaries are keyed by NO_DOCU. One holds the document's total AM_DR, the
            // other its number of lines.
            Dictionary<string, decimal> Dicsum = new Dictionary<string, decimal>();
            Dictionary<string, int> Dicline = new Dictionary<string, int>();

            if (this.dtSourceDocu.Columns.Contains("SUM_ALL") == false)
                this.dtSourceDocu.Columns.Add("SUM_ALL", typeof(decimal));

            foreach (DataRow dr in this.dtSourceDocu.Rows)
            {
                // Both the source table and DtNote are passed to _M.MergeNote for the current row.
                _M.MergeNote(DtSourceDocu, DtNote, dr);

                // Every bare "\n" becomes "\r\n" in NM_DOCU_NOTE.
                dr["NM_DOCU_NOTE"] = D.GetString(dr["NM_DOCU_NOTE"]).Replace("\n", "\r\n");

                #region // 500, 600, 700
                string no_docu = D.GetString(dr["NO_DOCU"]);

                // The total and the line count are computed once per document, on its first row
                // encountered. Later rows of the same document reuse them.
                if (!Dicsum.ContainsKey(no_docu))
                {
                    decimal sum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU = '" + no_docu + "'"));
                    Dicsum.Add(no_docu, sum);
                }

                if (!Dicline.ContainsKey(no_docu))
                {
                    // The line count is the number of source rows sharing this NO_DOCU.
                    int no_line = this.dtSourceDocu.Select("NO_DOCU = '" + no_docu + "'").Length;
                    Dicline.Add(no_docu, no_line);
                }
                #endregion

                #region // 적요
                // For accounts 1129000 and 2129000, NM_NOTE is rebuilt from NM_MNGD3. A
                // 10-character NM_MNGD4 adds "/123-45-67890" style text plus "/" and NM_MNGD5. A
                // longer one is added as is. A shorter one adds nothing.
                if (D.GetString(dr["CD_ACCT"]) == "1129000" || D.GetString(dr["CD_ACCT"]) == "2129000")
                {
                    string s = string.Empty;

                    if (D.GetString(dr["NM_MNGD4"]).Length == 10)
                        s = "/" + D.GetString(dr["NM_MNGD4"]).Substring(0, 3)
                            + "-" + D.GetString(dr["NM_MNGD4"]).Substring(3, 2)
                            + "-" + D.GetString(dr["NM_MNGD4"]).Substring(5, 5)
                            + "/" + D.GetString(dr["NM_MNGD5"]);
                    else if (D.GetString(dr["NM_MNGD4"]).Length > 10)
                        s = "/" + D.GetString(dr["NM_MNGD4"])
                            + "/" + D.GetString(dr["NM_MNGD5"]);

                    dr["NM_NOTE"] = D.GetString(dr["NM_MNGD3"]) + s;
                }
                #endregion

                #region // 적요1
                // For these nine group codes, NM_ACGRP takes the value of NM_ACGRP2. Other groups
                // keep their name.
                if (D.GetString(dr["CD_ACGRP"]) == "510"
                                        || D.GetString(dr["CD_ACGRP"]) == "610"
                                        || D.GetString(dr["CD_ACGRP"]) == "710"
                                        || D.GetString(dr["CD_ACGRP"]) == "520"
                                        || D.GetString(dr["CD_ACGRP"]) == "620"
                                        || D.GetString(dr["CD_ACGRP"]) == "720"
                                        || D.GetString(dr["CD_ACGRP"]) == "530"
                                        || D.GetString(dr["CD_ACGRP"]) == "630"
                                        || D.GetString(dr["CD_ACGRP"]) == "730")
                    dr["NM_ACGRP"] = D.GetString(dr["NM_ACGRP2"]);
                #endregion
            }

            // Both targets clone the source schema, which already includes SUM_ALL from the step
            // above.
            this.dtTHINK = dtSourceDocu.Clone();
            this.dtTHINK2 = dtSourceDocu.Clone();

            // The source and the two empty clones, passed by ref, go to _M.테이블쪼개기 with 8.
            _M.테이블쪼개기(DtSourceDocu, ref dtTHINK, ref dtTHINK2, 8);

            // arl records which documents have already received their total, so each document's
            // total lands on its first row and later rows get 0.
            List<object> arl = new List<object>();

            if (this.dtTHINK.Columns.Contains("SUM_ALL") == false)
                this.dtTHINK.Columns.Add("SUM_ALL", typeof(decimal));

            foreach (object minnr in dtTHINK.Rows)
            {
                DataRow dr = (DataRow)minnr;

                // In dtTHINK, a document with more than 8 lines gets 0 even on its first row. For
                // example, 10 lines totalling 500 give 0 here, while 6 lines totalling 300 give
                // 300.
                if (Dicsum.ContainsKey(D.GetString(dr["NO_DOCU"])) && !arl.Contains(dr["NO_DOCU"]))
                {
                    int line = Dicline[D.GetString(dr["NO_DOCU"])];
                    dr["SUM_ALL"] = line > 8 ? 0 : Dicsum[D.GetString(dr["NO_DOCU"])];
                    arl.Add(dr["NO_DOCU"]);
                }
                else
                    dr["SUM_ALL"] = 0;
            }

            arl.Clear();

            // In dtTHINK2, the first row of each document gets its full total whatever its line
            // count, so the 10-line example shows 500 here.
            foreach (object minnr in dtTHINK2.Rows)
            {
                DataRow dr = (DataRow)minnr;

                if (Dicsum.ContainsKey(D.GetString(dr["NO_DOCU"])) && !arl.Contains(dr["NO_DOCU"]))
                {
                    dr["SUM_ALL"] = Dicsum[D.GetString(dr["NO_DOCU"])];
                    arl.Add(dr["NO_DOCU"]);
                }
                else
                    dr["SUM_ALL"] = 0;
            }

            // Both result tables are marked unchanged.
            dtTHINK.AcceptChanges();
            dtTHINK2.AcceptChanges();
        }

        #endregion

        #region // 미쓰비시전기

        /// <summary>
        /// Derives shortened document numbers and a padded account number. A NO_DOCU starting with
        /// "FA" must be at least 15 characters and any other at least 10, or Substring throws.
        /// </summary>
        void 미쓰비시전표()
        {
            if (this.DtSourceDocu.Columns.Contains("NO_DOCU_NEW") == false)
                this.DtSourceDocu.Columns.Add("NO_DOCU_NEW", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("NO_DOCU_NEW2") == false)
                this.DtSourceDocu.Columns.Add("NO_DOCU_NEW2", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("NO_ACCT_NEW") == false)
                this.DtSourceDocu.Columns.Add("NO_ACCT_NEW", typeof(string));

            foreach (DataRow dr in this.DtSourceDocu.Rows)
            {
                // An "FA" number keeps characters 7 to 14, and any other keeps characters 2 to 9.
                if (D.GetString(dr["NO_DOCU"]).Substring(0, 2) == "FA")
                    dr["NO_DOCU_NEW"] = D.GetString(dr["NO_DOCU"]).Substring(7, 8);
                else
                    dr["NO_DOCU_NEW"] = D.GetString(dr["NO_DOCU"]).Substring(2, 8);

                // NO_DOCU_NEW2 holds the last four characters of NO_DOCU.
                dr["NO_DOCU_NEW2"] = D.GetString(dr["NO_DOCU"]).Substring(D.GetString(dr["NO_DOCU"]).Length - 4, 4);

                // Left-pads with zeros to at least four characters, so "7" gives "0007". Longer
                // values are unchanged.
                dr["NO_ACCT_NEW"] = D.GetString(dr["NO_ACCT"]).PadLeft(4, '0');
            }
        }

        #endregion

        #region // 삼전전자

        void 삼전전표()
        {
        }

        #endregion

        #region // meltano

        /// <summary>
        /// Splits each row's C15 text into deposit number and name columns, and passes every row to
        /// _M.MegerTax together with dtSourceTax.
        /// </summary>
        void 예탁결재원전표()
        {
            if (this.DtSourceDocu.Columns.Contains("C15_NO_DEPOSIT") == false)
                this.DtSourceDocu.Columns.Add("C15_NO_DEPOSIT", typeof(string));

            if (this.DtSourceDocu.Columns.Contains("C15_NM_DEPOSIT") == false)
                this.DtSourceDocu.Columns.Add("C15_NM_DEPOSIT", typeof(string));

            foreach (DataRow dr in this.DtSourceDocu.Rows)
            {
                string mng = GetNMMNG(dr, "C15");

                string[] mng1 = null;

                if (mng != string.Empty)
                {
                    // Empty parts are removed before counting. Both "a/b/c" and "a//b/c" yield
                    // three parts, giving number "b" and name "c". Any other part count leaves
                    // both columns unset.
                    mng1 = mng.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                    if (mng1.Length == 3)
                    {
                        dr["C15_NO_DEPOSIT"] = mng1[1];
                        dr["C15_NM_DEPOSIT"] = mng1[2];
                    }
                }

                _M.MegerTax(this.DtSourceDocu, this.dtSourceTax, dr);
            }
        }

        #endregion

        #region // sydetor

        void 코위즈전표()
        {
        }

        #endregion

        #region // lorsaro

        /// <summary>
        /// Blanks the account name on rows below account level 3 and shows the A02 code in the
        /// first management slot.
        /// </summary>
        void 휴먼택전표()
        {
            foreach (DataRow dr in this.DtSourceDocu.Rows)
            {
                // A single space is written instead of an empty string whenever TP_ACLEVEL is not
                // "3".
                if (D.GetString(dr["TP_ACLEVEL"]) != "3")
                    dr["NM_ACCT"] = " ";

                // NM_MNGD1 is replaced only when slot 1 itself is A02; other slots are not
                // checked.
                if (D.GetString(dr["CD_MNG1"]) == "A02")
                    dr["NM_MNGD1"] = dr["CD_A02"];
            }
        }

        #endregion

        #region // prilavan

        /// <summary>
        /// Writes a dashed form of 10-character C01 entries, then builds dtGNTU합계. Lines with
        /// NO_BDOLINE 0 are copied into it as is, and one summed row is added for each distinct
        /// header, account and side combination of the other lines.
        /// </summary>
        void 지엔텔전표()
        {
            for (int no = 0; no < this.dtSourceDocu.Rows.Count; no++)
            {
                for (int i = 1; i <= 8; i++)
                {
                    // Only slots whose CD_MNGi is "C01" go on. The result goes to NM_CD_MNGDi, so
                    // NM_MNGDi itself is left unchanged.
                    if (D.GetString(this.dtSourceDocu.Rows[no]["CD_MNG" + i.ToString()]) != "C01")
                        continue;

                    // A 10-character value is split 3-2-5, so "1234567890" gives "123-45-67890".
                    // Other lengths write nothing.
                    if (D.GetString(this.dtSourceDocu.Rows[no]["NM_MNGD" + i.ToString()]).Length == 10)
                    {
                        this.dtSourceDocu.Rows[no]["NM_CD_MNGD" + D.GetString(i)] = D.GetString(this.dtSourceDocu.Rows[no]["NM_MNGD" + i.ToString()]).Substring(0, 3)
                            + "-" + D.GetString(this.dtSourceDocu.Rows[no]["NM_MNGD" + i.ToString()]).Substring(3, 2)
                            + "-" + D.GetString(this.dtSourceDocu.Rows[no]["NM_MNGD" + i.ToString()]).Substring(5, 5);
                    }
                }
            }

            // dtGNTU합계 starts as an empty copy of the source schema.
            dtGNTU합계 = this.dtSourceDocu.Clone();

            // Rows with NO_BDOLINE 0 are imported unchanged.
            DataRow[] r1 = dtSourceDocu.Select("NO_BDOLINE = 0");

            foreach (DataRow drr in r1)
            {
                DataRow row = (DataRow)drr;

                dtGNTU합계.ImportRow(row);
            }

            // The view holds only the rows with a nonzero NO_BDOLINE. ToTable with distinct set
            // then gives one row per distinct combination of the nine fields.
            DataView view = new DataView(dtSourceDocu, "NO_BDOLINE <> 0", string.Empty, DataViewRowState.CurrentRows);

            bool distinct = true;
            string[] fieldlist = { "NO_DOCU"
                                     , "NM_PC"
                                     , "NM_TP_DOCU"
                                     , "DT_ACCT"
                                     , "NM_DEPT"
                                     , "NM_WRITE"
                                     , "CD_ACCT"
                                     , "NM_ACCT"
                                     , "TP_DRCR"};

            DataTable table = view.ToTable(distinct, fieldlist);

            foreach (object db in table.Rows)
            {
                DataRow dr = (DataRow)db;

                DataRow row = dtGNTU합계.NewRow();

                row["NO_DOCU"] = dr["NO_DOCU"];
                row["NM_PC"] = dr["NM_PC"];
                row["NM_TP_DOCU"] = dr["NM_TP_DOCU"];
                row["DT_ACCT"] = dr["DT_ACCT"];
                row["NM_DEPT"] = dr["NM_DEPT"];
                row["NM_WRITE"] = dr["NM_WRITE"];
                row["CD_ACCT"] = dr["CD_ACCT"];
                row["NM_ACCT"] = dr["NM_ACCT"];
                // Both sums filter on NO_DOCU, CD_ACCT and TP_DRCR only. The other grouping fields
                // and NO_BDOLINE do not take part in the filter.
                row["AM_DR"] = dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_ACCT = '" + D.GetString(dr["CD_ACCT"]) + "' AND TP_DRCR = '" + D.GetString(dr["TP_DRCR"]) + "'");
                row["AM_CR"] = dtSourceDocu.Compute("SUM(AM_CR)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_ACCT = '" + D.GetString(dr["CD_ACCT"]) + "' AND TP_DRCR = '" + D.GetString(dr["TP_DRCR"]) + "'");

                dtGNTU합계.Rows.Add(row);
            }

            // AcceptChanges marks the imported and summary rows as unchanged.
            dtGNTU합계.AcceptChanges();

            // Only the default view is sorted by NO_DOCU then CD_ACCT; the physical row order is
            // unchanged.
            dtGNTU합계.DefaultView.Sort = "NO_DOCU, CD_ACCT ASC";
        }

        #endregion

        #region // talleno

        /// <summary>
        /// Pads the account number and reformats B21 and C01 management values in place, across
        /// slots 1 to 8 of every row.
        /// </summary>
        void 청담러닝전표()
        {
            if (this.DtSourceDocu.Columns.Contains("NO_ACCT_NEW") == false)
                this.DtSourceDocu.Columns.Add("NO_ACCT_NEW", typeof(string));

            foreach (DataRow dr in DtSourceDocu.Rows)
            {
                // The same zero padding as elsewhere applies, so "7" gives "0007".
                dr["NO_ACCT_NEW"] = D.GetString(dr["NO_ACCT"]).PadLeft(4, '0');

                for (int i = 1; i <= 8; i++)
                {
                    // An 8-character B21 value is split 4-2-2 with slashes, so "ABCDEFGH" gives
                    // "ABCD/EF/GH".
                    if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "B21"
                        && D.GetString(dr["NM_MNGD" + D.GetString(i)]).Length == 8)
                    {
                        dr["NM_MNGD" + D.GetString(i)] = D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(0, 4)
                            + "/" + D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(4, 2)
                            + "/" + D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(6, 2);
                    }

                    // A 10-character C01 value is split 3-2-5 with dashes, so "1234567890" gives
                    // "123-45-67890".
                    if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "C01"
                        && D.GetString(dr["NM_MNGD" + D.GetString(i)]).Length == 10)
                    {
                        dr["NM_MNGD" + D.GetString(i)] = D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(0, 3)
                            + "-" + D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(3, 2)
                            + "-" + D.GetString(dr["NM_MNGD" + D.GetString(i)]).Substring(5, 5);
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
