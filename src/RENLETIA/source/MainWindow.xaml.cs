/*
 * Reshapes the voucher line table dtSourceDocu, and in one case dtGroup, into the DataTables that
 * specific voucher print layouts bind to. Each internal method is a separate transform. Some
 * return a sorted or copied table. Others change dtSourceDocu in place by adding columns,
 * rewriting values or deleting rows, and some build new tables row by row. Several fill in names
 * or account data with company-scoped SQL queries through DBHelper. Because the in-place methods
 * change the shared table, running them in a different order changes what later methods see.
 */
namespace account
{
    /// <summary>
    /// 전표 출력 헬퍼 메소드 정의
    /// </summary>
    public partial class R_FI_DOCU_HELPER
    {

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b; null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 회계일자, 전표번호 순으로 정렬
        /// </summary>
        internal System.Data.DataTable valmerel()
        {
            // Sorts by accounting date, then voucher number. ToTable gives a new table, so
            // dtSourceDocu keeps its row order, and rows marked deleted are left out.
            System.Data.DataTable dtReturn = new System.Data.DataView(dtSourceDocu, "", "DT_ACCT, NO_DOCU",
                                        System.Data.DataViewRowState.CurrentRows).ToTable();
            return dtReturn;
        }

        /// <summary>
        /// Adds an NM_PAYMENT column to dtSourceDocu itself and fills it with the payment-method
        /// name found in the management item slots.
        /// </summary>
        internal System.Data.DataTable 마임()
        {
            //지급방법추가
            if (!dtSourceDocu.Columns.Contains("NM_PAYMENT")) dtSourceDocu.Columns.Add("NM_PAYMENT", typeof(string));
            // Loads every payment method of the logged-in company once, before the row loop,
            // rather than querying per row.
            System.Data.DataTable dtPayment = Duzon.ERPU.DBHelper.GetDataTable("SELECT CD_PAYMENT, TP_PAYMENT, NM_PAYMENT FROM FI_PAYMENT WHERE CD_COMPANY ='" + EscapeSql(Duzon.ERPU.MA.Login.회사코드) + "'");
            // Rows.Find needs a primary key. Setting it fails if the query returns the same
            // CD_PAYMENT twice.
            dtPayment.PrimaryKey = new System.Data.DataColumn[] { dtPayment.Columns["CD_PAYMENT"] };

            foreach (System.Data.DataRow dr in dtSourceDocu.Rows)
            {
                // Each voucher line carries eight management item slots, CD_MNG1..8 with matching
                // CD_MNGD1..8 values.
                for (int i = 1; i <= 8; i++)
                {
                    // Only a slot whose item code is C28 holds a payment-method code. If several
                    // slots are C28, the last match found wins.
                    if (D.GetString(dr["CD_MNG" + i]) != "C28") continue;

                    System.Data.DataRow dr1 = dtPayment.Rows.Find(D.GetString(dr["CD_MNGD" + i]));
                    // An unknown payment code is skipped silently, leaving NM_PAYMENT as it was.
                    if (dr1 == null) continue;

                    dr["NM_PAYMENT"] = dr1["NM_PAYMENT"];
                }
            }

            // Returns the same dtSourceDocu instance, not a copy, so callers share the added
            // column.
            return dtSourceDocu;
        }

        /// <summary>
        /// 전표번호, 전표라인 순의 전표 라인
        /// </summary>
        internal System.Data.DataTable 갤럭시아일렉트로닉스()
        {
            // New table sorted by voucher number, then line number; dtSourceDocu's own order is
            // unchanged.
            System.Data.DataTable dtReturn = new System.Data.DataView(dtSourceDocu, "", "NO_DOCU, NO_DOLINE",
                                        System.Data.DataViewRowState.CurrentRows).ToTable();
            return dtReturn;
        }

        /// <summary>
        /// Adds two string columns to dtSourceDocu in place and fills them per row. Nothing is
        /// copied.
        /// </summary>
        internal System.Data.DataTable 아가방()
        {
            if (!dtSourceDocu.Columns.Contains("NM_NOTEA")) dtSourceDocu.Columns.Add("NM_NOTEA", typeof(string));
            if (!dtSourceDocu.Columns.Contains("RT_EXCH2")) dtSourceDocu.Columns.Add("RT_EXCH2", typeof(string));

            //부가세 적요 적용
            //외화환산율 컬럼에 'RT_EXCH' 값으로 대입(컬럼 추가함)
            foreach (System.Data.DataRow dr in dtSourceDocu.Rows)
            {
                // Called once per row with the table, the tax table and the current row, before
                // the note and rate columns below are set.
                _M.MegerTax(DtSourceDocu, dtSourceTax, dr);

                // A flag of "0" gives the note "전자", "1" gives "전자외", and any other value leaves
                // NM_NOTEA untouched.
                if (D.GetString(dr["JEONJASEND15_YN"]) == "0") dr["NM_NOTEA"] = "전자";
                else if (D.GetString(dr["JEONJASEND15_YN"]) == "1") dr["NM_NOTEA"] = "전자외";

                // A zero rate leaves RT_EXCH2 empty so it prints blank. A nonzero rate such as
                // 1234.5 is stored as the string "1234.5".
                if (D.GetDecimal(dr["RT_EXCH"]) != 0)
                {
                    dr["RT_EXCH2"] = D.GetDecimal(dr["RT_EXCH"]);
                }
            }

            return dtSourceDocu;
        }

