/*
 * Sets per-layout options and data bindings for printing an expense document, keyed on the exact
 * layout file name held in PrintFile. The constructor passes a fixed layout prefix, the accounting
 * unit and the document numbers to R_FI_DOCU_BASE. CreateInstance then sets fixed-table IDs, the
 * approval-box table ID and the group-paging flag, and SetBinding attaches helper and ephelper
 * tables to numbered data slots of RDF. Every match is an exact, case-sensitive string comparison,
 * so an unlisted name reaches the default branch, or changes nothing where a switch has no
 * default. One layout name can appear in several switches, and each switch applies its own
 * settings on its own.
 */
using System.Collections.Generic;
using System.Data;
using Duzon.Common.Forms;
using Duzon.Windows.Print;
using Duzon.Common.Util;

namespace account
{
    /// <summary>
    /// Declares no fields of its own; every value set here goes into members declared outside this
    /// class, such as 예산고정표ID, 결재란표ID, 그룹테이블페이징, Link and RDF.
    /// </summary>
    public class R_FI_EPNOTESE : R_FI_DOCU_BASE
    {

        /// <summary>
        /// Being private, it stops outside code from creating a report without an accounting unit
        /// and document numbers.
        /// </summary>
        private R_FI_EPNOTESE()
        {
        }

