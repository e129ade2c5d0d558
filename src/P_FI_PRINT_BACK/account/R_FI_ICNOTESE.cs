/*
 * Builds the report for one or more 전표번호 under a 회계단위 by choosing layout settings and data sources
 * from the RDF file name in PrintFile. CreateInstance runs three independent switches on
 * PrintFile, so one file can pick up settings from several of them: first the fixed table IDs and
 * the paging and 품의 flags, then fixed-form style 15, then the no-data painting option. SetBinding
 * first calls the base binding, then attaches the helper or ichelper tables to numbered RDF data
 * slots for that file. Files named in no case get the default branches of each switch.
 */
using System.Data;
using Duzon.ERPU;
using Duzon.Windows.Print;


namespace account
{
	public class R_FI_ICNOTESE : R_FI_DOCU_BASE
	{
		#region 생성자
		/// <summary>
		/// Private, so code outside the class can only build an instance through the public
		/// constructor and must give it a 회계단위.
		/// </summary>
		private R_FI_ICNOTESE() { }

		/// <summary>
		/// 전표번호 is a params array, so callers may pass zero, one or many numbers. The base receives
		/// the fixed report key "R_FI_ICNOTESE_0" together with both arguments.
		/// </summary>
		public R_FI_ICNOTESE(string 회계단위, params string[] 전표번호) : base("R_FI_ICNOTESE_0", 회계단위, 전표번호) { }

