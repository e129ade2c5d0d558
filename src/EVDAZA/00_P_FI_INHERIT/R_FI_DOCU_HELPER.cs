/*
 * Prepares voucher rows for printed reports by adding columns to the document tables and filling
 * them in place. selvaria adds approval-line columns to DtSourceDocu and copies them, per document
 * number, from the first matching dtGWLINE row. elnevik reformats management-item values in
 * dtSourceDocu, then builds three output tables that share its schema plus two summary columns,
 * with rows grouped by each distinct NO_DOCU. elletia loads budget totals once per document
 * through a stored procedure call. Small helpers turn fixed-length digit strings into slash, dash
 * or comma separated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Duzon.ERPU;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {

        /// <summary>
        /// Adds approval-line columns to DtSourceDocu and fills them row by row: two lines of five
        /// slots each (1–5 and 21–25) for name, duty, date and sign. It also sets NO_MODULE to EB
        /// on every row of a document that has any EB row.
        /// </summary>
        private void selvaria()
        {
            // Only APP_NM_EMP_1 is checked, so all 40 columns are added together or not at all;
            // adding any of them a second time would throw a duplicate-column exception.
            if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_1"))
            {
                DtSourceDocu.Columns.Add("APP_NM_EMP_1", typeof(String));
                DtSourceDocu.Columns.Add("APP_NM_EMP_2", typeof(String));
                DtSourceDocu.Columns.Add("APP_NM_EMP_3", typeof(String));
                DtSourceDocu.Columns.Add("APP_NM_EMP_4", typeof(String));
                DtSourceDocu.Columns.Add("APP_NM_EMP_5", typeof(String));

                DtSourceDocu.Columns.Add("APP_NM_EMP_21", typeof(String));
                DtSourceDocu.Columns.Add("APP_NM_EMP_22", typeof(String));
                DtSourceDocu.Columns.Add("APP_NM_EMP_23", typeof(String));
                DtSourceDocu.Columns.Add("APP_NM_EMP_24", typeof(String));
                DtSourceDocu.Columns.Add("APP_NM_EMP_25", typeof(String));

                DtSourceDocu.Columns.Add("APP_DUTY_1", typeof(String));
                DtSourceDocu.Columns.Add("APP_DUTY_2", typeof(String));
                DtSourceDocu.Columns.Add("APP_DUTY_3", typeof(String));
                DtSourceDocu.Columns.Add("APP_DUTY_4", typeof(String));
                DtSourceDocu.Columns.Add("APP_DUTY_5", typeof(String));

                DtSourceDocu.Columns.Add("APP_DUTY_21", typeof(String));
                DtSourceDocu.Columns.Add("APP_DUTY_22", typeof(String));
                DtSourceDocu.Columns.Add("APP_DUTY_23", typeof(String));
                DtSourceDocu.Columns.Add("APP_DUTY_24", typeof(String));
                DtSourceDocu.Columns.Add("APP_DUTY_25", typeof(String));

                DtSourceDocu.Columns.Add("APP_DTACCT_1", typeof(String));
                DtSourceDocu.Columns.Add("APP_DTACCT_2", typeof(String));
                DtSourceDocu.Columns.Add("APP_DTACCT_3", typeof(String));
                DtSourceDocu.Columns.Add("APP_DTACCT_4", typeof(String));
                DtSourceDocu.Columns.Add("APP_DTACCT_5", typeof(String));

                DtSourceDocu.Columns.Add("APP_DTACCT_21", typeof(String));
                DtSourceDocu.Columns.Add("APP_DTACCT_22", typeof(String));
                DtSourceDocu.Columns.Add("APP_DTACCT_23", typeof(String));
                DtSourceDocu.Columns.Add("APP_DTACCT_24", typeof(String));
                DtSourceDocu.Columns.Add("APP_DTACCT_25", typeof(String));

                DtSourceDocu.Columns.Add("APP_SIGN1", typeof(String));
                DtSourceDocu.Columns.Add("APP_SIGN2", typeof(String));
                DtSourceDocu.Columns.Add("APP_SIGN3", typeof(String));
                DtSourceDocu.Columns.Add("APP_SIGN4", typeof(String));
                DtSourceDocu.Columns.Add("APP_SIGN5", typeof(String));

                DtSourceDocu.Columns.Add("APP_SIGN21", typeof(String));
                DtSourceDocu.Columns.Add("APP_SIGN22", typeof(String));
                DtSourceDocu.Columns.Add("APP_SIGN23", typeof(String));
                DtSourceDocu.Columns.Add("APP_SIGN24", typeof(String));
                DtSourceDocu.Columns.Add("APP_SIGN25", typeof(String));
            }
            // Reused for each row's dtGWLINE lookup; it is overwritten only when dtGWLINE is not
            // null.
            DataRow[] rows = null;

            // Collects the NO_DOCU values that have at least one EB row. The select runs over the
            // whole table, so the first row of such a document already finds the EB row, even if
            // that row comes later.
            List<object> lsMultiEBDocu = new List<object>();
            foreach (DataRow item in DtSourceDocu.Rows)
            {
                if(DtSourceDocu.Select("NO_DOCU = '" + D.GetString(item["NO_DOCU"]) + "' AND NO_MODULE = 'EB'").Length > 0)
                {
                    if (!lsMultiEBDocu.Contains(item["NO_DOCU"]))
                        lsMultiEBDocu.Add(item["NO_DOCU"]);
                }

                // Once a document is in the list, each of its rows gets NO_MODULE = EB, including
                // rows that held another module.
                if (lsMultiEBDocu.Contains(item["NO_DOCU"]))
                    item["NO_MODULE"] = "EB";

                // The second line is reset on every row: names and dates blank, duties set to
                // fixed title labels. They stay like this unless dtGWLINE has a second line for
                // the document.
                item["APP_NM_EMP_21"] = item["APP_NM_EMP_22"] = item["APP_NM_EMP_23"] = item["APP_NM_EMP_24"] = item["APP_NM_EMP_25"] = string.Empty;
                item["APP_DUTY_21"] = "담 당";
                item["APP_DUTY_22"] = "과 장";
                item["APP_DUTY_23"] = "부 장";
                item["APP_DUTY_24"] = "본부장";
                item["APP_DUTY_25"] = "사 장";
                item["APP_DTACCT_21"] = item["APP_DTACCT_22"] = item["APP_DTACCT_23"] = item["APP_DTACCT_24"] = item["APP_DTACCT_25"] = string.Empty;

                // Without dtGWLINE, the first-line columns stay as they were; only the second-line
                // defaults above are written.
                if (dtGWLINE != null)
                {
                    // Only rows[0] is used, so if several approval rows share a NO_DOCU the rest
                    // are ignored.
                    rows = dtGWLINE.Select("NO_DOCU = '" + D.GetString(item["NO_DOCU"]) + "'");

                    if (rows != null && rows.Length > 0)
                    {
                        item["APP_NM_EMP_1"] = rows[0]["APP_NM_EMP1"];
                        item["APP_NM_EMP_2"] = rows[0]["APP_NM_EMP2"];
                        item["APP_NM_EMP_3"] = rows[0]["APP_NM_EMP3"];
                        item["APP_NM_EMP_4"] = rows[0]["APP_NM_EMP4"];
                        item["APP_NM_EMP_5"] = rows[0]["APP_NM_EMP5"];

                        item["APP_DUTY_1"] = rows[0]["APP_DUTY1"];
                        item["APP_DUTY_2"] = rows[0]["APP_DUTY2"];
                        item["APP_DUTY_3"] = rows[0]["APP_DUTY3"];
                        item["APP_DUTY_4"] = rows[0]["APP_DUTY4"];
                        item["APP_DUTY_5"] = rows[0]["APP_DUTY5"];

                        // Each date is copied only when its source text is exactly 8 characters,
                        // and only characters 5–8 are kept, e.g. "12345678" gives "5678".
                        // Otherwise the column keeps whatever it already held, because first-line
                        // dates are not reset above.
                        if (D.GetString(rows[0]["APP_DTACCT1"]).Length == 8) item["APP_DTACCT_1"] = D.GetString(rows[0]["APP_DTACCT1"]).Substring(4, 4);
                        if (D.GetString(rows[0]["APP_DTACCT2"]).Length == 8) item["APP_DTACCT_2"] = D.GetString(rows[0]["APP_DTACCT2"]).Substring(4, 4);
                        if (D.GetString(rows[0]["APP_DTACCT3"]).Length == 8) item["APP_DTACCT_3"] = D.GetString(rows[0]["APP_DTACCT3"]).Substring(4, 4);
                        if (D.GetString(rows[0]["APP_DTACCT4"]).Length == 8) item["APP_DTACCT_4"] = D.GetString(rows[0]["APP_DTACCT4"]).Substring(4, 4);
                        if (D.GetString(rows[0]["APP_DTACCT5"]).Length == 8) item["APP_DTACCT_5"] = D.GetString(rows[0]["APP_DTACCT5"]).Substring(4, 4);

                        item["APP_SIGN1"] = rows[0]["APP_SIGN1"];
                        item["APP_SIGN2"] = rows[0]["APP_SIGN2"];
                        item["APP_SIGN3"] = rows[0]["APP_SIGN3"];
                        item["APP_SIGN4"] = rows[0]["APP_SIGN4"];
                        item["APP_SIGN5"] = rows[0]["APP_SIGN5"];

                        // The second line is copied only when the match's APP_NM_EMP21 is not
                        // blank. Otherwise the default titles set above remain.
                        if (D.GetString(rows[0]["APP_NM_EMP21"]) != "")
                        {

                            item["APP_NM_EMP_21"] = rows[0]["APP_NM_EMP21"];
                            item["APP_NM_EMP_22"] = rows[0]["APP_NM_EMP22"];
                            item["APP_NM_EMP_23"] = rows[0]["APP_NM_EMP23"];
                            item["APP_NM_EMP_24"] = rows[0]["APP_NM_EMP24"];
                            item["APP_NM_EMP_25"] = rows[0]["APP_NM_EMP25"];

                            item["APP_DUTY_21"] = rows[0]["APP_DUTY21"];
                            item["APP_DUTY_22"] = rows[0]["APP_DUTY22"];
                            item["APP_DUTY_23"] = rows[0]["APP_DUTY23"];
                            item["APP_DUTY_24"] = rows[0]["APP_DUTY24"];
                            item["APP_DUTY_25"] = rows[0]["APP_DUTY25"];
 
                            // Uses the same 8-character rule as the first line. If it does not
                            // match, the reset empty value stays.
                            if (D.GetString(rows[0]["APP_DTACCT21"]).Length == 8) item["APP_DTACCT_21"] = D.GetString(rows[0]["APP_DTACCT21"]).Substring(4, 4);
                            if (D.GetString(rows[0]["APP_DTACCT22"]).Length == 8) item["APP_DTACCT_22"] = D.GetString(rows[0]["APP_DTACCT22"]).Substring(4, 4);
                            if (D.GetString(rows[0]["APP_DTACCT23"]).Length == 8) item["APP_DTACCT_23"] = D.GetString(rows[0]["APP_DTACCT23"]).Substring(4, 4);
                            if (D.GetString(rows[0]["APP_DTACCT24"]).Length == 8) item["APP_DTACCT_24"] = D.GetString(rows[0]["APP_DTACCT24"]).Substring(4, 4);
                            if (D.GetString(rows[0]["APP_DTACCT25"]).Length == 8) item["APP_DTACCT_25"] = D.GetString(rows[0]["APP_DTACCT25"]).Substring(4, 4);

                            item["APP_SIGN21"] = rows[0]["APP_SIGN21"];
                            item["APP_SIGN22"] = rows[0]["APP_SIGN22"];
                            item["APP_SIGN23"] = rows[0]["APP_SIGN23"];
                            item["APP_SIGN24"] = rows[0]["APP_SIGN24"];
                            item["APP_SIGN25"] = rows[0]["APP_SIGN25"];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats management-item values in dtSourceDocu, then builds three report tables from it:
        /// dt이지바이오지출결의서, dt이지바이오지출결의서_현업용 and dt이지바이오입금결의서_현업용. For each NO_DOCU, each table picks
        /// its rows by TP_DRCR and account codes and adds per-document totals and partner bank
        /// fields.
        /// </summary>
        private void elnevik()
        {
            foreach (DataRow item in dtSourceDocu.Rows)
            {
                // Checks the eight management-item slots CD_MNG1..8, each paired with NM_MNGD1..8.
                // Empty codes are skipped.
                for (int i = 1; i <= 8; i++)
                {
                    if (D.GetString(item["CD_MNG" + i.ToString()]).Length > 0)
                    {
                        switch (D.GetString(item["CD_MNG" + i.ToString()]))
                        {
                            // For codes B21 and B23, an 8-character value is split 4/2/2 with
                            // slashes by 날짜포맷팅. Values of any other length stay unchanged.
                            case "B21":
                            case "B23":
                                if (D.GetString(item["NM_MNGD" + i.ToString()]).Length == 8)
                                {
                                    item["NM_MNGD" + i.ToString()] = 날짜포맷팅(D.GetString(item["NM_MNGD" + i.ToString()]));
                                }
                                break;
                            // For code C01, a 10-character value is split 3/2/5 with dashes by
                            // 사업자등록번호포맷팅, e.g. "1234567890" becomes "123-45-67890".
                            case "C01":
                                if (D.GetString(item["NM_MNGD" + i.ToString()]).Length == 10)
                                {
                                    item["NM_MNGD" + i.ToString()] = 사업자등록번호포맷팅(D.GetString(item["NM_MNGD" + i.ToString()]));
                                }
                                break;
                        }
                    }
                }
            }

            // The formatted values are committed before the tables are cloned and filtered below.
            // The DataViews that follow read CurrentRows.
            dtSourceDocu.AcceptChanges();

            // Clone copies only the schema, so each output table starts empty with dtSourceDocu's
            // columns. The two extra columns are added after it.
            dt이지바이오지출결의서 = dtSourceDocu.Clone();

            // Added without a type, so the column holds strings, while AM_DR_SUM is decimal.
            if (!dt이지바이오지출결의서.Columns.Contains("TAX_AM_ADDTAX_30"))
                dt이지바이오지출결의서.Columns.Add("TAX_AM_ADDTAX_30");
            if (!dt이지바이오지출결의서.Columns.Contains("AM_DR_SUM"))
                dt이지바이오지출결의서.Columns.Add("AM_DR_SUM", typeof(decimal));
			
			// Gives one row per distinct NO_DOCU. Every section below loops over this table, so
			// each document is handled once per output table.
			DataTable dt전표헤더 = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU");

            DataTable dt지출결의서DetailSource;
            foreach (DataRow drDocuNo in dt전표헤더.Rows)
            {
                // Debit-side rows (TP_DRCR = '1') become the printed lines. Credit-side rows
                // (TP_DRCR = '2') are only searched for partner and bank details.
                dt지출결의서DetailSource = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND TP_DRCR = '1' ", "", DataViewRowState.CurrentRows).ToTable();
                DataTable dt거래처출력카드 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND TP_DRCR = '2'", "", DataViewRowState.CurrentRows).ToTable();
                DataTable dtDistinct = dt거래처출력카드.DefaultView.ToTable("CD_PARTNER");

                decimal priceSum = 0;
                decimal am_addtax_sum = 0;
                // The tax figure adds both debit and credit amounts of rows with CD_RELATION =
                // '30', e.g. AM_DR 100 on one row and AM_CR 20 on another gives 120.
                am_addtax_sum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)"
                                                                 , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"])
                                                                 + "' AND CD_RELATION = '30'"))
                              + D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)"
                                                                 , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"])
                                                                 + "' AND CD_RELATION = '30'"));

                // The document total is the sum of AM_DR over all its rows, whichever side they
                // are on.
                priceSum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)"
                                                           , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "'"));

                string payableDay = string.Empty;     //지정지급일
                string corpName = string.Empty;       //거래처명
                string bankCode = string.Empty;       //계좌번호

                // Each debit row becomes one output row. The same priceSum and tax figure are
                // repeated on every row of the document.
                foreach (DataRow item in dt지출결의서DetailSource.Rows)
                {
                    DataRow dtExpResolution = dt이지바이오지출결의서.NewRow();

                    // Columns added only to the output table (TAX_AM_ADDTAX_30, AM_DR_SUM) are
                    // skipped here and set further down.
                    foreach (DataColumn dtColumn in dt이지바이오지출결의서.Columns)
                    {
                        if (dtSourceDocu.Columns.Contains(dtColumn.ColumnName))
                            dtExpResolution[dtColumn.ColumnName] = item[dtColumn.ColumnName];
                    }
                    // When the document has no credit rows, the partner columns keep the values
                    // copied from the debit row, and TAX_AM_ADDTAX_30 is left unset.
                    if (dt거래처출력카드.Rows.Count > 0)
                    {
                        // Finds credit rows that carry both a B23 item and a C15 item in any of
                        // the eight slots. Only the first match supplies due date, partner and
                        // bank details.
                        DataRow[] rowsPartner = dt거래처출력카드.Select(
                              " (  CD_MNG1 = 'B23'"
                            + " OR  CD_MNG2 = 'B23'"
                            + " OR  CD_MNG3 = 'B23'"
                            + " OR  CD_MNG4 = 'B23'"
                            + " OR  CD_MNG5 = 'B23'"
                            + " OR  CD_MNG6 = 'B23'"
                            + " OR  CD_MNG7 = 'B23'"
                            + " OR  CD_MNG8 = 'B23' )"
                            + " AND (  CD_MNG1 = 'C15'"
                            + " OR  CD_MNG2 = 'C15'"
                            + " OR  CD_MNG3 = 'C15'"
                            + " OR  CD_MNG4 = 'C15'"
                            + " OR  CD_MNG5 = 'C15'"
                            + " OR  CD_MNG6 = 'C15'"
                            + " OR  CD_MNG7 = 'C15'"
                            + " OR  CD_MNG8 = 'C15' )"
                            );

                        if (rowsPartner != null && rowsPartner.Length > 0)
                        {
                            bankCode = D.GetString(rowsPartner[0]["C15"]);
                            dtExpResolution["TAX_AM_ADDTAX_30"] = am_addtax_sum;
                            dtExpResolution["DT_END"] = rowsPartner[0]["DT_END"];
                            dtExpResolution["LN_PARTNER"] = rowsPartner[0]["LN_PARTNER"];
                            dtExpResolution["NM_BANK"] = rowsPartner[0]["NM_BANK_2"];
                            dtExpResolution["NO_DEPOSIT"] = bankCode;
                            dtExpResolution["NM_DEPOSIT"] = rowsPartner[0]["NM_DEPOSIT_2"];
                        }
                        else
                        {
                            // With no matching credit row, the partner and bank fields are
                            // blanked, but the tax figure is still written.
                            bankCode = string.Empty;
                            dtExpResolution["TAX_AM_ADDTAX_30"] = am_addtax_sum;
                            dtExpResolution["DT_END"] = string.Empty;
                            dtExpResolution["LN_PARTNER"] = string.Empty;
                            dtExpResolution["NM_BANK"] = string.Empty;
                            dtExpResolution["NO_DEPOSIT"] = bankCode;
                            dtExpResolution["NM_DEPOSIT"] = string.Empty;
                        }
                    }
                    // Written for every output row, including documents without credit rows.
                    dtExpResolution["AM_DR_SUM"] = priceSum;
                    dt이지바이오지출결의서.Rows.Add(dtExpResolution);
                }
            }
            // The new rows are committed so the table reports no pending changes.
            dt이지바이오지출결의서.AcceptChanges();


            #region 이지바이오지출결의서 현업용
            // Same shape as the first table, but credit rows with CD_ACTYPE = '72' are netted
            // against the debit side. Those credit rows are then listed after the debit lines.
            dt이지바이오지출결의서_현업용 = dtSourceDocu.Clone();

            if (!dt이지바이오지출결의서_현업용.Columns.Contains("TAX_AM_ADDTAX_30"))
                dt이지바이오지출결의서_현업용.Columns.Add("TAX_AM_ADDTAX_30");
            if (!dt이지바이오지출결의서_현업용.Columns.Contains("AM_DR_SUM"))
                dt이지바이오지출결의서_현업용.Columns.Add("AM_DR_SUM", typeof(decimal));

            foreach (DataRow drDocuNo in dt전표헤더.Rows)
            {
                dt지출결의서DetailSource = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND TP_DRCR = '1' ", "", DataViewRowState.CurrentRows).ToTable();
                // These credit rows with account type 72 are both deducted from the totals and
                // appended as extra lines. If there are none, the partner lookup is skipped.
                DataTable dt차변계정과목 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND TP_DRCR = '2' AND CD_ACTYPE = '72' ", "", DataViewRowState.CurrentRows).ToTable();
                // All credit rows of the document. The partner search runs here, not only among
                // type-72 rows.
                DataTable dt대변계정과목 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND TP_DRCR = '2' ", "", DataViewRowState.CurrentRows).ToTable();
                DataTable dtDistinct = dt차변계정과목.DefaultView.ToTable("CD_PARTNER");

                decimal priceSum = 0;
                decimal am_addtax_sum = 0;
                // Unlike the first table, the credit part of the tax figure counts only
                // CD_RELATION = '30' rows that also have CD_ACTYPE = '72'.
                am_addtax_sum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)"
                              , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"])
                              + "' AND CD_RELATION = '30' "))
                              + D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)"
                              , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"])
                              + "' AND CD_RELATION = '30' AND CD_ACTYPE = '72' "));

                // Net total, e.g. a total debit of 1500 and type-72 credits of 300 give an
                // AM_DR_SUM of 1200.
                priceSum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)"
                              , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"])
                              + "' ")) - D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)"
                              , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"])
                              + "' AND CD_ACTYPE = '72' "));

                string payableDay = string.Empty;     //지정지급일
                string corpName = string.Empty;       //거래처명
                string bankCode = string.Empty;       //계좌번호

                // Only the first debit line of each document is reduced, so the line amounts add
                // up to the net total.
                bool isFirst = true;
                foreach (DataRow item in dt지출결의서DetailSource.Rows)
                {
                    DataRow dtExpResolution = dt이지바이오지출결의서_현업용.NewRow();

                    foreach (DataColumn dtColumn in dt이지바이오지출결의서_현업용.Columns)
                    {
                        if (dtSourceDocu.Columns.Contains(dtColumn.ColumnName))
                            dtExpResolution[dtColumn.ColumnName] = item[dtColumn.ColumnName];
                    }
                    // E.g. a first debit line of 1000 with type-72 credits of 300 prints as 700.
                    // Later lines keep their own AM_DR.
                    if (isFirst)
                    {
                        dtExpResolution["AM_DR"] = D.GetDecimal(dtExpResolution["AM_DR"])
                                                 - D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)"
                                                                                   , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND CD_ACTYPE = '72' "));
                        isFirst = false;
                    }

                    // The partner fields are filled only when the document has type-72 credit
                    // rows. Otherwise the values copied from the debit row stay.
                    if (dt차변계정과목.Rows.Count > 0)
                    {
                        DataRow[] rowsPartner = dt대변계정과목.Select(
                              " (  CD_MNG1 = 'B23'"
                            + " OR  CD_MNG2 = 'B23'"
                            + " OR  CD_MNG3 = 'B23'"
                            + " OR  CD_MNG4 = 'B23'"
                            + " OR  CD_MNG5 = 'B23'"
                            + " OR  CD_MNG6 = 'B23'"
                            + " OR  CD_MNG7 = 'B23'"
                            + " OR  CD_MNG8 = 'B23' )"
                            + " AND (  CD_MNG1 = 'C15'"
                            + " OR  CD_MNG2 = 'C15'"
                            + " OR  CD_MNG3 = 'C15'"
                            + " OR  CD_MNG4 = 'C15'"
                            + " OR  CD_MNG5 = 'C15'"
                            + " OR  CD_MNG6 = 'C15'"
                            + " OR  CD_MNG7 = 'C15'"
                            + " OR  CD_MNG8 = 'C15' )"
                            );

                        if (rowsPartner != null && rowsPartner.Length > 0)
                        {
                            bankCode = D.GetString(rowsPartner[0]["C15"]);
                            dtExpResolution["TAX_AM_ADDTAX_30"] = am_addtax_sum;
                            dtExpResolution["DT_END"] = rowsPartner[0]["DT_END"];
                            dtExpResolution["LN_PARTNER"] = rowsPartner[0]["LN_PARTNER"];
                            dtExpResolution["NM_BANK"] = rowsPartner[0]["NM_BANK_2"];
                            dtExpResolution["NO_DEPOSIT"] = bankCode;
                            dtExpResolution["NM_DEPOSIT"] = rowsPartner[0]["NM_DEPOSIT_2"];
                        }
                        else
                        {
                            bankCode = string.Empty;
                            dtExpResolution["TAX_AM_ADDTAX_30"] = am_addtax_sum;
                            dtExpResolution["DT_END"] = string.Empty;
                            dtExpResolution["LN_PARTNER"] = string.Empty;
                            dtExpResolution["NM_BANK"] = string.Empty;
                            dtExpResolution["NO_DEPOSIT"] = bankCode;
                            dtExpResolution["NM_DEPOSIT"] = string.Empty;
                        }
                    }
                    // Only debit lines get AM_DR_SUM and the tax figure. The appended type-72
                    // lines below leave them unset.
                    dtExpResolution["AM_DR_SUM"] = priceSum;
                    dt이지바이오지출결의서_현업용.Rows.Add(dtExpResolution);
                }

                // Appends each type-72 credit row unchanged after the document's debit lines, so
                // in this table they follow the debit lines of the same document.
                foreach (DataRow item in dt차변계정과목.Rows)
                {
                    DataRow dtExpResolution = dt이지바이오지출결의서_현업용.NewRow();

                    foreach (DataColumn dtColumn in dt이지바이오지출결의서_현업용.Columns)
                    {
                        if (dtSourceDocu.Columns.Contains(dtColumn.ColumnName))
                            dtExpResolution[dtColumn.ColumnName] = item[dtColumn.ColumnName];
                    }
                    dt이지바이오지출결의서_현업용.Rows.Add(dtExpResolution);
                }
            }
            // Commits the appended rows.
            dt이지바이오지출결의서_현업용.AcceptChanges();
            #endregion

            #region 이지바이오입금결의서 현업용
            // Built from the credit side: each TP_DRCR = '2' row becomes an output line, and the
            // partner details come from the first credit row.
            dt이지바이오입금결의서_현업용 = dtSourceDocu.Clone();

            if (!dt이지바이오입금결의서_현업용.Columns.Contains("TAX_AM_ADDTAX_30"))
                dt이지바이오입금결의서_현업용.Columns.Add("TAX_AM_ADDTAX_30");
            if (!dt이지바이오입금결의서_현업용.Columns.Contains("AM_DR_SUM"))
                dt이지바이오입금결의서_현업용.Columns.Add("AM_DR_SUM", typeof(decimal));

            foreach (DataRow drDocuNo in dt전표헤더.Rows)
            {
                dt지출결의서DetailSource = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND TP_DRCR = '1' AND CD_ACTYPE <> '73' ", "", DataViewRowState.CurrentRows).ToTable();
                // The rows of this table are the only source of output lines in this section. If a
                // document has no credit rows, it adds nothing.
                DataTable dt거래처출력카드 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND TP_DRCR = '2'", "", DataViewRowState.CurrentRows).ToTable();
                DataTable dt대변계정과목 = new DataView(dtSourceDocu, "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' AND TP_DRCR = '2' AND CD_RELATION <> '73' ", "", DataViewRowState.CurrentRows).ToTable();
                DataTable dtDistinct = dt거래처출력카드.DefaultView.ToTable("CD_PARTNER");

                decimal priceSum = 0;
                decimal am_addtax_sum = 0;
                // Same tax rule as the first table: debit plus credit amounts of rows with
                // CD_RELATION = '30'.
                am_addtax_sum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)"
                                                                 , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"])
                                                                 + "' AND CD_RELATION = '30'"))
                              + D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)"
                                                                 , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"])
                                                                 + "' AND CD_RELATION = '30'"));


                // The total is again the whole-document AM_DR sum, with no type-72 deduction.
                priceSum = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)"
                                                           , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "' "));

                decimal 받을어음 = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)"
                                               , "NO_DOCU = '" + D.GetString(drDocuNo["NO_DOCU"]) + "'"
                                               + " AND CD_ACTYPE = '73'"));

                string payableDay = string.Empty;     //지정지급일
                string corpName = string.Empty;       //거래처명
                string bankCode = string.Empty;       //계좌번호

                // Each credit row is copied into a new output row, then overwritten with the
                // shared partner and total fields.
                foreach (DataRow item in dt거래처출력카드.Rows)
                {
                    DataRow dtExpResolution = dt이지바이오입금결의서_현업용.NewRow();

                    foreach (DataColumn dtColumn in dt이지바이오입금결의서_현업용.Columns)
                    {
                        if (dtSourceDocu.Columns.Contains(dtColumn.ColumnName))
                            dtExpResolution[dtColumn.ColumnName] = item[dtColumn.ColumnName];
                    }

                    // Rows[0] always exists inside this loop. Unlike the other tables, no B23/C15
                    // filter is used, so each line shows the first credit row's bank details.
                    bankCode = D.GetString(dt거래처출력카드.Rows[0]["C15"]);
                    dtExpResolution["TAX_AM_ADDTAX_30"] = am_addtax_sum;
                    dtExpResolution["DT_END"] = dt거래처출력카드.Rows[0]["DT_END"];
                    dtExpResolution["LN_PARTNER"] = dt거래처출력카드.Rows[0]["LN_PARTNER"];
                    dtExpResolution["NM_BANK"] = dt거래처출력카드.Rows[0]["NM_BANK_2"];
                    dtExpResolution["NO_DEPOSIT"] = bankCode;
                    dtExpResolution["NM_DEPOSIT"] = dt거래처출력카드.Rows[0]["NM_DEPOSIT_2"];
                    dtExpResolution["AM_DR_SUM"] = priceSum;
                    dt이지바이오입금결의서_현업용.Rows.Add(dtExpResolution);
                }
            }
            // Commits the rows of the third table.
            dt이지바이오입금결의서_현업용.AcceptChanges();
            #endregion
        }

        /// <summary>
        /// Returns text with slashes after the 4th and 6th characters, e.g. "abcdefgh" becomes
        /// "abcd/ef/gh". Null input or any length other than 8 gives an empty string.
        /// </summary>
        private string 날짜포맷팅(string sourceString)
        {
            if (sourceString == null || sourceString.Length != 8) return string.Empty;
            return sourceString.Substring(0, 4) + "/" + sourceString.Substring(4, 2) + "/" + sourceString.Substring(6, 2);
        }

        /// <summary>
        /// Splits a 10-character value as 3-2-5 with dashes. Any other length returns an empty
        /// string.
        /// </summary>
        private string 사업자등록번호포맷팅(string sourceString)
        {
            if (sourceString.Length != 10) return string.Empty;
            return sourceString.Substring(0, 3) + "-" + sourceString.Substring(3, 2) + "-" + sourceString.Substring(5, 5);
        }

        /// <summary>
        /// Inserts a comma before every group of three characters, counting from the right, e.g.
        /// "1234567" becomes "1,234,567". It returns an empty string when D.GetDecimal of the input
        /// is 0.
        /// </summary>
        private string 금액포맷팅(string sourceString)
        {
            if (D.GetDecimal(sourceString) == 0) return string.Empty;
            string strReturn = "";
            char[] charAr = sourceString.ToCharArray();

            int comma = 0;
            // Walks from the last character to the first. comma counts the characters already
            // placed, so when it reaches 3, 6, 9 and so on, a comma goes after the current
            // character.
            for (int i = charAr.Length - 1; i >= 0; i--)
            {
                if (comma != 0 && comma % 3 == 0)
                    strReturn = charAr[i] + "," + strReturn;
                else
                    strReturn = charAr[i] + strReturn;

                comma++;
            }
            return strReturn;
        }

        /// <summary>
        /// Adds four decimal budget columns to dtSourceDocu if missing, resets every row's budget
        /// figures to 0, and fills them only on the first row of each NO_DOCU, using one stored
        /// procedure call per document.
        /// </summary>
        private void elletia()
        {
            if (!dtSourceDocu.Columns.Contains("AM_DR_BG"))
            {
                dtSourceDocu.Columns.Add("AM_DR_BG", typeof(decimal));
            }

            if (!dtSourceDocu.Columns.Contains("AM_ACTSUM_Y"))
            {
                dtSourceDocu.Columns.Add("AM_ACTSUM_Y", typeof(decimal));
            }

            if (!dtSourceDocu.Columns.Contains("AM_ACC_Y"))
            {
                dtSourceDocu.Columns.Add("AM_ACC_Y", typeof(decimal));
            }

            if (!dtSourceDocu.Columns.Contains("AM_JAN_Y"))
            {
                dtSourceDocu.Columns.Add("AM_JAN_Y", typeof(decimal));
            }

            // Records documents already looked up, so later rows of the same document keep the
            // zeros set below.
            List<string> checkedDocuNos = new List<string>();

            foreach (DataRow item in dtSourceDocu.Rows)
            {
                string noDocu = D.GetString(item["NO_DOCU"]);

                // Zeroed before the skip check, so all rows are cleared and only the first row of
                // a document shows figures.
                item["AM_ACTSUM_Y"] = 0;
                item["AM_ACC_Y"] = 0;
                item["AM_JAN_Y"] = 0;

                item["AM_ACTSUM"] = 0;
                item["AM_DR_BG"] = 0;
                item["AM_ACC"] = 0;
                item["AM_JAN"] = 0;

                if (checkedDocuNos.Contains(noDocu)) continue;

                // The document's CD_BUDGET, CD_BGACCT and DT_ACCT are taken as column maximums
                // over all its rows, not from the current row.
                string filter = "NO_DOCU = '" + noDocu + "'";
                object budget = dtSourceDocu.Compute("MAX(CD_BUDGET)", filter);
                object code = dtSourceDocu.Compute("MAX(CD_BGACCT)", filter);

                // Keeps the first six characters of the largest DT_ACCT. The value must be at
                // least six characters long, or Substring throws.
                string dtAcct = D.GetString(dtSourceDocu.Compute("MAX(DT_ACCT)", filter)).Substring(0, 6);

                // When the document lacks a budget code or a budget account, no procedure is
                // called and its figures stay 0, but it is still marked as checked.
                if (D.GetString(budget) != string.Empty && D.GetString(code) != string.Empty)
                {
                    object[] results = null;

                    // Passes MA.Login.회사코드, the budget code, the budget account and the
                    // six-character period. The results array comes back through the out
                    // parameter, and four of its values are read below.
                    DBHelper.GetDataTable("UP_FI_Z_PELVOVIA_ABUDGET_PRINT", new object[] { MA.Login.회사코드, budget, code, dtAcct }, out results);

                    // The _Y columns take results 0 and 1, and their remainder is stored in
                    // AM_JAN_Y, e.g. 5000 and 1800 give 3200.
                    item["AM_ACTSUM_Y"] = results[0];
                    item["AM_ACC_Y"] = results[1];
                    item["AM_JAN_Y"] = D.GetDecimal(item["AM_ACTSUM_Y"]) - D.GetDecimal(item["AM_ACC_Y"]);

                    item["AM_ACTSUM"] = results[2];
                    // The debit sum covers only this document's rows that carry the same budget
                    // code and account as the ones found above.
                    item["AM_DR_BG"] = dtSourceDocu.Compute("SUM(AM_DR)", filter + " AND CD_BUDGET = '" + budget + "' AND CD_BGACCT = '" + code + "'");
                    item["AM_ACC"] = results[3];
                    item["AM_JAN"] = D.GetDecimal(item["AM_ACTSUM"]) - D.GetDecimal(item["AM_ACC"]);
                }

                checkedDocuNos.Add(noDocu);
            }

            // Commits the budget figures along with the zeroed rows.
            dtSourceDocu.AcceptChanges();
        }
    }
}
