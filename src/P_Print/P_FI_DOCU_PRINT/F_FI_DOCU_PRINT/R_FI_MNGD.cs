/*
 * Turns a stored management-item value into its printed form, chosen by item code. Eight-character
 * values under date-like codes get separators. C01 numbers are hyphenated by length. Amount and
 * rate codes use the system's comma number formats. A22 is reformatted only when a server-key
 * check passes. Empty input and unlisted codes come back unchanged.
 */
using System;
using Duzon.Common.Forms;
using Duzon.ERPU;

namespace account
{
	/// <summary>
	/// 관리항목데이타사항을 Format에 맞게 변경시키기 위한 사용자 함수
	/// </summary>
	internal class R_FI_MNGD
	{
		internal string GetFrometedData(object CD_MNG, object NM_MNGD)
		{
			string value = D.GetString(NM_MNGD);

			// Returning early on an empty value keeps the Substring calls below away from empty
			// strings.
			if (value == "")
				return value;

			switch (D.GetString(CD_MNG))
			{
				case "B21":
				case "B22":
				case "B23":
				case "B52":
				case "C08":
				case "C12":
				case "C29":
				case "D15":
				case "D28":
				case "D29":
                    // Only exact eight-character values are split, e.g. "12345678" becomes
                    // "1234/56/78"; other lengths pass through.
                    if (D.GetString(NM_MNGD).Length == 8)
                    {
                        value = D.GetString(NM_MNGD).Substring(0, 4) + "/" + D.GetString(NM_MNGD).Substring(4, 2) + "/" + D.GetString(NM_MNGD).Substring(6, 2);
                    }

					break;
                case "C01":
                    // Values that already contain a hyphen are left alone. For length 10,
                    // "1234567890" becomes "123-45-67890". Length 13 splits 6+7. Lengths under 10
                    // stay as they are. Lengths 11, 12 or over 13 hyphenate the first ten
                    // characters and append the rest directly, e.g. "12345678901" becomes
                    // "123-45-678901".
                    if (!D.GetString(NM_MNGD).Contains("-") && D.GetString(NM_MNGD) != "")
                    {
                        if (D.GetString(NM_MNGD).Length == 10)
                            value = D.GetString(NM_MNGD).Substring(0, 3) + "-" + D.GetString(NM_MNGD).Substring(3, 2) + "-" + D.GetString(NM_MNGD).Substring(5, 5);
                        else if (D.GetString(NM_MNGD).Length == 13)
                            value = D.GetString(NM_MNGD).Substring(0, 6) + "-" + D.GetString(NM_MNGD).Substring(6, 7);
                        else if (D.GetString(NM_MNGD).Length < 10)
                            value = D.GetString(NM_MNGD);
                        else
                            value = D.GetString(NM_MNGD).Substring(0, 3) + "-" + D.GetString(NM_MNGD).Substring(3, 2) + "-" + D.GetString(NM_MNGD).Substring(5, 5) + D.GetString(NM_MNGD).Substring(10, D.GetString(NM_MNGD).Length - 10);
                    }

					break;
				case "B26":
					// The format text from GetFormatDescription is inserted into a composite
					// format string. A zero or unparsable amount prints blank instead of "0".
					string fm = Global.MainFrame.GetFormatDescription(DataDictionaryTypes.FI, FormatTpType.NUM_UNIT, FormatFgType.COMMA);
					value = D.GetDecimal(NM_MNGD) == 0 ? string.Empty : string.Format("{0:" + fm + "}", D.GetDecimal(NM_MNGD));
					break;
				case "C05":
				case "C16":
				case "C43":
				case "C48":
				case "D01":
				case "D16":
				case "D17":
					string fm2 = Global.MainFrame.GetFormatDescription(DataDictionaryTypes.FI, FormatTpType.EXC_RT, FormatFgType.COMMA);
					value = D.GetDecimal(NM_MNGD) == 0 ? string.Empty : string.Format("{0:" + fm2 + "}", D.GetDecimal(NM_MNGD));
					break;
				case "A22":
					// Without the server key, A22 values are returned unformatted.
					if(Duzon.ERPU.MA.ServerKey(false, "NEFS"))
					{
						if (D.GetString(NM_MNGD).Length == 8)
						{
							value = D.GetString(NM_MNGD).Substring(0, 4) + "-" + D.GetString(NM_MNGD).Substring(4, 2) + "-" + D.GetString(NM_MNGD).Substring(6, 2);
						}
					}
					break;
			}

			return value;
		}
	}
}
