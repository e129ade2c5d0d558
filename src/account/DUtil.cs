using System;
using System.Text;
using System.Windows.Forms;
using System.Data;

using Duzon.Common.Forms;
using Duzon.Common.Util;

using Duzon.ERPU;
namespace account
{
    class D
    {
        //서버키
        public static string 서버키 = Global.MainFrame.ServerKey.ToUpper();


        /// <summary>
        /// 마지막 문자가 숫자인 경우 숫자로 변환해서 return....
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        public static int GetTailNum(string var)
        {
            int result = -1;

            if (string.IsNullOrEmpty(var) || var.Length <= 1)
                return result;

            try
            {
                if (!int.TryParse(var.Substring(var.Length - 1, 1), out result)) result = -1;
            }
            catch { }

            return result;
        }


        /// <summary>
        /// val에 값이 있는지 체크
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool HasValue(object val)
        {
            if (val is string)
            {
                return HasValue(val as string);
            }
            return false;
        }


        /// <summary>
        /// val에 값이 있는지 체크
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool HasValue(string val)
        {
            if (string.IsNullOrEmpty(val) || val.Trim() == "")
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// val를 문자열로 변환...
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string GetString(object val)
        {
            if (val == null || val == System.DBNull.Value)
                return string.Empty;

            string s_val = val.ToString();

            if (s_val == null)
                return string.Empty;
            else return s_val.Trim();
        }


        /// <summary>
        /// val를 숫자버로 변환...
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int GetInt(object val)
        {
            if (val == null || val == System.DBNull.Value)
                return 0;
            else
                return Convert.ToInt32(val);
        }


        /// <summary>
        /// val를 숫자버로 변환...
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static decimal GetDecimal(object val)
        {
            if (val == null || val == System.DBNull.Value)
                return 0;
            else
            {
                Decimal rtnVal = 0;
                try
                {

                    rtnVal = Convert.ToDecimal(val);
                }
                catch
                {
                    // 숫자형으로 변환할수 없는 경우............
                    // 처리에러 없이 그냥 0으로 반환한다.
                }

                return rtnVal;
            }
        }


        /// <summary>
        /// 넘어온 값들을 "|" 구분자로 이어 붙인 문자열을 만들어 준다.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string GetStringPipe(params string[] val)
        {
            if (val == null || val.Length == 0)
                throw new Exception("GetStringPipe() 오류 : 값을 넘겨야 합니다.");

            string sql = "";

            foreach (string s in val)
                sql += s + "|";

            return sql;
        }


        /// <summary>
        /// 넘어온 값들 중 빈 값이 아닌 것을 gubun 구분자로 이어 붙인 문자열을 만들어 준다.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string GetStringPipe(string gubun, params string[] val)
        {
            if (val == null || val.Length == 0)
                throw new Exception("GetStringPipe() 오류 : 값을 넘겨야 합니다.");

            string sql = "";

            foreach (string s in val)
            {
                if (D.GetString(s) != string.Empty)
                    sql += s + gubun;
            }

            return sql;
        }


		/// <summary>
		/// 넘어온 값을 한글 ("") 문자열 return...
		/// </summary>
		/// <param name="nAmt"></param>
		/// <returns></returns>
		public static string GetHangleAmt(decimal nAmt)
		{
			int hg1, hg2;
			string mAmt;
			string strRtn = string.Empty;

            string[] su1 = new String[]{"",   "" ,  "십", "백",  "천", "만",  "십",  "백",  "천", "억", "십", 
                                   "백","천", "조", "십",  "백"};
			string[] su2 = new string[]{"" ,"일", "이", "삼","사","오","육","칠","팔","구"};

			if (nAmt < 0) 
			{
				mAmt =Math.Truncate(nAmt).ToString().Substring(1);
			}
			else 
			{
				mAmt = Math.Truncate(nAmt).ToString();
			}


			hg1 = mAmt.Length;
			hg2 = 1;

			if (hg1 < 1)		return "0";

			else if (hg1 == 1) 
			{
				try 
				{
					strRtn = su2[int.Parse(mAmt)];
				}
				catch(Exception eex) 
				{
					System.Windows.Forms.MessageBox.Show(eex.ToString());
				}

				return strRtn;
			}

			else if (hg1 > 15 || mAmt.Substring(1, 1) =="."   ) 
			{
				Global.MainFrame.ShowMessage("확   인 !","백조단위가 넘습니다.");
				return "";
			}

				//금액이 소숫점을 가질경우 Discard
			else 
			{																
				bool ValidNum5 = false;
				bool ValidNum6 = false;
				bool ValidNum7 = false;
    
				if (hg1 > 5) 
				{	// 뒤에서 5번째 자리가 0이 아닌 경우   e.g.) 일십만 원
					if (decimal.Parse(mAmt.Substring(hg1 - 5,2)) < 10 && (hg1 < 9 || decimal.Parse(mAmt.Substring(hg1 - 8,3)) > 0)) ValidNum5 = true;
				}
				if (hg1 > 9) 
				{	// 뒤에서 9번째 자리가 0이 아닌 경우   e.g.) 일십억 원
					if (decimal.Parse(mAmt.Substring(hg1 - 9,2)) < 10 && (hg1 < 13 || decimal.Parse(mAmt.Substring(hg1 - 12,3)) > 0)) ValidNum6 = true;
				}
				if (hg1 > 13) 
				{	// 뒤에서 13번째 자리가 0이 아닌 경우
					if (decimal.Parse(mAmt.Substring(hg1 - 13,2)) < 10)ValidNum7 = true;
				}

				for (hg2 = 0; hg2 < hg1; hg2++) 
				{
					if (mAmt.Substring(hg2, 1) != "0") 
					{			// 0이 아닌 경우
						if (hg1 - hg2 == 12) 				// 뒤에서 13번째 자리인 경우
						{	
							if (ValidNum7) strRtn = strRtn+ su1[hg1 - hg2 +1];
						}

						if (hg1 - hg2 == 8) 				// 뒤에서 9번째 자리인 경우
						{	
							if (ValidNum6) strRtn = strRtn + su1[hg1 - hg2 +1];
						}

						if (hg1 - hg2 == 4) 				// 뒤에서 5번째 자리인 경우
						{	
							if (ValidNum5) strRtn = strRtn + su1[hg1 - hg2 +1];
						}
                       
						try 
						{
							strRtn = strRtn+ su2[int.Parse(mAmt.Substring(hg2, 1))];
						}
						catch(Exception eex) 
						{
							System.Windows.Forms.MessageBox.Show(eex.ToString());
						}

						if (hg1 - hg2 > 0) 
						{
							strRtn = strRtn+ su1[hg1 - hg2];
						}
					}
					else 
					{						// 0인 경우
						switch (hg1 - hg2)
						{
							// 뒤에서 5번째 자리 0이고 그뒤에 아무 숫자도 없는 경우 "만"을 가지고 있지 않으면 의미상 "만"을 표기 e.g일십만 원]
							case 4 :
							case 8 :
							case 12 :
								if( strRtn.Substring(strRtn.Length-1, 1) != "만"  && strRtn.Substring(strRtn.Length-1, 1) != "억" && strRtn.Substring(strRtn.Length-1, 1) != "조" )
								{
									strRtn = strRtn + su1[hg1 - hg2 +1];
								}
								break;
							default :
								break;
						}
					}
				}
               
                if (HasValue(strRtn))
                    return strRtn + "원정";
                else
                    return strRtn;
			}
		}


		/// <summary>
		/// 넘어온 값을 한자 ("") 문자열 return...
		/// </summary>
		/// <param name="nAmt"></param>
		/// <returns></returns>
		public static string GetHajaAmt(decimal nAmt)
		{
			int hg1, hg2;
			string mAmt;
			string strRtn = string.Empty;

            string[] su2 = new String[]{"",   "" ,  "拾", "百",  "阡", "萬",  "拾",  "百",  "阡", "億", "拾", 
                                   "百","阡", "兆", "拾",  "百"};
			
			string[] su4 = new string[]{"" ,"壹", "貳", "參","四","五","六","七","八","九"};

			if (nAmt < 0) 
			{
				mAmt =Math.Truncate(nAmt).ToString().Substring(1);
			}
			else 
			{
				mAmt = Math.Truncate(nAmt).ToString();
			}

			hg1 = mAmt.Length;
			hg2 = 1;

			if (hg1 < 1)		return "0";

			else if (hg1 == 1) 
			{
					strRtn =  su4[int.Parse(mAmt)];
				return strRtn;
			}

			else if (hg1 > 15 || mAmt.Substring(1, 1) =="."   ) 
			{
				Global.MainFrame.ShowMessage("확   인 !","백조단위가 넘습니다.");
				return "";
			}

				//금액이 소숫점을 가질경우 Discard
			else 
			{																
				bool ValidNum5 = false;
				bool ValidNum6 = false;
				bool ValidNum7 = false;
    
				if (hg1 > 5) 
				{	// 뒤에서 5번째 자리가 0이 아닌 경우   e.g.) 일십만 원
					if (decimal.Parse(mAmt.Substring(hg1 - 5,2)) < 10 && (hg1 < 9 || decimal.Parse(mAmt.Substring(hg1 - 8,3)) > 0)) ValidNum5 = true;
				}
				if (hg1 > 9) 
				{	// 뒤에서 9번째 자리가 0이 아닌 경우   e.g.) 일십억 원
					if (decimal.Parse(mAmt.Substring(hg1 - 9,2)) < 10 && (hg1 < 13 || decimal.Parse(mAmt.Substring(hg1 - 12,3)) > 0)) ValidNum6 = true;
				}
				if (hg1 > 13) 
				{	// 뒤에서 13번째 자리가 0이 아닌 경우
					if (decimal.Parse(mAmt.Substring(hg1 - 13,2)) < 10)ValidNum7 = true;
				}

				for (hg2 = 0; hg2 < hg1; hg2++) 
				{
					if (mAmt.Substring(hg2, 1) != "0") 
					{			// 0이 아닌 경우
						if (hg1 - hg2 == 12) 				// 뒤에서 13번째 자리인 경우
						{	
							if (ValidNum7) strRtn = strRtn+ su2[hg1 - hg2 +1];
						}

						if (hg1 - hg2 == 8) 				// 뒤에서 9번째 자리인 경우
						{	
							if (ValidNum6) strRtn = strRtn + su2[hg1 - hg2 +1];
						}

						if (hg1 - hg2 == 4) 				// 뒤에서 5번째 자리인 경우
						{	
							if (ValidNum5) strRtn = strRtn + su2[hg1 - hg2 +1];
						}
                       
						strRtn = strRtn + su4[int.Parse(mAmt.Substring(hg2, 1))];
						
						if (hg1 - hg2 > 0) strRtn = strRtn + su2[hg1 - hg2];
					
					}
					else 
					{						// 0인 경우
						switch (hg1 - hg2)
						{
							// 뒤에서 5번째 자리 0이고 그뒤에 아무 숫자도 없는 경우 "만"을 가지고 있지 않으면 의미상 "만"을 표기 e.g일십만 원]
							case 4 :
							case 8 :
							case 12 :
								if( strRtn.Substring(strRtn.Length-1, 1) != "萬"  && strRtn.Substring(strRtn.Length-1, 1) != "億" && strRtn.Substring(strRtn.Length-1, 1) != "兆" )
								{
									strRtn = strRtn + su2[hg1 - hg2 +1];
								}
								break;
							default :
								break;
						}
					}
				}
               
				return strRtn;
			}
		}
	}


