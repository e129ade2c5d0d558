/*
 * Gathers the data tables used to print documents for one code and a list of document numbers. The
 * constructor stores both inputs and then runs a fixed chain of steps: it loads the print data
 * from the server in batches, adjusts it, builds group data with further processing steps around
 * it, computes sums, builds the partner table, and ends with one more processing step. Callers
 * then read the results through properties. Several properties build their table on first read and
 * keep it in a field; one rebuilds its table on every read.
 */
#region

using System.Data;
using System.Drawing.Printing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Duzon.ERPU;
using account;
using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.Windows.Print;
#endregion

namespace account
{
    #region

    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// Main source table for printing; DtSourceDocuSet lets a caller replace it after
        /// construction.
        /// </summary>
        private DataTable dtSourceDocu;
        private DataView dtSourceDocuView;
        private DataTable dtDocu영제외;
        private DataTable dtSourcePumm;

        private DataTable dtSourceTax;

        private DataTable dtNote;
        private DataTable dtGroup;
        private DataTable _dtGw;
        private DataTable _dtCardTemp;
        private DataTable _dt관리항목;
        private DataTable _dtRecept;
        private DataTable _dtGwDocuLink;

        /// <summary>
        /// Shared by DtEPNOTE, DtEPNOTESE and DtICNOTESE, so whichever of them is read first
        /// decides the content the others return.
        /// </summary>
        private DataTable dtEPNOTE;
        private DataTable dtDr;
        private DataTable dtCr;
        private DataTable dtPartners;
        private DataTable dtV2;
        private DataTable dtPEACE1;
        private DataTable dtPEACE2;
        private DataTable dtPEACE3;
        private DataTable dtPEACE4;
        private DataTable dtQUATERIO;
        private DataTable dtGWLINE;
        private DataTable dtKOISLINE;
        private DataTable dtBANH;
        private DataTable dtGWJSERP;
        private DataTable dtJALMENEX;
        private DataTable dtDRADAREL;
        private DataTable dtBELNEZO;
        private DataTable dtTHINK;
        private DataTable dtTHINK2;
        private DataTable dtSHIT;
        private DataTable dtGNTU합계;
        private DataTable dtTORRADOR;
        private DataTable dt반제리스트;
        private DataTable dtTALVANORGroup;
        private DataTable dtTALVANOR;
        private DataTable dtTALVANOR2;
        private DataTable dtCALNONO;
        private DataTable dtBRIROVIO;
        private DataTable dtVELVETRA;
        private DataTable dtJALVABEX_DOCUPUMM;
        private DataTable dtCROWN;
        private DataTable dtDALNELIO;
        private DataTable dtGARNOVO;
        private DataTable dtGARNOVOEpnote1;
        private DataTable dtMELDEVIABA1;

        private DataTable dtBELDANEX;
        private DataTable dtBELDANEX2;
        private DataTable dtBELDANEX_BILL;
        private DataTable dtFUTURES1;
        private DataTable dtFUTURES2;
        private DataTable dtFUTURES3;
        private DataTable dt건양2;
        private DataTable dt건양3;
        private DataTable dt건양4;
        private DataTable dt건양차대변;
        private DataTable dt건양예산집행;
        private DataTable dtsyrono1_2;
        private DataTable dtsyrono6;
        private DataTable dtsyrono7;
        private DataTable dt이지바이오지출결의서;    
        private DataTable dt이지바이오지출결의서_현업용;    
        private DataTable dt이지바이오입금결의서_현업용;    
        private DataTable dt이지바이오입금결의서_현업용_73제외;    
        private DataTable dtixverel;
        private DataTable dt미래엔;
        /// <summary>
        /// Both helper objects are created fresh with each instance, so nothing in them is shared
        /// between helpers.
        /// </summary>
        private R_FI_DOCU_METHOD _M = new R_FI_DOCU_METHOD();
        private R_FI_MNGD MNGD = new R_FI_MNGD();

        /// <summary>
        /// Copies of the constructor arguments, kept for the later steps.
        /// </summary>
        private string _cd_pc = string.Empty;
        private string[] _no_docus = null;
        /// <summary>
        /// Starts empty and is exposed read-only through Get결재란SetNum.
        /// </summary>
        private string 결재란SetNum = string.Empty;

        /// <summary>
        /// GW 환경변수 값 판단
        /// </summary>
        private string GW환경변수 = string.Empty;

        #endregion

        #region 생성자

