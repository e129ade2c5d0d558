/*
 * Per-customer post-processing for voucher printing, on a partial class. Most methods each add
 * columns to the grouped header table dtGroup and then fill them row by row from data already
 * loaded: Korean amount text, partner and lookup names, dates, reformatted numbers.
 * SumCalcToSourceData copies the grouped totals back onto each detail row of dtSourceDocu, matched
 * by NO_DOCU. CreateTableEPNOTE builds dtEPNOTE, a budget-line table, from those detail rows.
 * GetTableEPNOTE builds that table on the first request and returns the same instance afterwards.
 * Columns.Add throws if the name already exists, so any method that adds columns without a
 * Contains check can run only once per table.
 */
namespace account
{
	#region Using

	using System;
	using System.Data;
	using System.Windows.Forms;
	using Duzon.Windows.Print;
	using Duzon.Common.Forms;
	using Duzon.ERPU;
	using System.Collections.Generic;
	#endregion 

	public partial class R_FI_DOCU_HELPER
	{
		private void 동의과학대GROUP()
		{
			// The document code passed to GetNMMNG for every row, filling the 검수일자 column.
			string cd_docu = "D32";
			dtGroup.Columns.Add("검수일자", typeof(string));
			
			if (!dtGroup.Columns.Contains("AM_CR_GG"))
				dtGroup.Columns.Add("AM_CR_GG", typeof(string));
			if (!dtGroup.Columns.Contains("AM_CR_SUM_GG"))
				dtGroup.Columns.Add("AM_CR_SUM_GG", typeof(string));
			if (!dtGroup.Columns.Contains("AM_DR_GG"))
				dtGroup.Columns.Add("AM_DR_GG", typeof(string));
			if (!dtGroup.Columns.Contains("AM_DR_SUM_GG"))
				dtGroup.Columns.Add("AM_DR_SUM_GG", typeof(string));
			
			// Each of the four amount columns is written as "금" + the D.GetHangleAmt text with
			// every "정" removed + "(금" + the number with thousands separators + "원)". The
			// (decimal) casts need decimal values, so DBNull in these columns throws. The custom
			// "##,###" format turns 1234567 into "1,234,567" and turns 0 into an empty string,
			// which gives "(금원)".
			foreach(DataRow dr in DtGroup.Rows)
			{
				dr["AM_CR_GG"] = "금" + D.GetHangleAmt((decimal)dr["AM_CR"]).Replace("정", "") + "(금" + string.Format("{0:##,###}", dr["AM_CR"]) + "원)";
				dr["AM_CR_SUM_GG"] = "금" + D.GetHangleAmt((decimal)dr["AM_CR_SUM"]).Replace("정", "") + "(금" + string.Format("{0:##,###}", dr["AM_CR_SUM"]) + "원)";
				dr["AM_DR_GG"] = "금" + D.GetHangleAmt((decimal)dr["AM_DR"]).Replace("정", "") + "(금" + string.Format("{0:##,###}", dr["AM_DR"]) + "원)";
				dr["AM_DR_SUM_GG"] = "금" + D.GetHangleAmt((decimal)dr["AM_DR_SUM"]).Replace("정", "") + "(금" + string.Format("{0:##,###}", dr["AM_DR_SUM"]) + "원)";
				string NO_DOCU = D.GetString(dr["NO_DOCU"]);
				List<string> errors = null;
				errors = GetPartners2(NO_DOCU);
				// Partner names are collapsed to one string. An empty or null list gives "". Three
				// names give the first name + " 외 2건".
				if (errors == null || errors.Count == 0)
					dr["NM_PARTNER"] = "";
				else if (errors.Count == 1)
					dr["NM_PARTNER"] = errors[0];
				else
					dr["NM_PARTNER"] = errors[0] + " 외 " + (errors.Count - 1) + "건";
				
				// The errors variable is reused for the 기타소득자 names, which fill C19 with the same
				// one, first-plus-count or empty rule.
				errors = 기타소득자(NO_DOCU);
				if (errors == null || errors.Count == 0)
					dr["C19"] = "";
				else if (errors.Count == 1)
					dr["C19"] = errors[0];
				else
					dr["C19"] = errors[0] + " 외 " + (errors.Count - 1) + "건";
				
				dr["검수일자"] = GetNMMNG(NO_DOCU, cd_docu);
				// For login company code 3500, NM_BIZPLAN is overwritten with a fixed text after
				// the other fields are set.
				if (Global.MainFrame.LoginInfo.CompanyCode == "3500")
					dr["NM_BIZPLAN"] = "가온연구원";
			}
		}
		
