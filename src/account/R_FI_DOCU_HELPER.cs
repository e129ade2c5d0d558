// ============================================================================
// 전표 출력을 위한 데이터 가공 및 전표 양식별 변환 Helper 클래스
// ============================================================================
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Duzon.Common.Forms;
using Duzon.ERPU;

namespace account
{
    /// <summary>
    /// 전표 출력을 위해 소스 데이터를 업체별 양식으로 가공하는 Helper 클래스
    /// </summary>
    public partial class R_FI_DOCU_HELPER
    {
        #region GenesisERP 전표 관리

        /// <summary>
        /// 제너시스이알피 전표 출력 Helper
        /// </summary>
        private void 제너시스전표()
        {
            // For every source row, rebuild the eight management-detail name columns in place.
            // Because NM_MNGDn is both read and overwritten, the method expects unformatted names
            // on entry; running it twice on the same table would prefix the label again.
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // 관리항목명과 관리항목 코드 및 명 결합
                string strMngd1 = D.GetString(dr["CD_MNGD1"]) == string.Empty ? string.Empty : "(" + D.GetString(dr["CD_MNGD1"]) + ")";
                // Worked example: with CD_MNGD1 "100", NM_MNG1 "Dept" and NM_MNGD1 "Sales", the
                // column becomes "Dept: (100)Sales". With no code but a name it becomes "Dept:
                // Sales". With both code and name empty it becomes empty and the label is dropped.
                dr["NM_MNGD1"] = D.GetString(dr["CD_MNGD1"]) == string.Empty && D.GetString(dr["NM_MNGD1"]) == string.Empty ? string.Empty : D.GetString(dr["NM_MNG1"]) + ": " + strMngd1 + D.GetString(dr["NM_MNGD1"]);

                // Slots 2 to 8 follow the same rule as slot 1. Each slot pairs the code, label and
                // name columns that share its index.
                string strMngd2 = D.GetString(dr["CD_MNGD2"]) == string.Empty ? string.Empty : "(" + D.GetString(dr["CD_MNGD2"]) + ")";
                dr["NM_MNGD2"] = D.GetString(dr["CD_MNGD2"]) == string.Empty && D.GetString(dr["NM_MNGD2"]) == string.Empty ? string.Empty : D.GetString(dr["NM_MNG2"]) + ": " + strMngd2 + D.GetString(dr["NM_MNGD2"]);

                string strMngd3 = D.GetString(dr["CD_MNGD3"]) == string.Empty ? string.Empty : "(" + D.GetString(dr["CD_MNGD3"]) + ")";
                dr["NM_MNGD3"] = D.GetString(dr["CD_MNGD3"]) == string.Empty && D.GetString(dr["NM_MNGD3"]) == string.Empty ? string.Empty : D.GetString(dr["NM_MNG3"]) + ": " + strMngd3 + D.GetString(dr["NM_MNGD3"]);

                string strMngd4 = D.GetString(dr["CD_MNGD4"]) == string.Empty ? string.Empty : "(" + D.GetString(dr["CD_MNGD4"]) + ")";
                dr["NM_MNGD4"] = D.GetString(dr["CD_MNGD4"]) == string.Empty && D.GetString(dr["NM_MNGD4"]) == string.Empty ? string.Empty : D.GetString(dr["NM_MNG4"]) + ": " + strMngd4 + D.GetString(dr["NM_MNGD4"]);

                string strMngd5 = D.GetString(dr["CD_MNGD5"]) == string.Empty ? string.Empty : "(" + D.GetString(dr["CD_MNGD5"]) + ")";
                dr["NM_MNGD5"] = D.GetString(dr["CD_MNGD5"]) == string.Empty && D.GetString(dr["NM_MNGD5"]) == string.Empty ? string.Empty : D.GetString(dr["NM_MNG5"]) + ": " + strMngd5 + D.GetString(dr["NM_MNGD5"]);

                string strMngd6 = D.GetString(dr["CD_MNGD6"]) == string.Empty ? string.Empty : "(" + D.GetString(dr["CD_MNGD6"]) + ")";
                dr["NM_MNGD6"] = D.GetString(dr["CD_MNGD6"]) == string.Empty && D.GetString(dr["NM_MNGD6"]) == string.Empty ? string.Empty : D.GetString(dr["NM_MNG6"]) + ": " + strMngd6 + D.GetString(dr["NM_MNGD6"]);

                string strMngd7 = D.GetString(dr["CD_MNGD7"]) == string.Empty ? string.Empty : "(" + D.GetString(dr["CD_MNGD7"]) + ")";
                dr["NM_MNGD7"] = D.GetString(dr["CD_MNGD7"]) == string.Empty && D.GetString(dr["NM_MNGD7"]) == string.Empty ? string.Empty : D.GetString(dr["NM_MNG7"]) + ": " + strMngd7 + D.GetString(dr["NM_MNGD7"]);

                string strMngd8 = D.GetString(dr["CD_MNGD8"]) == string.Empty ? string.Empty : "(" + D.GetString(dr["CD_MNGD8"]) + ")";
                dr["NM_MNGD8"] = D.GetString(dr["CD_MNGD8"]) == string.Empty && D.GetString(dr["NM_MNGD8"]) == string.Empty ? string.Empty : D.GetString(dr["NM_MNG8"]) + ": " + strMngd8 + D.GetString(dr["NM_MNGD8"]);
            }

