/*
 * Prepares the voucher table DtSourceDocu for printing, with one private routine per print layout
 * that adds display-only columns and fills them from each row's own fields. Depending on the
 * routine, it reformats document numbers and accounting dates into slashed text, builds
 * management-item labels, copies approval-line names and dates from dtGWLINE, or builds the
 * separate table dtJALMENEX from a copy. Several routines finish by replacing dtSourceDocuView
 * with a newly sorted view, so that view should be read only after they run. Some routines add
 * columns without checking whether they already exist, and those throw DuplicateNameException if
 * run twice on the same table.
 */
using System;
using System.Data;
using System.Text;
using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.ERPU;
using System.Collections.Generic;
namespace account
{
	public partial class R_FI_DOCU_HELPER
	{
		/// <summary>
		/// Adds two display columns and rebuilds the sorted view; it must run at most once per
		/// table because the columns are added without a Contains check.
		/// </summary>
		private void 산단공전표()
		{
			this.DtSourceDocu.Columns.Add("NEW_NO_DOCU", typeof(string));
			this.DtSourceDocu.Columns.Add("NEW_DT_ACCT_NO_ACCT", typeof(string));
			foreach (DataRow dataRow in this.DtSourceDocu.Rows)
			{
				// Only 15-character numbers are reformatted; the first two characters are dropped,
				// e.g. "XXYYYYMMDDNNNNN" becomes "YYYY/MM/DD - NNNNN". Rows of any other length
				// keep NEW_NO_DOCU as DBNull.
				if (D.GetString(dataRow["NO_DOCU"]).Length == 15)
				{
					dataRow["NEW_NO_DOCU"] = D.GetString(dataRow["NO_DOCU"]).Substring(2, 4) + "/" + D.GetString(dataRow["NO_DOCU"]).Substring(6, 2) + "/" + D.GetString(dataRow["NO_DOCU"]).Substring(8, 2) + " - " + D.GetString(dataRow["NO_DOCU"]).Substring(10, 5);
				}
				// The date-plus-number label is filled only for ST_DOCU "2" rows with an
				// 8-character DT_ACCT, e.g. "YYYYMMDD" with NO_ACCT "7" gives "YYYY/MM/DD - 7".
				if ((D.GetString(dataRow["ST_DOCU"]) == "2") && (D.GetString(dataRow["DT_ACCT"]).Length == 8))
				{
					dataRow["NEW_DT_ACCT_NO_ACCT"] = D.GetString(dataRow["DT_ACCT"]).Substring(0, 4) + "/" + D.GetString(dataRow["DT_ACCT"]).Substring(4, 2) + "/" + D.GetString(dataRow["DT_ACCT"]).Substring(6, 2) + " - " + D.GetString(dataRow["NO_ACCT"]);
				}
			}
			// Replaces the shared view so readers see rows ordered by accounting date, then
			// NO_ACCT, then NO_DOCU.
			this.dtSourceDocuView = new DataView(this.DtSourceDocu, "", "DT_ACCT, NO_ACCT, NO_DOCU ASC", DataViewRowState.CurrentRows);
		}
		/// <summary>
		/// Overwrites the existing A25 column with the result of GetNMMNG for that row, then
		/// re-sorts the view by write date and then accounting date. A25 must already exist in the
		/// table.
		/// </summary>
		private void caltanex전표()
		{
			foreach (DataRow dataRow in this.DtSourceDocu.Rows)
			{
				dataRow["A25"] = this.GetNMMNG(dataRow, "A25");
			}
			this.dtSourceDocuView = new DataView(this.DtSourceDocu, "", "DT_WRITE ASC, DT_ACCT ASC", DataViewRowState.CurrentRows);
		}
		private void 현대HDS전표()
		{
			// Only APP_NM_EMP_1 is checked, so the block assumes all thirty approval columns are
			// either present together or absent together.
			if (!this.DtSourceDocu.Columns.Contains("APP_NM_EMP_1"))
			{
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_1", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_2", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_3", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_4", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_5", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_21", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_22", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_23", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_24", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_NM_EMP_25", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_1", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_2", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_3", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_4", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_5", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_21", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_22", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_23", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_24", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DUTY_25", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_1", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_2", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_3", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_4", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_5", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_21", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_22", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_23", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_24", typeof(string));
				this.DtSourceDocu.Columns.Add("APP_DTACCT_25", typeof(string));
			}
			// list collects every NO_DOCU already known to have at least one 'EB' row, so every
			// row of such a document ends up with NO_MODULE 'EB'.
			DataRow[] array = null;
			List<object> list = new List<object>();
			foreach (DataRow dataRow in this.DtSourceDocu.Rows)
			{
				// The Select looks across the whole table, not just this row, so one 'EB' line
				// anywhere in a document marks every line of it, including lines visited before
				// that one.
				if (this.DtSourceDocu.Select("NO_DOCU = '" + D.GetString(dataRow["NO_DOCU"]) + "' AND NO_MODULE = 'EB'").Length > 0 && !list.Contains(dataRow["NO_DOCU"]))
				{
					list.Add(dataRow["NO_DOCU"]);
				}
				if (list.Contains(dataRow["NO_DOCU"]))
				{
					dataRow["NO_MODULE"] = "EB";
				}
				// Default second approval line: empty names and dates, with five fixed Korean job
				// titles. These stay in place unless the lookup below finds a non-empty
				// APP_NM_EMP21.
				dataRow["APP_NM_EMP_21"] = (dataRow["APP_NM_EMP_22"] = (dataRow["APP_NM_EMP_23"] = (dataRow["APP_NM_EMP_24"] = (dataRow["APP_NM_EMP_25"] = string.Empty))));
				dataRow["APP_DUTY_21"] = "담 당";
				dataRow["APP_DUTY_22"] = "과 장";
				dataRow["APP_DUTY_23"] = "부 장";
				dataRow["APP_DUTY_24"] = "본부장";
				dataRow["APP_DUTY_25"] = "사 장";
				dataRow["APP_DTACCT_21"] = (dataRow["APP_DTACCT_22"] = (dataRow["APP_DTACCT_23"] = (dataRow["APP_DTACCT_24"] = (dataRow["APP_DTACCT_25"] = string.Empty))));
				if (this.dtGWLINE != null)
				{
					// Only the first matching approval row is used. When dtGWLINE is null or has
					// no match, the first-line columns keep whatever they held before.
					array = this.dtGWLINE.Select("NO_DOCU = '" + D.GetString(dataRow["NO_DOCU"]) + "'");
					if (array != null && array.Length != 0)
					{
						dataRow["APP_NM_EMP_1"] = array[0]["APP_NM_EMP1"];
						dataRow["APP_NM_EMP_2"] = array[0]["APP_NM_EMP2"];
						dataRow["APP_NM_EMP_3"] = array[0]["APP_NM_EMP3"];
						dataRow["APP_NM_EMP_4"] = array[0]["APP_NM_EMP4"];
						dataRow["APP_NM_EMP_5"] = array[0]["APP_NM_EMP5"];
						dataRow["APP_DUTY_1"] = array[0]["APP_DUTY1"];
						dataRow["APP_DUTY_2"] = array[0]["APP_DUTY2"];
						dataRow["APP_DUTY_3"] = array[0]["APP_DUTY3"];
						dataRow["APP_DUTY_4"] = array[0]["APP_DUTY4"];
						dataRow["APP_DUTY_5"] = array[0]["APP_DUTY5"];
						// An approval date is copied only when it has 8 characters, and only its
						// last four are kept, so "YYYYMMDD" becomes "MMDD". Other lengths leave
						// the column untouched.
						if (D.GetString(array[0]["APP_DTACCT1"]).Length == 8)
						{
							dataRow["APP_DTACCT_1"] = D.GetString(array[0]["APP_DTACCT1"]).Substring(4, 4);
						}
						if (D.GetString(array[0]["APP_DTACCT2"]).Length == 8)
						{
							dataRow["APP_DTACCT_2"] = D.GetString(array[0]["APP_DTACCT2"]).Substring(4, 4);
						}
						if (D.GetString(array[0]["APP_DTACCT3"]).Length == 8)
						{
							dataRow["APP_DTACCT_3"] = D.GetString(array[0]["APP_DTACCT3"]).Substring(4, 4);
						}
						if (D.GetString(array[0]["APP_DTACCT4"]).Length == 8)
						{
							dataRow["APP_DTACCT_4"] = D.GetString(array[0]["APP_DTACCT4"]).Substring(4, 4);
						}
						if (D.GetString(array[0]["APP_DTACCT5"]).Length == 8)
						{
							dataRow["APP_DTACCT_5"] = D.GetString(array[0]["APP_DTACCT5"]).Substring(4, 4);
						}
						// The second approval line replaces the defaults only when its first name
						// is non-empty. Otherwise the fixed titles and empty values set above
						// remain.
						if (D.GetString(array[0]["APP_NM_EMP21"]) != "")
						{
							dataRow["APP_NM_EMP_21"] = array[0]["APP_NM_EMP21"];
							dataRow["APP_NM_EMP_22"] = array[0]["APP_NM_EMP22"];
							dataRow["APP_NM_EMP_23"] = array[0]["APP_NM_EMP23"];
							dataRow["APP_NM_EMP_24"] = array[0]["APP_NM_EMP24"];
							dataRow["APP_NM_EMP_25"] = array[0]["APP_NM_EMP25"];
							dataRow["APP_DUTY_21"] = array[0]["APP_DUTY21"];
							dataRow["APP_DUTY_22"] = array[0]["APP_DUTY22"];
							dataRow["APP_DUTY_23"] = array[0]["APP_DUTY23"];
							dataRow["APP_DUTY_24"] = array[0]["APP_DUTY24"];
							dataRow["APP_DUTY_25"] = array[0]["APP_DUTY25"];
							if (D.GetString(array[0]["APP_DTACCT21"]).Length == 8)
							{
								dataRow["APP_DTACCT_21"] = D.GetString(array[0]["APP_DTACCT21"]).Substring(4, 4);
							}
							if (D.GetString(array[0]["APP_DTACCT22"]).Length == 8)
							{
								dataRow["APP_DTACCT_22"] = D.GetString(array[0]["APP_DTACCT22"]).Substring(4, 4);
							}
							if (D.GetString(array[0]["APP_DTACCT23"]).Length == 8)
							{
								dataRow["APP_DTACCT_23"] = D.GetString(array[0]["APP_DTACCT23"]).Substring(4, 4);
							}
							if (D.GetString(array[0]["APP_DTACCT24"]).Length == 8)
							{
								dataRow["APP_DTACCT_24"] = D.GetString(array[0]["APP_DTACCT24"]).Substring(4, 4);
							}
							if (D.GetString(array[0]["APP_DTACCT25"]).Length == 8)
							{
								dataRow["APP_DTACCT_25"] = D.GetString(array[0]["APP_DTACCT25"]).Substring(4, 4);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Builds one label per management slot 1 to 8 in the form "NM_MNGn:CD_MNGDn NM_MNGDn",
		/// e.g. label "L", code "100", name "N" gives "L:100 N". A slot is filled only if its code
		/// or its name is non-empty. Only MN_CD_MNGD1 is checked before the eight columns are
		/// added.
		/// </summary>
		private void HNIP전표()
		{
			if (!this.DtSourceDocu.Columns.Contains("MN_CD_MNGD1"))
			{
				this.DtSourceDocu.Columns.Add("MN_CD_MNGD1", typeof(string));
				this.DtSourceDocu.Columns.Add("MN_CD_MNGD2", typeof(string));
				this.DtSourceDocu.Columns.Add("MN_CD_MNGD3", typeof(string));
				this.DtSourceDocu.Columns.Add("MN_CD_MNGD4", typeof(string));
				this.DtSourceDocu.Columns.Add("MN_CD_MNGD5", typeof(string));
				this.DtSourceDocu.Columns.Add("MN_CD_MNGD6", typeof(string));
				this.DtSourceDocu.Columns.Add("MN_CD_MNGD7", typeof(string));
				this.DtSourceDocu.Columns.Add("MN_CD_MNGD8", typeof(string));
			}
			foreach (DataRow dataRow in this.DtSourceDocu.Rows)
			{
				if (D.GetString(dataRow["CD_MNGD1"]) != string.Empty || D.GetString(dataRow["NM_MNGD1"]) != string.Empty)
				{
					dataRow["MN_CD_MNGD1"] = D.GetString(dataRow["NM_MNG1"]) + ":" + D.GetString(dataRow["CD_MNGD1"]) + " " + D.GetString(dataRow["NM_MNGD1"]);
				}
				if (D.GetString(dataRow["CD_MNGD2"]) != string.Empty || D.GetString(dataRow["NM_MNGD2"]) != string.Empty)
				{
					dataRow["MN_CD_MNGD2"] = D.GetString(dataRow["NM_MNG2"]) + ":" + D.GetString(dataRow["CD_MNGD2"]) + " " + D.GetString(dataRow["NM_MNGD2"]);
				}
				if (D.GetString(dataRow["CD_MNGD3"]) != string.Empty || D.GetString(dataRow["NM_MNGD3"]) != string.Empty)
				{
					dataRow["MN_CD_MNGD3"] = D.GetString(dataRow["NM_MNG3"]) + ":" + D.GetString(dataRow["CD_MNGD3"]) + " " + D.GetString(dataRow["NM_MNGD3"]);
				}
				if (D.GetString(dataRow["CD_MNGD4"]) != string.Empty || D.GetString(dataRow["NM_MNGD4"]) != string.Empty)
				{
					dataRow["MN_CD_MNGD4"] = D.GetString(dataRow["NM_MNG4"]) + ":" + D.GetString(dataRow["CD_MNGD4"]) + " " + D.GetString(dataRow["NM_MNGD4"]);
				}
				if (D.GetString(dataRow["CD_MNGD5"]) != string.Empty || D.GetString(dataRow["NM_MNGD5"]) != string.Empty)
				{
					dataRow["MN_CD_MNGD5"] = D.GetString(dataRow["NM_MNG5"]) + ":" + D.GetString(dataRow["CD_MNGD5"]) + " " + D.GetString(dataRow["NM_MNGD5"]);
				}
				if (D.GetString(dataRow["CD_MNGD6"]) != string.Empty || D.GetString(dataRow["NM_MNGD6"]) != string.Empty)
				{
					dataRow["MN_CD_MNGD6"] = D.GetString(dataRow["NM_MNG6"]) + ":" + D.GetString(dataRow["CD_MNGD6"]) + " " + D.GetString(dataRow["NM_MNGD6"]);
				}
				if (D.GetString(dataRow["CD_MNGD7"]) != string.Empty || D.GetString(dataRow["NM_MNGD7"]) != string.Empty)
				{
					dataRow["MN_CD_MNGD7"] = D.GetString(dataRow["NM_MNG7"]) + ":" + D.GetString(dataRow["CD_MNGD7"]) + " " + D.GetString(dataRow["NM_MNGD7"]);
				}
				if (D.GetString(dataRow["CD_MNGD8"]) != string.Empty || D.GetString(dataRow["NM_MNGD8"]) != string.Empty)
				{
					dataRow["MN_CD_MNGD8"] = D.GetString(dataRow["NM_MNG8"]) + ":" + D.GetString(dataRow["CD_MNGD8"]) + " " + D.GetString(dataRow["NM_MNGD8"]);
				}
			}
		}
		/// <summary>
		/// Applies the same number and date formatting and the same view sort as the first routine,
		/// and likewise must run only once per table.
		/// </summary>
		private void 이산전표()
		{
			this.DtSourceDocu.Columns.Add("NEW_NO_DOCU", typeof(string));
			this.DtSourceDocu.Columns.Add("NEW_DT_ACCT_NO_ACCT", typeof(string));
			foreach (DataRow dataRow in this.DtSourceDocu.Rows)
			{
				if (D.GetString(dataRow["NO_DOCU"]).Length == 15)
				{
					dataRow["NEW_NO_DOCU"] = D.GetString(dataRow["NO_DOCU"]).Substring(2, 4) + "/" + D.GetString(dataRow["NO_DOCU"]).Substring(6, 2) + "/" + D.GetString(dataRow["NO_DOCU"]).Substring(8, 2) + " - " + D.GetString(dataRow["NO_DOCU"]).Substring(10, 5);
				}
				if ((D.GetString(dataRow["ST_DOCU"]) == "2") && (D.GetString(dataRow["DT_ACCT"]).Length == 8))
				{
					dataRow["NEW_DT_ACCT_NO_ACCT"] = D.GetString(dataRow["DT_ACCT"]).Substring(0, 4) + "/" + D.GetString(dataRow["DT_ACCT"]).Substring(4, 2) + "/" + D.GetString(dataRow["DT_ACCT"]).Substring(6, 2) + " - " + D.GetString(dataRow["NO_ACCT"]);
				}
			}
			this.dtSourceDocuView = new DataView(this.DtSourceDocu, "", "DT_ACCT, NO_ACCT, NO_DOCU ASC", DataViewRowState.CurrentRows);
		}
		/// <summary>
		/// Adds one column for the accounting date plus NO_ACCT, written "YYYY/MM/DD-NO_ACCT" with
		/// no spaces around the dash. It does not rebuild dtSourceDocuView.
		/// </summary>
		private void GMP전표()
		{
            this.DtSourceDocu.Columns.Add("회계일자_승인번호", typeof(string));
            foreach (DataRow dataRow in this.DtSourceDocu.Rows)
            {
                if (D.GetString(dataRow["DT_ACCT"]).Length == 8 && D.GetString(dataRow["ST_DOCU"]) == "2")
                {
                    dataRow["회계일자_승인번호"] = D.GetString(dataRow["DT_ACCT"]).Substring(0, 4) + "/" + D.GetString(dataRow["DT_ACCT"]).Substring(4, 2) + "/" + D.GetString(dataRow["DT_ACCT"]).Substring(6, 2) + "-" + D.GetString(dataRow["NO_ACCT"]);
                }

                for (int i = 1; i <= 8; i++)
                {
                    // For slots whose CD_MNG is "A08", the code is appended in parentheses when
                    // both name and code are non-empty.
                    if (D.GetString(dataRow["NM_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["CD_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["CD_MNG" + i.ToString()]) == "A08")
                    {
                        dataRow["NM_MNGD" + i.ToString()] = D.GetString(dataRow["NM_MNGD" + i.ToString()]) + "(" + D.GetString(dataRow["CD_MNGD" + i.ToString()]) + ")";
                    }
                    // Truncation runs after the append, so the appended code can be cut off: a
                    // 12-character name plus "(1234)" is 18 characters and is trimmed to its first
                    // 15.
                    if (D.GetString(dataRow["NM_MNGD" + i.ToString()]).Length > 15)
                    {
                        dataRow["NM_MNGD" + i.ToString()] = D.GetString(dataRow["NM_MNGD" + i.ToString()]).Substring(0, 15);
                    }
                }                
            }            
		}
        /// <summary>
        /// Applies the same formatting and sort as the first routine, again with unguarded column
        /// adds.
        /// </summary>
        private void 한겨례플러스전표()
        {
            this.DtSourceDocu.Columns.Add("NEW_NO_DOCU", typeof(string));
            this.DtSourceDocu.Columns.Add("NEW_DT_ACCT_NO_ACCT", typeof(string));
            foreach (DataRow dataRow in this.DtSourceDocu.Rows)
            {
                if (D.GetString(dataRow["NO_DOCU"]).Length == 15)
                {
                    dataRow["NEW_NO_DOCU"] = D.GetString(dataRow["NO_DOCU"]).Substring(2, 4) + "/" + D.GetString(dataRow["NO_DOCU"]).Substring(6, 2) + "/" + D.GetString(dataRow["NO_DOCU"]).Substring(8, 2) + " - " + D.GetString(dataRow["NO_DOCU"]).Substring(10, 5);
                }
                if ((D.GetString(dataRow["ST_DOCU"]) == "2") && (D.GetString(dataRow["DT_ACCT"]).Length == 8))
                {
                    dataRow["NEW_DT_ACCT_NO_ACCT"] = D.GetString(dataRow["DT_ACCT"]).Substring(0, 4) + "/" + D.GetString(dataRow["DT_ACCT"]).Substring(4, 2) + "/" + D.GetString(dataRow["DT_ACCT"]).Substring(6, 2) + " - " + D.GetString(dataRow["NO_ACCT"]);
                }
            }
            this.dtSourceDocuView = new DataView(this.DtSourceDocu, "", "DT_ACCT, NO_ACCT, NO_DOCU ASC", DataViewRowState.CurrentRows);
        }
		private void 니콘전표()
		{
			if (!this.DtSourceDocu.Columns.Contains("NO_DOCU1"))
			{
				this.DtSourceDocu.Columns.Add("NO_DOCU1", typeof(string));
				this.DtSourceDocu.Columns.Add("DT_ACCT1", typeof(string));
			}
			string text = string.Empty;
			foreach (DataRow dataRow in this.DtSourceDocu.Rows)
			{
				// Removes the trailing five-character serial. NO_DOCU must be at least 5
				// characters long, or Substring throws.
				text = D.GetString(dataRow["NO_DOCU"]).Substring(0, D.GetString(dataRow["NO_DOCU"]).Length - 5);
				if (text.Length >= 8)
				{
					// A 10-character prefix keeps its first 6 characters before the slashes; any
					// other prefix of 8 or more uses its first 8, so a 9th character is lost.
					// Shorter prefixes are used as they are. For example, "YYYYMMDDNNNNN" becomes
					// "YYYY/MM/DD-NNNNN".
					text = ((text.Length == 10) ? (text.Substring(0, 6) + "/" + text.Substring(6, 2) + "/" + text.Substring(8, 2)) : (text.Substring(0, 4) + "/" + text.Substring(4, 2) + "/" + text.Substring(6, 2)));
				}
				dataRow["NO_DOCU1"] = text + "-" + D.GetString(dataRow["NO_DOCU"]).Substring(D.GetString(dataRow["NO_DOCU"]).Length - 5, 5);
				// Strips every space from the account name; the second Replace alone would already
				// remove them all.
				dataRow["NM_ACCT2"] = D.GetString(dataRow["NM_ACCT2"]).Replace("  ", "").Replace(" ", "");
				// DT_ACCT is copied before the ST_DOCU "1" rows are cleared below, so DT_ACCT1
				// still holds the date after DT_ACCT and NO_ACCT become DBNull.
				dataRow["DT_ACCT1"] = dataRow["DT_ACCT"];
				if (D.GetString(dataRow["ST_DOCU"]) == "1")
				{
					dataRow["DT_ACCT"] = (dataRow["NO_ACCT"] = System.DBNull.Value);
				}
				// Each slot's CD_MNG matches at most one of A08, C01, B21, B22 and C05, so only
				// one rewrite applies to each slot.
				for (int i = 1; i <= 8; i++)
				{
					if (D.GetString(dataRow["NM_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["CD_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["CD_MNG" + i.ToString()]) == "A08")
					{
						dataRow["NM_MNGD" + i.ToString()] = D.GetString(dataRow["NM_MNGD" + i.ToString()]) + "(" + D.GetString(dataRow["CD_MNGD" + i.ToString()]) + ")";
					}
					// A 10-character C01 code replaces the name with a 3-2-5 grouping, e.g.
					// "1234567890" becomes "123-45-67890".
					if (D.GetString(dataRow["NM_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["CD_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["CD_MNGD" + i.ToString()]).Length == 10 && D.GetString(dataRow["CD_MNG" + i.ToString()]) == "C01")
					{
						dataRow["NM_MNGD" + i.ToString()] = D.GetString(dataRow["CD_MNGD" + i.ToString()]).Substring(0, 3) + "-" + D.GetString(dataRow["CD_MNGD" + i.ToString()]).Substring(3, 2) + "-" + D.GetString(dataRow["CD_MNGD" + i.ToString()]).Substring(5, 5);
					}
					// For B21 and B22, an 8-character name is rewritten as "YYYY/MM/DD". Other
					// lengths are left unchanged.
					if (D.GetString(dataRow["NM_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["NM_MNGD" + i.ToString()]).Length == 8 && D.GetString(dataRow["CD_MNG" + i.ToString()]) == "B21")
					{
						dataRow["NM_MNGD" + i.ToString()] = D.GetString(dataRow["NM_MNGD" + i.ToString()]).Substring(0, 4) + "/" + D.GetString(dataRow["NM_MNGD" + i.ToString()]).Substring(4, 2) + "/" + D.GetString(dataRow["NM_MNGD" + i.ToString()]).Substring(6, 2);
					}
					if (D.GetString(dataRow["NM_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["NM_MNGD" + i.ToString()]).Length == 8 && D.GetString(dataRow["CD_MNG" + i.ToString()]) == "B22")
					{
						dataRow["NM_MNGD" + i.ToString()] = D.GetString(dataRow["NM_MNGD" + i.ToString()]).Substring(0, 4) + "/" + D.GetString(dataRow["NM_MNGD" + i.ToString()]).Substring(4, 2) + "/" + D.GetString(dataRow["NM_MNGD" + i.ToString()]).Substring(6, 2);
					}
					// A C05 name is parsed with Convert.ToDecimal and shown with group separators
					// and no decimals, e.g. "1234567" becomes "1,234,567", and zero becomes an
					// empty string. Non-numeric text throws FormatException.
					if (D.GetString(dataRow["NM_MNGD" + i.ToString()]) != "" && D.GetString(dataRow["CD_MNG" + i.ToString()]) == "C05")
					{
						dataRow["NM_MNGD" + i.ToString()] = string.Format("{0:##,###}", System.Convert.ToDecimal(dataRow["NM_MNGD" + i.ToString()]));
					}
				}
			}
		}
		/// <summary>
		/// Builds a working copy that keeps one row per document, then builds dtJALMENEX from
		/// another copy and fills its display columns from that working copy. DtSourceDocu itself
		/// is not changed.
		/// </summary>
		private void tellarix전표()
		{
			DataTable dataTable = this.DtSourceDocu.Copy();
			DataRow[] array = dataTable.Select("TP_DRCR = '1'");
			DataRow[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				DataRow dataRow = array2[i];
				// AcceptChanges below removes the deleted rows, so the working copy holds only
				// rows whose TP_DRCR is not '1'.
				dataRow.Delete();
			}
			dataTable.AcceptChanges();
			dataTable.Columns.Add("NM_BANK_NO_NM_DEPOSIT", typeof(string));
			foreach (DataRow dataRow in dataTable.Rows)
			{
				dataRow["NM_BANK_NO_NM_DEPOSIT"] = D.GetString(dataRow["NM_BANK_PARTNER"]) + "/" + D.GetString(dataRow["NO_DEPOSIT"]) + "/" + D.GetString(dataRow["NM_DEPOSIT"]);
                // Only the line whose NO_DOLINE equals the value GetMaxDoline returns for the
                // document survives. Delete inside the foreach only marks rows, since all rows are
                // Unchanged after the earlier AcceptChanges, and the next AcceptChanges removes
                // them.
                int num = this._M.GetMaxDoline(dataTable, D.GetString(dataRow["NO_DOCU"]), "3", R_FI_DOCU_METHOD.MaxMin.MAX);
				if (D.GetInt(dataRow["NO_DOLINE"]) != num)
				{
					dataRow.Delete();
				}
			}
			dataTable.AcceptChanges();
			// Keeps TP_DRCR '1' rows plus TP_DRCR '2' rows whose account code starts with "304".
			this.dtJALMENEX = new DataView(this.DtSourceDocu.Copy(), "TP_DRCR = '1' OR (TP_DRCR = '2' AND CD_ACCT LIKE '304%') ", "", DataViewRowState.CurrentRows).ToTable();
			this.dtJALMENEX.Columns.Add("AM_DR_ADDTAX", typeof(string));
			this.dtJALMENEX.Columns.Add("AM_DR_1", typeof(decimal));
			this.dtJALMENEX.Columns.Add("NM_BANK_NO_NM_DEPOSIT", typeof(string));
			foreach (DataRow dataRow in this.dtJALMENEX.Rows)
			{
				// For CD_RELATION "30" or "31", the debit amount moves into AM_DR_1 and AM_DR
				// becomes zero.
				if (D.GetString(dataRow["CD_RELATION"]) == "30" || D.GetString(dataRow["CD_RELATION"]) == "31")
				{
					dataRow["AM_DR_1"] = D.GetDecimal(dataRow["AM_DR"]);
					dataRow["AM_DR"] = 0m;
				}
				// For a "304" credit row, the credit amount is stored negated in AM_DR_1; e.g.
				// AM_CR 100 gives AM_DR_1 -100, AM_DR 0 and AM_DR_ADDTAX "-100".
				if (D.GetString(dataRow["TP_DRCR"]) == "2" && D.GetString(dataRow["CD_ACCT"]).Length >= 3 && D.GetString(dataRow["CD_ACCT"]).Substring(0, 3) == "304")
				{
					dataRow["AM_DR_1"] = D.GetDecimal(dataRow["AM_CR"]) * -1;
					dataRow["AM_DR"] = 0m;
				}
				// AM_DR_ADDTAX is a string column, so the sum is stored as text.
				dataRow["AM_DR_ADDTAX"] = D.GetDecimal(dataRow["AM_DR"]) + D.GetDecimal(dataRow["AM_DR_1"]);

                DataRow[] array3 = dataTable.Select("NO_DOCU = '" + D.GetString(dataRow["NO_DOCU"]) + "'");
				// More than one surviving working row for a document aborts the routine with an
				// exception, leaving dtJALMENEX partly filled. With no match, the row keeps its
				// own partner and B22 values.
				if (array3.Length > 1)
				{
					throw new System.Exception("대변계정이 잘못되었습니다.");
				}
				if (array3 != null && array3.Length != 0)
				{
					dataRow["NM_BANK_NO_NM_DEPOSIT"] = D.GetString(array3[0]["NM_BANK_NO_NM_DEPOSIT"]);
					dataRow["NM_PARTNER"] = D.GetString(array3[0]["NM_PARTNER"]);
					dataRow["B22"] = D.GetString(array3[0]["B22"]);
				}
			}
		}
		/// <summary>
		/// Adds a "code name" account label to each row, e.g. "100 N", before MegerTax runs on that
		/// row with the tax table. The column is added without a Contains check, so this routine
		/// must run only once per table.
		/// </summary>
		private void CVNET전표()
		{
			this.DtSourceDocu.Columns.Add("CD_NM_ACCT", typeof(string));
			foreach (DataRow dataRow in this.DtSourceDocu.Rows)
			{
				dataRow["CD_NM_ACCT"] = D.GetString(dataRow["CD_ACCT"]) + " " + D.GetString(dataRow["NM_ACCT"]);
				this._M.MegerTax(this.DtSourceDocu, this.dtSourceTax, dataRow);
			}
		}
	}
}