		private void 충청대GROUP()
		{
			dtGroup.Columns.Add("NM_PROPO", typeof(string));
			dtGroup.Columns.Add("NM_LEADER", typeof(string));
			dtGroup.Columns.Add("YM_START", typeof(string));
			dtGroup.Columns.Add("YM_END", typeof(string));
			dtGroup.Columns.Add("DC_RMK1", typeof(string));
			dtGroup.Columns.Add("DC_RMK2", typeof(string));
			
			DataRow[] drs = null;
			string NO_DOCU = "";
			
			DataTable dtdept = null;
			// The department table is loaded once, before the loop, and reused for every row.
			dtdept = _M.Get충청대부서정보();
			foreach (DataRow dr in DtGroup.Rows)
			{
				drs = dtdept.Select("CD_DEPT = '" + D.GetString(dr["CD_WDEPT"]) + "'");
				// Remarks are copied only when exactly one department matches CD_WDEPT. No match
				// or several matches leave DC_RMK1 and DC_RMK2 empty.
				if (drs != null && drs.Length == 1)
				{
					dr["DC_RMK1"] = drs[0]["DC_RMK1"];
					dr["DC_RMK2"] = drs[0]["DC_RMK2"];
				}
				
				// When dtV2 is null the project fields stay empty. Otherwise the first row with
				// the same NO_DOCU supplies them.
				if (dtV2 != null)
				{
					NO_DOCU = D.GetString(dr["NO_DOCU"]);
					drs = dtV2.Select("NO_DOCU = '" + NO_DOCU + "'");
					
					if (drs != null && drs.Length > 0)
					{
						dr["NM_PROPO"] = drs[0]["NM_PROPO"];
						dr["NM_LEADER"] = drs[0]["NM_LEADER"];
						dr["YM_START"] = drs[0]["YM_START"];
						dr["YM_END"] = drs[0]["YM_END"];
					}
				}
			}
		}
		
