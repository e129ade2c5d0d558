/*
 * Builds report-ready DataTables from the shared voucher-line table dtSourceDocu, and in one
 * method from dtSourceTax as well, with each method shaping the data for one printed form. Some
 * methods return a new table: a filtered or sorted copy, or a summary grouped by NO_DOCU. Others
 * add columns to dtSourceDocu, fill them in place and return that same shared table, so their
 * changes stay visible to anything that reads it later. Lookups between the lines of one voucher
 * use DataTable.Select and Compute with filters built from NO_DOCU, and they split lines into
 * TP_DRCR '1' and '2' rows. A few methods also pull extra values through DBHelper, from stored
 * procedures or a direct query, keyed by the current company code and the voucher numbers in
 * _no_docus.
 */
using System;
using System.Data;
using Duzon.Common.Forms;
using Duzon.ERPU;
using static Duzon.ERPU.MA;


namespace account
{
    //사용자 정의 패키지 메소드를 호출해주는 HELPER 입니다.
    public partial class R_FI_DOCU_HELPER
    {
        //callerio(세금계산서) 라벨 출력물용
        internal DataTable callerio_세금계산서용()
        {
            // Works on a copy that holds only current TP_DRCR '1' rows, so the added columns and
            // values never touch dtSourceDocu. Each line of a voucher yields its own output row,
            // and every row carries the voucher-level totals and details from the first '2' line.
            DataTable dt0 = new DataView(dtSourceDocu, "TP_DRCR='1'", string.Empty, DataViewRowState.CurrentRows).ToTable();
            DataRow[] dr1 = null;

            //추가 컬럼 설정
            dt0.Columns.Add("D34", typeof(string));
            dt0.Columns.Add("AM_AMT_SUM", typeof(decimal));
            dt0.Columns.Add("CR_LN_PARTNER", typeof(string));
            dt0.Columns.Add("AM_TAX", typeof(decimal));
            dt0.Columns.Add("ADS", typeof(string));
            dt0.Columns.Add("NO_ACCSEQ", typeof(decimal));
            dt0.Columns.Add("DT_ACCT2", typeof(string));

            decimal AM_AMT_SUM = 0;
            DataRow[] dr2 = null;

            foreach (DataRow dr in dt0.Rows)
            {
                // The total is taken over dt0, which holds only the voucher's '1' rows, and is
                // repeated on each of them. Lines of 100 and 50 under one NO_DOCU both get 150.
                AM_AMT_SUM = D.GetDecimal(dt0.Compute("SUM(AM_AMT)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));
                // dr2 holds the voucher's '2' rows, and dr1 holds its '1' rows with CD_RELATION
                // '30'. Later steps read only the first element of each.
                dr2 = dtSourceDocu.Select("TP_DRCR = '2' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
                dr1 = dtSourceDocu.Select("TP_DRCR = '1' AND CD_RELATION = '30' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");

                //H, D부서 가지고 온다.(임시)
                for (int i = 1; i < 9; i++)
                {
                    // Scans management slots CD_MNG1 through CD_MNG8, and the NM_MNGD slot with
                    // the same number supplies the value. If a later slot has the same code, it
                    // overwrites the earlier one.
                    if (D.GetString(dr["CD_MNG" + i]) == "D34")
                    {
                        dr["D34"] = D.GetString(dr["NM_MNGD" + i]).ToString();
                    }

                    // B22 is taken from the first '2' row rather than from the current line. It is
                    // written to a B22 column that is not added here, so that column must already
                    // exist in dtSourceDocu.
                    if (D.GetString(dr2[0]["CD_MNG" + i]) == "B22")
                    {
                        dr["B22"] = D.GetString(dr2[0]["NM_MNGD" + i]).ToString();
                    }
                }

                // Walking every column and switching on its name fills only the names listed.
                // Cases such as NM_CEO, NM_BANK_PARTNER, NO_DEPOSIT and CR_NM_ACCT take effect
                // only when the source table already has those columns, because they are not added
                // above.
                foreach (DataColumn dc in dt0.Columns)
                {
                    switch (dc.ColumnName)
                    {
                        //결의일자 2자리, 일
                        case "DT_ACCT2":
                            // Takes characters 5–6 and 7–8 of DT_ACCT, so an eight-digit yyyyMMdd
                            // value becomes "MM.dd".
                            dr[dc.ColumnName] = dr["DT_ACCT"].ToString().Substring(4, 2) + "." + dr["DT_ACCT"].ToString().Substring(6, 2);
                            continue;
                        //합계금액
                        case "AM_AMT_SUM":
                            dr[dc.ColumnName] = AM_AMT_SUM;
                            continue;
                        //적요 표시
                        case "ADS":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["DC_ADS1_H"]) + " " + D.GetString(dr2[0]["DC_ADS1_D"]);
                            continue;
                        //거래처
                        case "CR_LN_PARTNER":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["LN_PARTNER"]);
                            continue;
                        case "NM_CEO":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NM_CEO"]);
                            continue;
                        //부가세 금액
                        case "AM_TAX":
                            // Stores the relation-'30' line's amount as text in the decimal
                            // column. When the voucher has no such line, the cell stays DBNull.
                            if (dr1.Length > 0) dr[dc.ColumnName] = D.GetString(dr1[0]["AM_AMT"]);
                            continue;
                        case "NO_ACCSEQ":
                            dr[dc.ColumnName] = Duzon.ERPU.FI.FI.Basic.회계기수(dr["DT_ACCT"].ToString());
                            continue;
                        //은행명
                        case "NM_BANK_PARTNER":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NM_BANK_PARTNER"]);
                            continue;
                        //계좌번호
                        case "NO_DEPOSIT":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NO_DEPOSIT"]);
                            continue;
                        case "CR_NM_ACCT":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["CR_NM_ACCT"]);
                            continue;
                        default:
                            continue;
                    }
                }
            }
            // AcceptChanges commits every edit, so the returned table reports each row as
            // Unchanged.
            dt0.AcceptChanges();
            return dt0;
        }

        