        /// <summary>
        /// 전표번호 is a params array, so callers may pass one document number, several, or none; both
        /// arguments reach the base constructor unchanged, together with the fixed prefix
        /// "R_FI_EPNOTESE_0".
        /// </summary>
        public R_FI_EPNOTESE(string 회계단위, params string[] 전표번호)
            : base("R_FI_EPNOTESE_0", 회계단위, 전표번호)
        {

        }
        protected override void CreateInstance()
        {
            // Registers this object as Instance before any layout-specific setting is applied.
            Instance = this;

            // First pass sets fixed-table IDs and flags. Cases fall through in groups, so every
            // name in a group gets the same values, and a case sets only the members it names: the
            // DIT group, for example, does not assign 결재란표ID or 그룹테이블페이징 here.
            switch (PrintFile)
            {
                case "R_FI_EPNOTESE_01_DIT.RDF":           // 예산고정표ID = 21, 차대고정표ID = 22
                case "R_FI_EPNOTESE_01_DIT_02.RDF":
                case "R_FI_EPNOTESE_01_DIT_03.RDF":
                case "R_FI_EPNOTESE_01_DIT_04.RDF":
                case "R_FI_EPNOTESE_01_DIT_2009.RDF":
                case "R_FI_EPNOTESE_01_DIT_02_2009.RDF":
                case "R_FI_EPNOTESE_01_DIT_03_2009.RDF":
                case "R_FI_EPNOTESE_01_DIT_04_2009.RDF":
                case "R_FI_EPNOTESE_01_DIT_OLD.RDF":
                case "R_FI_EPNOTESE_01_DIT_02_OLD.RDF":
                case "R_FI_EPNOTESE_01_DIT_03_OLD.RDF":
                case "R_FI_EPNOTESE_01_DIT_04_OLD.RDF":
                case "R_FI_EPNOTESE_01_DIT_07.RDF":
                case "R_FI_EPNOTESE_01_DIT_08.RDF":
                case "R_FI_EPNOTESE_01_DIT_09.RDF":
                case "R_FI_EPNOTESE_01_DIT_07_2009.RDF":
                case "R_FI_EPNOTESE_01_DIT_08_2009.RDF":
                case "R_FI_EPNOTESE_01_DIT_09_2009.RDF":
                case "R_FI_EPNOTESE_01_DIT_09_2011.RDF":
                case "R_FI_EPNOTESE_01_DIT_09_2011_1.RDF":
                    예산고정표ID = 21;
                    차대고정표ID = 22;
                    break;
                case "R_FI_EPNOTESE_040_EVLEVIA.RDF":           // 차대고정표ID = 23;
                    차대고정표ID = 23;
                    break;
                // The 07 and 08 layouts swap their numbers: 07 gets 예산고정표ID 21 and 거래처고정표ID 20,
                // while 08 gets 20 and 21; both use 결재란표ID 101.
                case "R_FI_EPNOTESE_07_NSU.RDF":           // 예산고정표ID = 21, 
                    예산고정표ID = 21;
                    거래처고정표ID = 20;
                    결재란표ID = 101;
                    break;
                case "R_FI_EPNOTESE_08_NSU.RDF":
                    예산고정표ID = 20;
                    거래처고정표ID = 21;
                    결재란표ID = 101;
                    break;
                case "R_FI_EPNOTESE_02_DIT_01.RDF":
                case "R_FI_EPNOTESE_02_DIT_02.RDF":
                case "R_FI_EPNOTESE_02_DIT_03.RDF":
                case "R_FI_EPNOTESE_02_DIT_01_OLD.RDF":
                case "R_FI_EPNOTESE_02_DIT_02_OLD.RDF":
                case "R_FI_EPNOTESE_02_DIT_03_OLD.RDF":
                case "R_FI_EPNOTESE_02_DIT_01_2009.RDF":           // 예산고정표ID = 17, 차대고정표ID = 18
                case "R_FI_EPNOTESE_02_DIT_02_2009.RDF":
                case "R_FI_EPNOTESE_02_DIT_03_2009.RDF":
                case "R_FI_EPNOTESE_02_DIT_03_2011.RDF":
                case "R_FI_EPNOTESE_02_DIT_03_2011_1.RDF":
                case "R_FI_EPNOTESE_02_DIT_03_2012_1.RDF":
                case "R_FI_EPNOTESE_02_DIT_03_2012.RDF":
                    예산고정표ID = 17;
                    차대고정표ID = 18;
                    break;
                // This is the only layout here that sets all four table IDs, and it also turns
                // group paging on; SetBinding later puts the group table in slot 1 for it.
                case "R_FI_EPNOTESE_03_NSU.RDF":            
                    예산고정표ID = 20;
                    차대고정표ID = 21;
                    거래처고정표ID = 24;
                    결재란표ID = 101;
                    그룹테이블페이징 = true;
                    break;
                case "R_FI_EPNOTESE_042_NSU.RDF":            
                    차대고정표ID = 20;
                    break;
                case "R_FI_EPNOTESE_045_ALLERIX.RDF":            
                    기본전표ID = 18;
                    break;
                // These three layouts turn group paging on and use 결재란표ID 101 without setting any
                // fixed-table ID.
                case "R_FI_EPNOTESE_029_ELTERA.RDF":
                case "R_FI_EPNOTESE_029_ELTERA_01.RDF":
                case "R_FI_EPNOTESE_030_ELTERA.RDF":
                    결재란표ID = 101;
                    그룹테이블페이징 = true;
                    break;
                // These layouts only clear group paging; they get no table IDs and no 결재란표ID here.
                case "R_FI_EPNOTESE_04_V2.RDF":
                case "R_FI_EPNOTESE_04_V2_01.RDF":
                case "R_FI_EPNOTESE_04_V2_OLD.RDF":
                case "R_FI_EPNOTESE_05_V2.RDF":
                case "R_FI_EPNOTESE_010_CITYGAS_01.RDF":
                case "R_FI_EPNOTESE_010_CITYGAS_02.RDF":
                case "R_FI_EPNOTESE_012_HICS_01.RDF":
                case "R_FI_EPNOTESE_024_WELRIRIO.RDF":
                case "R_FI_EPNOTESE_025_JALLAVIO.RDF":
                case "R_FI_EPNOTESE_025_SOON.RDF":
                case "R_FI_EPNOTESE_026_BELLERIO.RDF":
                case "R_FI_EPNOTESE_025_SYRONOR.RDF":
                case "R_FI_EPNOTESE_027_EVVETOR.RDF":
                case "R_FI_EPNOTESE_027_BRARIBEX.RDF":
                case "R_FI_EPNOTESE_033_JALMENEX.RDF":
                case "R_FI_EPNOTESE_015_EVLELOR.RDF":
                case "R_FI_EPNOTESE_046_KNIT.RDF":
                case "R_FI_EPNOTESE_047_THINK.RDF":
                case "R_FI_EPNOTESE_010_WELL.RDF":
                case "R_FI_EPNOTESE_020_WELL.RDF":
                    그룹테이블페이징 = false;
                    break;
                // These six layouts only set 품의테이블사용; group paging and 결재란표ID are not assigned for
                // them.
                case "R_FI_EPNOTESE_06_V2_01.RDF":
                case "R_FI_EPNOTESE_06_V2_02.RDF":
                case "R_FI_EPNOTESE_06_V2_03.RDF":
                case "R_FI_EPNOTESE_06_V2_03_01.RDF":
                case "R_FI_EPNOTESE_06_V2_04.RDF":
                case "R_FI_EPNOTESE_06_V2_05.RDF":
                    품의테이블사용 = true;
                    break;
                case "R_FI_EPNOTESE_040_PRIDAVAN.RDF":
                    예산고정표ID = 17;
                    결재란표ID = 101;
                    그룹테이블페이징 = false;
                    break;
                // Any name not listed above gets 결재란표ID 101 and group paging off. This includes
                // every layout that appears only in the later switches or only in SetBinding.
                default:
                    결재란표ID = 101;
                    그룹테이블페이징 = false;
                    break;
            }

            // Second pass, independent of the first: these layouts get fixed-form style 15 on RDF.
            // The 047 and 040 layouts in this list also matched the first switch, so they receive
            // both sets of settings.
            switch (PrintFile)
            {
                case "R_FI_EPNOTESE_033_JALMENEX.RDF":
                case "R_FI_EPNOTESE_035_PRIDAVAN.RDF":  
                case "R_FI_EPNOTESE_036_PRIDAVAN.RDF":  
                case "R_FI_EPNOTESE_035_PRIDAVAN_01.RDF":
                case "R_FI_EPNOTESE_036_PRIDAVAN_01.RDF":
                case "R_FI_EPNOTESE_047_THINK.RDF":
                case "R_FI_EPNOTESE_047_THINK_01.RDF":
                case "R_FI_EPNOTESE_047_THINK_02.RDF":
                case "R_FI_EPNOTESE_010_PELNEREL.RDF":
                case "R_FI_EPNOTESE_01_GALVAVEL_001.RDF":
                case "R_FI_EPNOTESE_01_GALVAVEL_002.RDF":
                case "R_FI_EPNOTESE_01_GALVAVEL_003.RDF":
                case "R_FI_EPNOTESE_01_GALVAVEL_004.RDF":
                case "R_FI_EPNOTESE_01_GALVAVEL_005.RDF":
                case "R_FI_EPNOTESE_039_PRIDAVAN.RDF":
                case "R_FI_EPNOTESE_040_PRIDAVAN.RDF":
                    RDF.SetFixedformStyle(15);
                    break;
            }

            // Third pass: only the three 047 layouts call SetNoDataNotPaint(true). Worked case:
            // the plain 047 layout passes through all three switches and ends with group paging
            // off, fixed-form style 15 and this flag set.
            switch (PrintFile)
            {
                case "R_FI_EPNOTESE_047_THINK.RDF":
                case "R_FI_EPNOTESE_047_THINK_01.RDF":
                case "R_FI_EPNOTESE_047_THINK_02.RDF":
                    RDF.SetNoDataNotPaint(true);
                    break;
            }


        }