    /// <summary>
    /// 회계에서 관리하는 관리항목코드
    /// </summary>
    class 관리항목
    {
        public const string 귀속사업장 = "A01";
        public const string 코스트센타 = "A02";
        public const string 부서 = "A03";
        public const string 사원 = "A04";
        public const string 프로젝트 = "A05";
        public const string 거래처 = "A06";
        public const string 예적금계좌 = "A07";
        public const string 신용카드 = "A08";
        public const string 금융기관 = "A09";
        public const string 사용자정의1 = "A21";
        public const string 사용자정의2 = "A22";
        public const string 사용자정의3 = "A23";
        public const string 사용자정의4 = "A24";
        public const string 사용자정의5 = "A25";
        public const string 받을어음NO = "B02";
        public const string 지급어음NO = "B03";
        public const string 발생일자 = "B21";
        public const string 자금예정일자 = "B22";
        public const string 만기일자 = "B23";
        public const string 환종 = "B24";
        public const string 환율 = "B25";
        public const string 외화금액 = "B26";
        public const string 전자어음번호 = "B50";
        public const string 전자어음정리구분 = "B51";
        public const string 승인일자 = "B52";
        public const string 사업자등록번호 = "C01";
        public const string 기간 = "C02";
        public const string 관련계정 = "C03";
        public const string 수량 = "C04";
        public const string 과세표준액 = "C05";
        public const string 발행일자 = "C08";
        public const string 수금일자 = "C12";
        public const string 세무구분 = "C14";
        public const string 거래처계좌번호 = "C15";
        public const string 세액 = "C16";
        public const string 예금주 = "C17";
        public const string 불공제구분 = "C18";
        public const string 기타소득자 = "C19";
        public const string 지급조건 = "C28";
        public const string 발행일 = "C29";
        public const string 처리일자2 = "C34";
        public const string 사업소득자 = "C36";
        public const string 고정자산매각금액 = "C43";
        public const string 고정자산과표 = "C48";
        public const string 액면가액 = "D01";
        public const string 단가 = "D03";
        public const string 가입일자 = "D15";
        public const string 계약금액 = "D16";
        public const string 만기금액 = "D17";
        public const string NEGO일자 = "D28";
        public const string 면허일자 = "D29";
    }

    /// <summary>
    /// 회계에서 사용하는 연동구분 코드
    /// </summary>
    class 연동항목
    {
        public const string 부가세대급금 = "30";
        public const string 부가세예수금 = "31";
        public const string 받을어음 = "40";
        public const string 지급어음 = "41";
        public const string 접대비 = "82";
    }

    class 승인미결
    {
        public const string 승인 = "2";
        public const string 미결 = "1";
    }

    class 차대변
    {
        public const string 차변 = "1";
        public const string 대변 = "2";
        public const string 차대모두 = "3";
    }

    class 전표구분
    {
        public const string 입금 = "1";
        public const string 출금 = "2";
        public const string 대체 = "3";
    }

    class 세무구분
    {
        public const string 과세_매출세금계산서 = "11";
        public const string 과세_신용카드 = "12";
        public const string 과세_신용카드외영수증 = "13";
        public const string 영세_세금계산서 = "14";
        public const string 영세_수출 = "15";
        public const string 면세_계산서 = "16";
        public const string 면세_기타 = "17";
        public const string 현금영수증_매출 = "18";
        public const string 면세_신용카드 = "19";
        public const string 현금영수증_면세 = "1A";
    }
}