        //callerio(보통예금) 라벨 출력물용
        internal DataTable callerio_세금계산서용2()
        {
            // Does the same per-line shaping as the first label method, plus budget figures
            // fetched for each line from a stored procedure. AM_ACTJAN is added here, while
            // AM_ACTSUM and AM_JSUM are filled only if the source already has those columns.
            DataTable dt0 = new DataView(dtSourceDocu, "TP_DRCR='1'", string.Empty, DataViewRowState.CurrentRows).ToTable();
            DataRow[] dr1 = null;

            //추가 컬럼 설정
            dt0.Columns.Add("D34", typeof(string));
            dt0.Columns.Add("AM_AMT_SUM", typeof(decimal));
            dt0.Columns.Add("CR_LN_PARTNER", typeof(string));
            dt0.Columns.Add("AM_TAX", typeof(decimal));
            dt0.Columns.Add("ADS", typeof(string));
            dt0.Columns.Add("NO_ACCSEQ", typeof(decimal));
            dt0.Columns.Add("DT_ACCT2", typeof(string));
            dt0.Columns.Add("AM_ACTJAN", typeof(decimal));


            object[] o;
            decimal AM_ACTSUM, AM_JSUM, AM_ACTJAN;
            decimal AM_AMT_SUM = 0;
            DataRow[] dr2 = null;
            DataSet resultSet = null;

            foreach (DataRow dr in dt0.Rows)
            {
                // These are reset for each line, so a line without budget codes yields zeros
                // instead of the previous line's figures.
                o = null;
                AM_ACTSUM = 0;
                AM_JSUM = 0;
                AM_ACTJAN = 0;
                
                // The procedure runs only when both CD_BUDGET and CD_BGACCT are non-empty.
                // CD_BIZPLAN may be empty, and DT_ACCT is cut to its first six characters
                // (yyyyMM).
                if (D.GetString(dr["CD_BUDGET"]) != "" && D.GetString(dr["CD_BGACCT"]) != "")
                {
                    o = new object[] { Global.MainFrame.LoginInfo.CompanyCode, D.GetString(dr["CD_BUDGET"]), D.GetString(dr["CD_BIZPLAN"]), D.GetString(dr["CD_BGACCT"]), D.GetString(dr["DT_ACCT"]).Substring(0, 6) };
                    // Expects at least three result tables and reads AM_ACTSUM, AM_JSUM and
                    // AM_ACTJAN from the first row of tables 0, 1 and 2. If one of those tables is
                    // empty, that figure stays zero.
                    resultSet = DBHelper.GetDataSet("UP_FI_Z_MELRINOR_ABUDGET_S", o);

                    if (resultSet.Tables[0].Rows.Count > 0) AM_ACTSUM = D.GetDecimal(resultSet.Tables[0].Rows[0]["AM_ACTSUM"]);
                    if (resultSet.Tables[1].Rows.Count > 0) AM_JSUM = D.GetDecimal(resultSet.Tables[1].Rows[0]["AM_JSUM"]);
                    if (resultSet.Tables[2].Rows.Count > 0) AM_ACTJAN = D.GetDecimal(resultSet.Tables[2].Rows[0]["AM_ACTJAN"]);
                }

                AM_AMT_SUM = D.GetDecimal(dt0.Compute("SUM(AM_AMT)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));
                dr2 = dtSourceDocu.Select("TP_DRCR = '2' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
                dr1 = dtSourceDocu.Select("TP_DRCR = '1' AND CD_RELATION = '30' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");

                //H, D부서 가지고 온다.(임시)
                for (int i = 1; i < 9; i++)
                {
                    if (D.GetString(dr["CD_MNG" + i]) == "D34")
                    {
                        dr["D34"] = D.GetString(dr["NM_MNGD" + i]).ToString();
                    }

                    if (D.GetString(dr2[0]["CD_MNG" + i]) == "B22")
                    {
                        dr["B22"] = D.GetString(dr2[0]["NM_MNGD" + i]).ToString();
                    }
                }

                foreach (DataColumn dc in dt0.Columns)
                {
                    switch (dc.ColumnName)
                    {
                        //결의일자 2자리, 일
                        case "DT_ACCT2":
                            dr[dc.ColumnName] = dr["DT_ACCT"].ToString().Substring(4, 2) + "." + dr["DT_ACCT"].ToString().Substring(6, 2);
                            continue;
                        //합계금액
                        case "AM_AMT_SUM":
                            dr[dc.ColumnName] = AM_AMT_SUM;
                            continue;
                        //적요 표시
                        case "ADS":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["DC_ADS1_H"]) + " " + D.GetString(dr2[0]["DC_ADS1_D"]);
                            continue;
                        //거래처
                        case "CR_LN_PARTNER":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["LN_PARTNER"]);
                            continue;
                        case "NM_CEO":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NM_CEO"]);
                            continue;
                        //부가세 금액
                        case "AM_TAX":
                            if (dr1.Length > 0) dr[dc.ColumnName] = D.GetString(dr1[0]["AM_AMT"]);
                            continue;
                        case "NO_ACCSEQ":
                            dr[dc.ColumnName] = Duzon.ERPU.FI.FI.Basic.회계기수(dr["DT_ACCT"].ToString());
                            continue;
                        //은행명
                        case "NM_BANK_PARTNER":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NM_BANK_PARTNER"]);
                            continue;
                        //계좌번호
                        case "NO_DEPOSIT":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NO_DEPOSIT"]);
                            continue;
                        case "CR_NM_ACCT":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["CR_NM_ACCT"]);
                            continue;
                        case "AM_ACTSUM":
                            dr[dc.ColumnName] = AM_ACTSUM;
                            continue;
                        case "AM_JSUM":
                            // Subtracts the voucher's own '1' total from the fetched figure. With
                            // AM_JSUM 600 and AM_AMT_SUM 150 the cell gets 450, and a line without
                            // budget codes gets -150.
                            dr[dc.ColumnName] = AM_JSUM - AM_AMT_SUM;
                            continue;
                        case "AM_ACTJAN":
                            // Uses the fetched AM_JSUM, not the reduced value above, so AM_ACTSUM
                            // 1000 and AM_JSUM 600 give 400, whatever the procedure returned as
                            // AM_ACTJAN.
                            dr[dc.ColumnName] = AM_ACTSUM - AM_JSUM;
                            continue;
                        default:
                            continue;
                    }
                }
            }
            dt0.AcceptChanges();
            return dt0;
        }

	        
	        