            // The view is built over the DtSourceDocu property, not the field iterated above. It
            // has no row filter, shows only current rows, and orders by accounting date, then
            // accounting number, then document number.
            dtSourceDocuView = new DataView(DtSourceDocu, "", "DT_ACCT, NO_ACCT, NO_DOCU ASC", DataViewRowState.CurrentRows);
        }

        /// <summary>
        /// renveto 전표 출력 Helper
        /// </summary>
        private void 엠앤소프트전표()
        {
            // 거래처명 뒤 사업자번호 덧붙임
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // Checks all eight slots. A detail whose management code is A06 and whose code and
                // name are both present gets NO_COMPANY appended in parentheses, e.g. "Partner"
                // becomes "Partner(<NO_COMPANY>)".
                for (int i = 1; i <= 8; i++)
                {
                    if (D.GetString(dr["NM_MNGD" + i.ToString()]) != string.Empty && D.GetString(dr["CD_MNGD" + i.ToString()]) != string.Empty && D.GetString(dr["CD_MNG" + i.ToString()]) == "A06")
                        dr["NM_MNGD" + i.ToString()] = D.GetString(dr["NM_MNGD" + i.ToString()]) + "(" + D.GetString(dr["NO_COMPANY"]) + ")";
                }
            }

            // The composite key on NO_DOCU and NO_DOLINE lets Rows.Find below fetch a single line
            // by document and line number. Setting the key throws if any pair repeats or contains
            // a null.
            dtSourceDocu.PrimaryKey = new DataColumn[] { dtSourceDocu.Columns["NO_DOCU"], dtSourceDocu.Columns["NO_DOLINE"] };
            // Distinct projection over these eleven columns yields one row per document,
            // debit/credit side and account, unless header values such as NM_PC or NM_ACITEM
            // differ between the collapsed lines.
            DataTable dt = dtSourceDocu.DefaultView.ToTable(true, new string[] { "NO_DOCU", "NM_PC", "NM_DEPT", "NM_WRITE", "DT_WRITE", "DT_ACCT", "NO_ACCT", "TP_DRCR", "CD_ACCT", "NM_ACCT", "NM_ACITEM" });
            // The amount and note columns start empty and are filled per grouped row in the loop
            // below.
            dt.Columns.Add("AM_DR", typeof(decimal));
            dt.Columns.Add("AM_CR", typeof(decimal));
            dt.Columns.Add("NM_NOTE", typeof(string));