		private void 건강관리협회GROUP()
		{
			dtGroup.Columns.Add("DT_TODAY", typeof(string));
			dtGroup.Columns.Add("NM_DEPT_WRITE", typeof(string));
			dtGroup.Columns.Add("DT_ACCT1", typeof(string));
			dtGroup.Columns.Add("DT_ACCT2", typeof(string));
			dtGroup.Columns.Add("발의", typeof(string));
			dtGroup.Columns.Add("계약", typeof(string));
			dtGroup.Columns.Add("지출원인행위부등기", typeof(string));
			dtGroup.Columns.Add("납품", typeof(string));
			dtGroup.Columns.Add("검수", typeof(string));
			dtGroup.Columns.Add("출납부등기", typeof(string));
			dtGroup.Columns.Add("청구", typeof(string));
			dtGroup.Columns.Add("발의2", typeof(string));
			dtGroup.Columns.Add("지출부등기", typeof(string));
			dtGroup.Columns.Add("하단일자", typeof(string));
			dtGroup.Columns.Add("D34", typeof(string));
			dtGroup.Columns.Add("D3567", typeof(string));
			
			foreach(DataRow dr in DtGroup.Rows)
			{
				// _M.MergeBanH is called once per row, before any branch reads BANH_DT_ACCT.
				_M.MergeBanH(DtGroup, dtBANH, dr);
				
				// The date columns depend on CD_DOCU and TP_EPNOTE being the same letter K, L or
				// M. For K and M, DT_ACCT1 is the row's own DT_ACCT. For L it is BANH_DT_ACCT. Any
				// other combination leaves DT_ACCT1 unset.
				if((D.GetString(dr["CD_DOCU"]) == "K" && D.GetString(dr["TP_EPNOTE"]) == "K") || (D.GetString(dr["CD_DOCU"]) == "M" && D.GetString(dr["TP_EPNOTE"]) == "M"))
				{
					dr["DT_ACCT1"] = dr["DT_ACCT"];
				}
				else if(D.GetString(dr["CD_DOCU"]) == "L" && D.GetString(dr["TP_EPNOTE"]) == "L")
				{
					dr["DT_ACCT1"] = dr["BANH_DT_ACCT"];
				}
								
				// DT_ACCT2 is filled only for L and M.
				if ((D.GetString(dr["CD_DOCU"]) == "L" && D.GetString(dr["TP_EPNOTE"]) == "L") ||
				    (D.GetString(dr["CD_DOCU"]) == "M" && D.GetString(dr["TP_EPNOTE"]) == "M"))
					dr["DT_ACCT2"] = dr["DT_ACCT"];
				
				// For K, the seven stage columns up to 청구 all get DT_ACCT, and 발의2, 지출부등기 and 하단일자
				// stay empty. For L, the same seven columns take BANH_DT_ACCT and the last three
				// take DT_ACCT. For M, all ten take DT_ACCT.
				if (D.GetString(dr["CD_DOCU"]) == "K" && D.GetString(dr["TP_EPNOTE"]) == "K")
				{
					dr["발의"] = dr["계약"] =
						dr["지출원인행위부등기"] = dr["납품"] = dr["검수"] = dr["출납부등기"]  			
						= dr["청구"] = dr["DT_ACCT"];
				}
				else if (D.GetString(dr["CD_DOCU"]) == "L" && D.GetString(dr["TP_EPNOTE"]) == "L")
				{
					dr["청구"] = dr["발의"] = dr["계약"] = dr["지출원인행위부등기"] =
						dr["납품"] = dr["검수"] = dr["출납부등기"]  			
						= dr["BANH_DT_ACCT"];

					dr["발의2"] = dr["지출부등기"] =
						dr["하단일자"]  			
						= dr["DT_ACCT"];
				}
				else if (D.GetString(dr["CD_DOCU"]) == "M" && D.GetString(dr["TP_EPNOTE"]) == "M")
				{
					dr["발의"] = dr["계약"] = dr["지출원인행위부등기"] = dr["납품"] = dr["검수"] =
						dr["출납부등기"] = dr["청구"] = dr["발의2"] = dr["지출부등기"] =
						dr["하단일자"]  			
						= dr["DT_ACCT"];
				}
				
				dr["D34"] = GetNMMNG(dr, "D34");
				string D35 = GetNMMNG(dr, "D35");
				string D36 = GetNMMNG(dr, "D36");
				string D37 = GetNMMNG(dr, "D37");
				// D3567 takes the first non-empty value of D35, D36 and D37, in that order. If all
				// three are empty the column stays unset.
				if (D35 != string.Empty)
					dr["D3567"] = D35;
				else if (D36 != string.Empty)
					dr["D3567"] = D36;
				else if (D37 != string.Empty)
					dr["D3567"] = D37;
				dr["DT_TODAY"] = Global.MainFrame.GetStringToday;
				dr["NM_DEPT_WRITE"] = D.GetString(dr["NM_DEPT"]) 
					+ "/" + D.GetString(dr["NM_WRITE"]);
				
				// A 10-character NO_COMPANY is split 3-2-5, so "1234567890" becomes
				// "123-45-67890". Values of any other length are left as they are.
				if (D.GetString(dr["NO_COMPANY"]).Length == 10)
					dr["NO_COMPANY"] = D.GetString(dr["NO_COMPANY"]).Substring(0, 3)
						+ "-" + D.GetString(dr["NO_COMPANY"]).Substring(3, 2)
							+ "-" + D.GetString(dr["NO_COMPANY"]).Substring(5, 5);
			}
		}
		
		private void CVNETGROUP()
		{
			dtGroup.Columns.Add("CD_NM_DEPT", typeof(string));
			
			foreach(DataRow dr in DtGroup.Rows)
			{
				// CD_NM_DEPT is the code, then one space, then the name.
				dr["CD_NM_DEPT"] = D.GetString(dr["CD_WDEPT"]) + " " + D.GetString(dr["NM_DEPT"]);
			}
		}
		
