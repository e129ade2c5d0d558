/*
 * Pins the expected results of D's Hangul and Hanja amount spelling, tail-number and pipe-joining
 * calls to literal input and output pairs, so any change to those conversions fails here.
 */
using System;
using NUnit.Framework;

namespace account
{
    [TestFixture]
    public class DTests
    {
        /// <summary>
        /// Zero and any amount of 10^15 or more expect an empty string, and a negative amount loses
        /// its sign. Zero groups are skipped: 120005 is spelled as 일십이만 followed directly by 오,
        /// with no word for the empty digits.
        /// </summary>
        [TestCase("0", "")]
        [TestCase("7", "칠")]
        [TestCase("-25", "이십오원정")]
        [TestCase("10000", "일만원정")]
        [TestCase("100000", "일십만원정")]
        [TestCase("120005", "일십이만오원정")]
        [TestCase("100000000", "일억원정")]
        [TestCase("1000010000", "일십억일만원정")]
        [TestCase("100001000", "일억일천원정")]
        [TestCase("1000010000000", "일조일천만원정")]
        [TestCase("999999999999999", "구백구십구조구천구백구십구억구천구백구십구만구천구백구십구원정")]
        [TestCase("1000000000000000", "")]
        public void HangulAmounts(string amount, string hangul)
        {
            Assert.AreEqual(hangul, D.GetHangleAmt(decimal.Parse(amount)));
        }

        [TestCase("0", "")]
        [TestCase("3", "參")]
        [TestCase("10000", "壹萬")]
        [TestCase("120005", "壹拾貳萬五")]
        [TestCase("300000000", "參億")]
        [TestCase("100001000", "壹億壹阡")]
        [TestCase("1000000000000000", "")]
        public void HanjaAmounts(string amount, string hanja)
        {
            Assert.AreEqual(hanja, D.GetHajaAmt(decimal.Parse(amount)));
        }

        /// <summary>
        /// Only digits at the end of a name with a non-digit prefix count. No digits, digits alone
        /// or null all expect -1.
        /// </summary>
        [TestCase("@NM_NOTE3", 3)]
        [TestCase("@NM_NOTE", -1)]
        [TestCase("3", -1)]
        [TestCase(null, -1)]
        public void TailNumber(string var, int number)
        {
            Assert.AreEqual(number, D.GetTailNum(var));
        }

        [Test]
        public void PipesJoinValues()
        {
            Assert.AreEqual("A|B|", D.GetStringPipe(new[] { "A", "B" }));
            Assert.AreEqual("A,C,", D.GetStringPipe(",", "A", " ", "C"));
            Assert.Throws<Exception>(() => D.GetStringPipe());
            Assert.Throws<Exception>(() => D.GetStringPipe(",", new string[0]));
        }
    }
}