        /// <summary>
        /// Runs the base binding, then attaches the tables the chosen layout reads. Each case
        /// passes a helper or ephelper table plus a slot number, given either as a DtName member or
        /// as a plain integer. The default binds helper.DtSourceDocu to the 회계단위 slot, so a layout
        /// missing from this list still gets the source-document table.
        /// </summary>
        public override void SetBinding()
        {
            // The base binding runs first, and the case below adds its slots after it.
            base.SetBinding();
            switch (PrintFile)
            {
                case "R_FI_EPNOTESE_040_EVLEVIA.RDF":          // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_045_ALLERIX.RDF":         // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_055_SOLVARIO.RDF":         // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT.RDF":           // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_02.RDF":        // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_03.RDF":        // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_04.RDF":        // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_2009.RDF":      // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_02_2009.RDF":   // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_03_2009.RDF":   // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_04_2009.RDF":   // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_OLD.RDF":       // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_02_OLD.RDF":    // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_03_OLD.RDF":    // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_04_OLD.RDF":    // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_07.RDF":        // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_08.RDF":        // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_09.RDF":        // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_07_2009.RDF":   // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_08_2009.RDF":   // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_09_2009.RDF":   // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_09_2011.RDF":        // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_02_DIT_03_2011.RDF":        // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_01_DIT_09_2011_1.RDF":      // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_02_DIT_03_2011_1.RDF":      // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_02_DIT_03_2012_1.RDF":      // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                case "R_FI_EPNOTESE_02_DIT_03_2012.RDF":      // foottable(바닥그룹합계) 있지만 속성이 테이블 또는 필드가 아닌 일반도색 
                    // Binds the group table to the DtName.그룹 slot instead of the source-document
                    // table the default would bind.
                    RDF.SetDataTable(helper.DtGroup, (int)DtName.그룹);
                    break;

                // Binds the same DtSourceDocu table twice, once to the 회계단위 slot and once to
                // 회계단위2.
                case "R_FI_EPNOTESE_01.RDF":
                case "R_FI_EPNOTESE_01_QUAREMEX01.RDF":
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위);
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위2);
                    break;