		private void 서울산업통상GROUP()
		{
			dtGroup.Columns.Add("NM_CD_BIZAREA", typeof(string));
			dtGroup.Columns.Add("NM_CD_DEPT", typeof(string));
			dtGroup.Columns.Add("NM_BGACCT_PIPE", typeof(string));
			dtGroup.Columns.Add("DT_TODAY", typeof(string));
			dtGroup.Columns.Add("AM_DR_SUM_AND_HANGLE", typeof(string));
			
			foreach(DataRow dr in DtGroup.Rows)
			{
				// NM_CD_BIZAREA is filled only when the code is non-empty, as name/code.
				// NM_CD_DEPT below follows the same rule.
				if(D.GetString(dr["CD_BIZAREA"]) != string.Empty)
					dr["NM_CD_BIZAREA"] = D.GetString(dr["NM_BIZAREA"]) + "/" + D.GetString(dr["CD_BIZAREA"]);
				
				if(D.GetString(dr["CD_WDEPT"]) != string.Empty)
					dr["NM_CD_DEPT"] = D.GetString(dr["NM_DEPT"]) + "/" + D.GetString(dr["CD_WDEPT"]);
				
				// The six level names of the budget account are passed to D.GetStringPipe with ">"
				// as the first argument.
				dr["NM_BGACCT_PIPE"] = D.GetStringPipe(">", 
				                           D.GetString(dr["NM_1LEVEL"]), 
				                           D.GetString(dr["NM_2LEVEL"]), 
				                           D.GetString(dr["NM_3LEVEL"]), 
				                           D.GetString(dr["NM_4LEVEL"]), 
				                           D.GetString(dr["NM_5LEVEL"]), 
				                           D.GetString(dr["NM_6LEVEL"]));
			
				dr["DT_TODAY"] = Global.MainFrame.GetStringToday;

				// The C# literal "\\" is a single backslash. A Korean text X and a sum of 50000
				// give "일금X(\50,000)".
				dr["AM_DR_SUM_AND_HANGLE"] = "일금" 
					+ D.GetString(dr["AM_DR_SUM_HANGLE"]) 
					+ "(\\" + string.Format("{0:##,###}", dr["AM_DR_SUM"]) + ")";
			}
		}
		
		private void 현진스틸GROUP()
		{			
			// Ten DR_SUM_n and ten CR_SUM_n columns, n from 1 to 10, are added before any row is
			// filled.
			for(int i = 1; i <= 10; i++)
			{
				DtGroup.Columns.Add("DR_SUM_" + D.GetString(i), typeof(string));
				DtGroup.Columns.Add("CR_SUM_" + D.GetString(i), typeof(string));	
			}
			
			foreach (DataRow dr in DtGroup.Rows)
			{
				// Only the iteration whose i equals the length of the amount's D.GetString text
				// calls _M.금액쪼개기, so each amount is split at most once in this loop. For example,
				// 12345 has length 5 and is passed with 5.
				for(int i = 1, j = 10; i <= 10; i++, j--)
				{
					if (D.GetString(D.GetDecimal(dr["AM_DR_SUM"])).Length == i)
						_M.금액쪼개기(dr, "DR_SUM_", "AM_DR_SUM", i);
					
					if (D.GetString(D.GetDecimal(dr["AM_CR_SUM"])).Length == i)
						_M.금액쪼개기(dr, "CR_SUM_", "AM_CR_SUM", i);
				}
				
				// Amounts whose text is longer than 10 match no iteration of the loop, so they are
				// passed with 10 here.
				if (D.GetString(D.GetDecimal(dr["AM_DR_SUM"])).Length > 10)
					_M.금액쪼개기(dr, "DR_SUM_", "AM_DR_SUM", 10);
					
				if (D.GetString(D.GetDecimal(dr["AM_CR_SUM"])).Length > 10)
					_M.금액쪼개기(dr, "CR_SUM_", "AM_CR_SUM", 10);
			}			
		}
		
		private void 정일스톨트GROUP()
		{
			if (!dtGroup.Columns.Contains("NO_DOCU_NEW"))
				dtGroup.Columns.Add("NO_DOCU_NEW", typeof(string));
			
			foreach (DataRow dr in DtGroup.Rows)
			{				
				// Only a 15-character NO_DOCU is reformatted: characters 2–5, 6–7, 8–9 and 11–14
				// become "aaaa/bb/cc-dddd". Characters 0, 1 and 10 are dropped.
				if (D.GetString(dr["NO_DOCU"]).Length == 15)
					dr["NO_DOCU_NEW"] = D.GetString(dr["NO_DOCU"]).Substring(2, 4) + "/"
						+ D.GetString(dr["NO_DOCU"]).Substring(6, 2) + "/"
							+ D.GetString(dr["NO_DOCU"]).Substring(8, 2) + "-"
								+ D.GetString(dr["NO_DOCU"]).Substring(11, 4);
			}	
		}
		
