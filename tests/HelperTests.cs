/*
 * Builds R_FI_DOCU_HELPER on the example database and checks the tables it shapes for one customer
 * or form at a time. A test first edits rows of UP_FI_DOCU_PRINT_NEW in DBHelper.Data through Line
 * and sets D.서버키 through Helper, both before the helper is constructed. It then calls one shaping
 * method, such as 하츠4() or KRCC전용DRF(), on the built helper. Expected numbers come from the two
 * example vouchers: the first balances at 11,000,000 over three lines, and the second at 500,000
 * over three lines.
 */
using System;
using System.Data;
using System.Linq;
using Duzon.ERPU;
using NUnit.Framework;

namespace account
{
    [TestFixture]
    public class HelperTests : OnExampleDatabase
    {
        const string 첫전표 = "FI2026120100001", 둘째전표 = "FI2026120500001";

        /// <summary>
        /// A null server key leaves D.서버키 as it is. With no numbers given, both example vouchers
        /// are loaded.
        /// </summary>
        static R_FI_DOCU_HELPER Helper(string 서버키 = null, params string[] 전표번호)
        {
            if (서버키 != null) D.서버키 = 서버키;
            return new R_FI_DOCU_HELPER("1000", 전표번호.Length > 0 ? 전표번호 : new[] { 첫전표, 둘째전표 });
        }

        /// <summary>a line of a voucher as the database holds it, to change for one test</summary>
        static DataRow Line(string 전표, int 행)
        {
            // Returns the database row itself, so an edit reaches the helper only if it is made
            // before the helper is built. A voucher or line that does not exist makes the [0]
            // index throw.
            return DBHelper.Data.Tables["UP_FI_DOCU_PRINT_NEW"].Select("NO_DOCU = '" + 전표 + "' AND NO_DOLINE = " + 행)[0];
        }

        static DataRow[] Rows(DataTable table, string 전표)
        {
            return table.Select("NO_DOCU = '" + 전표 + "'");
        }

        [Test]
        public void LoadsAndShapesTheVouchersAskedFor()
        {
            var helper = Helper();

            DataTable docu = helper.DtSourceDocu;
            CollectionAssert.AreEquivalent(new[] { 첫전표, 둘째전표 }, docu.Rows.Cast<DataRow>().Select(r => D.GetString(r["NO_DOCU"])).Distinct());
            Assert.AreEqual(6, docu.Rows.Count);
            foreach (string column in new[] { "A06", "YY", "MM", "DD", "COUNT" })
                Assert.IsTrue(docu.Columns.Contains(column), column);
            Assert.AreEqual("(주)한빛상사", D.GetString(docu.Select("NO_DOCU = '" + 첫전표 + "' AND NO_DOLINE = 1")[0]["A06"]));

            DataRow[] group = helper.DtGroup.Select("", "NO_DOCU");
            Assert.AreEqual(2, group.Length);
            Assert.AreEqual(11000000m, group[0]["AM_DR_SUM"]);
            Assert.AreEqual(11000000m, group[0]["AM_CR_SUM"]);
            Assert.AreEqual("일천일백만원정", group[0]["AM_DR_SUM_HANGLE"]);
            Assert.AreEqual(500000m, group[1]["AM_CR_SUM"]);
            Assert.AreEqual("오십만원정", group[1]["AM_DR_SUM_HANGLE"]);

            CollectionAssert.IsSubsetOf(new[] { "(주)한빛상사", "(주)바른유통" }, helper.DtPartners.Rows.Cast<DataRow>().Select(r => D.GetString(r["LN_PARTNER"])));
            Assert.AreEqual("신한은행", D.GetString(helper.DtPartners.Select("NO_DOCU = '" + 둘째전표 + "'")[0]["NM_PARTBANK"]));
        }

        [Test]
        public void AsksForAHundredVouchersACall()
        {
            // The 101 numbers must go out in two calls. The first call carries numbers 1 to 100,
            // each followed by "|", and the second starts with number 101.
            string[] 전표번호 = Enumerable.Range(1, 101).Select(i => "FI20261201" + i.ToString("00000")).ToArray();
            Helper(null, 전표번호);

            string[] calls = DBHelper.Calls.Where(c => c.StartsWith("UP_FI_DOCU_PRINT_NEW(")).ToArray();
            Assert.AreEqual(2, calls.Length);
            StringAssert.EndsWith("FI2026120100100|, KGAAP, KR)", calls[0]);
            StringAssert.Contains("(1000, 1000, FI2026120100101|, ", calls[1]);
        }

