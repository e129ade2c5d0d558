/*
 * Fills the voucher print table in place, row by row, before printing. It adds display text for
 * the writer and for management items, summary text for management items and tax invoices, budget
 * execution amounts from a stored procedure, and approval line data copied from dtGWLINE. Most
 * methods first add any output column the table lacks and then loop over its rows, so they can run
 * on a table that lacks those columns. The methods share the class fields DtSourceDocu,
 * dtSourceDocu, dtSourceTax and dtGWLINE. 그룹웨어 calls Init그룹웨어 first, so its columns exist before
 * any value is copied into them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Duzon.ERPU;
using Duzon.Common.Forms;

namespace account
{
	/// <summary>
	/// ** R_FI_DOCU_HELPER Class입니다.
	/// <para>FI_DOCU 화면 전용으로 만들어진 클래스 입니다.</para>
	/// </summary>
	public partial class R_FI_DOCU_HELPER
	{
		/// <summary>
		/// 작성자 및 거래처 관리항목 표시
		/// </summary>
		private void welsano()
		{
			// Every row is changed in place, and the new text replaces the old value. Running the
			// method a second time appends the id and name again.
			foreach (DataRow row in DtSourceDocu.Rows)
			{
				// The writer name becomes "name(id)". For example, NM_WRITE "Kim" with ID_WRITE
				// "k01" gives "Kim(k01)".
				row["NM_WRITE"] = D.GetString(row["NM_WRITE"]) + '(' + D.GetString(row["ID_WRITE"]) + ')';
				// Slots 1 to 8 are checked in order, and only the first slot whose code is A06 or
				// A09 is changed. Later matching slots stay as they are. For example, CD_MNG2 =
				// "A06" with CD_MNGD2 "100" and NM_MNGD2 "X" gives CD_MNGD2 = "100-X".
				if (D.GetString(row["CD_MNG1"]) == "A06" || D.GetString(row["CD_MNG1"]) == "A09")
					row["CD_MNGD1"] = D.GetString(row["CD_MNGD1"]) + '-' + D.GetString(row["NM_MNGD1"]);
				else if (D.GetString(row["CD_MNG2"]) == "A06" || D.GetString(row["CD_MNG2"]) == "A09")
					row["CD_MNGD2"] = D.GetString(row["CD_MNGD2"]) + '-' + D.GetString(row["NM_MNGD2"]);
				else if (D.GetString(row["CD_MNG3"]) == "A06" || D.GetString(row["CD_MNG3"]) == "A09")
					row["CD_MNGD3"] = D.GetString(row["CD_MNGD3"]) + '-' + D.GetString(row["NM_MNGD3"]);
				else if (D.GetString(row["CD_MNG4"]) == "A06" || D.GetString(row["CD_MNG4"]) == "A09")
					row["CD_MNGD4"] = D.GetString(row["CD_MNGD4"]) + '-' + D.GetString(row["NM_MNGD4"]);
				else if (D.GetString(row["CD_MNG5"]) == "A06" || D.GetString(row["CD_MNG5"]) == "A09")
					row["CD_MNGD5"] = D.GetString(row["CD_MNGD5"]) + '-' + D.GetString(row["NM_MNGD5"]);
				else if (D.GetString(row["CD_MNG6"]) == "A06" || D.GetString(row["CD_MNG6"]) == "A09")
					row["CD_MNGD6"] = D.GetString(row["CD_MNGD6"]) + '-' + D.GetString(row["NM_MNGD6"]);
				else if (D.GetString(row["CD_MNG7"]) == "A06" || D.GetString(row["CD_MNG7"]) == "A09")
					row["CD_MNGD7"] = D.GetString(row["CD_MNGD7"]) + '-' + D.GetString(row["NM_MNGD7"]);
				else if (D.GetString(row["CD_MNG8"]) == "A06" || D.GetString(row["CD_MNG8"]) == "A09")
					row["CD_MNGD8"] = D.GetString(row["CD_MNGD8"]) + '-' + D.GetString(row["NM_MNGD8"]);
			}
		}

		/// <summary>
		/// D08 관리항목명 표시
		/// </summary>
		private void belrovel()
		{
			// The column is created as a string column only when absent, so repeated calls do not
			// fail on a duplicate column.
			if (!dtSourceDocu.Columns.Contains("D08")) dtSourceDocu.Columns.Add("D08", typeof(string));
			foreach (DataRow row in DtSourceDocu.Rows)
			{
				// The value from GetNMMNG overwrites D08 on every row each time this runs.
				row["D08"] = GetNMMNG(row, "D08");
			}
		}

		/// <summary>
		/// 관리항목 및 세금계산서 요약 표시
		/// </summary>
		private void belvatia()
		{
			// Both summary columns are string columns, created only when absent, so the writes at
			// the end of the loop always have a target.
			if (!DtSourceDocu.Columns.Contains("DOMINO_MNGD")) DtSourceDocu.Columns.Add("DOMINO_MNGD", typeof(string));
			if (!DtSourceDocu.Columns.Contains("DOMINO_TAX")) DtSourceDocu.Columns.Add("DOMINO_TAX", typeof(string));
			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				// Runs for each row before the TAX_* fields below are read from that same row.
				_M.MegerTax(DtSourceDocu, dtSourceTax, dr);
				string mngdStr = string.Empty;
				// Only slots whose detail name is non-empty are added, each as "name[detail] "
				// with a trailing space. For example, slot 1 "Dept"/"Sales" and an empty slot 2
				// give "Dept[Sales] ".
				for (int i = 1; i <= 8; i++)
				{
					if (D.GetString(dr["NM_MNGD" + i]) != "")
					{
						mngdStr += D.GetString(dr["NM_MNG" + i]) + "[" + D.GetString(dr["NM_MNGD" + i]) + "] ";
					}
				}
				// A row with no filled slot gets an empty string rather than DBNull.
				dr["DOMINO_MNGD"] = mngdStr;

				// Tax
				// 사업자번호
				string taxIDUpdate = "";
				// A registration number is included only when non-empty. Otherwise this part adds
				// nothing to the summary.
				if (D.GetString(dr["TAX_ID_UPDATE"]) != "") taxIDUpdate = "사업자등록번호 [" + D.GetString(dr["TAX_ID_UPDATE"]) + "] ";
				// 공급가액
				string taxAMTAXSTD = "";
				// The non-empty check keeps null and DBNull away from Convert.ToDecimal. The
				// "{0:n0}" format adds group separators and drops decimals, so 1234567 prints as
				// "1,234,567".
				if (D.GetString(dr["TAX_AM_TAXSTD"]) != "") taxAMTAXSTD = "공급가액[" + string.Format("{0:n0}", Convert.ToDecimal(dr["TAX_AM_TAXSTD"])) + "] ";
				// 공제.불공제 / 일반.유형자산.구
				string taxTPTax = string.Empty;
				// Type "22" gives [불공]. Type "21" gives [고정] only when TAX_NO_ASSET is filled.
				// Every other case, including an empty type or "21" without an asset number, falls
				// to [일반].
				if (D.GetString(dr["TAX_TP_TAX"]).Equals("22")) taxTPTax = "[불공] ";
				else if (D.GetString(dr["TAX_TP_TAX"]).Equals("21") && D.GetString(dr["TAX_NO_ASSET"]) != "") taxTPTax = "[고정] ";
				else taxTPTax = "[일반] ";
				// 전자발행/종이
				string taxYNISS = string.Empty;
				// Only "2" gives [전자]. Any other value, empty included, gives [종이].
				if (D.GetString(dr["TAX_YN_ISS"]).Equals("2")) taxYNISS = "[전자] ";
				else taxYNISS = "[종이] ";

				// The parts are joined in a fixed order: number, amount, tax type, issue type.
				// Because the tax type and issue type always produce text, DOMINO_TAX is never
				// empty.
				dr["DOMINO_TAX"] = taxIDUpdate + taxAMTAXSTD + taxTPTax + taxYNISS;
			}
		}

		/// <summary>
		/// 예산실행액 출력
		/// </summary>
		private void elletia2()
		{
			// The four result columns are decimal columns, created only when absent, so the writes
			// below always have a target column.
			if (!dtSourceDocu.Columns.Contains("AM_DR_BG")) dtSourceDocu.Columns.Add("AM_DR_BG", typeof(decimal));
			if (!dtSourceDocu.Columns.Contains("AM_ACTSUM_Y")) dtSourceDocu.Columns.Add("AM_ACTSUM_Y", typeof(decimal));
			if (!dtSourceDocu.Columns.Contains("AM_ACC_Y")) dtSourceDocu.Columns.Add("AM_ACC_Y", typeof(decimal));
			if (!dtSourceDocu.Columns.Contains("AM_JAN_Y")) dtSourceDocu.Columns.Add("AM_JAN_Y", typeof(decimal));


			DataTable dtb = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU", "CD_BGACCT", "CD_BIZPLAN", "CD_BUDGET", "YY");
			DataTable dtbCopy = new DataTable();
			dtbCopy.Columns.Add("AM_ACTSUM_Y", typeof(decimal));
			dtbCopy.Columns.Add("AM_ACC_Y", typeof(decimal));
			dtbCopy.Columns.Add("AM_ACTSUM_M", typeof(decimal));
			dtbCopy.Columns.Add("CD_BACCT");
			dtbCopy.Columns.Add("CD_BIZPLAN");
			dtbCopy.Columns.Add("CD_BUDGET");
			dtbCopy.Columns.Add("YM_BUDGET");
			dtbCopy.Columns.Add("CD_COMPANY");
			dtbCopy.Columns.Add("YY");

			// Select() with no filter returns all rows in their current order. The running totals
			// below depend on that order.
			DataRow[] drAM = dtSourceDocu.Select();
			decimal amDR = D.GetDecimal("0");
			decimal amACC = D.GetDecimal("0");
			string noDocu = "";

			foreach (DataRow dr in drAM)
			{
				// Every row of the same voucher is found here, and the results are written to
				// drSelected[0], the first of those rows, not to the current row.
				DataRow[] drSelected = dtSourceDocu.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
				// The totals reset whenever NO_DOCU differs from the previous row's. Rows of one
				// voucher must therefore be adjacent. With the order A, A, B, A, the totals for A
				// restart at the fourth row.
				if (noDocu != D.GetString(dr["NO_DOCU"])) { amDR = 0; amACC = 0; noDocu = D.GetString(dr["NO_DOCU"]); }

				object[] objReturn = null;
				// Only rows with a budget account call the procedure. Rows without one go to the
				// else branch.
				if (D.GetString(dr["CD_BGACCT"]) != "")
				{
					// The parameters are the login company code, budget, business plan, budget
					// account, and the YY and MM strings joined, in that order.
					object[] objParam = { Global.MainFrame.LoginInfo.CompanyCode, D.GetString(dr["CD_BUDGET"]), D.GetString(dr["CD_BIZPLAN"]), D.GetString(dr["CD_BGACCT"]), D.GetString(dr["YY"]) + D.GetString(dr["MM"]) };
					DBHelper.GetDataTable("UP_FI_ABUDGET_CHECK_PRINT", objParam, out objReturn);
					// The first three output values are read by position into total_m, acc_m and
					// am.
					decimal total_m = D.GetDecimal(objReturn[0]);
					decimal acc_m = D.GetDecimal(objReturn[1]);
					decimal am = D.GetDecimal(objReturn[2]);

					// The first row of the voucher is updated only when total_m or acc_m is
					// positive. Otherwise this row changes nothing, and it adds nothing to the
					// totals.
					if (total_m > 0 || acc_m > 0)
					{
						// 계좌과목
						drSelected[0]["AM_ACTSUM"] = am;
						// amDR and amACC keep summing the current row's AM_DR and AM_ACC over
						// qualifying rows of the voucher. For example, am = 1000 with AM_ACC
						// values of 100 and 250 gives AM_ACC = 350 and AM_JAN = 650 on the first
						// row.
						amDR += D.GetDecimal(dr["AM_DR"]);
						drSelected[0]["AM_DR_BG"] = amDR;
						amACC += D.GetDecimal(dr["AM_ACC"]);
						drSelected[0]["AM_ACC"] = amACC;
						drSelected[0]["AM_JAN"] = D.GetDecimal(drSelected[0]["AM_ACTSUM"]) - D.GetDecimal(drSelected[0]["AM_ACC"]);

						// 계좌과목 연간
						drSelected[0]["AM_ACTSUM_Y"] = total_m;
						drSelected[0]["AM_ACC_Y"] = acc_m;
						drSelected[0]["AM_JAN_Y"] = D.GetDecimal(drSelected[0]["AM_ACTSUM_Y"]) - D.GetDecimal(drSelected[0]["AM_ACC_Y"]);
					}
				}
				else
				{
					// A row without a budget account has its own amounts set to zero, not those of
					// the voucher's first row, and the running totals stay unchanged.
					dr["AM_ACTSUM"] = 0;
					dr["AM_DR_BG"] = 0;
					dr["AM_ACC"] = 0;
					dr["AM_JAN"] = 0;
				}
			}
		}



		/// <summary>
		/// Adds string columns for approval slots 1 to 5 and 21 to 25, each created only when
		/// absent. 그룹웨어 writes these columns in every case.
		/// </summary>
		private void Init그룹웨어()
		{
			#region  DtSourceDocu Clumn Add
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_1")) DtSourceDocu.Columns.Add("APP_NM_EMP_1", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_2")) DtSourceDocu.Columns.Add("APP_NM_EMP_2", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_3")) DtSourceDocu.Columns.Add("APP_NM_EMP_3", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_4")) DtSourceDocu.Columns.Add("APP_NM_EMP_4", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_5")) DtSourceDocu.Columns.Add("APP_NM_EMP_5", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_21")) DtSourceDocu.Columns.Add("APP_NM_EMP_21", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_22")) DtSourceDocu.Columns.Add("APP_NM_EMP_22", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_23")) DtSourceDocu.Columns.Add("APP_NM_EMP_23", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_24")) DtSourceDocu.Columns.Add("APP_NM_EMP_24", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_25")) DtSourceDocu.Columns.Add("APP_NM_EMP_25", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_1")) DtSourceDocu.Columns.Add("APP_DUTY_1", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_2")) DtSourceDocu.Columns.Add("APP_DUTY_2", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_3")) DtSourceDocu.Columns.Add("APP_DUTY_3", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_4")) DtSourceDocu.Columns.Add("APP_DUTY_4", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_5")) DtSourceDocu.Columns.Add("APP_DUTY_5", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_21")) DtSourceDocu.Columns.Add("APP_DUTY_21", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_22")) DtSourceDocu.Columns.Add("APP_DUTY_22", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_23")) DtSourceDocu.Columns.Add("APP_DUTY_23", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_24")) DtSourceDocu.Columns.Add("APP_DUTY_24", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DUTY_25")) DtSourceDocu.Columns.Add("APP_DUTY_25", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_1")) DtSourceDocu.Columns.Add("APP_DTACCT_1", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_2")) DtSourceDocu.Columns.Add("APP_DTACCT_2", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_3")) DtSourceDocu.Columns.Add("APP_DTACCT_3", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_4")) DtSourceDocu.Columns.Add("APP_DTACCT_4", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_5")) DtSourceDocu.Columns.Add("APP_DTACCT_5", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_21")) DtSourceDocu.Columns.Add("APP_DTACCT_21", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_22")) DtSourceDocu.Columns.Add("APP_DTACCT_22", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_23")) DtSourceDocu.Columns.Add("APP_DTACCT_23", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_24")) DtSourceDocu.Columns.Add("APP_DTACCT_24", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_DTACCT_25")) DtSourceDocu.Columns.Add("APP_DTACCT_25", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN1")) DtSourceDocu.Columns.Add("APP_SIGN1", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN2")) DtSourceDocu.Columns.Add("APP_SIGN2", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN3")) DtSourceDocu.Columns.Add("APP_SIGN3", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN4")) DtSourceDocu.Columns.Add("APP_SIGN4", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN5")) DtSourceDocu.Columns.Add("APP_SIGN5", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN21")) DtSourceDocu.Columns.Add("APP_SIGN21", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN22")) DtSourceDocu.Columns.Add("APP_SIGN22", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN23")) DtSourceDocu.Columns.Add("APP_SIGN23", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN24")) DtSourceDocu.Columns.Add("APP_SIGN24", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN25")) DtSourceDocu.Columns.Add("APP_SIGN25", typeof(string));
			if (!DtSourceDocu.Columns.Contains("APP_SIGN25")) DtSourceDocu.Columns.Add("APP_SIGN25", typeof(string));

			// Extra approval slots, approver numbers and TP_APP1 to TP_APP20 are added only when
			// this server key check passes. The same check guards the matching copies in 그룹웨어, so
			// those columns exist whenever they are written.
			if (Duzon.ERPU.MA.ServerKey(false, "CALMENIA"))
			{
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_6")) DtSourceDocu.Columns.Add("APP_NM_EMP_6", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_7")) DtSourceDocu.Columns.Add("APP_NM_EMP_7", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_8")) DtSourceDocu.Columns.Add("APP_NM_EMP_8", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_9")) DtSourceDocu.Columns.Add("APP_NM_EMP_9", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_10")) DtSourceDocu.Columns.Add("APP_NM_EMP_10", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_26")) DtSourceDocu.Columns.Add("APP_NM_EMP_26", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_27")) DtSourceDocu.Columns.Add("APP_NM_EMP_27", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_28")) DtSourceDocu.Columns.Add("APP_NM_EMP_28", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_29")) DtSourceDocu.Columns.Add("APP_NM_EMP_29", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_30")) DtSourceDocu.Columns.Add("APP_NM_EMP_30", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NO_EMP")) DtSourceDocu.Columns.Add("APP_NO_EMP", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP")) DtSourceDocu.Columns.Add("APP_NM_EMP", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NO_EMP_END")) DtSourceDocu.Columns.Add("APP_NO_EMP_END", typeof(string));
				if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_END")) DtSourceDocu.Columns.Add("APP_NM_EMP_END", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP1")) DtSourceDocu.Columns.Add("TP_APP1", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP2")) DtSourceDocu.Columns.Add("TP_APP2", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP3")) DtSourceDocu.Columns.Add("TP_APP3", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP4")) DtSourceDocu.Columns.Add("TP_APP4", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP5")) DtSourceDocu.Columns.Add("TP_APP5", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP6")) DtSourceDocu.Columns.Add("TP_APP6", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP7")) DtSourceDocu.Columns.Add("TP_APP7", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP8")) DtSourceDocu.Columns.Add("TP_APP8", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP9")) DtSourceDocu.Columns.Add("TP_APP9", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP10")) DtSourceDocu.Columns.Add("TP_APP10", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP11")) DtSourceDocu.Columns.Add("TP_APP11", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP12")) DtSourceDocu.Columns.Add("TP_APP12", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP13")) DtSourceDocu.Columns.Add("TP_APP13", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP14")) DtSourceDocu.Columns.Add("TP_APP14", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP15")) DtSourceDocu.Columns.Add("TP_APP15", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP16")) DtSourceDocu.Columns.Add("TP_APP16", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP17")) DtSourceDocu.Columns.Add("TP_APP17", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP18")) DtSourceDocu.Columns.Add("TP_APP18", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP19")) DtSourceDocu.Columns.Add("TP_APP19", typeof(string));
				if (!DtSourceDocu.Columns.Contains("TP_APP20")) DtSourceDocu.Columns.Add("TP_APP20", typeof(string));
			}
			#endregion
		}

		/// <summary>
		/// 그룹웨어 파트
		/// </summary>
		private void 그룹웨어()
		{
			// This runs before the early return, so the approval columns exist even when there is
			// no approval data to copy.
			Init그룹웨어();

			// With no approval rows, every approval column stays empty for all vouchers.
			if (dtGWLINE == null || dtGWLINE.Rows.Count == 0) return;
			DataRow[] dr = null;
			List<object> aa = new List<object>();

			foreach (DataRow row in DtSourceDocu.Rows)
			{
				// 결재정보
				if (dtGWLINE != null)
				{
					// Approval rows are matched to each print row by voucher number. Every line of
					// a voucher gets the same approval values.
					dr = dtGWLINE.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'");
					// Only the first matching approval row is used, and a voucher with no match
					// keeps empty columns. Source names have no underscore, so APP_NM_EMP1 fills
					// APP_NM_EMP_1.
					if (dr != null && dr.Length > 0)
					{
						row["APP_NM_EMP_1"] = dr[0]["APP_NM_EMP1"];
						row["APP_NM_EMP_2"] = dr[0]["APP_NM_EMP2"];
						row["APP_NM_EMP_3"] = dr[0]["APP_NM_EMP3"];
						row["APP_NM_EMP_4"] = dr[0]["APP_NM_EMP4"];
						row["APP_NM_EMP_5"] = dr[0]["APP_NM_EMP5"];
						row["APP_NM_EMP_21"] = dr[0]["APP_NM_EMP21"];
						row["APP_NM_EMP_22"] = dr[0]["APP_NM_EMP22"];
						row["APP_NM_EMP_23"] = dr[0]["APP_NM_EMP23"];
						row["APP_NM_EMP_24"] = dr[0]["APP_NM_EMP24"];
						row["APP_NM_EMP_25"] = dr[0]["APP_NM_EMP25"];
						row["APP_DUTY_1"] = dr[0]["APP_DUTY1"];
						row["APP_DUTY_2"] = dr[0]["APP_DUTY2"];
						row["APP_DUTY_3"] = dr[0]["APP_DUTY3"];
						row["APP_DUTY_4"] = dr[0]["APP_DUTY4"];
						row["APP_DUTY_5"] = dr[0]["APP_DUTY5"];
						row["APP_DUTY_21"] = dr[0]["APP_DUTY21"];
						row["APP_DUTY_22"] = dr[0]["APP_DUTY22"];
						row["APP_DUTY_23"] = dr[0]["APP_DUTY23"];
						row["APP_DUTY_24"] = dr[0]["APP_DUTY24"];
						row["APP_DUTY_25"] = dr[0]["APP_DUTY25"];
						// Only a value exactly 8 characters long is used, and its last four
						// characters are kept, so "12345678" becomes "5678". A value of any other
						// length leaves the target column unset.
						if (D.GetString(dr[0]["APP_DTACCT1"]).Length == 8) row["APP_DTACCT_1"] = D.GetString(dr[0]["APP_DTACCT1"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT2"]).Length == 8) row["APP_DTACCT_2"] = D.GetString(dr[0]["APP_DTACCT2"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT3"]).Length == 8) row["APP_DTACCT_3"] = D.GetString(dr[0]["APP_DTACCT3"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT4"]).Length == 8) row["APP_DTACCT_4"] = D.GetString(dr[0]["APP_DTACCT4"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT5"]).Length == 8) row["APP_DTACCT_5"] = D.GetString(dr[0]["APP_DTACCT5"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT21"]).Length == 8) row["APP_DTACCT_21"] = D.GetString(dr[0]["APP_DTACCT21"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT22"]).Length == 8) row["APP_DTACCT_22"] = D.GetString(dr[0]["APP_DTACCT22"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT23"]).Length == 8) row["APP_DTACCT_23"] = D.GetString(dr[0]["APP_DTACCT23"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT24"]).Length == 8) row["APP_DTACCT_24"] = D.GetString(dr[0]["APP_DTACCT24"]).Substring(4, 4);
						if (D.GetString(dr[0]["APP_DTACCT25"]).Length == 8) row["APP_DTACCT_25"] = D.GetString(dr[0]["APP_DTACCT25"]).Substring(4, 4);
						// Unlike the other approval fields, the APP_SIGN columns keep the same
						// names in the source and the target.
						row["APP_SIGN1"] = dr[0]["APP_SIGN1"];
						row["APP_SIGN2"] = dr[0]["APP_SIGN2"];
						row["APP_SIGN3"] = dr[0]["APP_SIGN3"];
						row["APP_SIGN4"] = dr[0]["APP_SIGN4"];
						row["APP_SIGN5"] = dr[0]["APP_SIGN5"];
						row["APP_SIGN21"] = dr[0]["APP_SIGN21"];
						row["APP_SIGN22"] = dr[0]["APP_SIGN22"];
						row["APP_SIGN23"] = dr[0]["APP_SIGN23"];
						row["APP_SIGN24"] = dr[0]["APP_SIGN24"];
						row["APP_SIGN25"] = dr[0]["APP_SIGN25"];
	
						// The same server key check as in Init그룹웨어 guards these copies, so they
						// are written only when those columns were added.
						if (Duzon.ERPU.MA.ServerKey(false, "CALMENIA"))
						{
							row["APP_NM_EMP_6"] = dr[0]["APP_NM_EMP6"];
							row["APP_NM_EMP_7"] = dr[0]["APP_NM_EMP7"];
							row["APP_NM_EMP_8"] = dr[0]["APP_NM_EMP8"];
							row["APP_NM_EMP_9"] = dr[0]["APP_NM_EMP9"];
							row["APP_NM_EMP_10"] = dr[0]["APP_NM_EMP10"];
							row["APP_NM_EMP_26"] = dr[0]["APP_NM_EMP26"];
							row["APP_NM_EMP_27"] = dr[0]["APP_NM_EMP27"];
							row["APP_NM_EMP_28"] = dr[0]["APP_NM_EMP28"];
							row["APP_NM_EMP_29"] = dr[0]["APP_NM_EMP29"];
							row["APP_NM_EMP_30"] = dr[0]["APP_NM_EMP30"];
							row["APP_NO_EMP"] = dr[0]["APP_NO_EMP"];
							row["APP_NM_EMP"] = dr[0]["APP_NM_EMP"];
							row["APP_NO_EMP_END"] = dr[0]["APP_NO_EMP_END"];
							row["APP_NM_EMP_END"] = dr[0]["APP_NM_EMP_END"];
							row["TP_APP1"] = dr[0]["TP_APP1"];
							row["TP_APP2"] = dr[0]["TP_APP2"];
							row["TP_APP3"] = dr[0]["TP_APP3"];
							row["TP_APP4"] = dr[0]["TP_APP4"];
							row["TP_APP5"] = dr[0]["TP_APP5"];
							row["TP_APP6"] = dr[0]["TP_APP6"];
							row["TP_APP7"] = dr[0]["TP_APP7"];
							row["TP_APP8"] = dr[0]["TP_APP8"];
							row["TP_APP9"] = dr[0]["TP_APP9"];
							row["TP_APP10"] = dr[0]["TP_APP10"];
							row["TP_APP11"] = dr[0]["TP_APP11"];
							row["TP_APP12"] = dr[0]["TP_APP12"];
							row["TP_APP13"] = dr[0]["TP_APP13"];
							row["TP_APP14"] = dr[0]["TP_APP14"];
							row["TP_APP15"] = dr[0]["TP_APP15"];
							row["TP_APP16"] = dr[0]["TP_APP16"];
							row["TP_APP17"] = dr[0]["TP_APP17"];
							row["TP_APP18"] = dr[0]["TP_APP18"];
							row["TP_APP19"] = dr[0]["TP_APP19"];
							row["TP_APP20"] = dr[0]["TP_APP20"];
						}
					}
				}
			}
		}
	}
}