		private void 한화투자신탁GROUP()
		{	
			foreach (DataRow dr in DtGroup.Rows)
			{
				// Every occurrence of "원정" is removed from the Korean total text. Rows with DBNull
				// end up with the text that D.GetString returns.
				dr["AM_DR_SUM_HANGLE"] = D.GetString(dr["AM_DR_SUM_HANGLE"]).Replace("원정", "");
			}
		}
		
		private void CBS전표GROUP()
		{
			dtGroup.Columns.Add("BANH_DT_ACCT", typeof(string));
			dtGroup.Columns.Add("BANH_AM_DOCU", typeof(decimal));
			dtGroup.Columns.Add("BAN_AM_AMT", typeof(decimal));
			dtGroup.Columns.Add("AM_MIN", typeof(decimal));
			dtGroup.Columns.Add("TAX_NO_COMPANY", typeof(string));
			dtGroup.Columns.Add("TAX_LN_PARTNER", typeof(string));
			if (!dtGroup.Columns.Contains("NM_CC"))
				dtGroup.Columns.Add("NM_CC", typeof(string));
			if (!dtGroup.Columns.Contains("TP_EVIDENCE"))
				dtGroup.Columns.Add("TP_EVIDENCE", typeof(string));
			// filter is built once per group row and reused for the detail, dtGARNOVO and
			// dtSourceTax lookups.
			string filter;
			DataRow[] drs;
			decimal cd_cc, cd_evidence;
		
			foreach (DataRow dr in DtGroup.Rows)
			{
				filter = "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'";
				
				drs = dtSourceDocu.Select(filter);
				cd_cc = 0;
				cd_evidence = 0;
				// Each detail row's CD_CC is compared with the previous row's value, starting from
				// 0, and NM_CC is taken when it is greater. For CD_CC values 3, 1, 2, the first
				// row sets NM_CC (3 > 0), the second does not (1 < 3), and the third does (2 > 1),
				// so NM_CC ends up from the third row. TP_EVIDENCE follows the same rule with
				// CD_EVIDENCE.
				foreach (DataRow d in drs)
				{
					if (cd_cc < D.GetDecimal(d["CD_CC"]))
						dr["NM_CC"] = d["NM_CC"];
					if (cd_evidence < D.GetDecimal(d["CD_EVIDENCE"]))
						dr["TP_EVIDENCE"] = d["TP_EVIDENCE"];
					cd_cc = D.GetDecimal(d["CD_CC"]);
					cd_evidence = D.GetDecimal(d["CD_EVIDENCE"]);
				}

				// Without dtGARNOVO the tax and partner fields are skipped, but NM_CC and
				// TP_EVIDENCE are already set.
				if (dtGARNOVO == null)
					continue;
				
				DataRow[] cbss = dtGARNOVO.Select(filter);
				DataRow[] taxs = dtSourceTax.Select(filter);
				
				if ((cbss == null || cbss.Length == 0) &&
				    (taxs == null || taxs.Length == 0))
					continue;
				
				// Every column of dtGARNOVO is copied by name from its first match, so each of
				// those column names must already exist in the group table.
				if (cbss != null && cbss.Length > 0)
				{
					foreach (DataColumn c in dtGARNOVO.Columns)
						dr[c.ColumnName] = cbss[0][c.ColumnName];
				}
					
				if (taxs != null && taxs.Length > 0)
				{
					dr["TAX_LN_PARTNER"] = taxs[0]["TAX_LN_PARTNER"];
					// TAX_NO_COMPANY is taken from the tax row's TAX_ID_UPDATE column.
					dr["TAX_NO_COMPANY"] = taxs[0]["TAX_ID_UPDATE"];
				}					
			}
		}
		
