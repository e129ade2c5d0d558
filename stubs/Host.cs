// Stand-in for the ERP main program (the host) and its framework: Global.MainFrame, the login,
// the server key, messages and formats. The real host can't be had; this one reads its settings
// from environment variables (README.md) and writes messages to standard error.
using System;
using System.Collections;
using System.Data;

namespace Duzon.Common.Forms
{
    public enum Language { Korean, China }
    public enum DataDictionaryTypes { FI }
    public enum FormatTpType { AMOUNT, NUM_UNIT, EXC_RT }
    public enum FormatFgType { COMMA, WON }

    public class LoginInfo
    {
        public string CompanyCode { get { return Global.Setting("P_FI_PRINT_COMPANY", "1000"); } }
        public string CompanyName { get { return Global.Setting("P_FI_PRINT_COMPANY_NAME", "예제상사"); } }
        public string EmployeeName { get { return Global.Setting("P_FI_PRINT_EMPLOYEE", "홍길동"); } }
        public string DeptName { get { return Global.Setting("P_FI_PRINT_DEPT", "회계팀"); } }
        public string Language { get { return Global.Setting("P_FI_PRINT_LANGUAGE", "KR"); } }
        public Language CompanyLanguage { get { return Language == "CH" ? Forms.Language.China : Forms.Language.Korean; } }
    }

    public class SystemLanguage
    {
        public string MultiLanguageLpoint { get { return Global.Setting("P_FI_PRINT_LANGUAGE", "KR"); } }
    }

    public class MainFrame
    {
        public LoginInfo LoginInfo { get; } = new LoginInfo();
        public string ServerKey { get { return Global.Setting("P_FI_PRINT_SERVER_KEY", "DZSERVER"); } }
        public string ServerKeyCommon { get { return ServerKey; } }
        public string GetStringToday { get { return DateTime.Today.ToString("yyyyMMdd"); } }
        public DateTime GetDateTimeToday() { return DateTime.Now; }
        public string DD(string text) { return text; }
        public void ShowMessage(string message) { Console.Error.WriteLine("메시지: " + message); }
        public void ShowMessage(string caption, string message) { Console.Error.WriteLine("메시지: " + caption + ": " + message); }
        public void MsgEnd(Exception e) { Console.Error.WriteLine("오류: " + e.Message); }

        public Duzon.ERPU.ResultData FillDataTable(Duzon.ERPU.SpInfo si) { return Duzon.ERPU.DBHelper.FillDataTable(si); }
        public object FillDataSet(Duzon.ERPU.SpInfoCollection sic) { return Duzon.ERPU.DBHelper.FillDataSet(sic); }
        public object FillDataSet(string sp, object[] param) { return Duzon.ERPU.DBHelper.FillDataSet(sp, param); }

        public string GetFormatDescription(DataDictionaryTypes type, FormatTpType tp, FormatFgType fg)
        {
            return tp == FormatTpType.AMOUNT || fg == FormatFgType.WON ? "#,##0" : "#,##0.####";
        }
    }

    public static class Global
    {
        public static MainFrame MainFrame { get; } = new MainFrame();
        public static SystemLanguage SystemLanguage { get; } = new SystemLanguage();
        public static Language CurLanguage { get { return MainFrame.LoginInfo.CompanyLanguage; } }

        internal static string Setting(string name, string byDefault)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? byDefault : value;
        }
    }
}

namespace Duzon.Common.Help
{
    public static class D
    {
        public static string GetString(object val)
        {
            return val == null || val == DBNull.Value ? string.Empty : val.ToString().Trim();
        }
    }
}

namespace Duzon.Common.Util
{
    public class CommonFunction { }

    public class ArrayListExt : ArrayList { }

}

namespace Duzon.ERPU
{
    public enum 올림구분 { 반올림, 올림, 절사 }
    public enum 화폐표시단위 { 원, 천원, 백만원 }

    public static class UDecimal
    {
        /// <summary>amount in the unit given, rounded to a whole number of that unit as 올림구분 says</summary>
        public static decimal ConvertToCustom(decimal amount, 올림구분 rounding, 화폐표시단위 unit)
        {
            decimal size = unit == 화폐표시단위.천원 ? 1000m : unit == 화폐표시단위.백만원 ? 1000000m : 1m;
            decimal value = amount / size;
            switch (rounding)
            {
                case 올림구분.올림: return value < 0 ? Math.Floor(value) : Math.Ceiling(value);
                case 올림구분.절사: return Math.Truncate(value);
                default: return Math.Round(value, MidpointRounding.AwayFromZero);
            }
        }
    }

    /// <summary>the login of the host; the server key, the ERP's customer code</summary>
    public static class MA
    {
        public static bool ServerKey(bool withCommon, params string[] keys)
        {
            foreach (string key in keys)
                if (string.Equals(key, Common.Forms.Global.MainFrame.ServerKey, StringComparison.OrdinalIgnoreCase)
                    || withCommon && string.Equals(key, Common.Forms.Global.MainFrame.ServerKeyCommon, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public static class Login
        {
            public static string 회사코드 { get { return Common.Forms.Global.MainFrame.LoginInfo.CompanyCode; } }
            public static string 회사명 { get { return Common.Forms.Global.MainFrame.LoginInfo.CompanyName; } }
            public static string 사원번호 { get { return Common.Forms.Global.Setting("P_FI_PRINT_EMPLOYEE_NO", "0001"); } }
            public static string 사용자아이디 { get { return Common.Forms.Global.Setting("P_FI_PRINT_USER", "ADMIN"); } }
        }
    }

    public static class BusinessInfo
    {
        public static class ClientInfo
        {
            public static string ClientIP { get { return "127.0.0.1"; } }
        }
    }
}

namespace Duzon.ERPU.FI.FI
{
    public static class Basic
    {
        /// <summary>the company's fiscal period (기수) of a date yyyyMMdd: years since its first fiscal year
        /// (setting P_FI_PRINT_FIRST_FISCAL_YEAR), counting from 1</summary>
        public static string 회계기수(string date)
        {
            int first = int.Parse(Common.Forms.Global.Setting("P_FI_PRINT_FIRST_FISCAL_YEAR", "2000"));
            return (int.Parse(date.Substring(0, 4)) - first + 1).ToString();
        }
    }
}