        /// <summary>
        /// 전표번호, 전표라인 순의 전표 라인
        /// </summary>
        internal System.Data.DataTable 미래엔서해에너지()
        {
            // Same ordering as the other voucher/line sort: voucher number, then line number, into
            // a new table.
            System.Data.DataTable dtReturn = new System.Data.DataView(dtSourceDocu, "", "NO_DOCU, NO_DOLINE",
                                        System.Data.DataViewRowState.CurrentRows).ToTable();
            return dtReturn;
        }


        /// <summary>
        /// 같은 전표, 같은 계정에 여러 줄이 있는 경우만 줄별로 나누고 사원 계좌정보를 채움
        /// </summary>
        internal System.Data.DataTable AcctSettingDYAUTO()
        {
            // The result uses the column layout returned by DataSchema, and rows are copied into
            // it field by field.
            System.Data.DataTable dt = DataSchema();
            // Distinct voucher/account pairs. If there are as many pairs as lines, no account
            // repeats within a voucher.
            System.Data.DataTable dtTemp = dtSourceDocu.DefaultView.ToTable(true, new string[] { "NO_DOCU", "CD_ACCT" });
            // Example: 5 lines with 5 distinct pairs return an empty table with the schema only.
            // With 5 lines and 4 pairs, at least one pair is split out.
            if (dtSourceDocu.Rows.Count == dtTemp.Rows.Count) return dt.Clone();

            System.Data.DataRow dr = null;
            System.Data.DataRow[] drs = null;

            foreach (System.Data.DataRow _dr in dtTemp.Rows)
            {
                //사번매핑
                drs = dtSourceDocu.Select("CD_ACCT = '" + D.GetString(_dr["CD_ACCT"]) + "' AND NO_DOCU = '" + D.GetString(_dr["NO_DOCU"]) + "'");
                // Pairs with a single line are dropped entirely; only repeated voucher/account
                // groups reach the output.
                if (drs.Length > 1)
                {
                    foreach (System.Data.DataRow _dr1 in drs)
                    {
                        // Reset for every line so one line's employee number never carries over to
                        // the next.
                        string SA04 = string.Empty;
                        dr = dt.NewRow();

                        dr["CD_ACCT"] = _dr1["CD_ACCT"];
                        dr["NM_ACCT"] = _dr1["NM_ACCT"];
                        dr["NM_ACHTEM"] = _dr1["NM_ACHTEM"];
                        dr["NM_ACITEM"] = _dr1["NM_ACITEM"];
                        dr["NO_DOCU"] = _dr1["NO_DOCU"];

                        dr["AM_DR"] = _dr1["AM_DR"];
                        dr["AM_CR"] = _dr1["AM_CR"];
                        dr["NM_NOTE"] = _dr1["NM_NOTE"];
                        dr["DT_ACCT"] = _dr1["DT_ACCT"];
                        dr["NO_ACCT"] = _dr1["NO_ACCT"];

                        // Copies all eight slots. While doing so it records the value of the slot
                        // coded A04, and a later A04 slot overrides an earlier one.
                        for (int i = 1; i <= 8; i++)
                        {
                            dr["CD_MNG" + i.ToString()] = _dr1["CD_MNG" + i.ToString()];
                            dr["CD_MNGD" + i.ToString()] = _dr1["CD_MNGD" + i.ToString()];
                            dr["NM_MNG" + i.ToString()] = _dr1["NM_MNG" + i.ToString()];
                            dr["NM_MNGD" + i.ToString()] = _dr1["NM_MNGD" + i.ToString()];
                            dr["NM_CD_MNGD" + i.ToString()] = _dr1["NM_CD_MNGD" + i.ToString()];

                            //사번구하기
                            if (D.GetString(_dr1["CD_MNG" + i.ToString()]) == "A04") SA04 = D.GetString(_dr1["CD_MNGD" + i.ToString()]);
                        }

                        // AM_SUM is the debit total plus the credit total of the whole
                        // voucher/account group, so it is the same on every split line. For
                        // example, debits of 100 and 50 give 150 on both lines.
                        dr["AM_SUM"] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "CD_ACCT = '" + _dr["CD_ACCT"].ToString() + "'" + " AND " + "NO_DOCU = '" + _dr["NO_DOCU"].ToString() + "'")) + D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", "CD_ACCT = '" + _dr["CD_ACCT"].ToString() + "'" + " AND " + "NO_DOCU = '" + _dr["NO_DOCU"].ToString() + "'"));

                        dr["LN_PARTNER"] = _dr1["LN_PARTNER"];
                        dr["A03"] = _dr1["A03"];
                        dr["A04"] = _dr1["A04"];
                        dr["A05"] = _dr1["A05"];
                        dr["A09"] = _dr1["A09"];

                        dr["DT_START"] = _dr1["DT_START"];
                        dr["CD_MNG"] = _dr1["CD_MNG"];

                        dr["TP_TAX"] = _dr1["TP_TAX"];
                        dr["NM_FUND"] = _dr1["NM_FUND"];
                        dr["CD_CARD"] = _dr1["CD_CARD"];
                        dr["NO_DOLINE"] = _dr1["NO_DOLINE"];

                        dr["NM_BANK"] = _dr1["NM_BANK"];
                        dr["NO_DEPOSIT"] = _dr1["NO_DEPOSIT"];
                        dr["NM_DEPOSIT"] = _dr1["NM_DEPOSIT"];
                        dr["NM_BUDGET"] = _dr1["NM_BUDGET"];

                        // Reads the employee's registered bank account for the logged-in company.
                        // When no A04 slot exists, SA04 stays empty and that empty number is
                        // queried.
                        System.Data.DataTable dtEmpBank = Duzon.ERPU.DBHelper.GetDataTable("SELECT CD_BANK1, NO_BANK1, NM_DEPOSIT1 FROM MA_EMP WHERE CD_COMPANY ='" + EscapeSql(Duzon.ERPU.MA.Login.회사코드) + "'" + " AND NO_EMP = '" + EscapeSql(SA04) + "'");
                        if (dtEmpBank.Rows.Count > 0)
                        {
                            // Each of the three bank fields is taken from the employee record only
                            // when the voucher line's own value is empty, so values entered on the
                            // voucher take precedence.
                            if (D.GetString(_dr1["NM_BANK"]) == "")
                            {
                                string CD_BANK1 = D.GetString(dtEmpBank.Rows[0]["CD_BANK1"]);
                                // Turns the bank code into a display name through code field
                                // MA_B000043. With no match, NM_BANK keeps the value copied from
                                // the line.
                                System.Data.DataTable dtCode = Duzon.ERPU.DBHelper.GetDataTable("SELECT NM_SYSDEF FROM DZSN_MA_CODEDTL WHERE CD_COMPANY ='" + EscapeSql(Duzon.ERPU.MA.Login.회사코드) + "'" + " AND CD_FIELD = 'MA_B000043' AND CD_SYSDEF = '" + EscapeSql(CD_BANK1) + "'");
                                if (dtCode.Rows.Count > 0)
                                {
                                    dr["NM_BANK"] = D.GetString(dtCode.Rows[0]["NM_SYSDEF"]);
                                }
                            }
                            if (D.GetString(_dr1["NO_DEPOSIT"]) == "")
                            {
                                dr["NO_DEPOSIT"] = D.GetString(dtEmpBank.Rows[0]["NO_BANK1"]);
                            }
                            if (D.GetString(_dr1["NM_DEPOSIT"]) == "")
                            {
                                dr["NM_DEPOSIT"] = D.GetString(dtEmpBank.Rows[0]["NM_DEPOSIT1"]);
                            }

                        }


                        // Output order follows the distinct pairs first, then the Select order
                        // within each pair.
                        dt.Rows.Add(dr);
                    }
                }

            }
            return dt;
        }

        /// <summary>
        /// 차대변이 같고 적요만 다르기 때문에 하나만 남겨놓고 제거
        /// </summary>
        internal System.Data.DataTable draratec()
        {
            // The sort is set on dtSourceDocu's shared DefaultView, so it stays in effect for
            // later users of that view. It also makes the lines of each voucher/side/account group
            // adjacent.
            dtSourceDocu.DefaultView.Sort = "NO_DOCU, TP_DRCR, CD_ACCT";

            // Holds the key of the previous row in view order. A row whose key equals it belongs
            // to the group already handled.
            string NO_SORT = string.Empty;

            foreach (System.Data.DataRowView dr in dtSourceDocu.DefaultView)
            {
                string NO_SORT1 = D.GetString(dr["NO_DOCU"]) + D.GetString(dr["TP_DRCR"]) + D.GetString(dr["CD_ACCT"]);
                // Every row after the first in a group is deleted, because the first row takes
                // over the group totals.
                if (NO_SORT == NO_SORT1)
                {
                    NO_SORT = NO_SORT1;
                    dr.Delete();
                }
                else
                {

                    #region 차대 합계
                    // First row of a group: the filter selects all rows with the same voucher,
                    // side and account.
                    string DT_ACCT1 = "NO_DOCU = '" + dr["NO_DOCU"] + "' AND TP_DRCR = '" + dr["TP_DRCR"] + "' AND CD_ACCT = '" + dr["CD_ACCT"] + "'";

                    // Later rows of this group are not deleted yet, so they are all included in
                    // the totals. For example, debit lines of 100, 200 and 300 leave one row with
                    // AM_DR 600 and AM_CR 0.
                    System.Data.DataRow[] drs = dtSourceDocu.Select(DT_ACCT1);
                    decimal SUM_AM_DR = 0;
                    decimal SUM_AM_CR = 0;
                    // A single-line group keeps its own amounts unchanged.
                    if (drs.Length > 1)
                    {
                        foreach (System.Data.DataRow dr1 in drs)
                        {
                            SUM_AM_DR += D.GetDecimal(dr1["AM_DR"]);
                            SUM_AM_CR += D.GetDecimal(dr1["AM_CR"]);
                        }

                        dr["AM_DR"] = SUM_AM_DR;
                        dr["AM_CR"] = SUM_AM_CR;
                    }
                    NO_SORT = NO_SORT1;
                    #endregion

                }
            }

            // Commits the deletions so the rows are physically removed; until then they stay in
            // the table marked Deleted.
            dtSourceDocu.AcceptChanges();

            // Returns the mutated dtSourceDocu; the removed lines are gone from the shared table
            // for all later callers.
            return dtSourceDocu;
        }

        /// <summary>
        /// Cuts each note in dtSourceDocu at the first "/201", or if that is absent at the first
        /// "/202". For example, "Fuel/2019 use" becomes "Fuel".
        /// </summary>
        internal System.Data.DataTable bravolix()
        {
            foreach (System.Data.DataRow dr in dtSourceDocu.Rows)
            {
                string NM_NOTE = D.GetString(dr["NM_NOTE"]);
                // "/201" is tested first, so a note containing both is cut at "/201" even if
                // "/202" comes earlier. A note with neither is left unchanged.
                if (NM_NOTE.Contains("/201"))
                    dr["NM_NOTE"] = NM_NOTE.Substring(0, NM_NOTE.IndexOf("/201"));
                else if (NM_NOTE.Contains("/202"))
                    dr["NM_NOTE"] = NM_NOTE.Substring(0, NM_NOTE.IndexOf("/202"));
            }

            return dtSourceDocu;
        }

        /// <summary>
        /// Formats the management item values for display on a copy of dtSourceDocu.
        /// </summary>
        internal System.Data.DataTable taldevo()
        {

            // Amount display format for the accounting module in won, used for D44 slots below.
            string format = Duzon.Common.Forms.Global.MainFrame.GetFormatDescription(
                                                            Duzon.Common.Forms.DataDictionaryTypes.FI, 
                                                            Duzon.Common.Forms.FormatTpType.AMOUNT, 
                                                            Duzon.Common.Forms.FormatFgType.WON);

            // Works on a copy, so the formatted strings never reach dtSourceDocu.
            System.Data.DataTable dt = dtSourceDocu.Copy();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                for (int i = 1; i <= 8; i++)
                {

                    // 금액형식에 맞게끔 처리
                    dr["NM_MNGD" + D.GetString(i)] = MNGD.GetFrometedData(dr["CD_MNG" + i], dr["NM_MNGD" + i]);

                    // After every slot's value passes through GetFrometedData, a D44 slot is
                    // parsed as a decimal. Zero prints blank, and anything else is formatted with
                    // the amount pattern; with a pattern of #,##0, 1234567 would print as
                    // 1,234,567.
                    if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "D44")
                    {
                        System.Decimal value = D.GetDecimal(dr["NM_MNGD" + D.GetString(i)]);

                        dr["NM_MNGD" + D.GetString(i)] = (value == 0 ? string.Empty : string.Format("{0:" + format + "}", value));
                    }
                    else if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "C02")
                    {
                        // 기간 변환(yyyyMMdd~yyyyMMdd => yyyy/MM/dd~yyyy/MM/dd)
                        string temp = D.GetString(dr["NM_MNGD" + D.GetString(i)]);
                        // Removes spaces first so "12345678 ~ 87654321" is measured as 17
                        // characters.
                        temp = temp.Replace(" ", "");
                        int Len = temp.Length;
                        // Seventeen characters means two 8-digit dates around one separator. The
                        // separator is dropped, for example "12345678~87654321" becomes
                        // "1234567887654321".
                        if (Len == 17)
                        {
                            temp = temp.Substring(0, 8) + temp.Substring(9, 8);
                        }
                        // Values shorter than 16 characters are left as they are. Longer ones use
                        // only their first 16 characters.
                        if (temp.Length < 16) continue;
                        string year1 = temp.Substring(0, 4);
                        string mon1 = temp.Substring(4, 2);
                        string day1 = temp.Substring(6, 2);

                        string year2 = temp.Substring(8, 4);
                        string mon2 = temp.Substring(12, 2);
                        string day2 = temp.Substring(14, 2);

                        // The pieces are strings, so the numeric format specifiers do nothing and
                        // the digits are inserted as they are. The example gives
                        // "1234/56/78~8765/43/21".
                        dr["NM_MNGD" + D.GetString(i)] = string.Format("{0:000#}/{1:0#}/{2:0#}~{3:000#}/{4:0#}/{5:0#}", year1, mon1, day1, year2, mon2, day2);
                    }

                }
            }

            // Marks every edit on the copy as accepted, so the returned table has no pending
            // changes.
            dt.AcceptChanges();

            return dt;
        }

        /// <summary>
        /// Prepares the grouped header table for printing and fills in blank start dates,
        /// currencies and company data.
        /// </summary>
        internal System.Data.DataTable 대성산업()
        {
            // dt is the same instance as dtGroup, so every change here also changes dtGroup.
            System.Data.DataTable dt = dtGroup;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // The grouped sum columns overwrite the per-row amounts.
                dr["AM_CR"] = dr["AM_CR_SUM"];
                dr["AM_DR"] = dr["AM_DR_SUM"];

                string DT_START = D.GetString(dr["DT_START"]);
                string CD_EXCH = D.GetString(dr["CD_EXCH"]);

                // An empty start date takes the latest start date among the source lines of the
                // same voucher, or the accounting date if none has one.
                if (DT_START == null || DT_START == "")
                {
                    string CD_EXCH_MAX = D.GetString(dtSourceDocu.Compute("MAX(DT_START)", "NO_DOCU = '" + dr["NO_DOCU"] + "'"));

                    if (CD_EXCH_MAX == null || CD_EXCH_MAX == "") dr["DT_START"] = dr["DT_ACCT"];
                    else dr["DT_START"] = CD_EXCH_MAX;

                }

                // An empty currency takes the largest currency code among the voucher's lines, and
                // its name is looked up in code field MA_B000005.
                if (CD_EXCH == null || CD_EXCH == "")
                {
                    string CD_MAX = D.GetString(dtSourceDocu.Compute("MAX(CD_EXCH)", "NO_DOCU = '" + dr["NO_DOCU"] + "'"));
                    if (CD_MAX != null && CD_MAX != "")
                    {
                        dr["CD_EXCH"] = CD_MAX;

                        string sql = "SELECT NM_SYSDEF, CD_FLAG1 FROM MA_CODEDTL WHERE CD_FIELD = 'MA_B000005' AND CD_COMPANY = '" + EscapeSql(Duzon.Common.Forms.Global.MainFrame.LoginInfo.CompanyCode) + "'" + " AND CD_SYSDEF = '" + EscapeSql(CD_MAX) + "'";
                        System.Data.DataTable dt_Exch = Duzon.ERPU.DBHelper.GetDataTable(sql);

                        // Reads the first returned row, so the lookup is expected to find the
                        // code.
                        dr["NM_EXCH"] = dt_Exch.Rows[0]["NM_SYSDEF"];
                    }
                }
            }

            // These columns are added after the loop above and filled in the loop below. They are
            // typed as string by default.
            if (!dt.Columns.Contains("DT_ACCT_MAX_F")) dt.Columns.Add("DT_ACCT_MAX_F");
            if (!dt.Columns.Contains("DT_ACCT_MAX_T")) dt.Columns.Add("DT_ACCT_MAX_T");
            if (!dt.Columns.Contains("CD_COMPANY")) dt.Columns.Add("CD_COMPANY");
            if (!dt.Columns.Contains("NM_COMPANY")) dt.Columns.Add("NM_COMPANY");
            if (!dt.Columns.Contains("NO_COMPANY_2")) dt.Columns.Add("NO_COMPANY_2");

            // The range runs from the earliest to the latest accounting date across all group rows
            // and is printed the same on every row.
            string DT_ACCT_MIN = D.GetString(dt.Compute("MIN(DT_ACCT)", string.Empty));
            string DT_ACCT_MAX = D.GetString(dt.Compute("MAX(DT_ACCT)", string.Empty));

            foreach (object obj in dt.Rows)
            {
                System.Data.DataRow dr = (System.Data.DataRow)obj;

                dr["DT_ACCT_MAX_F"] = DT_ACCT_MIN;
                dr["DT_ACCT_MAX_T"] = DT_ACCT_MAX;
                // Company code and name are filled from the login only when the row has none.
                if (D.GetString(dr["CD_COMPANY"]) == string.Empty) dr["CD_COMPANY"] = Duzon.ERPU.MA.Login.회사코드;
                if (D.GetString(dr["NM_COMPANY"]) == string.Empty) dr["NM_COMPANY"] = Duzon.ERPU.MA.Login.회사명;
                if (D.GetString(dr["NO_COMPANY_2"]) == string.Empty)
                {
                    // Hyphenates the registration number: 10 characters give 3-2-5, for example
                    // "1234567890" becomes "123-45-67890". 11 characters give 4-2-5. Any other
                    // length leaves NO_COMPANY_2 empty.
                    if (D.GetString(dr["NO_COMPANY"]).Length == 10)
                    {
                        dr["NO_COMPANY_2"] = D.GetString(dr["NO_COMPANY"]).Substring(0, 3) + "-" + D.GetString(dr["NO_COMPANY"]).Substring(3, 2) + "-" + D.GetString(dr["NO_COMPANY"]).Substring(5, 5);
                    }
                    else if (D.GetString(dr["NO_COMPANY"]).Length == 11)
                    {
                        dr["NO_COMPANY_2"] = D.GetString(dr["NO_COMPANY"]).Substring(0, 4) + "-" + D.GetString(dr["NO_COMPANY"]).Substring(4, 2) + "-" + D.GetString(dr["NO_COMPANY"]).Substring(6, 5);
                    }
                }
            }

            return dt;

        }

        /// <summary>
        /// Copies dtSourceDocu and adds the employee code and name taken from the A04 slot.
        /// </summary>
        internal System.Data.DataTable 다우데이타()
        {
            System.Data.DataTable dt = dtSourceDocu.Copy();
            if (!dt.Columns.Contains("CD_EMPLOY")) dt.Columns.Add("CD_EMPLOY");
            if (!dt.Columns.Contains("NM_EMPLOY")) dt.Columns.Add("NM_EMPLOY");

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                for (int i = 1; i <= 8; i++)
                {
                    // If several slots are A04, the last one wins. Rows with no A04 slot leave
                    // both columns unset.
                    if (D.GetString(dr["CD_MNG" + i.ToString()]) == "A04")
                    {
                        dr["CD_EMPLOY"] = D.GetString(dr["CD_MNGD" + i.ToString()]);
                        dr["NM_EMPLOY"] = D.GetString(dr["NM_MNGD" + i.ToString()]);
                    }
                }
            }

            return dt;

        }

        /// <summary>
        /// Builds one summary row per account from an empty copy of dtSourceDocu's schema.
        /// </summary>
        internal System.Data.DataTable 참손푸드()
        {
            System.Data.DataTable dt = dtSourceDocu.Clone();
            if (!dt.Columns.Contains("CD_COMPANY")) dt.Columns.Add("CD_COMPANY");
            if (!dt.Columns.Contains("NM_COMPANY")) dt.Columns.Add("NM_COMPANY");

            // Distinct code/name pairs. An account that appears under two names yields two summary
            // rows.
            System.Data.DataTable dtTemp = dtSourceDocu.DefaultView.ToTable(true, new string[] { "CD_ACCT", "NM_ACCT" });
            dtTemp.DefaultView.Sort = "CD_ACCT";

            foreach (System.Data.DataRowView _dr in dtTemp.DefaultView)
            {
                System.Data.DataRow dr = dt.NewRow();

                dr["CD_COMPANY"] = Duzon.ERPU.MA.Login.회사코드;
                dr["NM_COMPANY"] = Duzon.ERPU.MA.Login.회사명;

                // Totals cover every voucher in the table for that account, not a single voucher.
                dr["AM_DR"] = D.GetString(dtSourceDocu.Compute("SUM(AM_DR)", "CD_ACCT ='" + D.GetString(_dr["CD_ACCT"]) + "'"));
                dr["AM_CR"] = D.GetString(dtSourceDocu.Compute("SUM(AM_CR)", "CD_ACCT ='" + D.GetString(_dr["CD_ACCT"]) + "'"));

                dr["CD_ACCT"] = D.GetString(_dr["CD_ACCT"]);
                dr["NM_ACCT"] = D.GetString(_dr["NM_ACCT"]);

                // The voucher with the smallest number supplies the profit center, date,
                // department and voucher fields. The same values appear on every summary row.
                string NO_DOCU = D.GetString(dtSourceDocu.Compute("MIN(NO_DOCU)", ""));
                dr["CD_PC"] = D.GetString(dtSourceDocu.Compute("MAX(CD_PC)", "NO_DOCU ='" + NO_DOCU + "'"));
                dr["NM_PC"] = D.GetString(dtSourceDocu.Compute("MAX(NM_PC)", "NO_DOCU ='" + NO_DOCU + "'"));
                dr["DT_ACCT"] = D.GetString(dtSourceDocu.Compute("MAX(DT_ACCT)", "NO_DOCU ='" + NO_DOCU + "'"));
                dr["NM_DEPT"] = D.GetString(dtSourceDocu.Compute("MAX(NM_DEPT)", "NO_DOCU ='" + NO_DOCU + "'"));
                dr["NO_ACCT"] = D.GetString(dtSourceDocu.Compute("MAX(NO_ACCT)", "NO_DOCU ='" + NO_DOCU + "'"));

                // Note and management names come from the lowest-numbered voucher that uses this
                // account, at that voucher's lowest line for the account.
                string NO_DOCU1 = D.GetString(dtSourceDocu.Compute("MIN(NO_DOCU)", "CD_ACCT ='" + D.GetString(_dr["CD_ACCT"]) + "'"));
                string NO_DOLINE = D.GetString(dtSourceDocu.Compute("MIN(NO_DOLINE)", "CD_ACCT ='" + D.GetString(_dr["CD_ACCT"]) + "'" + " AND NO_DOCU ='" + NO_DOCU1 + "'"));

                dr["NM_NOTE"] = D.GetString(dtSourceDocu.Compute("MAX(NM_NOTE)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));

                dr["NM_MNGD1"] = D.GetString(dtSourceDocu.Compute("MAX(NM_MNGD1)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));
                dr["NM_MNGD2"] = D.GetString(dtSourceDocu.Compute("MAX(NM_MNGD2)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));
                dr["NM_MNGD3"] = D.GetString(dtSourceDocu.Compute("MAX(NM_MNGD3)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));
                dr["NM_MNGD4"] = D.GetString(dtSourceDocu.Compute("MAX(NM_MNGD4)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));
                dr["NM_MNGD5"] = D.GetString(dtSourceDocu.Compute("MAX(NM_MNGD5)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));
                dr["NM_MNGD6"] = D.GetString(dtSourceDocu.Compute("MAX(NM_MNGD6)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));
                dr["NM_MNGD7"] = D.GetString(dtSourceDocu.Compute("MAX(NM_MNGD7)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));
                dr["NM_MNGD8"] = D.GetString(dtSourceDocu.Compute("MAX(NM_MNGD8)", "NO_DOCU ='" + NO_DOCU1 + "'" + " AND NO_DOLINE = '" + NO_DOLINE + "'"));


                dt.Rows.Add(dr);
            }
            // Marks the new rows as accepted before returning.
            dt.AcceptChanges();

            return dt;

        }

        /// <summary>
        /// Splits the exchange rate and currency name into debit and credit columns on a copy of
        /// dtSourceDocu.
        /// </summary>
        internal System.Data.DataTable KC그린홀딩스()
        {
            System.Data.DataTable dt = dtSourceDocu.Copy();

            if (!dt.Columns.Contains("RT_EXCH_DR")) dt.Columns.Add("RT_EXCH_DR");
            if (!dt.Columns.Contains("RT_EXCH_CR")) dt.Columns.Add("RT_EXCH_CR");
            if (!dt.Columns.Contains("NM_EXCH_DR")) dt.Columns.Add("NM_EXCH_DR");
            if (!dt.Columns.Contains("NM_EXCH_CR")) dt.Columns.Add("NM_EXCH_CR");

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // Only TP_DRCR "1" counts as debit. Any other value, including empty, fills the
                // credit columns and blanks the debit ones.
                if (D.GetString(dr["TP_DRCR"]) == "1")
                {
                    dr["RT_EXCH_DR"] = D.GetString(dr["RT_EXCH"]);
                    dr["RT_EXCH_CR"] = "";
                    dr["NM_EXCH_DR"] = D.GetString(dr["NM_EXCH"]);
                    dr["NM_EXCH_CR"] = "";
                }
                else
                {
                    dr["RT_EXCH_DR"] = "";
                    dr["RT_EXCH_CR"] = D.GetString(dr["RT_EXCH"]);
                    dr["NM_EXCH_DR"] = "";
                    dr["NM_EXCH_CR"] = D.GetString(dr["NM_EXCH"]);
                }
            }

            return dt;

        }

        /// <summary>
        /// Builds one print row per voucher from its line with an account code containing "108",
        /// and adds order and tax figures.
        /// </summary>
        internal System.Data.DataTable 하츠1()
        {
            System.Data.DataTable dt = dtSourceDocu.Copy();

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // Substring match: any code containing "108" anywhere, such as 108001 or 210800,
                // is kept.
                if (!D.GetString(dr["CD_ACCT"]).Contains("108")) dr.Delete();
            }

            // Commits the deletions so the next pass sees only the remaining rows.
            dt.AcceptChanges();

            string NO_DOCU = string.Empty;
            // Only consecutive rows are compared. One row per voucher remains only when each
            // voucher's rows are contiguous in the table.
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                if (D.GetString(dr["NO_DOCU"]) == NO_DOCU)
                {
                    dr.Delete();
                }
                else NO_DOCU = D.GetString(dr["NO_DOCU"]);
            }

            dt.AcceptChanges();

            if (!dt.Columns.Contains("NM_SO")) dt.Columns.Add("NM_SO");
            if (!dt.Columns.Contains("NM_KOR")) dt.Columns.Add("NM_KOR");
            if (!dt.Columns.Contains("AM_SUPPLY")) dt.Columns.Add("AM_SUPPLY");
            if (!dt.Columns.Contains("AM_TAX")) dt.Columns.Add("AM_TAX");
            if (!dt.Columns.Contains("AM_SUM")) dt.Columns.Add("AM_SUM");
            if (!dt.Columns.Contains("기간")) dt.Columns.Add("기간");

            // The period label runs from the minimum to the maximum accounting date of the whole
            // source table, not of each voucher.
            string 기간 = D.GetString(dtSourceDocu.Compute("MIN(DT_ACCT)", "")) + " ~ " + D.GetString(dtSourceDocu.Compute("MAX(DT_ACCT)", ""));
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                // Follows the voucher line to the sales invoice, order header and order type to
                // get the order type name and the employee's name.
                string sql = " SELECT DOCU.NO_DOCU,TP.NM_SO, OH.NO_EMP,(SELECT NM_KOR FROM MA_EMP WHERE CD_COMPANY = DOCU.CD_COMPANY AND NO_EMP = OH.NO_EMP)NM_KOR " +
                             " FROM FI_DOCU DOCU LEFT OUTER JOIN SA_IVL SA ON DOCU.NO_MDOCU = SA.NO_IV AND DOCU.CD_COMPANY = SA.CD_COMPANY " +
                             " LEFT OUTER JOIN SA_SOH OH ON DOCU.CD_COMPANY = OH.CD_COMPANY AND SA.NO_SO = OH.NO_SO " +
                             " LEFT OUTER JOIN SA_TPSO TP ON DOCU.CD_COMPANY = TP.CD_COMPANY AND OH.TP_SO = TP.TP_SO " +
                             " WHERE DOCU.CD_COMPANY ='" + EscapeSql(Duzon.ERPU.MA.Login.회사코드) + "'" +
                             " AND DOCU.NO_DOCU = '" + EscapeSql(D.GetString(dr["NO_DOCU"])) + "' AND DOCU.NO_DOLINE = '" + EscapeSql(D.GetString(dr["NO_DOLINE"])) + "'";
                System.Data.DataTable dt1 = Duzon.ERPU.DBHelper.GetDataTable(sql);

                dr["기간"] = 기간;

                // With no match, both name columns stay unset.
                if (dt1.Rows.Count > 0)
                {
                    dr["NM_SO"] = D.GetString(dt1.Rows[0]["NM_SO"]);
                    dr["NM_KOR"] = D.GetString(dt1.Rows[0]["NM_KOR"]);
                }


                // Uses the voucher's 206001 account lines. The first one supplies the supply
                // amount from its C05 slot and the tax from its credit amount.
                System.Data.DataRow[] drs = DtSourceDocu.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_ACCT = '206001'");
                decimal AM_SUPPLY = 0;
                decimal AM_TAX = 0;
                if (drs.Length > 0)
                {
                    for (int j = 1; j <= 8; j++)
                    {
                        if (D.GetString(drs[0]["CD_MNG" + D.GetString(j)]) == "C05")
                        {
                            AM_SUPPLY = D.GetDecimal(drs[0]["NM_MNGD" + D.GetString(j)]);
                            dr["AM_SUPPLY"] = AM_SUPPLY;
                        }
                    }

                    AM_TAX = D.GetDecimal(drs[0]["AM_CR"]);
                }

                // For example, a C05 value of 100000 and a credit of 10000 give a supply of
                // 100000, tax of 10000 and a sum of 110000. With no 206001 line, both amounts are
                // 0.
                dr["AM_TAX"] = AM_TAX;
                dr["AM_SUM"] = AM_SUPPLY + AM_TAX;
            }

            // Marks the filled values as accepted before returning the copy.
            dt.AcceptChanges();

            return dt;

        }

    }
}