        [Test]
        public void SplitsDebitAndCreditLines()
        {
            var helper = Helper();

            CollectionAssert.AreEqual(new[] { "외상매출금", "복리후생비", "소모품비" }, helper.DtDr.Rows.Cast<DataRow>().Select(r => D.GetString(r["DR_NAME"])));
            CollectionAssert.AreEqual(new[] { "제품매출", "부가세예수금", "미지급금" }, helper.DtCr.Rows.Cast<DataRow>().Select(r => D.GetString(r["CR_NAME"])));
            // The second credit row is the first voucher's 부가세예수금 line. Its CR_SUM is expected to
            // be 11,000,000, the same as that voucher's credit total in DtGroup.
            Assert.AreEqual(11000000m, D.GetDecimal(helper.DtCr.Rows[1]["CR_SUM"]));
        }

        [Test]
        public void GathersNotesAndItemsPerVoucher()
        {
            var helper = Helper();

            // Results are keyed by voucher number. Argument 1 asks for debit notes and 2 for
            // credit notes, in line order.
            var 차변적요 = helper.GetNmNotes(1);
            CollectionAssert.AreEqual(new[] { "직원 간식 구입", "사무용품 구입" }, 차변적요[둘째전표]);
            var 대변적요 = helper.GetNmNotes(2);
            Assert.AreEqual(2, 대변적요[첫전표].Count);
            CollectionAssert.AreEqual(new[] { "(주)바른유통" }, helper.GetParam(2, "A06")[둘째전표]);
        }

        [Test]
        public void ShapesPerServerKey()
        {
            Assert.IsFalse(Helper().DtSourceDocu.Columns.Contains("SEQ_NUM"));

            DataTable docu = Helper("JH").DtSourceDocu;
            CollectionAssert.AreEqual(Enumerable.Repeat("1/1", 6), docu.Rows.Cast<DataRow>().Select(r => D.GetString(r["SEQ_NUM"])));
        }

        [Test]
        public void MarksThePurchaseRequestOfEachVoucherUnderYTN()
        {
            DataTable docu = Helper("YTN").DtSourceDocu;
            CollectionAssert.AreEquivalent(new[] { "PU2026-1128(2026-11-28)", "PU2026-1203(2026-12-03)" }, docu.Rows.Cast<DataRow>().Select(r => D.GetString(r["NO_PUMM"])).Distinct());
            Assert.AreEqual("영업팀", D.GetString(docu.Select("NO_DOCU = '" + 첫전표 + "'")[0]["NM_PUMMDEPT"]));
        }

        [Test]
        public void SummarisesManagementItemsAndTaxInvoiceUnderDOMINO2()
        {
            DataRow vat = Helper("DOMINO2", 첫전표).DtSourceDocu.Select("NO_DOLINE = 3")[0];

            Assert.AreEqual("사업자등록번호 [0001] 공급가액[10,000,000] [일반] [종이] ", vat["DOMINO_TAX"]);
            Assert.AreEqual("거래처[(주)한빛상사] 공급가액[10,000,000] ", vat["DOMINO_MNGD"]);
        }

        [Test]
        public void NamesTheSaleAndSalespersonBehindAReceivable()
        {
            DataRow 외상매출금 = Helper(null, 첫전표, 둘째전표).하츠1().Rows.Cast<DataRow>().Single();

            Assert.AreEqual("국내매출", 외상매출금["NM_SO"]);
            Assert.AreEqual("이판매", 외상매출금["NM_KOR"]);
        }

        [Test]
        public void GivesEachTransferItsOwnDepositAccountOnHaatz4()
        {
            Line(첫전표, 1)["CD_ACCT"] = "20100";
            Line(첫전표, 1)["CD_ACTYPE"] = "40";
            Line(둘째전표, 3)["CD_ACCT"] = "20100";
            Line(둘째전표, 3)["CD_ACTYPE"] = "40";
            DataTable haatz = Helper().하츠4();

            Assert.AreEqual("(주)한빛상사", Rows(haatz, 첫전표)[0]["계좌번호"]);
            Assert.AreEqual("(주)바른유통", Rows(haatz, 둘째전표)[0]["계좌번호"]);
        }