        /// <summary>
        /// Does all loading and shaping at construction, so an instance is ready to print as soon
        /// as it exists; the calls below depend on one another's results and run in this order.
        /// </summary>
        public R_FI_DOCU_HELPER(string cd_pc, params string[] no_docus)
        {
            _cd_pc = cd_pc;
            _no_docus = no_docus;


            // If no_docus is null or empty, this returns without loading anything, but the steps
            // after it still run.
            SelectPrintData(cd_pc, no_docus);
            ModifySourceData();
            업체별_DOCU();
            CreateGroupData();
            업체별_GROUP();
            SumCalcToSourceData();
            // Runs the partner build here, so DtPartners normally returns this table and rebuilds
            // it only if it is still null.
            CreateTablePartners();

            업체별_DOCU1();
        }

        public string Get결재란SetNum
        {
            get { return 결재란SetNum; }
        }
        #endregion

        #region 출력DataTable

        public DataTable DtSourceDocuSet
        {
            // Write-only replacement of the main source table; the other tables already built from
            // it are left as they are.
            set { dtSourceDocu = value; }
        }

        public DataTable DtSourceDocu
        {
            get { return dtSourceDocu; }
        }

        public DataView DtSourceDocuView
        {
            get { return dtSourceDocuView; }
        }

        public DataTable DtSourceTax
        {
            get { return dtSourceTax; }
        }

        public DataTable DtNote
        {
            get { return dtNote; }
        }

        public DataTable DtPartners
        {
            get
            {
                // Lazy build: runs CreateTablePartners only when the field is still null.
                if (dtPartners == null) CreateTablePartners();

                return dtPartners;
            }
        }

        public DataTable DtSourcePumm
        {
            get { return dtSourcePumm; }
        }

        public DataTable DtGroup
        {
            get { return dtGroup; }
            // Only code in the same assembly can replace the group table.
            internal set { dtGroup = value; }
        }

        public DataTable DtEPNOTE
        {
            get
            {
                // Builds with no argument only if no other EPNOTE property has filled the shared
                // field yet.
                if (dtEPNOTE == null) CreateTableEPNOTE();

                return dtEPNOTE;
            }
        }

        public DataTable DtEPNOTESE
        {
            get
            {
                // Passes "1" to the build, but only when the shared field is still null; after any
                // earlier read, the existing table is returned unchanged.
                if (dtEPNOTE == null) CreateTableEPNOTE("1");

                return dtEPNOTE;
            }
        }

        public DataTable DtICNOTESE
        {
            get
            {
                // Same as DtEPNOTESE, with "2" as the argument.
                if (dtEPNOTE == null) CreateTableEPNOTE("2");

                return dtEPNOTE;
            }
        }

        public DataTable DtDr
        {
            get
            {
                // The build runs only while dtDr is null.
                if (dtDr == null) CreateTableDrCr();
                return dtDr;
            }
        }


        public DataTable DtCr
        {
            get
            {
                // Tests dtDr, the same check DtDr uses, so once either property has run
                // CreateTableDrCr, neither runs it again.
                if (dtDr == null) CreateTableDrCr();
                return dtCr;
            }
        }

        public DataTable DtJALMENEX
        {
            get { return dtJALMENEX; }
        }

        public DataTable DtHANA
        {
            get { return dtDRADAREL; }
        }

        public DataTable DtBELNEZO
        {
            get { return dtBELNEZO; }
        }

        public DataTable DtTHINK
        {
            get { return dtTHINK; }
        }

        public DataTable DtTHINK2
        {
            get { return dtTHINK2; }
        }

        public DataTable DtSHIT
        {
            get { return dtSHIT; }
        }

        public DataTable DtKOISLINE
        {
            get { return dtKOISLINE; }
        }

        public DataTable DtGNTU합계
        {
            get { return dtGNTU합계; }
        }

        public DataTable DtDocu영제외
        {
            get { return dtDocu영제외; }
            set { dtDocu영제외 = value; }
        }

        public DataTable DtDSIC
        {
            get { return dtTORRADOR; }
        }

        public DataView Get반제HWTS
        {
            // dt반제리스트 must be set before this is read; otherwise reading DefaultView on a null
            // table throws.
            get { return dt반제리스트.DefaultView; }
        }

        public DataTable DtTALVANORGroup
        {
            get { return dtTALVANORGroup; }
        }

        public DataTable DtSSFUND
        {
            get { return dtTALVANOR; }
        }

        public DataTable DtTALVANOR2
        {
            get { return dtTALVANOR2; }
        }

        public DataTable DtCALNONO
        {
            get { return dtCALNONO; }
        }

        public DataTable DtGEOYOUNG
        {
            get { return dtBRIROVIO; }
        }

        public DataTable DtMNSOFT
        {
            get { return dtVELVETRA; }
        }

