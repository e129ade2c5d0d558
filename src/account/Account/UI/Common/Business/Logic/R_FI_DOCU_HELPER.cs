/*
 * Reshapes the voucher-line table dtSourceDocu, a member of this partial class, into alternative
 * layouts, one method per layout. Most methods collapse rows that share a voucher number and an
 * account or partner key, total AM_DR and AM_CR with DataTable.Compute, and take the remaining
 * columns from the first matching source row; others only reformat management-item text or add
 * derived columns. Methods that start from dtSourceDocu.DefaultView keep its current filter and
 * sort, while those that build a new DataView with an empty filter see every current row. Three
 * methods write into dtSourceDocu itself, so their changes are visible to any method called later
 * on the same table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Duzon.Common.Util;
using Duzon.ERPU;
using System.Data;
using account;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {

        #region ♣ Helper 함수 ♣

        /// <summary>
        /// Builds one row per distinct NO_DOCU and CD_ACCT pair of dtSourceDocu, in voucher then
        /// account order. Example: rows (101, DR 100, CR 0), (101, DR 50, CR 0) and (201, DR 0, CR
        /// 150) in one voucher give two rows, 101 with AM_DR 150 and 201 with AM_CR 150. Target
        /// columns the source lacks stay DBNull.
        /// </summary>
        internal DataTable 도미노전용()
        {
            DataTable dtTarget = new DataTable();

            dtTarget.Columns.Add("CD_DEPT", typeof(string));
            dtTarget.Columns.Add("NM_DEPT", typeof(string));
            dtTarget.Columns.Add("NO_DOCU", typeof(string));
            dtTarget.Columns.Add("NM_WRITE", typeof(string));
            dtTarget.Columns.Add("DT_ACCT", typeof(string));
            dtTarget.Columns.Add("NO_ACCT", typeof(string));
            dtTarget.Columns.Add("CD_ACCT", typeof(string));
            dtTarget.Columns.Add("NM_ACCT", typeof(string));
            dtTarget.Columns.Add("AM_DR", typeof(decimal));
            dtTarget.Columns.Add("AM_CR", typeof(decimal));
            dtTarget.Columns.Add("NM_NOTE", typeof(string));
            dtTarget.Columns.Add("DT_END", typeof(string));

            // ToTable with distinct set to true keeps each NO_DOCU and CD_ACCT combination once;
            // the sort fixes the output order, and the empty filter means the default view's
            // filter does not apply.
            DataTable dtSor = new DataView(dtSourceDocu, string.Empty, "NO_DOCU, CD_ACCT ASC", DataViewRowState.CurrentRows).ToTable(true, "NO_DOCU", "CD_ACCT");

            foreach (DataRow dr in dtSor.Rows)
            {
                decimal AM_DR = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACCT ='" + dr["CD_ACCT"] + "'"));
                decimal AM_CR = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACCT ='" + dr["CD_ACCT"] + "'"));

                // The memo is taken from the line with the lowest NO_DOLINE in the group rather
                // than from whichever row Select returns first.
                int noLine = D.GetInt(dtSourceDocu.Compute("MIN(NO_DOLINE)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACCT = '" + dr["CD_ACCT"] + "'"));

                // This lookup filters on voucher and line number only, not on CD_ACCT; the first
                // row returned supplies NM_NOTE, and when none matches the note stays an empty
                // string.
                DataRow[] dr1 = dtSourceDocu.Select("NO_DOCU = '" + dr["NO_DOCU"] + "' AND NO_DOLINE = " + D.GetString(noLine));
                string NM_NOTE = "";
                if (dr1 != null && dr1.Length > 0) NM_NOTE = D.GetString(dr1[0]["NM_NOTE"]);

                // DT_END is the maximum over the whole voucher, so every account row of one
                // voucher carries the same end date.
                string DT_END = D.GetString(dtSourceDocu.Compute("MAX(DT_END)", "NO_DOCU = '" + dr["NO_DOCU"] + "'"));

                DataRow[] dr2 = dtSourceDocu.Select("NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACCT ='" + dr["CD_ACCT"] + "'");

                DataRow drNew = dtTarget.NewRow();
                // Walks the source columns and fills only those the target also defines; the four
                // aggregated columns take the computed values, everything else comes from the
                // first row of the group in dr2.
                foreach (DataColumn drc in dtSourceDocu.Columns)
                {
                    if (dtTarget.Columns.Contains(drc.ColumnName))
                    {
                        switch (drc.ColumnName)
                        {
                            case "AM_DR":
                                drNew["AM_DR"] = AM_DR;
                                break;
                            case "AM_CR":
                                drNew["AM_CR"] = AM_CR;
                                break;
                            case "NM_NOTE":
                                drNew["NM_NOTE"] = NM_NOTE;
                                break;
                            case "DT_END":
                                drNew["DT_END"] = DT_END;
                                break;
                            default:
                                drNew[drc.ColumnName] = dr2[0][drc.ColumnName];
                                break;
                        }
                    }
                }
                dtTarget.Rows.Add(drNew);
            }

            return dtTarget;
        }

        /// <summary>
        /// Same grouping as the previous method, with a different column set and note handling. The
        /// loop below walks the target columns instead of the source ones, so a target column
        /// missing from dtSourceDocu is skipped and stays DBNull.
        /// </summary>
        internal DataTable 동보전용()
        {
            DataTable dtTarget = new DataTable();

            dtTarget.Columns.Add("전표구분", typeof(string));
            dtTarget.Columns.Add("NM_PC", typeof(string));
            dtTarget.Columns.Add("NO_DOCU", typeof(string));
            dtTarget.Columns.Add("NM_WRITE", typeof(string));
            dtTarget.Columns.Add("CD_ACCT", typeof(string));
            dtTarget.Columns.Add("NM_ACCT", typeof(string));
            dtTarget.Columns.Add("AM_DR", typeof(decimal));
            dtTarget.Columns.Add("AM_CR", typeof(decimal));
            dtTarget.Columns.Add("NM_NOTE", typeof(string));
            dtTarget.Columns.Add("NM_MNGD1", typeof(string));
            dtTarget.Columns.Add("NM_MNGD2", typeof(string));
            dtTarget.Columns.Add("NM_MNGD3", typeof(string));
            dtTarget.Columns.Add("NM_MNGD4", typeof(string));
            dtTarget.Columns.Add("DT_ACCT", typeof(string));
            dtTarget.Columns.Add("CD_WDEPT", typeof(string));
            dtTarget.Columns.Add("NM_DEPT", typeof(string));

            DataTable dtSor = new DataView(dtSourceDocu, string.Empty, "NO_DOCU, CD_ACCT ASC", DataViewRowState.CurrentRows).ToTable(true, "NO_DOCU", "CD_ACCT");

            foreach (DataRow dr in dtSor.Rows)
            {
                decimal AM_DR = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACCT ='" + dr["CD_ACCT"] + "'"));
                decimal AM_CR = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACCT ='" + dr["CD_ACCT"] + "'"));

                DataRow[] dr2 = dtSourceDocu.Select("NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACCT ='" + dr["CD_ACCT"] + "'");

                DataRow drNew = dtTarget.NewRow();

                foreach (DataColumn drc in dtTarget.Columns)
                {
                    if (dtSourceDocu.Columns.Contains(drc.ColumnName))
                    {
                        switch (drc.ColumnName)
                        {
                            case "AM_DR":
                                drNew["AM_DR"] = AM_DR;
                                break;
                            case "AM_CR":
                                drNew["AM_CR"] = AM_CR;
                                break;

                            case "NM_MNGD1":
                            case "NM_MNGD2":
                            case "NM_MNGD3":
                            case "NM_MNGD4":
                            case "NM_NOTE":
                                // When the group holds more than one row, the four management
                                // texts and the note are all replaced by NM_PUMM of its first row;
                                // a single-row group keeps its own values. Example: two lines of
                                // account 101 in one voucher merge into one row whose NM_NOTE and
                                // NM_MNGD1 to NM_MNGD4 all hold the first line's NM_PUMM.
                                drNew[drc.ColumnName] = dr2.Length != 1 ? dr2[0]["NM_PUMM"] : dr2[0][drc.ColumnName];
                                break;

                            default:
                                drNew[drc.ColumnName] = dr2[0][drc.ColumnName];
                                break;
                        }
                    }
                }

                dtTarget.Rows.Add(drNew);

            }


            return dtTarget;
        }

        /// <summary>
        /// Returns a copy of the default view's rows in which the text of management slots 1 to 8
        /// whose code is B25 or B26 is rewritten as a formatted number; other slots are untouched.
        /// The columns CD_MNG1 to CD_MNG8 and NM_MNGD1 to NM_MNGD8 must exist.
        /// </summary>
        internal DataTable 윈플러스()
        {
            DataTable dt = dtSourceDocu.DefaultView.ToTable();
            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 1; i < 9; i++)
                {
                    if (D.GetString(dr["CD_MNG" + i]) == "B25" || D.GetString(dr["CD_MNG" + i]) == "B26")
                    {
                        // The custom format has only # placeholders, so 1234567.5 becomes
                        // "1,234,567.5", 0.5 becomes ".5" and zero becomes an empty string.
                        dr["NM_MNGD" + i] = D.GetDecimal(dr["NM_MNGD" + i]).ToString("##,###.##");
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns a DataSet whose first table has one row per voucher and partner and whose second
        /// table lists account names for the generated amount columns. For every account found on
        /// debit lines (TP_DRCR '1') with YN_BAN 'Y' a DR_ column is added, and for credit lines a
        /// CR_ column, so the width of the first table depends on the data.
        /// </summary>
        internal DataSet 퍼스트데이터코리아()
        {
            DataSet ds = new DataSet();

            DataTable dt1 = new DataTable();
            dt1.Columns.Add("NM_ACCT", typeof(string));

            DataTable dt2 = new DataTable();

            dt2.Columns.Add("NM_PC", typeof(string));
            dt2.Columns.Add("DT_ACCT", typeof(string));
            dt2.Columns.Add("CD_WDEPT", typeof(string));
            dt2.Columns.Add("NM_DEPT", typeof(string));
            dt2.Columns.Add("NO_DOCU", typeof(string));
            dt2.Columns.Add("CD_ACCT", typeof(string));
            dt2.Columns.Add("NM_ACCT", typeof(string));
            dt2.Columns.Add("CD_PARTNER", typeof(string));
            dt2.Columns.Add("NM_PARTNER", typeof(string));
            dt2.Columns.Add("AM_DR", typeof(decimal));
            dt2.Columns.Add("AM_CR", typeof(decimal));
            dt2.Columns.Add("NM_BANK_PARTNER", typeof(string));
            dt2.Columns.Add("NO_DEPOSIT", typeof(string));
            dt2.Columns.Add("NM_DEPOSIT", typeof(string));

            // dtSource1 yields the distinct voucher and partner pairs that become output rows;
            // dtSource2 and dtSource3 yield distinct account code and name pairs, with sort
            // columns that are not kept, so accounts appear in order of first occurrence in the
            // sorted view.
            DataTable dtSource1 = new DataView(dtSourceDocu, string.Empty, "NO_DOCU, CD_PARTNER ASC", DataViewRowState.CurrentRows).ToTable(true, "NO_DOCU", "CD_PARTNER");
            DataTable dtSource2 = new DataView(dtSourceDocu, "TP_DRCR='1' AND YN_BAN ='Y'", "NO_DOCU, CD_PARTNER ASC", DataViewRowState.CurrentRows).ToTable(true, "CD_ACCT", "NM_ACCT");
            DataTable dtSource3 = new DataView(dtSourceDocu, "TP_DRCR='2' AND YN_BAN ='Y'", "NO_DOCU, CD_PARTNER ASC", DataViewRowState.CurrentRows).ToTable(true, "CD_ACCT", "NM_ACCT");

            foreach (DataRow dr in dtSource2.Rows)
            {
                // Each generated column gets a matching row appended to dt1, debit accounts first
                // and credit accounts after, so the Nth row of dt1 names the Nth DR_ or CR_
                // column; an account found on both sides appears twice.
                dt2.Columns.Add("DR_" + dr["CD_ACCT"].ToString(), typeof(decimal));

                DataRow _newRow = dt1.NewRow();
                _newRow["NM_ACCT"] = dr["NM_ACCT"];
                dt1.Rows.Add(_newRow);

            }

            foreach (DataRow dr in dtSource3.Rows)
            {
                dt2.Columns.Add("CR_" + dr["CD_ACCT"].ToString(), typeof(decimal));

                DataRow _newRow = dt1.NewRow();
                _newRow["NM_ACCT"] = dr["NM_ACCT"];
                dt1.Rows.Add(_newRow);
            }

            // AM_SUM is added after the generated columns, so it is the last column of the first
            // table.
            dt2.Columns.Add("AM_SUM", typeof(decimal));

            foreach (DataRow dr1 in dtSource1.Rows)
            {
                // Pairs with an empty partner code produce no output row.
                if (D.GetString(dr1["CD_PARTNER"]) == "")
                {

                }
                else
                {

                    // These totals, and the per-account ones below, include only YN_BAN 'Y' lines,
                    // whereas the copied columns come from the first line of the voucher and
                    // partner whatever its YN_BAN.
                    decimal AM_DR = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU ='" + dr1["NO_DOCU"] + "' AND CD_PARTNER ='" + dr1["CD_PARTNER"] + "' AND YN_BAN ='Y'"));
                    decimal AM_CR = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", "NO_DOCU ='" + dr1["NO_DOCU"] + "' AND CD_PARTNER ='" + dr1["CD_PARTNER"] + "' AND YN_BAN ='Y'"));

                    DataRow[] dr = dtSourceDocu.Select("NO_DOCU ='" + dr1["NO_DOCU"] + "' AND CD_PARTNER ='" + dr1["CD_PARTNER"] + "'");
                    DataRow _newRow = dt2.NewRow();
                    foreach (DataColumn drc in dt2.Columns)
                    {
                        if (dtSourceDocu.Columns.Contains(drc.ColumnName))
                        {
                            switch (drc.ColumnName)
                            {
                                case "AM_DR":
                                    _newRow["AM_DR"] = AM_DR;
                                    break;
                                case "AM_CR":
                                    _newRow["AM_CR"] = AM_CR;
                                    break;
                                default:
                                    _newRow[drc.ColumnName] = dr[0][drc.ColumnName];
                                    break;
                            }
                        }
                        else
                        {
                            // Columns absent from dtSourceDocu include the generated ones; the
                            // prefix picks the amount to sum and Substring(3) strips it, so
                            // DR_1030 sums AM_DR of this voucher and partner for CD_ACCT 1030. Any
                            // other absent column besides AM_SUM is left DBNull.
                            if (drc.ColumnName.Substring(0, 2) == "DR")
                            {
                                _newRow[drc.ColumnName] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU ='" + dr1["NO_DOCU"] + "' AND CD_PARTNER ='" + dr1["CD_PARTNER"] + "' AND CD_ACCT ='" + drc.ColumnName.Substring(3, drc.ColumnName.Length - 3) + "' AND YN_BAN ='Y'"));
                            }
                            else if (drc.ColumnName.Substring(0, 2) == "CR")
                            {
                                _newRow[drc.ColumnName] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", "NO_DOCU ='" + dr1["NO_DOCU"] + "' AND CD_PARTNER ='" + dr1["CD_PARTNER"] + "' AND CD_ACCT ='" + drc.ColumnName.Substring(3, drc.ColumnName.Length - 3) + "' AND YN_BAN ='Y'"));
                            }
                            else if (drc.ColumnName == "AM_SUM")
                            {
                                // Net of the two YN_BAN totals: debit 500 and credit 200 give
                                // AM_SUM 300.
                                _newRow[drc.ColumnName] = AM_DR - AM_CR;
                            }
                        }
                    }
                    dt2.Rows.Add(_newRow);
                }
            }
            // The detail table is added first and the name list second, so they sit at index 0 and
            // 1 of the DataSet.
            ds.Tables.Add(dt2);
            ds.Tables.Add(dt1);

            return ds;
        }


        /// <summary>
        /// Writes into dtSourceDocu first, then returns a new table built from DataSchema plus
        /// AM_EXDO, CD_EXCH and NM_EXCH. Lines with CD_DOCU '12' are merged per voucher, CD_ACITEM
        /// and CD_ACHTEM, with CD_ACHTEM and NM_ACHTEM shown as the account; all other lines are
        /// copied after them.
        /// </summary>
        internal DataTable 덕양()
        {
            // An empty CD_ACHTEM is filled from CD_ACITEM, and its name likewise, so such lines
            // group under their CD_ACITEM; the change stays in dtSourceDocu after the call.
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                if (dr["CD_ACHTEM"].ToString() == "")
                {
                    dr["CD_ACHTEM"] = dr["CD_ACITEM"].ToString();
                    dr["NM_ACHTEM"] = dr["NM_ACITEM"].ToString();
                }
            }

            // Both tables are taken after the fill above, so they already carry the substituted
            // codes.
            DataTable dt = new DataView(dtSourceDocu, "CD_DOCU = '12'", "NO_DOCU, CD_ACHTEM", DataViewRowState.CurrentRows).ToTable(true, "NO_DOCU", "CD_ACITEM", "CD_ACHTEM");
            DataTable dt_other = new DataView(dtSourceDocu, "CD_DOCU <> '12'", "NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();

            DataTable ret = DataSchema();
            ret.Columns.Add("AM_EXDO", typeof(decimal));
            ret.Columns.Add("CD_EXCH", typeof(string));
            ret.Columns.Add("NM_EXCH", typeof(string));

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The Select and the sums filter only on the three keys, not on CD_DOCU, so a
                    // line with another CD_DOCU but the same keys is included in the group totals
                    // too; a group the Select cannot match produces no row.
                    DataRow[] dr2 = dtSourceDocu.Select("NO_DOCU ='" + dr["NO_DOCU"].ToString() + "' AND CD_ACITEM ='" + dr["CD_ACITEM"].ToString() + "' AND CD_ACHTEM ='" + dr["CD_ACHTEM"].ToString() + "'");

                    if (dr2.Length > 0)
                    {
                        decimal AM_DR = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACITEM ='" + dr["CD_ACITEM"] + "' AND CD_ACHTEM ='" + dr["CD_ACHTEM"] + "'"));
                        decimal AM_CR = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACITEM ='" + dr["CD_ACITEM"] + "' AND CD_ACHTEM ='" + dr["CD_ACHTEM"] + "'"));
                        decimal AM_EXDO = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_EXDO)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACITEM ='" + dr["CD_ACITEM"] + "' AND CD_ACHTEM ='" + dr["CD_ACHTEM"] + "'"));
                        // NM_NOTE is the largest note text of the group by string comparison; the
                        // other descriptive columns come from its first line.
                        string nm_note = D.GetString(dtSourceDocu.Compute("MAX(NM_NOTE)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND CD_ACITEM ='" + dr["CD_ACITEM"] + "' AND CD_ACHTEM ='" + dr["CD_ACHTEM"] + "'"));


                        DataRow new_dr = ret.NewRow();
                        new_dr["NO_DOCU"] = dr["NO_DOCU"];
                        new_dr["CD_ACCT"] = dr["CD_ACHTEM"];
                        new_dr["NM_ACCT"] = dr2[0]["NM_ACHTEM"];
                        new_dr["AM_DR"] = AM_DR;
                        new_dr["AM_CR"] = AM_CR;
                        new_dr["AM_EXDO"] = AM_EXDO;
                        new_dr["NM_NOTE"] = nm_note;

                        new_dr["DT_ACCT"] = dr2[0]["DT_ACCT"];
                        new_dr["NO_ACCT"] = dr2[0]["NO_ACCT"];
                        new_dr["NM_PC"] = dr2[0]["NM_PC"];
                        new_dr["NM_DEPT"] = dr2[0]["NM_DEPT"];
                        new_dr["NM_WRITE"] = dr2[0]["NM_WRITE"];
                        new_dr["CD_EXCH"] = dr2[0]["CD_EXCH"];
                        new_dr["NM_EXCH"] = dr2[0]["NM_EXCH"];

                        ret.Rows.Add(new_dr);
                    }
                }
            }

            // Non-'12' lines, sorted by NO_DOCU, are copied column by column wherever ret has a
            // column of the same name, after all merged rows.
            if (dt_other.Rows.Count > 0)
            {
                foreach (DataRow dr in dt_other.Rows)
                {
                    DataRow new_dr = ret.NewRow();
                    foreach (DataColumn dr2 in ret.Columns)
                    {
                        if (dt_other.Columns.Contains(dr2.ColumnName))
                        {
                            new_dr[dr2.ColumnName] = dr[dr2.ColumnName];
                        }
                    }

                    ret.Rows.Add(new_dr);
                }
            }

            return ret;

        }

        /// <summary>
        /// Works like the B25/B26 reformatting above but for code D16 in the NM_CD_MNGD columns: a
        /// copy of the default view in which each of slots 1 to 8 coded D16 gets its text rewritten
        /// with the same "##,###.##" format, so 2500 becomes "2,500".
        /// </summary>
        internal DataTable 우신()
        {
            DataTable dt = dtSourceDocu.DefaultView.ToTable();

            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 1; i < 9; i++)
                {
                    if (D.GetString(dr["CD_MNG" + i]) == "D16")
                    {
                        dr["NM_CD_MNGD" + i] = D.GetDecimal(dr["NM_CD_MNGD" + i]).ToString("##,###.##");
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Spreads approval records from _dtGw across up to five slots per voucher row, writing
        /// directly into dtSourceDocu and returning that same table. Without _dtGw the table is
        /// returned untouched and no columns are added.
        /// </summary>
        internal DataTable 홈앤쇼핑()
        {
            if (_dtGw == null)
                return dtSourceDocu;

            // 결재자는 5명을 기준으로 컬럼을 추가함
            for (int i = 0; i <= 4; i++)
            {
                // Each column is added only if missing, so a second call reuses the columns and
                // overwrites matching slots.
                if (dtSourceDocu.Columns.Contains("GW_NM_DUTY_RESP" + i) == false)
                    dtSourceDocu.Columns.Add("GW_NM_DUTY_RESP" + i, typeof(string));
                if (dtSourceDocu.Columns.Contains("GW_NM_EMP" + i) == false)
                    dtSourceDocu.Columns.Add("GW_NM_EMP" + i, typeof(string));
                if (dtSourceDocu.Columns.Contains("GW_DT_APP" + i) == false)
                    dtSourceDocu.Columns.Add("GW_DT_APP" + i, typeof(string));
            }

            // 1. 전송받은 전표 건별로 테이블을 검증하여 값을 채움
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // 전표에 해당하는 결재정보가 있는지 검색
                DataRow[] seek = _dtGw.Select("NO_DOCU = '" + dr["NO_DOCU"] + "'");
                if (seek.Length <= 0)
                    continue;

                foreach (DataRow gw in seek)
                {
                    // GW_NO_GWSEQ selects the slot number; records numbered above 4 have no column
                    // and are dropped.
                    int i = D.GetInt(gw["GW_NO_GWSEQ"]);
                    if (i > 4)
                        continue;

                    dr["GW_NM_DUTY_RESP" + i] = gw["GW_NM_DUTY_RESP"];

                    // The approver name and date are written only for records whose GW_ST_APP is
                    // Y; for other records only the duty label is set, and the slot's name and
                    // date keep whatever they held. Example: sequence 2 not yet approved fills
                    // GW_NM_DUTY_RESP2 only.
                    if (D.GetString(gw["GW_ST_APP"]) == "Y")
                    {
                        dr["GW_NM_EMP" + i] = gw["GW_NM_EMP"];
                        dr["GW_DT_APP" + i] = gw["GW_DT_APP"];
                    }
                }
            }

            return dtSourceDocu;
        }

        /// <summary>
        /// Returns a copy of the default view with a B22_FAST text column holding, on every line of
        /// a voucher, that voucher's smallest B22 value.
        /// </summary>
        internal DataTable 케이투코리아()
        {
            DataTable dt = dtSourceDocu.DefaultView.ToTable();
            // One row per distinct NO_DOCU of the default view drives the loop.
            DataTable dt_docu = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU");
            dt.Columns.Add("B22_FAST", typeof(string));

            foreach (DataRow dr in dt_docu.Rows)
            {
                // The minimum is computed on dtSourceDocu itself, not on the view copy, skipping
                // null B22 and a single space.
                decimal NO_B_FAST = D.GetDecimal(dtSourceDocu.Compute("MIN(B22)", "NO_DOCU ='" + dr["NO_DOCU"] + "' AND B22 IS NOT NULL AND B22 <> ' '"));
                DataRow[] dr2 = dt.Select("NO_DOCU ='" + dr["NO_DOCU"] + "'", string.Empty);

                if (dr2.Length > 0)
                {
                    foreach (DataRow d in dr2)
                    {
                        // A minimum that comes out as 0 is written as an empty string. Example:
                        // B22 values 7 and 3 give "3" on every line of that voucher.
                        d["B22_FAST"] = NO_B_FAST.ToString() == "0" ? string.Empty : NO_B_FAST.ToString();
                    }
                }
            }

            return dt;
        }




        /// <summary>
        /// Modifies dtSourceDocu in place and returns it: adds NO_ACCT_OSCAI, trims C01 management
        /// texts, and writes a page label into SEQ_NUMBER for each line. Because NO_ACCT_OSCAI is
        /// added unconditionally, the method can run only once on a given table, as Columns.Add
        /// throws for a name already present.
        /// </summary>
        internal DataTable 오성기공영천공장()
        {
            dtSourceDocu.Columns.Add("NO_ACCT_OSCAI", typeof(string));
            // Eleven lines per page is the unit for the page labels below.
            int iCount = 11;
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // NO_ACCT_OSCAI mirrors NO_ACCT except on lines whose ST_DOCU is 1, where it is
                // blank.
                if (D.GetString(dr["ST_DOCU"]) == "1")
                    dr["NO_ACCT_OSCAI"] = string.Empty;
                else
                    dr["NO_ACCT_OSCAI"] = dr["NO_ACCT"].ToString();

                for (int i = 1; i <= 8; i++)
                {
                    if (D.GetString(dr["CD_MNG" + i]) == "C01")
                    {
                        if (!D.GetString(dr["NM_CD_MNGD" + i]).Equals(""))
                        {
                            // Keeps only the text before the first parenthesis, so "ABC(123)"
                            // becomes "ABC"; text without a parenthesis is left as is.
                            int posx = D.GetString(dr["NM_CD_MNGD" + i]).IndexOf("(");
                            if (posx >= 0)
                                dr["NM_CD_MNGD" + i] = D.GetString(dr["NM_CD_MNGD" + i]).Substring(0, posx);
                        }

                    }
                }

                // DT_ACCT here holds the NO_DOCU value; all lines of that voucher are fetched to
                // number them.
                string DT_ACCT = D.GetString(dr["NO_DOCU"]);
                List<string> lstDtAcct = new List<string>();
                if (!lstDtAcct.Contains(DT_ACCT))
                {
                    lstDtAcct.Add(DT_ACCT);
                    DataRow[] drchk = dtSourceDocu.Select("NO_DOCU = '" + DT_ACCT + "'");
                    // The page count is the line count divided by 11, rounded up, with at least
                    // one page: 25 lines give 25/11 = 2 with remainder 3, so 3 pages; exactly 11
                    // lines give 1.
                    int iPageCount = 0;
                    if (drchk.Length < iCount)
                        iPageCount = 1;
                    else if (drchk.Length % iCount == 0)
                        iPageCount = drchk.Length / iCount;
                    else
                        iPageCount = drchk.Length / iCount + 1;

                    int j = 1;
                    // j advances at indexes 11, 22 and so on, so with 25 lines rows 0 to 10 read
                    // "1/3", 11 to 21 "2/3" and 22 to 24 "3/3", in the order Select returns them.
                    for (int i = 0; i < drchk.Length; i++)
                    {
                        if (i >= iCount)
                            if (i % iCount == 0)
                            {
                                j++;
                            }

                        drchk[i]["SEQ_NUMBER"] = D.GetString(j) + "/" + D.GetString(iPageCount);
                    }
                }
            }


            return dtSourceDocu;
        }


        /// <summary>
        /// Returns every current row of dtSourceDocu, ignoring the default view's filter, ordered
        /// by DT_ACCT, then NO_DOCU, then NO_DOLINE.
        /// </summary>
        internal DataTable 대학내일()
        {
            DataTable dt = new DataView(dtSourceDocu, string.Empty, "DT_ACCT,NO_DOCU,NO_DOLINE", DataViewRowState.CurrentRows).ToTable();

            return dt;


        }
        #endregion

        /// <summary>
        /// Returns a copy of the default view with a D11 column filled from the NM_CD_MNGD text of
        /// whichever slot 1 to 8 carries code D11; if several do, the highest slot wins, and rows
        /// with none keep DBNull.
        /// </summary>
        internal DataTable POSSM()
        {
            DataTable dt = dtSourceDocu.DefaultView.ToTable();

            dt.Columns.Add("D11", typeof(string));

            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 1; i < 9; i++)
                {
                    if (D.GetString(dr["CD_MNG" + i]) == "D11")
                    {
                        dr["D11"] = D.GetString(dr["NM_CD_MNGD" + i]).ToString();
                    }
                }
            }

            // AcceptChanges marks every row of the copy Unchanged, so the rows and the filled D11
            // values do not show up as pending changes.
            dt.AcceptChanges();

            return dt;
        }
    }
}