		protected override void CreateInstance()
		{
			// Instance is set before the switches run, so the base sees this object whatever
			// PrintFile turns out to be.
			this.Instance = this;

			// Grouped case labels share one body. A case assigns only the fields it names and
			// leaves the rest as they already were. For example, R_FI_ICNOTESE_040_SBA.RDF sets
			// just 차대고정표ID = 23, while an unlisted file falls to default and gets 결재란표ID = 101 and
			// 그룹테이블페이징 = false.
			switch (this.PrintFile)
			{
				case "R_FI_ICNOTESE_01_DIT.RDF":
				case "R_FI_ICNOTESE_01_DIT_02.RDF":
				case "R_FI_ICNOTESE_01_DIT_03.RDF":
				case "R_FI_ICNOTESE_01_DIT_04.RDF":
				case "R_FI_ICNOTESE_01_DIT_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_02_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_03_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_04_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_OLD.RDF":
				case "R_FI_ICNOTESE_01_DIT_02_OLD.RDF":
				case "R_FI_ICNOTESE_01_DIT_03_OLD.RDF":
				case "R_FI_ICNOTESE_01_DIT_04_OLD.RDF":
				
				case "R_FI_ICNOTESE_01_DIT_07.RDF":
				case "R_FI_ICNOTESE_01_DIT_08.RDF":
				case "R_FI_ICNOTESE_01_DIT_09.RDF":
				case "R_FI_ICNOTESE_01_DIT_07_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_08_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_09_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_09_2011.RDF":
				case "R_FI_ICNOTESE_01_DIT_09_2011_1.RDF":				
					// Every DIT 01 variant listed above, including the _2009, _OLD and _2011
					// versions, uses the same pair of table IDs, 21 and 22.
					this.예산고정표ID = 21;
					this.차대고정표ID = 22;
					break;

				case "R_FI_ICNOTESE_040_SBA.RDF":	
					this.차대고정표ID = 23;
					break;

				case "R_FI_ICNOTESE_02_DIT_01.RDF":
				case "R_FI_ICNOTESE_02_DIT_02.RDF":
				case "R_FI_ICNOTESE_02_DIT_01_OLD.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_OLD.RDF":
				case "R_FI_ICNOTESE_02_DIT_01_2009.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2009.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2011.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2011_1.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2012.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2012_1.RDF":					
					// The DIT 02 variants use 17 and 18. Most of them also receive DtGroup in slot
					// 1 in SetBinding.
					this.예산고정표ID = 17;
					this.차대고정표ID = 18;
					break;

				case "R_FI_ICNOTESE_03_NSU.RDF":
					this.예산고정표ID = 20;
					this.차대고정표ID = 21;
					this.거래처고정표ID = 24;
					// Only 03_NSU sets all three fixed table IDs together with 결재란표ID and group
					// paging. Its SetBinding case also sets the decision paint page.
					this.결재란표ID = 101;
					this.그룹테이블페이징 = true;
					break;

				case "R_FI_ICNOTESE_07_NSU.RDF":
					this.예산고정표ID = 21;
					this.거래처고정표ID = 20;
					this.결재란표ID = 101;
					break;

				case "R_FI_ICNOTESE_08_NSU.RDF":
					this.예산고정표ID = 20;
					this.거래처고정표ID = 21;
					this.결재란표ID = 101;
					break;

				case "R_FI_ICNOTESE_042_NSU.RDF":
					this.차대고정표ID = 20;
					break;

				case "R_FI_ICNOTESE_029_KAHP.RDF":
				case "R_FI_ICNOTESE_029_KAHP_01.RDF":
				case "R_FI_ICNOTESE_030_KAHP.RDF":
					// These KAHP files get no fixed table IDs here, only 결재란표ID = 101 and group
					// paging.
					this.결재란표ID = 101;
					this.그룹테이블페이징 = true;
					break;

				case "R_FI_ICNOTESE_04_V2.RDF":
				case "R_FI_ICNOTESE_04_V2_01.RDF":
				case "R_FI_ICNOTESE_04_V2_OLD.RDF":
				case "R_FI_ICNOTESE_05_V2.RDF":
				case "R_FI_ICNOTESE_010_CITYGAS_01.RDF":
				case "R_FI_ICNOTESE_010_CITYGAS_02.RDF":
				case "R_FI_ICNOTESE_012_HICS_01.RDF":
				case "R_FI_ICNOTESE_024_GMPU.RDF":
				case "R_FI_ICNOSTSE_025_HNIP.RDF":
				case "R_FI_ICNOSTSE_025_SOON.RDF":
				case "R_FI_ICNOSTSE_026_NIKON.RDF":
				case "R_FI_ICNOSTSE_025_CVNET.RDF":
				case "R_FI_ICNOSTSE_027_SEDAE.RDF":
				case "R_FI_ICNOSTSE_027_HTC.RDF":
				case "R_FI_ICNOSTSE_033_WOORI.RDF":
				case "R_FI_ICNOTESE_015_HANSM.RDF":
				case "R_FI_ICNOTESE_046_KNIT.RDF":
				case "R_FI_ICNOTESE_047_KNIT.RDF":
				case "R_FI_DOCU_010_WELL.RDF":
				case "R_FI_ICNOTESE_010_WELL.RDF":
				case "R_FI_ICNOTESE_020_WELL.RDF":
					// These files set paging off explicitly but, unlike default, leave 결재란표ID
					// untouched.
					this.그룹테이블페이징 = false;
					break;

				case "R_FI_ICNOTESE_06_V2_01.RDF":
				case "R_FI_ICNOTESE_06_V2_02.RDF":
				case "R_FI_ICNOTESE_06_V2_03.RDF":
				case "R_FI_ICNOTESE_06_V2_03_01.RDF":
				case "R_FI_ICNOTESE_06_V2_04.RDF":
				case "R_FI_ICNOTESE_06_V2_05.RDF":
					// Only 품의테이블사용 changes here. 결재란표ID and 그룹테이블페이징 are left as they already
					// were.
					this.품의테이블사용 = true;
					break;

				default:
					this.결재란표ID = 101;
					this.그룹테이블페이징 = false;
					break;
			}

			// This second switch runs regardless of the first. R_FI_ICNOTESE_047_THINK.RDF, for
			// example, falls to default above (결재란표ID 101, paging off) and still receives
			// fixed-form style 15 here.
			switch (this.PrintFile)
			{
				case "R_FI_ICNOTESE_028_CVNET.RDF":
				case "R_FI_ICNOTESE_035_TCHP.RDF":
				case "R_FI_ICNOTESE_036_TCHP.RDF":
				case "R_FI_ICNOTESE_035_TCHP_01.RDF":
				case "R_FI_ICNOTESE_036_TCHP_01.RDF":
				case "R_FI_ICNOTESE_047_THINK.RDF":
				case "R_FI_ICNOTESE_047_THINK_01.RDF":
				case "R_FI_ICNOTESE_047_THINK_02.RDF":
				case "R_FI_ICNOTESE_010_KPRA.RDF":
				case "R_FI_ICNOTESE_058_CBS.RDF":
				case "R_FI_ICNOTESE_058_CBS_01.RDF":
				case "R_FI_ICNOTESE_059_CBS.RDF":
				case "R_FI_ICNOTESE_059_CBS_01.RDF":
				case "R_FI_ICNOTESE_01_BEPA_006.RDF":
				case "R_FI_ICNOTESE_035_GTP.RDF":
				case "R_FI_ICNOTESE_035_GTP_01.RDF":
				case "R_FI_ICNOTESE_035_GTP_02.RDF":
				case "R_FI_DOCUCAUSE_005_123.RDF":
					RDF.SetFixedformStyle(15);
					break;
				default:
					break;
			}

			// This is a third independent pass. Of the files given style 15, only the THINK and
			// CBS files also get SetNoDataNotPaint(true).
			switch (this.PrintFile)
			{
				case "R_FI_ICNOTESE_047_THINK.RDF":
				case "R_FI_ICNOTESE_047_THINK_01.RDF":
				case "R_FI_ICNOTESE_047_THINK_02.RDF":
				case "R_FI_ICNOTESE_058_CBS.RDF":
				case "R_FI_ICNOTESE_058_CBS_01.RDF":
				case "R_FI_ICNOTESE_059_CBS.RDF":
				case "R_FI_ICNOTESE_059_CBS_01.RDF":
					RDF.SetNoDataNotPaint(true);
					break;
				default:
					break;

			}

		}
		#endregion

