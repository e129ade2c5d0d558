/*
 * Prints expense and income resolutions through R_FI_EPNOTESE and R_FI_ICNOTESE and checks the
 * budget and per-customer tables their helpers build on R_FI_DOCU_HELPER. The expense voucher has
 * debit budget lines 복리후생비 and 소모품비 against 미지급금 500,000. The income voucher has 보통예금 1,500,000
 * against 이자수익 500,000 and 임대료수익.
 */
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
            // Table 21 holds the budget lines and table 22 the other side. The single voucher
            // printed expects one history row.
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
            // Both vouchers are loaded, so side 1 is expected to give the expense voucher's debit
            // budget lines and side 2 the income voucher's credit ones.
            var helper = new R_FI_DOCU_HELPER("1000", 지출전표, 수입전표);

            CollectionAssert.AreEqual(예산계정, helper.GetTableEPNOTE(tp_drcr).Rows.Cast<DataRow>().Select(r => D.GetString(r["NM_BGACCT"])));
        }

        [Test]
        public void KeepsTheSubtotalCountsOfTheHealthAssociation()
        {
            D.서버키 = "KAHP";
            DataTable docu = DBHelper.Data.Tables["UP_FI_DOCU_PRINT_NEW"];
            foreach (string column in new[] { "CD_1LEVEL", "CD_2LEVEL", "CD_3LEVEL", "CD_UMNG5" })
                docu.Columns.Add(column);
            foreach (DataRow row in docu.Select("NO_DOCU = '" + 수입전표 + "' AND TP_DRCR = '2'"))
            {
                row["TP_EPNOTE"] = "F";
                row["CD_1LEVEL"] = "1"; row["CD_2LEVEL"] = "2"; row["CD_3LEVEL"] = "3";
                row["CD_UMNG5"] = D.GetString(row["NO_DOLINE"]) == "2" ? "1" : "2";
                row["DEC_LEASE"] = D.GetString(row["NO_DOLINE"]);
            }
            var ichelper = new R_FI_ICNOTESE_HELPER(new R_FI_DOCU_HELPER("1000", 수입전표));

            // The expected counts 2 and 3 can only come from the DEC_LEASE line numbers set above.
            // AM_CR 1,500,000 is the voucher's whole credit side.
            DataRow 소계 = ichelper.DtKAHPIcnote.Select("SORT_GUBUN = '2'").Single();
            Assert.AreEqual(2m, 소계["CNT_NEWON"]);
            Assert.AreEqual(3m, 소계["CNT_CHULJANG"]);
            Assert.AreEqual(1500000m, 소계["AM_CR"]);
        }

        [Test]
        public void TakesTheTaxBaseOfATaxLineUnderTCHP()
        {
            D.서버키 = "TCHP";
            DBHelper.Data.Tables["UP_FI_TAX_PRINT_NEW"].Rows[0]["NO_DOCU"] = 지출전표;
            DataRow line = DBHelper.Data.Tables["UP_FI_DOCU_PRINT_NEW"].Select("NO_DOCU = '" + 지출전표 + "' AND NO_DOLINE = 2")[0];
            line["CD_RELATION"] = "30";
            line["CD_MNG"] = "TAX2026120001";
            var ephelper = new R_FI_EPNOTESE_HELPER(new R_FI_DOCU_HELPER("1000", 지출전표));

            DataRow tax = ephelper.DtTCHPEpnote.Select("NO_DOLINE = 2")[0];
            Assert.AreEqual(10000000m, D.GetDecimal(tax["AM_DR"]));
            Assert.AreEqual(11000000m, tax["AM_SUM"]);
        }

        [TestCase("KPRA", "R_FI_EPNOTESE_010_PELNEREL.RDF", 지출전표, "  FI2026120500001 | 1 | 복리후생비 | 0.0000 | 300000.0000 | 복리후생비 | 300000.0000 | 미지급금 | 500000.0000")]
        [TestCase("KPRA", "R_FI_ICNOTESE_010_KPRA.RDF", 수입전표, "  FI2026121000001 | 2 | 이자수익 | 500000.0000 | 0.0000 | 보통예금 | 1500000.0000 | 이자수익 | 500000.0000")]
        public void PairsDebitAndCreditOnThePlasticsForms(string 서버키, string form, string 전표번호, string line)
        {
            D.서버키 = 서버키;
            PrintBase print = form.StartsWith("R_FI_EPNOTESE") ? new R_FI_EPNOTESE("1000", 전표번호) : (PrintBase)new R_FI_ICNOTESE("1000", 전표번호);
            string output = Run.Print(print, form, out _);

            // Table 3 is expected with an empty table name, two rows, and separate DR_ and CR_
            // columns beside the line's own account. Amounts print with four decimal places.
            StringAssert.Contains("표 3  (2행): NO_DOCU | TP_DRCR | NM_ACCT | AM_CR | AM_DR | DR_NM_ACCT | DR_AM_DR | CR_NM_ACCT | CR_AM_CR", output);
            StringAssert.Contains(line, output);
            Assert.IsTrue(print.IsPrintSucceed);
        }
    }
}