        public DataTable DtCROWN
        {
            get { return dtCROWN; }
        }

        public DataTable DtDALNELIO
        {
            get { return dtDALNELIO; }
        }

        public DataTable DtMELDEVIABA1
        {
            get
            {
                // Calls renrerio전표 on every read, so each access rebuilds the data before
                // returning the field.
                renrerio전표();
                return dtMELDEVIABA1;
            }
        }

        public DataTable DtBELDANEX
        {
            get { return dtBELDANEX; }
        }

        public DataTable DtSWPNC2
        {
            get { return dtBELDANEX2; }
        }

        public DataTable DtFUTURES1
        {
            get { return dtFUTURES1; }
        }

        public DataTable DtFUTURES2
        {
            get { return dtFUTURES2; }
        }

        public DataTable DtFUTURES3
        {
            get { return dtFUTURES3; }
        }

        public DataTable Dt건양2
        {
            get { return dt건양2; }
        }

        public DataTable Dt건양3
        {
            get { return dt건양3; }
        }

        public DataTable Dt건양4 { get => dt건양4; }
        public DataTable Dt건양차대변 { get => dt건양차대변; }
        public DataTable Dt건양예산집행 { get => dt건양예산집행; }
        public DataTable Dtsyrono1_2 { get => dtsyrono1_2; }
        public DataTable Dt부산경제진흥원6 { get => dtsyrono6; }
        public DataTable Dtsyrono7 { get => dtsyrono7; }

        public DataTable Dt이지바이오지출결의서 { get => dt이지바이오지출결의서; }
        public DataTable Dt이지바이오지출결의서_현업용 { get => dt이지바이오지출결의서_현업용; }
        public DataTable Dt이지바이오입금결의서_현업용 { get => dt이지바이오입금결의서_현업용; }

        public DataTable Dt이지바이오입금결의서_현업용_73제외 { get => dt이지바이오입금결의서_현업용_73제외; }
        public DataTable Dtixverel { get => dtixverel; }
        public DataTable Dt미래엔 { get => dt미래엔;}

        #endregion

        #region Select Print Data

        /// <summary>
        /// 인쇄에 이용하는 Datatable의 데이타를 구한다.(서버에서 처리)
        /// </summary>
        /// <param name="cd_pc"></param>
        /// <param name="no_docus"></param>
        private void SelectPrintData(string cd_pc, params string[] no_docus)
        {
            // A null or empty number list leaves every table unloaded.
            if (no_docus == null || no_docus.Length == 0) return;

            // For this one server key only, an extra table is loaded first through a stored
            // procedure, with the login company code as its only parameter.
            if (D.서버키 == "QUATERIO")
            {
                SpInfo spInfo = new SpInfo();
                spInfo.SpNameSelect = "UP_FI_DOCU_PRINT_QUATERIO";
                spInfo.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode };
                dtQUATERIO = (DataTable) Global.MainFrame.FillDataTable(spInfo).DataValue;
            }

            // The main load always goes through the batching method, whatever the number of
            // documents.
            Split전표번호By100(cd_pc, no_docus);
        }

        /// <summary>
        /// 전표번호가 많으면 조회가 느려지므로 100개 단위로 쪼개서 조회한다
        /// </summary>
        /// <param name="cd_pc"></param>
        /// <param name="no_docus"></param>
        public void Split전표번호By100(string cd_pc, string[] no_docus)
        {
            // Batch size: each server call receives at most 100 document numbers.
            int divide100 = 100;
            // Counts the numbers added to the current batch; it starts at 1 because it is compared
            // after each append.
            int cnt_div100 = 1;

            string s100 = string.Empty;
            for (int i = 0; i < no_docus.Length; i++)
            {
                // Each number is followed by "|", so the batch string always ends with a
                // separator.
                s100 += D.GetString(no_docus[i]) + "|";
                // Example with 250 numbers: batches are sent at i = 99 and i = 199 with 100
                // numbers each, and the remaining 50 go out after the loop.
                if (cnt_div100 == divide100)
                {
                    SelectPrintData2(cd_pc, s100);
                    s100 = string.Empty;
                    // Reset to 0 because the increment below brings it back to 1 for the next
                    // number.
                    cnt_div100 = 0;
                }

                cnt_div100 += 1;
            }
            // Sends a final partial batch; when the count is an exact multiple of 100, the string
            // is already empty, so there is no extra call. An empty array makes no calls, and a
            // null array throws at the loop.
            if (s100 != string.Empty) SelectPrintData2(cd_pc, s100);
        }

        #endregion
    }
}