        [Test]
        public void KeepsTheBankAndDocumentNameTheCodesDoNotGiveUnderSHHDS()
        {
            // The bank name is expected to stay when item 2 is A08 and a card number is present.
            // Document code 99 is expected to yield 지출결의.
            Line(첫전표, 2)["CD_MNG2"] = "A08";
            Line(첫전표, 2)["NM_MNGD2"] = "국민은행";
            Line(첫전표, 2)["CD_CARD"] = "1234-5678-9012-3456";
            Line(둘째전표, 1)["CD_DOCU"] = "99";
            DataTable docu = Helper("SHHDS").송현();

            Assert.AreEqual("국민은행", docu.Select("NO_DOCU = '" + 첫전표 + "' AND NO_DOLINE = 2")[0]["CD_DEPOSIT"]);
            Assert.AreEqual("지출결의", docu.Select("NO_DOCU = '" + 둘째전표 + "' AND NO_DOLINE = 1")[0]["NM_DOCU"]);
        }

        [Test]
        public void LeavesAnEmptyTradeDateEmptyOnTheCardForm()
        {
            Line(둘째전표, 3)["NM_MNGD2"] = null;
            DataTable card = Helper().callerio_법인카드용();

            Assert.AreEqual("", D.GetString(card.Select("NO_DOCU = '" + 둘째전표 + "' AND NO_DOLINE = 2")[0]["TRADE_DATE"]));
        }

        [Test]
        public void SumsEachSplitGroupOfAnAccountApart()
        {
            for (int 줄 = 1; 줄 <= 3; 줄++)
            {
                Line(둘째전표, 줄)["CD_ACCT"] = "83000";
                Line(둘째전표, 줄)["YN_BAN"] = "Y";
                Line(둘째전표, 줄)["BAN_MNG1"] = 줄 < 3 ? "A01" : "A02";
            }
            DataTable acct = Helper().AcctSetting2();

            Assert.AreEqual(2, acct.Rows.Count);
            foreach (DataRow row in acct.Rows) Assert.AreEqual(500000m, D.GetDecimal(row["AM_SUM"]));
        }

        [Test]
        public void CopiesTheCreditItemsOfAVoucherWithOneCreditLineOnAerix()
        {
            var helper = Helper();
            helper.DtSourceDocu.Select("NO_DOCU = '" + 둘째전표 + "' AND NO_DOLINE = 3")[0]["B23"] = "20261231";
            DataTable aerix = helper.에어릭스();

            foreach (DataRow row in Rows(aerix, 둘째전표)) Assert.AreEqual("20261231", row["DR_B23"]);
        }

        [Test]
        public void KeepsTheFuturesDetailsOfEveryBatchUnderSSFU()
        {
            // The 99 filler numbers and the first voucher fill the first batch of 100. That leaves
            // the second voucher alone in the second batch, and its futures rows must still be
            // kept.
            string[] 전표번호 = Enumerable.Range(2, 99).Select(i => "FI20261201" + i.ToString("00000")).Concat(new[] { 첫전표, 둘째전표 }).ToArray();
            var helper = Helper("SSFU", 전표번호);

            CollectionAssert.AreEqual(new[] { "20261203", "20261204" }, Rows(helper.DtFUTURES2, 둘째전표).Select(r => r["TRAN_DATE"]));
            Assert.AreEqual("김승인", Rows(helper.DtFUTURES3, 둘째전표)[0]["CST_NM2"]);
        }

        [Test]
        public void TakesTheEvidenceTypeByItsCodeUnderCBS()
        {
            // The text says 세금계산서, but code 1 is expected to give 영수증, so the type must come from
            // the code.
            Line(둘째전표, 2)["CD_EVIDENCE"] = "1";
            Line(둘째전표, 2)["TP_EVIDENCE"] = "세금계산서";

            Assert.AreEqual("영수증", Rows(Helper("CBS").DtGroup, 둘째전표)[0]["TP_EVIDENCE"]);
        }

