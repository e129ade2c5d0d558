/*
 * Prints accounting vouchers through a report engine and tunes that print to whichever layout file
 * (PrintFile) is selected, as a subclass of R_FI_DOCU_BASE. CreateInstance registers this object
 * as Instance and sets the base's table IDs, paging flags and RDF display options for each layout
 * name. SetBinding runs the base binding, then attaches the data tables, views or named tables
 * that the chosen layout expects, most of them built by the shared helper object. OnPrint handles
 * paint-stop events to draw a separator line where one voucher number ends, and passes every event
 * on to the base. The layout name is matched by exact, case-sensitive string comparison in every
 * switch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Duzon.Windows.Print;
using Duzon.Common.Forms;
using Duzon.Common.Help;

namespace account
{
	/// <summary>
	/// 전표 통합 클래스
	/// </summary>
	public class R_FI_DOCU : R_FI_DOCU_BASE
	{
		#region ♣ Constructors ♣
		/// <summary>
		/// Private parameterless constructor, so code outside the class has to supply the
		/// accounting unit and voucher numbers.
		/// </summary>
		private R_FI_DOCU() { }

		/// <summary>
		/// Passes the fixed report key "R_FI_DOCU_0" with the accounting unit and any number of
		/// voucher numbers to the base; an empty params list reaches the base as an empty array.
		/// </summary>
		public R_FI_DOCU(string 회계단위, params string[] 전표번호)
			: base("R_FI_DOCU_0", 회계단위, 전표번호)
		{
		}
		#endregion
		/// <summary>
		/// Recomputed on each paint-stop event in OnPrint and read in the same call, so its value
		/// is not carried from one event to the next.
		/// </summary>
		private bool bSplite = false;
		private int _Seq_Num = 0;
		private string[] _전표번호들;
		private string szData = "";
		/// <summary>
		/// Runs for each print event; only PTA_PAINT_STOP events are inspected and possibly
		/// changed, then every event, changed or not, goes to base.OnPrint.
		/// </summary>
		protected override bool OnPrint(PrintArgs args)
		{
			try
			{
				// Other actions skip all of the separator logic below and fall straight through to
				// the base call.
				if (args.Action == PrintActionEnum.PTA_PAINT_STOP)
				{
                    bool bLine = false;
					if ((args.row > 1) && (args.dataIndex == 0))
					{
                        bLine = true;
					}

                    // A dataIndex of -1 is not a data row, so it never marks a voucher boundary.
                    if (args.dataIndex == -1)
                    {
                        bSplite = false;
                    }
                    else if (args.dataIndex == helper.DtSourceDocu.Rows.Count - 1 || helper.DtSourceDocu.Rows.Count - 1 == 0
                        || (args.dataIndex < helper.DtSourceDocu.Rows.Count - 1 && helper.DtSourceDocu.Rows[args.dataIndex]["NO_DOCU"].ToString() != helper.DtSourceDocu.Rows[args.dataIndex + 1]["NO_DOCU"].ToString()))
                    {
                        // A row ends a voucher when it is the last row, when the table holds
                        // exactly one row (Count - 1 == 0), or when the next row has a different
                        // NO_DOCU. With NO_DOCU values A, A, B: index 0 gives false because the
                        // next row is also A, index 1 gives true because the next is B, and index
                        // 2 gives true because it is the last row. The index < Count - 1 guard
                        // keeps the Rows[dataIndex + 1] lookup inside the table.
                        bSplite = true;
                    }
                    else
                    {
                        // Rows whose following row carries the same voucher number get no
                        // separator.
                        bSplite = false;
                    }

                    // Matched against args.scriptFile with its exact casing, including the
                    // lower-case ".rdf" extension written below.
                    switch (args.scriptFile)
                    {
                        // Only this one layout uses the boundary flag; for every other script file
                        // bSplite is computed and then has no effect.
                        case "R_FI_DOCU_010_POSEN.rdf":
                            if (bSplite)
                            {
                                // Object 17 of the script gets a top line attribute with a bottom
                                // line width of 1, and only on rows that close a voucher.
                                if (args.id == 17)
                                {
                                    args.lineAttr = LineAttr.LA_TOP;
                                    args.lineWidth.bottom = 1;
                                }
                            }
                            break;
                    }
				}
				// The base still handles the event after any line attributes were set above, so
				// those settings reach it in args.
				return base.OnPrint(args);
			}
			catch (Exception ex)
			{
                // Any exception from the row lookups or the base call is reported to the user as a
                // message instead of being thrown to the print engine.
                Global.MainFrame.ShowMessage(ex.Message);
                // After an error the method returns true, the same type of result the base call
                // would have given.
                return true;
			}
		}

		/// <summary>
		/// Sets this object as Instance first, then runs several independent switches on PrintFile.
		/// One layout can match cases in more than one switch, and each match applies its own
		/// setting; for example the four _047_THINK files get fixed-form style 15 and also
		/// SetNoDataNotPaint(true).
		/// </summary>
		protected override void CreateInstance()
		{
			// Instance is assigned before any layout option below is applied.
			Instance = this;

			// Chooses the base's table IDs and paging flags for the layout. Cases that do not
			// assign a property leave it with the value it had before this switch.
			switch (PrintFile)
			{
				case "R_FI_DOCU_01_DIT.RDF":
				case "R_FI_DOCU_01_DIT_02.RDF":
				case "R_FI_DOCU_01_DIT_03.RDF":
				case "R_FI_DOCU_01_DIT_04.RDF":
				case "R_FI_DOCU_01_DIT_2009.RDF":
				case "R_FI_DOCU_01_DIT_02_2009.RDF":
				case "R_FI_DOCU_01_DIT_03_2009.RDF":
				case "R_FI_DOCU_01_DIT_04_2009.RDF":
				case "R_FI_DOCU_01_DIT_OLD.RDF":
				case "R_FI_DOCU_01_DIT_02_OLD.RDF":
				case "R_FI_DOCU_01_DIT_03_OLD.RDF":
				case "R_FI_DOCU_01_DIT_04_OLD.RDF":
				case "R_FI_DOCU_01_DIT_07.RDF":
				case "R_FI_DOCU_01_DIT_08.RDF":
				case "R_FI_DOCU_01_DIT_09.RDF":
				case "R_FI_DOCU_01_DIT_07_2009.RDF":
				case "R_FI_DOCU_01_DIT_08_2009.RDF":
				case "R_FI_DOCU_01_DIT_09_2009.RDF":
				case "R_FI_DOCU_01_DIT_09_2011.RDF":
                case "R_FI_DOCU_01_DIT_09_2011_01.RDF":
					// This whole group uses 21 as the budget fixed table ID and 22 as the
					// debit/credit fixed table ID, and leaves 결재란표ID unassigned.
					예산고정표ID = 21;
					차대고정표ID = 22;
					break;

                case "R_FI_DOCU_040_SBA.RDF":
                    // Only the debit/credit fixed table ID is set for this layout, here to 23.
                    차대고정표ID = 23;
                    break;

				case "R_FI_DOCU_02_DIT.RDF":
                case "R_FI_DOCU_02_DIT_2011.RDF":
                case "R_FI_DOCU_02_DIT_OLD.RDF":
                case "R_FI_DOCU_02_DIT_2011_1.RDF":
                    // This group sets budget table 17 and base voucher table 23, without assigning
                    // the approval-box ID or the paging flag.
                    예산고정표ID = 17;
					기본전표ID = 23;
					break;

                case "R_FI_DOCU_02_NSU.RDF":
                    // Sets the same budget and base voucher IDs as the group above, differing only
                    // in table 21, plus approval box 101 and group-table paging switched on.
                    예산고정표ID = 21;
                    결재란표ID = 101;
                    기본전표ID = 23;
                    그룹테이블페이징 = true;
                    break;
					
                case "R_FI_DOCU_029_KAHP.RDF":
                case "R_FI_DOCU_029_KAHP_01.RDF":
                case "R_FI_DOCU_030_KAHP.RDF":
                    // Approval box 101 with group-table paging on, and no budget or voucher table
                    // IDs.
                    결재란표ID = 101;
                    그룹테이블페이징 = true;
                    break;

                case "R_FI_DOCU_01_KEMTI.RDF":
                case "R_FI_DOCU_024_GMPU.RDF":
                case "R_FI_DOCU_025_HNIP.RDF":
                case "R_FI_DOCU_025_SOON.RDF":
                case "R_FI_DOCU_026_NIKON.RDF":
                case "R_FI_DOCU_025_CVNET.RDF":
                case "R_FI_DOCU_027_SEDAE.RDF":
                case "R_FI_DOCU_027_HTC.RDF":
                case "R_FI_DOCU_033_WOORI.RDF":
                case "R_FI_DOCU_015_HANSM.RDF":
                case "R_FI_DOCU_01_JSCNG.RDF":
                case "R_FI_DOCU_02_ITMS.RDF":
                case "R_FI_DOCU_08_DSMEENR.RDF":
                case "R_FI_DOCU_026_CAREER.RDF":
				case "R_FI_DOCU_010_WELL.RDF":
                case "R_FI_DOCU_020_WELL.RDF":
                case "R_FI_DOCU_01_KPRA.RDF":
                    // These layouts only switch group-table paging off; 결재란표ID is left unassigned,
                    // unlike in the default case.
                    그룹테이블페이징 = false;
					break;

				case "R_FI_DOCU_06_V2_01.RDF":
				case "R_FI_DOCU_06_V2_02.RDF":
				case "R_FI_DOCU_06_V2_03.RDF":
                case "R_FI_DOCU_06_V2_03_01.RDF":
				case "R_FI_DOCU_06_V2_04.RDF":
				case "R_FI_DOCU_06_V2_05.RDF":
					// Turns on the 품의 table for the _06_V2 family and assigns nothing else here.
					품의테이블사용 = true;
					break;

				// Every layout not listed above gets approval box 101 and no group-table paging.
				default:
					결재란표ID = 101;
					그룹테이블페이징 = false;
					break;
			}

			// Setting.
            switch (PrintFile)
			{
                // These four layouts print with automatic text height and width switched off; the
                // default branch switches it on for all other files.
                case "R_FI_DOCU_022_KICOX_01.RDF":
                case "R_FI_DOCU_022_KICOX_02.RDF":
                case "R_FI_DOCU_022_ESAN.RDF":
                case "R_FI_DOCU_022_PLUS.RDF":
                    RDF.SetAutoTextHeightWidth(false);
                    break;

                default:
                    RDF.SetAutoTextHeightWidth(true);
                    break;
			}

			// Sets a fixed-form style; 15 for the first group and 1 for the second. Layouts
			// matching neither case get no call, so the RDF default applies.
			switch (PrintFile)
			{
				case "R_FI_DOCU_028_CVNET.RDF":
				case "R_FI_DOCU_047_THINK.RDF":
				case "R_FI_DOCU_047_THINK_01.RDF":
				case "R_FI_DOCU_047_THINK_02.RDF":
				case "R_FI_DOCU_047_THINK_021.RDF":
				case "R_FI_DOCU_058_CBS.RDF":
				case "R_FI_DOCU_058_CBS_01.RDF":
				case "R_FI_DOCU_059_CBS.RDF":
				case "R_FI_DOCU_059_CBS_01.RDF":
                case "R_FI_DOCU_01_FUTURES_001.RDF":
                case "R_FI_DOCU_01_FUTURES_002.RDF":
                case "R_FI_DOCU_01_FUTURES_003.RDF":
                case "R_FI_DOCU_01_FUTURES_003_1.RDF":
                case "R_FI_DOCU_01_FUTURES_001_1.RDF":
                case "R_FI_DOCU_029_KYCU.RDF":
                case "R_FI_DOCU_030_KYCU.RDF":
                case "R_FI_DOCUIC_002.RDF":
                case "R_FI_DOCU_01_DSC.RDF":
                case "R_FI_DOCU_04_KRCC.RDF":
					RDF.SetFixedformStyle(15);
					break;
					
				case "R_FI_DOCU_010_BMT.RDF":
                case "R_FI_DOCU_010_JH.RDF":
                case "R_FI_DOCU_010_NEUROS.RDF":
                case "R_FI_DOCU_01_SHINKI.RDF":
                case "R_FI_DOCU_010_WKMIT.RDF":
                case "R_FI_DOCU_01_ETANG.RDF":
                case "R_FI_DOCU_010_KUMSUNG.RDF":
                case "R_FI_DOCU_010_HANSUNG.RDF":
                case "R_FI_DOCU_010_KOREAFT.RDF":
                case "R_FI_DOCU_010_SWPNC.RDF":
                case "R_FI_DOCU_010_SWPNC2.RDF":
                case "R_FI_DOCU_01_RECAM.RDF":
                case "R_FI_DOCU_01_ICCHEMICAL.RDF":
                case "R_FI_DOCU_RPT_05_6.RDF":
                case "R_FI_DOCU_RPT_05_1_CH.RDF":
                case "R_FI_DOCU_RPT_05_2_CH.RDF":
                case "R_FI_DOCU_RPT_05_3_CH.RDF":
                case "R_FI_DOCU_RPT_05_4_CH.RDF":
                case "R_FI_DOCU_RPT_05_5_CH.RDF":
                case "R_FI_DOCU_RPT_05_6_CH.RDF":
                case "R_FI_DOCU_01_SUHO.RDF":
                case "R_FI_DOCU_010_GFZ.RDF":
                case "R_FI_DOCU_RPT_05_6_1_KG.RDF":
                case "R_FI_DOCU_RPT_05_6_2_KG.RDF":
                case "R_FI_DOCU_RPT_05_6_3_KG.RDF":
                case "R_FI_DOCU_01_NEDEC.RDF":
                case "R_FI_DOCU_02_NEDEC.RDF":
                case "R_FI_DOCU_0_HSCON.RDF":
                case "R_FI_DOCU_1_HSCON.RDF":
                case "R_FI_DOCU_05_6_MT000.RDF":
                case "R_FI_DOCU_0_05_7_FOODKOR.RDF":
                case "R_FI_DOCU_05_GEOYOUNG.RDF":
                case "R_FI_DOCU_001_001_EDAILY.RDF":
                case "R_FI_DOCU_0_SJMT_001.RDF":
					RDF.SetFixedformStyle(1);
					break;
			}

			// These layouts call SetNoDataNotPaint(true); no call is made for any other file.
			switch (PrintFile)
			{
                case "R_FI_DOCU_047_THINK.RDF":
                case "R_FI_DOCU_047_THINK_01.RDF":
                case "R_FI_DOCU_047_THINK_02.RDF":
                case "R_FI_DOCU_047_THINK_021.RDF":
                case "R_FI_DOCU_058_CBS.RDF":
                case "R_FI_DOCU_058_CBS_01.RDF":
                case "R_FI_DOCU_059_CBS.RDF":
                case "R_FI_DOCU_059_CBS_01.RDF":
                case "R_FI_DOCU_019_HNS_01.RDF":
                case "R_FI_DOCU_022_GWANAK_1.RDF":

                    RDF.SetNoDataNotPaint(true);
                    break;
			}

			// Replaces the approval-box title text for three layouts; the others keep whatever
			// title the base supplies.
			switch (PrintFile)
			{
                case "R_FI_DOCU_012_SAMJ_01.RDF":
                    Set결재제목 = "담 당";
                    break;

                case "R_FI_DOCU_01_DAYOUA.RDF":
                    Set결재제목 = "소속부";
                    break;

                case "R_FI_DOCU_043_GEOYOUNG.RDF":
                    Set결재제목 = "결의부서";
                    break;
			}

			// Sets SetDecisionIncreaseLeft(true) for the two listed layouts only.
			switch (PrintFile)
			{
                case "R_FI_DOCU_049_KOIS_02.RDF":
                case "R_FI_DOCU_049_KOIS_03.RDF":
                    RDF.SetDecisionIncreaseLeft(true);
                    break;
            }
		}

        /// <summary>
        /// 데이터 바인딩
        /// </summary>
        public override void SetBinding()
        {
            // The base binding runs first, and the layout-specific bindings below come after it.
            base.SetBinding();

            // Binds data according to the exact layout name. Numbered calls SetDataTable(table, n)
            // fill slot n of the report, named calls SetDataTable(name, table) fill a named table
            // in .DRF layouts, and SetDataView binds a view. Names not listed fall to the default
            // case at the end, which picks a binding from the file extension.
            switch (PrintFile)
            {
					// 연결된 어음용 데이터  하나에 다른 인쇄 사이즈 포멧 사용
                    case "R_FI_DOCU_01_DIT.RDF":
                    case "R_FI_DOCU_01_DIT_02.RDF":
                    case "R_FI_DOCU_01_DIT_03.RDF":
                    case "R_FI_DOCU_01_DIT_04.RDF":
                    case "R_FI_DOCU_01_DIT_2009.RDF":
                    case "R_FI_DOCU_01_DIT_02_2009.RDF":
                    case "R_FI_DOCU_01_DIT_03_2009.RDF":
                    case "R_FI_DOCU_01_DIT_04_2009.RDF":
                    case "R_FI_DOCU_01_DIT_OLD.RDF":
                    case "R_FI_DOCU_01_DIT_02_OLD.RDF":
                    case "R_FI_DOCU_01_DIT_03_OLD.RDF":
                    case "R_FI_DOCU_01_DIT_04_OLD.RDF":
                    case "R_FI_DOCU_01_DIT_07.RDF":
                    case "R_FI_DOCU_01_DIT_08.RDF":
                    case "R_FI_DOCU_01_DIT_09.RDF":
                    case "R_FI_DOCU_01_DIT_07_2009.RDF":
                    case "R_FI_DOCU_01_DIT_08_2009.RDF":
                    case "R_FI_DOCU_01_DIT_09_2009.RDF":
                    case "R_FI_DOCU_01_DIT_09_2011.RDF":
					case "R_FI_DOCU_02_DIT.RDF":
                    case "R_FI_DOCU_02_DIT_2011.RDF":
                    case "R_FI_DOCU_02_DIT_OLD.RDF":
                    case "R_FI_DOCU_040_SBA.RDF":

                    case "R_FI_DOCU_055_HWTJ.RDF":
                    case "R_FI_DOCU_01_DIT_09_2011_01.RDF":
                    case "R_FI_DOCU_02_DIT_2011_1.RDF":

                        // The grouped table goes to slot 1 for this whole list of layouts, which
                        // includes the same voucher-with-note layouts listed in CreateInstance.
                        RDF.SetDataTable(helper.DtGroup, 1);
                        break;

                    case "R_FI_DOCU_05_V2.RDF":
                        // Binds the helper's DtEPNOTE table to slot 1 for this layout.
                        RDF.SetDataTable(helper.DtEPNOTE, 1);
                        break;

                    case "R_FI_DOCU_047_THINK.RDF":
                    case "R_FI_DOCU_047_THINK_01.RDF":
                    case "R_FI_DOCU_047_THINK_02.RDF":
                    case "R_FI_DOCU_047_THINK_021.RDF":
                        // Two separate helper tables fill slots 1 and 2 for these layouts.
                        RDF.SetDataTable(helper.DtTHINK, 1);
                        RDF.SetDataTable(helper.DtTHINK2, 2);
                        break;

					case "R_FI_DOCU_013_NSU.RDF":
					case "R_FI_DOCU_001_KFI_2.RDF":
						// Binds the same source voucher table to both slot 1 and slot 2.
						RDF.SetDataTable(helper.DtSourceDocu, 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						break;

					// Three slots are filled in order: the grouped table, then the source
					// vouchers, then the tax table.
					case "R_FI_DOCU_028_CVNET.RDF":
						RDF.SetDataTable(helper.DtGroup, 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						RDF.SetDataTable(helper.DtSourceTax, 3);
						break;

					case "R_FI_DOCU_033_WOORI.RDF":
						RDF.SetDataTable(helper.DtJALMENEX, 1);
						break;

					case "R_FI_DOCU_043_HANA.RDF":
					case "R_FI_DOCU_044_HANA.RDF":
						RDF.SetDataTable(helper.DtHANA, 1);
						break;

					case "R_FI_DOCU_01_KEMTI_02.RDF":
						RDF.SetDataTable(helper.DtBELNEZO, 1);
						break;

					case "R_FI_DOCU_049_KOIS.RDF":
					case "R_FI_DOCU_049_KOIS_02.RDF":
                    case "R_FI_DOCU_049_KOIS_03.RDF":
                    case "R_FI_DOCU_049_KOIS_04.RDF":
						{
							// A new note helper is built from the current helper each time this
							// case runs, and only its DtKOISEpnote table is bound.
							R_FI_EPNOTESE_HELPER epnote = new R_FI_EPNOTESE_HELPER(helper);

							RDF.SetDataTable(epnote.DtKOISEpnote, 1);
						}
						break;

					case "R_FI_DOCU_051_KOIS_01.RDF":
					case "R_FI_DOCU_051_KOIS_02.RDF":
						{
							R_FI_EPNOTESE_HELPER epnote = new R_FI_EPNOTESE_HELPER(helper);

							RDF.SetDataTable(epnote.DtKOISEpnote2, 1);
						}
						break;

                    case "R_FI_DOCU_050_KOIS.RDF":
                    case "R_FI_DOCU_050_KOIS_01.RDF":
                    case "R_FI_DOCU_050_KOIS_02.RDF":
                        {
                            // Uses the other note helper type, built the same way from helper, and
                            // binds its DtKOISIcnote table to slot 1.
                            R_FI_ICNOTESE_HELPER icnote = new R_FI_ICNOTESE_HELPER(helper);

                            RDF.SetDataTable(icnote.DtKOISIcnote, 1);
                        }
                        break;

					// 첨부서류: 전표
					case "R_FI_DOCU_09_SAFETY.RDF":
					case "R_FI_DOCU_012_KTOA_01.RDF":	// 지출결의서
					case "R_FI_DOCU_022_KICOX_01.RDF":
					case "R_FI_DOCU_022_KICOX_02.RDF":
					case "R_FI_DOCU_022_ESAN.RDF":
					case "R_FI_DOCU_022_PLUS.RDF":
					case "R_FI_DOCU_010_NOK_01.RDF":
					case "R_FI_DOCU_03_EAGON.RDF":
					case "R_FI_DOCU_03_KOSONE.RDF":
					case "R_FI_DOCU_027_BBQ.RDF":
                    case "R_FI_DOCU_021_HICS_01.RDF":
						// These layouts bind a view (DtSourceDocuView) instead of a DataTable
						// slot.
						RDF.SetDataView(helper.DtSourceDocuView);
						break;

					case "R_FI_DOCU_001_BANLIST_HWTS.RDF":
						// Binds the view returned by Get반제HWTS.
						RDF.SetDataView(helper.Get반제HWTS);
						break;

					case "R_FI_DOCU_02_NSU.RDF":
						// 남서울대전용(5, 6) is called before Get결재란SetNum is read and passed to
						// SetDecisionPaintPage, and before the grouped table is bound to slot 1.
						helper.남서울대전용(5, 6);
						RDF.SetDecisionPaintPage(helper.Get결재란SetNum);
						RDF.SetDataTable(helper.DtGroup, 1);
						break;

					// 지출결의
					case "R_FI_DOCU_010_SHIT_1.RDF":
						// DocuSetting() fills slot 1 and AcctSetting() fills slot 2; each is a
						// method call, not a stored table.
						RDF.SetDataTable(helper.DocuSetting(), 1);
						RDF.SetDataTable(helper.AcctSetting(), 2);
						break;

					case "R_FI_DOCU_010_SHIT1.RDF":
					case "R_FI_DOCU_010_SHIT2.RDF":
						RDF.SetDataTable(helper.DtSHIT, 1);
						break;

					// 전표 승인자별 인쇄 양식
					case "R_FI_DOCU_02_GNTU1.RDF":
					case "R_FI_DOCU_02_FNTU1.RDF":
					case "R_FI_DOCU_02_MSTU1.RDF":
						// Binds the default view of the DtGNTU합계 table for all three
						// approver-specific layouts.
						RDF.SetDataView(helper.DtGNTU합계.DefaultView);
						break;

					// 대리점
					case "R_FI_DOCU_010_HANGSO.RDF":
						// Uses the single-argument SetDataTable overload rather than a numbered
						// slot or a table name.
						RDF.SetDataTable(helper.DtDocu영제외);
						break;

					case "R_FI_DOCU_051_DISC.RDF":
						RDF.SetDataTable(helper.DtDSIC);
						break;
                        
                    case "R_FI_DOCU_057_CBS.RDF":
                    case "R_FI_DOCU_057_CBS_01.RDF":
                    case "R_FI_DOCU_057_CBS_02_01.RDF":
                        {
                            R_FI_EPNOTESE_HELPER epnote = new R_FI_EPNOTESE_HELPER(helper);

                            // A new dictionary is put in the base's Link field with key 24 mapped
                            // to the note helper's DtCBSEpnote1, while slot 1 gets the grouped
                            // table. The sibling layouts below use key 22 instead.
                            Link = new Dictionary<int, DataTable>();
                            Link[24] = epnote.DtCBSEpnote1;

                            RDF.SetDataTable(helper.DtGroup, 1);
                        }
                        break;

                    case "R_FI_DOCU_057_CBS_02_03.RDF":
                        {
                            R_FI_EPNOTESE_HELPER epnote = new R_FI_EPNOTESE_HELPER(helper);

                            Link = new Dictionary<int, DataTable>();
                            // Same binding as the case above except that the note table is stored
                            // under key 22.
                            Link[22] = epnote.DtCBSEpnote1;

                            RDF.SetDataTable(helper.DtGroup, 1);
                        }

                        break;
                    case "R_FI_DOCU_057_CBS_02_04.RDF":
                        {
                            R_FI_EPNOTESE_HELPER epnote = new R_FI_EPNOTESE_HELPER(helper);

                            Link = new Dictionary<int, DataTable>();
                            Link[22] = epnote.DtCBSEpnote1;

                            RDF.SetDataTable(helper.DtGroup, 1);

                        }
                        break;

                    case "R_FI_DOCU_057_CBS_02_02.RDF":
                        {
                            // Link is set to null for this layout, so no linked table is
                            // registered for it, and only the grouped table is bound.
                            Link = null;

                            RDF.SetDataTable(helper.DtGroup, 1);
                        }
                        break;
                    case "R_FI_DOCU_058_CBS.RDF":
                    case "R_FI_DOCU_058_CBS_01.RDF":
                        {
                            // Fills five slots: grouped data in 1 and 4, and the note helper's
                            // summary, first-page and following-page tables in 2, 3 and 5. Slots 1
                            // and 4 receive the same DtGroup instance.
                            R_FI_ICNOTESE_HELPER icnote = new R_FI_ICNOTESE_HELPER(helper);
                            RDF.SetDataTable(helper.DtGroup, 1);
                            RDF.SetDataTable(icnote.DtCBSIcnote1, 2);
                            RDF.SetDataTable(icnote.DtCBSIcnote2_fist, 3);
                            RDF.SetDataTable(helper.DtGroup, 4);
                            RDF.SetDataTable(icnote.DtCBSIcnote2_next, 5);
                        }
                        break;

                    case "R_FI_DOCU_059_CBS.RDF":
                    case "R_FI_DOCU_059_CBS_01.RDF":
                        {
                            R_FI_ICNOTESE_HELPER icnote = new R_FI_ICNOTESE_HELPER(helper);
                            RDF.SetDataTable(helper.DtGroup, 1);
                            RDF.SetDataTable(icnote.DtCBSIcnote1, 2);
                            RDF.SetDataTable(icnote.DtCBSIcnote3_fist, 3);
                            // Unlike the _058 case, slot 4 receives DtGroup.Copy(), so slots 1 and
                            // 4 hold two separate DataTable objects with the same rows.
                            RDF.SetDataTable(helper.DtGroup.Copy(), 4);
                            RDF.SetDataTable(icnote.DtCBSIcnote3_next, 5);
                        }
                        break;
                        
					case "R_FI_DOCU_061_SSFUND.RDF":
						RDF.SetDataTable(helper.DtSSFUND, 1);
						break;

					case "R_FI_DOCU_055_HWTS_01.RDF":
					case "R_FI_DOCU_055_HWTS_02.RDF":
					case "R_FI_DOCU_056_HWTJ.RDF":
					case "R_FI_DOCU_056_HWTS_01.RDF":
                    case "R_FI_DOCU_056_HWTS_02.RDF":
                        {
                            R_FI_EPNOTESE_HELPER total = new R_FI_EPNOTESE_HELPER(helper);
                            // The note helper here is stored in a local named total, and its
                            // DtHWTSEpnote table goes to slot 1.
                            RDF.SetDataTable(total.DtHWTSEpnote, 1);
                        }
						break;

					case "R_FI_DOCU_062_HKAM.RDF":
					case "R_FI_DOCU_062_HKAM-1.RDF":
						RDF.SetDataTable(helper.DtCALNONO, 1);
						break;
					case "R_FI_DOCU_043_GEOYOUNG.RDF":
						RDF.SetDataTable(helper.DtGEOYOUNG, 1);
						break;

					case "R_FI_DOCU_010_MNSOFT_01.RDF":
						RDF.SetDataTable(helper.DtMNSOFT, 1);
						break;

					case "R_FI_DOCU_061_CROWN_01.RDF":
                    case "R_FI_DOCU_061_CRW_CROWN.RDF":
						RDF.SetDataView(helper.DtCROWN.DefaultView);
						break;

					case "R_FI_DOCU_019_HNS_01.RDF":
						RDF.SetDataTable(helper.DtSourceDocu, 1);
						RDF.SetDataTable(helper.DtSourceTax, 2);
						break;

					case "R_FI_DOCU_001_CSHTBA.RDF":
						RDF.SetDataTable(helper.DtMELDEVIABA1, 1);
						break;

					case "R_FI_DOCU_010_SWPNC2.RDF":
						RDF.SetDataTable(helper.DtSWPNC2, 1);
						break;

                    case "R_FI_DOCU_03.RDF":
                    case "R_FI_DOCU_03_001.RDF":
                    case "R_FI_DOCU_03_KTSNC.RDF":
                    case "R_FI_DOCU_03_RMS.RDF":
                    case "R_FI_DOCU_03_DBCS.RDF":
                    case "R_FI_DOCU_03_KTCOMMERCE.RDF":
                    case "R_FI_DOCU_03_MROKOR.RDF":
                    case "R_FI_DOCU_022_GWANAK_1.RDF":
                    case "R_FI_DOCU_03_LOGEN.RDF":
                    case "R_FI_DOCU_077_SKBBM.RDF":
                    case "R_FI_DOCU_03_GNTEL.RDF":
                    case "R_FI_DOCU_03_02_GNTEL.RDF":
                    case "R_FI_DOCU_03_001_CORECROSS.RDF":
                    case "R_FI_DOCU_03_HDKTR.RDF":
                    case "R_FI_DOCU_006_TECHWIN.RDF":
                    case "R_FI_DOCU_03_HDSNS.RDF":
                    case "R_FI_DOCU_03_ODFJELLKOREA_02.RDF":
                    case "R_FI_DOCU_03_GENSTAR_01.RDF":
                    case "R_FI_DOCU_03_GENSTAR_02.RDF":
                    case "R_FI_DOCU_03_GENSTAR_03.RDF":
                    case "R_FI_DOCU_03_GENSTAR_04.RDF":
                    case "R_FI_DOCU_03_002_EDAILY.RDF":
                        // The two tables from separate helper methods go into slots 1 and 2, and
                        // SetRDFPapersizeSeting(true) is then called for every layout in this
                        // list.
                        RDF.SetDataTable(helper.테크윈전용1(), 1);
                        RDF.SetDataTable(helper.테크윈전용2(), 2);
                        RDF.SetRDFPapersizeSeting(true);
                        break;

                    case "R_FI_DOCU_030_DRF_1.DRF":
                        // .DRF layouts are bound by table name; here "table1" holds the voucher
                        // settings and "table2" the account settings.
                        RDF.SetDataTable("table1", helper.DocuSetting());
                        RDF.SetDataTable("table2", helper.AcctSetting());
                        break;

                    case "R_FI_DOCU_04_DYAUTO_2.DRF":
						// Same pair of named tables as the .DRF case above, except that table2
						// comes from AcctSettingDYAUTO(), and the paper-size setting is turned on
						// as well.
						RDF.SetDataTable("table1", helper. DocuSetting());
						RDF.SetDataTable("table2", helper.AcctSettingDYAUTO());
						RDF.SetRDFPapersizeSeting(true);
						break;

                    case "R_FI_DOCU_03_ODFJELLKOREA.RDF":
						RDF.SetDataTable("table1", helper.DocuSetting());
						RDF.SetDataTable("table2", helper.AcctSetting());
						RDF.SetRDFPapersizeSeting(true);
						break;

                    case "R_FI_DOCU_03_1.RDF":
                        RDF.SetDataTable(helper.DocuSetting(), 1);
						RDF.SetRDFPapersizeSeting(true);
						break;

                    case "R_FI_DOCU_03_2.RDF":
                        RDF.SetDataTable(helper.AcctSetting(), 1);
						RDF.SetRDFPapersizeSeting(true);
						break;

                    case "R_FI_DOCU_03_2_D.DRF":
						RDF.SetDataTable("table1", helper.AcctSetting());
						RDF.SetRDFPapersizeSeting(true);
						break;

                    case "R_FI_DOCU_010_BSE_01.RDF":
						// CreateColDivDrCr() is evaluated first and passed with the source voucher
						// table to DivDrCrCombination, and the result goes to slot 1.
						RDF.SetDataTable(helper.DivDrCrCombination(helper.DtSourceDocu, helper.CreateColDivDrCr()), 1);
						break;

                    case "R_FI_DOCU_01_FUTURES_001.RDF":
                    case "R_FI_DOCU_01_FUTURES_001_1.RDF":
						RDF.SetDataTable(helper.DtFUTURES1, 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						break;

                    case "R_FI_DOCU_01_FUTURES_002.RDF":
                    case "R_FI_DOCU_01_FUTURES_003.RDF":
                    case "R_FI_DOCU_01_FUTURES_003_1.RDF":
						RDF.SetDataTable(helper.DtFUTURES1, 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						// Slots 3 and 4 are bound only when their tables have rows; with an empty
						// table that slot is not set in this call.
						if (helper.DtFUTURES2.Rows.Count > 0) RDF.SetDataTable(helper.DtFUTURES2, 3);
						if (helper.DtFUTURES3.Rows.Count > 0) RDF.SetDataTable(helper.DtFUTURES3, 4);
						break;

                    case "R_FI_DOCU_029_KYCU.RDF":
                    case "R_FI_DOCU_030_KYCU.RDF":
                    case "R_FI_DOCUIC_002.RDF":
						RDF.SetDataTable(helper.DtSourceDocu, 1);
						// This case and the R_FI_DOCUIC_KYCU case below bind the same six tables
						// to slots 1 to 6.
						RDF.SetDataTable(helper.Dt건양2, 2);
						RDF.SetDataTable(helper.Dt건양3, 3);
						RDF.SetDataTable(helper.Dt건양4, 4);
						RDF.SetDataTable(helper.Dt건양차대변, 5);
						RDF.SetDataTable(helper.Dt건양예산집행, 6);
						break;

                    case "R_FI_DOCUIC_KYCU.RDF":
						RDF.SetDataTable(helper.DtSourceDocu, 1);
						RDF.SetDataTable(helper.Dt건양2, 2);
						RDF.SetDataTable(helper.Dt건양3, 3);
						RDF.SetDataTable(helper.Dt건양4, 4);
						RDF.SetDataTable(helper.Dt건양차대변, 5);
						RDF.SetDataTable(helper.Dt건양예산집행, 6);
						break;

                    case "R_FI_DOCU_01_DSC.RDF":
						RDF.SetDataTable(helper.DtSourceDocu, 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						break;

                    case "R_FI_DOCU_01_03_DONGWHA.RDF":
                    case "R_FI_DOCU_03_001_DONGWHA.RDF":
                        RDF.SetDataTable(helper.DocuSetting(), 1);
                        RDF.SetDataTable(helper.AcctSetting(), 2);
                        RDF.SetRDFPapersizeSeting(true);
                        break;

                    case "R_FI_DOCU_01_EASYBIO_01.RDF":
                        RDF.SetDataTable(helper.Dt이지바이오지출결의서, 1);
                        break;
                        
                    case "R_FI_DOCU_020_EASYBIO.RDF":
                    case "R_FI_DOCU_0200_EASYBIO.RDF":
					    RDF.SetDataTable(helper.이지바이오정산결의서(), 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						break;

                    case "R_FI_DOCU_011_EASYBIO.RDF":
                    case "R_FI_DOCU_0110_EASYBIO.RDF":
                        RDF.SetDataTable(helper.Dt이지바이오지출결의서, 1);
                        RDF.SetDataTable(helper.DtSourceDocu, 2);
                        break;

                    case "R_FI_DOCU_012_EASYBIO.RDF":
                        RDF.SetDataTable(helper.Dt이지바이오지출결의서_현업용, 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						break;

                    case "R_FI_DOCU_0120_EASYBIO.RDF":
						RDF.SetDataTable(helper.이지바이오전용1(), 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						break;

                    case "R_FI_DOCU_013_EASYBIO.RDF":
                    case "R_FI_DOCU_0130_EASYBIO.RDF":
                        RDF.SetDataTable(helper.Dt이지바이오입금결의서_현업용, 1);
                        RDF.SetDataTable(helper.DtSourceDocu, 2);
                        break;

                    case "R_FI_DOCU_014_EASYBIO.RDF":
                    case "R_FI_DOCU_0140_EASYBIO.RDF":
                        RDF.SetDataTable(helper.이지바이오입금결의서_현업용_73제외(), 1);
                        RDF.SetDataTable(helper.DtSourceDocu, 2);
                        break;
					

                    case "R_FI_DOCU_010_P1_KCIE.RDF":
						RDF.SetDataTable(helper.투자자교육협의회전용(), 1);
						break;

                    case "R_FI_DOCU_02_MIRAEN_01.RDF":
						RDF.SetDataTable(helper.미래엔전용1(), 1);
						RDF.SetDataTable(helper.DtSourceDocu, 2);
						break;

                    case "R_FI_DOCU_02_MIRAEN_02.RDF":
						RDF.SetDataTable(helper.미래엔전용2(), 1);
						break;
						
                    case "R_FI_DOCU_04_KRCC_D.DRF":
						RDF.SetDataTable("FI_DOCU", helper.KRCC전용DRF());
						break;
						
                    case "R_FI_DOCU_04_KRCC.RDF":
						RDF.SetDataTable(helper.KRCC전용(), 1);
						RDF.SetDataTable(helper.KRCC전용(), 2);
						break;

                    case "R_FI_DOCU_01_DAEJOO_01.RDF":
                    case "R_FI_DOCU_01_KC_01.RDF":
                    case "R_FI_DOCU_01_KC_02.RDF":
                    case "R_FI_DOCU_01_KC_03.RDF":
                    case "R_FI_DOCU_01_KC_04.RDF":
                    case "R_FI_DOCU_01_KC_05.RDF":
                    case "R_FI_DOCU_01_KC_06.RDF":
                    case "R_FI_DOCU_01_KC_07.RDF":
                    case "R_FI_DOCU_01_KC_08.RDF":
                    case "R_FI_DOCU_01_KC_09.RDF":
                    case "R_FI_DOCU_01_KC_10.RDF":
                        // One helper method serves both families of layouts; this list passes "KC"
                        // and the next list passes "KA".
                        RDF.SetDataTable(helper.대주중공업("KC"), 1);
						break;

                    case "R_FI_DOCU_01_KA_01.RDF":
                    case "R_FI_DOCU_01_KA_02.RDF":
                    case "R_FI_DOCU_01_KA_03.RDF":
                    case "R_FI_DOCU_01_KA_04.RDF":
                    case "R_FI_DOCU_01_KA_05.RDF":
                    case "R_FI_DOCU_01_KA_06.RDF":
                        RDF.SetDataTable(helper.대주중공업("KA"), 1);
						break;

                    case "R_FI_DOCU_056_PAK_1.DRF":
						RDF.SetDataTable("table1", helper.DtSourceDocu);
						break;
						
                    case "R_FI_DOCU_03_D.DRF":
                    case "R_FI_DOCU_02_P3_D_EMK.DRF":
						RDF.SetDataTable("table1", helper.DocuSetting());
						RDF.SetDataTable("table2", helper.AcctSetting());
						RDF.SetRDFPapersizeSeting(true);
						break;

                    case "R_FI_DOCU_03_WIZIT.RDF":
						RDF.SetDataTable(helper.DocuSetting(), 1);
						RDF.SetDataTable(helper.AcctSetting(), 2);
						RDF.SetRDFPapersizeSeting(true);
						break;

                    case "R_FI_DOCU_03_1_D.DRF":
						RDF.SetDataTable("FI_DOCU", helper.DocuSetting());
						break;

                    case "R_FI_DOCU_01_KFC2.RDF":
                    case "R_FI_DOCU_01_DOOSANFEED2.RDF":
						// The same helper method is called with "CD_PARTNER" for these two layouts
						// and with "CD_CC" for the next one.
						RDF.SetDataTable(helper.에스알에스코리아전용("CD_PARTNER"), 1);
						break;

                    case "R_FI_DOCU_01_KFC3.RDF":
						RDF.SetDataTable(helper.에스알에스코리아전용("CD_CC"), 1);
						break;

                    case "R_FI_DOCU_013_DAEJOO.RDF":
                    case "R_FI_DOCU_013_KA.RDF":
						RDF.SetDataTable(helper.대주중공업2(), 1);
						break;

                    case "R_FI_DOCU_013_KC.RDF":
						// The sort works on a DataView over the helper's result, and ToTable
						// returns a new table ordered by NO_ACCT ascending; the table the helper
						// returned is not reordered.
						DataTable dt = new DataView(helper.대주중공업2(), "", "NO_ACCT ASC", DataViewRowState.CurrentRows).ToTable();
						RDF.SetDataTable(dt, 1);
						break;

                    case "R_FI_DOCU_04_POSCO.RDF":
                    case "R_FI_DOCU_010_PSMT_POSCO.RDF":
                    case "R_FI_DOCU_010_PSMT.RDF":
						RDF.SetDataTable(helper.포스코(), 1);
						break;

                    case "R_FI_DOCU_02_SIMMONS_D.DRF":
						RDF.SetDataTable("FI_DOCU", helper.시몬스전용());
						break;

                    case "R_FI_DOCU_06_D.DRF":
						RDF.SetDataTable("FI_DOCU", helper.패키지06());
						break;

                    case "R_FI_DOCU_SSCARD.DRF":
						RDF.SetDataTable("FI_DOCU", helper.삼성카드전용());
						break;

                    case "R_FI_DOCU_GGERP_001.DRF":
						RDF.SetDataTable("FI_DOCU", helper.경기평택항만공사전용());
						break;

                    case "R_FI_DOCU_01_MACROGEN2.RDF":
						RDF.SetDataTable(helper.마크로젠전용(), 1);
						// After slot 1 is bound, the export mode is set to EXCEL_LINE, the same
						// mode the default RDF branch uses.
						RDF.PrintHelper.SetExcelMode(ExportMode.EXCEL_LINE);
						break;

                    case "R_FI_DOCU_011_AERIX.DRF":
						RDF.SetDataTable(helper.에어릭스(), 1);
						break;

                    case "R_FI_DOCU_03_PLASTART.DRF":
						RDF.SetDataTable("table1", helper.태광뉴텍전용());
						RDF.SetDataTable("table2", helper.테크윈전용2());
						break;

                    case "R_FI_DOCU_02_LDCRP3.RDF":
						RDF.SetDataTable(helper.리드코프전용(), 1);
						RDF.SetDataTable(helper.테크윈전용2(), 2);
						RDF.SetRDFPapersizeSeting(true);
						break;

                    case "R_FI_DOCU_03_DOMINO2_01_S.RDF":
                    case "R_FI_DOCU_03_DOMINO2_02_S.RDF":
                    case "R_FI_DOCU_03_DOMINO2_03_S.RDF":
                    case "R_FI_DOCU_03_DOMINO2_04_S.RDF":
                    case "R_FI_DOCU_03_DOMINO2_05_S.RDF":
						RDF.SetDataTable(helper.도미노전용(), 1);
						break;

                    case "R_FI_DOCU_01_DONGBO_S20.RDF":
                    case "R_FI_DOCU_01_DONGBO_S120.RDF":
                    case "R_FI_DOCU_01_DONGBO20.RDF":
                    case "R_FI_DOCU_01_DONGBO120.RDF":
						RDF.SetDataTable(helper.동보전용());
						break;

                    case "R_FI_DOCU_010_POSEN.RDF":
						RDF.SetDataView(helper.DtSourceDocu.DefaultView);
						break;
						
                    case "R_FI_DOCU_010_P1_WINPLUS.RDF":
						RDF.SetDataTable(helper.윈플러스(), 1);
						break;
						
					case "R_FI_DOCU_098_FDIK.DRF":
						// Builds a layout whose number of columns follows the data: fixed partner
						// and bank columns come first, then one caption per account row in
						// ds.Tables[1], then a final caption "실지급액".
						DataSet ds = helper.퍼스트데이터코리아();

						// Column names of ds.Tables[0] that stay fixed on the left of the dynamic
						// columns; NM_DEPOSIT, the last of them, anchors the column range worked
						// out below.
						string[] colNames = new string[] { 
							"CD_PARTNER"
							,"NM_PARTNER"
							,"NM_BANK_PARTNER"
							,"NO_DEPOSIT"
							,"NM_DEPOSIT"
						};

						// Seven caption tags and, below, seven data tags are handed to the RDF
						// dynamic-column calls.
						string[] tags = new string[] {
							"T1",
							"T2",
							"T3",
							"T4",
							"T5",
							"T6",
							"T7"
						};

						string[] td = new string[] {
							"D1",
							"D2",
							"D3",
							"D4",
							"D5",
							"D6",
							"D7"
						};

						// One caption per row of the second table, in row order, read from
						// NM_ACCT.
						List<string> captions = new List<string>();

						for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
						{
							captions.Add(ds.Tables[1].Rows[i]["NM_ACCT"].ToString());
						}
						// The closing caption is always appended, so there is at least one caption
						// even when ds.Tables[1] has no rows.
						captions.Add("실지급액");

						string[] captionStrings = captions.ToArray();

						// The dynamic columns start right after NM_DEPOSIT and span exactly as
						// many columns as there are captions. With NM_DEPOSIT at ordinal 4 and
						// three account rows there are four captions, so beginCol is 5 and endCol
						// is 4 + 4 = 8, covering columns 5 to 8 inclusive.
						int beginCol = ds.Tables[0].Columns["NM_DEPOSIT"].Ordinal + 1;
						int endCol = ds.Tables[0].Columns["NM_DEPOSIT"].Ordinal + captionStrings.Length;

						// Fixed columns, captions and data tags are set before ds.Tables[0] is
						// bound to slot 1.
						RDF.DynamicFixedCols = colNames;
						RDF.DynamicCaptions(tags, captionStrings, beginCol, endCol);
						RDF.DynamicDatas(td);
						RDF.SetDataTable(ds.Tables[0], 1);

						break;

                    case "R_FI_DOCU_01_DUCKYANG.RDF":
                    case "R_FI_DOCU_01_DUCKYANG_CH.RDF":
						RDF.SetDataTable(helper.덕양(), 1);
						break;

                    case "R_FI_DOCU_02_WSS.RDF":
						RDF.SetDataTable(helper.우신(), 1);
						break;

                    case "R_FI_DOCU_019_HNS_02.RDF":
						RDF.SetDataTable(helper.홈앤쇼핑(), 1);
						break;

                    case "R_FI_DOCU_097_K2KOREA.DRF":
                    case "R_FI_DOCU_098_K2KOREA.DRF":
                    case "R_FI_DOCU_099_K2KOREA.DRF":
						RDF.SetDataTable(helper.케이투코리아(), 1);
						break;

                    case "R_FI_DOCU_010_P1_OSCAI.RDF":
						RDF.SetDataTable(helper.오성기공영천공장(), 1);
						break;

                    case "R_FI_DOCU_04_NAEIL.RDF":
						RDF.SetDataTable(helper.대학내일(), 1);
						break;
						
                    case "R_FI_DOCU_010_POSSM.DRF":
                    case "R_FI_DOCU_011_POSSM.DRF":
						RDF.SetDataTable(helper.POSSM(), 1);
						break;
						
                    case "R_FI_DOCU_02_TMC.DRF":
                    case "R_FI_DOCU_020_TMC.DRF":
                    case "R_FI_DOCU_02_SHHDS.DRF":
                    case "R_FI_DOCU_020_SHHDS.DRF":
						RDF.SetDataTable(helper.송현(), 1);
						break;

                    case "R_FI_DOCU_05_6_MT000.RDF":
						
						// dt05_6 first refers to the helper's own DtSourceDocu, so setting Sort
						// changes that table's DefaultView, and the sort is still on it after this
						// method returns.
						DataTable dt05_6 = helper.DtSourceDocu;
						// All three keys sort ascending; rows with the same DT_ACCT and NO_DOCU
						// come out ordered by NO_DOLINE, and ToTable copies them into a new table
						// in that order.
						dt05_6.DefaultView.Sort = "DT_ACCT, NO_DOCU, NO_DOLINE ASC";
						dt05_6 = dt05_6.DefaultView.ToTable();

						RDF.SetDataTable(dt05_6, 1);
						break;

					case "R_FI_DOCU_019_HIAM_01.DRF":
						RDF.SetDataTable(helper.하이자산운용_법인카드용2(), 1);
						break;
						
					case "R_FI_DOCU_019_HIAM_02.DRF":
						RDF.SetDataTable(helper.callerio_세금계산서용(), 1);
						break;
						
					case "R_FI_DOCU_01_DAUMSVC_01.DRF":
						RDF.SetDataTable(helper.fenteno_지출결의서(), 1);
						RDF.SetDataTable(helper.한국카카오_지출결의서분개내역(), 2);
						break;
						
					case "R_FI_DOCU_019_HIAM_03.DRF":
						RDF.SetDataTable(helper.하이자산운용_환입결의서(), 1);
						break;
						
					case "R_FI_DOCU_010_P1_LDBECK.RDF":
						RDF.SetDataTable(helper.한국룬드벡(), 1);
						break;
						
					case "R_FI_DOCU_01_HDMR_D.DRF":
						RDF.SetDataTable(helper.현대머티리얼(), 1);
						break;
						
					case "R_FI_DOCU_04_LOGEN.RDF":
						RDF.SetDataTable(helper.케이지비택배(), 1);
						break;
						
					case "R_FI_DOCU_010_P2_SBFEED.RDF":
					case "R_FI_DOCU_010_P21_SBFEED.RDF":
						RDF.SetDataTable(helper.서부자료(), 1);
						break;
						
					case "R_FI_DOCU_010_SKTSDEV.DRF":
					case "R_FI_DOCU_010_SKTS.DRF":
					case "R_FI_DOCU_010_SKTS.RDF":
					case "R_FI_DOCU_020_SKTSDEV.DRF":
						RDF.SetDataTable("FI_DOCU", helper.에스케이텔레시스());
						break;

					case "R_FI_DOCU_023_HIHO.RDF":
						RDF.SetDataTable("FI_DOCU", helper.하이호금속());
						break;

					case "R_FI_DOCU_02_SKTSDEV.RDF":
						RDF.SetDataTable("FI_DOCU", helper.에스케이텔레시스2());
						break;

					case "R_FI_DOCU_06_HIOKI.RDF":
						RDF.SetDataTable("FI_DOCU", helper.히오키());
						break;

					case "R_FI_DOCU_010_P1_MAIIM_01.RDF":
						RDF.SetDataTable("FI_DOCU", helper.마임());
						break;

					case "R_FI_DOCU_04_GALAXIA_D.DRF":
						RDF.SetDataTable(helper.갤럭시아일렉트로닉스(), 1);
						break;

					case "R_FI_DOCU_010_P1_D_20_AGABANG.DRF":
					case "R_FI_DOCU_010_P1_D_23_AGABANG.DRF":
						RDF.SetDataTable(helper.아가방(), 1);
						break;

					case "R_FI_DOCU_07_D_SHGAS.DRF":
						RDF.SetDataTable(helper.미래엔서해에너지(), 1);
						break;

					case "R_FI_DOCU_03_DAESUNG.DRF":
					case "R_FI_DOCU_03_DSDEV.DRF":
					case "R_FI_DOCU_03_DSPRD.DRF":
						RDF.SetDataTable(helper.대성산업(), 1);
						// The 기준일자 text joins DT_ACCT_MAX_F and DT_ACCT_MAX_T from the first row
						// with "~" between them, so values A and B give "A~B". The helper method
						// is called once for the binding and again for each of the two values, and
						// it must return at least one row or Rows[0] throws, which OnPrint does
						// not catch because this is SetBinding.
						RDF.SetData("기준일자"
							, D.GetString(helper.대성산업().Rows[0]["DT_ACCT_MAX_F"]) + "~" + D.GetString(helper.대성산업().Rows[0]["DT_ACCT_MAX_T"]));
						break;

					case "R_FI_DOCU_010_DAOU_WORLD.DRF":
						RDF.SetDataTable(helper.다우데이타(), 1);
						break;

					case "R_FI_DOCU_03_CSFOOD_1.DRF":
					case "R_FI_DOCU_03_CSFOOD_2.DRF":
						RDF.SetDataTable(helper.DtSourceDocu, 1);
						RDF.SetDataTable(helper.참손푸드(), 2);
						break;
						
					case "R_FI_DOCU_010_P21_KCCTR.DRF":
						RDF.SetDataTable(helper.KC그린홀딩스(), 1);
						break;

					case "R_FI_DOCU_03_HAATZ_01.DRF":
						RDF.SetDataTable(helper.하츠1(), 1);
						break;

					case "R_FI_DOCU_03_HAATZ_02.DRF":
						RDF.SetDataTable(helper.하츠2(), 1);
						break;

					case "R_FI_DOCU_03_HAATZ_03.DRF":
						RDF.SetDataTable(helper.하츠3(), 1);
						break;

					case "R_FI_DOCU_03_HAATZ_04.DRF":
						RDF.SetDataTable(helper.하츠4(), 1);
						break;

					case "R_FI_DOCU_001_GNB.DRF":
						RDF.SetDataTable(helper.굿네이버스결의서(), 1);
						break;

					case "R_FI_DOCU_001_DITERP.DRF":
						RDF.SetDataTable(helper.디아이티(), 1);
						break;
						
					case "R_FI_DOCU_011_SKPLASMA.DRF":
						RDF.SetDataTable(helper.에스케이플라즈마(), 1);	
						break;

					case "R_FI_DOCU_01_DSDEV_01.RDF":
					case "R_FI_DOCU_010_DSDEV_01.RDF":
					case "R_FI_DOCU_01_DSPRD_01.RDF":
						RDF.SetDataTable("FI_DOCU", helper.대성산업2());
						break;

					case "R_FI_DOCU_0_010_SSW.RDF":
						RDF.SetDataTable("FI_DOCU", helper.비덴트());
						break;
						
					case "R_FI_DOCU_04_GYTECH_01.DRF":
						RDF.SetDataTable(helper.구영테크(), 1);
						break;
						
					case "R_FI_DOCU_010_MIPOENG.DRF":
						RDF.SetDataTable(helper.현대이엔티(), 1);		
						break;
						
					case "R_FI_DOCU_010_IMC.DRF":
						RDF.SetDataTable(helper.세화아이엠씨(), 1);		
						break;
						
					case "R_FI_DOCU_03_YEODO.DRF":
						RDF.SetDataTable(helper.여도(), 1);		
						break;
						
					case "R_FI_DOCU_010_KIN_03.RDF":
						RDF.SetDataTable("FI_DOCU", helper.현대씨앤알());		
						break;
						
					case "R_FI_DOCU_04_DMGEC3.RDF":
						RDF.SetDataTable("FI_DOCU", helper.대명());		
						break;
						
					case "R_FI_DOCU_03_TEST_RMS.RDF":
						RDF.SetDataTable(helper.제이에스티나(), 1);		
						break;

					case "R_FI_DOCU_0_RPT_SJMT_01.RDF":
						RDF.SetDataTable(helper.신진엠택(), 1);
						// This layout also gets fixed-form style 1, applied here during binding
						// instead of in CreateInstance.
						RDF.SetFixedformStyle(1);
						break;
						
					case "R_FI_DOCU_01_FDWL.DRF":
					case "R_FI_DOCU_01_FDWL2.DRF":
						RDF.SetDataTable(helper.푸르온(), 1);		
						break;

					case "R_FI_DOCU_007_BCWP.DRF":
						RDF.SetDataTable(helper.DtSourceDocu, 1);
						// Slot 1 holds the source vouchers, and a separate NO_DOCU value is set
						// from what 비씨월드() returns.
						RDF.SetData("NO_DOCU", helper.비씨월드());
						break;
					
					default:
						// Layouts with no case of their own are handled by the text after the
						// first dot of PrintFile. For "X.DRF" the split gives ["X", "DRF"], so
						// element 1 is "DRF". The match is case-sensitive, so ".drf" would take
						// the RDF branch.
						switch (Duzon.Common.Help.D.GetString(PrintFile).Split('.')[1])
						{
							// Unlisted .DRF layouts get the source vouchers as the named table
							// "FI_DOCU".
							case "DRF":
								RDF.SetDataTable("FI_DOCU", helper.DtSourceDocu);
								break;
							// Any other extension binds the source vouchers to slot 1 and sets the
							// EXCEL_LINE export mode.
							default:
								RDF.SetDataTable(helper.DtSourceDocu, 1);
								RDF.PrintHelper.SetExcelMode(ExportMode.EXCEL_LINE);
								break;
						}
						break;
				}
		}
	}
}
