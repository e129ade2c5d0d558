/*
 * Fills a report's label fields with text translated for the current language. The constructor
 * does all the work at once. Each label key is paired with a dictionary word, which is translated
 * through Global.MainFrame.DD and passed to ReportHelper.SetData under the key. Some key groups
 * first get a colon suffix added or their spaces removed. After the labels, fields prefixed "@@"
 * receive the login company, employee and department names as they are, plus two translated words.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Duzon.Common.Forms;
using Duzon.Windows.Print;

namespace account
{
	internal class R_FI_DOCU_SETDATAMAP
	{
		public R_FI_DOCU_SETDATAMAP(ReportHelper rdf)
		{
			데이터맵핑(ref rdf);
		}

		private void 데이터맵핑(ref ReportHelper rdf)
		{
			// Each key is the label text as placed on the report. Its value is the word looked up
			// for translation, with any trailing colon removed, so "전표번호:" and "전표번호" both
			// translate the same word.
			NameValueCollection nv = new NameValueCollection();
			nv.Add("금 액", "금 액");
			nv.Add("계정코드", "계정코드");
			nv.Add("계 정 과 목", "계 정 과 목");
			nv.Add("계정과목", "계정과목");
			nv.Add("계정명", "계정명");
			nv.Add("구분", "구분");
			nv.Add("대 변", "대 변");
			nv.Add("대변금액", "대변금액");
			nv.Add("번호", "번호");
			nv.Add("비 고", "비 고");
			nv.Add("승인", "승인");
			nv.Add("승인번호:", "승인번호");
			nv.Add("연번", "연번");
			nv.Add("일   금", "일   금");
			nv.Add("적  요", "적  요");
			nv.Add("적 요", "적 요");
			nv.Add("작성사원:", "작성사원");
			nv.Add("작성부서:", "작성부서");
			nv.Add("전표번호:", "전표번호");
			nv.Add("전표번호", "전표번호");
			nv.Add("작성일자 :", "작성일자");
			nv.Add("작 성 자 :", "작 성 자");
			nv.Add("작성부서 :", "작성부서");
			nv.Add("전 표 내 역 (관 리 항 목)", "전 표 내 역 (관 리 항 목)");
			nv.Add("차변금액", "차변금액");
			nv.Add("차 변", "차 변");
			nv.Add("회계단위:", "회계단위");
			nv.Add("회계일자", "회계일자");
			nv.Add("회계일자 :", "회계일자");
			nv.Add("회계단위 :", "회계단위");
			nv.Add("합 계", "합 계");
			nv.Add("합계", "합계");
			nv.Add("품의내역 :", "품의내역");

			foreach (string key in nv.AllKeys)
			{
				switch (key)
				{
					case "회계단위:":
					case "전표번호:":
					case "작성부서:":
					case "승인번호:":
					case "작성사원:":
						// The colon is added after translation, so it survives whatever DD
						// returns. For example, key "회계단위:" looks up "회계단위" and gets ":" appended
						// with no space.
						rdf.SetData(key, Global.MainFrame.DD(nv.Get(key)) + ":");
						break;
					case "작성일자 :":
					case "작성부서 :":
					case "회계일자 :":
					case "회계단위 :":
					case "품의내역 :":
						rdf.SetData(key, Global.MainFrame.DD(nv.Get(key)) + " :");
						break;
					case "적  요":
					case "적 요":
					case "일   금":
					case "금 액":
					case "계 정 과 목":
					case "대 변":
					case "비 고":
					case "전 표 내 역 (관 리 항 목)":
					case "차 변":
					case "합 계":
						// Only Korean keeps the spaced layout text. Other languages drop every
						// space before lookup, so "계 정 과 목" is translated as "계정과목".
						if (Global.CurLanguage == Language.Korean)
							rdf.SetData(key, Global.MainFrame.DD(nv.Get(key)));
						else
							rdf.SetData(key, Global.MainFrame.DD(nv.Get(key).Replace(" ", string.Empty)));

						break;
					case "작 성 자 :":
						if (Global.CurLanguage == Language.Korean)
							rdf.SetData(key, Global.MainFrame.DD(nv.Get(key)) + " :");
						else
							rdf.SetData(key, Global.MainFrame.DD(nv.Get(key).Replace(" ", string.Empty)) + " :");

						break;
					default:
						rdf.SetData(key, Global.MainFrame.DD(nv.Get(key)));
						break;
				}
			}

			// These fields come from login info and are not translated.
			rdf.SetData("@@NM_COMPANY", Global.MainFrame.LoginInfo.CompanyName);
			rdf.SetData("@@로그인사원", Global.MainFrame.LoginInfo.EmployeeName);
			rdf.SetData("@@로그인부서", Global.MainFrame.LoginInfo.DeptName);
			rdf.SetData("@@원", Global.MainFrame.DD("원"));
			rdf.SetData("@@전표", Global.MainFrame.DD("전표"));

		}
	}
}