        [Test]
        public void TitlesTheOrangeVouchersOfAllUnitsAlsoWhenOneHasNoNote()
        {
            // Builds the ORANGE source tables as copies, with DOCU_NO_DOCU equal to NO_DOCU and
            // the first voucher's note deleted. The environment variable is set only for the build
            // and restored in finally, so later tests do not see ORANGE. Company 0 is passed
            // instead of 1000.
            DataTable docu = DBHelper.Data.Tables["UP_FI_DOCU_PRINT_NEW"].Copy();
            docu.TableName = "UP_FI_DOCU_PRINT_NEW_ORAN";
            docu.Columns.Add("DOCU_NO_DOCU", typeof(string));
            foreach (DataRow row in docu.Rows) row["DOCU_NO_DOCU"] = row["NO_DOCU"];
            DataTable note = DBHelper.Data.Tables["UP_FI_DOCU_NOTE_PRINT"].Copy();
            note.TableName = "UP_FI_DOCU_NOTE_PRINT_ORANGE";
            Rows(note, 첫전표)[0].Delete();
            DBHelper.Data.Tables.Add(docu);
            DBHelper.Data.Tables.Add(note);
            string 서버키 = Environment.GetEnvironmentVariable("P_FI_PRINT_SERVER_KEY");
            Environment.SetEnvironmentVariable("P_FI_PRINT_SERVER_KEY", "ORANGE");
            DataTable result;
            try { D.서버키 = "ORANGE"; result = new R_FI_DOCU_HELPER("0", 첫전표, 둘째전표).DtSourceDocu; }
            finally { Environment.SetEnvironmentVariable("P_FI_PRINT_SERVER_KEY", 서버키); }

            // The title has two spaces between its middle syllables. The voucher without a note
            // still gets a row, with an empty note.
            Assert.AreEqual("일 반  전 표", Rows(result, 첫전표)[0]["TITLE"]);
            Assert.AreEqual("", D.GetString(Rows(result, 첫전표)[0]["NM_DOCU_NOTE"]));
            StringAssert.StartsWith("12월 복리후생비", D.GetString(Rows(result, 둘째전표)[2]["DTL_NOTE"]));
        }

        [Test]
        public void GroupsAccountAndPartnerWithinEachVoucher()
        {
            // Both vouchers now have a 25500 line. Grouping by account and partner inside each
            // voucher must keep 1,000,000 and 500,000 apart.
            Line(둘째전표, 3)["CD_ACCT"] = "25500";
            Line(둘째전표, 3)["CD_PARTNER"] = "P0001";

            DataTable grouped = Helper().에스알에스코리아전용("CD_PARTNER");

            Assert.AreEqual(1000000m, grouped.Select("NO_DOCU = '" + 첫전표 + "' AND CD_ACCT = '25500'")[0]["AM_CR"]);
            Assert.AreEqual(500000m, grouped.Select("NO_DOCU = '" + 둘째전표 + "' AND CD_ACCT = '25500'")[0]["AM_CR"]);
        }

        [Test]
        public void DropsEveryBusinessNumberItemAndShiftsTheRestLeft()
        {
            DataRow line = Line(첫전표, 1);
            line["CD_MNG3"] = "A06"; line["NM_MNG3"] = "거래처"; line["NM_MNGD3"] = "(주)바른유통";
            line["CD_MNG4"] = "C05"; line["NM_MNG4"] = "공급가액"; line["NM_MNGD4"] = "10000000";
            line["CD_MNG8"] = "B10"; line["NM_MNG8"] = "비고";
            Line(둘째전표, 3)["CD_MNG8"] = "A06";

            DataTable docu = Helper().KRCC전용DRF();

            DataRow row = docu.Select("NO_DOCU = '" + 첫전표 + "' AND NO_DOLINE = 1")[0];
            CollectionAssert.AreEqual(new[] { "만기일자", "공급가액", "", "", "", "비고", "", "" }, Enumerable.Range(1, 8).Select(i => D.GetString(row["NM_MNG" + i])));
            CollectionAssert.AreEqual(new[] { "2027/01/31", "10,000,000", "" }, Enumerable.Range(1, 3).Select(i => D.GetString(row["NM_MNGD" + i])));
            row = docu.Select("NO_DOCU = '" + 둘째전표 + "' AND NO_DOLINE = 3")[0];
            CollectionAssert.AreEqual(new[] { "만기일자", "" }, new[] { D.GetString(row["NM_MNG1"]), D.GetString(row["NM_MNG2"]) });
        }

        [Test]
        public void GivesAVoucherWithoutAnAccountNoAccountOfTheVoucherBefore()
        {
            Line(둘째전표, 3)["NM_PARTBANK"] = Line(둘째전표, 3)["NO_DEPOSIT_2"] = "";

            DataTable docu = Helper("V2").DtSourceDocu;

            Assert.AreEqual("국민은행", Rows(docu, 첫전표)[1]["NM_PARTBANK"]);
            CollectionAssert.AreEqual(new[] { "", "", "" }, Rows(docu, 둘째전표).Select(r => D.GetString(r["NM_PARTBANK"]) + D.GetString(r["NO_DEPOSIT_2"])));
        }

