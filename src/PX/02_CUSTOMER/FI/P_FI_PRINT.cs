/*
 * Prepares accounting-document rows held in DataTables for printing. Most helpers find the lines
 * of a document with DataTable.Select on NO_DOCU (often also CD_BIZPLAN and NM_BGACCT) sorted by
 * NO_DOLINE, so the lowest line of a group is treated as its first. They total amounts per
 * document, fetch budget figures through stored procedures, and copy matching rows from side
 * tables into the main rows. They also lay debit and credit lines side by side, split documents
 * into numbered pages, and pad them with blank rows. The instance keeps running state between
 * calls, so the running-total helpers need a group's lines in NO_DOLINE order on one instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.Windows.Print;
using Duzon.ERPU;
using static Duzon.ERPU.MA;

namespace account {
	/// <summary>
	/// 전표출력 관련 helper class
	/// </summary>
	internal class R_FI_DOCU_METHOD {
		/// <summary>
		/// Set by each DataTable-based GetDrCrTable overload to the side with more lines, with 차변
		/// on a tie. In GetDrCrTable2 and GetDrCrTable3 it is overwritten per document, so after
		/// the call it reflects only the last document handled.
		/// </summary>
		internal 차대기준 _차대기준;
		/// <summary>
		/// Document numbers already split by 테이블쪼개기. The list is never cleared, so a later call on
		/// the same instance skips every document recorded here.
		/// </summary>
		private List<string> listPk = new List<string>();
		/// <summary>
		/// Running remainder carried by ModifyAmjan from one line of a NO_DOCU/CD_BIZPLAN/NM_BGACCT
		/// group to the next. It is reset when the group's first line is processed.
		/// </summary>
		private decimal am_jan = 0;
		/// <summary>
		/// Same running remainder as am_jan, but for ModifyAmjan2. Keeping it separate lets both
		/// methods run over the same lines without disturbing each other.
		/// </summary>
		private decimal am_jan2 = 0;
		/// <summary>
		/// Running accumulation for ModifyAmacc. It restarts on a group's first line and grows on
		/// each later line of a multi-line group.
		/// </summary>
		private decimal am_acc = 0;

		public R_FI_DOCU_METHOD() { }
		#region ☆ 공용 Method

		#region 전표 전용 method

		#region -> 합계Dictionary 구하기
		/// <summary>
		/// table을 전표번호(no_docu)로 Grouping 한다음 특정 Column들의 전표별 합계를 구함
		/// </summary>
		/// <param name="table">대상 테이블</param>
		/// <param name="keyColumn">전표번호 Column</param>
		/// <param name="sumColumns">SUM을 건별로 구할 Column들</param>
		/// <returns></returns>
		internal Dictionary<string, decimal[]> GetSum(DataTable table, string keyColumn, bool IS부가세금액, params string[] sumColumns)
        {
            // Each distinct key gets one decimal array with a slot per entry of sumColumns, in
            // that order. Example with two sum columns: rows A(10,1), A(5,2) and B(7,0) give
            // A→[15,3] and B→[7,0].
            Dictionary<string, decimal[]> ret = new Dictionary<string, decimal[]>();
            // The sort stays on the table's DefaultView after the call. Later DefaultView.ToTable
            // calls on the same table therefore see rows in key order.
            table.DefaultView.Sort = keyColumn + " ASC";

            decimal[] arrSum;
			string key;

			foreach (DataRow row in table.Rows)
			{
				// Rows whose key column yields the same string share one accumulator array.
				key = D.GetString(row[keyColumn]);

				if (!ret.ContainsKey(key))
				{
					arrSum = new decimal[sumColumns.Length];
					ret.Add(key, arrSum);
				}
				arrSum = ret[key];

				// When IS부가세금액 is false, every row adds to its key. When it is true, only rows
				// whose CD_RELATION is "30" or "31" contribute, and the table must then have a
				// CD_RELATION column. The array is created before this test, so a key whose rows
				// are all filtered out still appears, with zeros.
				if (!IS부가세금액)
				{
                    for (int i = 0; i < sumColumns.Length; i++)
					{
						arrSum[i] += D.GetDecimal(GetValueInDataRow(row, sumColumns[i]));
					}
				}
				else
				{
                    for (int i = 0; i < sumColumns.Length; i++)
					{
						if ((D.GetString(row["CD_RELATION"]) == "30") || (D.GetString(row["CD_RELATION"]) == "31"))
						{
							arrSum[i] += D.GetDecimal(GetValueInDataRow(row, sumColumns[i]));
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Returns the raw cell with no conversion. An unknown column name makes the DataRow
		/// indexer throw an ArgumentException.
		/// </summary>
		internal object GetValueInDataRow(DataRow row, string column)
		{
			return row[column];
		}

        /// <summary>
        /// Returns AM_ACTSUM for the budget group of dr (same NO_DOCU, CD_BIZPLAN and NM_BGACCT).
        /// For a single-line group it reads the value from that line. For a multi-line group it
        /// queries dtDITSearch with the first line's DT_ACCT and CD_BGACCT and reads the first
        /// returned row whose CD_BACCT equals that CD_BGACCT.
        /// </summary>
        internal decimal ModifyActsum(DataTable DtSourceDocu, DataRow dr)
        {
            DataTable dt = DtSourceDocu;
            // Values are wrapped in single quotes in the filter. Sorting by NO_DOCU and then
            // NO_DOLINE makes dr2[0] the lowest-numbered line of the group.
            DataRow[] dr2 = dt.Select
                ("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_BIZPLAN = '" +
                D.GetString(dr["CD_BIZPLAN"]) + "' AND NM_BGACCT = '" +
                D.GetString(dr["NM_BGACCT"]) + "'", "NO_DOCU, NO_DOLINE ASC");

            if (dr2 == null)
                return 0;
            else if (dr2.Length > 1)
            {
                //복수품의(중복월액) 예산 월액, 수시예산 월액
                DataTable dt3 = dtDITSearch(D.GetString(dr2[0]["DT_ACCT"]), D.GetString(dr2[0]["CD_BGACCT"]));
                if (dt3 != null)
                {
                    DataRow[] dr3 = dt3.Select("CD_BACCT = '" + D.GetString(dr2[0]["CD_BGACCT"]) + "'");
                    // The direct (decimal) cast needs a boxed decimal in AM_ACTSUM. A DBNull or
                    // another numeric type would raise InvalidCastException.
                    return (decimal)dr3[0]["AM_ACTSUM"];
                }
                else
                    return 0;
            }
            else
                return (decimal)dr2[0]["AM_ACTSUM"];
        }

        /// <summary>
        /// Unlike ModifyActsum, this version goes to dtDITSearch whenever at least one line
        /// matches, even a single one. It returns 0 when nothing matches or the procedure returns
        /// no rows.
        /// </summary>
        internal decimal ModifyActsum2(DataTable DtSourceDocu, DataRow dr)
        {
            DataTable dt = DtSourceDocu;
            DataRow[] dr2 = dt.Select
                ("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_BIZPLAN = '" +
                D.GetString(dr["CD_BIZPLAN"]) + "' AND NM_BGACCT = '" +
                D.GetString(dr["NM_BGACCT"]) + "'", "NO_DOCU, NO_DOLINE ASC");

            if (dr2 == null || dr2.Length == 0)
                return 0;
            else
            {
                DataTable dt3 = dtDITSearch(D.GetString(dr2[0]["DT_ACCT"]), D.GetString(dr2[0]["CD_BGACCT"]));
                if (dt3 != null && dt3.Rows.Count > 0)
                {
                    DataRow[] dr3 = dt3.Select("CD_BACCT = '" + D.GetString(dr2[0]["CD_BGACCT"]) + "'");
                    return (decimal)dr3[0]["AM_ACTSUM"];
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Calls UP_FI_DOCU_PRINT_DIT with the logged-in company code, the accounting date and the
        /// budget account code, passed in that order. The result's DataValue is cast to DataTable.
        /// </summary>
        internal DataTable dtDITSearch(string 회계일자, string 예산계정코드)
        {
            SpInfo sp = new SpInfo();
            sp.SpNameSelect = "UP_FI_DOCU_PRINT_DIT";

            sp.SpParamsSelect = new object[]
            {
                Global.MainFrame.LoginInfo.CompanyCode,
                회계일자,
                예산계정코드
            };

            return (DataTable)((ResultData)Global.MainFrame.FillDataTable(sp)).DataValue;
        }

        /// <summary>
        /// Returns AM_JSUM from UP_FI_DOCU_PRINT_DIT2 only when that procedure returns exactly one
        /// row. It returns 0 when the row has no CD_BGACCT, when the result is null or empty, and
        /// when more than one row comes back.
        /// </summary>
        internal decimal ModifyJsum(DataRow dr)
        {
            if (D.GetString(dr["CD_BGACCT"]) == string.Empty)
                return 0;
            
            string sp = "UP_FI_DOCU_PRINT_DIT2";

            DataTable dt = DBHelper.GetDataTable(sp, new object[]{ Global.MainFrame.LoginInfo.CompanyCode,
                                                            D.GetString(dr["DT_ACCT"]),
                                                            D.GetString(dr["CD_BGACCT"])});

            if (dt == null || dt.Rows.Count == 0 || dt.Rows.Count > 1)
                return 0;
            else
                return D.GetDecimal(dt.Rows[0]["AM_JSUM"]);            
        }

        internal object ModifyAmacc(DataTable DtSourceDocu, DataRow dr, decimal am_jsum)
        {
            decimal ii = 0;
            DataTable dt = DtSourceDocu;

            DataRow[] dr2 = dt.Select
                ("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_BIZPLAN = '" +
                D.GetString(dr["CD_BIZPLAN"]) + "' AND NM_BGACCT = '" +
                D.GetString(dr["NM_BGACCT"]) + "'", "NO_DOCU, NO_DOLINE ASC");

            // ii holds the lowest NO_DOLINE of the group, or 0 when no line matches. A 0 can never
            // equal a real first line, so the reset branch is not taken.
            if (dr2 != null && dr2.Length != 0)
                ii = D.GetDecimal(dr2[0]["NO_DOLINE"]);

            if (dr2 != null && dr2.Length > 1)
            {
                // Reaching the group's first line restarts the accumulation from am_jsum plus this
                // line's amount. This is why callers must feed lines in NO_DOLINE order on one
                // instance.
                if (ii == (decimal)dr["NO_DOLINE"])
                {
                    am_acc = am_jsum + D.GetDecimal(dr["AM_AMT"]);
                    return am_acc;
                }
                else
                {
                    am_acc = am_acc + am_jsum + D.GetDecimal(dr["AM_AMT"]);
                    return am_acc;
                }
            }
            else
                return (am_jsum + D.GetDecimal(dr["AM_AMT"]));
        }

        internal decimal ModifyAmjan(DataTable DtSourceDocu, DataRow dr, decimal AM_ACC)
        {
            decimal ii = 0;
            DataTable dt = DtSourceDocu;
            DataRow[] dr2 = dt.Select
                ("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_BIZPLAN = '" +
                D.GetString(dr["CD_BIZPLAN"]) + "' AND NM_BGACCT = '" +
                D.GetString(dr["NM_BGACCT"]) + "'", "NO_DOCU, NO_DOLINE ASC");

            if (dr2 != null && dr2.Length != 0)
                ii = (decimal)dr2[0]["NO_DOLINE"];

            if (dr2 != null && dr2.Length > 1)
            {
                if (ii == (decimal)dr["NO_DOLINE"])
                {
                    am_jan = (decimal)dr2[0]["AM_ACTSUM"] - AM_ACC;
                    return am_jan;
                }
                else
                {
                    am_jan = am_jan - (decimal)dr["AM_AMT"];
                    return am_jan;
                }
            }
            else if (dr2 != null && dr2.Length != 0)
                return (decimal)dr2[0]["AM_ACTSUM"] - AM_ACC;
            else
                return AM_ACC;

        }

        /// <summary>
        /// Same stepping as ModifyAmjan, but the starting figure is the caller's NEW_AM_ACTSUM
        /// instead of the first line's AM_ACTSUM. The state lives in am_jan2.
        /// </summary>
        internal decimal ModifyAmjan2(DataTable DtSourceDocu, DataRow dr, decimal NEW_AM_ACTSUM, decimal AM_ACC)
        {
            decimal ii = 0;
            DataTable dt = DtSourceDocu;
            DataRow[] dr2 = dt.Select
                ("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_BIZPLAN = '" +
                D.GetString(dr["CD_BIZPLAN"]) + "' AND NM_BGACCT = '" +
                D.GetString(dr["NM_BGACCT"]) + "'", "NO_DOCU, NO_DOLINE ASC");

            if (dr2 != null && dr2.Length != 0)
                ii = (decimal)dr2[0]["NO_DOLINE"];

            if (dr2 != null && dr2.Length > 1)
            {
                if (ii == (decimal)dr["NO_DOLINE"])
                {
                    am_jan2 = NEW_AM_ACTSUM - AM_ACC;
                    return am_jan2;
                }
                else
                {
                    am_jan2 = am_jan2 - (decimal)dr["AM_AMT"];
                    return am_jan2;
                }
            }
            else if (dr2 != null && dr2.Length != 0)
                return NEW_AM_ACTSUM - AM_ACC;
            else
                return AM_ACC;

        }

        internal decimal ModifyJsum_NSU(DataTable DtSourceDocu, DataRow dr)
        {
            DataTable dt = DtSourceDocu;
            DataRow[] dr2 = dt.Select
                ("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "' AND CD_BIZPLAN = '" +
                D.GetString(dr["CD_BIZPLAN"]) + "' AND NM_BGACCT = '" +
                D.GetString(dr["NM_BGACCT"]) + "'", "NO_DOCU, NO_DOLINE ASC");

            // With no matching group, dr's own AM_JSUM is used.
            if (dr2 == null || dr2.Length == 0)
                return D.GetDecimal(dr["AM_JSUM"]);
            else
            {
                decimal ret = D.GetDecimal(dr2[0]["AM_JSUM"]);
                foreach (DataRow t in dr2)
                {
                    if (D.GetInt(t["NO_DOLINE"]) == D.GetInt(dr["NO_DOLINE"]))
                        return ret;
                    else
                        ret += D.GetDecimal(t["AM_AMT"]);
                }
                // Reached only when dr's NO_DOLINE is not among the group's lines.
                return 0;
            }
        }

        /// <summary>
        /// Builds one text block for dr's document. It starts with dr's NM_PUMM when that is
        /// non-empty, then adds each non-empty NM_NOTE of the document's lines in Select order.
        /// Each piece is followed by a blank line (two CRLF pairs). An empty or null source table
        /// returns "" even when dr has NM_PUMM.
        /// </summary>
        internal string GetPumnNotes(DataTable DtSourceDocu, DataRow row)
        {
            if (DtSourceDocu == null || DtSourceDocu.Rows.Count == 0)
                return "";

            string ret = "";
            DataRow[] drs = DtSourceDocu.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'");

            if (D.GetString(row["NM_PUMM"]) != string.Empty)
                ret = D.GetString(row["NM_PUMM"]) + "\r\n\r\n";

            foreach (DataRow t in drs)
            {
                if (D.GetString(t["NM_NOTE"]) == string.Empty)
                    continue;

                ret += D.GetString(t["NM_NOTE"]);
                ret += "\r\n\r\n";
            }
            return ret;
        }

        /// <summary>
        /// Joins the non-empty NM_BUDGET values of every line in dr's document. Each value is
        /// followed by two CRLF pairs, including the last one. An empty or null table returns "".
        /// </summary>
        internal string GetNmBudgets(DataTable DtSourceDocu, DataRow dr)
        {
            if (DtSourceDocu == null || DtSourceDocu.Rows.Count == 0)
                return "";

            DataRow[] drs = DtSourceDocu.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
            string ret = "";
            foreach (DataRow t in drs)
            {
                if (D.GetString(t["NM_BUDGET"]) == string.Empty)
                    continue;
                ret += D.GetString(t["NM_BUDGET"]) + "\r\n\r\n";
            }
            return ret;
        }

        /// <summary>
        /// Counts +1 for each line of dRow's document with TP_DRCR "1" and −1 for every other line.
        /// Example: three "1" lines and two "2" lines give 1. The document number is always read
        /// from dRow.
        /// </summary>
        internal int 제좌(DataTable DtSourceDocu, string no_docu, DataRow dRow)
        {
            int ret = 0;
            no_docu = D.GetString(dRow["NO_DOCU"]);
            DataRow[] drs = DtSourceDocu.Select("NO_DOCU = '" + no_docu + "'");
            if (drs != null && drs.Length != 0)
            {
                foreach (DataRow t in drs)
                    ret += D.GetString(t["TP_DRCR"]) == "1" ? 1 : -1;
            }
            return ret;
        }

        /// <summary>
        /// 관리항목중에서 제외할 항목에 대해서 표준관리항목 컬럼을 공백처리
        /// </summary>
        /// <param name="row">대상 Row</param>
        /// <param name="제회관리항목">제외할 관리항목</param>
        internal ArrayListExt GetMNGD(DataRow row, string[] 제회관리항목)
        {
            // 제외할 관리항목에 따른 처리
            ArrayListExt tmp = new ArrayListExt();
            // Scans management slots 1 to 8. It blanks NM_MNGDi in the row itself when CD_MNGi
            // equals any of the first five excluded codes, so the array needs at least five
            // elements. It then collects the non-empty names in slot order.
            for (int i = 1; i <= 8; i++)
            {
                if (D.GetString(row["CD_MNG" + i.ToString()]) == 제회관리항목[0]
                    || D.GetString(row["CD_MNG" + i.ToString()]) == 제회관리항목[1]
                    || D.GetString(row["CD_MNG" + i.ToString()]) == 제회관리항목[2]
                    || D.GetString(row["CD_MNG" + i.ToString()]) == 제회관리항목[3]
                    || D.GetString(row["CD_MNG" + i.ToString()]) == 제회관리항목[4])
                    row["NM_MNGD" + i.ToString()] = string.Empty;

                // Only names left after exclusion are collected. A blanked slot is therefore
                // skipped, but the row keeps the blanked value.
                if (row["NM_MNGD" + i.ToString()] != null && D.GetString(row["NM_MNGD" + i.ToString()]) != string.Empty)
                    tmp.Add(row["NM_MNGD" + i.ToString()]);
            }
            return tmp;
        }

        /// <summary>
        /// row에서 특정 관리항목 값을 제외하고 대입시킨다.
        /// </summary>
        /// <param name="row">대상 row</param>
        /// <param name="제외관리항목들">제외할 관리항목</param>
        /// <returns></returns>
        internal List<string> GetMNGD(DataRow row, List<string> 제외관리항목들)
        {
            List<string> ret = new List<string>();
            // Same as the array overload but accepts any number of excluded codes and returns the
            // names as strings. The row is modified in place.
            for (int i = 1; i <= 8; i++)
            {
                foreach (string 항목 in 제외관리항목들.ToArray())
                {
                    if (D.GetString(row["CD_MNG" + i.ToString()]) == 항목)
                        row["NM_MNGD" + i.ToString()] = string.Empty;
                }

                if (row["NM_MNGD" + i.ToString()] != null && D.GetString(row["NM_MNGD" + i.ToString()]) != string.Empty)
                    ret.Add(D.GetString(row["NM_MNGD" + i.ToString()]));
            }
            return ret;
        }

        /// <summary>
        /// Exclusion runs first, then codes listed in 코드관리항목들 get CD_MNGDi prefixed to their name.
        /// Example: CD_MNGD "A01" and NM_MNGD "Cash" become "A01Cash". A code in both lists ends up
        /// as the code text alone, because its name was already blanked.
        /// </summary>
        internal List<string> GetMNGD(DataRow row, List<string> 제외관리항목들, List<string> 코드관리항목들)
        {
            List<string> ret = new List<string>();
            for (int i = 1; i <= 8; i++)
            {
                foreach (string 항목 in 제외관리항목들.ToArray())
                {
                    if (D.GetString(row["CD_MNG" + i.ToString()]) == 항목)
                        row["NM_MNGD" + i.ToString()] = string.Empty;
                }

                // A null code list skips prefixing. The method then behaves like the two-argument
                // overload.
                if (코드관리항목들 != null)
                {
                    foreach (string 항목 in 코드관리항목들.ToArray())
                    {
                        if (D.GetString(row["CD_MNG" + i.ToString()]) == 항목)
                            row["NM_MNGD" + i.ToString()] = D.GetString(row["CD_MNGD" + i.ToString()]) + D.GetString(row["NM_MNGD" + i.ToString()]);
                    }
                }

                if (row["NM_MNGD" + i.ToString()] != null && D.GetString(row["NM_MNGD" + i.ToString()]) != string.Empty)
                    ret.Add(D.GetString(row["NM_MNGD" + i.ToString()]));
            }
            return ret; ;
        }

        /// <summary>
        /// Copies NM_MNGi into CD_MNGDi for the first slot whose CD_MNGi matches and stops there.
        /// The row is left unchanged when no slot matches.
        /// </summary>
        internal void SetMNMNG(DataRow dr, string 관리항목)
        {
            for (int i = 1; i <= 8; i++)
            {
                if (D.GetString(dr["CD_MNG" + i.ToString()]) == 관리항목)
                {
                    dr["CD_MNGD" + i.ToString()] = dr["NM_MNG" + i.ToString()];
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the first non-empty value of the column in array order, or an empty string when
        /// every row is empty or the array has no rows.
        /// </summary>
        internal string GetFirstData(DataRow[] drs, string 컬럼명)
        {
            string ret = string.Empty;
            foreach (DataRow row in drs)
            {
                if (D.GetString(row[컬럼명]) != string.Empty)
                {
                    ret = D.GetString(row[컬럼명]);
                    return ret;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads colName from the lowest-NO_DOLINE line of the document on side 차대. It selects from
        /// dview.Table, so any RowFilter or Sort on the view itself plays no part. With no line it
        /// returns a boxed 0m, so callers receive either that decimal or the column's own type.
        /// </summary>
        internal object GetDataDtGroup(DataView dview, string no_docu, string 차대, string colName)
        {
            DataRow[] drs = dview.Table.Select("NO_DOCU ='" + no_docu + "'" + " AND TP_DRCR = '" + 차대 + "'", "NO_DOLINE ASC");
            if (drs == null || drs.Length == 0)
                return 0m;
            else
                return drs[0][colName];
        }

        /// <summary>
        /// Returns the first non-empty colName value in NO_DOLINE order. It returns a boxed 0m when
        /// the document has no lines and string.Empty when lines exist but all are empty.
        /// </summary>
        internal object GetDataDtGroup2(DataView dview, string no_docu, string colName)
        {
            DataRow[] drs = dview.Table.Select("NO_DOCU ='" + no_docu + "'", "NO_DOLINE ASC");
            if (drs == null || drs.Length == 0)
                return 0m;
            else
            {
                foreach (DataRow dr in drs)
                {
                    if (D.GetString(dr[colName]) == string.Empty)
                        continue;
                    else
                        return dr[colName];
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Sums colName over all lines of the document. It returns 0m as an object when there are
        /// none.
        /// </summary>
        internal object GetDataDtGroupAm(DataView dview, string no_docu, string colName)
        {
            DataRow[] drs = dview.Table.Select("NO_DOCU ='" + no_docu + "'", "NO_DOLINE ASC");
            if (drs == null || drs.Length == 0)
                return 0m;
            else
            {
                decimal ret = 0;
                foreach (DataRow dr in drs)
                    ret += D.GetDecimal(dr[colName]);
                return ret;
            }
        }

        /// <summary>
        /// Same summing, but with a caller-built filter. The sort on NO_DOLINE still requires dt to
        /// have that column.
        /// </summary>
        internal object GetDataDtGroupAm(DataTable dt, string filter, string colName)
        {
            DataRow[] drs = dt.Select(filter, "NO_DOLINE ASC");
            if (drs == null || drs.Length == 0)
                return 0m;
            else
            {
                decimal ret = 0;
                foreach (DataRow dr in drs)
                    ret += D.GetDecimal(dr[colName]);
                return ret;
            }
        }

        /// <summary>
        /// True when any of the eight CD_MNG slots holds the code.
        /// </summary>
        internal bool IsCDMNG(DataRow row, string 관리항목)
        {
            for (int i = 1; i <= 8; i++)
            {
                if (D.GetString(row["CD_MNG" + i.ToString()]) == 관리항목)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The loop does not stop at a match, so position is the last matching slot, or 0 when none
        /// match. Example: matches in slots 2 and 5 give 5.
        /// </summary>
        internal void IsCDMNG(DataRow row, string CD_MNGX, out int position)
        {
            position = 0;
            for (int i = 1; i <= 8; i++)
            {
                if (D.GetString(row["CD_MNG" + i]) == CD_MNGX)
                    position = i;
            }
        }

        /// <summary>
        /// Returns NM_MNGD of the first matching slot, or an empty string when none match.
        /// </summary>
        internal string GetIsMNG(DataRow row, string 관리항목)
        {
            for (int i = 1; i <= 8; i++)
            {
                if (D.GetString(row["CD_MNG" + i.ToString()]) == 관리항목)
                    return D.GetString(row["NM_MNGD" + i.ToString()]);
            }
            return string.Empty;
        }
        #endregion

        #region -> Pipe

        /// <summary>
        /// Row에서 ColumnName을 지정해서 pipe를 붙혀 return한다. Datas.Length 9이상 시 메타등록을 해줘야 함.
        /// </summary>
        /// <param name="drs">대상 Row</param>
        /// <param name="ColumnName">Column명</param>
        /// <returns></returns>
        internal string GetDataPipe(DataRow[] drs, string ColumnName)
        {
            // Collects distinct values in first-seen order and passes them to D.GetStringPipe. Any
            // line with an empty value aborts the whole call with an exception.
            List<string> list = new List<string>();
            foreach (DataRow dr in drs)
            {
                if (D.GetString(dr[ColumnName]) == string.Empty)
                    throw new Exception("코드가 없습니다.GetDataPipe메서드.");

                if (!list.Contains(D.GetString(dr[ColumnName])))
                    list.Add(D.GetString(dr[ColumnName]));
            }
            return D.GetStringPipe(list.ToArray());
        }

        /// <summary>
        /// Joins the non-empty entries with the separator and strips the trailing separator.
        /// Example: {"a", "", "b"} with ", " gives "a, b". When every entry is empty the result is
        /// "".
        /// </summary>
        internal string GetEtc(string[] datas, string 구분자)
        {
            string ret = string.Empty;
            foreach (string data in datas)
            {
                if (data == string.Empty)continue;
                ret += data + 구분자;
            }
            if (ret.Length > 0)
                ret = ret.Substring(0, ret.Length - 구분자.Length);
            return ret;
        }
        /// <summary>
        /// Returns null both for an empty input and for one made only of separators. Otherwise
        /// empty pieces are dropped. Example: "a||b" split on "|" gives {"a", "b"}.
        /// </summary>
        internal string[] GetDataSplit(string val, string 구분자)
        {
            if (val == string.Empty)
                return null;
            else
            {
                string[] ret = val.Split(new string[] { 구분자 }, StringSplitOptions.RemoveEmptyEntries);
                if (ret == null || ret.Length == 0)
                    return null;
                else
                    return ret;
            }
        }
        #endregion

        #region -> Dataset Table Method
        /// <summary>
        /// Sums the two output parameters of UP_FI_DOCU_PRINT_ELTERA1 once per distinct
        /// CD_BUDGET/CD_BIZPLAN/CD_BGACCT combination. Lines with SORT_GUBUN "2" are skipped. The
        /// first six characters of DT_ACCT are sent, so that value must be at least six characters
        /// long.
        /// </summary>
        internal void GetMYTotal_ELTERA(DataRow[] drs, ref decimal AM_MTOTAL, ref decimal AM_YTOTAL)
        {
            // AM_ACTSUM : 월액합계, AM_STOP : 동결예산
            decimal am_mtotal = 0;
            decimal am_ytotal = 0;

            List<string> list = new List<string>();
            foreach (DataRow dr in drs)
            {
                if (D.GetString(dr["SORT_GUBUN"]) == "2")
                    continue;

                // Any line that is not skipped must carry all three codes. A missing one aborts
                // the call before any total is written back.
                if (D.GetString(dr["CD_BUDGET"]) == string.Empty)
                    throw new Exception("예산코드가 없습니다.GetMYTotal_KAHP메서드");
                if (D.GetString(dr["CD_BIZPLAN"]) == string.Empty)
                    throw new Exception("사업계획코드가 없습니다.GetMYTotal_KAHP메서드");
                if (D.GetString(dr["CD_BGACCT"]) == string.Empty)
                    throw new Exception("예산계정이 없습니다.GetMYTotal_KAHP메서드");

                if (list.Contains(D.GetString(dr["CD_BUDGET"]) + D.GetString(dr["CD_BIZPLAN"]) + D.GetString(dr["CD_BGACCT"])))
                    continue;

                SpInfo spInfo = new SpInfo();
                spInfo.SpNameSelect = "UP_FI_DOCU_PRINT_ELTERA1";

                spInfo.SpParamsSelect = new object[]
                {
                    Global.MainFrame.LoginInfo.CompanyCode
                    ,D.GetString(dr["CD_BUDGET"])
                    ,D.GetString(dr["CD_BIZPLAN"])
                    ,D.GetString(dr["CD_BGACCT"])
                    ,D.GetString(dr["DT_ACCT"]).Substring(0,6)
                    ,D.GetString(dr["TP_EPNOTE"])
                };

                ResultData rs = Global.MainFrame.FillDataTable(spInfo) as ResultData;
                // A null output parameter counts as zero for its total.
                am_mtotal += (rs.OutParamsSelect[0, 0]) == null ? 0 : D.GetDecimal(rs.OutParamsSelect[0, 0]);
                am_ytotal += (rs.OutParamsSelect[0, 1]) == null ? 0 : D.GetDecimal(rs.OutParamsSelect[0, 1]);
                list.Add(D.GetString(dr["CD_BUDGET"]) + D.GetString(dr["CD_BIZPLAN"]) + D.GetString(dr["CD_BGACCT"]));
            }

            // The ref arguments are written only after the whole loop completes. If an exception
            // is thrown part-way, the caller's values stay as they were.
            AM_MTOTAL = am_mtotal;
            AM_YTOTAL = am_ytotal;
        }

        /// <summary>
        /// Chooses whether GetMaxDoline looks for the highest or the lowest line number.
        /// </summary>
        public enum MaxMin { MAX, MIN };

        /// <summary>
        /// Names the side that drives row pairing in the GetDrCrTable methods.
        /// </summary>
        internal enum 차대기준 { 차변, 대변 };

        internal int GetMaxDoline(DataTable dt, string no_docu, string 차대구분, MaxMin maxmin)
        {
            int ret = 1;
            int j = 0;
            DataRow[] drs = null;
            switch (차대구분)
            {
                case "1":
                    drs = dt.Select("NO_DOCU = '" + no_docu + "' AND TP_DRCR = '1'");
                    break;
                case "2":
                    drs = dt.Select("NO_DOCU = '" + no_docu + "' AND TP_DRCR = '2'");
                    break;
                case "3":
                    drs = dt.Select("NO_DOCU = '" + no_docu + "'");
                    break;
            }
            foreach (DataRow row in drs)
            {
                if (maxmin == MaxMin.MAX)
                {
                    if (ret < D.GetInt(row["NO_DOLINE"]))
                        ret = D.GetInt(row["NO_DOLINE"]);
                }
                else
                {
                    if (j == 0) ret = D.GetInt(row["NO_DOLINE"]);
                    if (ret > D.GetInt(row["NO_DOLINE"])) ret = D.GetInt(row["NO_DOLINE"]);
                    j++;
                }
            }
            return ret;
        }
        /// <summary>
        /// DatSet의 Table1에 Table2(부가세 Table)를 dr["No_Tax"] == Table2["No_Tax"] 인 Row가 있을 시 Table1에 Merge한다.
        /// </summary>
        /// <param name="dtSourceDocu"></param>
        /// <param name="dtSourceTax"></param>
        /// <param name="dr"></param>
        internal void MegerTax(DataTable dtSourceDocu, DataTable dtSourceTax, DataRow dr)
        {
            // The tax table's columns are added only while the document table lacks NO_TAX, so a
            // second call does not add them again. Only rows whose CD_RELATION is "30" or "31" are
            // merged. They are matched by their single CD_MNG column against NO_TAX, and every tax
            // column is copied by name. No match leaves the row alone, while an empty CD_MNG or a
            // duplicate match throws.
            if (!dtSourceDocu.Columns.Contains("NO_TAX"))
            {
                foreach (DataColumn dc in dtSourceTax.Columns)
                {
                    if (!dtSourceDocu.Columns.Contains(dc.ColumnName))
                        dtSourceDocu.Columns.Add(dc.ColumnName, dc.DataType);
                }
            }

            if (D.GetString(dr["CD_RELATION"]) != "30" && D.GetString(dr["CD_RELATION"]) != "31") return;

            if (D.GetString(dr["CD_MNG"]) == string.Empty)
                throw new Exception("부가세코드가 등록되지 않았습니다.");

            DataRow[] drs = dtSourceTax.Select("NO_TAX = '" + D.GetString(dr["CD_MNG"]) + "'");

            if (drs != null && drs.Length > 1)
                throw new Exception("부가세코드가 중복되었습니다.");

            if (drs == null || drs.Length == 0) return;

            foreach (DataColumn dc in dtSourceTax.Columns)
                dr[dc.ColumnName] = drs[0][dc.ColumnName];
        }

        /// <summary>
        /// Adds NM_DOCU_NOTE and AM_DOCU_NOTE when absent, then copies every column of the first
        /// note row with the same NO_DOCU into the row. The row's table must already hold each
        /// column of dtNote, including its key.
        /// </summary>
        internal void MergeNote(DataTable dtSourceDocu, DataTable dtNote, DataRow row)
        {
            if (!dtSourceDocu.Columns.Contains("NM_DOCU_NOTE"))
                dtSourceDocu.Columns.Add("NM_DOCU_NOTE", typeof(string));
            if (!dtSourceDocu.Columns.Contains("AM_DOCU_NOTE"))
                dtSourceDocu.Columns.Add("AM_DOCU_NOTE", typeof(decimal));

            DataRow[] drs = dtNote.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'");
            if (drs == null || drs.Length == 0) return;

            foreach (DataColumn dc in dtNote.Columns)
                row[dc.ColumnName] = drs[0][dc.ColumnName];
        }

        /// <summary>
        /// A null side table returns before any column is added. Rows are matched on NO_BDOCU as
        /// quoted text and NO_BDOLINE as an unquoted number. Only the first match is copied, column
        /// by column.
        /// </summary>
        internal void MergeBanH(DataTable dtSourceDocu, DataTable dtBANH, DataRow row)
        {
            if (dtBANH == null)
                return;

            if (!dtSourceDocu.Columns.Contains("BANH_AM_BAN"))
                dtSourceDocu.Columns.Add("BANH_AM_BAN", typeof(decimal));

            if (!dtSourceDocu.Columns.Contains("BANH_DT_ACCT"))
                dtSourceDocu.Columns.Add("BANH_DT_ACCT", typeof(string));

            string tmp = "NO_BDOCU = '" + D.GetString(row["NO_BDOCU"]) +
                "' AND NO_BDOLINE = " + D.GetDecimal(row["NO_BDOLINE"]);

            DataRow[] drs = dtBANH.Select(tmp);

            if (drs == null || drs.Length == 0)
                return;

            foreach (DataColumn dc in dtBANH.Columns)
                row[dc.ColumnName] = drs[0][dc.ColumnName];
        }

        /// <summary>
        /// Works over the whole document table in one pass rather than row by row like the other
        /// merges. It adds the three EPDOCU_ columns and fills them from the single dtEpdocu row
        /// with the same NO_DOCU and NO_DOLINE. Lines without a match stay empty. More than one
        /// match throws.
        /// </summary>
        internal void MergeEpdocu(DataTable dtSourceDocu, DataTable dtEpdocu)
        {
            if (dtEpdocu == null || dtEpdocu.Rows.Count == 0)
                return;

            if (!dtSourceDocu.Columns.Contains("EPDOCU_ROW_ID"))
                dtSourceDocu.Columns.Add("EPDOCU_ROW_ID", typeof(string));

            if (!dtSourceDocu.Columns.Contains("EPDOCU_CD_EVID"))
                dtSourceDocu.Columns.Add("EPDOCU_CD_EVID", typeof(string));

            if (!dtSourceDocu.Columns.Contains("EPDOCU_NM_EVID"))
                dtSourceDocu.Columns.Add("EPDOCU_NM_EVID", typeof(string));

            DataTable dtddd = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU", "NO_ACCT");

            foreach (DataRow row in dtSourceDocu.Rows)
            {
                string tmp = "NO_DOCU = '" + D.GetString(row["NO_DOCU"])
                    + "' AND NO_DOLINE = '" + D.GetString(row["NO_DOLINE"]) + "'";

                DataRow[] drs = dtEpdocu.Select(tmp);

                if (drs == null || drs.Length == 0)
                    continue;

                if (drs.Length > 1)
                    throw new Exception("부가세코드가 중복되었습니다.");

                row["EPDOCU_ROW_ID"] = drs[0]["ROW_ID"];
                row["EPDOCU_CD_EVID"] = drs[0]["CD_EVID"];
                row["EPDOCU_NM_EVID"] = drs[0]["NM_EVID"];
            }
        }

        /// <summary>
        /// Follows the same pattern as MegerTax, but applies only to CD_RELATION "82" rows matched
        /// on NO_RECEPT. A null receipt table returns before any column is added.
        /// </summary>
        internal void MegerRecept(DataTable dtSourceDocu, DataTable dtSourceRecept, DataRow dr)
        {
            if (dtSourceRecept == null)
                return;

            if (!dtSourceDocu.Columns.Contains("NO_RECEPT"))
            {
                foreach (DataColumn dc in dtSourceRecept.Columns)
                {
                    if (!dtSourceDocu.Columns.Contains(dc.ColumnName))
                        dtSourceDocu.Columns.Add(dc.ColumnName, dc.DataType);
                }
            }

            if (D.GetString(dr["CD_RELATION"]) != "82") return;

            if (D.GetString(dr["CD_MNG"]) == string.Empty)
                throw new Exception("접대비코드가 등록되지 않았습니다.");

            DataRow[] drs = dtSourceRecept.Select("NO_RECEPT = '" + D.GetString(dr["CD_MNG"]) + "'");

            if (drs != null && drs.Length > 1)
                throw new Exception("접대비코드가 중복되었습니다.");

            if (drs == null || drs.Length == 0) return;

            foreach (DataColumn dc in dtSourceRecept.Columns)
                dr[dc.ColumnName] = drs[0][dc.ColumnName];
        }

        /// <summary>
        /// Adds the link table's columns while DOC_NO is missing. It copies the first row that
        /// matches both CD_PC and NO_DOCU. Unlike the tax and receipt merges, it has no CD_RELATION
        /// filter and no duplicate check.
        /// </summary>
        internal void MegerGwDocuLink(DataTable dtSourceDocu, DataTable dtGwDocuLink, DataRow dr)
        {
            if (!dtSourceDocu.Columns.Contains("DOC_NO"))
            {
                foreach (DataColumn dc in dtGwDocuLink.Columns)
                {
                    if (!dtSourceDocu.Columns.Contains(dc.ColumnName))
                        dtSourceDocu.Columns.Add(dc.ColumnName, dc.DataType);
                }
            }

            DataRow[] drs = dtGwDocuLink.Select("CD_PC ='" + D.GetString(dr["CD_PC"])
                + "' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
            if (drs == null || drs.Length == 0) return;

            foreach (DataColumn dc in dtGwDocuLink.Columns)
                dr[dc.ColumnName] = drs[0][dc.ColumnName];
        }
        /// <summary>
        /// 테이블의 최대라인수만큼 라인을 만들어줌.
        /// 단 NO_DOCU에 따라 가능하며 테이블에 NO_DOCU와 NO_DOLINE이 필수 Column이어야 한다.
        /// </summary>
        /// <param name="dt"></param>
        internal void MakeDummyRow(DataTable dt, int maxRow)
        {
            // Pads every document to maxRow lines with rows that carry only NO_DOCU and, when
            // present, NO_DOLINE 99999, so they sort after real lines. Example: with maxRow 10, a
            // document with 7 lines gets 3 blank rows. Counting goes through DefaultView, so an
            // active RowFilter changes which lines are counted.
            if (dt == null)
                return;

            DataTable dtSecond = dt.DefaultView.ToTable(false, "NO_DOCU");
            DataTable dtFirst = dtSecond.DefaultView.ToTable(true, "NO_DOCU");
            DataRow[] drs;

            foreach (DataRow row in dtFirst.Rows)
            {
                drs = dtSecond.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'");
                if (drs.Length >= maxRow) continue;

                for (int i = 1; i <= (maxRow - drs.Length); i++)
                {
                    DataRow drNew = dt.NewRow();
                    drNew["NO_DOCU"] = row["NO_DOCU"];
                    if (dt.Columns.Contains("NO_DOLINE"))
                        drNew["NO_DOLINE"] = 99999;
                    dt.Rows.Add(drNew);
                }
            }
            // Commits every pending change in dt, not only the new padding rows. A later
            // GetChanges or RowState check therefore sees nothing modified.
            dt.AcceptChanges();
        }

        /// <summary>
        /// Spreads the first i characters of col2 over columns named col1 followed by a number,
        /// counting down from i. Example: i = 3 and "123" give col1+"3" = "1", col1+"2" = "2" and
        /// col1+"1" = "3". The string must be at least i characters long.
        /// </summary>
        public void 금액쪼개기(DataRow dr, string col1, string col2, int i)
        {
            int j = 1;
            int k = i;
            while (j <= i)
            {
                dr[col1 + D.GetString(k)] = D.GetString(dr[col2]).Substring(i - k, 1);
                j++;
                k--;
            }
        }
        #endregion

        #region ---------------------------차변,대변 한줄 Table작업
        /// <summary>
        /// Appends Max라인수 rows to dtBase, pairing the i-th debit line with the i-th credit line.
        /// The TYPE side must have at least Max라인수 lines, while the other side is copied only where
        /// it has an i-th line. COUNT holds the 1-based position.
        /// </summary>
        internal void GetDrCrTable(ref DataTable dtBase, DataRow[] drsDr, DataRow[] drsCr, 차대기준 TYPE, int Max라인수, List<string> colList, List<string> colListDr, List<string> colListCr)
        {
            for (int i = 0; i < Max라인수; i++)
            {
                DataRow NewRow = dtBase.NewRow();

                if (TYPE == 차대기준.차변)
                {
                    컬럼값대입(ref NewRow, drsDr[i], colList, "3");
                    컬럼값대입(ref NewRow, drsDr[i], colListDr, "1");

                    if (drsCr.Length > i)
                        컬럼값대입(ref NewRow, drsCr[i], colListCr, "2");
                }
                else
                {
                    컬럼값대입(ref NewRow, drsCr[i], colList, "3");
                    컬럼값대입(ref NewRow, drsCr[i], colListCr, "2");

                    if (drsDr.Length > i)
                        컬럼값대입(ref NewRow, drsDr[i], colListDr, "1");
                }
                NewRow["COUNT"] = i + 1;
                dtBase.Rows.Add(NewRow);
            }
        }

        /// <summary>
        /// Pairs debit and credit lines across the whole table, not per document, in the order
        /// Select returns them. The longer side sets the row count and supplies the common columns.
        /// Target columns must exist in dt's schema, because RetTable is a clone of it.
        /// </summary>
        internal DataTable GetDrCrTable(DataTable dt, List<string> 공통컬럼List, List<string> 차변컬럼List, List<string> 대변컬럼List)
        {
            DataTable RetTable = dt.Clone();

            DataRow[] source_Dr, source_Cr;
            source_Dr = dt.Select("TP_DRCR = '1'", string.Empty, DataViewRowState.CurrentRows);
            source_Cr = dt.Select("TP_DRCR = '2'", string.Empty, DataViewRowState.CurrentRows);
            int 건수 = 0;
            if (source_Dr.Length >= source_Cr.Length)
            {
                _차대기준 = 차대기준.차변;
                건수 = source_Dr.Length;
            }
            else
            {
                _차대기준 = 차대기준.대변;
                건수 = source_Cr.Length;
            }

            for (int i = 0; i < 건수; i++)
            {
                DataRow newRow = RetTable.NewRow();

                if (_차대기준 == 차대기준.차변)
                {
                    컬럼값대입(ref newRow, source_Dr[i], 공통컬럼List, "3");
                    컬럼값대입(ref newRow, source_Dr[i], 차변컬럼List, "1");

                    if (source_Cr.Length > i)
                        컬럼값대입(ref newRow, source_Cr[i], 대변컬럼List, "2");
                }
                else
                {
                    컬럼값대입(ref newRow, source_Cr[i], 공통컬럼List, "3");
                    컬럼값대입(ref newRow, source_Cr[i], 대변컬럼List, "2");

                    if (source_Dr.Length > i)
                        컬럼값대입(ref newRow, source_Dr[i], 차변컬럼List, "1");
                }
                RetTable.Rows.Add(newRow);
            }

            RetTable.AcceptChanges();
            return RetTable;
        }

        /// <summary>
        /// Same pairing done separately for each document. Example: a document with three debit
        /// lines and one credit line yields three rows, and only the first carries credit values.
        /// Documents follow the order of their first appearance in the default view.
        /// </summary>
        internal DataTable GetDrCrTable2(DataTable dt, List<string> 공통컬럼List, List<string> 차변컬럼List, List<string> 대변컬럼List)
        {
            DataTable RetTable = dt.Clone();
            DataTable dtTemp = dt.DefaultView.ToTable(true, "NO_DOCU");

            foreach (DataRow temp in dtTemp.Rows)
            {
                string no_docu = D.GetString(temp["NO_DOCU"]);
                string compare = "NO_DOCU = '" + no_docu + "' AND TP_DRCR = '";

                DataRow[] source_Dr, source_Cr;
                source_Dr = dt.Select(compare + "1'", string.Empty, DataViewRowState.CurrentRows);
                source_Cr = dt.Select(compare + "2'", string.Empty, DataViewRowState.CurrentRows);
                int 건수 = 0;
                if (source_Dr.Length >= source_Cr.Length)
                {
                    _차대기준 = 차대기준.차변;
                    건수 = source_Dr.Length;
                }
                else
                {
                    _차대기준 = 차대기준.대변;
                    건수 = source_Cr.Length;
                }

                for (int i = 0; i < 건수; i++)
                {
                    DataRow newRow = RetTable.NewRow();

                    if (_차대기준 == 차대기준.차변)
                    {
                        컬럼값대입(ref newRow, source_Dr[i], 공통컬럼List, "3");
                        컬럼값대입(ref newRow, source_Dr[i], 차변컬럼List, "1");

                        if (source_Cr.Length > i)
                            컬럼값대입(ref newRow, source_Cr[i], 대변컬럼List, "2");
                    }
                    else
                    {
                        컬럼값대입(ref newRow, source_Cr[i], 공통컬럼List, "3");
                        컬럼값대입(ref newRow, source_Cr[i], 대변컬럼List, "2");

                        if (source_Dr.Length > i)
                            컬럼값대입(ref newRow, source_Dr[i], 차변컬럼List, "1");
                    }
                    RetTable.Rows.Add(newRow);
                }
            }

            RetTable.AcceptChanges();
            return RetTable;
        }
        /// <summary>
        /// Same per-document pairing as GetDrCrTable2. It uses 컬럼값대입2, so each listed column is
        /// copied under its own name instead of being read from an unprefixed source column.
        /// </summary>
        internal DataTable GetDrCrTable3(DataTable dt, List<string> 공통컬럼List, List<string> 차변컬럼List, List<string> 대변컬럼List)
        {
            DataTable RetTable = dt.Clone();
            DataTable dtTemp = dt.DefaultView.ToTable(true, "NO_DOCU");

            foreach (DataRow temp in dtTemp.Rows)
            {
                string no_docu = D.GetString(temp["NO_DOCU"]);
                string compare = "NO_DOCU = '" + no_docu + "' AND TP_DRCR = '";

                DataRow[] source_Dr, source_Cr;
                source_Dr = dt.Select(compare + "1'", string.Empty, DataViewRowState.CurrentRows);
                source_Cr = dt.Select(compare + "2'", string.Empty, DataViewRowState.CurrentRows);
                int 건수 = 0;
                if (source_Dr.Length >= source_Cr.Length)
                {
                    _차대기준 = 차대기준.차변;
                    건수 = source_Dr.Length;
                }
                else
                {
                    _차대기준 = 차대기준.대변;
                    건수 = source_Cr.Length;
                }

                for (int i = 0; i < 건수; i++)
                {
                    DataRow newRow = RetTable.NewRow();

                    if (_차대기준 == 차대기준.차변)
                    {
                        컬럼값대입2(ref newRow, source_Dr[i], 공통컬럼List, "3");
                        컬럼값대입2(ref newRow, source_Dr[i], 차변컬럼List, "1");

                        if (source_Cr.Length > i)
                            컬럼값대입2(ref newRow, source_Cr[i], 대변컬럼List, "2");
                    }
                    else
                    {
                        컬럼값대입2(ref newRow, source_Cr[i], 공통컬럼List, "3");
                        컬럼값대입2(ref newRow, source_Cr[i], 대변컬럼List, "2");

                        if (source_Dr.Length > i)
                            컬럼값대입2(ref newRow, source_Dr[i], 차변컬럼List, "1");
                    }
                    RetTable.Rows.Add(newRow);
                }
            }

            RetTable.AcceptChanges();
            return RetTable;
        }
        /// <summary>
        /// For "1" the source column is the target name with "DR_" removed, and for "2" with "CR_"
        /// removed. Example: target DR_AM_AMT is read from AM_AMT. Replace strips every occurrence
        /// of the text, not only a leading prefix. For "3" source and target names are the same.
        /// </summary>
        private void 컬럼값대입(ref DataRow newRow, DataRow dr, List<string> colList, string 차대)
        {
            foreach (string temp in colList.ToArray())
            {
                if (차대 == "1")
                    newRow[temp] = dr[temp.Replace("DR_", string.Empty)];

                if (차대 == "2")
                    newRow[temp] = dr[temp.Replace("CR_", string.Empty)];

                if (차대 == "3")
                    newRow[temp] = dr[temp];
            }
        }
        /// <summary>
        /// All three side codes copy the column under the same name. The side argument makes no
        /// difference to what is copied.
        /// </summary>
        private void 컬럼값대입2(ref DataRow newRow, DataRow dr, List<string> colList, string 차대)
        {
            foreach (string temp in colList.ToArray())
            {
                if (차대 == "1")
                    newRow[temp] = dr[temp];

                if (차대 == "2")
                    newRow[temp] = dr[temp];

                if (차대 == "3")
                    newRow[temp] = dr[temp];
            }
        }
        #endregion
        #endregion

        #region teldenor 전표 전용 method

        /// <summary>
        /// Runs UP_FI_DOCU_PRINT_DEPT_V2 with only the logged-in company code and returns its
        /// table.
        /// </summary>
        internal DataTable Get충청대부서정보()
        {
            string sp = "UP_FI_DOCU_PRINT_DEPT_V2";

            return DBHelper.GetDataTable(sp, new object[] { Global.MainFrame.LoginInfo.CompanyCode });
        }

        /// <summary>
        /// Copies each row once per page recorded for its document in dic, prefixing the page
        /// number to NO_DOCU. Example: NO_DOCU "D1" with a page count of 2 gives "1D1" and "2D1",
        /// both with NO_DOCU_OLD "D1". Every NO_DOCU in dt must be a key in dic.
        /// </summary>
        internal DataTable Set전표번호새그룹핑그룹2(DataTable dt, Dictionary<string, int> dic)
        {
            DataTable newTable = dt.Clone();

            if (!newTable.Columns.Contains("NO_DOCU_OLD"))
                newTable.Columns.Add("NO_DOCU_OLD", typeof(string));

            DataRow newRow = null;

            int maxPage, j;

            foreach (DataRow t in dt.Rows)
            {
                maxPage = dic[D.GetString(t["NO_DOCU"])];
                for (j = 1; j <= maxPage; j++)
                {
                    newRow = newTable.NewRow();

                    foreach (DataColumn dc in dt.Columns)
                        newRow[dc.ColumnName] = t[dc.ColumnName];

                    // A row that already carries NO_DOCU_OLD has its number restored from it
                    // first. An earlier prefix is therefore replaced rather than stacked.
                    if (D.GetString(newRow["NO_DOCU_OLD"]) == string.Empty)
                        newRow["NO_DOCU_OLD"] = newRow["NO_DOCU"];
                    else
                        newRow["NO_DOCU"] = newRow["NO_DOCU_OLD"];

                    newRow["NO_DOCU"] = D.GetString(j) + D.GetString(newRow["NO_DOCU"]);

                    newTable.Rows.Add(newRow);
                }
            }
            return newTable;
        }

        /// <summary>
        /// thisDocument 가 1, 0일 때는 동부 전표작업.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        internal DataTable Set전표번호새그룹핑그룹(DataTable dt, Dictionary<string, int> dic)
        {
            // Unlike Set전표번호새그룹핑그룹2, an existing NO_DOCU_OLD is kept and NO_DOCU is prefixed as it
            // stands. Example: a row already numbered "1D1" becomes "11D1" on page 1.
            DataTable newTable = dt.Clone();
            if (!newTable.Columns.Contains("NO_DOCU_OLD"))
                newTable.Columns.Add("NO_DOCU_OLD", typeof(string));

            DataRow newRow = null;

            int maxPage, j;

            foreach (DataRow t in dt.Rows)
            {
                maxPage = dic[D.GetString(t["NO_DOCU"])];
                for (j = 1; j <= maxPage; j++)
                {
                    newRow = newTable.NewRow();
                    
                    foreach (DataColumn dc in dt.Columns)
                        newRow[dc.ColumnName] = t[dc.ColumnName];

                    if (D.GetString(newRow["NO_DOCU_OLD"]) == string.Empty)
                        newRow["NO_DOCU_OLD"] = D.GetString(newRow["NO_DOCU"]);

                    newRow["NO_DOCU"] = D.GetString(j) + D.GetString(newRow["NO_DOCU"]);

                    newTable.Rows.Add(newRow);
                }
            }
            return newTable;
        }

        /// <summary>
        /// 전표번호를 새그룹핑 한다.
        /// </summary>
        /// <param name="dt">대상테이블</param>
        /// <param name="MaxRow">최대 줄수</param>
        /// <returns></returns>
        internal Dictionary<string, int> Set전표번호새그룹핑일반(ref DataTable dt, int MaxRow)
        {
            // Renumbers dt in place, prefixing each line's NO_DOCU with its page number, and
            // returns each original number with its page count. Lines are taken in NO_DOLINE order
            // when that column exists. Example: MaxRow 3 and 7 lines give pages 1, 1, 1, 2, 2, 2,
            // 3, recorded as 3.
            string 정렬 = string.Empty;
            if (dt.Columns.Contains("NO_DOLINE"))
                정렬 = "NO_DOCU, NO_DOLINE ASC";
            else
                정렬 = "NO_DOCU";

            Dictionary<string, int> ret = new Dictionary<string, int>();

            // The distinct numbers are captured before renaming, so the dictionary keys and the
            // Select filters use the original numbers.
            DataTable dtTemp = dt.DefaultView.ToTable(true, "NO_DOCU");
            DataRow[] drLine;
            int lngPage, lngCol, lngRecvTemp;
            foreach (DataRow dr in dtTemp.Rows)
            {
                drLine = dt.Select("NO_DOCU ='" + D.GetString(dr["NO_DOCU"]) + "'", 정렬);
                lngPage = 1;
                lngCol = 1;
                lngRecvTemp = 1;

                foreach (DataRow drLngLine in drLine)
                {
                    drLngLine["NO_DOCU"] = D.GetString(lngPage) + D.GetString(drLngLine["NO_DOCU"]);

                    // A new page starts after every MaxRow-th line unless that line is the
                    // document's last. Example: six lines with MaxRow 3 give two pages, not three.
                    if (lngCol == MaxRow && drLine.Length != lngRecvTemp)
                    {
                        lngPage++;
                        lngCol = 0;
                    }
                    lngCol++;
                    lngRecvTemp++;
                }

                ret.Add(D.GetString(dr["NO_DOCU"]), lngPage);
            }
            return ret;
        }

        /// <summary>
        /// Same paging as the other overload, but lines keep Select's order with no sort. Each new
        /// number is also written to the dtDocu row with the same original NO_DOCU and NO_DOLINE.
        /// Such a row must exist, or indexing drDocu[0] fails.
        /// </summary>
        internal Dictionary<string, int> Set전표번호새그룹핑일반(ref DataTable dt, int MaxRow, ref DataTable dtDocu)
        {
            Dictionary<string, int> ret = new Dictionary<string, int>();

            DataTable dtddd = dt.DefaultView.ToTable(true, "NO_DOCU");
            DataRow[] drLine;
            int lngPage, lngCol, lngRecvTemp;
            string beforeDoc, beforDocNo;
            DataRow[] drDocu;

            foreach (DataRow dr in dtddd.Rows)
            {
                drLine = dt.Select("NO_DOCU ='" + D.GetString(dr["NO_DOCU"]) + "'");
                lngPage = 1;
                lngCol = 1;
                lngRecvTemp = 1;

                foreach (DataRow drLngLine in drLine)
                {
                    beforeDoc = D.GetString(drLngLine["NO_DOCU"]);
                    beforDocNo = D.GetString(drLngLine["NO_DOLINE"]);

                    drLngLine["NO_DOCU"] = D.GetString(lngPage) + D.GetString(drLngLine["NO_DOCU"]);

                    drDocu = dtDocu.Select("NO_DOCU ='" + beforeDoc + "' AND NO_DOLINE = '" + beforDocNo + "'");

                    drDocu[0]["NO_DOCU"] = drLngLine["NO_DOCU"];

                    if (lngCol == MaxRow && drLine.Length != lngRecvTemp)
                    {
                        lngPage++;
                        lngCol = 0;
                    }
                    lngCol++;
                    lngRecvTemp++;
                }

                ret.Add(D.GetString(dr["NO_DOCU"]), lngPage);
            }
            return ret;
        }
        #endregion

        #region 동부 전표 전용 method
        /// <summary>
        /// Truncates toward zero at 자릿수 decimal places. Example: 12.3456 with 2 gives 12.34, and
        /// −1.239 gives −1.23. A negative count works on whole digits: 1234 with −2 gives 1200.
        /// </summary>
        internal decimal 절사(decimal val, int 자릿수)
        {
            decimal temp = D.GetDecimal(Math.Pow(10, 자릿수));
            return decimal.Truncate(val * temp) / temp;
        }

        /// <summary>
        /// Adds DD_NM_PC once. It then fills it with the result of MainFrame.DD("회계단위"), followed
        /// by " : " and the row's NM_PC.
        /// </summary>
        internal void DDSeting(DataTable dtSourceDocu, DataRow row)
        {
            if (!dtSourceDocu.Columns.Contains("DD_NM_PC"))
                dtSourceDocu.Columns.Add("DD_NM_PC", typeof(string));

            row["DD_NM_PC"] = Global.MainFrame.DD("회계단위") + " : " + D.GetString(row["NM_PC"]);
        }
        /// <summary>
        /// 결재란에 숫자세팅
        /// </summary>
        internal string 결재란SetNum(DataTable dt, string col)
        {
            // Returns the 1-based positions where the column's value changes from the previous
            // row, each followed by ";". Example: A, A, B, B, C gives "1;3;5;". An empty value
            // clears the comparison, so the next row is always marked: "", "X" gives "1;2;".
            int i = 1;
            string ret = string.Empty;
            string chk = string.Empty;
            foreach (DataRow dr in dt.Rows)
            {
                if (chk == string.Empty)
                {
                    chk = D.GetString(dr[col]);
                    ret += D.GetString(i) + ";";
                }
                else
                {
                    if (chk == D.GetString(dr[col]))
                    {
                        // skip
                    }
                    else
                    {
                        ret += D.GetString(i) + ";";                        
                    }
                    chk = D.GetString(dr[col]);
                }
                i++;
            }
            return ret;
        }

        /// <summary>
        /// For each document not yet in listPk, its first 행수 lines in NO_DOLINE order are imported
        /// into dt1 and the rest into dt2. Example: with 행수 5, an eight-line document puts five
        /// lines in dt1 and three in dt2. Each document is handled once, at its first row.
        /// </summary>
        internal void 테이블쪼개기(DataTable dt원본, ref DataTable dt1, ref DataTable dt2, int 행수)
        {
            int cnt = 0;
            foreach (DataRow dr in dt원본.Rows)
            {
                string pk = D.GetString(dr["NO_DOCU"]);
                if (listPk.Contains(pk))
                    continue;

                DataRow[] drs = dt원본.Select("NO_DOCU ='" + pk + "'", "NO_DOLINE ASC");
                if (drs == null || drs.Length == 0)
                {
                    continue;
                }
                foreach (DataRow drTemp in drs)
                {
                    cnt++;
                    if (cnt <= 행수)
                        dt1.ImportRow(drTemp);
                    else
                        dt2.ImportRow(drTemp);
                }
                cnt = 0;
                listPk.Add(pk);
            }
        }
        /// <summary>
        /// Appends vals[0] through vals[cnt], each on its own line, so up to cnt+1 lines. It stops
        /// early when the array runs out. Example: five values with cnt 2 give three lines.
        /// </summary>
        internal string GetAttachData(string[] vals, int cnt)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= cnt; i++)
            {
                if (vals.Length - 1 < i) return sb.ToString();
                sb.AppendLine(vals[i]);
            }
            return sb.ToString();
        }

        #region 환경설정 SQL 조회
        /// <summary>
        /// Calls UP_FI_ENVD_MULTI_SELECT with the company code and the requested setting name. The
        /// result's DataValue is returned as a DataTable.
        /// </summary>
        internal DataTable 환경설정(string 환경설정변수)
        {
            string 회사코드 = Global.MainFrame.LoginInfo.CompanyCode;

            SpInfo spInfo = new SpInfo();
            spInfo.SpNameSelect = "UP_FI_ENVD_MULTI_SELECT";
            spInfo.SpParamsSelect = new object[] { 회사코드, 환경설정변수 };
            ResultData rd = (ResultData)Global.MainFrame.FillDataTable(spInfo);

            return (DataTable)rd.DataValue;
        }

        /// <summary>
        /// Returns CD_ENV from the first row whose TP_ENV matches, or an empty string when no row
        /// matches.
        /// </summary>
        internal string 환경설정필터(DataTable dt, string 필터구분)
        {
            string 필터명 = string.Empty;

            DataRow[] drs = dt.Select("TP_ENV = '" + 필터구분 + "'");

            if (drs.Length > 0) 필터명 = drs[0]["CD_ENV"].ToString();

            return 필터명;
        }
        #endregion

        #region FormatNumber
        /// <summary>
        /// 강제형변환후 0이면 "0"을 리턴하고 0이아니면 없으면 #,###으로 변환
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        internal string GetFromated금액(object val)
        {
            // Nonzero values are rounded to whole units with group separators. Example: 1234567.6
            // gives "1,234,568" and −1500 gives "−1,500".
            return D.GetDecimal(val) == 0 ? "0" : string.Format("{0:#,###}", D.GetDecimal(val));
        }
        #endregion

        /// <summary>
        /// 환경설정 테이블(MA_CONFIG)에 컬럼(YN_APPMULTILEVEL)을 조회
        /// 값이 Y면 다단계, N이면 단계결재
        /// </summary>
        /// <returns></returns>
        internal bool 결제다단계설정()
        {
            // Only the first row is read. The result is true only for the exact text "Y", and any
            // other value, an empty result or a null table gives false.
            string sSql = "SELECT YN_APPMULTILEVEL FROM MA_CONFIG";
            DataTable dt = DBHelper.GetDataTable(sSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["YN_APPMULTILEVEL"].ToString() == "Y") 
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns null for an empty partner code and when no account rows are found. The partner
        /// code has single quotes doubled before it goes into the query. The bank name comes from a
        /// subquery on code field MA_B000043 for the same company.
        /// </summary>
        internal DataTable Get거래처계좌정보(object CD_PARTNER)
        {
            if (D.GetString(CD_PARTNER) == string.Empty)
                return null;
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT  A.CD_DEPOSITNO, A.CD_BANK, A.NO_DEPOSIT, A.NM_DEPOSIT, A.USE_YN,");
            sb.Append(" (SELECT NM_SYSDEF FROM DZSN_MA_CODEDTL WHERE CD_FIELD = 'MA_B000043' AND CD_SYSDEF = A.CD_BANK AND CD_COMPANY = '" + Login.회사코드 + "') NM_BANK");
            sb.Append(" FROM    MA_PARTNER_DEPOSIT A");
            sb.Append(" WHERE   A.CD_COMPANY = '" + Login.회사코드 + "' AND A.CD_PARTNER = '" + D.GetString(CD_PARTNER).Replace("'", "''") + "'");
            DataTable dt = DBHelper.GetDataTable(sb.ToString());

            // Otherwise the table returned is modified in place, with the NO_DEPOSIT values
            // converted before it is handed back.
            if (dt.Rows.Count == 0)
                return null;

            // 조회되는 계좌번호 복호화 처리
            Duzon.ERPU.UEncryption.UEncryption.SearchDecryptionTable(
                dt,
                new string[] { "NO_DEPOSIT" },
                new Duzon.BizOn.Erpu.Security.DataType[] { Duzon.BizOn.Erpu.Security.DataType.DiEncData });
            return dt;
        }

        /// <summary>
        /// Returns {CD_MNGD, NM_MNGD} from the first of slots 1 to 8 whose CD_MNG equals the code.
        /// When no slot matches it returns two empty strings rather than null.
        /// </summary>
        internal string[] Find관리내역AtRow(string CD_MNG, DataRow row)
        {
            string[] result = new string[2];
            result[0] = string.Empty;
            result[1] = string.Empty;

            for (int i = 1; i <= 8; i++)
            {
                if (D.GetString(row["CD_MNG" + i]) == CD_MNG)
                {
                    result[0] = D.GetString(row["CD_MNGD" + i]);
                    result[1] = D.GetString(row["NM_MNGD" + i]);
                    return result;
                }
            }

            return result;
        }
        #endregion
        #endregion
    }
}
