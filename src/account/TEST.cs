/*
 * NUnit tests that print results to the console without asserting: decimal truncation through a
 * local helper, parsing a zero-padded string, and a UDecimal.ConvertToCustom call.
 */
using System;
using NUnit.Framework;
using Duzon.ERPU;
using Duzon.Common.Forms;
using System.Windows.Forms;

namespace account
{
	[TestFixture]
	public class TEST
	{
        [Test]
        public void Test1()
        {
            decimal i1 = 0.12M;
            decimal result = AA(i1, 4);
            System.Console.WriteLine(result);
        }


        /// <summary>
        /// Cuts val to p decimal places toward zero by scaling by 10^p, truncating and scaling
        /// back; e.g. 0.12 with p=4 becomes 1200, then 0.12.
        /// </summary>
        private decimal AA(decimal val, int p)
        {
            decimal p10 = Convert.ToDecimal(Math.Pow(10, p));
            decimal result0 = val * p10;
            return Decimal.Truncate(result0) / p10;
        }


        [Test]
        public void Test2()
        {
            string aa = "07";
            int b = Convert.ToInt32(aa);
            System.Console.WriteLine(b);
        }


        [Test]
        public void Test5()
        {
            decimal r = UDecimal.ConvertToCustom(Convert.ToDecimal(123456.1234), 올림구분.반올림, 화폐표시단위.천원);
            System.Console.WriteLine(r);
        }
        
        
	}
}