		#region 레포트에 데이터 바인딩
		public override void SetBinding()
		{
			// The base binding runs first, so every per-file binding below is applied after it.
			base.SetBinding();
			// The second argument of SetDataTable is the RDF data slot number. Each case fills the
			// slots that its file expects, and unlisted files get DtSourceDocu in slot 1.
			switch (this.PrintFile)
			{
				case "R_FI_ICNOTESE_07_NSU.RDF":
				case "R_FI_ICNOTESE_08_NSU.RDF":
				case "R_FI_ICNOTESE_029_KAHP.RDF":
				case "R_FI_ICNOTESE_029_KAHP_01.RDF":
				case "R_FI_ICNOTESE_030_KAHP.RDF":
				case "R_FI_ICNOTESE_040_SBA.RDF":
				case "R_FI_ICNOTESE_055_HWTJ.RDF":				
				case "R_FI_ICNOTESE_01_DIT.RDF":
				case "R_FI_ICNOTESE_01_DIT_02.RDF":
				case "R_FI_ICNOTESE_01_DIT_03.RDF":
				case "R_FI_ICNOTESE_01_DIT_04.RDF":
				case "R_FI_ICNOTESE_01_DIT_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_02_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_03_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_04_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_OLD.RDF":
				case "R_FI_ICNOTESE_01_DIT_02_OLD.RDF":
				case "R_FI_ICNOTESE_01_DIT_03_OLD.RDF":
				case "R_FI_ICNOTESE_01_DIT_04_OLD.RDF":
				
				case "R_FI_ICNOTESE_01_DIT_07.RDF":
				case "R_FI_ICNOTESE_01_DIT_08.RDF":
				case "R_FI_ICNOTESE_01_DIT_09.RDF":
				case "R_FI_ICNOTESE_01_DIT_07_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_08_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_09_2009.RDF":
				case "R_FI_ICNOTESE_01_DIT_09_2011.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2011.RDF":
				case "R_FI_ICNOTESE_01_DIT_09_2011_1.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2011_1.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2012.RDF":
				case "R_FI_ICNOTESE_02_DIT_02_2012_1.RDF":
					// DIT, NSU, KAHP, SBA and HWTJ files bind the grouped table DtGroup instead of
					// DtSourceDocu.
					RDF.SetDataTable(this.helper.DtGroup, 1);
					break;

				case "R_FI_ICNOTESE_01.RDF":
					// The same DtSourceDocu table feeds both slot 1 and slot 2.
					RDF.SetDataTable(this.helper.DtSourceDocu, 1);
					RDF.SetDataTable(this.helper.DtSourceDocu, 2);
					break;

				case "R_FI_ICNOTESE_047_THINK.RDF":
				case "R_FI_ICNOTESE_047_THINK_01.RDF":
				case "R_FI_ICNOTESE_047_THINK_02.RDF":
					RDF.SetDataTable(this.helper.DtTHINK, 1);
					RDF.SetDataTable(this.helper.DtTHINK2, 2);
					break;


				case "R_FI_ICNOTESE_09_SAFETY.RDF":
				case "R_FI_ICNOTESE_012_KTOA_01.RDF":
				case "R_FI_ICNOTESE_014_KICOX_01.RDF":
				case "R_FI_ICNOTESE_014_KICOX_02.RDF":
				case "R_FI_ICNOTESE_022_ESAN.RDF":
				case "R_FI_ICNOTESE_022_PLUS.RDF":
				case "R_FI_ICNOTESE_010_NOK_01.RDF":
				case "R_FI_ICNOTESE_03_EAGON.RDF":
					// These files take a DataView through SetDataView instead of numbered table
					// slots.
					RDF.SetDataView(this.helper.DtSourceDocuView);
					break;

				case "R_FI_ICNOTESE_031_KAHP.RDF":
				case "R_FI_ICNOTESE_032_KAHP.RDF":
					RDF.SetDataView(this.ichelper.DtKAHPIcnote.DefaultView);
					break;
                case "R_FI_ICNOTESE_033_WOORI.RDF":
                    RDF.SetDataTable(this.helper.DtJALMENEX, 1);
                    break;

				case "R_FI_ICNOTESE_035_TCHP.RDF":
				case "R_FI_ICNOTESE_036_TCHP.RDF":
				case "R_FI_ICNOTESE_035_GTP.RDF":
					RDF.SetDataTable(this.ichelper.DtTCHPIcnote1, 1);
					RDF.SetDataTable(this.ichelper.DtTCHPIcnote2, 2);
					break;
				case "R_FI_ICNOTESE_035_TCHP_01.RDF":
				case "R_FI_ICNOTESE_036_TCHP_01.RDF":
				case "R_FI_ICNOTESE_035_GTP_01.RDF":
					RDF.SetDataTable(this.ichelper.DtTCHPIcnote3, 1);
					RDF.SetDataTable(this.ichelper.DtTCHPIcnote4, 2);
					break;
				case "R_FI_ICNOTESE_035_GTP_02.RDF":
					// DataTable.Copy gives 테크노파크5 and 테크노파크6 their own tables, so anything they do
					// to them does not reach ichelper's tables. dtTCHPIcnote1 goes to 테크노파크6 after
					// 테크노파크5 has received it, so 테크노파크6 sees that copy in whatever state 테크노파크5
					// left it.
					DataTable dtTCHPIcnote1 = ichelper.DtTCHPIcnote1.Copy();
					DataTable dtTCHPIcnote2 = ichelper.DtTCHPIcnote2.Copy();
					RDF.SetDataTable(ichelper.테크노파크5(dtTCHPIcnote1), 1);
					RDF.SetDataTable(ichelper.테크노파크6(dtTCHPIcnote2,dtTCHPIcnote1), 2);
					break;

				case "R_FI_ICNOTESE_05_V2.RDF":
					RDF.SetDataTable(this.helper.DtEPNOTE, 1);
					break;


				case "R_FI_ICNOTESE_042_NSU.RDF":
					RDF.SetDataTable(ichelper.DtNSUIcnote, 1);
					break;

				case "R_FI_ICNOTESE_01_KEMTI_02.RDF":
					RDF.SetDataTable(this.helper.DtBELNEZO, 1);
					break;

				case "R_FI_ICNOTESE_03_NSU.RDF":
					// 남서울대전용 runs before Get결재란SetNum is read on the next line, so the decision
					// paint page reflects that call.
					this.helper.남서울대전용(5,5,5,5);
					RDF.SetDecisionPaintPage(this.helper.Get결재란SetNum);
					RDF.SetDataTable(this.helper.DtGroup, 1);
					break;

				case "R_FI_ICNOTESE_010_KPRA.RDF":
					RDF.SetDataTable(this.ichelper.DtKPRAIcnote1, 1);
					RDF.SetDataTable(this.ichelper.DtKPRAIcnote2, 2);
					RDF.SetDataTable(this.ichelper.DtKPRAIcnote3, 3);
					break;

				case "R_FI_ICNOTESE_058_CBS.RDF":
				case "R_FI_ICNOTESE_058_CBS_01.RDF":
					RDF.SetDataTable(this.helper.DtGroup, 1);
					RDF.SetDataTable(this.ichelper.DtCBSIcnote1, 2);
					RDF.SetDataTable(this.ichelper.DtCBSIcnote2_fist, 3);
					// Slots 1 and 4 both receive the same DtGroup instance.
					RDF.SetDataTable(this.helper.DtGroup, 4);//총계를 초과시 다음 페이지로 넘겨주기 때문에 페이징 테이블이 필요
					RDF.SetDataTable(this.ichelper.DtCBSIcnote2_next, 5);
					break;

				case "R_FI_ICNOTESE_059_CBS.RDF":
				case "R_FI_ICNOTESE_059_CBS_01.RDF":
					RDF.SetDataTable(this.helper.DtGroup, 1);
					RDF.SetDataTable(this.ichelper.DtCBSIcnote1, 2);
					RDF.SetDataTable(this.ichelper.DtCBSIcnote3_fist, 3);
					// Unlike the 058 case, slot 4 gets a separate copy of DtGroup rather than the
					// same instance used in slot 1.
					RDF.SetDataTable(this.helper.DtGroup.Copy(), 4);//총계를 초과시 다음 페이지로 넘겨주기 때문에 페이징 테이블이 필요
					RDF.SetDataTable(this.ichelper.DtCBSIcnote3_next, 5);
					break;

				case "R_FI_ICNOTESE_056_HWTJ.RDF":
					// A new R_FI_EPNOTESE_HELPER is built from this.helper on each binding, just
					// for this file.
					R_FI_EPNOTESE_HELPER ephelper = new R_FI_EPNOTESE_HELPER(this.helper);
					RDF.SetDataTable(ephelper.DtHWTSEpnote, 1);
					break;

				case "R_FI_ICNOTESE_01_BEPA_006.RDF":
					RDF.SetDataTable(this.helper.Dt부산경제진흥원6, 1);
					break;

				case "R_FI_ICNOTESE_002_KYCU.RDF":
					// Slot 1 holds the source document, slots 2 to 4 hold the 건양 tables, slot 5
					// holds the debit/credit table and slot 6 holds budget execution.
					RDF.SetDataTable(this.helper.DtSourceDocu, 1);

					RDF.SetDataTable(this.helper.Dt건양2, 2);
					RDF.SetDataTable(this.helper.Dt건양3, 3);
					RDF.SetDataTable(this.helper.Dt건양4, 4);

					RDF.SetDataTable(this.helper.Dt건양차대변, 5);
					RDF.SetDataTable(this.helper.Dt건양예산집행, 6);
					break;

				case "R_FI_ICNOTESE_001_EASYBIO.RDF":
				case "R_FI_ICNOTESE_0010_EASYBIO.RDF":
					RDF.SetDataTable(this.helper.Dt이지바이오입금결의서_현업용, 1);
					RDF.SetDataTable(this.helper.DtSourceDocu, 2);
					break;
				case "R_FI_ICNOTESE_002_EASYBIO.RDF":
				case "R_FI_ICNOTESE_0020_EASYBIO.RDF":
					// This binds the result of a helper method call rather than a stored table.
					RDF.SetDataTable(this.helper.이지바이오입금결의서_현업용_73제외(), 1);
					RDF.SetDataTable(this.helper.DtSourceDocu, 2);
					break;
				// These labels end in .DRF, so they match only a PrintFile with that exact
				// extension.
				case "R_FI_ICNOTESE_001_GNB.DRF":
				case "R_FI_ICNOTESE_002_GNB.DRF":
				case "R_FI_ICNOTESE_003_GNB.DRF":
					RDF.SetDataTable(this.helper.굿네이버스결의서(), 1);
					break;
				default:
					// Any file not matched above, including ones that got special settings in
					// CreateInstance, binds only DtSourceDocu in slot 1.
					RDF.SetDataTable(this.helper.DtSourceDocu, 1);
					break;
			}
		}
		#endregion

	}
}
