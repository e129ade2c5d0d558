/*
 * Builds a ledger printout from a DataTable the caller has already filled. The constructor picks
 * one of seven layouts from the 양식 value. SetBinding writes translated labels, the workplace and
 * type lines and a formatted period into @@ fields, then binds the table by name for DRF files and
 * to a numbered slot otherwise. LinkIdDocu is a separate helper: it finds the document number for
 * a page in a group table and fills fields named like @AMT03 from the matching row of a second
 * table. Its group table must be set before Link is called.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Duzon.ERPU;
using System.Windows.Forms;
using Duzon.Common.Forms;
using Duzon.Windows.Print;

namespace account
{
    public class R_FI_TAXINOUT : PrintBase, IPrint
    {
        public enum 기간
        {
            발생일자, 회계일자
        }

        public enum 양식
        {
            발생일자별, 회계일자별, 거래처별, 세무구분별, 사업자등록별, 프로젝트별, 예산단위별

        }

        /// <summary>
        /// ptype chooses both the layout in the constructor and the title text in SetBinding.
        /// </summary>
        private 양식 ptype;
        private 기간 periodType;
        private string from;
        private string to;
        private string 사업장;
        private string 유형;
        private DataTable sourceData;

        private R_FI_TAXINOUT()
        {

        }

        /// <summary>
        /// The layout suffix follows enum order, so 발생일자별 gives R_FI_TAXINOUT_0, 거래처별 gives
        /// R_FI_TAXINOUT_2, and 예산단위별 gives _6. A value outside the seven members calls no Init at
        /// all.
        /// </summary>
        public R_FI_TAXINOUT(양식 printType, 기간 periodType, string from, string to, string 사업장, string 유형, DataTable sourceData)
        {
            this.ptype = printType;
            this.periodType = periodType;
            this.from = from;
            this.to = to;
            this.사업장 = 사업장;
            this.유형 = 유형;
            this.sourceData = sourceData;

            if (this.ptype == 양식.발생일자별)
                this.Init("R_FI_TAXINOUT_0");
            else if (this.ptype == 양식.회계일자별)
                this.Init("R_FI_TAXINOUT_1");
            else if (this.ptype == 양식.거래처별)
                this.Init("R_FI_TAXINOUT_2");
            else if (this.ptype == 양식.세무구분별)
                this.Init("R_FI_TAXINOUT_3");
            else if (this.ptype == 양식.사업자등록별)
                this.Init("R_FI_TAXINOUT_4");
            else if (this.ptype == 양식.프로젝트별)
                this.Init("R_FI_TAXINOUT_5");
            else if (this.ptype == 양식.예산단위별)
                this.Init("R_FI_TAXINOUT_6");
        }

        protected override void CreateInstance()
        {
            Instance = this;
        }

        public void SetBinding()
        {
            #region Layout

            // The first label embeds the enum name, so 거래처별 gives 매입매출장(거래처별). Each label serves
            // both as the @@ field key and as the text passed to DD, so field names in the layout
            // must match these strings exactly.
            string[] strLabel = new string[] {
                "매입매출장(" + this.ptype.ToString() + ")",
                "발생일자",
                "적요",
                "세무구분",
                "거래처명",
                "사업자번호",
                "공급가액",
                "세액",
                "회계일자",
                "프로젝트"
            };

            string[] strData = new string[strLabel.Length];
            for (int i = 0; i < strLabel.Length; i++)
                this.RDF.SetData("@@" + strLabel[i], Global.MainFrame.DD(strLabel[i]));

            this.RDF.SetData("@@사업장", Global.MainFrame.DD("사업장") + " : " + this.사업장);
            this.RDF.SetData("@@유형", Global.MainFrame.DD("유형") + " : " + this.유형);

            // from and to must be non-null, because Length is read directly. An 8-character value
            // is split 4/2/2 with slashes, turning 12345678 into 1234/56/78; any other length
            // prints unchanged.
            string strFrom = "";
            if (from.Length == 8)
                strFrom = from.Substring(0, 4) + "/" + from.Substring(4, 2) + "/" + from.Substring(6, 2);
            else
                strFrom = from;

            string strTo = "";
            if (to.Length == 8)
                strTo = to.Substring(0, 4) + "/" + to.Substring(4, 2) + "/" + to.Substring(6, 2);
            else
                strTo = to;

            // The two period types differ only in the label; the range text is the same.
            switch (this.periodType)
            {
                case R_FI_TAXINOUT.기간.발생일자:
                    this.RDF.SetData("@@기간", Global.MainFrame.DD("발생일자") + " : " + strFrom + " ~ " + strTo);
                    break;
                case R_FI_TAXINOUT.기간.회계일자:
                    this.RDF.SetData("@@기간", Global.MainFrame.DD("회계일자") + " : " + strFrom + " ~ " + strTo);
                    break;

            }
            #endregion

            // Takes the text after the first dot of PrintFile, so the name must contain a dot. A
            // name ending in .DRF binds by the name DataTableName; any other extension binds to
            // the FI_TAXINOUT slot and sets Excel mode 1.
            switch (PrintFile.Split('.')[1])
            {
                case "DRF":
                    RDF.SetDataTable("DataTableName", this.sourceData);
                    break;
                default:
                    RDF.SetDataTable(this.sourceData, (int)DtName.FI_TAXINOUT);
                    RDF.PrintHelper.SetExcelMode(1);
                    break;
            }            
        }

        #region IPrint 멤버

        /// <summary>
        /// Both print hooks only report success.
        /// </summary>
        protected override bool OnPrint(PrintArgs args)
        {

            return true;
        }

        protected override bool SucceedPrint(PrintArgs args)
        {

            return true;
        }

        public void 결재란셋팅()
        {

        }
        #endregion
    }

    /// <summary>
    /// DtGroup is write-only and throws when given a null or empty table, so _dtGroup is either
    /// unset or has at least one row.
    /// </summary>
    class LinkIdDocu
    {
        private DataTable _dtGroup;

        internal DataTable DtGroup
        {
            set
            {
                if (value == null || value.Rows.Count == 0)
                    throw new Exception("그룹테이블의 데이터가 존재하지 않습니다");

                this._dtGroup = value;
            }
        }

        internal void Link(PrintArgs args, DataTable dt)
        {
            if (dt == null || dt.Rows.Count == 0) return;

            // 현재페이지의 회계단위,번호 조회
            string no_docu = this.GetCurrentNoDocu(args.page);

            // 현재전표의 데이터를 조회
            var target = dt.Select("NO_DOCU = '" + (no_docu ?? string.Empty).Replace("'", "''") + "'");
            if (target == null || target.Length == 0) return;

            // _2 의 숫자를 확인해서 리스트의 번호링크
            int page_idx = GetTailNum(args.var);
            // page_idx must index into target, and args.var needs at least four characters so the
            // column name taken below is non-empty.
            if (page_idx == -1 || target.Length <= page_idx || args.var.Length < 4) return;

            DataRow dr = target[page_idx];
            string columnName = args.var.Substring(1, args.var.Length - 3);
            string var = "@" + columnName + D.GetString(page_idx).PadLeft(2, '0');

            if (args.var == var)
            {
                if (dr.Table.Columns.Contains(columnName))
                    args.value = D.GetString(dr[columnName]);
            }
        }

        /// <summary>
        /// Pages are 1-based, so page 1 reads row 0. A page beyond the row count returns null, and
        /// DtGroup must have been set first.
        /// </summary>
        private string GetCurrentNoDocu(int page)
        {
            if (this._dtGroup.Rows.Count < page) return null;

            DataRow dr = this._dtGroup.Rows[page - 1];
            return D.GetString(dr["NO_DOCU"]);
        }

        /// <summary>
        /// 테일코드중 숫자부분을 찾아서 리턴
        /// 숫자가 없으면 -1반환
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        private static int GetTailNum(string var)
        {
            // Parses only the last two characters, so @AMT03 gives 3, while @AMT3 yields T3, which
            // does not parse and returns -1.
            int num = -1;
            if (string.IsNullOrEmpty(var) || var.Length <= 1 || !var.Contains("@"))
                return num;

            try
            {
                if (!int.TryParse(var.Substring(var.Length - 2, 2), out num))
                    return -1;
            }
            catch
            {
            }
            return num;
        }
    }

}
