/*
 * These methods belong to the report helper and each one reworks the shared DtSourceDocu rows for
 * one print layout before the rows are printed. They add derived string columns and fill them from
 * other columns of the same row, from the first matching dtGWLINE row, or from the _M helper. Some
 * methods only reformat codes, dates or titles. None of these methods calls another, so they rely
 * on column sets prepared elsewhere. Most guard their column additions with a Contains check, but
 * several add columns unconditionally or write to columns they never create. One method replaces
 * dtSourceDocu with a sorted copy, and another sets dtSourceDocuView to a sorted view.
 */
using Duzon.Common.Util;
using Duzon.Windows.Print;
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// Adds eight NM_MNGD_NEW slots and a combined deposit column, then fills them row by row
        /// from the deposit fields and from the list _M.GetMNGD returns for the two codes below.
        /// </summary>
        private void 세대에너텍전표()
        {
            // Only the first name is checked, so the whole block of nine columns is added together
            // or not at all, and a repeat call does not add them again.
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
                DtSourceDocu.Columns.Add("CD_DEPOSIT_NM_BANK", typeof(string));  //계좌번호/은행명		
            }
            // The list holds the codes passed to _M.GetMNGD for every row, in this order. How the
            // order affects the result is decided inside GetMNGD.
            System.Collections.Generic.List<string> MNGD = null;
            System.Collections.Generic.List<string> CD_MNG = new System.Collections.Generic.List<string>();
            CD_MNG.Add("A06");
            CD_MNG.Add("A02");
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                // The column is written only when there is an account number; otherwise it stays
                // null. For example, account "X" and bank "Y" give "X/Y".
                if (D.GetString(r["NO_DEPOSIT"]) != string.Empty)
                    r["CD_DEPOSIT_NM_BANK"] = D.GetString(r["NO_DEPOSIT"]) + "/" + D.GetString(r["NM_BANK_PARTNER"]);
                MNGD = _M.GetMNGD(r, CD_MNG);
                // Item i goes into slot i+1, so a two-item list fills NM_MNGD_NEW1 and
                // NM_MNGD_NEW2 and leaves slots 3 to 8 as they were.
                for (int i = 0, j = 1; i < MNGD.Count; i++, j++)
                    r["NM_MNGD_NEW" + j.ToString()] = MNGD[i];
            }
        }
        /// <summary>
        /// Copies up to eighteen approver entries (name, duty and a shortened date) from the first
        /// dtGWLINE row with the same NO_DOCU into new columns on each row, in three groups of six.
        /// </summary>
        private void 경일산업개발전표()
        {
            // The presence of APP_NM_EMP_1 stands for all 54 columns added below, which keeps a
            // second call from adding them twice.
            if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_1"))
            {
                DtSourceDocu.Columns.Add("APP_NM_EMP_1", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_2", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_3", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_4", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_5", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_6", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP11", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP12", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP13", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP14", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP15", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP16", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_21", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_22", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_23", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_24", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_25", typeof(string));
                DtSourceDocu.Columns.Add("APP_NM_EMP_26", typeof(string));

                DtSourceDocu.Columns.Add("APP_DUTY_1", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_2", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_3", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_4", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_5", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_6", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY11", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY12", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY13", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY14", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY15", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY16", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_21", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_22", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_23", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_24", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_25", typeof(string));
                DtSourceDocu.Columns.Add("APP_DUTY_26", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_1", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_2", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_3", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_4", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_5", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_6", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT11", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT12", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT13", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT14", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT15", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT16", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_21", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_22", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_23", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_24", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_25", typeof(string));
                DtSourceDocu.Columns.Add("APP_DTACCT_26", typeof(string));
            }
            DataRow[] dr = null;
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                // When dtGWLINE is null the loop still runs, but every new column stays null on
                // every row.
                if (dtGWLINE != null)
                {
                    // Only dr[0] is read, so if several dtGWLINE rows share a NO_DOCU, the extra
                    // rows are ignored. When no row matches, this row is left untouched.
                    dr = dtGWLINE.Select("NO_DOCU = '" + D.GetString(r["NO_DOCU"]) + "'");
                    if (dr != null && dr.Length > 0)
                    {
                        // The source names have no underscore before the digit and the target
                        // names do, for example APP_NM_EMP1 goes to APP_NM_EMP_1. The 11 to 16
                        // group below keeps the same name on both sides.
                        r["APP_NM_EMP_1"] = dr[0]["APP_NM_EMP1"];
                        r["APP_NM_EMP_2"] = dr[0]["APP_NM_EMP2"];
                        r["APP_NM_EMP_3"] = dr[0]["APP_NM_EMP3"];
                        r["APP_NM_EMP_4"] = dr[0]["APP_NM_EMP4"];
                        r["APP_NM_EMP_5"] = dr[0]["APP_NM_EMP5"];
                        r["APP_NM_EMP_6"] = dr[0]["APP_NM_EMP6"];

                        r["APP_DUTY_1"] = dr[0]["APP_DUTY1"];
                        r["APP_DUTY_2"] = dr[0]["APP_DUTY2"];
                        r["APP_DUTY_3"] = dr[0]["APP_DUTY3"];
                        r["APP_DUTY_4"] = dr[0]["APP_DUTY4"];
                        r["APP_DUTY_5"] = dr[0]["APP_DUTY5"];
                        r["APP_DUTY_6"] = dr[0]["APP_DUTY6"];

                        // Only 8-character values are copied, and only their last four characters
                        // are kept: "12345678" becomes "5678". Values of any other length leave
                        // the target null.
                        if (D.GetString(dr[0]["APP_DTACCT1"]).Length == 8)
                            r["APP_DTACCT_1"] = (D.GetString(dr[0]["APP_DTACCT1"]).Substring(4, 4));
                        if (D.GetString(dr[0]["APP_DTACCT2"]).Length == 8)
                            r["APP_DTACCT_2"] = (D.GetString(dr[0]["APP_DTACCT2"]).Substring(4, 4));
                        if (D.GetString(dr[0]["APP_DTACCT3"]).Length == 8)
                            r["APP_DTACCT_3"] = (D.GetString(dr[0]["APP_DTACCT3"]).Substring(4, 4));
                        if (D.GetString(dr[0]["APP_DTACCT4"]).Length == 8)
                            r["APP_DTACCT_4"] = (D.GetString(dr[0]["APP_DTACCT4"]).Substring(4, 4));
                        if (D.GetString(dr[0]["APP_DTACCT5"]).Length == 8)
                            r["APP_DTACCT_5"] = (D.GetString(dr[0]["APP_DTACCT5"]).Substring(4, 4));
                        if (D.GetString(dr[0]["APP_DTACCT6"]).Length == 8)
                            r["APP_DTACCT_6"] = (D.GetString(dr[0]["APP_DTACCT6"]).Substring(4, 4));

                        r["APP_NM_EMP11"] = dr[0]["APP_NM_EMP11"];
                        r["APP_NM_EMP12"] = dr[0]["APP_NM_EMP12"];
                        r["APP_NM_EMP13"] = dr[0]["APP_NM_EMP13"];
                        r["APP_NM_EMP14"] = dr[0]["APP_NM_EMP14"];
                        r["APP_NM_EMP15"] = dr[0]["APP_NM_EMP15"];
                        r["APP_NM_EMP16"] = dr[0]["APP_NM_EMP16"];

                        r["APP_DUTY11"] = dr[0]["APP_DUTY11"];
                        r["APP_DUTY12"] = dr[0]["APP_DUTY12"];
                        r["APP_DUTY13"] = dr[0]["APP_DUTY13"];
                        r["APP_DUTY14"] = dr[0]["APP_DUTY14"];
                        r["APP_DUTY15"] = dr[0]["APP_DUTY15"];
                        r["APP_DUTY16"] = dr[0]["APP_DUTY16"];

                        // These targets are the underscore-free APP_DTACCT11..16 columns added
                        // above, and the same 8-character rule applies.
                        if (D.GetString(dr[0]["APP_DTACCT11"]).Length == 8)
                            r["APP_DTACCT11"] = D.GetString(dr[0]["APP_DTACCT11"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT12"]).Length == 8)
                            r["APP_DTACCT12"] = D.GetString(dr[0]["APP_DTACCT12"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT13"]).Length == 8)
                            r["APP_DTACCT13"] = D.GetString(dr[0]["APP_DTACCT13"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT14"]).Length == 8)
                            r["APP_DTACCT14"] = D.GetString(dr[0]["APP_DTACCT14"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT15"]).Length == 8)
                            r["APP_DTACCT15"] = D.GetString(dr[0]["APP_DTACCT15"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT16"]).Length == 8)
                            r["APP_DTACCT16"] = D.GetString(dr[0]["APP_DTACCT16"]).Substring(4, 4);

                        // The third group uses underscored targets again, APP_NM_EMP_21..26 from
                        // APP_NM_EMP21..26.
                        r["APP_NM_EMP_21"] = dr[0]["APP_NM_EMP21"];
                        r["APP_NM_EMP_22"] = dr[0]["APP_NM_EMP22"];
                        r["APP_NM_EMP_23"] = dr[0]["APP_NM_EMP23"];
                        r["APP_NM_EMP_24"] = dr[0]["APP_NM_EMP24"];
                        r["APP_NM_EMP_25"] = dr[0]["APP_NM_EMP25"];
                        r["APP_NM_EMP_26"] = dr[0]["APP_NM_EMP26"];

                        r["APP_DUTY_21"] = dr[0]["APP_DUTY21"];
                        r["APP_DUTY_22"] = dr[0]["APP_DUTY22"];
                        r["APP_DUTY_23"] = dr[0]["APP_DUTY23"];
                        r["APP_DUTY_24"] = dr[0]["APP_DUTY24"];
                        r["APP_DUTY_25"] = dr[0]["APP_DUTY25"];
                        r["APP_DUTY_26"] = dr[0]["APP_DUTY26"];

                        if (D.GetString(dr[0]["APP_DTACCT21"]).Length == 8)
                            r["APP_DTACCT_21"] = D.GetString(dr[0]["APP_DTACCT21"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT22"]).Length == 8)
                            r["APP_DTACCT_22"] = D.GetString(dr[0]["APP_DTACCT22"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT23"]).Length == 8)
                            r["APP_DTACCT_23"] = D.GetString(dr[0]["APP_DTACCT23"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT24"]).Length == 8)
                            r["APP_DTACCT_24"] = D.GetString(dr[0]["APP_DTACCT24"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT25"]).Length == 8)
                            r["APP_DTACCT_25"] = D.GetString(dr[0]["APP_DTACCT25"]).Substring(4, 4);
                        if (D.GetString(dr[0]["APP_DTACCT26"]).Length == 8)
                            r["APP_DTACCT_26"] = D.GetString(dr[0]["APP_DTACCT26"]).Substring(4, 4);
                    }
                }
            }

        }
        /// <summary>
        /// Works in two passes. The first pass collects, for each NO_DOCU, the first reference
        /// document, whether any line has CD_RELATION "30", and the first CD_A08 value. The second
        /// pass spreads these values to every line of that document.
        /// </summary>
        private void 건강관리협회전표()
        {
            // Keyed by document number; the value holds the NO_BDOCU and NO_BDOLINE of the first
            // line that has a non-empty NO_BDOCU.
            System.Collections.Generic.Dictionary<string, object[]> dicNoBdocu = new System.Collections.Generic.Dictionary<string, object[]>();
            // Holds the raw NO_DOCU values. Contains compares boxed strings with Equals, so the
            // comparison is by value.
            System.Collections.Generic.List<object> lstRelDocu = new System.Collections.Generic.List<object>();
            System.Collections.Generic.Dictionary<object, string> dicA08 = new System.Collections.Generic.Dictionary<object, string>();
            // The column is added only once, so the appends below start from null on a fresh
            // table.
            if (!dtSourceDocu.Columns.Contains("증빙구분"))
                dtSourceDocu.Columns.Add("증빙구분", typeof(string));
            DataRow dr;
            foreach (object a in DtSourceDocu.Rows)
            {
                dr = (DataRow)a;
                // The first qualifying line of a document wins; later lines with a different
                // NO_BDOCU do not replace it.
                if (!dicNoBdocu.ContainsKey(D.GetString(dr["NO_DOCU"])) && D.GetString(dr["NO_BDOCU"]) != string.Empty)
                    dicNoBdocu.Add(D.GetString(dr["NO_DOCU"]), new object[] { dr["NO_BDOCU"], dr["NO_BDOLINE"] });
                if (!lstRelDocu.Contains(dr["NO_DOCU"]) && D.GetString(dr["CD_RELATION"]) == "30")
                    lstRelDocu.Add(dr["NO_DOCU"]);
                // The entry is created only when A08 is non-empty, but the value stored is CD_A08
                // of that same line.
                if (!dicA08.ContainsKey(dr["NO_DOCU"]) && D.GetString(dr["A08"]) != string.Empty)
                    dicA08.Add(dr["NO_DOCU"], D.GetString(dr["CD_A08"]));
            }
            object[] arr;
            foreach (object a in DtSourceDocu.Rows)
            {
                dr = (DataRow)a;
                // Every line of the document receives the same reference pair, including lines
                // whose own NO_BDOCU was empty.
                if (dicNoBdocu.ContainsKey(D.GetString(dr["NO_DOCU"])))
                {
                    arr = dicNoBdocu[D.GetString(dr["NO_DOCU"])];
                    dr["NO_BDOCU"] = arr[0];
                    dr["NO_BDOLINE"] = arr[1];
                }
                // The fixed label ends in a space so that an appended code stays separated from
                // it.
                if (lstRelDocu.Contains(dr["NO_DOCU"]))
                    dr["증빙구분"] = "세금계산서 ";
                // Concatenating the object with a string makes a null (DBNull) cell read as empty.
                // A document with only an A08 entry gets just the code, and one with both gets the
                // label, a space and the code.
                if (dicA08.ContainsKey(dr["NO_DOCU"]))
                    dr["증빙구분"] = dr["증빙구분"] + dicA08[dr["NO_DOCU"]];
            }
        }
        /// <summary>
        /// Builds "name:code name" texts for the eight management slots, adds one extra balancing
        /// line per document using the per-document amount totals, spaces out two-character type
        /// names, and then replaces dtSourceDocu with a copy sorted by document and line.
        /// </summary>
        private void 순일기업전표()
        {
            if (!DtSourceDocu.Columns.Contains("MN_CD_MNGD1"))
            {
                DtSourceDocu.Columns.Add("MN_CD_MNGD1", typeof(string));
                DtSourceDocu.Columns.Add("MN_CD_MNGD2", typeof(string));
                DtSourceDocu.Columns.Add("MN_CD_MNGD3", typeof(string));
                DtSourceDocu.Columns.Add("MN_CD_MNGD4", typeof(string));
                DtSourceDocu.Columns.Add("MN_CD_MNGD5", typeof(string));
                DtSourceDocu.Columns.Add("MN_CD_MNGD6", typeof(string));
                DtSourceDocu.Columns.Add("MN_CD_MNGD7", typeof(string));
                DtSourceDocu.Columns.Add("MN_CD_MNGD8", typeof(string));
            }

            // The totals are read before any balancing line exists, so the added lines never count
            // toward them. Elements [0] and [1] follow the order the amount columns are passed in.
            System.Collections.Generic.Dictionary<string, decimal[]> dic = _M.GetSum(dtSourceDocu, "NO_DOCU", false, "AM_DR", "AM_CR");
            System.Collections.Generic.List<string> lstNODOCU = new System.Collections.Generic.List<string>();
            // Clone copies only the schema, so it must come after the MN_CD_MNGD columns are added
            // for the new rows to carry them.
            DataTable dt = DtSourceDocu.Clone();
            DataRow dr;
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                // A slot is written when either its code or its name is present. For example,
                // NM_MNG1 "A", code "B" and an empty name give "A:B ".
                if (D.GetString(r["CD_MNGD1"]) != string.Empty || D.GetString(r["NM_MNGD1"]) != string.Empty)
                    r["MN_CD_MNGD1"] = D.GetString(r["NM_MNG1"]) + ":" + D.GetString(r["CD_MNGD1"]) + " " + D.GetString(r["NM_MNGD1"]);
                if (D.GetString(r["CD_MNGD2"]) != string.Empty || D.GetString(r["NM_MNGD2"]) != string.Empty)
                    r["MN_CD_MNGD2"] = D.GetString(r["NM_MNG2"]) + ":" + D.GetString(r["CD_MNGD2"]) + " " + D.GetString(r["NM_MNGD2"]);
                if (D.GetString(r["CD_MNGD3"]) != string.Empty || D.GetString(r["NM_MNGD3"]) != string.Empty)
                    r["MN_CD_MNGD3"] = D.GetString(r["NM_MNG3"]) + ":" + D.GetString(r["CD_MNGD3"]) + " " + D.GetString(r["NM_MNGD3"]);
                if (D.GetString(r["CD_MNGD4"]) != string.Empty || D.GetString(r["NM_MNGD4"]) != string.Empty)
                    r["MN_CD_MNGD4"] = D.GetString(r["NM_MNG4"]) + ":" + D.GetString(r["CD_MNGD4"]) + " " + D.GetString(r["NM_MNGD4"]);
                if (D.GetString(r["CD_MNGD5"]) != string.Empty || D.GetString(r["NM_MNGD5"]) != string.Empty)
                    r["MN_CD_MNGD5"] = D.GetString(r["NM_MNG5"]) + ":" + D.GetString(r["CD_MNGD5"]) + " " + D.GetString(r["NM_MNGD5"]);
                if (D.GetString(r["CD_MNGD6"]) != string.Empty || D.GetString(r["NM_MNGD6"]) != string.Empty)
                    r["MN_CD_MNGD6"] = D.GetString(r["NM_MNG6"]) + ":" + D.GetString(r["CD_MNGD6"]) + " " + D.GetString(r["NM_MNGD6"]);
                if (D.GetString(r["CD_MNGD7"]) != string.Empty || D.GetString(r["NM_MNGD7"]) != string.Empty)
                    r["MN_CD_MNGD7"] = D.GetString(r["NM_MNG7"]) + ":" + D.GetString(r["CD_MNGD7"]) + " " + D.GetString(r["NM_MNGD7"]);
                if (D.GetString(r["CD_MNGD8"]) != string.Empty || D.GetString(r["NM_MNGD8"]) != string.Empty)
                    r["MN_CD_MNGD8"] = D.GetString(r["NM_MNG8"]) + ":" + D.GetString(r["CD_MNGD8"]) + " " + D.GetString(r["NM_MNGD8"]);
                // Rows with TP_DOCU "3" never create the line. lstNODOCU limits it to one per
                // document, created at the first row that is not type 3.
                if (D.GetString(r["TP_DOCU"]) != "3" && !lstNODOCU.Contains(D.GetString(r["NO_DOCU"])))
                {
                    dr = dt.NewRow();
                    dr["NO_DOCU"] = r["NO_DOCU"];
                    // The new line number is one more than the value GetMaxDoline returns for this
                    // document, which places it after the existing lines once the table is sorted.
                    dr["NO_DOLINE"] = _M.GetMaxDoline(DtSourceDocu, D.GetString(r["NO_DOCU"]), "3", R_FI_DOCU_METHOD.MaxMin.MAX) + 1;
                    dr["CD_ACCT"] = "10100";
                    dr["NM_ACCT"] = "현금";
                    // The amounts are crossed. For TP_DOCU "1", AM_DR gets total [1] and AM_CR is
                    // 0. For "2", AM_DR is 0 and AM_CR gets total [0]. Any other type gets both.
                    dr["AM_DR"] = D.GetString(r["TP_DOCU"]) == "2" ? 0 : dic[D.GetString(r["NO_DOCU"])][1];
                    dr["AM_CR"] = D.GetString(r["TP_DOCU"]) == "1" ? 0 : dic[D.GetString(r["NO_DOCU"])][0];
                    dt.Rows.Add(dr);
                    lstNODOCU.Add(D.GetString(r["NO_DOCU"]));
                }
                // Only two-character names are rewritten, for example "AB" becomes "A  B" followed
                // by the fixed suffix. Names of other lengths are kept.
                if (D.GetString(r["NM_TP_DOCU"]).Length == 2)
                {
                    r["NM_TP_DOCU"] = D.GetString(r["NM_TP_DOCU"]).Substring(0, 1) + "  " + D.GetString(r["NM_TP_DOCU"]).Substring(1, 1) + "  전  표";
                }
            }

            // The new lines are appended to DtSourceDocu first, so the sorted copy made next
            // includes them.
            DtSourceDocu.Merge(dt);
            // The field now points to a new table in NO_DOCU, NO_DOLINE order, and rows of the old
            // table are no longer referenced through it.
            dtSourceDocu = new DataView(DtSourceDocu, "", "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows).ToTable();
        }

        /// <summary>
        /// Adds NO_DOCU_NEW, which holds 15-character document numbers split into 2/4/2/2/5 parts,
        /// so "ABCDEFGHIJKLMNO" becomes "AB/CDEF/GH/IJ/KLMNO". The column must not exist yet,
        /// because Columns.Add throws DuplicateNameException on a repeated name.
        /// </summary>
        private void 영우디지털전표()
        {
            DtSourceDocu.Columns.Add("NO_DOCU_NEW", typeof(string));
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                // Numbers of any other length leave NO_DOCU_NEW null.
                if (D.GetString(r["NO_DOCU"]).Length == 15)
                    r["NO_DOCU_NEW"] = D.GetString(r["NO_DOCU"]).Substring(0, 2) + "/" + D.GetString(r["NO_DOCU"]).Substring(2, 4) + "/" +
                        D.GetString(r["NO_DOCU"]).Substring(6, 2) + "/" + D.GetString(r["NO_DOCU"]).Substring(8, 2) + "/" + D.GetString(r["NO_DOCU"]).Substring(10, 5);
            }
        }
        /// <summary>
        /// Copies TITLE into an existing column on every row; this method never creates that
        /// column.
        /// </summary>
        private void 테크노파크전표()
        {
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                r["전표유형"] = r["TITLE"];
            }
        }
        /// <summary>
        /// Appends dates and a number to NM_NOTE depending on the account code, and spaces out
        /// two-character type names the same way as the balancing method above.
        /// </summary>
        private void 이화공영전표()
        {
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                // An 8-character DT_END is shown as "1234.56.78" for input "12345678". A shorter
                // value adds nothing for this account.
                if (D.GetString(r["CD_ACCT"]) == "30100" && D.GetString(r["DT_END"]).Length == 8)
                    r["NM_NOTE"] = D.GetString(r["NM_NOTE"]) + " (지급예정일자:" + D.GetString(r["DT_END"]).Substring(0, 4) + "."
                        + D.GetString(r["DT_END"]).Substring(4, 2) + "." + D.GetString(r["DT_END"]).Substring(6, 2) + ")";
                // This if starts a new chain, so a 30100 row has already been handled above. The
                // 30200 branch is reached only when this test fails.
                if (D.GetString(r["CD_ACCT"]) == "31500" && D.GetString(r["DT_END"]).Length == 8)
                    r["NM_NOTE"] = D.GetString(r["NM_NOTE"]) + " (만기일자:" + D.GetString(r["DT_END"]).Substring(0, 4) + "."
                        + D.GetString(r["DT_END"]).Substring(4, 2) + "." + D.GetString(r["DT_END"]).Substring(6, 2) + ")";
                else if (D.GetString(r["CD_ACCT"]) == "30200")
                {
                    // For 30200 the date part is optional, but the number obtained from
                    // _M.GetIsMNG for code "B03" is always appended, even when the date is
                    // skipped.
                    if (D.GetString(r["DT_END"]).Length == 8)
                        r["NM_NOTE"] = D.GetString(r["NM_NOTE"]) + " (만기일자:" + D.GetString(r["DT_END"]).Substring(0, 4) + "."
                                    + D.GetString(r["DT_END"]).Substring(4, 2) + "." + D.GetString(r["DT_END"]).Substring(6, 2) + ")";
                    r["NM_NOTE"] = D.GetString(r["NM_NOTE"]) + " (지급어음번호:" + _M.GetIsMNG(r, "B03") + ")";
                }
                if (D.GetString(r["NM_TP_DOCU"]).Length == 2)
                {
                    r["NM_TP_DOCU"] = D.GetString(r["NM_TP_DOCU"]).Substring(0, 1) + "  " + D.GetString(r["NM_TP_DOCU"]).Substring(1, 1) + "  전  표";
                }
            }
        }
        /// <summary>
        /// Passes each row, together with the whole document table and dtSourceTax, to _M.MegerTax.
        /// Everything the call does to the row or the tables happens inside that helper.
        /// </summary>
        private void 서울산업통상전표()
        {
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                _M.MegerTax(DtSourceDocu, dtSourceTax, r);
            }
        }
        /// <summary>
        /// Adds CD_NM_ACCT as "code name", for example "101 X". Like the column added at 286, it
        /// must not already exist.
        /// </summary>
        private void 현진스틸전표()
        {
            DtSourceDocu.Columns.Add("CD_NM_ACCT", typeof(string));
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                r["CD_NM_ACCT"] = D.GetString(r["CD_ACCT"]) + " " + D.GetString(r["NM_ACCT"]);
            }
        }
        private void soltator() { }

        /// <summary>
        /// Fills NM_CD_MNGD1..8 for slots whose management code is "C01" or "A07". Those columns
        /// must already exist, because this method does not add them. It then exposes the rows
        /// through a sorted view.
        /// </summary>
        private void 닌텐도전표()
        {
            foreach (DataRow r in DtSourceDocu.Rows)
            {
                for (int i = 1; i <= 8; i++)
                {
                    // "C01" copies the code even when it is empty. Any slot that is neither "C01"
                    // nor "A07" is skipped and keeps its current value.
                    if (D.GetString(r["CD_MNG" + i.ToString()]) == "C01")
                        r["NM_CD_MNGD" + i.ToString()] = D.GetString(r["CD_MNGD" + i.ToString()]);
                    else if (D.GetString(r["CD_MNG" + i.ToString()]) != "A07")
                        continue;
                    else if (D.GetString(r["NM_MNGD" + i.ToString()]) != string.Empty && D.GetString(r["CD_MNGD" + i.ToString()]) != string.Empty)
                        r["NM_CD_MNGD" + i.ToString()] = D.GetString(r["CD_MNGD" + i.ToString()]);
                    else if (D.GetString(r["NM_MNGD" + i.ToString()]) != string.Empty && D.GetString(r["CD_MNGD" + i.ToString()]) == string.Empty)
                        r["NM_CD_MNGD" + i.ToString()] = D.GetString(r["NM_MNGD" + i.ToString()]);
                    else if (D.GetString(r["NM_MNGD" + i.ToString()]) == string.Empty && D.GetString(r["CD_MNGD" + i.ToString()]) != string.Empty)
                        r["NM_CD_MNGD" + i.ToString()] = D.GetString(r["CD_MNGD" + i.ToString()]);
                }
            }
            // Only the view is sorted, by DT_ACCT, NO_ACCT, NO_DOCU. The row order of DtSourceDocu
            // itself stays as it was.
            dtSourceDocuView = new DataView(DtSourceDocu, "", "DT_ACCT, NO_ACCT, NO_DOCU ASC", DataViewRowState.CurrentRows);

        }
    }
}
