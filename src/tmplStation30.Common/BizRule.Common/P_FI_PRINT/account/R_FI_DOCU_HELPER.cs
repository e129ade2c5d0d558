/*
 * Prepares the DataTables behind an accounting document printout. 결재다단계 adds ten approval slots
 * (employee, date, department) to every source line in DtSourceDocu and fills them from the
 * matching _dtGw rows. CreateGroupData calls InitGroupData, which turns the line-level
 * dtSourceDocu into dtGroup with one row per NO_DOCU. It then adds per-document debit and credit
 * totals, refreshes NM_PUMM and AM_AMT, and copies NM_PUMM1 to NM_PUMM16 from dtSourcePumm.
 * 업체별_GROUP runs last and post-processes dtGroup for the current D.서버키, so dtGroup must already
 * have been built by CreateGroupData. Several columns, and how they are filled, depend on D.서버키.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;

using Duzon.Windows.Print;

namespace account
{
    public partial class R_FI_DOCU_HELPER
    {
        #region 결재다단계
        /// <summary>
        /// Makes sure DtSourceDocu has the thirty string columns GW_NM_EMPn, GW_DT_APPn and
        /// GW_NM_DEPTn for n from 0 to 9. Each add is guarded by Contains, so the method can run
        /// any number of times on the same table without a duplicate-column error.
        /// </summary>
        private void Init결재다단계()
        {
            // Slot n holds the n-th approver after sorting by GW_NO_GWSEQ, which is why there are
            // exactly ten numbered columns per field.
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP0")) DtSourceDocu.Columns.Add("GW_NM_EMP0", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP1")) DtSourceDocu.Columns.Add("GW_NM_EMP1", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP2")) DtSourceDocu.Columns.Add("GW_NM_EMP2", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP3")) DtSourceDocu.Columns.Add("GW_NM_EMP3", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP4")) DtSourceDocu.Columns.Add("GW_NM_EMP4", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP5")) DtSourceDocu.Columns.Add("GW_NM_EMP5", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP6")) DtSourceDocu.Columns.Add("GW_NM_EMP6", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP7")) DtSourceDocu.Columns.Add("GW_NM_EMP7", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP8")) DtSourceDocu.Columns.Add("GW_NM_EMP8", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_EMP9")) DtSourceDocu.Columns.Add("GW_NM_EMP9", typeof(string));

            if (!DtSourceDocu.Columns.Contains("GW_DT_APP0")) DtSourceDocu.Columns.Add("GW_DT_APP0", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP1")) DtSourceDocu.Columns.Add("GW_DT_APP1", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP2")) DtSourceDocu.Columns.Add("GW_DT_APP2", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP3")) DtSourceDocu.Columns.Add("GW_DT_APP3", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP4")) DtSourceDocu.Columns.Add("GW_DT_APP4", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP5")) DtSourceDocu.Columns.Add("GW_DT_APP5", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP6")) DtSourceDocu.Columns.Add("GW_DT_APP6", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP7")) DtSourceDocu.Columns.Add("GW_DT_APP7", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP8")) DtSourceDocu.Columns.Add("GW_DT_APP8", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_DT_APP9")) DtSourceDocu.Columns.Add("GW_DT_APP9", typeof(string));

            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT0")) DtSourceDocu.Columns.Add("GW_NM_DEPT0", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT1")) DtSourceDocu.Columns.Add("GW_NM_DEPT1", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT2")) DtSourceDocu.Columns.Add("GW_NM_DEPT2", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT3")) DtSourceDocu.Columns.Add("GW_NM_DEPT3", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT4")) DtSourceDocu.Columns.Add("GW_NM_DEPT4", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT5")) DtSourceDocu.Columns.Add("GW_NM_DEPT5", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT6")) DtSourceDocu.Columns.Add("GW_NM_DEPT6", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT7")) DtSourceDocu.Columns.Add("GW_NM_DEPT7", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT8")) DtSourceDocu.Columns.Add("GW_NM_DEPT8", typeof(string));
            if (!DtSourceDocu.Columns.Contains("GW_NM_DEPT9")) DtSourceDocu.Columns.Add("GW_NM_DEPT9", typeof(string));
        }

        /// <summary>
        /// Copies the approval chain of each document from _dtGw onto every source line that has
        /// the same NO_DOCU. For each matching row, the approver's name, approval date and
        /// department go into the slot with that row's index.
        /// </summary>
        private void 결재다단계()
        {
            // The columns are added before the empty check, so the report always finds the slot
            // columns, even when there is no approval data and every slot stays DBNull.
            this.Init결재다단계();

            if (_dtGw == null || _dtGw.Rows.Count == 0) return;

            DataRow[] dr = null;
            List<object> listApp = new List<object>();

            foreach (DataRow row in this.DtSourceDocu.Rows)
            {
                if (this._dtGw != null)
                {
                    // The sort argument returns the matches in ascending GW_NO_GWSEQ order, so
                    // slot 0 gets the lowest sequence number. A line whose NO_DOCU has no match
                    // keeps its slot values unchanged.
                    dr = this._dtGw.Select("NO_DOCU = '" + D.GetString(row["NO_DOCU"]) + "'", "GW_NO_GWSEQ");

                    if (dr != null && dr.Length != 0)
                    {
                        // Only ten slots exist, so the loop stops at index 9. For example, 12
                        // approval rows fill slots 0 to 9 with the first ten in sequence order and
                        // drop the last two. With 3 rows, slots 3 to 9 are left untouched.
                        for (int i = 0; i < dr.Length && i < 10; i++)
                        {
                            // Every line of a document gets the same approval values, because the
                            // lookup uses only NO_DOCU.
                            row["GW_NM_EMP" + i] = dr[i]["GW_NM_EMP"];
                            row["GW_DT_APP" + i] = dr[i]["GW_DT_APP"];
                            row["GW_NM_DEPT" + i] = dr[i]["GW_NM_DEPT"];
                        }
                    }
                }
            }
        }
        #endregion


        #region GroupData

        /// <summary>
        /// 원본
        /// </summary>
        private void InitGroupData()
        {
            // Builds dtGroup from scratch on every call. It holds one row per distinct non-blank
            // NO_DOCU in dtSourceDocu, and the row's columns are copied from the first line of
            // that document in sorted order. Any earlier dtGroup, and any columns added to it
            // later, are discarded.
            dtGroup = new DataTable();
            dtGroup.Columns.Add("CD_COMPANY", typeof(string));
            dtGroup.Columns.Add("NO_DOCU", typeof(string));
            dtGroup.Columns.Add("NO_DOLINE", typeof(string));
            dtGroup.Columns.Add("CD_PC", typeof(string));
            dtGroup.Columns.Add("NM_PC", typeof(string));
            dtGroup.Columns.Add("DT_WRITE", typeof(string));
            dtGroup.Columns.Add("CD_BIZAREA", typeof(string));
            dtGroup.Columns.Add("NM_BIZAREA", typeof(string));
            dtGroup.Columns.Add("NM_PUMM", typeof(string));
            dtGroup.Columns.Add("NM_NOTE", typeof(string));
            dtGroup.Columns.Add("CD_EPNOTE", typeof(string));
            dtGroup.Columns.Add("NM_EPNOTE", typeof(string));
            dtGroup.Columns.Add("CD_BGACCT", typeof(string));
            dtGroup.Columns.Add("NM_BGACCT", typeof(string));
            // AM_DR, AM_CR, NO_BDOLINE, DR_AM_EXDO and CR_AM_EXDO are typed decimal, and 제좌 is
            // typed int. All other columns are strings, so values copied into them are stored as
            // their string form.
            dtGroup.Columns.Add("AM_DR", typeof(decimal));
            dtGroup.Columns.Add("AM_CR", typeof(decimal));
            dtGroup.Columns.Add("AM_DR_HANGLE", typeof(string));
            dtGroup.Columns.Add("AM_CR_HANGLE", typeof(string));
            dtGroup.Columns.Add("CD_RELATION", typeof(string));
            dtGroup.Columns.Add("CD_RELATION2", typeof(string));
            dtGroup.Columns.Add("AM_ACTSUM", typeof(string));
            dtGroup.Columns.Add("AM_JSUM", typeof(string));
            dtGroup.Columns.Add("AM_AMT", typeof(string));
            dtGroup.Columns.Add("TP_DRCR", typeof(string));
            dtGroup.Columns.Add("TP_DOCU", typeof(string));
            dtGroup.Columns.Add("CD_DOCU", typeof(string));
            dtGroup.Columns.Add("NM_DOCU", typeof(string));
            dtGroup.Columns.Add("NO_BDOCU", typeof(string));
            dtGroup.Columns.Add("NO_BDOLINE", typeof(decimal));
            dtGroup.Columns.Add("CD_ACCT", typeof(string));
            dtGroup.Columns.Add("NM_ACCT", typeof(string));
            dtGroup.Columns.Add("CD_ACITEM", typeof(string));
            dtGroup.Columns.Add("NM_ACITEM", typeof(string));
            dtGroup.Columns.Add("CD_ACHTEM", typeof(string));
            dtGroup.Columns.Add("NM_ACHTEM", typeof(string));
            dtGroup.Columns.Add("CD_ACGRP", typeof(string));
            dtGroup.Columns.Add("NM_ACGRP", typeof(string));            
            
            dtGroup.Columns.Add("CD_PARTNER", typeof(string));
            dtGroup.Columns.Add("LN_PARTNER", typeof(string));
            dtGroup.Columns.Add("NM_CEO", typeof(string));
            dtGroup.Columns.Add("NM_PTR", typeof(string));
            dtGroup.Columns.Add("DC_ADS1_H", typeof(string));
            dtGroup.Columns.Add("DC_ADS1_D", typeof(string));
            dtGroup.Columns.Add("NO_COMPANY", typeof(string));

            dtGroup.Columns.Add("NM_BANK_PARTNER", typeof(string));
            dtGroup.Columns.Add("NO_DEPOSIT", typeof(string));
            dtGroup.Columns.Add("NM_DEPOSIT", typeof(string));

            dtGroup.Columns.Add("TP_EPNOTE", typeof(string));
            
            dtGroup.Columns.Add("CD_WDEPT", typeof(string));
            dtGroup.Columns.Add("NM_DEPT", typeof(string));
            dtGroup.Columns.Add("ST_DOCU", typeof(string));
            dtGroup.Columns.Add("NM_ST_DOCU", typeof(string));

            dtGroup.Columns.Add("AM_EXDO", typeof(string));

            dtGroup.Columns.Add("CD_CC", typeof(string));
            dtGroup.Columns.Add("NM_CC", typeof(string));
            dtGroup.Columns.Add("DT_START", typeof(string));
            dtGroup.Columns.Add("DT_END", typeof(string));

            dtGroup.Columns.Add("CD_EXCH", typeof(string));
            dtGroup.Columns.Add("NM_EXCH", typeof(string));
            dtGroup.Columns.Add("RT_EXCH", typeof(string));

            dtGroup.Columns.Add("TP_TAX", typeof(string));
            dtGroup.Columns.Add("NM_TAX", typeof(string));

            dtGroup.Columns.Add("NM_PARTNER", typeof(string));
            dtGroup.Columns.Add("ID_WRITE", typeof(string));
            dtGroup.Columns.Add("NM_WRITE", typeof(string));
            dtGroup.Columns.Add("DT_ACCT", typeof(string));
            dtGroup.Columns.Add("NO_ACCT", typeof(string));

            dtGroup.Columns.Add("CD_BIZPLAN", typeof(string));
            dtGroup.Columns.Add("NM_BIZPLAN", typeof(string));

            dtGroup.Columns.Add("CD_DEPOSIT", typeof(string));

            dtGroup.Columns.Add("CD_FUND", typeof(string));
            dtGroup.Columns.Add("NM_FUND", typeof(string));

            dtGroup.Columns.Add("CD_BUDGET", typeof(string));
            dtGroup.Columns.Add("NM_BUDGET", typeof(string));
            dtGroup.Columns.Add("NO_DEPOSIT_2", typeof(string));

            dtGroup.Columns.Add("NM_1LEVEL", typeof(string));
            dtGroup.Columns.Add("NM_2LEVEL", typeof(string));
            dtGroup.Columns.Add("NM_3LEVEL", typeof(string));
            dtGroup.Columns.Add("NM_4LEVEL", typeof(string));
            dtGroup.Columns.Add("NM_5LEVEL", typeof(string));
            dtGroup.Columns.Add("NM_6LEVEL", typeof(string));

            dtGroup.Columns.Add("CD_MNG1", typeof(string));
            dtGroup.Columns.Add("CD_MNG2", typeof(string));
            dtGroup.Columns.Add("CD_MNG3", typeof(string));
            dtGroup.Columns.Add("CD_MNG4", typeof(string));
            dtGroup.Columns.Add("CD_MNG5", typeof(string));
            dtGroup.Columns.Add("CD_MNG6", typeof(string));
            dtGroup.Columns.Add("CD_MNG7", typeof(string));
            dtGroup.Columns.Add("CD_MNG8", typeof(string));

            dtGroup.Columns.Add("CD_MNGD1", typeof(string));
            dtGroup.Columns.Add("CD_MNGD2", typeof(string));
            dtGroup.Columns.Add("CD_MNGD3", typeof(string));
            dtGroup.Columns.Add("CD_MNGD4", typeof(string));
            dtGroup.Columns.Add("CD_MNGD5", typeof(string));
            dtGroup.Columns.Add("CD_MNGD6", typeof(string));
            dtGroup.Columns.Add("CD_MNGD7", typeof(string));
            dtGroup.Columns.Add("CD_MNGD8", typeof(string));

            dtGroup.Columns.Add("NM_MNGD1", typeof(string));
            dtGroup.Columns.Add("NM_MNGD2", typeof(string));
            dtGroup.Columns.Add("NM_MNGD3", typeof(string));
            dtGroup.Columns.Add("NM_MNGD4", typeof(string));
            dtGroup.Columns.Add("NM_MNGD5", typeof(string));
            dtGroup.Columns.Add("NM_MNGD6", typeof(string));
            dtGroup.Columns.Add("NM_MNGD7", typeof(string));
            dtGroup.Columns.Add("NM_MNGD8", typeof(string));

            dtGroup.Columns.Add("제좌", typeof(int));
            dtGroup.Columns.Add("TITLE", typeof(string));

            dtGroup.Columns.Add("DR_NM_ACCT", typeof(string));
            dtGroup.Columns.Add("CR_NM_ACCT", typeof(string));

            dtGroup.Columns.Add("A03", typeof(string));
            dtGroup.Columns.Add("A02", typeof(string));
            dtGroup.Columns.Add("C15", typeof(string));
            dtGroup.Columns.Add("A07", typeof(string));
            dtGroup.Columns.Add("C19", typeof(string));
            dtGroup.Columns.Add("C05", typeof(string));
            dtGroup.Columns.Add("A08", typeof(string));
            dtGroup.Columns.Add("A21", typeof(string));
            dtGroup.Columns.Add("CD_A08", typeof(string));
            dtGroup.Columns.Add("NMD_MNGD", typeof(string));

            dtGroup.Columns.Add("DR_AM_EXDO", typeof(decimal));
            dtGroup.Columns.Add("CR_AM_EXDO", typeof(decimal));
            // The extra columns added per server key here must match the writes in the second
            // switch further down, because assigning to a column the table lacks throws.
            switch (D.서버키)
            {
                case "SBA":
                    dtGroup.Columns.Add("TAX_NM_TP_TAX", typeof(string));
                    dtGroup.Columns.Add("TAX_AM_TAXSTD", typeof(decimal));
                    dtGroup.Columns.Add("TAX_AM_ADDTAX", typeof(decimal));
                    break;
                case "KAHP":
                case "KAHP1":
                    dtGroup.Columns.Add("증빙구분", typeof(string));
                    break;
                case "HWTS":
                case "PAMC":
                    dtGroup.Columns.Add("DR_NM_NOTE", typeof(string));
                    break;
                case "DSDEV":
                case "DSPRD":
                    dtGroup.Columns.Add("NM_COMPANY", typeof(string));
                    dtGroup.Columns.Add("NO_COMPANY_2", typeof(string));
                    break;
            }

            // Sorting by NO_DOCU puts all lines of a document next to each other, which the change
            // test below relies on to emit exactly one group row per document. The sort stays set
            // on dtSourceDocu's DefaultView after the method returns.
            DataView dataView = dtSourceDocu.DefaultView;
            dataView.Sort = "NO_DOCU ASC ";

            // Holds the document number of the last group row created. A new row is started only
            // when the current line's number differs from it.
            string vNO_DOCU = "";

            foreach (DataRowView v in dataView)
            {
                string aNO_DOCU = D.GetString(v["NO_DOCU"]);

                // Lines with a blank document number get no group row and leave vNO_DOCU
                // unchanged.
                if (aNO_DOCU == "")
                {
                    continue;
                }

                // With sorted numbers A, A, B, B, B, this test is true only for the first A and
                // the first B, giving two group rows.
                if (vNO_DOCU != aNO_DOCU)
                {
                    vNO_DOCU = aNO_DOCU;


                    // Plain fields come from this first line only. Other lines of the same
                    // document contribute only through the _M helper calls, which receive the
                    // whole view and the document number.
                    DataRow newRow = dtGroup.NewRow();
                    // CD_COMPANY comes from the login context rather than from the source line.
                    newRow["CD_COMPANY"] = Duzon.ERPU.MA.Login.회사코드;
                    newRow["NO_DOCU"] = vNO_DOCU;
                    newRow["NO_DOLINE"] = v["NO_DOLINE"];
                    newRow["CD_PC"] = v["CD_PC"];
                    newRow["NM_PC"] = v["NM_PC"];
                    newRow["DT_WRITE"] = v["DT_WRITE"];
                    newRow["CD_BIZAREA"] = v["CD_BIZAREA"];
                    newRow["NM_BIZAREA"] = v["NM_BIZAREA"];
                    newRow["NM_PUMM"] = v["NM_PUMM"];
                    newRow["NM_NOTE"] = v["NM_NOTE"];
                    newRow["CD_EPNOTE"] = v["CD_EPNOTE"];
                    newRow["NM_EPNOTE"] = v["NM_EPNOTE"];
                    newRow["CD_BGACCT"] = v["CD_BGACCT"];
                    newRow["NM_BGACCT"] = v["NM_BGACCT"];
                    newRow["AM_DR"] = v["AM_DR"];
                    // AM_CR is not read from the first line. It comes from a helper that is given
                    // the view, the document number and "2", while AM_DR is copied straight from
                    // the first line.
                    object AM_CR = _M.GetDataDtGroup(dataView, vNO_DOCU, "2", "AM_CR");
                    newRow["AM_CR"] = AM_CR;
                    // The casts require AM_DR and the helper's AM_CR result to be boxed decimal
                    // values. Otherwise they throw InvalidCastException before the row is added.
                    newRow["AM_DR_HANGLE"] = D.GetHangleAmt((decimal)v["AM_DR"]);
                    newRow["AM_CR_HANGLE"] = D.GetHangleAmt((decimal)AM_CR);
                    newRow["CD_RELATION"] = v["CD_RELATION"];
                    newRow["CD_RELATION2"] = v["CD_RELATION2"];
                    newRow["AM_ACTSUM"] = v["AM_ACTSUM"];
                    newRow["AM_JSUM"] = v["AM_JSUM"];
                    newRow["AM_AMT"] = v["AM_AMT"];
                    newRow["TP_DRCR"] = v["TP_DRCR"];
                    newRow["TP_DOCU"] = v["TP_DOCU"];
                    newRow["CD_DOCU"] = v["CD_DOCU"];
                    newRow["NM_DOCU"] = v["NM_DOCU"];
                    newRow["NO_BDOCU"] = v["NO_BDOCU"];
                    newRow["NO_BDOLINE"] = v["NO_BDOLINE"];
                    newRow["CD_ACCT"] = v["CD_ACCT"];
                    newRow["NM_ACCT"] = v["NM_ACCT"];
                    newRow["CD_ACITEM"] = v["CD_ACITEM"];
                    newRow["NM_ACITEM"] = v["NM_ACITEM"];
                    newRow["CD_ACHTEM"] = v["CD_ACHTEM"];
                    newRow["NM_ACHTEM"] = v["NM_ACHTEM"];
                    newRow["CD_ACGRP"] = v["CD_ACGRP"];
                    newRow["NM_ACGRP"] = v["NM_ACGRP"];

                    newRow["CD_PARTNER"] = v["CD_PARTNER"];
                    newRow["LN_PARTNER"] = v["LN_PARTNER"];
                    newRow["NM_CEO"] = v["NM_CEO"];
                    newRow["NM_PTR"] = v["NM_PTR"];
                    newRow["DC_ADS1_H"] = v["DC_ADS1_H"];
                    newRow["DC_ADS1_D"] = v["DC_ADS1_D"];
                    newRow["TP_EPNOTE"] = v["TP_EPNOTE"];
                    newRow["NO_COMPANY"] = v["NO_COMPANY"];

                    newRow["NM_BANK_PARTNER"] = v["NM_BANK_PARTNER"];
                    newRow["NO_DEPOSIT"] = v["NO_DEPOSIT"];
                    newRow["NM_DEPOSIT"] = v["NM_DEPOSIT"];

                    newRow["CD_WDEPT"] = v["CD_WDEPT"];
                    newRow["NM_DEPT"] = v["NM_DEPT"];
                    newRow["ST_DOCU"] = v["ST_DOCU"];
                    newRow["NM_ST_DOCU"] = v["NM_ST_DOCU"];

                    newRow["AM_EXDO"] = v["AM_EXDO"];

                    newRow["CD_CC"] = v["CD_CC"];
                    newRow["NM_CC"] = v["NM_CC"];
                    newRow["DT_START"] = v["DT_START"];
                    newRow["DT_END"] = v["DT_END"];

                    newRow["CD_EXCH"] = v["CD_EXCH"];
                    newRow["NM_EXCH"] = v["NM_EXCH"];
                    newRow["RT_EXCH"] = v["RT_EXCH"];

                    newRow["TP_TAX"] = v["TP_TAX"];
                    newRow["NM_TAX"] = v["NM_TAX"];

                    newRow["ID_WRITE"] = v["ID_WRITE"];
                    newRow["NM_WRITE"] = v["NM_WRITE"];
                    newRow["DT_ACCT"] = v["DT_ACCT"];
                    newRow["NO_ACCT"] = v["NO_ACCT"];

                    newRow["CD_BIZPLAN"] = v["CD_BIZPLAN"];
                    newRow["NM_BIZPLAN"] = v["NM_BIZPLAN"];

                    newRow["CD_DEPOSIT"] = v["CD_DEPOSIT"];

                    newRow["CD_FUND"] = v["CD_FUND"];
                    newRow["NM_FUND"] = v["NM_FUND"];

                    newRow["CD_BUDGET"] = v["CD_BUDGET"];
                    newRow["NM_BUDGET"] = v["NM_BUDGET"];
                    newRow["NO_DEPOSIT_2"] = v["NO_DEPOSIT_2"];

                    newRow["NM_1LEVEL"] = v["NM_1LEVEL"];
                    newRow["NM_2LEVEL"] = v["NM_2LEVEL"];
                    newRow["NM_3LEVEL"] = v["NM_3LEVEL"];
                    newRow["NM_4LEVEL"] = v["NM_4LEVEL"];
                    newRow["NM_5LEVEL"] = v["NM_5LEVEL"];
                    newRow["NM_6LEVEL"] = v["NM_6LEVEL"];

                    newRow["CD_MNG1"] = v["CD_MNG1"];
                    newRow["CD_MNG2"] = v["CD_MNG2"];
                    newRow["CD_MNG3"] = v["CD_MNG3"];
                    newRow["CD_MNG4"] = v["CD_MNG4"];
                    newRow["CD_MNG5"] = v["CD_MNG5"];
                    newRow["CD_MNG6"] = v["CD_MNG6"];
                    newRow["CD_MNG7"] = v["CD_MNG7"];
                    newRow["CD_MNG8"] = v["CD_MNG8"];

                    newRow["CD_MNGD1"] = v["CD_MNGD1"];
                    newRow["CD_MNGD2"] = v["CD_MNGD2"];
                    newRow["CD_MNGD3"] = v["CD_MNGD3"];
                    newRow["CD_MNGD4"] = v["CD_MNGD4"];
                    newRow["CD_MNGD5"] = v["CD_MNGD5"];
                    newRow["CD_MNGD6"] = v["CD_MNGD6"];
                    newRow["CD_MNGD7"] = v["CD_MNGD7"];
                    newRow["CD_MNGD8"] = v["CD_MNGD8"];

                    newRow["NM_MNGD1"] = v["NM_MNGD1"];
                    newRow["NM_MNGD2"] = v["NM_MNGD2"];
                    newRow["NM_MNGD3"] = v["NM_MNGD3"];
                    newRow["NM_MNGD4"] = v["NM_MNGD4"];
                    newRow["NM_MNGD5"] = v["NM_MNGD5"];
                    newRow["NM_MNGD6"] = v["NM_MNGD6"];
                    newRow["NM_MNGD7"] = v["NM_MNGD7"];
                    newRow["NM_MNGD8"] = v["NM_MNGD8"];
                                                            
                    newRow["제좌"] = v["제좌"];
                    newRow["TITLE"] = v["TITLE"];

                    newRow["DR_NM_ACCT"] = v["DR_NM_ACCT"];
                    newRow["CR_NM_ACCT"] = v["CR_NM_ACCT"];
                                                            
                    newRow["A03"] = v["A03"];
                    newRow["A02"] = v["A02"];
                    newRow["C15"] = v["C15"];
                    newRow["A07"] = v["A07"];
                    newRow["C19"] = v["C19"];
                    newRow["C05"] = v["C05"];
                    newRow["A08"] = v["A08"];
                    newRow["A21"] = v["A21"];
                    newRow["CD_A08"] = v["CD_A08"];
                    newRow["NMD_MNGD"] = v["NMD_MNGD"];

                    newRow["DR_AM_EXDO"] = v["DR_AM_EXDO"];
                    newRow["CR_AM_EXDO"] = v["CR_AM_EXDO"];

                    // This switch must list the same server keys as the column switch above, since
                    // each column written here exists only for those keys.
                    switch (D.서버키)
                    {
                        case "SBA":
                            // For SBA, the tax type text and the two tax amounts come from helpers
                            // that receive the whole sorted view and the document number.
                            newRow["TAX_NM_TP_TAX"] = _M.GetDataDtGroup2(dataView, vNO_DOCU, "TAX_NM_TP_TAX");
                            newRow["TAX_AM_TAXSTD"] = _M.GetDataDtGroupAm(dataView, vNO_DOCU, "TAX_AM_TAXSTD");
                            newRow["TAX_AM_ADDTAX"] = _M.GetDataDtGroupAm(dataView, vNO_DOCU, "TAX_AM_ADDTAX");
                            break;
                        case "KAHP":
                        case "KAHP1":
                            newRow["증빙구분"] = v["증빙구분"];
                            break;
                        case "HWTS":
                        case "PAMC":
                            // For HWTS and PAMC, this replaces the DR_NM_ACCT value copied from
                            // the first line with the helper's result for side "1".
                            newRow["DR_NM_ACCT"] = _M.GetDataDtGroup(dataView, vNO_DOCU, "1", "DR_NM_ACCT");
                            newRow["DR_NM_NOTE"] = _M.GetDataDtGroup(dataView, vNO_DOCU, "1", "DR_NM_NOTE");
                            break;
                        case "DSDEV":
                        case "DSPRD":
                            // The company name comes from the login context, like CD_COMPANY.
                            newRow["NM_COMPANY"] = Duzon.ERPU.MA.Login.회사명;
                            object NO_COMPANY = _M.GetDataDtGroup(dataView, vNO_DOCU, "1", "NO_COMPANY");
                            // A 10-character NO_COMPANY is split 3-2-5, for example "1234567890"
                            // becomes "123-45-67890".
                            if (D.GetString(NO_COMPANY).Length == 10)
                            {
                                newRow["NO_COMPANY_2"] = D.GetString(NO_COMPANY).Substring(0, 3) + "-" + D.GetString(NO_COMPANY).Substring(3, 2) + "-" + D.GetString(NO_COMPANY).Substring(5, 5);
                            }
                            else if (D.GetString(NO_COMPANY).Length == 11)
                            {
                                // An 11-character value is split 4-2-5, for example "12345678901"
                                // becomes "1234-56-78901". Any other length leaves NO_COMPANY_2 as
                                // DBNull.
                                newRow["NO_COMPANY_2"] = D.GetString(NO_COMPANY).Substring(0, 4) + "-" + D.GetString(NO_COMPANY).Substring(4, 2) + "-" + D.GetString(NO_COMPANY).Substring(6, 5);
                            }
                            break;
                    }

                    // The row is added only after every field is set, so each row in dtGroup holds
                    // its complete values.
                    dtGroup.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// 원본+@(merge)
        /// </summary>
        private void CreateGroupData()
        {
            // InitGroupData creates a fresh dtGroup on each call, so the column adds below do not
            // collide when CreateGroupData is called again.
            InitGroupData();
            if (dtGroup == null) return;

            // These totals and the NM_PUMM1 to NM_PUMM16 columns exist only on tables built
            // through this method, not through InitGroupData alone.
            dtGroup.Columns.Add("AM_DR_SUM", typeof(decimal));
            dtGroup.Columns.Add("AM_CR_SUM", typeof(decimal));
            dtGroup.Columns.Add("AM_DR_SUM_HANGLE", typeof(string));
            dtGroup.Columns.Add("AM_SUM_TAXVAT", typeof(decimal));
            dtGroup.Columns.Add("AM_SUM_TAXVAT_HANGLE", typeof(string));

            // Adds sixteen string columns, NM_PUMM1 to NM_PUMM16, filled below from dtSourcePumm.
            for (int j = 1; j <= 16; j++) dtGroup.Columns.Add("NM_PUMM" + j.ToString(), typeof(string));

            // Both dictionaries are keyed by NO_DOCU and differ only in the boolean argument.
            // Index 0 and index 1 are read as the AM_DR and AM_CR sums, following the order of the
            // column arguments.
            Dictionary<string, decimal[]> dicSum = _M.GetSum(this.dtSourceDocu, "NO_DOCU", false, "AM_DR", "AM_CR");
            Dictionary<string, decimal[]> dicSumTax = _M.GetSum(this.dtSourceDocu, "NO_DOCU", true, "AM_DR", "AM_CR");
            DataRow[] drSource = null;

            foreach (DataRow row in dtGroup.Rows)
            {
                string NO_DOCU = D.GetString(row["NO_DOCU"]);
                // The dictionary indexer throws KeyNotFoundException if GetSum returned no entry
                // for a group row's NO_DOCU.
                decimal AM = dicSum[NO_DOCU][0];
                
                row["AM_DR_SUM"] = dicSum[NO_DOCU][0];
                row["AM_CR_SUM"] = dicSum[NO_DOCU][1];
                row["AM_DR_SUM_HANGLE"] = D.GetHangleAmt(AM);

                // Only the NSU and 108 server keys fill AM_SUM_TAXVAT and its Hangle column. For
                // other keys both stay DBNull.
                if (D.서버키 == "NSU" || D.서버키 == "108")
                {
                    // Document type "13" subtracts the tax dictionary's debit sum, and "135"
                    // subtracts its credit sum. For example, a debit total of 1100 with a tax-side
                    // value of 100 stores 1000. Any other type stores the plain debit total.
                    if (D.GetString(row["CD_DOCU"]) == "13")
                        row["AM_SUM_TAXVAT"] = dicSum[NO_DOCU][0] - dicSumTax[NO_DOCU][0];
                    else if (D.GetString(row["CD_DOCU"]) == "135")
                        row["AM_SUM_TAXVAT"] = dicSum[NO_DOCU][0] - dicSumTax[NO_DOCU][1];
                    else
                        row["AM_SUM_TAXVAT"] = dicSum[NO_DOCU][0];
                    // The cast reads back the decimal just stored in one of the three branches
                    // above.
                    row["AM_SUM_TAXVAT_HANGLE"] = D.GetHangleAmt((decimal)row["AM_SUM_TAXVAT"]);
                }
                
                // This overwrites NM_PUMM and AM_AMT with the first row Select returns. That row
                // need not be the same line the sorted view supplied in InitGroupData.
                drSource = dtSourceDocu.Select("NO_DOCU = '" + NO_DOCU + "'");
                if (drSource != null && drSource.Length != 0)
                {
                    row["NM_PUMM"] = drSource[0]["NM_PUMM"];
                    row["AM_AMT"] = drSource[0]["AM_AMT"];
                }

                // This is the last step of the loop, so skipping here leaves only NM_PUMM1 to
                // NM_PUMM16 as DBNull for this row.
                if (this.dtSourcePumm == null || this.dtSourcePumm.Rows.Count == 0) continue;

                drSource = this.dtSourcePumm.Select("NO_DOCU = '" + NO_DOCU + "'");
                if (drSource != null && drSource.Length > 0)
                {
                    // Copies all sixteen names from the first matching dtSourcePumm row, so that
                    // table must have columns NM_PUMM1 to NM_PUMM16.
                    for (int i = 1; i <= 16; i++)
                        row["NM_PUMM" + i.ToString()] = drSource[0]["NM_PUMM" + i.ToString()];
                }
            }
        }

        /// <summary>
        /// Runs the per-site post-processing of dtGroup chosen by D.서버키. Server keys not listed do
        /// nothing. The called methods work on the dtGroup left by CreateGroupData, so this must
        /// run after it.
        /// </summary>
        private void 업체별_GROUP()
        {
            switch (D.서버키)
            {
                // NSU runs two routines in this order, so 충청대GROUP sees the columns 남서울GROUP
                // added.
                case "NSU":
                    this.남서울GROUP();
                    this.충청대GROUP();
                    break;
                case "DIT":
                    this.동의과학대GROUP();
                    break;
                case "V2":
                    this.충청대GROUP();
                    break;
                case "KAHP":
                case "KAHP1":
                    this.건강관리협회GROUP();
                    break;
                case "CVNET":
                    this.CVNETGROUP();
                    break;
                case "SBA":
                    this.서울산업통상GROUP();
                    break;
                case "HJS":
                case "HJS1":
                    this.현진스틸GROUP();
                    break;
                case "JSTT":
                    this.정일스톨트GROUP();
                    break;
                case "HWTS":
                case "PAMC":
                    this.한화투자신탁GROUP();
                    break;
                case "CBS":
                case "CBS2":
                case "DZSQL":
                    this.CBS전표GROUP();
                    break;
            }
        }

        #region 업체별그룹
        /// <summary>
        /// Adds a school-year label, budget names and a partner summary to every dtGroup row. The
        /// columns are added without a Contains check, so a second call on the same dtGroup throws
        /// DuplicateNameException.
        /// </summary>
        private void 남서울GROUP()
        {
            dtGroup.Columns.Add("회계년도", typeof(string));
            dtGroup.Columns.Add("NM_BUDGETS", typeof(string));
            
            foreach (DataRow dr in this.DtGroup.Rows)
            {
                // Takes the four characters at index 2 to 5 of NO_DOCU, for example "AB2024000001"
                // gives "2024학년도 " followed by NM_PC. A NO_DOCU shorter than six characters makes
                // Substring throw.
                dr["회계년도"] = D.GetString(dr["NO_DOCU"]).Substring(2, 4) + "학년도 " + D.GetString(dr["NM_PC"]);
                // The budget name text is built by the helper from the source lines and the group
                // row together.
                dr["NM_BUDGETS"] = this._M.GetNmBudgets(dtSourceDocu, dr);

                string NO_DOCU = D.GetString(dr["NO_DOCU"]);

                List<string> Partners = null;

                // Partner names for the document come from GetPartners, and only their count and
                // the first entry are used below.
                Partners = this.GetPartners(NO_DOCU);

                // No partners gives an empty string, and one partner gives its name. Three
                // partners ["A", "B", "C"] give "A 외 2건", the first name followed by the count of
                // the others.
                if (Partners == null || Partners.Count == 0)
                    dr["NM_PARTNER"] = "";
                else if (Partners.Count == 1)
                    dr["NM_PARTNER"] = Partners[0];
                else
                    dr["NM_PARTNER"] = Partners[0] + " 외 " + (Partners.Count - 1) + "건";
            }
        }
        #endregion
        #endregion
    }
}
