/*
 * Prepares the document table (used here as both dtSourceDocu and DtSourceDocu) for printing, with
 * one private method per print layout. Each method walks the rows once, adding display columns and
 * reformatting values in place, and some drop rows. Some merge in data from lookup tables such as
 * dtQUATERIO, dtPEACE1 to dtPEACE4 and dtGWLINE, but only when those tables are non-null. Methods
 * that call Columns.Add without a Contains check must run at most once per table, because a second
 * add of the same name throws DuplicateNameException. A few methods replace dtSourceDocuView with
 * a sorted view, or delete rows and then call AcceptChanges.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.ERPU;

namespace account
{
	public partial class R_FI_DOCU_HELPER
	{
		/// <summary>
		/// 패키지전표 사용법
		/// </summary>
		private void 패키지전표()
		{
			int i = 0;
			string CD_MNGD_1, CD_MNGD_2, CD_MNGD_3 = string.Empty;

			foreach (DataRow dr in dtSourceDocu.Rows)
			{
				// Checks all eight management-item slots of every row. Column names are built from
				// the slot number, so slot 3 reads NM_MNGD3, CD_MNGD3 and CD_MNG3.
				for (i = 1; i <= 8; i++)
				{
					CD_MNGD_1 = D.GetString(dr["NM_MNGD" + i.ToString()]);
					CD_MNGD_2 = D.GetString(dr["CD_MNGD" + i.ToString()]);

					// Only slots with a non-empty NM_MNGD value and CD_MNG code C01 are
					// reformatted. All other slots stay as they are.
					if (CD_MNGD_1 != string.Empty && D.GetString(dr["CD_MNG" + i.ToString()]) == "C01")
					{
						CD_MNGD_3 = string.Empty;
						// NO_COMPANY chooses the grouping: this one fixed value gets 6-7 grouping,
						// and every other value gets 3-2-5 grouping.
						if (D.GetString(dr["NO_COMPANY"]) == "8888888888")
						{
							// Values that are not exactly 13 characters long are left unchanged,
							// which also keeps the Substring calls in range.
							if (CD_MNGD_1.Length == 13)
							{
								// For example, 1234561234567 becomes 123456-1234567.
								dr["NM_MNGD" + i.ToString()] = CD_MNGD_1.Substring(0, 6) + "-" + CD_MNGD_1.Substring(6, CD_MNGD_1.Length - 6);
								if (CD_MNGD_1 != string.Empty && CD_MNGD_2 != string.Empty)
								{
									// When a CD_MNGD code is also present, it is appended in
									// parentheses, e.g. 123456-1234567(X1), and stored in
									// NM_CD_MNGD.
									dr["NM_CD_MNGD" + i.ToString()] = CD_MNGD_1.Substring(0, 6) + "-" + CD_MNGD_1.Substring(6, CD_MNGD_1.Length - 6) + "(" + CD_MNGD_2 + ")";
								}
								else if (CD_MNGD_1 != string.Empty && CD_MNGD_2 == string.Empty)
								{
									dr["NM_CD_MNGD" + i.ToString()] = CD_MNGD_1.Substring(0, 6) + "-" + CD_MNGD_1.Substring(6, CD_MNGD_1.Length - 6);
								}
								else if (CD_MNGD_1 == string.Empty && CD_MNGD_2 != string.Empty)
								{
									dr["NM_CD_MNGD" + i.ToString()] = D.GetString(dr["CD_MNGD" + i.ToString()]);
								}
							}
						}
						else
						{
							// Values that are not exactly 10 characters long are left unchanged.
							if (CD_MNGD_1.Length == 10)
							{
								// For example, 1234567890 becomes 123-45-67890.
								dr["NM_MNGD" + i.ToString()] = CD_MNGD_1.Substring(0, 3) + "-" + CD_MNGD_1.Substring(3, 2) + "-" + CD_MNGD_1.Substring(5, CD_MNGD_1.Length - 5);

								if (CD_MNGD_1 != string.Empty && CD_MNGD_2 != string.Empty)
								{
									// Same combined form as the 13-character branch, e.g.
									// 123-45-67890(X1).
									dr["NM_CD_MNGD" + i.ToString()] = CD_MNGD_1.Substring(0, 3) + "-" + CD_MNGD_1.Substring(3, 2) + "-" + CD_MNGD_1.Substring(5, CD_MNGD_1.Length - 5) + "(" + CD_MNGD_2 + ")";
								}
								else if (CD_MNGD_1 != string.Empty && CD_MNGD_2 == string.Empty)
								{
									dr["NM_CD_MNGD" + i.ToString()] = CD_MNGD_1.Substring(0, 3) + "-" + CD_MNGD_1.Substring(3, 2) + "-" + CD_MNGD_1.Substring(5, CD_MNGD_1.Length - 5);
								}
								else if (CD_MNGD_1 == string.Empty && CD_MNGD_2 != string.Empty)
								{
									dr["NM_CD_MNGD" + i.ToString()] = D.GetString(dr["CD_MNGD" + i.ToString()]);
								}
							}
						}
					}					
				}
			}	
		}

		private void 남서울대전표() 
		{			
			// The add is guarded, so running this again does not fail on an existing NM_PC2
			// column.
			if (!this.DtSourceDocu.Columns.Contains("NM_PC2"))
                this.DtSourceDocu.Columns.Add("NM_PC2", typeof(System.String));

            // Starts at 1 because each row with CD_RELATION 30 or 31 writes into the row just
            // before it. Those rows are deleted below, so their C05 amount and C14 text must be
            // moved up first. A C05 of 1500 gives "1,500" followed by C14, and a C05 of 0 formats
            // as an empty string.
            for (int i2 = 1; i2 < this.DtSourceDocu.Rows.Count; i2++)
            {
                if (D.GetString(DtSourceDocu.Rows[i2]["CD_RELATION"]) == "30"
                  || D.GetString(DtSourceDocu.Rows[i2]["CD_RELATION"]) == "31")
                {
                    this.DtSourceDocu.Rows[i2 - 1]["AM_TAXVAT"] = string.Format("{0:#,###}", this.DtSourceDocu.Rows[i2]["C05"]) + D.GetString(DtSourceDocu.Rows[i2]["C14"]);
                }
            }

            foreach (DataRow dr2 in this.DtSourceDocu.Rows)
            {
                // A 17-character NO_DOCU loses its first two characters and keeps the remaining
                // 15. Values of any other length are kept whole.
                dr2["NO_DOCU"] = (D.GetString(dr2["NO_DOCU"]).Length == 17) ? D.GetString(dr2["NO_DOCU"]).Substring(2, 15) : D.GetString(dr2["NO_DOCU"]);
                dr2["NM_NOTE"] = "ㆍ" + dr2["NM_NOTE"];
                // Budget names longer than 8 characters are cut to their first 8.
                if (D.GetString(dr2["NM_BUDGET"]).Length > 8) dr2["NM_BUDGET"] = D.GetString(dr2["NM_BUDGET"]).Substring(0, 8);

                // CD_UMNG1 002 or 003 appends a fixed suffix to NM_PC. Any other code copies NM_PC
                // unchanged.
                if (D.GetString(dr2["CD_UMNG1"]) == "002")
                    dr2["NM_PC2"] = D.GetString(dr2["NM_PC"]) + "(국고)";
                else if (D.GetString(dr2["CD_UMNG1"]) == "003")
                    dr2["NM_PC2"] = D.GetString(dr2["NM_PC"]) + "(자구)";
                else
                    dr2["NM_PC2"] = D.GetString(dr2["NM_PC"]);
            }

            // Select returns a separate array, so deleting inside this loop does not disturb the
            // enumeration. AcceptChanges then removes the deleted rows, so later readers never
            // touch deleted rows.
            foreach (DataRow dr3 in this.DtSourceDocu.Select("CD_RELATION IN ('30','31')"))
			{
				dr3.Delete(); 
			}
            this.DtSourceDocu.AcceptChanges();      
		}

		private void 동의과학대전표()
		{
		}

		/// <summary>
		/// 아주전표: 국세청 표준전자세금계산서의 발행구분(NM_ISS)을 함께 출력
		/// </summary>
		private void 아주전표()
		{
			// Applies the eight-slot number formatting first, then calls syriria on the same
			// table.
			패키지전표();
			syriria();
		}

		private void 상락푸드전표()
		{
			// These adds are unguarded, so this method must run only once per table.
			dtSourceDocu.Columns.Add("NM_PC2", typeof(string));
			dtSourceDocu.Columns.Add("NM_ACGRP_P", typeof(string));
			string NM_PC2 = string.Empty;
						
			foreach (DataRow dr in dtSourceDocu.Rows)
			{
				// NM_PC2 is A03 followed by A02. For example, A03 "X" and A02 "Y" give NM_PC +
				// "/XY". When both are empty, the fixed fallback text is used instead.
				if (D.GetString(dr["A03"]) != string.Empty) NM_PC2 = D.GetString(dr["A03"]);
				if (D.GetString(dr["A02"]) != string.Empty) NM_PC2 += D.GetString(dr["A02"]);

				if (NM_PC2 != string.Empty)
					dr["NM_PC2"] = D.GetString(dr["NM_PC"]) + "/" + NM_PC2;
				else
					dr["NM_PC2"] = D.GetString(dr["NM_PC"]) + "/ 본사";

				NM_PC2 = string.Empty;
				// NM_ACGRP2 is used when it holds one of the two asset group names. Otherwise
				// NM_ACGRP is used.
				if (D.GetString(dr["NM_ACGRP2"]) == "유동자산" || D.GetString(dr["NM_ACGRP2"]) == "비유동자산")
					dr["NM_ACGRP_P"] = dr["NM_ACGRP2"];
				else
					dr["NM_ACGRP_P"] = dr["NM_ACGRP"];

				// When NM_ACGRP is empty, this overrides the choice above and takes NM_ACGRP2,
				// even if NM_ACGRP2 is also empty.
				if (D.GetString(dr["NM_ACGRP"]) == "")
					dr["NM_ACGRP_P"] = dr["NM_ACGRP2"];
			}

			/*
			 * 발생금액이 0인 라인 숨김
			 */
			foreach (DataRow dr in dtSourceDocu.Select("AM_DR = '0.0000' AND AM_CR = '0.0000'"))
			{
				dr.Delete();
			}

			// Commits the deletions, so lines with zero debit and zero credit are gone from Rows
			// before the table is used further.
			dtSourceDocu.AcceptChanges();
		}

		private void 청구건설전표()
		{
			// These adds are unguarded, so this method must run only once per table.
			dtSourceDocu.Columns.Add("NO_CARD", typeof(string));
			dtSourceDocu.Columns.Add("NM_JBANK", typeof(string));

			DataRow[] findRow = null;

			string pk_NO_DOCU = string.Empty;
			string pk_NO_DOLINE = string.Empty;
			string pk_TP_DRCR = string.Empty;

			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				// The reset is needed so that a match from the previous row is not reused when
				// this row's CD_A08 is empty.
				findRow = null;

				pk_NO_DOCU = D.GetString(dr["NO_DOCU"]);
				pk_NO_DOLINE = D.GetString(dr["NO_DOLINE"]);
				pk_TP_DRCR = D.GetString(dr["TP_DRCR"]);

				// NMD_MNGD is first rebuilt from GetNMD_MNGD2 for item A02, and card data is
				// appended to that value.
				dr["NMD_MNGD"] = GetNMD_MNGD2(dr, "A02");

				// When dtQUATERIO is null, NMD_MNGD keeps only the GetNMD_MNGD2 value.
				if (dtQUATERIO != null)
				{
					if (dr["CD_A08"] != null && D.GetString(dr["CD_A08"]) != "")
					{
						findRow = dtQUATERIO.Select("NO_CARD = '" + D.GetString(dr["CD_A08"]) + "'");
					}
					// Only the first matching card row is used. With a bank name the result is
					// NMD_MNGD + NO_CARD + "*" + NM_JBANK; without one, only NO_CARD is appended.
					if (findRow != null && findRow.Length > 0)
					{
						if (findRow[0]["NM_JBANK"] != null && D.GetString(findRow[0]["NM_JBANK"]) != "")
							dr["NMD_MNGD"] = D.GetString(dr["NMD_MNGD"]) + D.GetString(findRow[0]["NO_CARD"]) + "*" + D.GetString(findRow[0]["NM_JBANK"]);
						else
							dr["NMD_MNGD"] = D.GetString(dr["NMD_MNGD"]) + D.GetString(findRow[0]["NO_CARD"]);
					}
					else
						dr["NMD_MNGD"] = D.GetString(dr["NMD_MNGD"]);
				}
			}
		}

		private void 충청대전표()
		{
			string Pk_NO_DOCU = string.Empty;
			string pk_NM_PARTBANK = string.Empty;
			string pk_NO_DEPOSIT_2 = string.Empty;
			
			DataRow[] findRow;

			// For each row, every row with the same NO_DOCU is scanned, and the last non-empty
			// NM_PARTBANK and NO_DEPOSIT_2 found are kept. Every line of a document therefore ends
			// up with the same two values.
			foreach (DataRow dr in this.DtSourceDocu.Rows)
			{
				Pk_NO_DOCU = D.GetString(dr["NO_DOCU"]);
				// Both values are reset per row, so values from one document never reach another.
				pk_NM_PARTBANK = pk_NO_DEPOSIT_2 = string.Empty;
				findRow = this.DtSourceDocu.Select("NO_DOCU = '" + Pk_NO_DOCU + "'");

				foreach (DataRow dr2 in findRow)
				{
					if (D.GetString(dr2["NM_PARTBANK"]) != string.Empty) pk_NM_PARTBANK = D.GetString(dr2["NM_PARTBANK"]);
					if (D.GetString(dr2["NO_DEPOSIT_2"]) != string.Empty) pk_NO_DEPOSIT_2 = D.GetString(dr2["NO_DEPOSIT_2"]);
				}

				dr["NM_PARTBANK"] = pk_NM_PARTBANK;
				dr["NO_DEPOSIT_2"] = pk_NO_DEPOSIT_2;
			}
		}

		private void dalderex전표()
		{
			/// PROJECT 항목 추가
			this.DtSourceDocu.Columns.Add("NM_PARTNER_A04", typeof(System.String));
			// Uses whichever of NM_PARTNER and A04 is non-empty. When both are set, they are
			// joined as "partner / A04".
			foreach (DataRow dr in this.DtSourceDocu.Rows)
			{
				if (D.GetString(dr["NM_PARTNER"]) == string.Empty)
					dr["NM_PARTNER_A04"] = dr["A04"];
				else if (D.GetString(dr["A04"]) == string.Empty)
					dr["NM_PARTNER_A04"] = dr["NM_PARTNER"];
				else 
					dr["NM_PARTNER_A04"] = D.GetString(dr["NM_PARTNER"]) + " / " + D.GetString(dr["A04"]);
			}

            // Replaces dtSourceDocuView with a view of the current rows, sorted by NO_DOCU and
            // then CD_ACCT.
            dtSourceDocuView = new DataView(this.DtSourceDocu, "", "NO_DOCU ASC, CD_ACCT ASC", DataViewRowState.CurrentRows);			
		}

		private void 평화발레오전표()
		{
			// These adds are unguarded, so this method must run only once per table.
			dtSourceDocu.Columns.Add("MAX_LN_PARTNER", typeof(string));
			dtSourceDocu.Columns.Add("MAX_NM_CEO", typeof(string));
			dtSourceDocu.Columns.Add("MAX_DT_RCP_PREARRANGED", typeof(string));
			dtSourceDocu.Columns.Add("MAX_CD_BANK", typeof(string));
			dtSourceDocu.Columns.Add("MAX_NM_BANK", typeof(string));
			dtSourceDocu.Columns.Add("MAX_NM_DEPOSIT", typeof(string));
			dtSourceDocu.Columns.Add("MAX_NO_DEPOSIT", typeof(string));
			dtSourceDocu.Columns.Add("MAX_NO_COMPANY", typeof(string));
			dtSourceDocu.Columns.Add("NO_BILL", typeof(string));
			dtSourceDocu.Columns.Add("전결", typeof(string));
			dtSourceDocu.Columns.Add("AM_BMON", typeof(string));
			dtSourceDocu.Columns.Add("AM_BTOT", typeof(string));
			dtSourceDocu.Columns.Add("AM_MAMT", typeof(string));
			dtSourceDocu.Columns.Add("AM_MSUM", typeof(string));
			dtSourceDocu.Columns.Add("AM_JANS", typeof(string));
						
			DataRow[] findRow = null;

			string pk_NO_DOCU = string.Empty;
			string pk_NO_DOLINE = string.Empty;
			string pk_TP_DRCR = string.Empty;

			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				findRow = null;

				pk_NO_DOCU = D.GetString(dr["NO_DOCU"]);
				pk_NO_DOLINE = D.GetString(dr["NO_DOLINE"]);
				pk_TP_DRCR = D.GetString(dr["TP_DRCR"]);

				// Both foreign-currency amounts are set to 0 when _M.IsCDMNG(dr, "B26") is false,
				// when B24 is KRW, or when CD_RELATION is 30 or 31.
				if (!_M.IsCDMNG(dr, "B26") || D.GetString(dr["B24"]) == "KRW" ||
					D.GetString(dr["CD_RELATION"]) == "30" || D.GetString(dr["CD_RELATION"]) == "31")
				{
					dr["DR_AM_EXDO"] = dr["CR_AM_EXDO"] = 0;
				}
				
				/* 결의서 정보 가져오기 */
				if (dtPEACE1 != null)
				{
					// Only the first dtPEACE1 row for the document is copied.
					findRow = dtPEACE1.Select("NO_DOCU = '" + pk_NO_DOCU + "'");
					if (findRow != null && findRow.Length > 0)
					{
						dr["MAX_LN_PARTNER"] = findRow[0]["MAX_LN_PARTNER"];
						dr["MAX_NM_CEO"] = findRow[0]["MAX_NM_CEO"];
						dr["MAX_DT_RCP_PREARRANGED"] = findRow[0]["MAX_DT_RCP_PREARRANGED"];
						dr["MAX_CD_BANK"] = findRow[0]["MAX_CD_BANK"];
						dr["MAX_NM_BANK"] = findRow[0]["MAX_NM_BANK"];
						dr["MAX_NM_DEPOSIT"] = findRow[0]["MAX_NM_DEPOSIT"];
						dr["MAX_NO_DEPOSIT"] = findRow[0]["MAX_NO_DEPOSIT"];
						dr["MAX_NO_COMPANY"] = findRow[0]["MAX_NO_COMPANY"];
					}
				}

				/* 어음변호 정보 가져오기 */
				if (dtPEACE2 != null)
				{
					// Matches on both the document and the line number, so each line gets its own
					// NO_BILL.
					findRow = dtPEACE2.Select("NO_DOCU = '" + pk_NO_DOCU + "' AND NO_DOLINE = '" + pk_NO_DOLINE + "'");
					if (findRow != null && findRow.Length > 0)
						dr["NO_BILL"] = findRow[0]["NO_BILL"];
				}

				/* 결의서 결재정보 */
				if (dtPEACE3 != null)
				{
					string 전결 = string.Empty;

					decimal am_max = 0;
					string NO_DOCU_ = string.Empty;
					string NO_DOLINE_ = string.Empty;

					// Picks the row with the largest AM_AMT among this document's dtPEACE3 rows
					// that have a non-empty 전결. The comparison is strict, so amounts 100, 300, 300
					// pick the earlier 300 line. Because am_max starts at 0, amounts of zero or
					// less never qualify. The cast requires AM_AMT to hold a decimal.
					findRow = dtPEACE3.Select("NO_DOCU = '" + pk_NO_DOCU + "'", "NO_DOLINE ASC");
					if (findRow != null && findRow.Length > 0)
					{
						foreach (DataRow dr2 in findRow)
						{
							if (D.GetString(dr2["전결"]) != string.Empty && am_max < (decimal)dr2["AM_AMT"])
							{
								NO_DOCU_ = D.GetString(dr2["NO_DOCU"]);
								NO_DOLINE_ = D.GetString(dr2["NO_DOLINE"]);
								am_max = (decimal)dr2["AM_AMT"];
							}
						}

						// 전결자가 있으면...
						if (NO_DOCU_ != string.Empty)
						{
							// Selects the winning line again to read its 전결. If several rows share
							// that document and line, the first one is used.
							findRow = dtPEACE3.Select("NO_DOCU = '" + NO_DOCU_ + "' AND NO_DOLINE = '" + NO_DOLINE_ + "'");
							전결 = D.GetString(findRow[0]["전결"]);
						}
					}

					// Written even when nothing qualified, so the column becomes an empty string
					// instead of staying DBNull.
					dr["전결"] = 전결;
				}

				/* 결의서 예실대비 */
				if (dtPEACE4 != null)
				{
					decimal AM_BMON = 0; /* 당월예산 */
					decimal AM_BTOT = 0; /* 당기정행예산 */
					decimal AM_MAMT = 0; /* 당월집행금액 */
					decimal AM_MSUM = 0; /* 당기누계집행금액 */

					// Adds up all of the document's dtPEACE4 rows. With no matching rows, every
					// total stays 0.
					findRow = dtPEACE4.Select("NO_DOCU = '" + pk_NO_DOCU + "'");
					if (findRow != null && findRow.Length > 0)
					{
						foreach (DataRow dr2 in findRow)
						{
							AM_BMON += (decimal)dr2["AM_BMON"];
							AM_BTOT += (decimal)dr2["AM_BTOT"];
							AM_MAMT += (decimal)dr2["AM_MAMT"];
							AM_MSUM += (decimal)dr2["AM_MSUM"];
						}
					}

					dr["AM_BMON"] = AM_BMON;
					dr["AM_BTOT"] = AM_BTOT;
					dr["AM_MAMT"] = AM_MAMT;
					dr["AM_MSUM"] = AM_MSUM;
					// The remainder is AM_BTOT minus AM_MSUM, so 1,000 and 250 leave 750. The
					// decimal totals are stored in string columns.
					dr["AM_JANS"] = AM_BTOT - AM_MSUM;
				}
			}
		}

		private void UST전표()
		{
			// Appends CD_CARD to NMD_MNGD with no separator. Running this twice would append it
			// twice.
			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				dr["NMD_MNGD"] = D.GetString(dr["NMD_MNGD"]) + D.GetString(dr["CD_CARD"]);
			}
		}

		private void 파이낸스타전표()
		{
			// Same append of CD_CARD to NMD_MNGD as the other card layouts.
			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				dr["NMD_MNGD"] = D.GetString(dr["NMD_MNGD"]) + D.GetString(dr["CD_CARD"]);
			}
		}

		private void 올앳전표()
		{
			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				dr["NMD_MNGD"] = D.GetString(dr["NMD_MNGD"]) + D.GetString(dr["CD_CARD"]);
			}
		}

		private void ENWIZ전표()
		{
			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				dr["NMD_MNGD"] = D.GetString(dr["NMD_MNGD"]) + D.GetString(dr["CD_CARD"]);
			}
		}

        private void 디섹전표()
        {
            // The add is guarded, so this method can run more than once.
            if (!this.DtSourceDocu.Columns.Contains("작성부서작성사원"))
                this.DtSourceDocu.Columns.Add("작성부서작성사원", typeof(System.String));

            foreach (DataRow dr in this.DtSourceDocu.Rows)
            {
                // For example, NM_DEPT "A" and NM_WRITE "B" give "A-B".
                dr["작성부서작성사원"] = D.GetString(dr["NM_DEPT"]) + "-" + D.GetString(dr["NM_WRITE"]);
            }
        }

		private void 케이엘넷전표()
		{
			if (!this.DtSourceDocu.Columns.Contains("작성부서작성사원"))
				this.DtSourceDocu.Columns.Add("작성부서작성사원", typeof(System.String));

			foreach (DataRow dr in this.DtSourceDocu.Rows)
			{
				dr["작성부서작성사원"] = D.GetString(dr["NM_DEPT"]) + "-" + D.GetString(dr["NM_WRITE"]);
			}
		}

		private void obberix전표()
		{
			// These adds are unguarded, so this method must run only once per table.
			this.DtSourceDocu.Columns.Add("NM_ID_WRITE", typeof(System.String));
			this.DtSourceDocu.Columns.Add("D32", typeof(System.String));
			this.DtSourceDocu.Columns.Add("NM_PARTNER_2", typeof(System.String));
			this.DtSourceDocu.Columns.Add("CD_A08_A08", typeof(System.String));

			string docu = string.Empty;
			DataRow[] findRow;

			foreach (DataRow dr in this.DtSourceDocu.Rows)
			{
				dr["NM_ID_WRITE"] = D.GetString(dr["NM_WRITE"]) + "(" + D.GetString(dr["ID_WRITE"]) + ")";
				dr["D32"] = GetNMMNG(dr, "D32");
				dr["CD_A08_A08"] = D.GetString(dr["CD_A08"]) + " / " + D.GetString(dr["A08"]);
				docu = D.GetString(dr["NO_DOCU"]);
				// Each line gets _M.GetFirstData over all rows with the same NO_DOCU, so every
				// line of a document shows the same NM_PARTNER_2.
				findRow = dtSourceDocu.Select("NO_DOCU = '" + docu + "'");
				dr["NM_PARTNER_2"] = _M.GetFirstData(findRow, "NM_PARTNER");
				// Adds the row's debit amount (TP_DRCR 1) or otherwise its credit amount onto the
				// existing AM_JSUM. For example, AM_JSUM 500 with AM_DR 200 becomes 700.
				// Convert.ToDecimal fails on DBNull, so all three columns need numbers.
				dr["AM_JSUM"] = (D.GetString(dr["TP_DRCR"]) == "1" ? Convert.ToDecimal(dr["AM_DR"]) + Convert.ToDecimal(dr["AM_JSUM"]) : Convert.ToDecimal(dr["AM_CR"]) + Convert.ToDecimal(dr["AM_JSUM"]));
			}
		}

		private void 인본건설전표()
		{
			foreach (DataRow dr in this.DtSourceDocu.Rows)
			{
				// Applies _M.SetMNMNG to four management-item codes on every row.
				_M.SetMNMNG(dr,"B21");
				_M.SetMNMNG(dr, "B23");
				_M.SetMNMNG(dr, "C01");
				_M.SetMNMNG(dr, "B02");				
			}
		}

		private void 현대손사전표()
		{
			// These twelve adds are unguarded, unlike the approval block below.
			DtSourceDocu.Columns.Add("NM_ID_WRITE", typeof(string)); // 작성자
			DtSourceDocu.Columns.Add("NM_CD_DEPT", typeof(string)); // 작성부서
			DtSourceDocu.Columns.Add("NM_CD_BGACCT", typeof(string)); // 예산과목
			DtSourceDocu.Columns.Add("NO_BDOCU_LINE", typeof(string)); // 예산의뢰번호
			DtSourceDocu.Columns.Add("NM_MNGD_NEW1", typeof(string)); // 관리항목명1
			DtSourceDocu.Columns.Add("NM_MNGD_NEW2", typeof(string)); // 관리항목명2
			DtSourceDocu.Columns.Add("NM_MNGD_NEW3", typeof(string)); // 관리항목명3
			DtSourceDocu.Columns.Add("NM_MNGD_NEW4", typeof(string)); // 관리항목명4
			DtSourceDocu.Columns.Add("NM_MNGD_NEW5", typeof(string)); // 관리항목명5
			DtSourceDocu.Columns.Add("NM_MNGD_NEW6", typeof(string)); // 관리항목명6
			DtSourceDocu.Columns.Add("NEW_AM_DR", typeof(string)); // 차변금액
			DtSourceDocu.Columns.Add("NEW_AM_CR", typeof(string)); // 대변금액

			#region ☆ 결재현황 관련
			// Only APP_NM_EMP_1 is checked. The whole approval column set is added in one block,
			// so its presence stands for all of them.
			if (!DtSourceDocu.Columns.Contains("APP_NM_EMP_1"))
			{
				DtSourceDocu.Columns.Add("APP_NM_EMP_1", typeof(string)); // 결재자1
				DtSourceDocu.Columns.Add("APP_NM_EMP_2", typeof(string)); // 결재자2
				DtSourceDocu.Columns.Add("APP_NM_EMP_3", typeof(string)); // 결재자3
				DtSourceDocu.Columns.Add("APP_NM_EMP_4", typeof(string)); // 결재자4
				DtSourceDocu.Columns.Add("APP_NM_EMP_5", typeof(string)); // 결재자5
				DtSourceDocu.Columns.Add("APP_NM_EMP_6", typeof(string)); // 결재자6

				DtSourceDocu.Columns.Add("APP_NM_EMP_21", typeof(string)); // 합의자1
				DtSourceDocu.Columns.Add("APP_NM_EMP_22", typeof(string)); // 합의자2
				DtSourceDocu.Columns.Add("APP_NM_EMP_23", typeof(string)); // 합의자3
				DtSourceDocu.Columns.Add("APP_NM_EMP_24", typeof(string)); // 합의자4
				DtSourceDocu.Columns.Add("APP_NM_EMP_25", typeof(string)); // 합의자5
				
				DtSourceDocu.Columns.Add("APP_DUTY_1", typeof(string)); // 결재직급1
				DtSourceDocu.Columns.Add("APP_DUTY_2", typeof(string)); // 결재직급2
				DtSourceDocu.Columns.Add("APP_DUTY_3", typeof(string)); // 결재직급3
				DtSourceDocu.Columns.Add("APP_DUTY_4", typeof(string)); // 결재직급4
				DtSourceDocu.Columns.Add("APP_DUTY_5", typeof(string)); // 결재직급5
				DtSourceDocu.Columns.Add("APP_DUTY_6", typeof(string)); // 결재직급6

				DtSourceDocu.Columns.Add("APP_DUTY_21", typeof(string)); // 합의직급1
				DtSourceDocu.Columns.Add("APP_DUTY_22", typeof(string)); // 합의직급2
				DtSourceDocu.Columns.Add("APP_DUTY_23", typeof(string)); // 합의직급3
				DtSourceDocu.Columns.Add("APP_DUTY_24", typeof(string)); // 합의직급4
				DtSourceDocu.Columns.Add("APP_DUTY_25", typeof(string)); // 합의직급5
				
				DtSourceDocu.Columns.Add("APP_DTACCT_1", typeof(string)); // 결재일1
				DtSourceDocu.Columns.Add("APP_DTACCT_2", typeof(string)); // 결재일2
				DtSourceDocu.Columns.Add("APP_DTACCT_3", typeof(string)); // 결재일3
				DtSourceDocu.Columns.Add("APP_DTACCT_4", typeof(string)); // 결재일4
				DtSourceDocu.Columns.Add("APP_DTACCT_5", typeof(string)); // 결재일5

				DtSourceDocu.Columns.Add("APP_DTACCT_21", typeof(string)); // 합의일1
				DtSourceDocu.Columns.Add("APP_DTACCT_22", typeof(string)); // 합의일2
				DtSourceDocu.Columns.Add("APP_DTACCT_23", typeof(string)); // 합의일3
				DtSourceDocu.Columns.Add("APP_DTACCT_24", typeof(string)); // 합의일4
				DtSourceDocu.Columns.Add("APP_DTACCT_25", typeof(string)); // 합의일5
				
			}

			#endregion ☆ 결재현황 관련

			ArrayListExt aryDeptUserID = null;
			DataRow[] findRow = null;
			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				dr["NM_ID_WRITE"] = D.GetString(dr["NM_WRITE"]) + "(" + D.GetString(dr["ID_WRITE"]) + ")";
				dr["NM_CD_DEPT"] = D.GetString(dr["NM_DEPT"]) + "(" + D.GetString(dr["CD_WDEPT"]) + ")";
				if (D.GetString(dr["CD_BGACCT"]) != string.Empty)
					dr["NM_CD_BGACCT"] = D.GetString(dr["NM_BGACCT"]) + "(" + D.GetString(dr["CD_BGACCT"]) + ")";

				// A 10-character NO_COMPANY becomes 3-2-5 (1234567890 to 123-45-67890), and a
				// 13-character one becomes 6-7. Any other length is left unchanged.
				if (dr["NO_COMPANY"] != null && dr["NO_COMPANY"].ToString().Length == 10)
					dr["NO_COMPANY"] = dr["NO_COMPANY"].ToString().Substring(0, 3) + "-" + dr["NO_COMPANY"].ToString().Substring(3, 2) + "-" + dr["NO_COMPANY"].ToString().Substring(5, 5);
				else if (dr["NO_COMPANY"] != null && dr["NO_COMPANY"].ToString().Length == 13)
					dr["NO_COMPANY"] = dr["NO_COMPANY"].ToString().Substring(0, 6) + "-" + dr["NO_COMPANY"].ToString().Substring(6, 7);

				// When NO_BDOCU is non-empty, it is joined with NO_BDOLINE by a hyphen.
				if (D.GetString(dr["NO_BDOCU"]) != string.Empty)
					dr["NO_BDOCU_LINE"] = D.GetString(dr["NO_BDOCU"]) + "-" + D.GetString(dr["NO_BDOLINE"]);

				// The format "{0:##,##0}" prints zero as 0, while "{0:##,###}" prints zero as
				// empty. On relation 30/31 rows, the side named by TP_DRCR shows 0 and the other
				// side hides a zero. All other rows hide zeros on both sides. In both formats,
				// 1234567 prints as 1,234,567.
				if (D.GetString(dr["CD_RELATION"]) == "30" || D.GetString(dr["CD_RELATION"]) == "31")
				{
					if (D.GetString(dr["TP_DRCR"]) == "1")
					{
                        dr["NEW_AM_DR"] = string.Format("{0:##,##0}", dr["AM_DR"]);
                        dr["NEW_AM_CR"] = string.Format("{0:##,###}", dr["AM_CR"]);
                        
					}
					else
					{
                        dr["NEW_AM_DR"] = string.Format("{0:##,###}", dr["AM_DR"]);
                        dr["NEW_AM_CR"] = string.Format("{0:##,##0}", dr["AM_CR"]);                    
					}
				}
				else
				{
                    dr["NEW_AM_DR"] = string.Format("{0:##,###}", dr["AM_DR"]);
                    dr["NEW_AM_CR"] = string.Format("{0:##,###}", dr["AM_CR"]);  
				}
				
				#region ☆ 결재현황

				// When dtGWLINE is null, every approval column stays DBNull.
				if (dtGWLINE != null)
				{
					findRow = dtGWLINE.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"] )+ "'");
					// Only the first approval row per document is copied. The source column names
					// have no underscore before the slot number.
					if (findRow != null && findRow.Length > 0)
					{
						dr["APP_NM_EMP_1"] = findRow[0]["APP_NM_EMP1"];
						dr["APP_NM_EMP_2"] = findRow[0]["APP_NM_EMP2"];
						dr["APP_NM_EMP_3"] = findRow[0]["APP_NM_EMP3"];
						dr["APP_NM_EMP_4"] = findRow[0]["APP_NM_EMP4"];
						dr["APP_NM_EMP_5"] = findRow[0]["APP_NM_EMP5"];
						dr["APP_NM_EMP_6"] = findRow[0]["APP_NM_EMP6"];

						dr["APP_NM_EMP_21"] = findRow[0]["APP_NM_EMP21"];
						dr["APP_NM_EMP_22"] = findRow[0]["APP_NM_EMP22"];
						dr["APP_NM_EMP_23"] = findRow[0]["APP_NM_EMP23"];
						dr["APP_NM_EMP_24"] = findRow[0]["APP_NM_EMP24"];
						dr["APP_NM_EMP_25"] = findRow[0]["APP_NM_EMP25"];
						
						dr["APP_DUTY_1"] = findRow[0]["APP_DUTY1"];
						dr["APP_DUTY_2"] = findRow[0]["APP_DUTY2"];
						dr["APP_DUTY_3"] = findRow[0]["APP_DUTY3"];
						dr["APP_DUTY_4"] = findRow[0]["APP_DUTY4"];
						dr["APP_DUTY_5"] = findRow[0]["APP_DUTY5"];
						dr["APP_DUTY_6"] = findRow[0]["APP_DUTY6"];
						
						dr["APP_DUTY_21"] = findRow[0]["APP_DUTY21"];
						dr["APP_DUTY_22"] = findRow[0]["APP_DUTY22"];
						dr["APP_DUTY_23"] = findRow[0]["APP_DUTY23"];
						dr["APP_DUTY_24"] = findRow[0]["APP_DUTY24"];
						dr["APP_DUTY_25"] = findRow[0]["APP_DUTY25"];

						// A date is copied only when it is exactly 8 characters long, and only its
						// last four characters are kept. Values of any other length leave the
						// column DBNull. Dates cover slots 1 to 5, while names and duties cover 6.
						if (D.GetString(findRow[0]["APP_DTACCT1"]).Length == 8)
							dr["APP_DTACCT_1"] = D.GetString(findRow[0]["APP_DTACCT1"]).Substring(4, 4);
						if (D.GetString(findRow[0]["APP_DTACCT2"]).Length == 8)
							dr["APP_DTACCT_2"] = D.GetString(findRow[0]["APP_DTACCT2"]).Substring(4, 4);
						if (D.GetString(findRow[0]["APP_DTACCT3"]).Length == 8)
							dr["APP_DTACCT_3"] = D.GetString(findRow[0]["APP_DTACCT3"]).Substring(4, 4);
						if (D.GetString(findRow[0]["APP_DTACCT4"]).Length == 8)
							dr["APP_DTACCT_4"] = D.GetString(findRow[0]["APP_DTACCT4"]).Substring(4, 4);
						if (D.GetString(findRow[0]["APP_DTACCT5"]).Length == 8)
							dr["APP_DTACCT_5"] = D.GetString(findRow[0]["APP_DTACCT5"]).Substring(4, 4);

						if (D.GetString(findRow[0]["APP_DTACCT21"]).Length == 8)
							dr["APP_DTACCT_21"] = D.GetString(findRow[0]["APP_DTACCT21"]).Substring(4, 4);
						if (D.GetString(findRow[0]["APP_DTACCT22"]).Length == 8)
							dr["APP_DTACCT_22"] = D.GetString(findRow[0]["APP_DTACCT22"]).Substring(4, 4);
						if (D.GetString(findRow[0]["APP_DTACCT23"]).Length == 8)
							dr["APP_DTACCT_23"] = D.GetString(findRow[0]["APP_DTACCT23"]).Substring(4, 4);
						if (D.GetString(findRow[0]["APP_DTACCT24"]).Length == 8)
							dr["APP_DTACCT_24"] = D.GetString(findRow[0]["APP_DTACCT24"]).Substring(4, 4);
						if (D.GetString(findRow[0]["APP_DTACCT25"]).Length == 8)
							dr["APP_DTACCT_25"] = D.GetString(findRow[0]["APP_DTACCT25"]).Substring(4, 4);
					}
				}
				#endregion ☆ 결재현황

			}

            // Replaces dtSourceDocuView with a view of the current rows, sorted by NO_DOCU and
            // then NO_DOLINE.
            dtSourceDocuView = new DataView(DtSourceDocu, string.Empty, "NO_DOCU, NO_DOLINE ASC", DataViewRowState.CurrentRows);			
		}

		private void pelbelix전표()
		{
			// This add is unguarded, so this method must run only once per table.
			DtSourceDocu.Columns.Add("ETC", typeof(string));

			List<string> list1 = new List<string>();

			foreach (DataRow dr in DtSourceDocu.Rows)
			{
				// Debit rows (TP_DRCR 1) build ETC from NM_BIZPLAN_1, NM_BIZPLAN_2 and NM_BIZPLAN.
				// Other rows use A09, A07, NM_DEPOSIT_2 and CD_DEPOSIT. Both lists go to _M.GetEtc
				// with "/".
				if (D.GetString(dr["TP_DRCR"]) == "1")
				{
					list1.Add(D.GetString(dr["NM_BIZPLAN_1"]));
					list1.Add(D.GetString(dr["NM_BIZPLAN_2"]));
					list1.Add(D.GetString(dr["NM_BIZPLAN"]));

					dr["ETC"] = _M.GetEtc(list1.ToArray(),"/");
					// The clear is needed because list1 is shared across rows. Without it, each
					// row's values would pile onto the next row's list.
					list1.Clear();
				}
				else
				{
					list1.Add(D.GetString(dr["A09"]));
					list1.Add(D.GetString(dr["A07"]));
					list1.Add(D.GetString(dr["NM_DEPOSIT_2"]));
					list1.Add(D.GetString(dr["CD_DEPOSIT"]));

					dr["ETC"] = _M.GetEtc(list1.ToArray(), "/");
					list1.Clear();
				}
			}
		}
	}
}