	        //callerio(보통예금out) 라벨 출력물용
        internal DataTable callerio_세금계산서용3()
        {
            // A variant of the budget label that calls no procedure: AM_ACTSUM and AM_JSUM are
            // read from the source rows themselves. AM_JSUM_COPY keeps the unreduced AM_JSUM
            // beside the adjusted one.
            DataTable dt0 = new DataView(dtSourceDocu, "TP_DRCR='1'", string.Empty, DataViewRowState.CurrentRows).ToTable();
            DataRow[] dr1 = null;

            //추가 컬럼 설정
            dt0.Columns.Add("D34", typeof(string));
            dt0.Columns.Add("AM_AMT_SUM", typeof(decimal));
            dt0.Columns.Add("CR_LN_PARTNER", typeof(string));
            dt0.Columns.Add("AM_TAX", typeof(decimal));
            dt0.Columns.Add("ADS", typeof(string));
            dt0.Columns.Add("NO_ACCSEQ", typeof(decimal));
            dt0.Columns.Add("DT_ACCT2", typeof(string));
            dt0.Columns.Add("AM_ACTJAN", typeof(decimal));

            dt0.Columns.Add("AM_JSUM_COPY", typeof(decimal));


            decimal AM_AMT_SUM = 0, AM_ACTSUM, AM_JSUM;
            DataRow[] dr2 = null;

            foreach (DataRow dr in dt0.Rows)
            {
                AM_AMT_SUM = D.GetDecimal(dt0.Compute("SUM(AM_AMT)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));
                // MAX over the voucher's '1' rows in dt0 gives one figure per voucher even when
                // only some of its lines carry a value.
                AM_ACTSUM = D.GetDecimal(dt0.Compute("MAX(AM_ACTSUM)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));
                AM_JSUM = D.GetDecimal(dt0.Compute("MAX(AM_JSUM)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));
                
                dr2 = dtSourceDocu.Select("TP_DRCR = '2' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");
                dr1 = dtSourceDocu.Select("TP_DRCR = '1' AND CD_RELATION = '30' AND NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'");

                //H, D부서 가지고 온다.(임시)
                for (int i = 1; i < 9; i++)
                {
                    if (D.GetString(dr["CD_MNG" + i]) == "D34")
                    {
                        dr["D34"] = D.GetString(dr["NM_MNGD" + i]).ToString();
                    }

                    if (D.GetString(dr2[0]["CD_MNG" + i]) == "B22")
                    {
                        dr["B22"] = D.GetString(dr2[0]["NM_MNGD" + i]).ToString();
                    }
                }

                foreach (DataColumn dc in dt0.Columns)
                {
                    switch (dc.ColumnName)
                    {
                        //결의일자 2자리, 일
                        case "DT_ACCT2":
                            dr[dc.ColumnName] = dr["DT_ACCT"].ToString().Substring(4, 2) + "." + dr["DT_ACCT"].ToString().Substring(6, 2);
                            continue;
                        //합계금액
                        case "AM_AMT_SUM":
                            dr[dc.ColumnName] = AM_AMT_SUM;
                            continue;
                        //적요 표시
                        case "ADS":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["DC_ADS1_H"]) + " " + D.GetString(dr2[0]["DC_ADS1_D"]);
                            continue;
                        //거래처
                        case "CR_LN_PARTNER":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["LN_PARTNER"]);
                            continue;
                        case "NM_CEO":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NM_CEO"]);
                            continue;
                        //부가세 금액
                        case "AM_TAX":
                            if (dr1.Length > 0) dr[dc.ColumnName] = D.GetString(dr1[0]["AM_AMT"]);
                            continue;
                        case "NO_ACCSEQ":
                            dr[dc.ColumnName] = Duzon.ERPU.FI.FI.Basic.회계기수(dr["DT_ACCT"].ToString());
                            continue;
                        //은행명
                        case "NM_BANK_PARTNER":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NM_BANK_PARTNER"]);
                            continue;
                        //계좌번호
                        case "NO_DEPOSIT":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["NO_DEPOSIT"]);
                            continue;
                        case "CR_NM_ACCT":
                            dr[dc.ColumnName] = D.GetString(dr2[0]["CR_NM_ACCT"]);
                            continue;
                        case "AM_ACTSUM":
                            // A zero AM_ACTSUM forces AM_ACTSUM, AM_JSUM and AM_ACTJAN to zero.
                            // Otherwise, with AM_ACTSUM 1000, AM_JSUM 600 and AM_AMT_SUM 150, the
                            // row gets 1000, 450 and 400, and AM_JSUM_COPY holds 600.
                            if (AM_ACTSUM == 0)
                            {
                                dr[dc.ColumnName] = 0;
                                continue;
                            }
                            dr[dc.ColumnName] = AM_ACTSUM;
                            continue;
                        case "AM_JSUM_COPY":
                            dr[dc.ColumnName] = AM_JSUM;
                            continue;
                        case "AM_JSUM":
                            if (AM_ACTSUM == 0)
                            {
                                dr[dc.ColumnName] = 0;
                                continue;
                            }
                            dr[dc.ColumnName] = AM_JSUM - AM_AMT_SUM;
                            continue;
                        case "AM_ACTJAN":
                            if (AM_ACTSUM == 0)
                            {
                                dr[dc.ColumnName] = 0;
                                continue;
                            }
                            dr[dc.ColumnName] = AM_ACTSUM - AM_JSUM;
                            continue;
                        default:
                            continue;
                    }
                }
            }
            dt0.AcceptChanges();
            return dt0;
        }
	        
	        
  
        //fenteno 지출결의서 (환경설정)
        internal DataTable fenteno_지출결의서()
        {
            // Splits C15 into bank-name and account-number columns added to dtSourceDocu itself.
            // It then builds a new table with one row per distinct combination of voucher,
            // evidence type, partner and bank.
            if(!dtSourceDocu.Columns.Contains("C15_NM_BANK"))
            {
                dtSourceDocu.Columns.Add("C15_NM_BANK");
            }

            if (!dtSourceDocu.Columns.Contains("C15_NO_DEPOSIT"))
            {
                dtSourceDocu.Columns.Add("C15_NO_DEPOSIT");
            }
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                if (dr["C15"].ToString() != string.Empty)
                {
                    // Empty pieces are dropped before indexing. "BankA/123-45" gives bank "BankA"
                    // and number "123-45", "BankA" alone gives an empty number, and "/123-45" puts
                    // "123-45" in the bank column.
                    string[] bankInfo = dr["C15"].ToString().Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    dr["C15_NM_BANK"] = bankInfo[0];
                    dr["C15_NO_DEPOSIT"] = bankInfo.Length > 1 ? bankInfo[1] : "";
                }
                else
                {
                    dr["C15_NM_BANK"] = "";
                    dr["C15_NO_DEPOSIT"] = "";
                }
            }

            string filter = "";

            //전표번호별 증방에서 거래처별로 같은 값을 모아 중복을 제거한 테이블 선언
            DataTable dtGroup = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU", "TP_EVIDENCE", "CD_PARTNER", "LN_PARTNER","C15_NM_BANK", "C15_NO_DEPOSIT");
            DataTable dtResult = new DataTable();

            dtResult.Columns.Add("NM_DOCU", typeof(string));
            dtResult.Columns.Add("NM_DEPT", typeof(string));
            dtResult.Columns.Add("DT_ACCT", typeof(string));
            dtResult.Columns.Add("NO_DOCU", typeof(string));
            dtResult.Columns.Add("NM_PUMM", typeof(string));
            dtResult.Columns.Add("NM_NOTE", typeof(string));
            dtResult.Columns.Add("AM_AMT", typeof(decimal));
            dtResult.Columns.Add("AM_DR_SUM", typeof(decimal));
            dtResult.Columns.Add("TP_EVIDENCE", typeof(string));
            dtResult.Columns.Add("CD_PARTNER", typeof(string));
            dtResult.Columns.Add("LN_PARTNER", typeof(string));
            dtResult.Columns.Add("C15_NM_BANK", typeof(string));
            dtResult.Columns.Add("C15_NO_DEPOSIT", typeof(string));
            dtResult.Columns.Add("COUNT", typeof(string));

            //AM_AMT 는 같은 거래처를 더해주고 AM_DP_SUM 은 같은 전표라면 더해준다
            foreach (DataRow dr in dtGroup.Rows)
            {
                // Matches the group's '1' lines with non-zero AM_AMT. Because of the IS NOT NULL
                // test, a group whose TP_EVIDENCE is null gets no output row.
                filter = "TP_DRCR = '1' AND NO_DOCU = '" + dr["NO_DOCU"]
                + "' AND TP_EVIDENCE IS NOT NULL AND TP_EVIDENCE = '" + dr["TP_EVIDENCE"] 
                + "' AND CD_PARTNER = '" + dr["CD_PARTNER"] 
                + "' AND C15_NM_BANK = '" + dr["C15_NM_BANK"] 
                + "' AND C15_NO_DEPOSIT = '" + dr["C15_NO_DEPOSIT"]
                + "' AND AM_AMT <> 0 ";

                DataRow[] tmp = dtSourceDocu.Select(filter, string.Empty);
                if (tmp.Length > 0)
                {
                    DataRow drNew = dtResult.NewRow();
                    foreach (DataColumn dh in dtResult.Columns)
                    {
                        // Only columns also present in dtSourceDocu are filled. AM_DR_SUM is
                        // computed only if the source has an AM_DR_SUM column, and columns such as
                        // NM_DEPT or NM_PUMM stay DBNull when the source lacks them.
                        if (dtSourceDocu.Columns.Contains(dh.ColumnName))
                        {
                            switch (dh.ColumnName)
                            {
                                case "AM_DR_SUM":
                                    // Sums AM_DR over every line of the voucher, ignoring the
                                    // group filter, so all groups of one voucher show the same
                                    // figure.
                                    drNew["AM_DR_SUM"] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", "NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"));
                                    break;
                                case "AM_AMT":
                                    // Sums AM_AMT over only this group's matching lines. The text
                                    // columns come from the first match.
                                    drNew["AM_AMT"] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_AMT)", filter));
                                    break;
                                default:
                                    drNew[dh.ColumnName] = D.GetString(tmp[0][dh.ColumnName]);
                                    break;
                            }

                        }
                        // COUNT records how many source lines were merged into this row, and it is
                        // stored as text.
                        drNew["COUNT"] = tmp.Length;
                    }
                    dtResult.Rows.Add(drNew);

                }
            }

            return dtResult;
        }

        internal DataTable 한국카카오_지출결의서분개내역()
        {
            // Produces one row per distinct NO_DOCU and CD_ACCT pair across both TP_DRCR sides,
            // summing AM_DR and AM_CR over that pair's lines with non-zero AM_AMT. A pair whose
            // lines all have zero AM_AMT produces no row.
            DataTable dtResult = new DataTable();

            dtResult.Columns.Add("NM_DOCU", typeof(string));
            dtResult.Columns.Add("NM_DEPT", typeof(string));
            dtResult.Columns.Add("DT_ACCT", typeof(string));
            dtResult.Columns.Add("NO_DOCU", typeof(string));
            dtResult.Columns.Add("NM_PUMM", typeof(string));
            dtResult.Columns.Add("NM_NOTE", typeof(string));
            dtResult.Columns.Add("AM_DR_SUM", typeof(decimal));
            dtResult.Columns.Add("AM_DR", typeof(decimal));
            dtResult.Columns.Add("AM_CR", typeof(decimal));
            dtResult.Columns.Add("CD_ACCT", typeof(string));
            dtResult.Columns.Add("NM_ACCT", typeof(string));
            DataTable dtGroup = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU","CD_ACCT");


            string filter = "";

            foreach (DataRow dr in dtGroup.Rows)
            {

                filter = "NO_DOCU = '" + dr["NO_DOCU"]
                + "' AND CD_ACCT = '" + dr["CD_ACCT"]
                + "' AND AM_AMT <> 0 ";

                DataRow[] tmp = dtSourceDocu.Select(filter, string.Empty);

                if (tmp.Length > 0)
                {
                    DataRow drNew = dtResult.NewRow();
                    foreach (DataColumn dh in dtResult.Columns)
                    {
                        // As in the previous summary, only columns present in dtSourceDocu are
                        // filled. Here AM_DR_SUM falls to the default branch, so it is copied from
                        // the first matching line rather than summed.
                        if (dtSourceDocu.Columns.Contains(dh.ColumnName))
                        {
                            switch (dh.ColumnName)
                            {
                                case "AM_DR":
                                    // For example, two lines on one account in one voucher with
                                    // AM_DR 30 and 20 give a single output row with AM_DR 50.
                                    drNew["AM_DR"] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_DR)", filter));
                                    break;
                                case "AM_CR":
                                    drNew["AM_CR"] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_CR)", filter));
                                    break;
                                default:
                                    drNew[dh.ColumnName] = D.GetString(tmp[0][dh.ColumnName]);
                                    break;

                            }

                        }
                    }
                    dtResult.Rows.Add(drNew);

                }
            }