        [Test]
        public void FillsTenApprovalStepsOfALongerApprovalLine()
        {
            // Eleven approvers are given with multilevel approval on. Approver i is expected in
            // GW_NM_EMP(i-1), so approver 1 lands in slot 0 and approver 10 in slot 9.
            DBHelper.Data.Tables["MA_CONFIG"].Rows[0]["YN_APPMULTILEVEL"] = "Y";
            DataTable gw = DBHelper.Data.Tables.Add("UP_FI_GW_PRINT_NEW");
            foreach (string column in new[] { "CD_COMPANY", "CD_PC", "NO_DOCU", "GW_NM_EMP", "GW_DT_APP", "GW_NM_DEPT" }) gw.Columns.Add(column);
            gw.Columns.Add("GW_NO_GWSEQ", typeof(int));
            for (int i = 1; i <= 11; i++)
                gw.Rows.Add("1000", "1000", 첫전표, "결재자" + i, "20261201", "회계팀", i);

            DataRow row = Rows(Helper().DtSourceDocu, 첫전표)[0];

            Assert.AreEqual("결재자1", row["GW_NM_EMP0"]);
            Assert.AreEqual("결재자10", row["GW_NM_EMP9"]);
        }

        [Test]
        public void TotalsTheWholeVoucherInTheFieldExpenseResolution()
        {
            DataTable 현업용 = Helper("EASYBIO").Dt이지바이오지출결의서_현업용;

            Assert.AreEqual(11000000m, Rows(현업용, 첫전표)[0]["AM_DR_SUM"]);
            CollectionAssert.AreEqual(new[] { 500000m, 500000m }, Rows(현업용, 둘째전표).Select(r => r["AM_DR_SUM"]));
        }

        [Test]
        public void DatesEachSalesLineOfCrownWithItsOwnVoucher()
        {
            // Both vouchers get a sales line on account 610100000. The added row numbered 99999
            // for each voucher must take that voucher's own date, 20261201 or 20261205.
            Line(첫전표, 2)["CD_ACCT"] = Line(둘째전표, 1)["CD_ACCT"] = "610100000";

            DataTable crown = Helper("CRW").DtCROWN;

            Assert.AreEqual("20261201", crown.Select("NO_DOCU = '" + 첫전표 + "' AND NO_DOLINE = 99999")[0]["DT_WRITE"]);
            Assert.AreEqual("20261205", crown.Select("NO_DOCU = '" + 둘째전표 + "' AND NO_DOLINE = 99999")[0]["DT_WRITE"]);
        }

        [Test]
        public void GivesEachVoucherItsOwnTaxInvoiceUnderSKTS()
        {
            DataTable docu = Helper("SKTS").에스케이텔레시스();

            Assert.AreEqual("1234567890", D.GetString(Rows(docu, 첫전표)[0]["TAX_NO_COMPANY"]));
            Assert.AreEqual("", D.GetString(Rows(docu, 둘째전표)[0]["TAX_NO_COMPANY"]));
        }

        [Test]
        public void LabelsEachVoucherWithItsOwnTax()
        {
            Line(둘째전표, 2)["CD_RELATION"] = "30";
            DataTable labels = Helper().callerio_세금계산서용();

            Assert.AreEqual(200000m, Rows(labels, 둘째전표)[0]["AM_TAX"]);
            Assert.AreEqual(0m, D.GetDecimal(Rows(labels, 첫전표)[0]["AM_TAX"]));
        }

        [Test]
        public void ReadsTheBankOfAnAccountGivenWithoutItsNumber()
        {
            DataRow line = Line(둘째전표, 1);
            line["CD_MNG3"] = "C15";
            line["NM_MNGD3"] = "신한은행";
            var helper = Helper();

            // fenteno_지출결의서 changes the helper's DtSourceDocu in place, and the test reads that
            // table afterwards. A C15 item holding only a bank name gives the name and an empty
            // account number.
            helper.fenteno_지출결의서();
            DataRow row = helper.DtSourceDocu.Select("NO_DOCU = '" + 둘째전표 + "' AND NO_DOLINE = 1")[0];
            Assert.AreEqual("신한은행", row["C15_NM_BANK"]);
            Assert.AreEqual("", row["C15_NO_DEPOSIT"]);
        }

        [Test]
        public void FormatsPeriodItemsAndLeavesShortOnesAsTheyAre()
        {
            foreach (DataRow row in Rows(DBHelper.Data.Tables["UP_FI_DOCU_PRINT_NEW"], 둘째전표))
            {
                row["CD_MNG1"] = "C02";
                row["NM_MNGD1"] = D.GetString(row["NO_DOLINE"]) == "1" ? "20261201~20261231" : "20261201";
            }
            DataTable dt = Helper(null, 둘째전표).taldevo();

            CollectionAssert.AreEqual(new[] { "2026/12/01~2026/12/31", "20261201", "20261201" }, dt.Select("", "NO_DOLINE").Select(r => D.GetString(r["NM_MNGD1"])));
        }
    }
}