		private void SumCalcToSourceData()
		{
			// Returns before adding any columns when there is no group table, so dtSourceDocu
			// keeps its shape.
			if (dtGroup == null)
				return;
			dtSourceDocu.Columns.Add("AM_DR_SUM_HANGLE", typeof(string));
			dtSourceDocu.Columns.Add("AM_DR_SUM", typeof(decimal));
			dtSourceDocu.Columns.Add("AM_CR_SUM", typeof(decimal));
			dtSourceDocu.Columns.Add("NM_COMPANY", typeof(string));
			dtSourceDocu.Columns.Add("AM_SUM_TAXVAT", typeof(decimal));
			dtSourceDocu.Columns.Add("AM_SUM_TAXVAT_HANGLE", typeof(string));

			string NO_DOCU;
			DataRow[] drs;
			foreach (DataRow dr in dtSourceDocu.Rows)
			{
				NO_DOCU = D.GetString(dr["NO_DOCU"]);
				// Each detail row takes the totals of the first group row with the same NO_DOCU.
				// Detail rows with no group row keep these new columns as DBNull. dtGroup must
				// already contain AM_SUM_TAXVAT and AM_SUM_TAXVAT_HANGLE, because they are read
				// below.
				drs = dtGroup.Select("NO_DOCU = '" + NO_DOCU + "'");
				if (drs == null || drs.Length == 0)
					continue;
				
				dr["AM_DR_SUM_HANGLE"] = drs[0]["AM_DR_SUM_HANGLE"];
				dr["AM_DR_SUM"] = drs[0]["AM_DR_SUM"];
				dr["AM_CR_SUM"] = drs[0]["AM_CR_SUM"];							
			
				// For the MIRAEN and MIRAEN2 server keys, a zero debit total is replaced by the
				// credit total, so a credit-only voucher still prints an amount in AM_DR_SUM.
				if (D.서버키 == "MIRAEN2" || D.서버키 == "MIRAEN")
				{
					if (D.GetDecimal(drs[0]["AM_DR_SUM"]) != 0)
						dr["AM_DR_SUM"] = drs[0]["AM_DR_SUM"];
					else
						dr["AM_DR_SUM"] = drs[0]["AM_CR_SUM"];
				}
				
				dr["NM_COMPANY"] = Global.MainFrame.LoginInfo.CompanyName;
				dr["AM_SUM_TAXVAT"] = drs[0]["AM_SUM_TAXVAT"];
				dr["AM_SUM_TAXVAT_HANGLE"] = drs[0]["AM_SUM_TAXVAT_HANGLE"];
			}
		}
		
		#region CreateTableEPNOTE()
		private void CreateTableEPNOTE()
		{
			// "-1" matches neither filter branch, so both debit and credit lines are kept. Lines
			// with an empty TP_DRCR are still skipped.
			CreateTableEPNOTE("-1");
		}
		