            return dtResult;
        }

        //callerio(환입결의서) 라벨 출력물용
        internal DataTable 하이자산운용_환입결의서()
        {
            // Builds one output row per voucher that has at least one '1' line with positive
            // AM_AMT. Vouchers without such a line are skipped.
            DataTable dt = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU");
            DataTable dt0 = new DataTable();
            DataRow row;
            DataRow[] dr;

            dt0.Columns.Add("NM_DEPT", typeof(string));
            dt0.Columns.Add("NO_ACCSEQ", typeof(string));
            dt0.Columns.Add("NO_DOCU", typeof(string));
            dt0.Columns.Add("DT_ACCT", typeof(string));
            dt0.Columns.Add("D34", typeof(string));
            dt0.Columns.Add("AM_AMT_SUM", typeof(decimal));
            dt0.Columns.Add("NM_PUMM", typeof(string));
            dt0.Columns.Add("NM_NOTE", typeof(string));

			foreach (DataRow  dr0 in dt.Rows)
			{
				row = dt0.NewRow();
				
				// Sorting by NO_DOLINE makes dr[0] the lowest-numbered qualifying line, and that
				// line supplies every column copied straight from the source.
				dr  = dtSourceDocu.Select("TP_DRCR = '1' AND AM_AMT > 0 AND NO_DOCU = '" + D.GetString(dr0["NO_DOCU"]) + "'" , "NO_DOLINE");
				if(dr == null || dr.Length == 0)	continue;
				
				foreach(DataColumn dc in dt0.Columns)
				{
					if (dtSourceDocu.Columns.Contains(dc.ColumnName))
					{
						row[dc.ColumnName] = dr[0][dc.ColumnName];
					}
					else
					{
                        // These two apply only when the source lacks NO_ACCSEQ or AM_AMT_SUM.
                        // NO_ACCSEQ then comes from NO_ACCT, and AM_AMT_SUM totals the positive
                        // '1' amounts, so 70 and 30 give 100.
                        if (dc.ColumnName == "NO_ACCSEQ") row["NO_ACCSEQ"] = D.GetString(dr[0]["NO_ACCT"]);
                        if (dc.ColumnName == "AM_AMT_SUM") row["AM_AMT_SUM"] = D.GetDecimal(dtSourceDocu.Compute("SUM(AM_AMT)", "TP_DRCR = '1' AND AM_AMT > 0 AND NO_DOCU = '" + D.GetString(dr0["NO_DOCU"]) + "'"));
					}
					
				}
				
				// If D34 was not copied from the source, the lines are tried in NO_DOLINE order
				// and the first non-empty GetNMMNG result for code D34 is kept.
				foreach (DataRow _dr in dr)
				{
					if (object.Equals(D.GetString(row["D34"]), string.Empty))
					{
						row["D34"] = GetNMMNG(_dr, "D34");
					}
				}
				
				dt0.Rows.Add(row);
			}
            return dt0;
        }

