using System.Data;
using System.Linq;
using Duzon.ERPU;
using NUnit.Framework;

namespace account
{
    [TestFixture]
    public class NoteseTests : OnExampleDatabase
    {
        const string 지출전표 = "FI2026120500001", 수입전표 = "FI2026121000001";
        [Test]
        public void PrintsAnExpenseResolutionWithItsBudget()
        {
            var print = new R_FI_EPNOTESE("1000", 지출전표);
            string output = Run.Print(print, "R_FI_EPNOTESE_01_DIT.RDF", out string errors);

            StringAssert.Contains("p1 [21] @NM_BGACCT0 = 복리후생비", output);
            StringAssert.Contains("p1 [21] @AM_AMT0 = 300000", output);
            StringAssert.Contains("p1 [22] @CR_NAME0 = 미지급금", output);
            StringAssert.Contains("DB: UP_FI_DOCU_PRTHISTORY_I +1 rows", errors);
            Assert.IsTrue(print.IsPrintSucceed);
        }

        [Test]
        public void PrintsAnIncomeResolutionWithItsBudget()
        {
            var print = new R_FI_ICNOTESE("1000", 수입전표);
            string output = Run.Print(print, "R_FI_ICNOTESE_01_DIT.RDF", out string errors);

            StringAssert.Contains("p1 [21] @NM_BGACCT0 = 이자수익", output);
            StringAssert.Contains("p1 [21] @AM_AMT0 = 500000", output);
            StringAssert.Contains("p1 [22] @DR_NAME0 = 보통예금", output);
            StringAssert.Contains("DB: UP_FI_DOCU_PRTHISTORY_I +1 rows", errors);
            Assert.IsTrue(print.IsPrintSucceed);
        }

        [TestCase("1", new[] { "복리후생비", "소모품비" })]
        [TestCase("2", new[] { "이자수익", "임대료수익" })]
        public void TakesTheBudgetLinesOfOneSide(string tp_drcr, string[] 예산계정)
        {
            var helper = new R_FI_DOCU_HELPER("1000", 지출전표, 수입전표);

            CollectionAssert.AreEqual(예산계정, helper.GetTableEPNOTE(tp_drcr).Rows.Cast<DataRow>().Select(r => D.GetString(r["NM_BGACCT"])));
        }

        [TestCase("KPRA", "R_FI_EPNOTESE_010_PELNEREL.RDF", 지출전표, "  FI2026120500001 | 1 | 복리후생비 | 0.0000 | 300000.0000 | 복리후생비 | 300000.0000 | 미지급금 | 500000.0000")]
        [TestCase("KPRA", "R_FI_ICNOTESE_010_KPRA.RDF", 수입전표, "  FI2026121000001 | 2 | 이자수익 | 500000.0000 | 0.0000 | 보통예금 | 1500000.0000 | 이자수익 | 500000.0000")]
        public void PairsDebitAndCreditOnThePlasticsForms(string 서버키, string form, string 전표번호, string line)
        {
            D.서버키 = 서버키;
            PrintBase print = form.StartsWith("R_FI_EPNOTESE") ? new R_FI_EPNOTESE("1000", 전표번호) : (PrintBase)new R_FI_ICNOTESE("1000", 전표번호);
            string output = Run.Print(print, form, out _);

            StringAssert.Contains("표 3  (2행): NO_DOCU | TP_DRCR | NM_ACCT | AM_CR | AM_DR | DR_NM_ACCT | DR_AM_DR | CR_NM_ACCT | CR_AM_CR", output);
            StringAssert.Contains(line, output);
            Assert.IsTrue(print.IsPrintSucceed);
        }
    }
}
