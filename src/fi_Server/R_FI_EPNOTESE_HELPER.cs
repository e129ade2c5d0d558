/*
 * Builds the extra DataTables that per-site voucher print layouts bind to. The constructor stores
 * the shared R_FI_DOCU_HELPER and runs exactly one branch, chosen by D.서버키. Each branch reads the
 * helper's loaded tables (DtSourceDocu, DtSourceTax, DtGroup, DtEPNOTESE, DtNote, DtKOISLINE) and
 * does one of two things: it rewrites them in place, or it derives new tables that are kept in
 * private fields and exposed through read-only properties. Some branches also replace
 * helper.DtSourceDocuSet or helper.DtGroup, so later readers of the helper see the changed tables.
 * Properties belonging to branches that did not run stay null. The TCHP branch also queries the
 * database directly for detail rows.
 */
using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.ERPU;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace account
{
    /// <summary>
    /// All the work happens once, inside the constructor. Nothing can be recomputed later, so a
    /// fresh instance is needed whenever the helper's data changes.
    /// </summary>
    public class R_FI_EPNOTESE_HELPER
    {
        /// <summary>
        /// Shared source of voucher tables. Several branches write back into it: row values and new
        /// columns of DtSourceDocu, the primary key of DtSourceDocu, DtSourceDocuSet and DtGroup.
        /// </summary>
        private R_FI_DOCU_HELPER helper;

        /// <summary>
        /// Set only by the TCHP branch. It holds one row per document, taken from dtTCHPEpnote2, so
        /// the 12700/30500 lines are already excluded.
        /// </summary>
        private DataTable dtTCHPEpnote1;
        /// <summary>
        /// Debit lines of the TCHP branch, after tax merging, amount text, receiver and
        /// payment-account columns are filled in. Three of the other TCHP builders read from this
        /// table.
        /// </summary>
        private DataTable dtTCHPEpnote;
        private DataTable dtTCHPEpnote2;
        /// <summary>
        /// Copy of dtTCHPEpnote2 taken before MakeDummyRow runs, so it holds only real voucher
        /// lines.
        /// </summary>
        private DataTable dtTCHPEpnote3;
        private DataTable dtTCHPEpnote4;
        /// <summary>
        /// Copy of dtTCHPEpnote taken before padding, with the 12700/30500 lines kept.
        /// </summary>
        private DataTable dtTCHPEpnote5;
        private DataTable dtTCHPEpnote6;
        private DataTable dtNSUEpnote;
        private DataTable dtKAHPEpnote;
        private DataTable dtKOISEpnote;
        private DataTable dtKOISEpnote2;
        private DataTable dtKPRAEpnote1;
        private DataTable dtKPRAEpnote2;
        private DataTable dtKPRAEpnote3;
        private DataTable dtCBSEpnote1;
        private DataTable dtHWTSEpnote;
        private DataTable dtKESI;
        /// <summary>
        /// One row per document, built from the first debit line plus the bank data of the first
        /// credit line.
        /// </summary>
        private DataTable dt대구TCHP;
        /// <summary>
        /// Rows from FI_Z_TCHP_DOCULIST1, merged across every document of the current run.
        /// </summary>
        private DataTable dt대구TCHP여비명세서;
        /// <summary>
        /// One row per DtGroup row that has a matching FI_Z_TCHP_DOCULIST2 record. Group rows
        /// without such a record are left out.
        /// </summary>
        private DataTable dt대구TCHP급여명세서;

        private R_FI_DOCU_METHOD _M = new R_FI_DOCU_METHOD();
        private CommonFunction _com = new CommonFunction();

        /// <summary>
        /// The helper must already hold its tables before construction, because the site branch
        /// runs right away. An exception thrown inside a branch, such as the NSU document check,
        /// propagates out of the constructor and no instance is returned.
        /// </summary>
        public R_FI_EPNOTESE_HELPER(R_FI_DOCU_HELPER helper)
        {
            this.helper = helper;
            업체별EPNOTESE();
        }

        public DataTable DtTCHPEpnote
        {
            get { return dtTCHPEpnote;  }
        }
        /// <summary>
        /// Several property names differ from the field they return; this one returns
        /// dtTCHPEpnote1. Go by the getter body when wiring a layout column set.
        /// </summary>
        public DataTable DtPRIDAVANEpnote1
        {
            get { return dtTCHPEpnote1; }
        }
        public DataTable DtTCHPEpnote2
        {
            get { return dtTCHPEpnote2; }
        }
        public DataTable DtPRIDAVANEpnote3
        {
            get { return dtTCHPEpnote3; }
        }
        public DataTable DtPRIDAVANEpnote4
        {
            get { return dtTCHPEpnote4; }
        }
        public DataTable DtPRIDAVANEpnote5
        {
            get { return dtTCHPEpnote5; }
        }
        public DataTable DtPRIDAVANEpnote6
        {
            get { return dtTCHPEpnote6; }
        }
        public DataTable DtNSUEpnote
        {
            get { return dtNSUEpnote; }
        }
        /// <summary>
        /// Returns dtKAHPEpnote, which the KAHP/KAHP1 branch fills.
        /// </summary>
        public DataTable DtELTERAEpnote
        {
            get { return dtKAHPEpnote; }
        }
        public DataTable DtKOISEpnote
        {
            get { return dtKOISEpnote; }
        }
        public DataTable DtKOISEpnote2
        {
            get { return dtKOISEpnote2; }
        }
        /// <summary>
        /// Returns the KPRA branch table holding one first debit line per document.
        /// </summary>
        public DataTable DtPELNERELIcnote1
        {
            get { return dtKPRAEpnote1; }
        }
        /// <summary>
        /// Returns the KPRA branch table of debit lines that carry a partner code.
        /// </summary>
        public DataTable DtPELNERELIcnote2
        {
            get { return dtKPRAEpnote2; }
        }
        /// <summary>
        /// Returns the KPRA debit/credit side-by-side table produced by GetDrCrTable2.
        /// </summary>
        public DataTable DtPELNERELIcnote3
        {
            get { return dtKPRAEpnote3; }
        }
        public DataTable DtCBSEpnote1
        {
            get { return dtCBSEpnote1; }
        }
        public DataTable DtHWTSEpnote
        {
            get { return dtHWTSEpnote; }
        }
        public DataTable Dt대구TCHP
        {
            get { return dt대구TCHP; }
        }
        public DataTable Dt대구TCHP여비명세서
        {
            get { return dt대구TCHP여비명세서; }
        }
        public DataTable Dt대구TCHP급여명세서
        {
            get { return dt대구TCHP급여명세서; }
        }

        /// <summary>
        /// Dispatches on the server key. Keys listed together share one routine: for example KOIS,
        /// KOIS1, KOIS2 and KOIS9 all run the same code. A key matching no case changes nothing and
        /// leaves every property null.
        /// </summary>
        private void 업체별EPNOTESE()
        {
            switch(D.서버키)
            {
                case "TCHP":
                    테크노파크EPNOTESE();
                    break;
                case "NSU":
                    남서울대EPNOTESE();
                    break;
                case "KAHP":
                case "KAHP1":
                    건강관리협회EPNOTESE();
                    break;
                case "JSTT":
                    ixnebexEPNOTESE();
                    break;
                case "KOIS":
                case "KOIS1":
                case "KOIS2":
                case "KOIS9":
                    코위즈EPNOTESE();
                    break;
                case "HTC":
                    휴먼택전표();
                    break;
                case "KPRA":
                    한국플라스틱전표();
                    break;
                case "CBS":
                case "CBS2":
                case "DZSQL":
                    CBSEPNOTESE();
                    break;
                case "HWTS":
                case "PAMC":
                    한화투자신탁EPNOTESE();
                    break;
                case "SUNGJEE":
                case "119":
                    garritix();
                    break;
                case "KESI":
                    한국승강기안전관리원전표();
                    break;
            }
        }

        /// <summary>
        /// Call order matters here. The next two builders read dtTCHPEpnote, so it must be filled
        /// first. The statement builders afterwards work from the helper's own tables, and the
        /// first of them adds columns to DtSourceDocu.
        /// </summary>
        private void 테크노파크EPNOTESE()
        {
            테크노파크Epnotese();
            테크노파크Epnotese123();
            테크노파크Epnotese456();

            대구테크노파크Epnotese여비명세서();
            대구테크노파크Epnotese급여명세서();
        }

        /// <summary>
        /// Recomputes per-group totals. For each DtGroup row, it sums AM_ACTSUM and AM_JSUM over
        /// the DtEPNOTESE rows with the same NO_DOCU and copies the four level names from the first
        /// of those rows. The group table is then exposed.
        /// </summary>
        private void 남서울대EPNOTESE()
        {
            DataRow[] dr;
            decimal dmAmActsum, dmAmJsum;

            // 금액 다시설정
            foreach (DataRow dw in helper.DtGroup.Rows)
            {
                // 그룹의 HEADER ROW
                dr = helper.DtEPNOTESE.Select("NO_DOCU = '" + D.GetString(dw["NO_DOCU"]) + "'");
                // A group document with no matching DtEPNOTESE row aborts the whole build. The
                // exception leaves the constructor, and group rows already processed keep their
                // new totals.
                if (dr == null || dr.Length == 0)
                {
                    throw new Exception("지출결의전표인지 확인하세요!");
                }
                // The totals restart at zero for each group, so amounts never carry over between
                // documents.
                dmAmActsum = 0;
                dmAmJsum = 0;
                foreach (DataRow d in dr)
                {
                    // Example: two header rows with AM_ACTSUM 100 and 50 give the group row 150.
                    dmAmActsum += D.GetDecimal(d["AM_ACTSUM"]);
                    dmAmJsum += D.GetDecimal(d["AM_JSUM"]);
                }
                dw["AM_ACTSUM"] = dmAmActsum;
                dw["AM_JSUM"] = dmAmJsum;
                dw["NM_1LEVEL"] = dr[0]["NM_1LEVEL"];
                dw["NM_2LEVEL"] = dr[0]["NM_2LEVEL"];
                dw["NM_3LEVEL"] = dr[0]["NM_3LEVEL"];
                dw["NM_4LEVEL"] = dr[0]["NM_4LEVEL"];
            }
            // Assigned only after every group row has been rewritten, so the exposed table already
            // carries the summed values.
            dtNSUEpnote = helper.DtGroup;
        }

        private void 건강관리협회EPNOTESE()
        {
            // No processing for this branch; the group table is exposed as it was loaded.
            dtKAHPEpnote = helper.DtGroup;
        }

        /// <summary>
        /// Copies A02, A04 and NM_ACCT from the preceding row into each CD_RELATION '30' row. It
        /// then runs MegerTax on every row and publishes only the '30' rows, sorted, as
        /// helper.DtSourceDocuSet.
        /// </summary>
        private void ixnebexEPNOTESE()
        {
            for (int i = 0; i < helper.DtSourceDocu.Rows.Count; i++)
            {
                // Depends on DtSourceDocu row order: the values come from the row directly above,
                // so a '30' line must follow the line it belongs to.
                if (D.GetString(helper.DtSourceDocu.Rows[i]["CD_RELATION"]) == "30")
                {
                    helper.DtSourceDocu.Rows[i]["A02"] = helper.DtSourceDocu.Rows[i - 1]["A02"];
                    helper.DtSourceDocu.Rows[i]["A04"] = helper.DtSourceDocu.Rows[i - 1]["A04"];
                    helper.DtSourceDocu.Rows[i]["NM_ACCT"] = helper.DtSourceDocu.Rows[i - 1]["NM_ACCT"];
                }
                // MegerTax runs for each row, whatever its relation code, after any copy on that
                // row.
                _M.MegerTax(helper.DtSourceDocu, helper.DtSourceTax, helper.DtSourceDocu.Rows[i]);
            }
            // ToTable builds a new table, so the filter and sort here leave DtSourceDocu itself
            // unfiltered.
            helper.DtSourceDocuSet = new DataView(helper.DtSourceDocu, "CD_RELATION = '30'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
        }

        /// <summary>
        /// Works on a copy of DtSourceDocu. A first pass gathers per-document values into
        /// dictionaries keyed by NO_DOCU. A second pass writes them onto every line of that
        /// document. The result then feeds two debit/credit layouts: one grouped by account, one
        /// line by line.
        /// </summary>
        private void 코위즈EPNOTESE()
        {
            // This sorted snapshot is taken before MegerTax and MergeNote run on the copy, so it
            // holds none of what they add.
            helper.DtSourceDocuSet = new DataView(helper.DtSourceDocu, string.Empty, "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            // Merges and added columns go into this copy, so DtSourceDocu keeps its original
            // schema and values.
            DataTable dtSource = helper.DtSourceDocu.Copy();

            foreach (DataRow dr in dtSource.Rows)
            {
                // Tax and note data must be merged before the first pass, because that pass reads
                // TAX_* columns and the second pass reads NM_DOCU_NOTE.
                _M.MegerTax(dtSource, helper.DtSourceTax, dr);
                _M.MergeNote(dtSource, helper.DtNote, dr);
            }

            // Each dictionary holds one entry per NO_DOCU, and the first qualifying row of a
            // document wins. 2 holds the A02 of the largest debit, 3 the tax data, 4 the credit
            // partner and account, 5 the level names, 6 the credit sum, 7 the B22 value.
            Dictionary<string, string> chkNoDocu2 = new Dictionary<string, string>();
            Dictionary<string, object[]> chkNoDocu3 = new Dictionary<string, object[]>();
            Dictionary<string, object[]> chkNoDocu4 = new Dictionary<string, object[]>();
            Dictionary<string, string> chkNoDocu5 = new Dictionary<string, string>();
            Dictionary<string, decimal> chkNoDocu6 = new Dictionary<string, decimal>();
            Dictionary<string, string> chkNoDocu7 = new Dictionary<string, string>();

            DataRow row;
            string filter;
            decimal amTaxstd, amAddtax;
            object[] dicTemp;
            decimal amDr;
            DataRow[] rows;
            string acctNameLv123;
            DataTable dtAcct;
            object nmBank, noDeposit, nmDeposit;
            DataRow[] drAcctLvRows;
            string[] temp;
            foreach (DataRow dr in dtSource.Rows)
            {
                row = dr;
                // ■ AZ열 : 세금계산서 Dic
                if (D.GetString(row["TP_DRCR"]) == "1")
                {
                    // Only a debit row with CD_RELATION '30' seeds the tax entry. The first such
                    // row supplies the single-row tax fields, while the two sums cover every '30'
                    // row of the document. Slots 2 and 8 both carry TAX_ID_UPDATE.
                    if (!chkNoDocu3.ContainsKey(D.GetString(row["NO_DOCU"])) && D.GetString(row["CD_RELATION"]) == "30")
                    {
                        filter = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND CD_RELATION = '30'";
                        // The filter has no TP_DRCR condition, so '30' rows on either side count.
                        // Example: lines with TAX_AM_TAXSTD 1000 and 500 give 1500.
                        amTaxstd = D.GetDecimal(dtSource.Compute("SUM(TAX_AM_TAXSTD)", filter));
                        amAddtax = D.GetDecimal(dtSource.Compute("SUM(TAX_AM_ADDTAX)", filter));
                        dicTemp = new object[9] { 
                                                    row["TAX_NM_TP_TAX"]
                                                  , row["TAX_LN_PARTNER"]
                                                  , row["TAX_ID_UPDATE"]
                                                  , row["TAX_AM_TAXSTD"]
                                                  , row["TAX_AM_ADDTAX"]
                                                  , row["TAX_DT_START"]
                                                  , amTaxstd
                                                  , amAddtax
                                                  , row["TAX_ID_UPDATE"]
                                                };
                        chkNoDocu3.Add(D.GetString(row["NO_DOCU"]), dicTemp);
                    }

                    // ■ A2열 : AM_DR이 높은 행의 A02
                    if (!chkNoDocu2.ContainsKey(D.GetString(row["NO_DOCU"])))
                    {
                        // Takes the A02 of the debit line with the largest AM_DR among lines with
                        // a non-empty A02. Example: debits of 300 and 700 pick the 700 line. On a
                        // tie, rows[0] is the first matching line in table order.
                        filter = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND TP_DRCR = '1' AND A02 <> ''";
                        amDr = D.GetDecimal(dtSource.Compute("MAX(AM_DR)", filter));
                        filter += " AND AM_DR = " + amDr;
                        rows = dtSource.Select(filter);
                        // If no debit line has an A02, the document gets no entry and A02_NEW
                        // stays empty on all its lines.
                        if (rows != null && rows.Length >= 1)
                            chkNoDocu2.Add(D.GetString(row["NO_DOCU"]), D.GetString(rows[0]["A02"]));
                    }
                    // ■ NM_LEVEL열 : AM_DR이 높은 행의 CD_BGACCT
                    if (!chkNoDocu5.ContainsKey(D.GetString(row["NO_DOCU"])))
                    {
                        // Same largest-debit rule, restricted to lines with a budget account. The
                        // stored text joins three level names with slashes, e.g. X/Y/Z.
                        filter = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND TP_DRCR = '1' AND CD_BGACCT <> ''";
                        amDr = D.GetDecimal(dtSource.Compute("MAX(AM_DR)", filter));
                        filter += " AND AM_DR = " + amDr;
                        rows = dtSource.Select(filter);
                        if (rows != null && rows.Length >= 1)
                        {
                            acctNameLv123 = D.GetString(rows[0]["NM_1LEVEL"]) + "/" + D.GetString(rows[0]["NM_2LEVEL"]) + "/" + D.GetString(rows[0]["NM_3LEVEL"]);

                            chkNoDocu5.Add(D.GetString(row["NO_DOCU"]), acctNameLv123);
                        }
                    }
                }
                // ■ 여러열 : 대변 카드단위 account info.
                else if (D.GetString(row["TP_DRCR"]) == "2")
                {
                    // The first credit line of a document with a non-empty A06 supplies the
                    // partner and bank data. The first element returned for management code C15 is
                    // then matched against the partner's accounts by CD_DEPOSITNO.
                    if (!chkNoDocu4.ContainsKey(D.GetString(row["NO_DOCU"])) && D.GetString(row["A06"]) != string.Empty)
                    {
                        temp = _M.Find관리내역AtRow("C15", row);
                        dtAcct = _M.Get거래처계좌정보(row["CD_PARTNER"]);
                        nmBank = row["NM_BANK_PARTNER"];
                        noDeposit = row["NO_DEPOSIT"];
                        nmDeposit = row["NM_DEPOSIT"];
                        if (dtAcct != null)
                        {
                            drAcctLvRows = dtAcct.Select("CD_DEPOSITNO = '" + temp[0] + "'");
                            // The code must be non-empty and at least one partner account must
                            // match. Otherwise the bank, account number and holder from the
                            // voucher row itself are kept.
                            if (temp[0] != string.Empty && drAcctLvRows.Length > 0)
                            {
                                nmBank = drAcctLvRows[0]["NM_BANK"];
                                noDeposit = drAcctLvRows[0]["NO_DEPOSIT"];
                                nmDeposit = drAcctLvRows[0]["NM_DEPOSIT"];
                            }
                        }

                        dicTemp = new object[6] {
                                                        row["B22"]
                                                      , row["LN_PARTNER"]
                                                      , nmBank
                                                      , noDeposit
                                                      , nmDeposit
                                                      , row["NO_COMPANY"]
                                                    };
                        chkNoDocu4.Add(D.GetString(row["NO_DOCU"]), dicTemp);
                    }
                    // ■ AM_BILL열 : AM_CR SUM
                    if (!chkNoDocu6.ContainsKey(D.GetString(row["NO_DOCU"])))
                    {
                        // Sums AM_CR over credit lines with CD_RELATION2 '41'. An entry is stored
                        // for every document that has a credit line, even when no line matches.
                        filter = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND TP_DRCR = '2' AND CD_RELATION2 = '41'";
                        amDr = D.GetDecimal(dtSource.Compute("SUM(AM_CR)", filter));
                        chkNoDocu6.Add(D.GetString(row["NO_DOCU"]), amDr);
                    }
                    // ■ B03열 : B22
                    if (!chkNoDocu7.ContainsKey(D.GetString(row["NO_DOCU"])) && D.GetString(row["B22"]) != string.Empty)
                        chkNoDocu7.Add(D.GetString(row["NO_DOCU"]), D.GetString(row["B22"]));
                }
            }
            #region # 대비 컬럼 붙여넣기 및 데이터 처리

            // Columns added by name only are typed as string, so AM_BILL and the two tax sums hold
            // text here. They become decimals again when copied into the typed layout schema
            // below.
            if (!dtSource.Columns.Contains("A1")) dtSource.Columns.Add("A1");
            if (!dtSource.Columns.Contains("A2")) dtSource.Columns.Add("A2");
            if (!dtSource.Columns.Contains("A3")) dtSource.Columns.Add("A3");
            if (!dtSource.Columns.Contains("A4")) dtSource.Columns.Add("A4");
            if (!dtSource.Columns.Contains("A5")) dtSource.Columns.Add("A5");
            if (!dtSource.Columns.Contains("A6")) dtSource.Columns.Add("A6");
            if (!dtSource.Columns.Contains("A7")) dtSource.Columns.Add("A7");
            if (!dtSource.Columns.Contains("A02_NEW")) dtSource.Columns.Add("A02_NEW");
            if (!dtSource.Columns.Contains("NM_LEVEL")) dtSource.Columns.Add("NM_LEVEL");
            if (!dtSource.Columns.Contains("AM_BILL")) dtSource.Columns.Add("AM_BILL");
            if (!dtSource.Columns.Contains("B22_NEW")) dtSource.Columns.Add("B22_NEW");
            if (!dtSource.Columns.Contains("NM_DOCU_NOTE4")) dtSource.Columns.Add("NM_DOCU_NOTE4");
            if (!dtSource.Columns.Contains("NM_DOCU_NOTE13")) dtSource.Columns.Add("NM_DOCU_NOTE13");
            if (!dtSource.Columns.Contains("NM_DOCU_NOTE15")) dtSource.Columns.Add("NM_DOCU_NOTE15");
            if (!dtSource.Columns.Contains("TAX_AM_TAXSTD_SUM")) dtSource.Columns.Add("TAX_AM_TAXSTD_SUM");
            if (!dtSource.Columns.Contains("TAX_AM_ADDTAX_SUM")) dtSource.Columns.Add("TAX_AM_ADDTAX_SUM");

            // Looks up captions for A1 to A7 by primary key in DtKOISLINE. A missing key leaves
            // that slot null, and the column stays empty on every line.
            string[] arrNmSysdef = new string[7];
            string a;
            for (int i = 1; i <= 7; i++)
            {
                a = "A" + D.GetString(i);
                row = helper.DtKOISLINE.Rows.Find(a);
                if (row != null) arrNmSysdef[i - 1] = D.GetString(row["NM_SYSDEF"]);
            }

            foreach (DataRow dr in dtSource.Rows)
            {
                row = dr;
                // Every line receives the same seven captions, so the layout can read them from
                // any row.
                for (int i = 1; i <= 7; i++)
                {
                    a = "A" + D.GetString(i);
                    row[a] = arrNmSysdef[i - 1];
                }

                // Wraps a non-empty A02 in brackets, e.g. X becomes [X]. A02_NEW was gathered
                // earlier from the raw value, so it carries no brackets.
                row["A02"] = D.GetString(row["A02"]) == string.Empty ? string.Empty : "[" + D.GetString(row["A02"]) + "]";

                // ■ AZ열 : 세금계산서
                if (chkNoDocu3.ContainsKey(D.GetString(row["NO_DOCU"])))
                {
                    dicTemp = chkNoDocu3[D.GetString(row["NO_DOCU"])];
                    row["TAX_NM_TP_TAX"] = dicTemp[0];
                    row["TAX_LN_PARTNER"] = dicTemp[1];
                    row["TAX_ID_UPDATE"] = dicTemp[2];
                    row["TAX_AM_TAXSTD"] = dicTemp[3];
                    row["TAX_AM_ADDTAX"] = dicTemp[4];
                    row["TAX_DT_START"] = dicTemp[5];
                    row["TAX_AM_TAXSTD_SUM"] = dicTemp[6];
                    row["TAX_AM_ADDTAX_SUM"] = dicTemp[7];
                    row["TAX_ID_UPDATE"] = dicTemp[8];
                }
                // ■ B22, LN_PARTNER
                if (chkNoDocu4.ContainsKey(D.GetString(row["NO_DOCU"])))
                {
                    dicTemp = chkNoDocu4[D.GetString(row["NO_DOCU"])];
                    row["B22"] = dicTemp[0];
                    row["LN_PARTNER"] = dicTemp[1];
                    row["NM_BANK_PARTNER"] = dicTemp[2];
                    row["NO_DEPOSIT"] = dicTemp[3];
                    row["NM_DEPOSIT"] = dicTemp[4];
                    row["NO_COMPANY"] = dicTemp[5];
                }
                // ■ A2열 : AM_DR이 높은 행의 A02
                if (chkNoDocu2.ContainsKey(D.GetString(row["NO_DOCU"])))
                    row["A02_NEW"] = chkNoDocu2[D.GetString(row["NO_DOCU"])];
                // ■ NM_LEVEL열 : AM_DR이 높은 행의 CD_BGACCT
                if (chkNoDocu5.ContainsKey(D.GetString(row["NO_DOCU"])))
                    row["NM_LEVEL"] = chkNoDocu5[D.GetString(row["NO_DOCU"])];
                // ■ AM_BILL열 : AM_CR SUM
                if (chkNoDocu6.ContainsKey(D.GetString(row["NO_DOCU"])))
                    row["AM_BILL"] = chkNoDocu6[D.GetString(row["NO_DOCU"])];
                // ■ B03열 : B22
                if (chkNoDocu7.ContainsKey(D.GetString(row["NO_DOCU"])))
                    row["B22_NEW"] = chkNoDocu7[D.GetString(row["NO_DOCU"])];

                // Carriage returns are removed first so that both CRLF and LF notes split into the
                // same lines. Example: "a\r\nb" gives ["a","b"]. GetAttachData then receives
                // indexes 3, 12 and 14.
                acctNameLv123 = D.GetString(row["NM_DOCU_NOTE"]);
                acctNameLv123 = acctNameLv123.Replace("\r", "");
                temp = acctNameLv123.Split(new string[] { "\n" }, StringSplitOptions.None);
                row["NM_DOCU_NOTE4"] = _M.GetAttachData(temp, 3);
                row["NM_DOCU_NOTE13"] = _M.GetAttachData(temp, 12);
                row["NM_DOCU_NOTE15"] = _M.GetAttachData(temp, 14);
            }
            #endregion

            #region # Dr Cr Sor Table 생성

            // Lists the columns the layout binds. Names that dtSource lacks are skipped during
            // copying and stay empty.
            List<string> orgCols = new List<string>();
            
            orgCols.Add("TP_DRCR"); 
            orgCols.Add("NM_ACCT"); 
            orgCols.Add("CD_ACCT"); 
            orgCols.Add("NO_DOCU"); 
            orgCols.Add("COUNT"); 
            orgCols.Add("NM_PC"); 
            orgCols.Add("NM_DEPT"); 
            orgCols.Add("NM_PUMM"); 
            orgCols.Add("A02_NEW");
            orgCols.Add("A02"); // A02 컬럼명은 A2 혹은 A02_NEW 로 안써주면 FILL 안됨.(템플릿 바인딩 오류)
            orgCols.Add("DT_ACCT"); 
            orgCols.Add("NM_DOCU_NOTE"); 
            orgCols.Add("AM_DOCU_NOTE"); 
            orgCols.Add("NM_DOCU_NOTE4"); 
            orgCols.Add("NM_DOCU_NOTE13");
            orgCols.Add("NM_DOCU_NOTE15"); 
            orgCols.Add("AM_DR_SUM"); 
            orgCols.Add("AM_CR"); 
            orgCols.Add("AM_DR"); 
            orgCols.Add("TAX_NM_TP_TAX"); 
            orgCols.Add("TAX_LN_PARTNER"); 
            orgCols.Add("TAX_ID_UPDATE"); 
            orgCols.Add("TAX_AM_TAXSTD"); 
            orgCols.Add("TAX_AM_ADDTAX"); 
            orgCols.Add("TAX_DT_START"); 
            orgCols.Add("TAX_AM_TAXSTD_SUM"); 
            orgCols.Add("TAX_AM_ADDTAX_SUM"); 
            orgCols.Add("B22"); 
            orgCols.Add("LN_PARTNER"); 
            orgCols.Add("NM_BANK_PARTNER"); 
            orgCols.Add("NO_DEPOSIT"); 
            orgCols.Add("NM_DEPOSIT"); 
            orgCols.Add("NO_COMPANY"); 
            orgCols.Add("A1"); 
            orgCols.Add("A2"); 
            orgCols.Add("A3"); 
            orgCols.Add("A4"); 
            orgCols.Add("A5"); 
            orgCols.Add("A6"); 
            orgCols.Add("A7");
            orgCols.Add("NM_LEVEL");
            orgCols.Add("AM_BILL");
            orgCols.Add("B03");
            orgCols.Add("B22_NEW");
            // The DR_ and CR_ lists name the side-specific columns passed to the debit/credit
            // builders along with orgCols.
            List<string> colListDr = new List<string>();
            
            colListDr.Add("DR_NM_ACCT"); 
            colListDr.Add("DR_A02"); 
            colListDr.Add("DR_AM_DR");

            List<string> colListCr = new List<string>();
            colListCr.Add("CR_NM_ACCT");
            colListCr.Add("CR_A02");
            colListCr.Add("CR_AM_CR");

            List<string> colList = new List<string>();
            
            colList.AddRange(orgCols.ToArray());
            colList.AddRange(colListDr.ToArray());
            colList.AddRange(colListCr.ToArray());

            // Only the listed amount and count columns are decimal; all others are string. Numeric
            // text from dtSource's untyped columns is converted when it is assigned.
            DataTable tempDt = new DataTable();
            foreach(string s in colList.ToArray())
            {
                if (s == "COUNT"
                    || s == "DR_AM_DR"
                    || s == "CR_AM_CR"
                    || s == "AM_DR_SUM"      // 차변합계
                    || s == "TAX_AM_TAXSTD"
                    || s == "TAX_AM_ADDTAX"
                    || s == "AM_DOCU_NOTE"
                    || s == "TAX_AM_TAXSTD_SUM"
                    || s == "TAX_AM_ADDTAX_SUM"
                    )
                    tempDt.Columns.Add(s, typeof(decimal));
                else
                    tempDt.Columns.Add(s, typeof(string));
            }

            // Each builder gets its own empty Copy of the schema because each adds rows to the
            // table it receives. Sharing one table would mix both layouts.
            코위즈EPNOTESE계정그룹별(tempDt.Copy(), dtSource, orgCols, colListDr, colListCr);
            코위즈EPNOTESE계정별(tempDt.Copy(), dtSource, orgCols, colListDr, colListCr);
            #endregion
        }

        /// <summary>
        /// Edits DtSourceDocu in place. Rows not at account level 3 get a single space as NM_ACCT,
        /// and rows whose first management code is A02 show CD_A02 in NM_MNGD1.
        /// </summary>
        private void 휴먼택전표()
        {
            foreach (DataRow dr in helper.DtSourceDocu.Rows)
            {
                if (D.GetString(dr["TP_ACLEVEL"]) != "3") dr["NM_ACCT"] = " ";
                if (D.GetString(dr["CD_MNG1"]) == "A02") dr["NM_MNGD1"] = dr["CD_A02"];
            }
        }

        private void 한국플라스틱전표()
        {
            // A composite key on NO_DOCU and NO_DOLINE lets Rows.Find locate a line. Setting it
            // throws if two rows share both values, and the key stays on the helper's table
            // afterwards.
            helper.DtSourceDocu.PrimaryKey = new DataColumn[] { helper.DtSourceDocu.Columns["NO_DOCU"]
                                                              , helper.DtSourceDocu.Columns["NO_DOLINE"] };

            // Clones copy only the schema, so imported rows keep the source columns and values.
            dtKPRAEpnote1 = helper.DtSourceDocu.Clone();
            dtKPRAEpnote2 = helper.DtSourceDocu.Clone();
            List<string> lstNoDocu = new List<string>();
            foreach (DataRow dr in helper.DtSourceDocu.Rows)
            {
                // lstNoDocu makes sure each document contributes exactly one row to dtKPRAEpnote1,
                // from its first occurrence.
                if (!lstNoDocu.Contains(D.GetString(dr["NO_DOCU"])))
                {
                    // Line number returned by GetMaxDoline for debit side '1' with MIN; Find then
                    // fetches that line by the composite key.
                    int maxDoline = _M.GetMaxDoline(helper.DtSourceDocu, D.GetString(dr["NO_DOCU"]), "1", R_FI_DOCU_METHOD.MaxMin.MIN);
                    DataRow f = helper.DtSourceDocu.Rows.Find(new object[] { dr["NO_DOCU"], maxDoline });
                    dtKPRAEpnote1.ImportRow(f);
                    lstNoDocu.Add(D.GetString(dr["NO_DOCU"]));
                }
                // dtKPRAEpnote2 keeps only lines that are not credit-side and carry a partner
                // code. Every line still passes through the first-row check above before this
                // filter.
                if (D.GetString(dr["TP_DRCR"]) == "2" || D.GetString(dr["CD_PARTNER"]) == string.Empty)
                    continue;

                dtKPRAEpnote2.ImportRow(dr);
            }

            // ■ DRCR용 TABLE 컬럼구조
            List<string> orgCols = new List<string>();
            orgCols.Add("NO_DOCU");
            orgCols.Add("TP_DRCR");
            orgCols.Add("NM_ACCT");
            orgCols.Add("AM_CR");
            orgCols.Add("AM_DR");
            List<string> colListDr = new List<string>();
            colListDr.Add("DR_NM_ACCT");
            colListDr.Add("DR_AM_DR");
            List<string> colListCr = new List<string>();
            colListCr.Add("CR_NM_ACCT");
            colListCr.Add("CR_AM_CR");
            List<string> colList = new List<string>();
            colList.AddRange(orgCols.ToArray());
            colList.AddRange(colListDr.ToArray());
            colList.AddRange(colListCr.ToArray());
            // Five-column typed schema: only the amount columns are decimal, and the DR_/CR_
            // columns start empty for GetDrCrTable2 to fill.
            DataTable dt = new DataTable();
            foreach (string s in colList.ToArray())
            {
                if (s == "AM_CR" || s == "AM_DR" 
                 || s == "DR_AM_DR" || s == "CR_AM_CR")
                    dt.Columns.Add(s, typeof(decimal));
                else
                    dt.Columns.Add(s, typeof(string));
            }
            // ■ DRCR용 TABLE 컬럼구조 끝

            // ■ LAYOUT3 DATA 가공
            foreach (DataRow dr in helper.DtSourceDocu.Rows)
            {
                DataRow n = dt.NewRow();
                foreach (DataColumn dc in dt.Columns)
                {
                    // Copies just the columns both tables share. With the current lists, those are
                    // the five base columns whenever DtSourceDocu has them.
                    if (helper.DtSourceDocu.Columns.Contains(dc.ColumnName)) n[dc.ColumnName] = dr[dc.ColumnName];
                }
                dt.Rows.Add(n);
            }
            // Rows are marked unchanged before the table goes to GetDrCrTable2.
            dt.AcceptChanges();
            dtKPRAEpnote3 = _M.GetDrCrTable2(dt, orgCols, colListDr, colListCr);
        }

        /// <summary>
        /// Joins per-document tax and card data onto DtGroup. It builds a budget table of debit
        /// lines per budget account with a remaining-balance figure, then regroups both tables with
        /// the Set전표번호새그룹핑 helpers.
        /// </summary>
        private void CBSEPNOTESE()
        {
            // Budget source rows are debit lines with a budget account code whose first character
            // is not 'T'.
            DataTable source = new DataView(helper.DtSourceDocu, "TP_DRCR = '1' AND CD_BGACCT <> '' AND SUBSTRING(CD_BGACCT, 1, 1) <> 'T'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
            Dictionary<string, string> chkNoCompany = new Dictionary<string, string>();
            Dictionary<string, string> chkLnPartner = new Dictionary<string, string>();
            Dictionary<string, string> chkDtStart = new Dictionary<string, string>();
            Dictionary<string, decimal> chkTaxStd = new Dictionary<string, decimal>(); // 공급가액
            Dictionary<string, decimal> chkAddTax = new Dictionary<string, decimal>(); // 부가세
            Dictionary<string, string> chkCdCard = new Dictionary<string, string>();
            DataRow dr;
            foreach (DataRow d in helper.DtSourceDocu.Rows)
            {
                dr = d;

                // ■ TAXINFO 가공
                if (!chkNoCompany.ContainsKey(D.GetString(dr["NO_DOCU"])) && D.GetString(dr["NO_COMPANY"]) != string.Empty)
                    chkNoCompany.Add(D.GetString(dr["NO_DOCU"]), D.GetString(dr["NO_COMPANY"]));
                if (!chkLnPartner.ContainsKey(D.GetString(dr["NO_DOCU"])) && D.GetString(dr["LN_PARTNER"]) != string.Empty)
                    chkLnPartner.Add(D.GetString(dr["NO_DOCU"]), D.GetString(dr["LN_PARTNER"]));
                if (!chkDtStart.ContainsKey(D.GetString(dr["NO_DOCU"])) && D.GetString(dr["DT_START"]) != string.Empty)
                    chkDtStart.Add(D.GetString(dr["NO_DOCU"]), D.GetString(dr["DT_START"]));
                if (!chkTaxStd.ContainsKey(D.GetString(dr["NO_DOCU"])))
                {
                    // Sums over every line of the document, debit and credit alike. Example:
                    // TAX_AM_TAXSTD of 2000 and 3000 on two lines gives 5000.
                    decimal amTaxStd = D.GetDecimal(helper.DtSourceDocu.Compute("SUM(TAX_AM_TAXSTD)", "NO_DOCU = '" + dr["NO_DOCU"] + "'"));
                    chkTaxStd.Add(D.GetString(dr["NO_DOCU"]), amTaxStd);
                }
                if (!chkAddTax.ContainsKey(D.GetString(dr["NO_DOCU"])))
                {
                    decimal amAddTax = D.GetDecimal(helper.DtSourceDocu.Compute("SUM(TAX_AM_ADDTAX)", "NO_DOCU = '" + dr["NO_DOCU"] + "'"));
                    chkAddTax.Add(D.GetString(dr["NO_DOCU"]), amAddTax);
                }
                if (!chkCdCard.ContainsKey(D.GetString(dr["NO_DOCU"])) && D.GetString(dr["CD_CARD"]) != string.Empty)
                    chkCdCard.Add(D.GetString(dr["NO_DOCU"]), D.GetString(dr["CD_CARD"]));
            }

            // ■ TAXINFO 적용
            if (!helper.DtGroup.Columns.Contains("LN_PARTNER"))
                helper.DtGroup.Columns.Add("LN_PARTNER", typeof(string));
            if (!helper.DtGroup.Columns.Contains("NO_COMPANY"))
                helper.DtGroup.Columns.Add("NO_COMPANY", typeof(string));
            if (!helper.DtGroup.Columns.Contains("DT_START"))
                helper.DtGroup.Columns.Add("DT_START", typeof(string));
            if (!helper.DtGroup.Columns.Contains("TAX_AM_TAXSTD"))
                helper.DtGroup.Columns.Add("TAX_AM_TAXSTD", typeof(decimal));
            if (!helper.DtGroup.Columns.Contains("TAX_AM_ADDTAX"))
                helper.DtGroup.Columns.Add("TAX_AM_ADDTAX", typeof(decimal));
            if (!helper.DtGroup.Columns.Contains("CD_CARD"))
                helper.DtGroup.Columns.Add("CD_CARD", typeof(string));


            foreach (DataRow d in helper.DtGroup.Rows)
            {
                dr = d;
                // When DtGroup carries NO_DOCU_OLD, that value overwrites NO_DOCU before the
                // lookups, so the dictionaries are matched on the old number.
                if (helper.DtGroup.Columns.Contains("NO_DOCU_OLD"))
                    dr["NO_DOCU"] = dr["NO_DOCU_OLD"];
                dr["LN_PARTNER"] = chkLnPartner.ContainsKey(D.GetString(dr["NO_DOCU"])) ? chkLnPartner[D.GetString(dr["NO_DOCU"])] : string.Empty;
                dr["NO_COMPANY"] = chkNoCompany.ContainsKey(D.GetString(dr["NO_DOCU"])) ? chkNoCompany[D.GetString(dr["NO_DOCU"])] : string.Empty;
                dr["DT_START"] = chkDtStart.ContainsKey(D.GetString(dr["NO_DOCU"])) ? chkDtStart[D.GetString(dr["NO_DOCU"])] : string.Empty;
                // Documents with no tax entry get 0, and string columns get an empty string, so no
                // group row is left null.
                dr["TAX_AM_TAXSTD"] = chkTaxStd.ContainsKey(D.GetString(dr["NO_DOCU"])) ? chkTaxStd[D.GetString(dr["NO_DOCU"])] : 0;
                dr["TAX_AM_ADDTAX"] = chkAddTax.ContainsKey(D.GetString(dr["NO_DOCU"])) ? chkAddTax[D.GetString(dr["NO_DOCU"])] : 0;
                dr["CD_CARD"] = chkCdCard.ContainsKey(D.GetString(dr["NO_DOCU"])) ? chkCdCard[D.GetString(dr["NO_DOCU"])] : string.Empty;
            }

            // One row per distinct combination of NO_DOCU, CD_BUDGET and CD_BGACCT taken from the
            // budget source.
            DataTable dt = source.DefaultView.ToTable(true, new string[] { "NO_DOCU","CD_BUDGET","CD_BGACCT" });
            dt.Columns.Add("NM_3LEVEL", typeof(string));
            dt.Columns.Add("NM_BGACCT", typeof(string));
            dt.Columns.Add("AM_ACTSUM", typeof(decimal));
            dt.Columns.Add("AM_JSUM", typeof(decimal));
            dt.Columns.Add("AM_AMT", typeof(decimal));
            dt.Columns.Add("AM_JAN", typeof(decimal));
            
            string filter;
            DataRow[] rows;
            foreach (DataRow d in dt.Rows)
            {
                dr = d;
                filter = "NO_DOCU = '" + dr["NO_DOCU"] + "' AND CD_BUDGET = '" + dr["CD_BUDGET"] + "' AND CD_BGACCT = '" + dr["CD_BGACCT"] + "'";
                rows = source.Select(filter);
                // rows[0] exists because each combination was taken from source itself. The name
                // and AM_ACTSUM come from the first matching line.
                dr["NM_3LEVEL"] = rows[0]["NM_3LEVEL"];
                dr["NM_BGACCT"] = rows[0]["NM_BGACCT"];
                dr["AM_ACTSUM"] = rows[0]["AM_ACTSUM"];
                // Takes the smallest AM_JSUM and the sum of AM_AMT over the lines sharing the
                // budget account.
                dr["AM_JSUM"] = D.GetDecimal(source.Compute("MIN(AM_JSUM)", filter));
                dr["AM_AMT"] = D.GetDecimal(source.Compute("SUM(AM_AMT)", filter));
                // Example: AM_ACTSUM 1000, AM_JSUM 300 and AM_AMT 200 give AM_JAN 500.
                dr["AM_JAN"] = D.GetDecimal(dr["AM_ACTSUM"]) - D.GetDecimal(dr["AM_JSUM"]) - D.GetDecimal(dr["AM_AMT"]); // 잔액 = 집행할예산 - 기집행액 - 집행하는 예산
            }

            dtCBSEpnote1 = dt;
            // Set전표번호새그룹핑일반 receives the table by ref along with 6. It returns a count per
            // document number, which sizes the group rows below.
            Dictionary<string, int> lineColl = _M.Set전표번호새그룹핑일반(ref dtCBSEpnote1, 6);  // TOTAL들
            Dictionary<string, int> lineColl2 = new Dictionary<string, int>();        // COLUMN 개수
            foreach (DataRow d in helper.DtGroup.Rows)
            {
                dr = d;
                // Each document gets at least 1; a returned count replaces it only when larger.
                // Example: 3 stays 3, a missing document stays 1.
                int temp = 1;
                string noDocu = D.GetString(dr["NO_DOCU"]);
                if (lineColl.ContainsKey(noDocu))
                    temp = temp < lineColl[noDocu] ? lineColl[noDocu] : temp;
                // Add throws if DtGroup holds the same NO_DOCU twice, which can happen after
                // NO_DOCU_OLD has been copied in.
                lineColl2.Add(noDocu, temp);
            }
            // Replaces the helper's group table with the regrouped one, so every later reader of
            // helper.DtGroup sees this result.
            helper.DtGroup = _M.Set전표번호새그룹핑그룹2(helper.DtGroup, lineColl2);
        }

        private void 한화투자신탁EPNOTESE()
        {
            // Exposes just the debit lines, sorted by document and line, with no further
            // processing.
            DataTable source = new DataView(helper.DtSourceDocu, "TP_DRCR = '1'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();

            dtHWTSEpnote = source;

        }

        private void garritix()
        {
            DataRow[] dr;
            // Removes every debit row from DtSourceDocu. Select skips rows already marked deleted,
            // so later passes of the outer loop find nothing more to delete.
            foreach (DataRow d in helper.DtSourceDocu.Rows)
            {
                dr = helper.DtSourceDocu.Select("TP_DRCR = '1'");
                foreach (DataRow d1 in dr)
                {
                    d1.Delete();
                }
            }
            // AcceptChanges drops the rows marked deleted, leaving only non-debit lines in the
            // helper's table.
            helper.DtSourceDocu.AcceptChanges();
        }

        private void 한국승강기안전관리원전표()
        {

        }
        #region # 테크노파크 전표 EPNOTESE
        private void 테크노파크Epnotese()
        {
            // Starts from the debit lines only. The seven new columns are filled row by row below,
            // and the other TCHP builders copy this table.
            dtTCHPEpnote = new DataView(helper.DtSourceDocu, "TP_DRCR = '1'", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
            dtTCHPEpnote.Columns.Add("NM_CD_RECEIVER", typeof(string));
            dtTCHPEpnote.Columns.Add("NM_RECEIVER", typeof(string));
            dtTCHPEpnote.Columns.Add("AM_HANGLE_SUM", typeof(string));
            dtTCHPEpnote.Columns.Add("NEW_AM_HANGLE_SUM", typeof(string));
            dtTCHPEpnote.Columns.Add("AM_SUM", typeof(decimal));
            dtTCHPEpnote.Columns.Add("NO_DEPOSIT_2_CR", typeof(string));
            dtTCHPEpnote.Columns.Add("NM_BANK_2_CR", typeof(string));
            int i = 0;
            while (i < dtTCHPEpnote.Rows.Count)
            {
                // Tax data is merged into the row before its relation code and tax columns are
                // read.
                _M.MegerTax(dtTCHPEpnote, helper.DtSourceTax, dtTCHPEpnote.Rows[i]);
                if (D.GetString(dtTCHPEpnote.Rows[i]["CD_RELATION"]) == "30" || D.GetString(dtTCHPEpnote.Rows[i]["CD_RELATION"]) == "31")
                {
                    // For a tax-linked line whose CD_MNG equals NO_TAX, AM_DR becomes the supply
                    // amount and AM_SUM adds the VAT. Example: 10000 plus 1000 gives 11000.
                    if (D.GetString(dtTCHPEpnote.Rows[i]["CD_MNG"]) == D.GetString(dtTCHPEpnote.Rows[i]["NO_TAX"]))
                    {
                        // 세금 금액
                        dtTCHPEpnote.Rows[i]["AM_DR"] = dtTCHPEpnote.Rows[i]["TAX_AM_TAXSTD"];
                        dtTCHPEpnote.Rows[i]["AM_SUM"] = D.GetDecimal(dtTCHPEpnote.Rows[i]["AM_DR"]) + D.GetDecimal(dtTCHPEpnote.Rows[i]["TAX_AM_ADDTAX"]);
                    }
                    // A VAT-account line (12700 or 30500) writes its supply amount and VAT onto
                    // the row directly above it. This relies on each VAT line following its base
                    // line; dtTCHPEpnote2 later drops these VAT lines.
                    if (D.GetString(dtTCHPEpnote.Rows[i]["CD_ACCT"]) == "12700" || D.GetString(dtTCHPEpnote.Rows[i]["CD_ACCT"]) == "30500")
                    {
                        // 부가세 금액
                        dtTCHPEpnote.Rows[i - 1]["AM_DR"] = dtTCHPEpnote.Rows[i]["TAX_AM_TAXSTD"];
                        dtTCHPEpnote.Rows[i - 1]["TAX_AM_ADDTAX"] = dtTCHPEpnote.Rows[i]["TAX_AM_ADDTAX"];
                        dtTCHPEpnote.Rows[i - 1]["AM_SUM"] = D.GetDecimal(dtTCHPEpnote.Rows[i - 1]["AM_DR"]) + D.GetDecimal(dtTCHPEpnote.Rows[i - 1]["TAX_AM_ADDTAX"]);
                    }
                }
                else
                {
                    // An empty VAT becomes 0, so AM_SUM equals AM_DR for lines without a tax
                    // invoice.
                    if (D.GetString(dtTCHPEpnote.Rows[i]["TAX_AM_ADDTAX"]) == string.Empty)
                        dtTCHPEpnote.Rows[i]["TAX_AM_ADDTAX"] = 0;
                    dtTCHPEpnote.Rows[i]["AM_SUM"] = D.GetDecimal(dtTCHPEpnote.Rows[i]["AM_DR"]) + D.GetDecimal(dtTCHPEpnote.Rows[i]["TAX_AM_ADDTAX"]);
                }
                // The format "{0:##,###}" groups digits, e.g. 1234567 becomes 1,234,567. A zero
                // total formats as empty text inside the brackets.
                dtTCHPEpnote.Rows[i]["AM_HANGLE_SUM"] = D.GetString(dtTCHPEpnote.Rows[i]["AM_DR_SUM_HANGLE"]) + "( \\ " + string.Format("{0:##,###}", dtTCHPEpnote.Rows[i]["AM_DR_SUM"]) + " )";
                dtTCHPEpnote.Rows[i]["NEW_AM_HANGLE_SUM"] = "일금 " + D.GetString(dtTCHPEpnote.Rows[i]["AM_DR_SUM_HANGLE"]) + "( \\ " + string.Format("{0:##,###}", dtTCHPEpnote.Rows[i]["AM_DR_SUM"]) + " )";
                // 수령인 설정
                if (D.GetString(dtTCHPEpnote.Rows[i]["CD_A04"]) != string.Empty)
                {
                    dtTCHPEpnote.Rows[i]["NM_CD_RECEIVER"] = D.GetString(dtTCHPEpnote.Rows[i]["A04"]) + "(" + D.GetString(dtTCHPEpnote.Rows[i]["CD_A04"]) + ")";
                    dtTCHPEpnote.Rows[i]["NM_RECEIVER"] = D.GetString(dtTCHPEpnote.Rows[i]["A04"]);
                }
                else if (D.GetString(dtTCHPEpnote.Rows[i]["CD_A06"]) != string.Empty)
                {
                    dtTCHPEpnote.Rows[i]["NM_CD_RECEIVER"] = D.GetString(dtTCHPEpnote.Rows[i]["A06"]) + "(" + D.GetString(dtTCHPEpnote.Rows[i]["CD_A06"]) + ")";
                    dtTCHPEpnote.Rows[i]["NM_RECEIVER"] = D.GetString(dtTCHPEpnote.Rows[i]["A06"]);
                }
                else if (D.GetString(dtTCHPEpnote.Rows[i]["CD_C19"]) != string.Empty)
                {
                    dtTCHPEpnote.Rows[i]["NM_CD_RECEIVER"] = D.GetString(dtTCHPEpnote.Rows[i]["C19"]) + "(" + D.GetString(dtTCHPEpnote.Rows[i]["CD_C19"]) + ")";
                    dtTCHPEpnote.Rows[i]["NM_RECEIVER"] = D.GetString(dtTCHPEpnote.Rows[i]["C19"]);
                }

                // 입금 계좌번호 설정
                int a;
                DataRow[] d;
                // The payment account comes from the credit line that GetMaxDoline returns for
                // side '2' with MAX. If no line matches, the two columns stay null.
                a = _M.GetMaxDoline(helper.DtSourceDocu, D.GetString(dtTCHPEpnote.Rows[i]["NO_DOCU"]), "2", R_FI_DOCU_METHOD.MaxMin.MAX);
                d = helper.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(dtTCHPEpnote.Rows[i]["NO_DOCU"]) + "' AND NO_DOLINE = " + a);
                if (d != null && d.Length > 0)
                {
                    dtTCHPEpnote.Rows[i]["NO_DEPOSIT_2_CR"] = D.GetString(d[0]["NO_DEPOSIT_2"]);
                    dtTCHPEpnote.Rows[i]["NM_BANK_2_CR"] = D.GetString(d[0]["NM_BANK_2"]);
                }

                i++;
            }
        }

        /// <summary>
        /// Derives the layout tables without VAT lines: dtTCHPEpnote2 padded and sorted,
        /// dtTCHPEpnote3 unpadded, and dtTCHPEpnote1 holding one line per document.
        /// </summary>
        private void 테크노파크Epnotese123()
        {
            // ■ 테이블 생성
            dtTCHPEpnote2 = new DataView(dtTCHPEpnote, "CD_ACCT NOT IN ('12700','30500')", "NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();
            dtTCHPEpnote3 = dtTCHPEpnote2.Copy();

            List<string> lstNoDocu = new List<string>();
            foreach (DataRow dr in dtTCHPEpnote2.Rows)
            {
                if (!lstNoDocu.Contains(D.GetString(dr["NO_DOCU"])))
                {
                    int maxDoline = _M.GetMaxDoline(dtTCHPEpnote2, D.GetString(dr["NO_DOCU"]), "1", R_FI_DOCU_METHOD.MaxMin.MIN);
                    // The first document creates the table from a view; later documents are merged
                    // in, so the schema comes from dtTCHPEpnote2.
                    if (dtTCHPEpnote1 == null)
                        dtTCHPEpnote1 = new DataView(dtTCHPEpnote2, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"])+ "' AND NO_DOLINE = " + maxDoline, "", DataViewRowState.CurrentRows).ToTable();
                    else
                        dtTCHPEpnote1.Merge(new DataView(dtTCHPEpnote2, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND NO_DOLINE = " + maxDoline, "", DataViewRowState.CurrentRows).ToTable());
                    lstNoDocu.Add(D.GetString(dr["NO_DOCU"]));
                }

            }
            // ■ 10줄 만들기
            _M.MakeDummyRow(DtTCHPEpnote2, 10);
            dtTCHPEpnote2 = new DataView(dtTCHPEpnote2, "", "NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();
        }

        /// <summary>
        /// Same derivation as the previous method but from the full debit table, so VAT-account
        /// lines are kept in dtTCHPEpnote4, 5 and 6.
        /// </summary>
        private void 테크노파크Epnotese456()
        {
            dtTCHPEpnote5 = dtTCHPEpnote.Copy();
            dtTCHPEpnote6 = dtTCHPEpnote.Copy();

            List<string> lstNoDocu = new List<string>();
            foreach (DataRow dr in dtTCHPEpnote5.Rows)
            {
                if (!lstNoDocu.Contains(D.GetString(dr["NO_DOCU"])))
                {
                    int maxDoline = _M.GetMaxDoline(dtTCHPEpnote5, D.GetString(dr["NO_DOCU"]), "1", R_FI_DOCU_METHOD.MaxMin.MIN);
                    if (dtTCHPEpnote4 == null)
                        dtTCHPEpnote4 = new DataView(dtTCHPEpnote5, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND NO_DOLINE = " + maxDoline, "", DataViewRowState.CurrentRows).ToTable();
                    else
                        dtTCHPEpnote4.Merge(new DataView(dtTCHPEpnote5, "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND NO_DOLINE = " + maxDoline, "", DataViewRowState.CurrentRows).ToTable());
                    lstNoDocu.Add(D.GetString(dr["NO_DOCU"]));
                }
            }
            // ■ 10줄 만들기
            _M.MakeDummyRow(dtTCHPEpnote5, 10);
            dtTCHPEpnote5 = new DataView(dtTCHPEpnote5, "", "NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();
        }

        private void 대구테크노파크Epnotese여비명세서()
        {
            // Adds the columns to the helper's shared table so that the Clone below carries them.
            // DtSourceDocu keeps these extra columns afterwards.
            if (!helper.DtSourceDocu.Columns.Contains("NM_BANK_2_CR"))
                helper.DtSourceDocu.Columns.Add("NM_BANK_2_CR", typeof(string));
            if (!helper.DtSourceDocu.Columns.Contains("NO_DEPOSIT_2_CR"))
                helper.DtSourceDocu.Columns.Add("NO_DEPOSIT_2_CR", typeof(string));
            if (!helper.DtSourceDocu.Columns.Contains("NEW_AM_HANGLE_SUM"))
                helper.DtSourceDocu.Columns.Add("NEW_AM_HANGLE_SUM", typeof(string));
            if (!helper.DtSourceDocu.Columns.Contains("NEW_AM_HANGLE_SUM"))
                helper.DtSourceDocu.Columns.Add("NEW_AM_HANGLE_SUM", typeof(string));

            string cdCompany = string.Empty;
            string cdPc = string.Empty;
            string noDocu = string.Empty;

            // Distinct document numbers drive the loop, so each document yields one output row and
            // one query.
            DataTable temp = helper.DtSourceDocu.DefaultView.ToTable(true, new string[] { "NO_DOCU" });
            dt대구TCHP = helper.DtSourceDocu.Clone();
            foreach (DataRow d in temp.Rows)
            {
                // Each document needs at least one debit and one credit line, because d2[0] and
                // d3[0] are read without a length check.
                DataRow dr = dt대구TCHP.NewRow();
                DataRow[] d1 = helper.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(d["NO_DOCU"]) + "'");
                DataRow[] d2 = helper.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(d["NO_DOCU"]) + "' AND TP_DRCR = '1'");
                DataRow[] d3 = helper.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(d["NO_DOCU"]) + "' AND TP_DRCR = '2'");
                foreach (DataColumn dc in dt대구TCHP.Columns)
                {
                    if (dt대구TCHP.Columns.Contains(dc.ColumnName))
                    {
                        if (dc.ColumnName == "NM_BANK_2_CR")
                            dr[dc.ColumnName] = d3[0]["NM_BANK_2"];
                        else if (dc.ColumnName == "NO_DEPOSIT_2_CR")
                            dr[dc.ColumnName] = d3[0]["NO_DEPOSIT_2"];
                        else if (dc.ColumnName == "NEW_AM_HANGLE_SUM")
                        {
                            // The amount in words comes from element 0 of the GetSum entry for
                            // this document, while the digits come from AM_DR_SUM on the first
                            // debit line.
                            var z = _M.GetSum(helper.DtSourceDocu, "NO_DOCU", false, new string[] { "AM_DR", "AM_CR" });
                            decimal amDrSumHangle = z[D.GetString(d2[0]["NO_DOCU"])][0];
                            dr[dc.ColumnName] = "일금 " + D.GetHangleAmt(amDrSumHangle) + "( \\ " + string.Format("{0:##,###}", d2[0]["AM_DR_SUM"]) + " )";
                        }
                        else
                            dr[dc.ColumnName] = d2[0][dc.ColumnName];
                    }
                }
                dt대구TCHP.Rows.Add(dr);

                // The company code comes from the logged-in session, and the profit centre and
                // document number come from the first line of the document.
                cdCompany = Global.MainFrame.LoginInfo.CompanyCode;
                cdPc = D.GetString(d1[0]["CD_PC"]);
                noDocu = D.GetString(d1[0]["NO_DOCU"]);
                string strSql;
                strSql = "SELECT * FROM FI_Z_TCHP_DOCULIST1 ";
                // Single quotes are doubled so that a value containing one still forms a valid SQL
                // literal.
                strSql += "WHERE CD_COMPANY = '" + D.GetString(cdCompany).Replace("'", "''") + "' ";
                strSql += "AND CD_PC = '" + cdPc.Replace("'", "''") + "' ";
                strSql += "AND NO_DOCU = '" + noDocu.Replace("'", "''") + "' ";
                DataTable dt = DBHelper.GetDataTable(strSql);
                // The first result fixes the schema; each later result is merged into it.
                if (dt대구TCHP여비명세서 == null) dt대구TCHP여비명세서 = dt.Clone();
                dt대구TCHP여비명세서.Merge(dt);
            }
        }

        /// <summary>
        /// Builds one salary-statement row per DtGroup row. It combines group columns, bank data
        /// from the first credit line, and salary figures from FI_Z_TCHP_DOCULIST2.
        /// </summary>
        private void 대구테크노파크Epnotese급여명세서()
        {
            dt대구TCHP급여명세서 = helper.DtGroup.Clone();
            if (!dt대구TCHP급여명세서.Columns.Contains("NM_BANK_2_CR"))
                dt대구TCHP급여명세서.Columns.Add("NM_BANK_2_CR", typeof(string));
            if (!dt대구TCHP급여명세서.Columns.Contains("NO_DEPOSIT_2_CR"))
                dt대구TCHP급여명세서.Columns.Add("NO_DEPOSIT_2_CR", typeof(string));

            if (!dt대구TCHP급여명세서.Columns.Contains("NM_OBLIGOR"))
                dt대구TCHP급여명세서.Columns.Add("NM_OBLIGOR", typeof(string));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM1"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM1", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM2"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM2", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM3"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM3", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM4"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM4", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM5"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM5", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM6"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM6", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM7"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM7", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM8"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM8", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("AM_MM9"))
                dt대구TCHP급여명세서.Columns.Add("AM_MM9", typeof(decimal));
            if (!dt대구TCHP급여명세서.Columns.Contains("NEW_AM_HANGLE_SUM"))
                dt대구TCHP급여명세서.Columns.Add("NEW_AM_HANGLE_SUM", typeof(string));

            // Loads every FI_Z_TCHP_DOCULIST2 row for the company in one query. The three-part key
            // then lets each group row be found with Rows.Find instead of a separate query.
            string strSql = "SELECT * FROM FI_Z_TCHP_DOCULIST2 WHERE CD_COMPANY = '" + D.GetString(Global.MainFrame.LoginInfo.CompanyCode).Replace("'", "''") + "' ";
            DataTable dt = DBHelper.GetDataTable(strSql);
            dt.PrimaryKey = new DataColumn[] { dt.Columns["CD_COMPANY"], dt.Columns["CD_PC"], dt.Columns["NO_DOCU"]};

            DataRow dr1 = null; // FI_Z_TCHP_DOCULIST2 우선순위는 PK키 순서와 같음.
            DataRow[] dr2 = null; // 차변
            DataRow[] dr3 = null; // 대변

            foreach (DataRow dr in helper.DtGroup.Rows)
            {
                decimal spAmMm1 = 0;
                decimal spAmMm9 = 0;
                DataRow nr = dt대구TCHP급여명세서.NewRow();
                // Values are converted to strings so they match the key column types of the query
                // result.
                dr1 = dt.Rows.Find(new object[] { D.GetString(dr["CD_COMPANY"]), D.GetString(dr["CD_PC"]), D.GetString(dr["NO_DOCU"]) });
                dr2 = helper.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND TP_DRCR = '1'");
                dr3 = helper.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND TP_DRCR = '2'");
                DataRow[] d1 = helper.DtEPNOTESE.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
                // A group row with no matching statement record is skipped and gets no output row.
                if (dr1 != null)
                {
                    // AM_MM8 receives the sum of AM_MM1 to AM_MM7, and AM_MM9 receives AM_MM minus
                    // that sum. Example: AM_MM 5000000 with items totalling 800000 gives AM_MM9
                    // 4200000.
                    spAmMm1 = D.GetDecimal(dr1["AM_MM1"]) + D.GetDecimal(dr1["AM_MM2"]) + D.GetDecimal(dr1["AM_MM3"]) + D.GetDecimal(dr1["AM_MM4"]) + D.GetDecimal(dr1["AM_MM5"]) + D.GetDecimal(dr1["AM_MM6"]) + D.GetDecimal(dr1["AM_MM7"]);
                    spAmMm9 = D.GetDecimal(dr1["AM_MM"]) - spAmMm1;

                    foreach (DataColumn dc in dt대구TCHP급여명세서.Columns)
                    {
                        if (dt대구TCHP급여명세서.Columns.Contains(dc.ColumnName))
                        {
                            // Bank values require at least one credit line for the document;
                            // dr3[0] is read without a check.
                            if (dc.ColumnName == "NM_BANK_2_CR")
                                nr[dc.ColumnName] = D.GetString(dr3[0]["NM_BANK_2"]);
                            else if (dc.ColumnName == "NO_DEPOSIT_2_CR")
                                nr[dc.ColumnName] = D.GetString(dr3[0]["NO_DEPOSIT_2"]);

                            else if (dc.ColumnName == "NM_OBLIGOR")
                                nr[dc.ColumnName] = D.GetString(dr1["NM_OBLIGOR"]);
                            else if (dc.ColumnName == "AM_MM")
                                nr[dc.ColumnName] = D.GetDecimal(dr1["AM_MM"]);
                            else if (dc.ColumnName == "AM_MM1")
                                nr[dc.ColumnName] = D.GetDecimal(dr1["AM_MM1"]);
                            else if (dc.ColumnName == "AM_MM2")
                                nr[dc.ColumnName] = D.GetDecimal(dr1["AM_MM2"]);
                            else if (dc.ColumnName == "AM_MM3")
                                nr[dc.ColumnName] = D.GetDecimal(dr1["AM_MM3"]);
                            else if (dc.ColumnName == "AM_MM4")
                                nr[dc.ColumnName] = D.GetDecimal(dr1["AM_MM4"]);
                            else if (dc.ColumnName == "AM_MM5")
                                nr[dc.ColumnName] = D.GetDecimal(dr1["AM_MM5"]);
                            else if (dc.ColumnName == "AM_MM6")
                                nr[dc.ColumnName] = D.GetDecimal(dr1["AM_MM6"]);
                            else if (dc.ColumnName == "AM_MM7")
                                nr[dc.ColumnName] = D.GetDecimal(dr1["AM_MM7"]);
                            else if (dc.ColumnName == "AM_MM8")
                                nr[dc.ColumnName] = spAmMm1;
                            else if (dc.ColumnName == "AM_MM9")
                                nr[dc.ColumnName] = spAmMm9;
                            else if (dc.ColumnName == "NEW_AM_HANGLE_SUM")
                            {
                                // Same amount-in-words rule as the travel statement. It requires
                                // at least one debit line, because dr2[0] is read directly.
                                var z = _M.GetSum(helper.DtSourceDocu, "NO_DOCU", false, new string[] { "AM_DR", "AM_CR" });
                                decimal amDrSumHangle = z[D.GetString(dr2[0]["NO_DOCU"])][0];
                                nr[dc.ColumnName] = "일금 " + D.GetHangleAmt(amDrSumHangle) + "( \\ " + string.Format("{0:##,###}", dr2[0]["AM_DR_SUM"]) + " )";
                            }
                            else
                                nr[dc.ColumnName] = dr[dc.ColumnName];
                        }
                    }
                    dt대구TCHP급여명세서.Rows.Add(nr);
                }
            }
        }
        #endregion


        #region # 수정양식 함수들

        // ■ 수정양식 - 계정그룹별
        private void 코위즈EPNOTESE계정그룹별(DataTable tempDt, DataTable dt전표, List<string> colList, List<string> colListDr, List<string> colListCr)
        {

            // Produces one row per combination of document, side and account. Non-amount columns
            // come from the first matching line, and AM_DR and AM_CR are summed over all matching
            // lines. Example: two 300 debit lines on one account become one 600 line.
            string[] arrQuery = new string[] { "NO_DOCU", "TP_DRCR", "CD_ACCT" };
            DataTable tempDt1 = dt전표.DefaultView.ToTable(true, arrQuery);

            foreach (DataRow dr1 in tempDt1.Rows)
            {
                DataRow newRow = tempDt.NewRow();
                string filter = "NO_DOCU = '" + D.GetString(dr1["NO_DOCU"]) + "' AND TP_DRCR = '" + D.GetString(dr1["TP_DRCR"])
                                                                                    + "' AND CD_ACCT = '" + D.GetString(dr1["CD_ACCT"]) + "'";
                DataRow[] tempDr = dt전표.Select(filter);

                foreach (DataColumn dc in tempDt.Columns)
                {
                    // Only columns present in the voucher copy are filled; DR_ and CR_ columns are
                    // left for GetDrCrTable.
                    if (dt전표.Columns.Contains(dc.ColumnName) )
                        newRow[dc.ColumnName] = tempDr[0][dc.ColumnName];
                }
                newRow["AM_DR"] = D.GetDecimal(dt전표.Compute("SUM(AM_DR)", filter));
                newRow["AM_CR"] = D.GetDecimal(dt전표.Compute("SUM(AM_CR)", filter));

                tempDt.Rows.Add(newRow);
            }

            tempDt.AcceptChanges();
            // The grouped rows are handed to GetDrCrTable, and its result becomes dtKOISEpnote.
            dtKOISEpnote = _M.GetDrCrTable(tempDt, colList, colListDr, colListCr);
        }

        // ■ 수정양식 - 계정별
        private void 코위즈EPNOTESE계정별(DataTable tempDt, DataTable dt전표, List<string> colList, List<string> colListDr, List<string> colListCr)
        {
            // Copies every voucher line one to one into the layout schema, with no grouping,
            // before GetDrCrTable2 builds dtKOISEpnote2.
            foreach (DataRow dr in dt전표.Rows)
            {
                DataRow newRow = tempDt.NewRow();
                foreach (DataColumn dc in tempDt.Columns)
                {
                    if (dt전표.Columns.Contains(dc.ColumnName))
                        newRow[dc.ColumnName] = dr[dc.ColumnName];
                }
                tempDt.Rows.Add(newRow);
            }

            tempDt.AcceptChanges();
            dtKOISEpnote2 = _M.GetDrCrTable2(tempDt, colList, colListDr, colListCr);
        }
        #endregion
    }
}
