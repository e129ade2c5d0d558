/*
 * Prints vouchers through R_FI_DOCU on the example database and checks the stub engine's text
 * output, the error stream and the history table. A test may first change rows of DBHelper.Data.
 * It then calls Run.Print with a form name and, optionally, layout lines in the stub's "table-id
 * var" form. Output lines such as "p3 [1] @DR_SUM = ..." are the stub's echo of each StartPrinting
 * field.
 */
using System.Data;
using System.Linq;
using Duzon.ERPU;
using NUnit.Framework;

namespace account
{
    [TestFixture]
    public class DocuTests : OnExampleDatabase
    {
        const string 첫전표 = "FI2026120100001", 둘째전표 = "FI2026120500001";
        /// <summary>
        /// Null until a print writes history, which the test that sets the company setting to N
        /// relies on.
        /// </summary>
        static DataTable History
        {
            get { return DBHelper.Data.Tables["UP_FI_DOCU_PRTHISTORY_I"]; }
        }

        [Test]
        public void PrintsTheVouchersItHoldsAndKeepsTheHistory()
        {
            // Three numbers are asked for, but table 1 is expected to hold only the six lines of
            // the first two. History must still get one row for each of the three numbers, in the
            // order given.
            var print = new R_FI_DOCU("1000", 첫전표, 둘째전표, "FI2026123100009");
            string output = Run.Print(print, "R_FI_DOCU_0.RDF", out string errors);

            StringAssert.Contains("결재란 101 결재", output);
            StringAssert.Contains("표 1 UP_FI_DOCU_PRINT_NEW (6행)", output);
            StringAssert.Contains("| 12월 제품 판매대금 미수 |", output);
            StringAssert.DoesNotContain("FI2026121000001", output);
            StringAssert.Contains("DB: UP_FI_DOCU_PRTHISTORY_I +3 rows", errors);
            CollectionAssert.AreEqual(new[] { 첫전표, 둘째전표, "FI2026123100009" }, History.Rows.Cast<DataRow>().Select(r => r["NO_DOCU"]));
            Assert.AreEqual("1000", History.Rows[0]["CD_COMPANY"]);
            Assert.IsTrue(print.IsPrintSucceed);
        }

        [Test]
        public void KeepsNoHistoryWhenTheCompanySaysNo()
        {
            // Setting CD_ENV of the first MA_ENVD row to N turns history writing off, so no insert
            // reaches the error stream.
            DBHelper.Data.Tables["MA_ENVD"].Rows[0]["CD_ENV"] = "N";
            var print = new R_FI_DOCU("1000", 첫전표);
            Run.Print(print, "R_FI_DOCU_0.RDF", out string errors);

            Assert.IsNull(History);
            StringAssert.DoesNotContain("UP_FI_DOCU_PRTHISTORY_I", errors);
        }

        [Test]
        public void PagesByVoucherLineOnTheDefaultForm()
        {
            var print = new R_FI_DOCU("1000", 첫전표, 둘째전표);
            // Pages follow the rows of table 1. The first voucher's three lines are p1 to p3 and
            // the second's are p4 to p6. @DR_SUM on each page is the total of that page's voucher:
            // 11,000,000 or 500,000.
            string output = Run.Print(print, "R_FI_DOCU_0.RDF", out _, "1 @NM_NOTE0", "1 @DR_SUM");

            StringAssert.Contains("p3 [1] @NM_NOTE0 = 12월 제품 판매대금 미수", output);
            StringAssert.Contains("p3 [1] @DR_SUM = 11000000", output);
            StringAssert.Contains("p4 [1] @NM_NOTE0 = 직원 간식 구입", output);
            StringAssert.Contains("p6 [1] @DR_SUM = 500000", output);
        }

        [Test]
        public void AnswersTheFixedTablesPerVoucher()
        {
            var print = new R_FI_DOCU("1000", 첫전표, 둘째전표);
            // This form pages per voucher instead, so two vouchers give only p1 and p2.
            string output = Run.Print(print, "R_FI_DOCU_01_DIT.RDF", out _);

            StringAssert.Contains("p1 [22] @CR_SUM = 11000000", output);
            StringAssert.Contains("p1 [22] @CR_NAME1 = 부가세예수금", output);
            StringAssert.Contains("p1 [1] @NM_NOTE1 = \n", output.Replace("\r", ""));
            StringAssert.Contains("p2 [21] @NM_BGACCT0 = 복리후생비", output);
            StringAssert.Contains("p2 [22] @DR_AMT1 = 200000", output);
            StringAssert.Contains("p2 [1] @NM_NOTE1 = 사무용품 구입", output);
            StringAssert.DoesNotContain("p3 ", output);
        }

        [Test]
        public void AnswersLinkedFieldsFromTheLinkedTable()
        {
            D.서버키 = "CBS";
            var print = new R_FI_DOCU("1000", 첫전표, 둘째전표);
            string output = Run.Print(print, "R_FI_DOCU_057_CBS.RDF", out _, "24 @NM_BGACCT00", "24 @NM_BGACCT01", "24 @AM_AMT01");

            StringAssert.Contains("p1 [24] @NM_BGACCT00 = \n", output.Replace("\r", ""));
            StringAssert.Contains("p2 [24] @NM_BGACCT00 = 복리후생비", output);
            StringAssert.Contains("p2 [24] @NM_BGACCT01 = 소모품비", output);
            StringAssert.Contains("p2 [24] @AM_AMT01 = 200000", output);
        }

        [Test]
        public void MergesTheEvidenceOfTheLinesThatHaveIt()
        {
            // With the first evidence row removed, the second voucher's two merged lines are
            // expected as one line without evidence and one ending with its evidence number, count
            // and type.
            DBHelper.Data.Tables["FI_EPDOCU"].Rows.RemoveAt(0);
            var print = new R_FI_DOCU("1000", 첫전표, 둘째전표);
            string output = Run.Print(print, "R_FI_DOCU_010_P1_KCIE.RDF", out _);

            string[] lines = output.Split('\n').Where(l => l.StartsWith("  1000 | 1000 | 본사 | " + 둘째전표)).ToArray();
            Assert.AreEqual(2, lines.Length);
            StringAssert.DoesNotContain("EP20261205", lines[0]);
            StringAssert.EndsWith("| EP2026120500002 | 4 | 영수증", lines[1].TrimEnd('\r'));
            Assert.IsTrue(print.IsPrintSucceed);
        }

        [Test]
        public void PrintsTheDaejooTableOnItsForm()
        {
            var print = new R_FI_DOCU("1000", 첫전표, 둘째전표);
            string output = Run.Print(print, "R_FI_DOCU_01_KC_01.RDF", out _);

            string table = output.Split('\n').First(l => l.StartsWith("표 1"));
            StringAssert.Contains("(2행)", table);
            StringAssert.Contains("NM_ACCT_7 | NM_PARTNER_7 | NM_NOTE_7 | AM_DR_7 | AM_CR_7", table);
            StringAssert.Contains("AM_BILL", table);
            Assert.IsTrue(print.IsPrintSucceed);
        }
    }
}