        //fentario 외주비증방 라벨 출력물용
        internal DataTable fentario()
        {
            // Collapses the distinct NM_CC values into one summary string and writes it into every
            // row of dtSourceDocu in place. An empty source is returned unchanged.
            DataTable 테이블 = dtSourceDocu.DefaultView.ToTable(true, "NM_CC");
            string 외주처;

            if (테이블 == null || 테이블.Rows.Count == 0) return dtSourceDocu;

            외주처 = string.Empty;
            if (테이블 != null && 테이블.Rows.Count > 3)
            {
                // With more than three distinct names, only the first three are kept, plus a " 외"
                // suffix: A, B, C and D become " A B C 외". With three or fewer, all are listed,
                // such as " A B". Each name is preceded by a space, so the text starts with one.
                for (int i = 0; i < 3; i++)
                {
                    외주처 = 외주처 + " " + 테이블.Rows[i]["NM_CC"].ToString();
                }

                외주처 += " 외";
            }
            else
            {
                foreach (DataRow dr in 테이블.Rows)
                {
                    외주처 = 외주처 + " " + dr["NM_CC"].ToString();
                }
            }

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                dr["NM_CC"] = 외주처;
            }

            return dtSourceDocu;
        }

        //pelrero 유류비 증빙방 라벨 출력물용
        internal DataTable 한국룬드벡()
        {

            // Passes each row of dtSourceDocu, together with the whole table and _dtGwDocuLink, to
            // _M.MegerGwDocuLink. It then returns that same table, so any change the call makes
            // stays on the shared table.
            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                _M.MegerGwDocuLink(dtSourceDocu, _dtGwDocuLink, dr);
            }

            return dtSourceDocu;
        }

        //telterex(GW용) 증빙용 라벨 출력물용
        internal DataTable 현대머티리얼()
        {
            // Adds D12, C04 and B06 to dtSourceDocu and fills each one from GetNMMNG, using the
            // column name as the code. Columns.Add rejects a name that already exists, so the
            // table must not carry these columns yet.
            dtSourceDocu.Columns.Add("D12", typeof(string));
            dtSourceDocu.Columns.Add("C04", typeof(string));
            dtSourceDocu.Columns.Add("B06", typeof(string));

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                // Every column is visited, but only the three added names reach GetNMMNG; all
                // others fall through to continue.
                foreach (DataColumn dc in dtSourceDocu.Columns)
                {
                    switch (dc.ColumnName)
                    {
                        case "B06":
                        case "D12":
                        case "C04":
                            dr[dc.ColumnName] = GetNMMNG(dr, dc.ColumnName);
                            break;
                        default:
                            continue;
                    }

                }
            }
            return dtSourceDocu;
        }

        //ixlabex 라벨 출력물용
        internal DataTable 케이지비택배()
        {
            // For each voucher, copies the first non-empty NM_BIZAREA found among its lines onto
            // all of its lines, so blank lines inherit it. A voucher with no non-empty value is
            // left as it is.
            DataTable dt = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU");
            string bizarea = string.Empty;
            DataRow[] dr, dr1;


            foreach (DataRow dr0 in dt.Rows)
            {
                dr = dtSourceDocu.Select("NO_DOCU ='" + dr0["NO_DOCU"] + "'");
                dr1 = dtSourceDocu.Select("NO_DOCU ='" + dr0["NO_DOCU"] + "' AND NM_BIZAREA <> '' AND NM_BIZAREA IS NOT NULL");

                if (dr1 != null && dr1.Length > 0)
                    bizarea = dr1[0]["NM_BIZAREA"].ToString();
                else
                    bizarea = string.Empty;

                if (!bizarea.Equals(string.Empty))
                {
                    foreach (DataRow _dr in dr)
                    {
                        _dr["NM_BIZAREA"] = bizarea;
                    }
                }

            }

            // Commits the edits on the shared dtSourceDocu, so the rows read as Unchanged
            // afterwards.
            dtSourceDocu.AcceptChanges();
            return dtSourceDocu;

        }

        //ralrazo 라벨 출력물용
        internal DataTable 서부자료()
        {
            DataTable dt0 = dtSourceDocu.DefaultView.ToTable(true, "NO_DOCU");
            // Returns a new copy of the current rows sorted by NO_ACCT, leaving dtSourceDocu as it
            // was.
            DataTable dt1 = new DataView(dtSourceDocu, "", "NO_ACCT", DataViewRowState.CurrentRows).ToTable();

            return dt1;
        }

		public DataTable 에스케이텔레시스() 
		{
			// Merges tax columns into dtSourceDocu by NO_DOCU. Each dtSourceTax column missing
			// from the source is added as a string column. Every line then receives that column's
			// value from each tax row with the same NO_DOCU, so when several tax rows match, the
			// last one wins. NO_DOCU itself is never overwritten.
			foreach(DataColumn dc in dtSourceTax.Columns)
			{
				if(!dtSourceDocu.Columns.Contains(dc.ColumnName))
					dtSourceDocu.Columns.Add(dc.ColumnName,typeof(System.String));

				foreach(DataRow dr in dtSourceDocu.Rows)
				{
					foreach(DataRow dr2 in dtSourceTax.Select("NO_DOCU = '" + D.GetString(dr["NO_DOCU"]) + "'"))
					{
						if(dc.ColumnName=="NO_DOCU")
							continue;

                        dr[dc.ColumnName] = dr2[dc.ColumnName];
					}
				}
			}
			
			if(!dtSourceDocu.Columns.Contains("NO_RECE"))
				dtSourceDocu.Columns.Add("NO_RECE",typeof(System.String));

            string items = string.Empty;
            // Puts a pipe after each voucher number, so A and B give "A|B|". The procedure
            // receives this list together with the company code.
            for (int i = 0; i < _no_docus.Length; i++)
            {
                items = items + D.GetString(_no_docus[i]) + "|";
            }

            object[] p = new object[] { Login.회사코드, items };
			DataTable dt = DBHelper.GetDataTable("UP_FI_Z_VALRIZO_DOCU_PRINT", p);
			// Keying the result by NO_DOCU lets Rows.Find look up each line's voucher. Setting
			// this key throws if the result holds a NO_DOCU more than once.
			dt.PrimaryKey = new DataColumn[] {dt.Columns["NO_DOCU"]};

			foreach(DataRow dr in dtSourceDocu.Rows )
			{

                string NO_MDOCU = D.GetString(dr["NO_MODULE"]);
                // Clears NO_MDOCU on every line whose NO_MODULE is not 110, 130 or 210, so only
                // those modules keep it.
                if (D.GetString(dr["NO_MODULE"]) != "110" && D.GetString(dr["NO_MODULE"]) != "130" && D.GetString(dr["NO_MODULE"]) != "210")
                {
                    dr["NO_MDOCU"] = "";
                }
                DataRow targetDr =  dt.Rows.Find(D.GetString(dr["NO_DOCU"]));
				// A line whose voucher is absent from the procedure result keeps its current
				// NO_RECE, which is DBNull when the column was just added.
				if(targetDr==null)
					continue;

				dr["NO_RECE"] =  targetDr["NO_RECE"];
			}
			return dtSourceDocu;
		}

        //eldenex(GW때문임)
        internal DataTable 하이호금속()
        {
            // Returns a new copy of the current rows ordered by DT_ACCT, then by NO_ACCT.
            DataTable newTable = new DataView(dtSourceDocu, "", "DT_ACCT, NO_ACCT", DataViewRowState.CurrentRows).ToTable();

            return newTable;
        }

        //LANBEVAN2
        internal DataTable 에스케이텔레시스2()
        {

            // Keeps only TP_DRCR '2' lines on the seven listed CD_ACCT codes, in ascending NO_DOCU
            // order, in a new table.
            DataTable newTable = new DataView(dtSourceDocu, "CD_ACCT IN ('201000', '201001', '201002','200000', '200003','200103', '202200' )  AND TP_DRCR = '2'", "NO_DOCU ASC", DataViewRowState.CurrentRows).ToTable();

            return newTable;
        }


        internal DataTable 히오키()
        {
            // Sets TP_EVIDENCE on each line of dtSourceDocu to the NM_SYSDEF name held in
            // DZSN_MA_CODEDTL for field FI_F000105 under the current company. Lines are matched by
            // NO_DOCU and NO_DOLINE.
            string items = string.Empty;
            for (int i = 0; i < _no_docus.Length; i++)
            {
                items = items + D.GetString(_no_docus[i]) + "|";
            }

            // Single quotes are doubled so that the company code and the pipe-joined voucher list
            // can sit inside the SQL string literals below.
            string companyCode = D.GetString(Login.회사코드).Replace("'", "''");
            items = items.Replace("'", "''");

            // The IN clause limits the query to the lines of the listed vouchers. When a line's
            // evidence code has no matching code-table row, the scalar subquery returns NULL for
            // its TP_EVIDENCE.
            DataTable dtTp_evidence = DBHelper.GetDataTable("SELECT NO_DOCU, NO_DOLINE," +
                                                            "(SELECT NM_SYSDEF FROM DZSN_MA_CODEDTL WHERE CD_FIELD='FI_F000105' AND CD_SYSDEF = D.TP_EVIDENCE AND CD_COMPANY= '"+companyCode+"') TP_EVIDENCE " +
                                                            " FROM FI_DOCU D WHERE CD_COMPANY ='"+companyCode+"' AND D.NO_DOCU IN (SELECT CD_STR FROM GETTABLEFROMSPLIT('"+items+"'))");

            // The composite key lets Rows.Find locate a line by voucher number and line number,
            // and the lookup below passes both as strings.
            dtTp_evidence.PrimaryKey = new DataColumn[] { dtTp_evidence.Columns["NO_DOCU"], dtTp_evidence.Columns["NO_DOLINE"] };
            
            if (!dtSourceDocu.Columns.Contains("TP_EVIDENCE")) dtSourceDocu.Columns.Add("TP_EVIDENCE", typeof(string));

            foreach (DataRow dr in dtSourceDocu.Rows)
            {
                object[] keys = new object[] { D.GetString(dr["NO_DOCU"]), D.GetString(dr["NO_DOLINE"]) };
                DataRow targetDr = dtTp_evidence.Rows.Find(keys);

                // Lines that the query did not return keep their existing TP_EVIDENCE.
                if (targetDr == null)
                    continue;
                dr["TP_EVIDENCE"] = targetDr["TP_EVIDENCE"];
            }
            // Commits the filled values on the shared table before returning it.
            dtSourceDocu.AcceptChanges();

            return dtSourceDocu;
        }

    }
}
