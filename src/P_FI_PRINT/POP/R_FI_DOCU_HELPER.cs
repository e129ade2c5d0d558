/*
 * Reshapes the voucher rows in the shared dtSourceDocu table into the tables a voucher print
 * layout binds to: a partner table, numbered debit and credit line tables, one-row-per-account
 * summaries with their detail lines, and rows that pair debit and credit lines side by side. Most
 * methods read dtSourceDocu directly and fill or return fresh DataTables, while dtPartners, dtDr,
 * dtCr, dtEPNOTE, dtGroup and 결재란SetNum are fields shared across the class. CreateTablePartners
 * also writes LN_PARTNER back into dtSourceDocu, so anything copying that column sees the A06 name
 * only after it has run. 남서울대전용 builds whichever of the partner and debit/credit tables are still
 * null, then rebuilds dtGroup and derives 결재란SetNum from the rebuilt table. Rows whose TP_DRCR is
 * blank are skipped by the partner, debit/credit, parameter and note builders.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Duzon.Common.Forms;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        #region -> SetDt
        /// <summary>
        /// Rebuilds dtPartners from scratch with one row per source line that has both a TP_DRCR
        /// and a CD_PARTNER. Bank name, deposit number and NM_PTR come from the C15 management item
        /// when one is present, otherwise from the source row's own columns.
        /// </summary>
        private void CreateTablePartners()
        {
            this.dtPartners = new DataTable();
            this.dtPartners.Columns.Add("NO_DOCU", typeof(string));
            this.dtPartners.Columns.Add("LN_PARTNER", typeof(string));
            this.dtPartners.Columns.Add("NM_CEO", typeof(string));
            this.dtPartners.Columns.Add("NM_PTR", typeof(string));
            this.dtPartners.Columns.Add("AM_DR", typeof(decimal));
            this.dtPartners.Columns.Add("AM_CR", typeof(decimal));
            this.dtPartners.Columns.Add("NM_PARTBANK", typeof(string));
            this.dtPartners.Columns.Add("NO_DEPOSIT", typeof(string));
            this.dtPartners.Columns.Add("AM_TAXVAT", typeof(string));

            string NO_DOCU;
            string TP_DRCR;
            string CD_PARTNER;
            string MNGD_10;
            string MNGD_15;

            string[] mngSplit;
            DataRow row;

            foreach (DataRow dr in this.dtSourceDocu.Rows)
            {
                NO_DOCU = D.GetString(dr["NO_DOCU"]);
                TP_DRCR = D.GetString(dr["TP_DRCR"]);
                CD_PARTNER = D.GetString(dr["CD_PARTNER"]);

                if (TP_DRCR == "")
                { //입력해야할 행 공백 세팅
                    continue;
                }

                // Lines without a partner code add no row, so a voucher with no partner lines has
                // no rows in dtPartners.
                if (CD_PARTNER == "")
                    continue;

                // Both values come from the first of the eight CD_MNGn slots holding that code, or
                // "" when none does.
                MNGD_10 = GetNMMNG(dr, "A06");
                MNGD_15 = GetNMMNG(dr, "C15");
                mngSplit = null;

                if (MNGD_15 != "")
                {
                    try
                    {
                        // RemoveEmptyEntries drops blank pieces, so "AB//CD" yields two parts, AB
                        // and CD, not three.
                        mngSplit = MNGD_15.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    catch { }
                }

                row = this.dtPartners.NewRow();
                row["NO_DOCU"] = dr["NO_DOCU"];
                // This assignment changes the source row as well, so dtSourceDocu must have an
                // LN_PARTNER column and keeps the A06 name after this method returns.
                dr["LN_PARTNER"] = MNGD_10;
                row["LN_PARTNER"] = MNGD_10;
                row["NM_CEO"] = dr["NM_CEO"];

                // Parts map by position: part 0 is NM_PARTBANK, part 1 NO_DEPOSIT, part 2 NM_PTR,
                // and any missing part is "". With "AB//CD", NO_DEPOSIT becomes CD and NM_PTR
                // stays blank.
                if (mngSplit != null)
                {
                    row["NM_PARTBANK"] = mngSplit.Length > 0 ? D.GetString(mngSplit[0]) : "";
                    row["NO_DEPOSIT"] = mngSplit.Length > 1 ? D.GetString(mngSplit[1]) : "";
                    row["NM_PTR"] = mngSplit.Length > 2 ? D.GetString(mngSplit[2]) : "";
                }
                else
                {
                    row["NM_PARTBANK"] = dr["NM_PARTBANK"];
                    row["NO_DEPOSIT"] = dr["NO_DEPOSIT"];
                    row["NM_PTR"] = dr["NM_PTR"];
                }

                // A debit whose text is exactly "0.0000" counts as zero here, and the partner row
                // then shows the credit amount in both AM_DR and AM_CR. Otherwise each side keeps
                // its own value.
                if (dr["AM_DR"] == null || dr["AM_DR"].ToString() == "0.0000")
                {
                    row["AM_CR"] = dr["AM_CR"];
                    row["AM_DR"] = dr["AM_CR"];
                }
                else
                {
                    row["AM_CR"] = dr["AM_CR"];
                    row["AM_DR"] = dr["AM_DR"];
                }
                row["AM_TAXVAT"] = dr["AM_TAXVAT"];
                this.dtPartners.Rows.Add(row);
            }
        }

        /// <summary>
        /// Rebuilds dtDr from TP_DRCR "1" lines and dtCr from TP_DRCR "2" lines, numbering each
        /// side separately within a voucher. DR_AMT/CR_AMT take the line amount, and DR_SUM/CR_SUM
        /// are copied from AM_DR_SUM/AM_CR_SUM.
        /// </summary>
        private void CreateTableDrCr()
        {
            this.dtDr = new DataTable();
            this.dtDr.Columns.Add("NO_DOCU", typeof(string));
            this.dtDr.Columns.Add("NO_DOLINE", typeof(int));
            this.dtDr.Columns.Add("DR_NO", typeof(int));
            this.dtDr.Columns.Add("DR_NAME", typeof(string));
            this.dtDr.Columns.Add("DR_AMT", typeof(decimal));
            this.dtDr.Columns.Add("DR_SUM", typeof(decimal));

            this.dtCr = new DataTable();
            this.dtCr.Columns.Add("NO_DOCU", typeof(string));
            this.dtCr.Columns.Add("NO_DOLINE", typeof(int));
            this.dtCr.Columns.Add("CR_NO", typeof(int));
            this.dtCr.Columns.Add("CR_NAME", typeof(string));
            this.dtCr.Columns.Add("CR_AMT", typeof(decimal));
            this.dtCr.Columns.Add("CR_SUM", typeof(decimal));

            int drCnt = 0;
            int crCnt = 0;
            string drNewNo = "";
            string crNewNo = "";

            DataRow row;

            foreach (DataRow dr in this.dtSourceDocu.Rows)
            {
                string tp_drcr = D.GetString(dr["TP_DRCR"]);

                if (tp_drcr == "")
                { //입력해야할 행 공백 세팅
                    continue;
                }
                else if (tp_drcr == "1")
                {
                    // The counter resets only when NO_DOCU differs from the previous line on the
                    // same side, so rows must be grouped by voucher. Debit order A, A, B, A
                    // numbers 1, 2, 1, 1.
                    if (drNewNo != D.GetString(dr["NO_DOCU"]))
                    {
                        drCnt = 0;
                        drNewNo = D.GetString(dr["NO_DOCU"]);
                    }

                    row = this.dtDr.NewRow();
                    row["NO_DOCU"] = dr["NO_DOCU"];
                    row["NO_DOLINE"] = dr["NO_DOLINE"];
                    // The pre-increment makes numbering start at 1 for the first line of each
                    // voucher.
                    row["DR_NO"] = ++drCnt;
                    row["DR_NAME"] = dr["NM_ACCT"];
                    row["DR_AMT"] = dr["AM_DR"];
                    row["DR_SUM"] = dr["AM_DR_SUM"];
                    this.dtDr.Rows.Add(row);
                }
                else if (tp_drcr == "2")
                {
                    if (crNewNo != D.GetString(dr["NO_DOCU"]))
                    {
                        crCnt = 0;
                        crNewNo = D.GetString(dr["NO_DOCU"]);
                    }

                    row = this.dtCr.NewRow();
                    row["NO_DOCU"] = dr["NO_DOCU"];
                    row["NO_DOLINE"] = dr["NO_DOLINE"];
                    row["CR_NO"] = ++crCnt;
                    row["CR_NAME"] = dr["NM_ACCT"];
                    row["CR_AMT"] = dr["AM_CR"];
                    row["CR_SUM"] = dr["AM_CR_SUM"];
                    this.dtCr.Rows.Add(row);
                }
            }
        }

        #endregion

        #region -> 남서울대전용

        /// <summary>
        /// Creates the debit/credit and partner tables if they are missing, gets a per-voucher
        /// count from each of the four tables, and rebuilds dtGroup from the largest count per
        /// voucher.
        /// </summary>
        internal void 남서울대전용(int EpnoteCnt, int DrCnt, int CrCnt, int PartnerCnt)
        {
            // Each table is built only when its field is null, so a table built earlier is reused
            // as it stands.
            if (this.dtEPNOTE == null) CreateTableEPNOTE();
            if (this.dtDr == null) CreateTableDrCr();
            if (this.dtPartners == null) CreateTablePartners();

            // new dictionary
            Dictionary<string, int> dicEP = this._M.Set전표번호새그룹핑일반(ref this.dtEPNOTE, EpnoteCnt);
            // The tables are passed by ref, so after each call the fields hold whatever table the
            // helper leaves in them. The source table also goes to the debit and credit calls.
            Dictionary<string, int> dicDr = this._M.Set전표번호새그룹핑일반(ref this.dtDr, DrCnt, ref this.dtSourceDocu);
            Dictionary<string, int> dicCr = this._M.Set전표번호새그룹핑일반(ref this.dtCr, CrCnt, ref this.dtSourceDocu);
            Dictionary<string, int> dicPartner = this._M.Set전표번호새그룹핑일반(ref this.dtPartners, PartnerCnt);

            Dictionary<string, int> dicGroup = new Dictionary<string, int>();

            foreach (DataRow dr in this.dtGroup.Rows)
            {
                // The count starts at 1 and only grows. With EP 2, debit 3, no credit entry and
                // partner 1, the voucher gets 3. A voucher missing from all four dictionaries gets
                // 1.
                int rowCount = 1;
                string noDocu = D.GetString(dr["NO_DOCU"]);

                if (dicEP.ContainsKey(noDocu))
                    rowCount = (rowCount < dicEP[noDocu]) ? dicEP[noDocu] : rowCount;

                if (dicDr.ContainsKey(noDocu))
                    rowCount = (rowCount < dicDr[noDocu]) ? dicDr[noDocu] : rowCount;

                if (dicCr.ContainsKey(noDocu))
                    rowCount = (rowCount < dicCr[noDocu]) ? dicCr[noDocu] : rowCount;

                if (dicPartner.ContainsKey(noDocu))
                    rowCount = (rowCount < dicPartner[noDocu]) ? dicPartner[noDocu] : rowCount;

                // Dictionary.Add throws on a repeated key, so each NO_DOCU may appear only once in
                // dtGroup.
                dicGroup.Add(noDocu, rowCount);
            }

            // group 테이블 다시 만들기
            this.dtGroup = this._M.Set전표번호새그룹핑그룹(this.dtGroup, dicGroup);
            // This must follow the rebuild, because it reads NO_DOCU_OLD from the new dtGroup, not
            // from the old one.
            this.결재란SetNum = this._M.결재란SetNum(this.dtGroup, "NO_DOCU_OLD");
        }

        /// <summary>
        /// Same regrouping as the four-count overload, but only the EP table and dtSourceDocu
        /// itself set the per-voucher count.
        /// </summary>
        internal void 남서울대전용(int EpnoteCnt, int DtDocuCnt)
        {
            if (this.dtEPNOTE == null) CreateTableEPNOTE();
            if (this.dtDr == null) CreateTableDrCr();
            if (this.dtPartners == null) CreateTablePartners();

            // new dictionary
            Dictionary<string, int> dicEP = this._M.Set전표번호새그룹핑일반(ref this.dtEPNOTE, EpnoteCnt);
            // dtSourceDocu is passed by ref, so the shared source field may point to a different
            // table after this call.
            Dictionary<string, int> dicDt = this._M.Set전표번호새그룹핑일반(ref this.dtSourceDocu, DtDocuCnt);

            Dictionary<string, int> dicGroup = new Dictionary<string, int>();

            foreach (DataRow dr in this.dtGroup.Rows)
            {
                int rowCount = 1;
                string noDocu = D.GetString(dr["NO_DOCU"]);

                if (dicEP.ContainsKey(noDocu))
                    rowCount = (rowCount < dicEP[noDocu]) ? dicEP[noDocu] : rowCount;

                if (dicDt.ContainsKey(noDocu))
                    rowCount = (rowCount < dicDt[noDocu]) ? dicDt[noDocu] : rowCount;

                dicGroup.Add(noDocu, rowCount);
            }

            // group 테이블 다시 만들기
            this.dtGroup = this._M.Set전표번호새그룹핑그룹(this.dtGroup, dicGroup);
            this.결재란SetNum = this._M.결재란SetNum(this.dtGroup, "NO_DOCU_OLD");
        }

        #endregion

        #region -> Get관리항목

        /// <summary>
        /// Scans slots CD_MNG1 to CD_MNG8 in order and returns NM_MNGDn of the first slot whose
        /// code matches, or "" if none does. The row must have all eight slot columns, or the
        /// indexer throws.
        /// </summary>
        private string GetNMMNG(DataRow dRow, string Code)
        {
            for (int i = 1; i <= 8; i++)
            {
                string MNG = "CD_MNG" + i.ToString();
                string NM_MNGD = "NM_MNGD" + i.ToString();
                if (D.GetString(dRow[MNG]) == Code)
                {
                    return D.GetString(dRow[NM_MNGD]);
                }
            }
            return "";
        }

        /// <summary>
        /// Searches every source row of the voucher in table order. The first row with the code in
        /// any slot decides the result, and rows of the voucher without the code are passed over.
        /// </summary>
        private string GetNMMNG(string no_docu, string Code)
        {
            foreach (DataRow dRow in this.dtSourceDocu.Rows)
            {
                if (no_docu == D.GetString(dRow["NO_DOCU"]))
                {
                    for (int i = 1; i <= 8; i++)
                    {
                        string MNG = "CD_MNG" + i.ToString();
                        string NM_MNGD = "NM_MNGD" + i.ToString();
                        if (D.GetString(dRow[MNG]) == Code)
                        {
                            return D.GetString(dRow[NM_MNGD]);
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Same slot scan as GetNMMNG, but returns the item's code value CD_MNGDn instead of its
        /// name.
        /// </summary>
        private string GetCDMNG(DataRow dRow, string Code)
        {
            for (int i = 1; i <= 8; i++)
            {
                string MNG = "CD_MNG" + i.ToString();
                string CD_MNGD = "CD_MNGD" + i.ToString();
                if (D.GetString(dRow[MNG]) == Code)
                {
                    return D.GetString(dRow[CD_MNGD]);
                }
            }
            return "";
        }

        /// <summary>
        /// 거래처 해당 전표의 값들을 리턴
        /// </summary>
        private List<string> GetPartners(string no_docu)
        {
            // Collects the non-blank NM_PARTNER values of the voucher's rows in Select order,
            // keeping repeats, so two lines with the same partner give it twice.
            string cond = "NO_DOCU = '" + no_docu + "'";
            DataRow[] rows = this.dtSourceDocu.Select(cond);

            List<string> rst = new List<string>();

            foreach (DataRow dr in rows)
            {
                string p = D.GetString(dr["NM_PARTNER"]);
                if (p != "")
                    rst.Add(p);
            }
            return rst;
        }
        /// <summary>
        /// 거래처 해당 전표의 값들을 리턴 - distincts
        /// </summary>
        private List<string> GetPartners2(string no_docu)
        {
            // Same as GetPartners, but a name already in the list is not added again, so each
            // partner appears once at its first position.
            string cond = "NO_DOCU = '" + no_docu + "'";
            DataRow[] rows = this.dtSourceDocu.Select(cond);

            List<string> rst = new List<string>();

            foreach (DataRow dr in rows)
            {
                string p = D.GetString(dr["NM_PARTNER"]);
                if (p != "")
                {
                    if (!rst.Contains(p))
                        rst.Add(p);
                }
            }
            return rst;
        }

        /// <summary>
        /// 기타소득자
        /// </summary>
        private List<string> 기타소득자(string no_docu)
        {
            // Collects the distinct non-blank C19 values of the voucher's rows, in the order they
            // first appear.
            string cond = "NO_DOCU = '" + no_docu + "'";
            DataRow[] rows = this.dtSourceDocu.Select(cond);

            List<string> rst = new List<string>();

            foreach (DataRow dr in rows)
            {
                string p = D.GetString(dr["C19"]);
                if (p != "")
                {
                    if (!rst.Contains(p))
                        rst.Add(p);
                }
            }
            return rst;
        }
        #endregion

        #region -> GetNMD_MNGD
        /// <summary>
        /// Joins the non-blank NM_MNGDn names with "*". An A06 item also gets its code in brackets
        /// unless the code is "00". With slot 1 "Foo" (A06, code 12) and slot 2 "Bar", the text
        /// builds to "Foo(12)**Bar*" and is returned as "Foo(12)**Bar".
        /// </summary>
        private string GetNMD_MNGD(DataRow dRow)
        {
            string nmd_mngd = "";
            string s = "";

            for (int i = 1; i <= 8; i++)
            {
                s = D.GetString(dRow["NM_MNGD" + i.ToString()]);
                // The A06 suffix is added even when the name is blank, so such a slot still adds
                // "(12)*" to the text.
                if ("A06" == D.GetString(dRow["CD_MNG" + i.ToString()]))
                {
                    if (D.GetString(dRow["CD_MNGD" + i.ToString()]) != "00")
                        s += "(" + D.GetString(dRow["CD_MNGD" + i.ToString()]) + ")*";
                }

                // Blank slots add nothing, and the accumulated text is left as it is.
                if (String.IsNullOrEmpty(s))
                    nmd_mngd = (nmd_mngd ?? "");
                else
                    nmd_mngd += s + "*";
            }

            // The guard stops Substring from getting a length of -1 when no slot added text.
            // Otherwise the final character, always a "*", is cut.
            if (nmd_mngd != string.Empty
                || nmd_mngd != "")
                nmd_mngd = nmd_mngd.Substring(0, nmd_mngd.Length - 1);

            // An A06 slot with an empty code adds "()", and this step strips that, leaving only
            // the separators.
            return nmd_mngd.Replace("()", "");
        }

        /// <summary>
        /// Same joining as GetNMD_MNGD, but the bracketed code goes on slots matching the given
        /// Code, and "00" is not treated specially.
        /// </summary>
        private string GetNMD_MNGD2(DataRow dRow, string Code)
        {
            string nmd_mngd = "";
            string s = "";

            for (int i = 1; i <= 8; i++)
            {
                s = D.GetString(dRow["NM_MNGD" + i.ToString()]);
                if (Code == D.GetString(dRow["CD_MNG" + i.ToString()]))
                    s += "(" + D.GetString(dRow["CD_MNGD" + i.ToString()]) + ")*";

                if (String.IsNullOrEmpty(s))
                    nmd_mngd = (nmd_mngd ?? "");
                else
                    nmd_mngd += s + "*";
            }

            if (nmd_mngd != string.Empty
                || nmd_mngd != "")
                nmd_mngd = nmd_mngd.Substring(0, nmd_mngd.Length - 1);
            return nmd_mngd.Replace("()", "");
        }
        #endregion
        
        #region -> 채권 ( 차변 거래처 / 어음 no )
        /// <summary>
        /// Groups the values of the column named by param by voucher number, taking debit lines
        /// when 구분 is 1 and credit lines when it is 2. Any other 구분 returns an empty dictionary.
        /// </summary>
        public Dictionary<string, List<string>> GetParam(int 구분, string param)
        {
            Dictionary<string, List<string>> rst = new Dictionary<string, List<string>>();
            // 구분 : 1 ( 차변 )
            // 구분 : 2 ( 대변 )
            string tp_drcr, no_docu_s, param_s;
            foreach (DataRow dr in this.dtSourceDocu.Rows)
            {
                tp_drcr = D.GetString(dr["TP_DRCR"]);
                no_docu_s = D.GetString(dr["NO_DOCU"]);
                // The column is read before the blank-line check, so the param column must exist
                // in dtSourceDocu even for rows that are skipped.
                param_s = D.GetString(dr[param]);

                if (tp_drcr == "")
                { //입력해야할 행 공백 세팅
                    continue;
                }

                // A non-blank line with no voucher number stops the whole build with an exception,
                // so no partial dictionary is returned.
                if (no_docu_s == "")
                    throw new Exception("전표번호가 비어있습니다.");

                // Values are added in row order, blanks included, so list positions match the
                // voucher's debit or credit lines.
                if (구분 == 1 && tp_drcr == "1")
                {
                    if (!rst.ContainsKey(no_docu_s))
                    {
                        List<String> nm = new List<string>();
                        rst.Add(no_docu_s, nm);
                    }
                    rst[no_docu_s].Add(param_s);
                }
                else if (구분 == 2 && tp_drcr == "2")
                {
                    if (!rst.ContainsKey(no_docu_s))
                    {
                        List<String> nm = new List<string>();
                        rst.Add(no_docu_s, nm);
                    }
                    rst[no_docu_s].Add(param_s);
                }
            }
            return rst;
        }

        /// <summary>
        /// Works like GetParam fixed on the NM_NOTE column: per voucher, the notes of its debit (구분
        /// 1) or credit (구분 2) lines in row order.
        /// </summary>
        public Dictionary<string, List<string>> GetNmNotes(int 구분)
        {
            Dictionary<string, List<string>> rst = new Dictionary<string, List<string>>();

            // 구분 : 1 ( 차변 )
            // 구분 : 2 ( 대변 )
            string tp_drcr, no_docu_s, note;
            foreach (DataRow dr in this.dtSourceDocu.Rows)
            {
                tp_drcr = D.GetString(dr["TP_DRCR"]);
                no_docu_s = D.GetString(dr["NO_DOCU"]);
                note = D.GetString(dr["NM_NOTE"]);

                if (tp_drcr == "")
                { //입력해야할 행 공백 세팅
                    continue;
                }

                if (no_docu_s == "")
                    throw new Exception("전표번호가 비어있습니다.");

                if (구분 == 1 && tp_drcr == "1")
                {
                    if (!rst.ContainsKey(no_docu_s))
                    {
                        List<String> nm = new List<string>();
                        rst.Add(no_docu_s, nm);
                    }
                    rst[no_docu_s].Add(note);
                }
                else if (구분 == 2 && tp_drcr == "2")
                {
                    if (!rst.ContainsKey(no_docu_s))
                    {
                        List<String> nm = new List<string>();
                        rst.Add(no_docu_s, nm);
                    }
                    rst[no_docu_s].Add(note);
                }
            }
            return rst;
        }
        #endregion

        #region -> 채권Setting

        /**
         채권결의서 기결의서는 Layout 구조가 일반과 다르므로 재 setting 시켜줌
        **/

        internal DataTable DocuSetting()
        {
            // Builds one output row for each distinct voucher/account pair. Pairs with several
            // lines become a single summed line with a label note, and pairs with one line copy
            // that line whole.
            DataTable dtDocuSetting = this.DataSchema();
            DataView view = this.dtSourceDocu.DefaultView;
            // ToTable(true, ...) gives the distinct NO_DOCU and CD_ACCT pairs in the order of the
            // source's default view.
            DataTable dt_distinct_p = view.ToTable(true, "NO_DOCU", "CD_ACCT");

            DataRow dr_ = null;

            foreach (DataRow dr in dt_distinct_p.Rows)
            {
                DataRow[] drsT = null;
                DataRow[] drsF = null;

                dr_ = dtDocuSetting.NewRow();

                // The filter is built by string concatenation, so it matches only when the account
                // and voucher values fit inside the quoted literals as given.
                drsT = this.dtSourceDocu.Select("CD_ACCT = '" + D.GetString(dr["CD_ACCT"]) + "' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");

                // Header fields are copied from the first matching line. For a multi-line pair the
                // loop breaks on that first pass, so later lines never overwrite them.
                foreach (DataRow dr_2 in drsT)
                {
                    dr_["TITLE"] = dr_2["TITLE"];
                    dr_["전표구분"] = Global.MainFrame.DD(D.GetString(dr_2["전표구분"]));
                    dr_["CD_ACCT"] = dr_2["CD_ACCT"];
                    dr_["NM_ACCT"] = dr_2["NM_ACCT"];
                    dr_["NM_PC"] = dr_2["NM_PC"];
                    dr_["NO_DOCU"] = dr_2["NO_DOCU"];
                    dr_["DT_WRITE"] = dr_2["DT_WRITE"];
                    dr_["NM_DEPT"] = dr_2["NM_DEPT"];
                    dr_["NM_WRITE"] = dr_2["NM_WRITE"];
                    dr_["DT_ACCT"] = dr_2["DT_ACCT"];
                    dr_["ST_DOCU"] = dr_2["ST_DOCU"];
                    dr_["NO_ACCT"] = dr_2["NO_ACCT"];
                    dr_["NM_ACHTEM"] = dr_2["NM_ACHTEM"];
                    dr_["NM_ACITEM"] = dr_2["NM_ACITEM"];
                    dr_["CD_ACHTEM"] = dr_2["CD_ACHTEM"];
                    dr_["CD_ACITEM"] = dr_2["CD_ACITEM"];
                    dr_["ID_ACCEPT"] = dr_2["ID_ACCEPT"];
                    dr_["NM_ACCEPT"] = dr_2["NM_ACCEPT"];

                    dr_["LN_PARTNER"] = dr_2["LN_PARTNER"];
                    dr_["A03"] = dr_2["A03"];
                    dr_["A04"] = dr_2["A04"];
                    dr_["A05"] = dr_2["A05"];
                    dr_["A09"] = dr_2["A09"];
                    dr_["DT_START"] = dr_2["DT_START"];        // 만기일
                    dr_["CD_MNG"] = dr_2["CD_MNG"];        //구분0 코드
                    dr_["TP_TAX"] = dr_2["TP_TAX"];        //부가세여부
                    dr_["NM_FUND"] = dr_2["NM_FUND"];        //자금과목

                    dr_["CD_CARD"] = dr_2["CD_CARD"];        // 외상매입금 발생분
                    dr_["NM_PUMM"] = dr_2["NM_PUMM"];        // 외상매입금 상환분 -- 다들 PUMM을 문자열표시에 컬럼명으로 쓰고 잇음.
                    dr_["NM_BUDGET"] = dr_2["NM_BUDGET"];        // 예산관리번호
                    dr_["NM_BANK"] = dr_2["NM_BANK"];        // 은행명
                    dr_["NO_DEPOSIT"] = dr_2["NO_DEPOSIT"];        // 예금번호 - 채권판매 은행정보
                    dr_["NM_DEPOSIT"] = dr_2["NM_DEPOSIT"];        // 예금명 - 채권판매  어음발행번호
                    dr_["NO_DOLINE"] = dr_2["NO_DOLINE"];          // 순번 - 채권추심 발행어음담보

                    // For a multi-line pair, the management slots (CD_MNGn and the rest) are never
                    // copied and keep the schema's defaults.
                    if (drsT.Length > 1)
                    {
                        // When ServerKey(false, "LDCRP") is true the note is "※" plus DD("부표전표").
                        // Otherwise LDBECK gives DD("합산전표"), and any other case gives DD("부표전표").
                        dr_["NM_NOTE"] = (Duzon.ERPU.MA.ServerKey(false, "LDCRP")) ? "※" + Global.MainFrame.DD("부표전표")
                                     : (Duzon.ERPU.MA.ServerKey(false, "LDBECK")) ? Global.MainFrame.DD("합산전표") : Global.MainFrame.DD("부표전표");

                        // Both sides are summed over every line of the pair. Debits of 100, 200
                        // and 0 give AM_DR 300.
                        dr_["AM_DR"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_DR)", "CD_ACCT = '" + dr["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + dr["NO_DOCU"].ToString() + "'"));
                        dr_["AM_CR"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_CR)", "CD_ACCT = '" + dr["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + dr["NO_DOCU"].ToString() + "'"));
                        break;
                    }

                    // Only one matching line, so its own note, amounts and all eight management
                    // slots go into the output.
                    dr_["NM_NOTE"] = dr_2["NM_NOTE"];
                    dr_["AM_DR"] = dr_2["AM_DR"];
                    dr_["AM_CR"] = dr_2["AM_CR"];

                    for (int i = 1; i <= 8; i++)
                    {
                        dr_["CD_MNG" + i.ToString()] = dr_2["CD_MNG" + i.ToString()];
                        dr_["NM_MNG" + i.ToString()] = dr_2["NM_MNG" + i.ToString()];
                        dr_["NM_MNGD" + i.ToString()] = dr_2["NM_MNGD" + i.ToString()];
                        dr_["NM_CD_MNGD" + i.ToString()] = dr_2["NM_CD_MNGD" + i.ToString()]; //코드 + 명 - 채권추심 uf_get_customer
                    }
                }

                dtDocuSetting.Rows.Add(dr_);
            }

            return dtDocuSetting;
        }

        /// <summary>
        /// Returns the lines behind the pairs DocuSetting collapses: every line of each
        /// voucher/account pair having more than one line, each kept as its own row.
        /// </summary>
        internal DataTable AcctSetting()
        {
            DataTable dtAcctSetting = this.DataSchema();
            DataView view = this.dtSourceDocu.DefaultView;
            DataTable dt_distinct_p = view.ToTable(true, "NO_DOCU", "CD_ACCT");
            // If the row count equals the number of distinct pairs, no pair repeats, and an empty
            // table with the same columns is returned.
            if (this.dtSourceDocu.Rows.Count == dt_distinct_p.Rows.Count)
                return dtAcctSetting.Clone();

            DataRow dr_ = null;
            DataRow[] drs = null;
            foreach (DataRow dr in dt_distinct_p.Rows)
            {
                drs = this.dtSourceDocu.Select("CD_ACCT = '" + D.GetString(dr["CD_ACCT"]) + "' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
                // Pairs with a single line are left out, since DocuSetting already shows them in
                // full.
                if (drs.Length > 1)
                {
                    foreach (DataRow dr_2 in drs)
                    {
                        dr_ = dtAcctSetting.NewRow();

                        dr_["CD_ACCT"] = dr_2["CD_ACCT"];
                        dr_["NM_ACCT"] = dr_2["NM_ACCT"];

                        dr_["NM_ACHTEM"] = dr_2["NM_ACHTEM"];    //계정대분류명
                        dr_["NM_ACITEM"] = dr_2["NM_ACITEM"];    //계정중분류명

                        dr_["NO_DOCU"] = dr_2["NO_DOCU"];
                        dr_["AM_DR"] = dr_2["AM_DR"];
                        dr_["AM_CR"] = dr_2["AM_CR"];
                        dr_["NM_NOTE"] = dr_2["NM_NOTE"];
                        // AM_SUM is the same on each line of a pair: total debit plus total credit
                        // for that pair. Two debit lines of 100 and 50 both get 150.
                        dr_["AM_SUM"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_DR)", "CD_ACCT = '" + dr["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + dr["NO_DOCU"].ToString() + "'"))
                                  + D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_CR)", "CD_ACCT = '" + dr["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + dr["NO_DOCU"].ToString() + "'"));

                        dr_["DT_ACCT"] = dr_2["DT_ACCT"];
                        dr_["NO_ACCT"] = dr_2["NO_ACCT"];

                        for (int i = 1; i <= 8; i++)
                        {
                            dr_["CD_MNG" + i.ToString()] = dr_2["CD_MNG" + i.ToString()];
                            dr_["NM_MNG" + i.ToString()] = dr_2["NM_MNG" + i.ToString()];
                            dr_["NM_MNGD" + i.ToString()] = dr_2["NM_MNGD" + i.ToString()];
                            dr_["NM_CD_MNGD" + i.ToString()] = dr_2["NM_CD_MNGD" + i.ToString()];
                        }

                        dr_["LN_PARTNER"] = dr_2["LN_PARTNER"];        //대손발생결의서 

                        dr_["A03"] = dr_2["A03"];        //채권매입 만기일, 기타소득자코드
                        dr_["A04"] = dr_2["A04"];        //채권매입 추심의뢰 수수료
                        dr_["A05"] = dr_2["A05"];        //채무승계 보증채무금액
                        dr_["A09"] = dr_2["A09"];        //기타소득자명
                        dr_["DT_START"] = dr_2["DT_START"];        //만기일 
                        dr_["CD_MNG"] = dr_2["CD_MNG"];        //구분0 코드
                        dr_["TP_TAX"] = dr_2["TP_TAX"];        //부가세여부
                        dr_["NM_FUND"] = dr_2["NM_FUND"];        //자금과목

                        dr_["CD_CARD"] = dr_2["CD_CARD"];
                        dr_["NM_BANK"] = dr_2["NM_BANK"];        //은행명
                        dr_["NO_DEPOSIT"] = dr_2["NO_DEPOSIT"];        //예금번호 - 채권판매 은행정보
                        dr_["NM_DEPOSIT"] = dr_2["NM_DEPOSIT"];        //예금명 - 채권판매  어음발행번호
                        dr_["NO_DOLINE"] = dr_2["NO_DOLINE"];

                        dtAcctSetting.Rows.Add(dr_);
                    }
                }
            }
            return dtAcctSetting;
        }
        #endregion

        /// <summary>
        /// 전표 band
        /// </summary>
        private DataTable DataSchema()
        {
            //필요 컬럼 정리 : CD_ACCT == 전표원본의 계정과목 
            //채권의 다른 계정과목을 순서대로 Layout에 뿌려주기 위함. NM_ACHTEM(계정대분류명) re setting

            DataTable dt = new DataTable();
            // These columns are shared by DocuSetting and AcctSetting. Both fill only some of
            // them, so a column a method does not set keeps whatever default the new row gets.
            dt.Columns.Add("전표구분", typeof(string));
            dt.Columns.Add("NO_DOCU", typeof(string));
            dt.Columns.Add("DT_WRITE", typeof(string));
            dt.Columns.Add("NM_DEPT", typeof(string));
            dt.Columns.Add("NM_WRITE", typeof(string));
            dt.Columns.Add("CD_ACCT", typeof(string));
            dt.Columns.Add("NM_ACCT", typeof(string));
            dt.Columns.Add("NM_PC", typeof(string));
            dt.Columns.Add("NM_ACHTEM", typeof(string));    //계정대분류명
            dt.Columns.Add("NM_ACITEM", typeof(string));    //계정중분류명
            dt.Columns.Add("CD_ACHTEM", typeof(string));    //계정대분류코드
            dt.Columns.Add("CD_ACITEM", typeof(string));    //계정중분류코드
            dt.Columns.Add("ID_ACCEPT", typeof(string));
            dt.Columns.Add("NM_ACCEPT", typeof(string));
            dt.Columns.Add("NM_NOTE", typeof(string));      //채권결의서 예외 처리 - 대-대 , 대-차 합계내어 출력(적요 단위)
            dt.Columns.Add("TITLE", typeof(string));
            dt.Columns.Add("DT_ACCT", typeof(string));
            dt.Columns.Add("ST_DOCU", typeof(string));
            dt.Columns.Add("NO_ACCT", typeof(string));

            // Five columns per management slot, for slots 1 to 8, matching the eight-slot loops
            // that fill them.
            for (int i = 1; i <= 8; i++)
            {
                dt.Columns.Add("CD_MNG" + i, typeof(string));
                dt.Columns.Add("CD_MNGD" + i, typeof(string));
                dt.Columns.Add("NM_MNG" + i, typeof(string));
                dt.Columns.Add("NM_MNGD" + i, typeof(string));
                dt.Columns.Add("NM_CD_MNGD" + i, typeof(string));
            }

            dt.Columns.Add("AM_DR", typeof(decimal));
            dt.Columns.Add("AM_CR", typeof(decimal));
            dt.Columns.Add("AM_SUM", typeof(decimal));
            dt.Columns.Add("LN_PARTNER", typeof(string));        //대손발생결의서 
            dt.Columns.Add("A03", typeof(string));        //채권매입 만기일, 기타소득자코드
            dt.Columns.Add("A04", typeof(string));        //채권매입 추심의뢰 수수료
            dt.Columns.Add("A05", typeof(string));        //채무승계 보증채무금액
            dt.Columns.Add("A09", typeof(string));        //기타소득자명
            dt.Columns.Add("DT_START", typeof(string));        //만기일 
            dt.Columns.Add("CD_MNG", typeof(string));        //구분0 코드
            dt.Columns.Add("TP_TAX", typeof(string));        //부가세여부
            dt.Columns.Add("NM_FUND", typeof(string));        //자금과목

            dt.Columns.Add("CD_CARD", typeof(string));        // 외상매입금 발생분
            dt.Columns.Add("NM_PUMM", typeof(string));        // 외상매입금 상환분 -- 다들 PUMM을 문자열표시에 컬럼명으로 쓰고 잇음.
            dt.Columns.Add("NM_BUDGET", typeof(string));        // 예산관리번호
            dt.Columns.Add("NM_BANK", typeof(string));        // 은행명
            dt.Columns.Add("NO_DEPOSIT", typeof(string));        // 예금번호 - 채권판매 은행정보
            dt.Columns.Add("NM_DEPOSIT", typeof(string));        // 예금명 - 채권판매  어음발행번호
            dt.Columns.Add("NO_DOLiNE", typeof(string));          // 순번 - 채권추심 발행어음담보

            Duzon.ERPU.T.SetDefaultValue(dt);

            return dt;
        }

        #region -> 차대변 붙임표 조합
        /// <summary>
        /// For each voucher in dt, lays its debit and credit lines next to each other in NewDt, one
        /// output row per index, and returns the same NewDt after adding rows to it.
        /// </summary>
        internal DataTable DivDrCrCombination(DataTable dt, DataTable NewDt)
        {
            DataView view = dt.DefaultView;
            DataTable dt_distinct_p = view.ToTable(true, "NO_DOCU");
            foreach (DataRow dr in dt_distinct_p.Rows)
            {
                // These local tables are separate from the dtDr and dtCr fields. Each holds one
                // side of the current voucher in view order.
                DataTable dtDr = new DataView(dt, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND TP_DRCR = '1'", "", DataViewRowState.CurrentRows).ToTable();
                DataTable dtCr = new DataView(dt, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND TP_DRCR = '2'", "", DataViewRowState.CurrentRows).ToTable();
                int iDr = dtDr.Rows.Count;
                int iCr = dtCr.Rows.Count;
                // A voucher with 3 debit lines and 1 credit line gives 3 rows, and CR_ columns
                // stay unset in rows 2 and 3. When the counts are equal, the credit side supplies
                // the unprefixed columns.
                int iS = (iDr > iCr) ? iDr : iCr;
                DataTable dtRowCount = (iDr > iCr) ? dtDr : dtCr;
                for (int i = 0; i < iS; i++)
                {
                    DataRow drNew = NewDt.NewRow();
                    foreach (DataColumn dc in NewDt.Columns)
                    {
                        // Substring(0, 3) needs every NewDt column name to be at least three
                        // characters long. DR_X takes column X of the i-th debit line, if dt has a
                        // column X.
                        if (dc.ColumnName.Substring(0, 3) == "DR_")
                        {
                            string cn = dc.ColumnName.Substring(3, dc.ColumnName.Length - 3);

                            if (dt.Columns.Contains(cn))
                            {
                                if (iDr > i)
                                    drNew[dc.ColumnName] = dtDr.Rows[i][cn];
                            }
                        }
                        else if (dc.ColumnName.Substring(0, 3) == "CR_")
                        {
                            string cn = dc.ColumnName.Substring(3, dc.ColumnName.Length - 3);

                            if (dt.Columns.Contains(cn))
                            {
                                if (iCr > i)
                                    drNew[dc.ColumnName] = dtCr.Rows[i][cn];
                            }
                        }
                        else
                        {
                            if (dt.Columns.Contains(dc.ColumnName))
                            {
                                // Unprefixed columns come from the larger side's i-th line, so
                                // they are always filled for every output row.
                                drNew[dc.ColumnName] = dtRowCount.Rows[i][dc.ColumnName];
                            }
                        }
                    }
                    // A voucher whose lines are all neither "1" nor "2" adds no rows, since both
                    // sides are empty.
                    NewDt.Rows.Add(drNew);
                }
            }
            return NewDt;
        } 
        #endregion
    }
}