                case "R_FI_EPNOTESE_047_THINK.RDF":
                case "R_FI_EPNOTESE_047_THINK_01.RDF":
                case "R_FI_EPNOTESE_047_THINK_02.RDF":
                    RDF.SetDataTable(helper.DtTHINK, (int)DtName.THINK);
                    RDF.SetDataTable(helper.DtTHINK2, (int)DtName.THINK2);
                    break;

                // These layouts receive a DataView through SetDataView rather than a table in a
                // numbered slot.
                case "R_FI_EPNOTESE_09_SAFETY.RDF":
                case "R_FI_EPNOTESE_012_SYNERIA_01.RDF":           // DataView(1)
                case "R_FI_EPNOTESE_014_CALRONIX_01.RDF":
                case "R_FI_EPNOTESE_014_CALRONIX_02.RDF":
                case "R_FI_EPNOTESE_022_EVDATEC.RDF":
                case "R_FI_EPNOTESE_022_PLUS.RDF":
                case "R_FI_EPNOTESE_010_NOK_01.RDF":
                case "R_FI_EPNOTESE_03_NORDERIX.RDF":
                    RDF.SetDataView(helper.DtSourceDocuView);
                    break;


                case "R_FI_EPNOTESE_029_ELTERA.RDF":
                case "R_FI_EPNOTESE_029_ELTERA_01.RDF":
                case "R_FI_EPNOTESE_030_ELTERA.RDF":
                    RDF.SetDataTable(ephelper.DtELTERAEpnote, 1);
                    break;

                case "R_FI_EPNOTESE_033_JALMENEX.RDF":
                    RDF.SetDataTable(helper.DtJALMENEX, 1);
                    break;

                #region 테크노파크
                // Each of the two pairs and their _01 variants binds two tables to slots 1 and 2;
                // the tables differ between the pairs.
                case "R_FI_EPNOTESE_035_PRIDAVAN.RDF":
                case "R_FI_EPNOTESE_036_PRIDAVAN.RDF": // 지출결의서
                    RDF.SetDataTable(ephelper.DtPRIDAVANEpnote1, 1);
                    RDF.SetDataTable(ephelper.DtTCHPEpnote2, 2);
                    break;
                case "R_FI_EPNOTESE_035_PRIDAVAN_01.RDF":
                case "R_FI_EPNOTESE_036_PRIDAVAN_01.RDF": // 지출결의서 학생
                    RDF.SetDataTable(ephelper.DtPRIDAVANEpnote4, 1);
                    RDF.SetDataTable(ephelper.DtPRIDAVANEpnote5, 2);
                    break;
                // These layouts use the SetDataTable overload that takes no slot number.
                case "R_FI_EPNOTESE_037_PRIDAVAN.RDF":
                case "R_FI_EPNOTESE_038_PRIDAVAN.RDF": // 출장비지급요청서
                    RDF.SetDataTable(ephelper.DtPRIDAVANEpnote3);
                    break;
                case "R_FI_EPNOTESE_037_PRIDAVAN_01.RDF":
                case "R_FI_EPNOTESE_038_PRIDAVAN_01.RDF": // 출장비지급요청서 학생
                    RDF.SetDataTable(ephelper.DtPRIDAVANEpnote6);
                    break;
                #endregion
                
