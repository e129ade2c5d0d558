/*
 * Loads every data table a voucher print needs for one batch of document numbers. It chooses
 * stored procedures and parameters by the current server key, company code, cd_pc and language.
 * SelectPrintData2 runs the queries in a fixed order: document lines and item notes first, then
 * tax, the groupware approval line, notes and several key-specific tables, and finally card,
 * receipt and link tables. Each result goes into an instance field. The first call stores the
 * table and later calls merge into it, so results from several calls accumulate. Some key-specific
 * steps read or rewrite dtSourceDocu, so they rely on the first step having filled it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Duzon.Common.Forms;
using Duzon.Common.Util;
using Duzon.ERPU;
using Duzon.Windows.Print;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        /// <summary>
        /// Takes a cd_pc code and a pipe-delimited list of document numbers. The SSFU branch
        /// expects that list to end with a pipe, e.g. "D1|D2|". Nothing is returned, because every
        /// result lands in fields shared with the rest of the class. The method throws when the
        /// main query yields no DataSet.
        /// </summary>
        private void SelectPrintData2(string cd_pc, string No_Docu_Pipe)
        {
            // Both SpInfo entries added to sic go out in one FillDataSet call, so the order they
            // are added fixes the table order: table 0 is the document lines and table 1 the item
            // notes.
            SpInfoCollection sic = new SpInfoCollection();
            SpInfo si = new SpInfo();

            #region 조회 파라메타
            // The accounting-standard option becomes the fourth parameter of the main print
            // procedures. The cd_pc "0" branch below is the exception, since it takes only the
            // document list and language.
            string No_PrintOption;

            if (Duzon.ERPU.IFRSConfig.IFRSPage)
                No_PrintOption = "IFRS";
            else
                No_PrintOption = "KGAAP";
            #endregion
            
            #region 전문
            // For these four keys a cd_pc of "0" switches to a procedure that receives just the
            // document list and language, so company and cd_pc are not passed. Any other cd_pc
            // uses the standard procedure.
            if (Global.MainFrame.ServerKey == "ORAN" || Global.MainFrame.ServerKey == "ORANGE" || Global.MainFrame.ServerKey == "ORANGE1" || Global.MainFrame.ServerKey == "MCORE_07")
            {
                if (cd_pc == "0")
                {
                    // 인쇄용도
                    si.SpNameSelect = "UP_FI_DOCU_PRINT_NEW_ORAN";
                    si.SpParamsSelect = new object[] { No_Docu_Pipe, Global.SystemLanguage.MultiLanguageLpoint };
                    sic.Add(si);
                }
                else
                {
                    si.SpNameSelect = "UP_FI_DOCU_PRINT_NEW";
                    si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe, No_PrintOption, Global.SystemLanguage.MultiLanguageLpoint };
                    sic.Add(si);
                }
            }
            else
            {
                // Keys that reach this branch use either a key-specific print procedure or the
                // standard one, and both get the same five parameters in the same order.
                if (MA.ServerKey(false, "DOMINO"))
                {
                    // 인쇄용도
                    si.SpNameSelect = "UP_FI_Z_DOMINO_DOCU_PRINT";
                    si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe, No_PrintOption, Global.SystemLanguage.MultiLanguageLpoint };
                    sic.Add(si);
                }
                else
                {
                    si.SpNameSelect = "UP_FI_DOCU_PRINT_NEW";
                    if (Global.MainFrame.ServerKeyCommon == "SSFUND")
                        si.SpParamsSelect = new object[] { "***", "***", "***", No_PrintOption, Global.SystemLanguage.MultiLanguageLpoint };
                    else
                        si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe, No_PrintOption, Global.SystemLanguage.MultiLanguageLpoint };
                    sic.Add(si);
                }
            }

            // 전표항목
            si = new SpInfo();
            // The item-note query takes only company, cd_pc and documents, with no print option or
            // language.
            si.SpNameSelect = "UP_FI_PUMM_PRINT_NEW";
            if (Global.MainFrame.ServerKeyCommon == "SSFUND")
                si.SpParamsSelect = new object[] { "***", "***", "***" };
            else
                si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe };
            sic.Add(si);

            // The cast with as gives null for any other result type, and that null is turned into
            // the exception below.
            DataSet source_ds = Global.MainFrame.FillDataSet(sic) as DataSet;
            if (source_ds == null)
                throw new Exception("DataSet이 없습니다.");

            // Table 0 goes through the decryption helper before it is stored or merged, so on
            // every call the stored document lines hold what that helper produced.
            UEncryption.UEncryption.SearchDecryptionTableDocuMngd(source_ds.Tables[0]);
            // dtSourceDocu and dtSourcePumm are set together on the first call and merged together
            // afterwards, so the pair is expected to be null or non-null together.
            if (this.dtSourceDocu == null)
            {
                //데이터 테이블 복사
                this.dtSourceDocu = source_ds.Tables[0];
                //전표의 항목주석
                this.dtSourcePumm = source_ds.Tables[1];
            }
            else
            {
                this.dtSourceDocu.Merge(source_ds.Tables[0]);
                this.dtSourcePumm.Merge(source_ds.Tables[1]);
            }
            // B2B : 국제 회계단위 > 전표 정렬이 달라 위로 계정코드로 정렬 시킨다.
            if (Global.MainFrame.LoginInfo.CompanyLanguage == Duzon.Common.Forms.Language.China || Global.MainFrame.LoginInfo.Language == "CH")
            {
                // The view sorted by NO_ACCT is copied into a new table that replaces
                // dtSourceDocu. Because this runs after the merge, rows from every call are sorted
                // together; for example, accounts 510 and 110 from two calls come out as 110, 510.
                var dataView = new DataView(dtSourceDocu, "", "NO_ACCT", DataViewRowState.CurrentRows);
                DataTable table = dataView.ToTable();
                this.dtSourceDocu = table;
            }
            #endregion

            #region 부가세 전문
            // tmp_source2 is a scratch holder reused for each single-table result below; only the
            // value just assigned to it is read.
            DataTable tmp_source2 = null;
            // Only the listed keys fetch tax data. For any other key dtSourceTax keeps whatever
            // earlier calls put there, which may be null.
            switch (D.서버키)
            {
                case "DZORA":
                case "124":
                case "AJU":
                case "AJU2":
                case "CBS":
                case "CBS2":
                case "CVNET":
                case "TCHP":
                case "GTP":
                case "SBA":
                case "JSTT":
                case "KSD":
                case "KSD1":
                case "KSD2":
                case "KOIS":
                case "KOIS1":
                case "KOIS2":
                case "KOIS9":
                case "SSFUND":
                case "SSFUND2":
                case "KII":
                case "JSERP":
                case "SQL_108":
                case "HNSP":
                case "HNSP2":
                case "CTHCARE":
                case "TEST":
                case "MNK":
                case "MGBOX":
                case "EASYBIO":
                case "SEOUL":
                case "DODRAM":
                case "EASYFARMS":
                case "49":
                case "KCIE":
                case "KOFIA":
                case "DOMINO2":
                case "SHHDS":
                case "TMC":
                case "HIAM":
                case "SKTS":
                case "SKTSDEV":
                case "AGABANG":
                case "WELL":
                case "SMSIF":
                case "DMGEC":
                case "DZSQL":
                case "SJMT":
                    si = new SpInfo();
                    si.SpNameSelect = "UP_FI_TAX_PRINT_NEW";

                    si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe, Global.SystemLanguage.MultiLanguageLpoint };
                    // The direct cast throws if DataValue is not a DataTable, while some later
                    // branches use as and get null instead.
                    tmp_source2 = (DataTable)((ResultData)Global.MainFrame.FillDataTable(si)).DataValue;
                    if (this.dtSourceTax == null)
                        this.dtSourceTax = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtSourceTax.Merge(tmp_source2);
                    break;
            } 
            #endregion

            #region 전문 - 그룹웨어(결재문서연동) -- 
            // The setting table is read for every key, including the ones whose switch case below
            // does not use it.
            DataTable tmp_source4 = _M.환경설정("TP_GWARED|");
            // The listed keys are set to the marker value, so the approval line is queried for
            // them whatever the setting holds.
            switch (D.서버키)
            {
                case "HDS":
                case "HDS1":
                case "HICS":
                case "DZSQSL":
                case "KIN":
                case "KOMAS":
                case "CSC":
                    GW환경변수 = "이전사용업체";
                    break;
                default:
                    GW환경변수 = _M.환경설정필터(tmp_source4, "TP_GWARED");
                    break;
            }
            // Taken together, this test passes for the marker value and for any setting other than
            // "0". Only a setting of exactly "0" skips the approval-line query.
            if (GW환경변수 == "이전사용업체" || (GW환경변수 != "이전사용업체" && GW환경변수 != "0"))
            {
                si = new SpInfo();
                si.SpNameSelect = "UP_FI_DOCU_PRINT_GWLINE";

                si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe, Global.SystemLanguage.MultiLanguageLpoint };
                tmp_source2 = ((ResultData)Global.MainFrame.FillDataTable(si)).DataValue as DataTable;
                if (this.dtGWLINE == null)
                    this.dtGWLINE = tmp_source2; //데이터 테이블 복사
                else
                    this.dtGWLINE.Merge(tmp_source2);
            }

            #endregion

            #region 적요

            // Notes are fetched for the same four keys as the main query, again through a
            // document-list-only procedure when cd_pc is "0". Any other key goes to the switch
            // below.
            if (Global.MainFrame.ServerKey == "ORAN" || Global.MainFrame.ServerKey == "ORANGE" || Global.MainFrame.ServerKey == "ORANGE1" || Global.MainFrame.ServerKey == "MCORE_07")
            {
                if (cd_pc == "0")
                {
                    si = new SpInfo();
                    si.SpNameSelect = "UP_FI_DOCU_NOTE_PRINT_ORANGE";
                    si.SpParamsSelect = new object[] { No_Docu_Pipe };
                    tmp_source2 = (DataTable)((ResultData)Global.MainFrame.FillDataTable(si)).DataValue;
                    if (this.dtNote == null)
                        this.dtNote = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtNote.Merge(tmp_source2);
                }
                else
                {
                    si = new SpInfo();
                    si.SpNameSelect = "UP_FI_DOCU_NOTE_PRINT";
                    si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe };
                    tmp_source2 = (DataTable)((ResultData)Global.MainFrame.FillDataTable(si)).DataValue;
                    if (this.dtNote == null)
                        this.dtNote = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtNote.Merge(tmp_source2);
                }
            }

            else
            {
                // Keys not listed here fetch no notes, so dtNote can stay null.
                switch (D.서버키)
                {
                    case "KOIS":
                    case "KOIS1":
                    case "KOIS2":
                    case "KOIS9":
                    case "THINK":
                    case "SUNGJEE":
                    case "119":
                        si = new SpInfo();
                        si.SpNameSelect = "UP_FI_DOCU_NOTE_PRINT";
                        si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe };
                        tmp_source2 = (DataTable)((ResultData)Global.MainFrame.FillDataTable(si)).DataValue;
                        if (this.dtNote == null)
                            this.dtNote = tmp_source2; //데이터 테이블 복사
                        else
                            this.dtNote.Merge(tmp_source2);
                        break;
                }
            }      
            #endregion

            #region BANH
            // Only these four keys fetch this extra table, keyed by company, cd_pc and documents
            // like the others.
            switch (D.서버키)
            {
                case "KAHP":
                case "KAHP1":
                case "BEPA":
                case "BEPA1":
                    si = new SpInfo();
                    si.SpNameSelect = "UP_FI_DOCU_PRINT_BANH";

                    si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe };
                    tmp_source2 = ((ResultData)Global.MainFrame.FillDataTable(si)).DataValue as DataTable;
                    if (this.dtBANH == null)
                        this.dtBANH = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtBANH.Merge(tmp_source2);
                    break;
            }
            #endregion

            #region 출력양식
            // Each case fills its own field or fields, and keys without a case leave all of them
            // alone. Several keys also appear in earlier switches, so they get those results as
            // well.
            switch (D.서버키)
            {
                case "V2":
                case "NSU":
                    si = new SpInfo();
                    si.SpNameSelect = "UP_FI_DOCU_PRINT_BIZPLAN_V2";

                    si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe };
                    tmp_source2 = (DataTable)((ResultData)Global.MainFrame.FillDataTable(si)).DataValue;
                    if (this.dtV2 == null)
                        this.dtV2 = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtV2.Merge(tmp_source2);
                    break;
                case "PEACE2":
                case "DSMEENR":
                case "DSMEENR1":
                    // This procedure returns four tables, which are stored in order as dtPEACE1 to
                    // dtPEACE4; all four must come back.
                    object[] param = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe };

                    // This FillDataSet overload takes the procedure name and parameters directly,
                    // and its ResultData carries the DataSet in DataValue.
                    ResultData results_execute1 = Global.MainFrame.FillDataSet("UP_FI_DOCU_PRINT_PEACE", param) as ResultData;

                    DataSet tmp_ds = results_execute1.DataValue as DataSet;

                    if (this.dtPEACE1 == null)
                    {
                        this.dtPEACE1 = tmp_ds.Tables[0];
                        this.dtPEACE2 = tmp_ds.Tables[1];
                        this.dtPEACE3 = tmp_ds.Tables[2];
                        this.dtPEACE4 = tmp_ds.Tables[3];
                    }
                    else
                    {
                        this.dtPEACE1.Merge(tmp_ds.Tables[0]);
                        this.dtPEACE2.Merge(tmp_ds.Tables[1]);
                        this.dtPEACE3.Merge(tmp_ds.Tables[2]);
                        this.dtPEACE4.Merge(tmp_ds.Tables[3]);
                    }
                    break;
                case "KOIS":
                case "KOIS1":
                case "KOIS2":
                case "KOIS9":
                    si = new SpInfo();
                    si.SpNameSelect = "UP_FI_DOCU_PRINT_KOIS";

                    // Only the company code is passed, so this table does not depend on the
                    // documents being printed.
                    si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode };
                    tmp_source2 = ((ResultData)Global.MainFrame.FillDataTable(si)).DataValue as DataTable;
                    // This branch keeps the first table it gets and does not merge later ones. The
                    // primary key on CD_SYSDEF is set on each call so rows can be found by that
                    // column.
                    if (this.dtKOISLINE == null)
                        this.dtKOISLINE = tmp_source2; //데이터 테이블 복사

                    this.dtKOISLINE.PrimaryKey = new DataColumn[] { dtKOISLINE.Columns["CD_SYSDEF"] };
                    break;
                case "SSFUND":
                case "SSFUND2":
                    string sqlSSFUND = "UP_FI_DOCU_PRINT_NEW_SSFUND";
                    tmp_source2 = DBHelper.GetDataTable(sqlSSFUND, new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe }, "NO_DOCU, NO_DOLINE ASC");
                    if (this.dtTALVANOR == null)
                        this.dtTALVANOR = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtTALVANOR.Merge(tmp_source2);
                    break;              
                case "YTN":
                case "YTN1":
                    string sqlYTN = "UP_FI_DOCU_PRINT_NEW_YTN";
                    tmp_source2 = DBHelper.GetDataTable(sqlYTN, new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe }, "NO_DOCU ASC");
                    if (this.dtJALVABEX_DOCUPUMM == null)
                        this.dtJALVABEX_DOCUPUMM = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtJALVABEX_DOCUPUMM.Merge(tmp_source2);
                    break;
                case "JSERP":
                    string sqlJSERP = "UP_FI_DOCU_PRINT_JSERP";
                    // This procedure takes no cd_pc, only the company and the document list.
                    tmp_source2 = DBHelper.GetDataTable(sqlJSERP, new object[] { Global.MainFrame.LoginInfo.CompanyCode, No_Docu_Pipe }, "NO_DOCU ASC");
                    if (this.dtGWJSERP == null)
                        this.dtGWJSERP = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtGWJSERP.Merge(tmp_source2);
                    break;
                case "KESI":// 통합전표인쇄
                    string sqlKESI = "UP_FI_DOCU_PRINT_KESI";
                    // Only the company code is passed, so the table is the same for any document
                    // list.
                    tmp_source2 = DBHelper.GetDataTable(sqlKESI, new object[] { Global.MainFrame.LoginInfo.CompanyCode });
                    if (this.dtDALNELIO == null)
                        this.dtDALNELIO = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtDALNELIO.Merge(tmp_source2);
                    break;
                case "CBS":
                case "CBS2":
                case "DZSQL":
                    si = new SpInfo();
                    si.SpNameSelect = "UP_FI_DOCU_PRINT_CBS";

                    si.SpParamsSelect = new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe };
                    tmp_source2 = ((ResultData)Global.MainFrame.FillDataTable(si)).DataValue as DataTable;
                    if (this.dtGARNOVO == null)
                        this.dtGARNOVO = tmp_source2; //데이터 테이블 복사
                    else
                        this.dtGARNOVO.Merge(tmp_source2);
                    break;
                case "SWPNC":
                    string sql = "UP_FI_DOCU_PRINT_SWPNC";
                    // Like the previous case, this one passes only the company code, so the table
                    // does not vary with the documents.
                    tmp_source2 = DBHelper.GetDataTable(sql, new object[] { Global.MainFrame.LoginInfo.CompanyCode });
                    if (this.dtBELDANEX_BILL == null)
                        this.dtBELDANEX_BILL = tmp_source2; //데이터 테이블 복사
                    else
                    {
                        this.dtBELDANEX_BILL.Merge(tmp_source2);
                    }
                    break;
                case "SSFU":
                    DataRow[] results3 = DtSourceDocu.Select("CD_DOCU IN ('U50','u50')");
                    string sql1 = "UP_FI_DOCU_PRINT_FUTURES";

                    // Table 0 is kept as returned. Tables 1 and 2 are reshaped below for each
                    // document found in FI_DOCU.
                    DataSet ds_Futures = DBHelper.GetDataSet(sql1, new object[] { Global.MainFrame.LoginInfo.CompanyCode, cd_pc, No_Docu_Pipe });
                    if (this.dtFUTURES1 == null)
                        this.dtFUTURES1 = ds_Futures.Tables[0];
                    else
                        this.dtFUTURES1.Merge(ds_Futures.Tables[0]);

                    // Dropping the final character removes the trailing pipe before splitting.
                    // "D1|D2|" becomes "D1|D2", then ["D1","D2"], and Insert_Data ends as
                    // 'D1','D2' once its last comma is cut. An empty list makes Remove throw.
                    string No_Docu_Pipe_dtFUTURES2 = No_Docu_Pipe.Remove(No_Docu_Pipe.Length - 1);
                    string[] SplitResult_dtFUTURES2 = No_Docu_Pipe_dtFUTURES2.Split('|');
                    string Insert_Data = string.Empty;
                    foreach (string InsertData in SplitResult_dtFUTURES2)
                    {
                        Insert_Data += "'" + EscapeSqlLiteral(InsertData) + "',";
                    }
                    // Split always yields at least one element, so Insert_Data always has a
                    // trailing comma to remove here.
                    Insert_Data = Insert_Data.Remove(Insert_Data.Length - 1);

                    // This inline query returns each listed document number once, and only if it
                    // exists for this cd_pc and company. It drives both reshaping loops below, so
                    // a number absent from FI_DOCU gets no row in dtFUTURES2 or dtFUTURES3.
                    string sql3 = "SELECT NO_DOCU FROM FI_DOCU WHERE NO_DOCU IN(" + Insert_Data + ") AND CD_PC = '" + EscapeSqlLiteral(cd_pc) + "' AND CD_COMPANY = '" + EscapeSqlLiteral(Global.MainFrame.LoginInfo.CompanyCode) + "' GROUP BY NO_DOCU";
                    DataTable tmp_dtDT_SOURCE = DBHelper.GetDataTable(sql3);

                    if (ds_Futures.Tables[1] != null)
                    {
                        // On first use dtFUTURES2 takes table 1's columns through Clone, without
                        // any rows.
                        if (dtFUTURES2 == null) dtFUTURES2 = ds_Futures.Tables[1].Clone();
                        int i = 0;
                        // Every row of table 1 that matches a document is copied field by field. A
                        // document with no match still gets one row holding only NO_DOCU, so each
                        // found document appears at least once in dtFUTURES2.
                        foreach (DataRow item in tmp_dtDT_SOURCE.Rows)
                        {
                            DataRow[] source_dtFuture = ds_Futures.Tables[1].Select("NO_DOCU = '" + item["NO_DOCU"].ToString() + "'");
                            if (source_dtFuture.Length > 0)
                            {
                                i = 0;
                                for (; i < source_dtFuture.Length; i++)
                                {
                                    DataRow tmp_row0 = dtFUTURES2.NewRow();
                                    // The first eleven fields pass through D.GetString, while the
                                    // last six are copied as they are.
                                    tmp_row0["NO_DOCU"] = D.GetString(item["NO_DOCU"]);
                                    tmp_row0["TRAN_DATE"] = D.GetString(source_dtFuture[i]["TRAN_DATE"]);
                                    tmp_row0["AMNT1"] = D.GetString(source_dtFuture[i]["AMNT1"]);
                                    tmp_row0["CST_NM"] = D.GetString(source_dtFuture[i]["CST_NM"]);
                                    tmp_row0["MC_NM"] = D.GetString(source_dtFuture[i]["MC_NM"]);
                                    tmp_row0["ADDR"] = D.GetString(source_dtFuture[i]["ADDR"]);
                                    tmp_row0["BT_NM"] = D.GetString(source_dtFuture[i]["BT_NM"]);
                                    tmp_row0["APR_TI"] = D.GetString(source_dtFuture[i]["APR_TI"]);
                                    tmp_row0["DIVIDE_GB"] = D.GetString(source_dtFuture[i]["DIVIDE_GB"]);
                                    tmp_row0["REAL_USE_EMPNO"] = D.GetString(source_dtFuture[i]["REAL_USE_EMPNO"]);
                                    tmp_row0["PARENTS_CDNO1"] = D.GetString(source_dtFuture[i]["PARENTS_CDNO1"]);
                                    tmp_row0["NO_COMPANY"] = source_dtFuture[i]["NO_COMPANY"];
                                    tmp_row0["CEO_NM"] = source_dtFuture[i]["CEO_NM"];
                                    tmp_row0["JONGMOK"] = source_dtFuture[i]["JONGMOK"];
                                    tmp_row0["GA_AMT"] = source_dtFuture[i]["GA_AMT"];
                                    tmp_row0["TAX_AMT"] = source_dtFuture[i]["TAX_AMT"];
                                    tmp_row0["BIGO"] = source_dtFuture[i]["BIGO"];
                                    dtFUTURES2.Rows.Add(tmp_row0);
                                }
                            }
                            else
                            {
                                DataRow tmp_row0 = dtFUTURES2.NewRow();
                                tmp_row0["NO_DOCU"] = D.GetString(item["NO_DOCU"]);
                                dtFUTURES2.Rows.Add(tmp_row0);
                                i++;
                            }
                        }
                        // AcceptChanges marks the added rows as unchanged, so they no longer count
                        // as pending additions.
                        dtFUTURES2.AcceptChanges();
                    }

                    if (ds_Futures.Tables[2] != null)
                    {
                        if (dtFUTURES3 == null)
                        {
                            // The table is built by hand with two sets of columns so that two
                            // source rows can share one output row.
                            dtFUTURES3 = new DataTable();
                            dtFUTURES3.Columns.Add("NO_DOCU", typeof(string));
                            dtFUTURES3.Columns.Add("NO_EMP1", typeof(string));
                            dtFUTURES3.Columns.Add("CST_NM1", typeof(string));
                            dtFUTURES3.Columns.Add("AMNT11", typeof(decimal));

                            dtFUTURES3.Columns.Add("NO_DOCU2", typeof(string));
                            dtFUTURES3.Columns.Add("NO_EMP2", typeof(string));
                            dtFUTURES3.Columns.Add("CST_NM2", typeof(string));
                            dtFUTURES3.Columns.Add("AMNT12", typeof(decimal));
                        }

                        DataTable dtFUTURES5 = ds_Futures.Tables[2];
                        // For each document, table 2's rows are packed two per output row: the
                        // first fills the columns ending in 1 and the second fills the columns
                        // ending in 2, then the row is added. Three rows give (r1,r2) then (r3,
                        // blank). With no rows, a row holding only NO_DOCU is added.
                        foreach (DataRow item in tmp_dtDT_SOURCE.Rows)
                        {
                            DataRow[] source_dtFuture = dtFUTURES5.Select("NO_DOCU = '" + D.GetString(item["NO_DOCU"]) + "'");
                            int rowCount = source_dtFuture.Length;
                            if (rowCount <= 0)
                            {
                                DataRow row = dtFUTURES3.NewRow();
                                row["NO_DOCU"] = D.GetString(item["NO_DOCU"]);
                                dtFUTURES3.Rows.Add(row);
                            }
                            else
                            {
                                bool isFirst = true;
                                DataRow row = null;
                                foreach (DataRow item1 in source_dtFuture)
                                {
                                    if (isFirst)
                                    {
                                        row = dtFUTURES3.NewRow();
                                        row["NO_DOCU"] = D.GetString(item1["NO_DOCU"]);
                                        row["NO_EMP1"] = D.GetString(item1["NO_EMP"]);
                                        row["CST_NM1"] = D.GetString(item1["CST_NM"]);
                                        row["AMNT11"] = D.GetDecimal(item1["AMNT1"]);
                                        isFirst = false;
                                    }
                                    else
                                    {
                                        row["NO_DOCU2"] = D.GetString(item1["NO_DOCU"]);
                                        row["NO_EMP2"] = D.GetString(item1["NO_EMP"]);
                                        row["CST_NM2"] = D.GetString(item1["CST_NM"]);
                                        row["AMNT12"] = D.GetDecimal(item1["AMNT1"]);
                                        dtFUTURES3.Rows.Add(row);
                                        isFirst = true;
                                    }
                                }
                                // isFirst is false here only when an odd row is left half filled
                                // and not yet added, so it is added with its second half empty.
                                if (!isFirst)
                                {
                                    dtFUTURES3.Rows.Add(row);
                                }

                            }
                        }
                    }
                    break;
                case "CVNET":
                    // For this key the tax query above has already filled dtSourceTax. That table
                    // is passed to 빈데이터 and replaced by whatever it returns.
                    dtSourceTax = 빈데이터(cd_pc, No_Docu_Pipe, dtSourceTax);
                    break;
                case "MIRAEN":
                case "MIRAEN2":
                    // NM_USER is added if absent so the lookup below can write into it. Rows with
                    // no matching user leave it empty.
                    if (!dtSourceDocu.Columns.Contains("NM_USER"))
                        dtSourceDocu.Columns.Add("NM_USER");

                    DataView dv = dtSourceDocu.DefaultView;
                    // ToTable with distinct set to true gives each ID_INSERT once, so the IN list
                    // has no repeats.
                    DataTable userDt = dv.ToTable(true, new string[] { "ID_INSERT" });

                    string userIn = "";
                    foreach (DataRow row in userDt.Rows)
                    {
                        userIn += "'" + EscapeSqlLiteral(D.GetString(row["ID_INSERT"])) + "',";
                    }

                    // When dtSourceDocu has no rows the list is empty, and the case stops before
                    // building a query with an empty IN list.
                    if (userIn.Length > 0)
                        userIn = userIn.Remove(userIn.Length - 1);
                    else break;

                    DataTable dt = DBHelper.GetDataTable("SELECT * FROM MA_USER WHERE NO_EMP IN(" + userIn +
                            ") AND CD_COMPANY = '" + EscapeSqlLiteral(Global.MainFrame.LoginInfo.CompanyCode) + "'");

                    // If no user matches, NM_USER stays empty on every row.
                    if (dt.Rows.Count < 1) break;

                    foreach (DataRow row in dtSourceDocu.Rows)
                    {
                        DataRow[] rows = dt.Select("NO_EMP = '" + D.GetString(row["ID_INSERT"]) + "'");
                        if (rows.Length > 0)
                            row["NM_USER"] = D.GetString(rows[0]["NM_USER"]) + "(" + D.GetString(row["ID_INSERT"]) + ")";
                    }
                    break;
                case "MEERE":
                    //회계일자
                    dtSourceDocu = new DataView(dtSourceDocu, "", "DT_ACCT, NO_ACCT", DataViewRowState.CurrentRows).ToTable();
                    break;
            }
            #endregion

            #region 전문 - 그룹웨어(결재다단계) -
            // This query is controlled by _M.결제다단계설정 rather than a server key, so any key can
            // reach it.
            if (_M.결제다단계설정())
            {
                string sql = "UP_FI_GW_PRINT_NEW";
                tmp_source2 = DBHelper.GetDataTable(sql, new object[] { MA.Login.회사코드, cd_pc, No_Docu_Pipe, Global.SystemLanguage.MultiLanguageLpoint });

                if (_dtGw == null) _dtGw = tmp_source2;
                else _dtGw.Merge(tmp_source2);
            } 
            #endregion

            // _dtCardTemp is shared by this block and the next, and both add to it by the same
            // store-then-merge rule.
            if (MA.ServerKey(false, "SSCARD"))
            {
                string sql = "UP_FI_Z_SSCARD_PRINT_NEW";
                tmp_source2 = DBHelper.GetDataTable(sql, new object[] { MA.Login.회사코드, cd_pc, No_Docu_Pipe });

                if (this._dtCardTemp == null) this._dtCardTemp = tmp_source2;
                else this._dtCardTemp.Merge(tmp_source2);
            }
            if (MA.ServerKey(false, "HIAM"))
            {
                string sql = "UP_FI_CARD_PRINT_NEW";
                tmp_source2 = DBHelper.GetDataTable(sql, new object[] { MA.Login.회사코드, cd_pc, No_Docu_Pipe, Global.SystemLanguage.MultiLanguageLpoint });

                if (this._dtCardTemp == null) this._dtCardTemp = tmp_source2;
                else this._dtCardTemp.Merge(tmp_source2);
            }
            // Receipt rows for the two listed keys go into _dtRecept by the same store-then-merge
            // rule.
            if (MA.ServerKey(false, "SHHDS", "TMC"))
            {
                string sql = "UP_FI_RECEPT_PRINT_NEW";
                tmp_source2 = DBHelper.GetDataTable(sql, new object[] { MA.Login.회사코드, cd_pc, No_Docu_Pipe });

                if (this._dtRecept == null) this._dtRecept = tmp_source2;
                else this._dtRecept.Merge(tmp_source2);
            }
            
            // This is the last of the per-key tables; it fills _dtGwDocuLink by the same
            // store-then-merge rule.
            if (MA.ServerKey(true, "LDBECK"))
            {
                string sql = "UP_FI_GWDOCU_LINK_PRINT_NEW";
                tmp_source2 = DBHelper.GetDataTable(sql, new object[] { MA.Login.회사코드, cd_pc, No_Docu_Pipe });

                if (this._dtGwDocuLink == null) this._dtGwDocuLink = tmp_source2;
                else this._dtGwDocuLink.Merge(tmp_source2);
            }
        }

        /// <summary>
        /// Doubles each single quote so a value placed between quotes in the SQL text above stays
        /// one literal; for example, a'b becomes 'a''b' once wrapped. A null comes back as null,
        /// which string concatenation renders as empty.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
