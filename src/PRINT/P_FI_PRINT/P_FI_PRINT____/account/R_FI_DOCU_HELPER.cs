/*
 * Reshapes the accounting document lines held in the shared dtSourceDocu table into the row
 * layouts that different printouts bind to. Each method reads that table and returns a new
 * DataTable. The output is one of three kinds: a debit/credit column split handed to
 * _M.GetDrCrTable3, a plain column projection with a few derived columns, or a grouping that
 * collapses lines of the same document and account into one row. DocuSetting2 also adds and fills
 * a BAN_NM_MNG1 column on dtSourceDocu itself before grouping, and AcctSetting2 lists the
 * individual lines of every document/account group that has more than one line. Two methods wrap
 * DocuSetting2 or DocuSetting and stamp each row with a page label, six rows to a page within its
 * document.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data; 
using System.Linq;
using Duzon.Windows.Print;
using Duzon.ERPU;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// Builds a table from fixed base, debit and credit column lists and fills it row by row
        /// from DtSourceDocu. It then returns whatever _M.GetDrCrTable3 makes of that table and the
        /// same three lists.
        /// </summary>
        internal DataTable 경기평택항만공사전용()
        {
            // These lists both define the columns of dtSource here and are passed unchanged to
            // _M.GetDrCrTable3. A name added to a list must be findable in the source under one of
            // the three lookups below, or its column stays DBNull.
            List<string> lstDrCrBase = new List<string>();
            lstDrCrBase.Add("NO_DOCU");
            lstDrCrBase.Add("DT_ACCT");
            lstDrCrBase.Add("TP_DRCR");
            lstDrCrBase.Add("NM_NOTE");

            List<string> lstDR = new List<string>();
            lstDR.Add("DR_CD_ACITEM");
            lstDR.Add("DR_NM_ACITEM");
            lstDR.Add("DR_CD_ACHTEM");
            lstDR.Add("DR_NM_ACHTEM");
            lstDR.Add("DR_CD_ACCT");
            lstDR.Add("DR_NM_ACCT");
            lstDR.Add("DR_NM_NOTE");
            lstDR.Add("AM_DR");

            List<string> lstCR = new List<string>();
            lstCR.Add("CR_CD_ACITEM");
            lstCR.Add("CR_NM_ACITEM");
            lstCR.Add("CR_CD_ACHTEM");
            lstCR.Add("CR_NM_ACHTEM");
            lstCR.Add("CR_CD_ACCT");
            lstCR.Add("CR_NM_ACCT");
            lstCR.Add("CR_NM_NOTE");
            lstCR.Add("AM_CR");

            // Column order in dtSource follows the list order: base columns first, then debit,
            // then credit.
            List<string> collist = new List<string>();
            collist.AddRange(lstDrCrBase.ToArray());
            collist.AddRange(lstDR.ToArray());
            collist.AddRange(lstCR.ToArray());

            System.Data.DataTable dtSource = new DataTable();
            foreach (string str in collist.ToArray())
            {
                // Only the two amount columns are decimal and every other column, codes included,
                // is a string. A source value that cannot convert to its column's type makes the
                // assignment throw.
                if (str == "AM_DR" || str == "AM_CR")
                    dtSource.Columns.Add(str, typeof(decimal));
                else
                    dtSource.Columns.Add(str, typeof(string));
            }
            // Exactly one output row per source row, in source order; nothing is filtered or
            // merged at this stage.
            foreach (DataRow row in this.DtSourceDocu.Rows)
            {
                DataRow newrow = dtSource.NewRow();
                foreach (DataColumn ColWork in dtSource.Columns)
                {
                    // Each target column is resolved in three tries: the exact name, then the name
                    // with every "DR_" removed, then the name with every "CR_" removed. For
                    // example DR_CD_ACCT falls back to CD_ACCT. CR_CD_ACCT is unchanged by the
                    // first strip and reaches CD_ACCT on the second, so both sides of a row carry
                    // the same source value. A column found under none of the three names stays
                    // DBNull.
                    if (this.DtSourceDocu.Columns.Contains(ColWork.ColumnName))
                    {
                        //계정과목명일경우 단일계정일 경우 값이 들어가야한다.
                        if ((ColWork.ColumnName == "DR_NM_ACCT" || ColWork.ColumnName == "CR_NM_ACCT") && D.GetString(row["TP_ACLEVEL"]) != "3")
                            newrow[ColWork.ColumnName] = string.Empty;
                        else
                            newrow[ColWork.ColumnName] = row[ColWork.ColumnName];
                    }
                    else if (this.dtSourceDocu.Columns.Contains(ColWork.ColumnName.Replace("DR_", string.Empty)))
                        newrow[ColWork.ColumnName] = row[ColWork.ColumnName.Replace("DR_", string.Empty)];
                    else if (this.dtSourceDocu.Columns.Contains(ColWork.ColumnName.Replace("CR_", string.Empty)))
                        newrow[ColWork.ColumnName] = row[ColWork.ColumnName.Replace("CR_", string.Empty)];
                }
                dtSource.Rows.Add(newrow);
            }
            // Marks every filled row Unchanged instead of Added before the table is handed on.
            dtSource.AcceptChanges();

            DataTable retDt = _M.GetDrCrTable3(dtSource, lstDrCrBase, lstDR, lstCR);
            return retDt;
        }

        internal DataTable 마크로젠전용()
        {
            DataView SourceView = this.dtSourceDocu.DefaultView;
            // ToTable(false, ...) keeps duplicate rows, and because it reads DefaultView, any
            // filter or sort already set on that view applies. A listed column missing from the
            // source makes ToTable throw.
            DataTable retDt = SourceView.ToTable(false, new string[] { "CD_PC", "NM_PC", "DT_ACCT", "NM_DEPT", "NO_DOCU", "ST_DOCU", "CD_ACCT", "NM_ACCT", "AM_DR", "AM_CR", "CD_RELATION", "NM_MNGD1", "NM_MNGD2", "NM_MNGD3","NM_MNGD4", "NM_MNGD5", "NM_MNGD6", "NM_NOTE", "DR_AM_EXDO", "CR_AM_EXDO" ,"B24","B25","B26","TITLE","NM_WRITE" });
            foreach (DataRow ro in retDt.Rows )
            {
                // The nested ifs act as one AND test on B24, B25 and B26. ToString on DBNull gives
                // an empty string, so nulls count as empty. Example: B24 empty and B25 "X" leaves
                // the amounts untouched.
                if (ro["B24"].ToString() == string.Empty)
                    if (ro["B25"].ToString() == string.Empty)
                        if (ro["B26"].ToString() == string.Empty)
                        {
                            // The chained assignment writes 0 to both columns. ToTable built a
                            // separate table, so the source rows keep their amounts.
                            ro["DR_AM_EXDO"] = ro["CR_AM_EXDO"] = 0;
                        }
            }

            return retDt;
        }

        internal DataTable 에어릭스()
        {
            DataView SourceView = this.dtSourceDocu.DefaultView;
            // Distinct is true, so rows that are equal in every listed column collapse into one
            // before the extra columns are added.
            DataTable retDt = SourceView.ToTable(true, new string[] { "DT_ACCT", "NO_DOCU", "NO_DOLINE", "TP_DRCR", "DT_WRITE", "NM_WRITE", "CD_ACCT", "NM_ACCT", "AM_DR", "AM_CR", 
                "NM_NOTE", "CD_PARTNER", "NM_PARTNER", "CD_A05", "A04", "A05", "B23", "C28", "NM_DEPT", "NM_MNGD1", "NM_MNGD2", "NM_MNGD3", "NM_MNGD4", "NM_MNGD5", "NM_MNGD6", "NM_MNGD7", "NM_MNGD8", 
                "NM_MNG1","NM_MNG2","NM_MNG3","NM_MNG4","NM_MNG5","NM_MNG6","NM_MNG7","NM_MNG8" });

            // These three columns are filled below from a TP_DRCR '2' line of the same document,
            // not from the row's own values.
            retDt.Columns.Add("DR_B23", typeof(string));
            retDt.Columns.Add("DR_C28", typeof(string));
            retDt.Columns.Add("DR_A04", typeof(string));
            
            foreach (DataRow row in retDt.Rows)
            {
                // The lookup runs against retDt itself, so it sees the deduplicated rows, and
                // sorting by NO_DOLINE makes rows[0] the first such line. Every row of the
                // document receives the same three values, whatever its own TP_DRCR.
                DataRow[] rows = retDt.Select("NO_DOCU = '" + row["NO_DOCU"] + "' AND TP_DRCR = '2' ","NO_DOLINE");

                // A document with no TP_DRCR '2' line leaves the three new columns DBNull on all
                // its rows.
                if (rows.Length > 0)
                {
                    row["DR_B23"] = rows[0]["B23"];
                    row["DR_C28"] = rows[0]["C28"];
                    row["DR_A04"] = rows[0]["A04"];
                } 
            }
            return retDt;
        }

        internal DataTable 태광뉴텍전용()
        {
            int nLINENUM = 6;
            DataTable retDt = DocuSetting2();
            // A null result from DocuSetting2 is passed straight back without any labelling.
            if (retDt == null)
                    return null;
            else
            {
                // The label column is added only when absent, so an existing DG_SEQ_NUM column is
                // reused and overwritten.
                if (!retDt.Columns.Contains("DG_SEQ_NUM")) retDt.Columns.Add("DG_SEQ_NUM", typeof(string));

                DataView v = this.dtSourceDocu.DefaultView;
                // Document numbers come from the source view, not from retDt. A document with no
                // rows in retDt gets an empty array and no labels.
                DataTable dt = v.ToTable(true, new string[] { "NO_DOCU" });
                foreach (DataRow row in dt.Rows)
                {
                    string Afilter = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'";
                    // Select returns the document's rows in retDt's row order, and that order
                    // decides which rows fall on which page.
                    DataRow[] rows = retDt.Select(Afilter);
                    string nodocu = D.GetString(row["NO_DOCU"]);
                    

                    // lineCount holds the page total: the row count divided by six, rounded up,
                    // and never below 1. Example: 13 rows give 13 / 6 + 1 = 3, 12 rows give 2 and
                    // 4 rows give 1.
                    int lineCount = rows.Length;
                    if (rows.Length < nLINENUM)
                        lineCount = 1;
                    else if ( rows.Length % nLINENUM == 0)
                        lineCount = rows.Length / nLINENUM;
                    else
                        lineCount = rows.Length / nLINENUM + 1;

                    int nPage = 1;
                    for (int i = 0; i < rows.Length; i++)
                    {
                        // nPage advances at indexes 6, 12, 18 and so on. Tracing 13 rows: indexes
                        // 0 to 5 get "1/3", 6 to 11 get "2/3" and 12 gets "3/3".
                        if (i >= nLINENUM && i % nLINENUM == 0) nPage++;
                        rows[i]["DG_SEQ_NUM"] = D.GetString(nPage) + "/" + D.GetString(lineCount);
                    }
                }
                return retDt;
            }
        }

        /// <summary>
        /// Fills BAN_NM_MNG1 on the source rows, then groups the source by document, account,
        /// YN_BAN, BAN_MNG1 and BAN_NM_MNG1. Each group becomes one row in the DataSchema layout. A
        /// single-line group copies that line's note, amounts and management columns, while a group
        /// of several lines gets a fixed note text and summed amounts.
        /// </summary>
        internal DataTable DocuSetting2()
        {
            DataTable dt = this.DataSchema();
            // The output schema gets both BAN columns so grouped rows can carry them.
            dt.Columns.Add("BAN_MNG1", typeof(string));
            dt.Columns.Add("BAN_NM_MNG1", typeof(string));
            // The source table itself gains BAN_NM_MNG1. Adding a column whose name already exists
            // throws, so the source must not have this column yet.
            this.dtSourceDocu.Columns.Add("BAN_NM_MNG1", typeof(string));
            foreach (DataRow row in dtSourceDocu.Rows)
            {

                // Only rows whose YN_BAN is exactly "Y" get a value here; other rows keep
                // BAN_NM_MNG1 as DBNull.
                if(D.GetString(row["YN_BAN"]) == "Y")
                {
                    // BAN_MNG1 names which of the columns A01 to A10 supplies the value, so "A04"
                    // copies the row's own A04. Any other code, empty included, falls to the
                    // default branch and gives an empty string.
                    switch (D.GetString(row["BAN_MNG1"]))
                    {
                        case "A01":
                            row["BAN_NM_MNG1"] = row["A01"];
                            break;
                        case "A02":
                            row["BAN_NM_MNG1"] = row["A02"];
                            break;
                        case "A03":
                            row["BAN_NM_MNG1"] = row["A03"];
                            break;
                        case "A04":
                            row["BAN_NM_MNG1"] = row["A04"];
                            break;
                        case "A05":
                            row["BAN_NM_MNG1"] = row["A05"];
                            break;
                        case "A06":
                            row["BAN_NM_MNG1"] = row["A06"];
                            break;
                        case "A07":
                            row["BAN_NM_MNG1"] = row["A07"];
                            break;
                        case "A08":
                            row["BAN_NM_MNG1"] = row["A08"];
                            break;
                        case "A09":
                            row["BAN_NM_MNG1"] = row["A09"];
                            break;
                        case "A10":
                            row["BAN_NM_MNG1"] = row["A10"];
                            break;
                        default:
                            row["BAN_NM_MNG1"] = string.Empty;
                            break;
                    }
                }
            }
            

            DataView SourceView = this.dtSourceDocu.DefaultView;
            // Distinct rows on these five columns define the groups. Each group yields exactly one
            // output row, added in the order the view first meets it.
            DataTable retDt = SourceView.ToTable(true, new string[] { "NO_DOCU", "CD_ACCT", "YN_BAN", "BAN_MNG1", "BAN_NM_MNG1" });
            DataRow newrow = null;

            foreach (DataRow row in retDt.Rows)
            {
                DataRow[] rows = null;
                DataRow[] BANrows = null;
                // The "Y" branch also requires the same BAN_NM_MNG1, with single quotes doubled so
                // the value can sit inside the filter literal. Any other YN_BAN value takes the
                // else branch, which matches on account and document alone.
                if (D.GetString(row["YN_BAN"]) == "Y")
                {
                    newrow = dt.NewRow();
                    rows = this.dtSourceDocu.Select("CD_ACCT = '" + D.GetString(row["CD_ACCT"]) + "' AND NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND BAN_NM_MNG1 = '" + D.GetString(row["BAN_NM_MNG1"]).Replace("'", "''") + "'");

                    foreach (DataRow ro in rows)
                    {
                        DataRow work = ro;
                        // Header fields are copied before the count test, so a group of several
                        // lines takes its title, dates and names from its first matched line.
                        newrow["TITLE"] = work["TITLE"];
                        newrow["전표구분"] = work["전표구분"];
                        newrow["CD_ACCT"] = work["CD_ACCT"];
                        newrow["NM_ACCT"] = work["NM_ACCT"];
                        newrow["NM_PC"] = work["NM_PC"];
                        newrow["NO_DOCU"] = work["NO_DOCU"];
                        newrow["DT_WRITE"] = work["DT_WRITE"];
                        newrow["NM_DEPT"] = work["NM_DEPT"];
                        newrow["NM_WRITE"] = work["NM_WRITE"];
                        newrow["DT_ACCT"] = work["DT_ACCT"];
                        newrow["ST_DOCU"] = work["ST_DOCU"];
                        newrow["NO_ACCT"] = work["NO_ACCT"];
                        newrow["NM_ACHTEM"] = work["NM_ACHTEM"];
                        newrow["NM_ACITEM"] = work["NM_ACITEM"];
                        newrow["CD_ACHTEM"] = work["CD_ACHTEM"];
                        newrow["CD_ACITEM"] = work["CD_ACITEM"];
                        newrow["ID_ACCEPT"] = work["ID_ACCEPT"];
                        newrow["NM_ACCEPT"] = work["NM_ACCEPT"];
                        newrow["LN_PARTNER"] = work["LN_PARTNER"];
                        newrow["A03"] = work["A03"];
                        newrow["A04"] = work["A04"];
                        newrow["A05"] = work["A05"];
                        newrow["A09"] = work["A09"];
                        newrow["DT_START"] = work["DT_START"];
                        newrow["CD_MNG"] = work["CD_MNG"];
                        newrow["TP_TAX"] = work["TP_TAX"];
                        newrow["NM_FUND"] = work["NM_FUND"];
                        newrow["CD_CARD"] = work["CD_CARD"];
                        newrow["NM_PUMM"] = work["NM_PUMM"];
                        newrow["BAN_MNG1"] = work["BAN_MNG1"];
                        newrow["BAN_NM_MNG1"] = work["BAN_NM_MNG1"];
                        // For a group of several lines, the note becomes the fixed text and AM_DR
                        // and AM_CR become sums over the same filter as the Select. The break then
                        // leaves the loop, so management columns 1 to 8 are never copied for that
                        // group. Example: debit lines of 100 and 50 give AM_DR 150.
                        if (rows.Length > 1)
                        {
                            newrow["NM_NOTE"] = "부표전표";
                            newrow["AM_DR"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_DR)", "CD_ACCT = '" + row["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + row["NO_DOCU"].ToString() + "' AND BAN_NM_MNG1 = '" + row["BAN_NM_MNG1"].ToString().Replace("'", "''") + "'"));
                            newrow["AM_CR"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_CR)", "CD_ACCT = '" + row["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + row["NO_DOCU"].ToString() + "' AND BAN_NM_MNG1 = '" + row["BAN_NM_MNG1"].ToString().Replace("'", "''") + "'"));
                            break;
                        }


                        // Reached only when the group has exactly one line, so that line's own
                        // note, amounts and its CD_MNG, NM_MNG, NM_MNGD and NM_CD_MNGD columns 1
                        // to 8 fill the row.
                        newrow["NM_NOTE"] = work["NM_NOTE"];
                        newrow["AM_DR"] = work["AM_DR"];
                        newrow["AM_CR"] = work["AM_CR"];

                        for (int i = 1; i <= 8; i++)
                        {
                            newrow["CD_MNG" + i.ToString()] = work["CD_MNG" + i.ToString()];
                            newrow["NM_MNG" + i.ToString()] = work["NM_MNG" + i.ToString()];
                            newrow["NM_MNGD" + i.ToString()] = work["NM_MNGD" + i.ToString()];
                            newrow["NM_CD_MNGD" + i.ToString()] = work["NM_CD_MNGD" + i.ToString()];
                        }
                    }
                    dt.Rows.Add(newrow);
                }
                else
                {
                    // Same copy as the "Y" branch, but the match covers account and document only,
                    // and BAN_MNG1 and BAN_NM_MNG1 are not written to the output row.
                    newrow = dt.NewRow();
                    rows = this.dtSourceDocu.Select("CD_ACCT = '" + D.GetString(row["CD_ACCT"]) + "' AND NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'");
                    foreach (DataRow ro in rows)
                    {
                        DataRow work = ro;
                        newrow["TITLE"] = work["TITLE"];
                        newrow["전표구분"] = work["전표구분"];
                        newrow["CD_ACCT"] = work["CD_ACCT"];
                        newrow["NM_ACCT"] = work["NM_ACCT"];
                        newrow["NM_PC"] = work["NM_PC"];
                        newrow["NO_DOCU"] = work["NO_DOCU"];
                        newrow["DT_WRITE"] = work["DT_WRITE"];
                        newrow["NM_DEPT"] = work["NM_DEPT"];
                        newrow["NM_WRITE"] = work["NM_WRITE"];
                        newrow["DT_ACCT"] = work["DT_ACCT"];
                        newrow["ST_DOCU"] = work["ST_DOCU"];
                        newrow["NO_ACCT"] = work["NO_ACCT"];
                        newrow["NM_ACHTEM"] = work["NM_ACHTEM"];
                        newrow["NM_ACITEM"] = work["NM_ACITEM"];
                        newrow["CD_ACHTEM"] = work["CD_ACHTEM"];
                        newrow["CD_ACITEM"] = work["CD_ACITEM"];
                        newrow["ID_ACCEPT"] = work["ID_ACCEPT"];
                        newrow["NM_ACCEPT"] = work["NM_ACCEPT"];
                        newrow["LN_PARTNER"] = work["LN_PARTNER"];
                        newrow["A03"] = work["A03"];
                        newrow["A04"] = work["A04"];
                        newrow["A05"] = work["A05"];
                        newrow["A09"] = work["A09"];
                        newrow["DT_START"] = work["DT_START"];
                        newrow["CD_MNG"] = work["CD_MNG"];
                        newrow["TP_TAX"] = work["TP_TAX"];
                        newrow["NM_FUND"] = work["NM_FUND"];
                        newrow["CD_CARD"] = work["CD_CARD"];
                        newrow["NM_PUMM"] = work["NM_PUMM"];
                        if (rows.Length > 1)
                        {
                            newrow["NM_NOTE"] = "부표전표";
                            // These sums use the same account-and-document filter as the Select
                            // above, so the totals cover exactly the lines the group matched.
                            newrow["AM_DR"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_DR)", "CD_ACCT = '" + row["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + row["NO_DOCU"].ToString() + "'"));
                            newrow["AM_CR"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_CR)", "CD_ACCT = '" + row["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + row["NO_DOCU"].ToString() + "'"));
                            break;
                        }


                        newrow["NM_NOTE"] = work["NM_NOTE"];
                        newrow["AM_DR"] = work["AM_DR"];
                        newrow["AM_CR"] = work["AM_CR"];

                        for (int i = 1; i <= 8; i++)
                        {
                            newrow["CD_MNG" + i.ToString()] = work["CD_MNG" + i.ToString()];
                            newrow["NM_MNG" + i.ToString()] = work["NM_MNG" + i.ToString()];
                            newrow["NM_MNGD" + i.ToString()] = work["NM_MNGD" + i.ToString()];
                            newrow["NM_CD_MNGD" + i.ToString()] = work["NM_CD_MNGD" + i.ToString()];
                        }
                    }
                    dt.Rows.Add(newrow);
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns every individual line of a document/account group that has more than one line,
        /// in the DataSchema layout plus BAN_MNG1. Each line is tagged with its group's total in
        /// AM_SUM, and single-line groups produce no rows. The source table is only read.
        /// </summary>
        internal DataTable AcctSetting2()
        {
            //대표계정 뽑기
            DataTable dt = this.DataSchema();
            dt.Columns.Add("BAN_MNG1", typeof(string));
            DataView SourceView = this.dtSourceDocu.DefaultView;
            // Groups here use four columns and leave out BAN_NM_MNG1.
            DataTable retDt = SourceView.ToTable(true, new string[] { "NO_DOCU", "CD_ACCT", "YN_BAN", "BAN_MNG1"});
            // Equal counts mean every source row is its own group, so no group can have more than
            // one line. The early exit returns an empty copy of the schema, because Clone copies
            // columns but no rows.
            if (this.dtSourceDocu.Rows.Count == retDt.Rows.Count) return dt.Clone();

            DataRow newrow = null;
            DataRow[] rows = null;
            foreach (DataRow row in retDt.Rows)
            {
                // Only a YN_BAN of exactly "N" matches on account and document alone; any other
                // value, "Y" or empty included, goes to the BAN_MNG1 match below.
                if (D.GetString(row["YN_BAN"]) == "N")
                {
                    rows = this.dtSourceDocu.Select("CD_ACCT = '" + D.GetString(row["CD_ACCT"]) + "' AND NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'");

                    // Single-line groups add nothing to the result.
                    if (rows.Length > 1)
                    {
                        foreach (DataRow ro in rows)
                        {
                            DataRow work = ro;
                            newrow = dt.NewRow();
                            newrow["CD_ACCT"] = work["CD_ACCT"];
                            newrow["NM_ACCT"] = work["NM_ACCT"];
                            newrow["NM_ACHTEM"] = work["NM_ACHTEM"];
                            newrow["NM_ACITEM"] = work["NM_ACITEM"];
                            newrow["NO_DOCU"] = work["NO_DOCU"];
                            newrow["AM_DR"] = work["AM_DR"];
                            newrow["AM_CR"] = work["AM_CR"];
                            newrow["NM_NOTE"] = work["NM_NOTE"];
                            newrow["DT_ACCT"] = work["DT_ACCT"];
                            newrow["NO_ACCT"] = work["NO_ACCT"];
                            for (int i = 1; i <= 8; i++)
                            {
                                newrow["CD_MNG" + i.ToString()] = work["CD_MNG" + i.ToString()];
                                newrow["NM_MNG" + i.ToString()] = work["NM_MNG" + i.ToString()];
                                newrow["NM_MNGD" + i.ToString()] = work["NM_MNGD" + i.ToString()];
                                newrow["NM_CD_MNGD" + i.ToString()] = work["NM_CD_MNGD" + i.ToString()];
                            }

                            // AM_SUM adds the group's debit sum to its credit sum, so every line
                            // of the group carries the same total. Example: lines of 100 debit and
                            // 50 credit give 150 on both lines.
                            newrow["AM_SUM"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_DR)", "CD_ACCT = '" + row["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + row["NO_DOCU"].ToString() + "'"))
                                 + D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_CR)", "CD_ACCT = '" + row["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + row["NO_DOCU"].ToString() + "'"));

                            newrow["LN_PARTNER"] = work["LN_PARTNER"];
                            newrow["A03"] = work["A03"];
                            newrow["A04"] = work["A04"];
                            newrow["A05"] = work["A05"];
                            newrow["A09"] = work["A09"];
                            newrow["DT_START"] = work["DT_START"];
                            newrow["CD_MNG"] = work["CD_MNG"];
                            newrow["TP_TAX"] = work["TP_TAX"];
                            newrow["NM_FUND"] = work["NM_FUND"];
                            newrow["CD_CARD"] = work["CD_CARD"];
                            dt.Rows.Add(newrow);
                        }

                    }

                }
                else
                {
                    // This branch narrows both the match and the AM_SUM sums to the same BAN_MNG1,
                    // and also copies BAN_MNG1 onto each output line.
                    rows = this.dtSourceDocu.Select("CD_ACCT = '" + D.GetString(row["CD_ACCT"]) + "' AND NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "' AND BAN_MNG1 = '" + D.GetString(row["BAN_MNG1"]) + "'");


                    if (rows.Length > 1)
                    {
                        foreach (DataRow ro in rows)
                        {
                            DataRow work = ro;
                            newrow = dt.NewRow();
                            newrow["CD_ACCT"] = work["CD_ACCT"];
                            newrow["NM_ACCT"] = work["NM_ACCT"];
                            newrow["NM_ACHTEM"] = work["NM_ACHTEM"];
                            newrow["NM_ACITEM"] = work["NM_ACITEM"];
                            newrow["NO_DOCU"] = work["NO_DOCU"];
                            newrow["AM_DR"] = work["AM_DR"];
                            newrow["AM_CR"] = work["AM_CR"];
                            newrow["NM_NOTE"] = work["NM_NOTE"];
                            newrow["DT_ACCT"] = work["DT_ACCT"];
                            newrow["NO_ACCT"] = work["NO_ACCT"];
                            for (int i = 1; i <= 8; i++)
                            {
                                newrow["CD_MNG" + i.ToString()] = work["CD_MNG" + i.ToString()];
                                newrow["NM_MNG" + i.ToString()] = work["NM_MNG" + i.ToString()];
                                newrow["NM_MNGD" + i.ToString()] = work["NM_MNGD" + i.ToString()];
                                newrow["NM_CD_MNGD" + i.ToString()] = work["NM_CD_MNGD" + i.ToString()];
                            }

                            newrow["AM_SUM"] = D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_DR)", "CD_ACCT = '" + row["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + row["NO_DOCU"].ToString() + "' AND BAN_MNG1 = '" + row["BAN_MNG1"].ToString() + "'"))
                                 + D.GetDecimal(this.dtSourceDocu.Compute("SUM(AM_CR)", "CD_ACCT = '" + row["CD_ACCT"].ToString() + "' AND NO_DOCU = '" + row["NO_DOCU"].ToString() + "' AND BAN_MNG1 = '" + row["BAN_MNG1"].ToString() + "'"));

                            newrow["LN_PARTNER"] = work["LN_PARTNER"];
                            newrow["A03"] = work["A03"];
                            newrow["A04"] = work["A04"];
                            newrow["A05"] = work["A05"];
                            newrow["A09"] = work["A09"];
                            newrow["DT_START"] = work["DT_START"];
                            newrow["CD_MNG"] = work["CD_MNG"];
                            newrow["TP_TAX"] = work["TP_TAX"];
                            newrow["NM_FUND"] = work["NM_FUND"];
                            newrow["CD_CARD"] = work["CD_CARD"];
                            newrow["BAN_MNG1"] = work["BAN_MNG1"];
                            dt.Rows.Add(newrow);
                        }

                    }
                }

            }


            return dt;
        }

        /// <summary>
        /// Applies the same six-rows-per-page labelling as the method built on DocuSetting2, but to
        /// the rows returned by DocuSetting. A null from DocuSetting is returned unchanged.
        /// </summary>
        internal DataTable 리드코프전용()
        {
            int nLINENUM = 6;
            DataTable retDt = DocuSetting();
            if (retDt == null)
                    return null;
            else
            {
                if (!retDt.Columns.Contains("DG_SEQ_NUM")) retDt.Columns.Add("DG_SEQ_NUM", typeof(string));

                DataView v = this.dtSourceDocu.DefaultView;
                DataTable dt = v.ToTable(true, new string[] { "NO_DOCU" });
                foreach (DataRow row in dt.Rows)
                {
                    string Afilter = "NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'";
                    DataRow[] rows = retDt.Select(Afilter);
                    string nodocu = D.GetString(row["NO_DOCU"]);


                    // The page arithmetic matches the other paging method: 7 rows give 7 / 6 + 1 =
                    // 2 pages, so indexes 0 to 5 get "1/2" and index 6 gets "2/2".
                    int lineCount = rows.Length;
                    if (rows.Length < nLINENUM)
                        lineCount = 1;
                    else if (rows.Length % nLINENUM == 0)
                        lineCount = rows.Length / nLINENUM;
                    else
                        lineCount = rows.Length / nLINENUM + 1;

                    int nPage = 1;
                    for (int i = 0; i < rows.Length; i++)
                    {
                        if (i >= nLINENUM && i % nLINENUM == 0) nPage++;
                        rows[i]["DG_SEQ_NUM"] = D.GetString(nPage) + "/" + D.GetString(lineCount);
                    }
                }
                return retDt;
            }
        }

    }

}