                case "R_FI_EPNOTESE_05_V2.RDF":
                    RDF.SetDataTable(helper.DtEPNOTE, 1);
                    break;

                case "R_FI_EPNOTESE_042_NSU.RDF": 
                    RDF.SetDataTable(ephelper.DtNSUEpnote, 1);
                    break;

                case "R_FI_EPNOTESE_01_BELNEZO_02.RDF":
                    RDF.SetDataTable(helper.DtBELNEZO, 1);
                    break;

                // The helper call with four 5s runs before Get결재란SetNum is read and passed to
                // SetDecisionPaintPage. After that, the group table goes to slot 1.
                case "R_FI_EPNOTESE_03_NSU.RDF": // 지출결의서
                    helper.남서울대전용(5, 5, 5, 5);
                    RDF.SetDecisionPaintPage(helper.Get결재란SetNum);
                    RDF.SetDataTable(helper.DtGroup, 1);
                    break;

                // Fills slots 1 to 3, in order, with three ephelper tables.
                case "R_FI_EPNOTESE_010_PELNEREL.RDF": // 지출결의서
                    RDF.SetDataTable(ephelper.DtPELNERELIcnote1, 1);
                    RDF.SetDataTable(ephelper.DtPELNERELIcnote2, 2);
                    RDF.SetDataTable(ephelper.DtPELNERELIcnote3, 3);
                    break;

                case "R_FI_EPNOTESE_02_DIT_03.RDF":
                    RDF.SetDataTable(helper.DtGroup, 1);
                    break;

                case "R_FI_EPNOTESE_057_GARNOVO.RDF": // 체크리스트
                case "R_FI_EPNOTESE_057_GARNOVO_01.RDF":

                    // 고정서식 번호에 연결 (24번: 일자)
                    Dictionary<int, DataTable> dictLink = new Dictionary<int, DataTable>();
                    // Link receives a dictionary keyed by the LinkId.일자 number, which points that
                    // fixed-form link at ephelper.DtCBSEpnote1; the group table then goes to slot
                    // 1.
                    dictLink[(int)LinkId.일자] = this.ephelper.DtCBSEpnote1;
                    Link = dictLink;