            foreach (DataRow dr in dt.Rows)
            {
                // The filter matches every source line with the same document, side and account as
                // the grouped row. It drives both sums and the choice of the note line.
                string filter = "NO_DOCU = '" + dr["NO_DOCU"] + "' AND TP_DRCR = '" + dr["TP_DRCR"] + "' AND CD_ACCT = '" + dr["CD_ACCT"] + "'";
                dr["AM_DR"] = dtSourceDocu.Compute("SUM(AM_DR)", filter);
                dr["AM_CR"] = dtSourceDocu.Compute("SUM(AM_CR)", filter);

                // The note is taken from the group's lowest line number. MIN returns an object
                // that is passed straight into the composite-key Find. When no row is found,
                // NM_NOTE stays null.
                object dorw = dtSourceDocu.Compute("MIN(NO_DOLINE)", filter);
                var drNote = dtSourceDocu.Rows.Find(new object[] { dr["NO_DOCU"], dorw });
                if (drNote == null)
                    continue;
                dr["NM_NOTE"] = drNote["NM_NOTE"];
            }
            // Only dtVELVETRA receives the grouped result. dtSourceDocu keeps all its lines, along
            // with the A06 name changes and the new primary key.
            dtVELVETRA = dt;
        }

        /// <summary>
        /// 대생보험심사전표
        /// </summary>
        private void 대생보험심사전표()
        {
            // Each row is handed to _M.MegerTax together with the whole DtSourceDocu and
            // dtSourceTax. No other processing happens here.
            foreach (DataRow dr in DtSourceDocu.Rows)
            {
                _M.MegerTax(DtSourceDocu, dtSourceTax, dr);
            }
        }

        /// <summary>
        /// 크라운제과전표
        /// </summary>
        private void 크라운제과전표()
        {
            // Lines of these two account codes are scanned for partner codes. Empty codes are
            // skipped and lstPartner removes repeats, so P1, P2, P1 builds "P1|P2|".
            DataRow[] arrAP = dtSourceDocu.Select("CD_ACCT IN ('210401000','210100000')");
            List<string> lstPartner = new List<string>();
            StringBuilder sbParters = new StringBuilder();

            foreach (DataRow dr in arrAP)
            {
                var strPartner = D.GetString(dr["CD_PARTNER"]);
                if (strPartner == string.Empty || lstPartner.Contains(strPartner))
                    continue;

                lstPartner.Add(strPartner);
                sbParters.Append(strPartner + "|");
            }

            // The procedure is called only when at least one partner code was collected. Otherwise
            // the 지급조건 column is never added to dtSourceDocu.
            if (sbParters.Length > 0)
            {
                // The procedure receives the login company code and the pipe-ended partner list.
                // Its result is keyed by CD_PARTNER for per-line Find, and setting that key throws
                // if a partner code comes back twice.
                DataTable dtFind = DBHelper.GetDataTable("UP_FI_DOCU_PRINT_CRW", new object[] { Global.MainFrame.LoginInfo.CompanyCode, sbParters.ToString() });
                dtFind.PrimaryKey = new DataColumn[] { dtFind.Columns["CD_PARTNER"] };

                // The column is added to dtSourceDocu itself, so the arrAP rows, which belong to
                // that table, can take the value.
                dtSourceDocu.Columns.Add("지급조건", typeof(string));

                foreach (DataRow dr in arrAP)
                {
                    // Lines whose partner has no row in the result keep 지급조건 null.
                    var findRow = dtFind.Rows.Find(dr["CD_PARTNER"]);
                    if (findRow == null)
                        continue;
                    dr["지급조건"] = findRow["지급조건"];
                }
            }

            // The copy is taken after payment terms were filled, so dtCROWN carries them. Lines of
            // the four accounts below are removed from it and later replaced by summary rows.
            dtCROWN = dtSourceDocu.Copy();

            DataRow[] arrCROWN = dtCROWN.Select("CD_ACCT IN ('210402000','110403000','610100000','610200000')");
            foreach (DataRow dr in arrCROWN)
            {
                // Delete only marks each row. AcceptChanges then removes them physically, so the
                // later Merge and sort see no deleted rows.
                dr.Delete();
            }
            dtCROWN.AcceptChanges();

            // The same four accounts are read from dtSourceDocu, which still holds them. They are
            // then reduced to distinct rows by document, department, writer, date, side, account
            // and first management detail.
            DataTable dtSales = new DataView(dtSourceDocu, "CD_ACCT IN ('210402000','110403000','610100000','610200000')", "", DataViewRowState.CurrentRows).ToTable();
            dtSales = dtSales.DefaultView.ToTable(true, "NO_DOCU", "NM_DEPT", "CD_WDEPT", "NM_WRITE", "DT_ACCT", "TP_DRCR", "CD_ACCT", "NM_ACCT", "CD_MNGD1", "NM_MNGD1");
            // Every summary row gets line number 99999. Sorting by NO_DOCU, NO_DOLINE therefore
            // places it after any line of the same document numbered below that.
            dtSales.Columns.Add("NO_DOLINE", typeof(decimal));
            dtSales.Columns.Add("AM_DR", typeof(decimal));
            dtSales.Columns.Add("AM_CR", typeof(decimal));
            dtSales.Columns.Add("NM_NOTE", typeof(string));
            dtSales.Columns.Add("DT_WRITE", typeof(string));

            // The composite key is needed by the Rows.Find call that picks the note line. It
            // throws if NO_DOCU and NO_DOLINE repeat.
            dtSourceDocu.PrimaryKey = new DataColumn[] { dtSourceDocu.Columns["NO_DOCU"], dtSourceDocu.Columns["NO_DOLINE"] };

            foreach (DataRow dr in dtSales.Rows)
            {
                dr["NO_DOLINE"] = 99999;
                // ISNULL(CD_MNGD1,'') lets a summary row whose first detail is empty match source
                // lines where CD_MNGD1 is either null or empty.
                string filter = "NO_DOCU = '" + dr["NO_DOCU"] + "' AND TP_DRCR = '" + dr["TP_DRCR"] + "' AND CD_ACCT = '" + dr["CD_ACCT"] + "' AND ISNULL(CD_MNGD1,'') = '" + D.GetString(dr["CD_MNGD1"]) + "'";
                dr["AM_DR"] = dtSourceDocu.Compute("SUM(AM_DR)", filter);
                dr["AM_CR"] = dtSourceDocu.Compute("SUM(AM_CR)", filter);
                // DT_WRITE takes the minimum value among the group's lines, converted to a string.
                dr["DT_WRITE"] = D.GetString(dtSourceDocu.Compute("MIN(DT_WRITE)", filter));

                // As in the grouping above, the note comes from the group's lowest line number,
                // and it stays null if Find returns nothing.
                object dorw = dtSourceDocu.Compute("MIN(NO_DOLINE)", filter);
                var drNote = dtSourceDocu.Rows.Find(new object[] { dr["NO_DOCU"], dorw });
                if (drNote == null)
                    continue;
                dr["NM_NOTE"] = drNote["NM_NOTE"];
            }
            // AcceptChanges marks the summary rows unchanged before they are merged.
            dtSales.AcceptChanges();

            // MissingSchemaAction.Ignore drops any dtSales column that dtCROWN lacks. Columns that
            // only dtCROWN has stay null in the merged summary rows.
            dtCROWN.Merge(dtSales, true, MissingSchemaAction.Ignore);
            // The order is set on DefaultView only, so readers must go through the view to get
            // summary rows after each document's lines.
            dtCROWN.DefaultView.Sort = "NO_DOCU, NO_DOLINE ASC";
        }

        /// <summary>
        /// 에너비스중부관제센터전표
        /// </summary>
        private void 에너비스전표()
        {
            // The method works on a copy with three added columns, which default to string type.
            // At the end it replaces the dtSourceDocu field with a copy of that table.
            var dt = dtSourceDocu.Copy();
            dt.Columns.Add("NM_GDFIRST");
            dt.Columns.Add("NM_GDSECOND");
            dt.Columns.Add("NO_COUNT");

            // A02 is the one management code excluded from the two detail-name columns.
            string sOrderBy = "A02";
            foreach (DataRow dr in dt.Rows)
            {
                // NO_DOLINE is padded to three digits, e.g. 7 becomes "007" while 1234 stays
                // "1234". int.Parse throws if the value's text is not an integer.
                dr["NO_COUNT"] = int.Parse(dr["NO_DOLINE"].ToString()).ToString("000");
                int k = 0;
                // k counts slots with a non-empty code other than A02. The first such slot's name
                // goes to NM_GDFIRST, the second to NM_GDSECOND, and later ones are ignored.
                // Example: codes A02, A06, empty, B01 give slot 2 and slot 4.
                for (int j = 1; j <= 8; j++)
                {
                    if (dr["CD_MNG" + D.GetString(j)] != null && dr["CD_MNG" + D.GetString(j)].ToString() != string.Empty && dr["CD_MNG" + D.GetString(j)].ToString() != sOrderBy)
                    {
                        k++;
                        switch (k)
                        {
                            case 0:
                                break;

                            case 1:
                                dr["NM_GDFIRST"] = dr["NM_MNGD" + D.GetString(j)];
                                break;

                            case 2:
                                dr["NM_GDSECOND"] = dr["NM_MNGD" + D.GetString(j)];
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            // The old table is emptied before the field is pointed at the copy, so anything still
            // holding the old table sees no rows.
            dtSourceDocu.Clear();
            dtSourceDocu = dt.Copy();
        }

        /// <summary>
        /// 정석기업전표
        /// </summary>
        private void 정석기업전표()
        {
            // Thirty-three columns are added without a Contains check. The method therefore runs
            // once per table; a second call throws DuplicateNameException.
            DtSourceDocu.Columns.Add("NM_JIK1", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK2", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK3", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK4", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK5", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK6", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK7", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK8", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK9", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK10", typeof(string));
            DtSourceDocu.Columns.Add("NM_JIK11", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP1", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP2", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP3", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP4", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP5", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP6", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP7", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP8", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP9", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP10", typeof(string));
            DtSourceDocu.Columns.Add("NM_EMP11", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL1", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL2", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL3", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL4", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL5", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL6", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL7", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL8", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL9", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL10", typeof(string));
            DtSourceDocu.Columns.Add("DT_APPL11", typeof(string));

            // Keying dtGWJSERP by NO_DOCU means one approval row per document. The key cannot be
            // set if a document appears twice.
            dtGWJSERP.PrimaryKey = new DataColumn[] { dtGWJSERP.Columns["NO_DOCU"] };

            foreach (DataRow dr in DtSourceDocu.Rows)
            {
                // The tax fallback is checked after MegerTax. An empty TAX_NM_BIZAREA takes
                // NM_BIZAREA, or the A02 column when that is empty too.
                _M.MegerTax(DtSourceDocu, dtSourceTax, dr);
                if (D.GetString(dr["TAX_NM_BIZAREA"]) == string.Empty)
                    dr["TAX_NM_BIZAREA"] = D.GetString(dr["NM_BIZAREA"]) == string.Empty ? dr["A02"] : dr["NM_BIZAREA"];

                // Documents without a dtGWJSERP row keep all thirty-three added columns null.
                var findRow = dtGWJSERP.Rows.Find(dr["NO_DOCU"]);
                if (findRow == null)
                    continue;
                // Eleven position, employee and date values are copied one to one, index n to
                // index n.
                dr["NM_JIK1"] = findRow["NM_JIK1"];
                dr["NM_JIK2"] = findRow["NM_JIK2"];
                dr["NM_JIK3"] = findRow["NM_JIK3"];
                dr["NM_JIK4"] = findRow["NM_JIK4"];
                dr["NM_JIK5"] = findRow["NM_JIK5"];
                dr["NM_JIK6"] = findRow["NM_JIK6"];
                dr["NM_JIK7"] = findRow["NM_JIK7"];
                dr["NM_JIK8"] = findRow["NM_JIK8"];
                dr["NM_JIK9"] = findRow["NM_JIK9"];
                dr["NM_JIK10"] = findRow["NM_JIK10"];
                dr["NM_JIK11"] = findRow["NM_JIK11"];
                dr["NM_EMP1"] = findRow["NM_EMP1"];
                dr["NM_EMP2"] = findRow["NM_EMP2"];
                dr["NM_EMP3"] = findRow["NM_EMP3"];
                dr["NM_EMP4"] = findRow["NM_EMP4"];
                dr["NM_EMP5"] = findRow["NM_EMP5"];
                dr["NM_EMP6"] = findRow["NM_EMP6"];
                dr["NM_EMP7"] = findRow["NM_EMP7"];
                dr["NM_EMP8"] = findRow["NM_EMP8"];
                dr["NM_EMP9"] = findRow["NM_EMP9"];
                dr["NM_EMP10"] = findRow["NM_EMP10"];
                dr["NM_EMP11"] = findRow["NM_EMP11"];
                dr["DT_APPL1"] = findRow["DT_APPL1"];
                dr["DT_APPL2"] = findRow["DT_APPL2"];
                dr["DT_APPL3"] = findRow["DT_APPL3"];
                dr["DT_APPL4"] = findRow["DT_APPL4"];
                dr["DT_APPL5"] = findRow["DT_APPL5"];
                dr["DT_APPL6"] = findRow["DT_APPL6"];
                dr["DT_APPL7"] = findRow["DT_APPL7"];
                dr["DT_APPL8"] = findRow["DT_APPL8"];
                dr["DT_APPL9"] = findRow["DT_APPL9"];
                dr["DT_APPL10"] = findRow["DT_APPL10"];
                dr["DT_APPL11"] = findRow["DT_APPL11"];
            }
        }

        /// <summary>
        /// evrafen전표
        /// </summary>
        private void evrafen전표()
        {
            try
            {
                // dtDALNELIO is keyed by TR_CODE so that it can be searched with each line's
                // CD_UMNG5 value.
                dtDALNELIO.PrimaryKey = new DataColumn[] { dtDALNELIO.Columns["TR_CODE"] };

                // NO_DOCU_NEW is added only when missing and is not filled by this method.
                if (!DtSourceDocu.Columns.Contains("NO_DOCU_NEW"))
                    DtSourceDocu.Columns.Add("NO_DOCU_NEW", typeof(string));

                foreach (DataRow dr in DtSourceDocu.Rows)
                {
                    // TP_ACLEVEL picks the column that shows the account name: level 1 sets
                    // NM_ACITEM, level 2 sets NM_ACHTEM, and level 3 keeps NM_ACCT. Any other
                    // level leaves NM_ACCT empty. NM_ACCT is cleared last, after the two lines
                    // above have read it.
                    dr["NM_ACITEM"] = D.GetInt(dr["TP_ACLEVEL"]) == 1 ? dr["NM_ACCT"] : dr["NM_ACITEM"];
                    dr["NM_ACHTEM"] = D.GetInt(dr["TP_ACLEVEL"]) == 2 ? dr["NM_ACCT"] : dr["NM_ACHTEM"];
                    dr["NM_ACCT"] = D.GetInt(dr["TP_ACLEVEL"]) == 3 ? dr["NM_ACCT"] : string.Empty;

                    // Only credit-side ("2") lines of account 30303 with a CD_UMNG5 value get a
                    // prefix. With deposit name "X", deposit code "9" and note "N", the note
                    // becomes "X/9/N".
                    if (D.GetString(dr["CD_ACCT"]) == "30303" && D.GetString(dr["TP_DRCR"]) == "2" && D.GetString(dr["CD_UMNG5"]) != "")
                    {
                        var findRow = dtDALNELIO.Rows.Find(dr["CD_UMNG5"]);
                        if (findRow != null)
                        {
                            dr["NM_NOTE"] = D.GetString(findRow["NM_DEPOSIT"]) + "/" + D.GetString(findRow["CD_DEPOSIT"]) + "/" + D.GetString(dr["NM_NOTE"]);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception goes to MsgEnd. Rows already processed before the failure keep
                // their changes.
                Global.MainFrame.MsgEnd(ex);
            }
        }

        /// <summary>
        /// 동화면세점전표
        /// </summary>
        private void 동화면세점전표()
        {
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                for (int j = 1; j <= 8; j++)
                {
                    // Details under codes B26, C05 and C16 are reformatted with thousands
                    // separators and two decimals. For example, 1234567.5 becomes "1,234,567.50",
                    // and zero becomes ".00" because "#" prints no leading digit.
                    if (D.GetString(dr["CD_MNG" + D.GetString(j)]) == "B26" || D.GetString(dr["CD_MNG" + D.GetString(j)]) == "C05" || D.GetString(dr["CD_MNG" + D.GetString(j)]) == "C16")
                        dr["NM_MNGD" + D.GetString(j)] = string.Format("{0:#,###.00}", D.GetDecimal(dr["NM_MNGD" + D.GetString(j)]));
                }
            }
        }

        /// <summary>
        /// 리드코프전표
        /// </summary>
        private void pellerix()
        {
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // The same level rule as in evrafen전표 applies: levels 1 and 2 copy the account
                // name aside, and only level 3 keeps NM_ACCT.
                dr["NM_ACITEM"] = D.GetInt(dr["TP_ACLEVEL"]) == 1 ? dr["NM_ACCT"] : dr["NM_ACITEM"];
                dr["NM_ACHTEM"] = D.GetInt(dr["TP_ACLEVEL"]) == 2 ? dr["NM_ACCT"] : dr["NM_ACHTEM"];
                dr["NM_ACCT"] = D.GetInt(dr["TP_ACLEVEL"]) == 3 ? dr["NM_ACCT"] : string.Empty;
            }
        }

        /// <summary>
        /// ralbevio
        /// </summary>
        private void ralbevio전표()
        {
            // The column is added only if missing. Each row then gets department and writer joined
            // by a slash, e.g. "Finance/Writer".
            if (!DtSourceDocu.Columns.Contains("NM_DEPT_WRITE"))
                DtSourceDocu.Columns.Add("NM_DEPT_WRITE", typeof(string));

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                dr["NM_DEPT_WRITE"] = D.GetString(dr["NM_DEPT"]) + "/" + D.GetString(dr["NM_WRITE"]);
            }
        }

        /// <summary>
        /// 비엠티전표
        /// </summary>
        private void 비엠티전표()
        {
            // SEQ_NUM receives a "page/total" label for every line of every document.
            if (!DtSourceDocu.Columns.Contains("SEQ_NUM"))
                DtSourceDocu.Columns.Add("SEQ_NUM", typeof(string));

            List<string> lstDocu = new List<string>();
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // CD_MNG is cleared on every row whose CD_RELATION is neither 40 nor 41. This runs
                // before the per-document skip, so it reaches all rows.
                if (D.GetString(dr["CD_RELATION"]) != "40" && D.GetString(dr["CD_RELATION"]) != "41")
                    dr["CD_MNG"] = string.Empty;

                // lstDocu ensures each document is paginated once, on its first row. Later rows of
                // the same document stop here.
                string strDocu = D.GetString(dr["NO_DOCU"]);
                if (lstDocu.Contains(strDocu))
                    continue;

                lstDocu.Add(strDocu);

                // Select returns all lines of the current document, and their order sets the page
                // labels.
                DataRow[] dtRows = dtSourceDocu.Select("NO_DOCU = '" + strDocu + "'");
                int iTotalPage = 0;
                // Pages hold six lines each: 5 lines give 1 page, 12 give 2, and 13 give 3.
                if (dtRows.Length < 6)
                    iTotalPage = 1;
                else if (dtRows.Length % 6 == 0)
                    iTotalPage = dtRows.Length / 6;
                else
                    iTotalPage = (dtRows.Length / 6) + 1;

                // The page number rises at indexes 6, 12 and so on. With 13 lines, indexes 0–5 get
                // "1/3", 6–11 get "2/3" and 12 gets "3/3".
                int iCurrentPage = 1;
                for (int i = 0; i < dtRows.Length; i++)
                {
                    if (i >= 6 && i % 6 == 0)
                        iCurrentPage++;

                    dtRows[i]["SEQ_NUM"] = D.GetString(iCurrentPage) + "/" + D.GetString(iTotalPage);
                }
            }
        }

        /// <summary>
        /// gardarex전표
        /// </summary>
        private void gardarex전표()
        {
            // Four columns are added without a Contains check, so a second call on the same table
            // throws.
            DtSourceDocu.Columns.Add("PUM_NO", typeof(string));
            DtSourceDocu.Columns.Add("PUM_DT", typeof(string));
            DtSourceDocu.Columns.Add("NM_NOTE1", typeof(string));
            DtSourceDocu.Columns.Add("NM_TEST", typeof(string));

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                string sPumm = D.GetString(dr["NM_PUMM"]);
                // NM_PUMM is split only when a slash appears after its first character. The first
                // piece goes to PUM_NO and the second to PUM_DT, and any further pieces are
                // ignored; "P01/D1" gives "P01" and "D1".
                if (sPumm.IndexOf("/") > 0 && sPumm.Length > 0)
                {
                    string[] arrPumm = sPumm.Split('/');
                    dr["PUM_NO"] = arrPumm[0];
                    dr["PUM_DT"] = arrPumm[1];
                }
                // NM_NOTE1 always receives the unsplit NM_PUMM text, whether or not it was split.
                dr["NM_NOTE1"] = sPumm;

                // The first qualifying slot wins because each branch breaks. A06 and A09 need a
                // detail code, D22 needs a detail name, and NM_TEST takes that slot's name.
                for (int i = 1; i <= 8; i++)
                {
                    if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "A06" && D.GetString(dr["CD_MNGD" + D.GetString(i)]).Length > 0)
                    {
                        dr["NM_TEST"] = dr["NM_MNGD" + D.GetString(i)];
                        break;
                    }
                    else if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "A09" && D.GetString(dr["CD_MNGD" + D.GetString(i)]).Length > 0)
                    {
                        dr["NM_TEST"] = dr["NM_MNGD" + D.GetString(i)];
                        break;
                    }
                    else if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "D22" && D.GetString(dr["NM_MNGD" + D.GetString(i)]).Length > 0)
                    {
                        dr["NM_TEST"] = dr["NM_MNGD" + D.GetString(i)];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 홈앤쇼핑전표
        /// </summary>
        private void 홈앤쇼핑전표()
        {
            // Five columns are added without a Contains check, so the method expects a table that
            // lacks them.
            DtSourceDocu.Columns.Add("NO", typeof(string));
            DtSourceDocu.Columns.Add("BIZAREA", typeof(string));
            DtSourceDocu.Columns.Add("NM_NOTE_R1", typeof(string));
            DtSourceDocu.Columns.Add("NM_NOTE_R2", typeof(string));
            DtSourceDocu.Columns.Add("DT_TODAY", typeof(string));

            List<string> lstDocu = new List<string>();
            string strBizArea = string.Empty;
            string strNM_DEPT_Write = string.Empty;
            string strWrite_NM_EMP = string.Empty;

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                string strDocu = D.GetString(dr["NO_DOCU"]);
                // Both note columns are reset before each row's slots are appended.
                dr["NM_NOTE_R1"] = dr["NM_NOTE_R2"] = string.Empty;

                // Slots 1–4 build NM_NOTE_R1. An A06 slot with a code appends
                // "LN_PARTNER(CD_PARTNER/NO_COMPANY)/", and any other slot with a name appends
                // "name/". When CD_RELATION is 30, the non-A06 names of slots 2–4 are skipped.
                for (int i = 1; i <= 4; i++)
                {
                    if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "A06" && D.GetString(dr["CD_MNGD" + D.GetString(i)]).Length > 0)
                        dr["NM_NOTE_R1"] = D.GetString(dr["NM_NOTE_R1"]) + D.GetString(dr["LN_PARTNER"]) + "(" + D.GetString(dr["CD_PARTNER"]) + "/" + D.GetString(dr["NO_COMPANY"]) + ")/";
                    else if (D.GetString(dr["NM_MNGD" + i.ToString()]) != string.Empty)
                    {
                        if (D.GetString(dr["CD_RELATION"]) == "30" && (D.GetString(i) == "2" || D.GetString(i) == "3" || D.GetString(i) == "4"))
                            continue;
                        dr["NM_NOTE_R1"] = dr["NM_NOTE_R1"] + D.GetString(dr["NM_MNGD" + i.ToString()]) + "/";
                    }
                }
                // The trailing slash is removed, e.g. "Partner(P1/B)/Proj/" becomes
                // "Partner(P1/B)/Proj".
                if (D.GetString(dr["NM_NOTE_R1"]) != "")
                    dr["NM_NOTE_R1"] = D.GetString(dr["NM_NOTE_R1"]).Remove(D.GetString(dr["NM_NOTE_R1"]).Length - 1, 1);

                // Slots 5–8 fill NM_NOTE_R2 by the same rule. Here, CD_RELATION 30 skips only the
                // slot 5 name.
                for (int i = 5; i <= 8; i++)
                {
                    if (D.GetString(dr["CD_MNG" + D.GetString(i)]) == "A06" && D.GetString(dr["CD_MNGD" + D.GetString(i)]).Length > 0)
                        dr["NM_NOTE_R2"] = D.GetString(dr["NM_NOTE_R2"]) + D.GetString(dr["LN_PARTNER"]) + "(" + D.GetString(dr["CD_PARTNER"]) + "/" + D.GetString(dr["NO_COMPANY"]) + ")/";
                    else if (D.GetString(dr["NM_MNGD" + i.ToString()]) != string.Empty)
                    {
                        if (D.GetString(dr["CD_RELATION"]) == "30" && D.GetString(i) == "5")
                            continue;
                        dr["NM_NOTE_R2"] = dr["NM_NOTE_R2"] + D.GetString(dr["NM_MNGD" + i.ToString()]) + "/";
                    }
                }
                if (D.GetString(dr["NM_NOTE_R2"]) != "")
                    dr["NM_NOTE_R2"] = D.GetString(dr["NM_NOTE_R2"]).Remove(D.GetString(dr["NM_NOTE_R2"]).Length - 1, 1);

                // Page labels use ten lines per page. They are recomputed for each row of the
                // document, which always gives the same result. With 25 lines, indexes 0–9 get
                // "1/3", 10–19 get "2/3" and 20–24 get "3/3".
                DataRow[] dtRows = dtSourceDocu.Select("NO_DOCU = '" + strDocu + "'");
                int iTotalPage = (dtRows.Length < 10) ? 1 : (dtRows.Length % 10 == 0) ? dtRows.Length / 10 : (dtRows.Length / 10) + 1;

                int iCurrentPage = 1;
                for (int i = 0; i < dtRows.Length; i++)
                {
                    if (i >= 10 && i % 10 == 0)
                        iCurrentPage++;

                    dtRows[i]["NO"] = D.GetString(iCurrentPage) + "/" + D.GetString(iTotalPage);
                }

                // DT_TODAY is set per row from Global.MainFrame.GetDateTimeToday.
                dr["DT_TODAY"] = Global.MainFrame.GetDateTimeToday();
            }

            // Distinct NO_DOCU/CD_DOCU pairs identify documents of type 91. Their rows are then
            // removed from dtSourceTax.
            DataTable dt = dtSourceDocu.DefaultView.ToTable(true, new string[] { "NO_DOCU", "CD_DOCU" });
            DataRow[] drControl = dt.Select("CD_DOCU = '91'");
            if (drControl.Length > 0)
            {
                foreach (DataRow tax in dtSourceTax.Rows)
                {
                    foreach (DataRow docu in drControl)
                    {
                        // Each tax row is matched against the type-91 documents, and the break
                        // stops at the first match.
                        if (D.GetString(tax["NO_DOCU"]) == D.GetString(docu["NO_DOCU"]))
                        {
                            // Delete only marks the row, so enumerating dtSourceTax.Rows
                            // continues. AcceptChanges after the loops removes the marked rows.
                            tax.Delete();
                            break;
                        }
                    }
                }
                dtSourceTax.AcceptChanges();
            }
        }

        #endregion
    }
}
