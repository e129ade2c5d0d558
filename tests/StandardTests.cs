/*
 * Runs two print classes through Run.Print, which points the print at a form file through
 * environment variables and captures what it writes to standard output and error. Each test builds
 * the print object, feeds it tables read from XML files in the test data folder, then checks the
 * printed lines and IsPrintSucceed.
 */
using System.Collections.Generic;
using System.Data;
using NUnit.Framework;

namespace account
{
    [TestFixture]
    public class StandardTests
    {
        /// <summary>
        /// Reads the table from the data folder beside the test binaries.
        /// </summary>
        static DataTable Table(string file)
        {
            var dt = new DataTable();
            dt.ReadXml(Run.Folder("data/" + file));
            return dt;
        }

        [Test]
        public void TaxInOutPrintsTheLedgerByPartner()
        {
            var print = new R_FI_TAXINOUT(R_FI_TAXINOUT.양식.거래처별, R_FI_TAXINOUT.기간.발생일자, "20261101", "20261130", "본사", "매입", Table("taxinout.xml"));
            // No layout lines are passed, so the form comes from the forms folder; the error text
            // is discarded.
            string output = Run.Print(print, "R_FI_TAXINOUT_2.RDF", out _);

            StringAssert.Contains("== 출력물 R_FI_TAXINOUT_2.RDF (R_FI_TAXINOUT_2)", output);
            StringAssert.Contains("값 @@매입매출장(거래처별) = 매입매출장(거래처별)", output);
            StringAssert.Contains("값 @@사업장 = 사업장 : 본사", output);
            StringAssert.Contains("값 @@기간 = 발생일자 : 2026/11/01 ~ 2026/11/30", output);
            // The row count printed here must match the rows in taxinout.xml.
            StringAssert.Contains("표 1 TAXINOUT (4행)", output);
            StringAssert.Contains("20261115 | 20261116 | 수출 매출 | 영세매출", output);
            Assert.IsTrue(print.IsPrintSucceed);
        }

        [Test]
        public void StandardPrintsItsTableTheMapAndTheApprovalBox()
        {
            var print = new R_FI_STANDARD("R_FI_STANDARD_01", true, true);
            // The data is keyed by form file name; this test passes a DataView, while the refusal
            // test passes a DataTable.
            print.NoSheetData = new Dictionary<string, object> { { "R_FI_STANDARD_01.RDF", Table("standard.xml").DefaultView } };
            print.DataMap = new SetDataMap(new[] { "@@제목" }, new[] { "거래처 잔액" });
            string output = Run.Print(print, "R_FI_STANDARD_01.RDF", out _);

            StringAssert.Contains("결재란 101 결 재", output);
            StringAssert.Contains("값 @@제목 = 거래처 잔액", output);
            StringAssert.Contains("표 1 STANDARD (2행)", output);
            StringAssert.Contains("P002 | 대한부품(주) | 신한은행", output);
            Assert.IsTrue(print.IsPrintSucceed);
        }

        /// <summary>
        /// The cases are: no data at all; data keyed under a form other than the one printed; and a
        /// required data map left unset.
        /// </summary>
        [TestCase(null, false, "출력할수 있는 테이블이나 뷰가 설정되지 않았습니다")]
        [TestCase("R_FI_STANDARD_09.RDF", false, "출력물 파일명이 정확하지 않습니다")]
        [TestCase("R_FI_STANDARD_01.RDF", true, "SetDataMap을 설정해야 합니다.")]
        public void StandardRefusesWhatItCannotPrint(string dataForm, bool requireSetData, string message)
        {
            var print = new R_FI_STANDARD("R_FI_STANDARD_01", requireSetData, false);
            if (dataForm != null)
            {
                print.NoSheetData = new Dictionary<string, object> { { dataForm, Table("standard.xml") } };
                print.SheetData = new Dictionary<string, Dictionary<int, DataTable>>();
            }
            string output = Run.Print(print, "R_FI_STANDARD_01.RDF", out string errors);

            StringAssert.Contains(message, errors);
            // No table header in the output means nothing was printed.
            StringAssert.DoesNotContain("표 1", output);
            Assert.IsFalse(print.IsPrintSucceed);
        }
    }
}