                    // 그룹별 데이터
                    RDF.SetDataTable(helper.DtGroup, 1);
                    break;
                case "R_FI_EPNOTESE_056_SOLVARIO.RDF": // 근무및연장근무신청서
                    RDF.SetDataTable(ephelper.DtHWTSEpnote, 1);
                    break;
                case "R_FI_EPNOTESE_062_CALNONO.RDF": // 자금(출금)전표
                    RDF.SetDataTable(helper.DtCALNONO, 1);
                    break;
                case "R_FI_EPNOTESE_001_DALNEREL.RDF":
                    RDF.SetDataTable(helper.DtMELDEVIABA1, 1);
                    break;
                case "R_FI_EPNOTESE_01_GALVAVEL_001.RDF":
                case "R_FI_EPNOTESE_01_GALVAVEL_002.RDF":
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위);
                    RDF.SetDataTable(helper.Dtsyrono1_2, 2);
                    break;
                case "R_FI_EPNOTESE_01_GALVAVEL_007.RDF":
                    RDF.SetDataTable(helper.Dtsyrono7, 1); // 회계단위 미사용
                    break;
                case "R_FI_EPNOTESE_039_PRIDAVAN.RDF": // 출장비 지급요청서                    
                    RDF.SetDataTable(ephelper.Dt대구TCHP, 1);
                    RDF.SetDataTable(ephelper.Dt대구TCHP여비명세서, 2);
                    break;
                // Binds one table to both slots 1 and 2.
                case "R_FI_EPNOTESE_040_PRIDAVAN.RDF": // 지출결의서
                    RDF.SetDataTable(ephelper.Dt대구TCHP급여명세서, 1);
                    RDF.SetDataTable(ephelper.Dt대구TCHP급여명세서, 2);
                    break;
                // Binds six tables: the source document to the 회계단위 slot and five helper tables to
                // slots 2 to 6.
                case "R_FI_EPNOTESE_029_DALSAVIO.RDF":
                case "R_FI_EPNOTESE_030_DALSAVIO.RDF":
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위);
                    RDF.SetDataTable(helper.Dt건양2, 2);
                    RDF.SetDataTable(helper.Dt건양3, 3);
                    RDF.SetDataTable(helper.Dt건양4, 4);
                    RDF.SetDataTable(helper.Dt건양차대변, 5);
                    RDF.SetDataTable(helper.Dt건양예산집행, 6);
                    break;
                // Each layout puts its own table in slot 1 and the source document in the 회계단위2
                // slot; the two pairs differ only in the slot-1 table.
                case "R_FI_EPNOTESE_001_LORVEVIK.RDF": // 결의서
                case "R_FI_EPNOTESE_0010_LORVEVIK.RDF": // 결의서_결재란사용
                    RDF.SetDataTable(helper.Dt이지바이오지출결의서, 1);
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위2);
                    break;
                case "R_FI_EPNOTESE_002_LORVEVIK.RDF": // 결의서(현업용)
                case "R_FI_EPNOTESE_0020_LORVEVIK.RDF": // 결의서(현업용)_결재란사용
                    RDF.SetDataTable(helper.Dt이지바이오지출결의서_현업용, 1);
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위2);
                    break;
                // Link is set to null here, so these layouts have no fixed-form link table; the
                // group table goes to the DtName.그룹 slot.
                case "R_FI_DOCU_057_GARNOVO_02_01.RDF":
                case "R_FI_DOCU_057_GARNOVO_02_02.RDF": // 네임스탬프
                    Link = null;
                    RDF.SetDataTable(helper.DtGroup, (int)DtName.그룹);
                break;

                // These names end in .DRF, and they bind the table returned by a helper method
                // call, not a helper property, to the DtName.사원 slot.
                case "R_FI_EPNOTESE_003_BRIRIREL.DRF": // 지출결의서
                case "R_FI_EPNOTESE_004_BRIRIREL.DRF": // 지출결의서
                case "R_FI_EPNOTESE_005_BRIRIREL.DRF": // 지출결의서
                    RDF.SetDataTable(helper.굿네이버스결의서(), (int)DtName.사원);
                    break;
                // Puts the table returned by a helper method in slot 1 and the source document in
                // the 회계단위2 slot.
                case "R_FI_EPNOTESE_01_RENSATIA.DRF": // 기부금_지출결의서
                    RDF.SetDataTable(helper.fenteno_지출결의서(), 1);
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위2);
                    break;
                // Both layouts share one helper method call, whose result goes to the DtName.사원
                // slot.
                case "R_FI_EPNOTESE_019_MELRINOR_01.DRF": // 법인카드_결의서
                case "R_FI_EPNOTESE_019_MELRINOR_05.DRF": // 법인카드_결의서(사업비용)
                    RDF.SetDataTable(helper.callerio_법인카드용3(), (int)DtName.사원);
                    break;

                case "R_FI_EPNOTESE_019_MELRINOR_02.DRF": // 세금계산서_결의서
                case "R_FI_EPNOTESE_019_MELRINOR_04.DRF": // 세금계산서_결의서(사업비용)
                    RDF.SetDataTable(helper.callerio_세금계산서용(), (int)DtName.사원);
                    break;
                case "R_FI_EPNOTESE_019_MELRINOR_06.DRF": // 세금계산서_결의서(사업비용)
                    RDF.SetDataTable(helper.callerio_세금계산서용3(), (int)DtName.사원);
                    break;

                // Binds the source document like the default does, and also sets fixed-form style
                // 1; CreateInstance never sets a style for this name or for the next case.
                case "R_FI_EPNOTESE_0_TELVAVAN_05_6.RDF": 
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위);
                    RDF.SetFixedformStyle(1);
                    break;
                 
                case "R_FI_EPNOTESE_001_MIRARIO.RDF":
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위);
                    RDF.SetFixedformStyle(1);
                    break;
                // A name that differs from every case only in letter case or extension also lands
                // here.
                default:
                    RDF.SetDataTable(helper.DtSourceDocu, (int)DtName.회계단위);
                    break;
            }
        }
    }

}