		/// <summary>
		/// Each call replaces dtEPNOTE with a new table. A row is added for every detail row that
		/// has NM_BGACCT and passes the side and server-key filters.
		/// </summary>
		private void CreateTableEPNOTE(string p_tp_drcr)
		{
			dtEPNOTE = new DataTable();

			dtEPNOTE.Columns.Add("NO_DOCU", typeof(string));
			dtEPNOTE.Columns.Add("CD_BGACCT", typeof(string));
			dtEPNOTE.Columns.Add("NM_BGACCT", typeof(string));
			dtEPNOTE.Columns.Add("NM_EPNOTE", typeof(string));
			dtEPNOTE.Columns.Add("AM_ACTSUM", typeof(decimal));
			dtEPNOTE.Columns.Add("AM_JSUM", typeof(decimal));
			dtEPNOTE.Columns.Add("AM_AMT", typeof(decimal));
			dtEPNOTE.Columns.Add("AM_ACC", typeof(decimal));
			dtEPNOTE.Columns.Add("AM_JAN", typeof(decimal));
			dtEPNOTE.Columns.Add("LN_PARTNER", typeof(string));
			dtEPNOTE.Columns.Add("C15", typeof(string));
			dtEPNOTE.Columns.Add("AM_DR_SUM", typeof(decimal));
			dtEPNOTE.Columns.Add("AM_CR_SUM", typeof(decimal));
			dtEPNOTE.Columns.Add("AM_DR_SUM_HANGLE", typeof(string));
			dtEPNOTE.Columns.Add("DT_ACCT", typeof(string));
			dtEPNOTE.Columns.Add("NM_BIZPLAN", typeof(string));
			dtEPNOTE.Columns.Add("AM_DR", typeof(decimal));
			dtEPNOTE.Columns.Add("AM_CR", typeof(decimal));
			dtEPNOTE.Columns.Add("NM_NOTE", typeof(string));
			dtEPNOTE.Columns.Add("A21", typeof(string));
			dtEPNOTE.Columns.Add("NM_BUDGET", typeof(string));
			dtEPNOTE.Columns.Add("NM_PARTBANK_NO_DEPOSIT2", typeof(string));
			dtEPNOTE.Columns.Add("NM_1LEVEL", typeof(string));
			dtEPNOTE.Columns.Add("NM_2LEVEL", typeof(string));
			dtEPNOTE.Columns.Add("NM_3LEVEL", typeof(string));
			dtEPNOTE.Columns.Add("NM_4LEVEL", typeof(string));
			dtEPNOTE.Columns.Add("NEW_AM_ACTSUM", typeof(string));
			dtEPNOTE.Columns.Add("NEW_AM_JAN", typeof(decimal));
			dtEPNOTE.Columns.Add("NEW2_AM_ACTSUM", typeof(decimal));
			dtEPNOTE.Columns.Add("NEW2_AM_JSUM", typeof(decimal));
			dtEPNOTE.Columns.Add("NEW2_AM_ACC", typeof(decimal));
			dtEPNOTE.Columns.Add("NEW2_AM_JAN", typeof(decimal));
			
			string tp_drcr, cd_bgact;
			string V_AM_ACTSUM;
			DataRow newRow;
			decimal p_amjsum;
			
			foreach (DataRow dr in dtSourceDocu.Rows)
			{
				if (D.HasValue(dr["NM_BGACCT"]))
				{
					tp_drcr = D.GetString(dr["TP_DRCR"]);
					
					if (tp_drcr == "")
						continue;
					
					// "1" keeps only TP_DRCR "1" and "2" keeps only "2". Any other argument keeps
					// both.
					if (p_tp_drcr == "1")
					{
						if (tp_drcr != "1")
							continue;
					}
					else if (p_tp_drcr == "2")
					{
						if (tp_drcr != "2")
							continue;
					}

					// Except for the DIT and V2 server keys, lines whose AM_ACTSUM text is empty
					// or "0" are dropped. DIT instead drops lines with an empty CD_BGACCT.
					if (D.서버키 != "DIT" && D.서버키 != "V2")
					{
						V_AM_ACTSUM = D.GetString(dr["AM_ACTSUM"]);
						if (V_AM_ACTSUM == "" || V_AM_ACTSUM == "0")
							continue;
					}

					if (D.서버키 == "DIT")
					{
						cd_bgact = D.GetString(dr["CD_BGACCT"]);

						if (cd_bgact == "")
							continue;
					}
					
					newRow = dtEPNOTE.NewRow();
					newRow["NO_DOCU"] = dr["NO_DOCU"];
					newRow["CD_BGACCT"] = dr["CD_BGACCT"];
					newRow["NM_BGACCT"] = dr["NM_BGACCT"];
					newRow["NM_EPNOTE"] = dr["NM_EPNOTE"];
					newRow["AM_ACTSUM"] = dr["AM_ACTSUM"];
					newRow["AM_JSUM"] = dr["AM_JSUM"];
					newRow["AM_AMT"] = dr["AM_AMT"];

					// For DIT, all the accumulated and remaining amounts come from _M helpers, in
					// a fixed order. NEW2_AM_JSUM is ModifyJsum minus the line's AM_AMT, and
					// NEW2_AM_ACC and NEW2_AM_JAN are derived from it. AM_ACC is then computed
					// from the row's own AM_JSUM, and AM_JAN from AM_ACC.
					if (D.서버키 == "DIT")
					{
						newRow["NEW2_AM_ACTSUM"] = _M.ModifyActsum2(DtSourceDocu, dr);
						p_amjsum = _M.ModifyJsum(dr);
						newRow["NEW2_AM_JSUM"] = p_amjsum - D.GetDecimal(dr["AM_AMT"]);
						newRow["NEW2_AM_ACC"] = _M.ModifyAmacc(DtSourceDocu, dr, D.GetDecimal(newRow["NEW2_AM_JSUM"]));
						newRow["NEW2_AM_JAN"] = _M.ModifyAmjan2(DtSourceDocu, dr, D.GetDecimal(newRow["NEW2_AM_ACTSUM"]), D.GetDecimal(newRow["NEW2_AM_ACC"]));
						newRow["AM_ACC"] = _M.ModifyAmacc(DtSourceDocu, dr, D.GetDecimal(dr["AM_JSUM"]));
						newRow["AM_JAN"] = _M.ModifyAmjan(DtSourceDocu, dr, D.GetDecimal(newRow["AM_ACC"]));
						newRow["NEW_AM_ACTSUM"] = _M.ModifyActsum(DtSourceDocu, dr);
						newRow["NEW_AM_JAN"] = _M.ModifyAmjan2(DtSourceDocu, dr, D.GetDecimal(newRow["NEW_AM_ACTSUM"].ToString()), D.GetDecimal(newRow["AM_ACC"]));
					}
					else if (D.서버키 == "NSU")
					{
						// For NSU, AM_JSUM is replaced by the value from _M.ModifyJsum_NSU before
						// the accumulated and remaining amounts are derived.
						p_amjsum = _M.ModifyJsum_NSU(DtSourceDocu, dr);
						newRow["AM_JSUM"] = p_amjsum;
						newRow["AM_ACC"] = (decimal)newRow["AM_JSUM"] + (decimal)newRow["AM_AMT"];
						newRow["AM_JAN"] = (decimal)newRow["AM_ACTSUM"] - (decimal)newRow["AM_ACC"];
					}
					else
					{
						// With AM_ACTSUM 1000, AM_JSUM 300 and AM_AMT 200, AM_ACC is 500 and
						// AM_JAN is 500. The casts need non-null decimals, so DBNull in these
						// columns throws InvalidCastException.
						newRow["AM_ACC"] = (decimal)newRow["AM_JSUM"] + (decimal)newRow["AM_AMT"];
						newRow["AM_JAN"] = (decimal)newRow["AM_ACTSUM"] - (decimal)newRow["AM_ACC"];
					}
					
					newRow["LN_PARTNER"] = dr["LN_PARTNER"];
					newRow["C15"] = dr["C15"];
					newRow["A21"] = dr["A21"];
					newRow["AM_DR"] = dr["AM_DR"];
					newRow["AM_CR"] = dr["AM_CR"];
					newRow["AM_DR_SUM"] = dr["AM_DR_SUM"];
					newRow["AM_CR_SUM"] = dr["AM_CR_SUM"];
					newRow["AM_DR_SUM_HANGLE"] = dr["AM_DR_SUM_HANGLE"];
					newRow["DT_ACCT"] = dr["DT_ACCT"];
					newRow["NM_BIZPLAN"] = dr["NM_BIZPLAN"];
					newRow["NM_NOTE"] = dr["NM_NOTE"];
					newRow["NM_BUDGET"] = dr["NM_BUDGET"];
					// Bank name and deposit number are joined by one space. If both are empty, the
					// result is a single space.
					newRow["NM_PARTBANK_NO_DEPOSIT2"] = D.GetString(dr["NM_PARTBANK"]) + " " + D.GetString(dr["NO_DEPOSIT_2"]);
					newRow["NM_1LEVEL"] = dr["NM_1LEVEL"];
					newRow["NM_2LEVEL"] = dr["NM_2LEVEL"];
					newRow["NM_3LEVEL"] = dr["NM_3LEVEL"];
					newRow["NM_4LEVEL"] = dr["NM_4LEVEL"];
					dtEPNOTE.Rows.Add(newRow);
				}
			}
		}
		#endregion
		
		public DataTable GetTableEPNOTE(string tp_drcr)
		{
			// Once built, the cached table is returned, whatever tp_drcr is passed later. The
			// argument only takes effect on the first call, or after dtEPNOTE is set back to null.
			if (dtEPNOTE != null)
				return dtEPNOTE;
			else
			{
				CreateTableEPNOTE(tp_drcr);
				return dtEPNOTE;
			}
		}
	}
}
