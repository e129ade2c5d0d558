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

        static R_FI_DOCU_HELPER Helper(string 서버키 = null, params string[] 전표번호)
        {
            if (서버키 != null) D.서버키 = 서버키;
            return new R_FI_DOCU_HELPER("1000", 전표번호.Length > 0 ? 전표번호 : new[] { 첫전표, 둘째전표 });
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
            Assert.AreEqual(11000000m, D.GetDecimal(helper.DtCr.Rows[1]["CR_SUM"]));
        }

        [Test]
        public void GathersNotesAndItemsPerVoucher()
        {
            var helper = Helper();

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
    }
}
