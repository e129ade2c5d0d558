/*
 * Prepares a report layout file for printing. The constructor records whether bound data is
 * mandatory and whether an approval box is drawn. Callers then fill dictionaries keyed by print
 * file name through the properties, and SetBinding applies form style, subtotal shading, string
 * data and tables for the current PrintFile. Data is bound according to the text after the first
 * dot, RDF or DRF. Merge is a separate helper that joins several tables on key columns into the
 * first one.
 */
using System.Collections.Generic;
using System.Data;
using Duzon.ERPU;
using Duzon.Windows.Print;

namespace account
{
    public class R_FI_STANDARD : PrintBase, IPrint
    {
        public R_FI_STANDARD(string ShortName, bool requireSetData, bool 결재란여부)
            : base(ShortName)
        {
			this.requireSetData = requireSetData;
            this._결재란여부 = 결재란여부;
        }

        private bool requireSetData;
        private bool _결재란여부;
        private Dictionary<string, object> _NoSheetData;
        private Dictionary<string, Dictionary<int, DataTable>> _SheetData;
        private Dictionary<string, 소계라인그리기> _소계음영;
        private Dictionary<string, int> _setFiexedFormStyle;
        private SetDataMap dataMap;

        protected override void CreateInstance()
        {
            Instance = this;
        }
        
		public enum 소계라인그리기
        {
            없음,
            상하,
            상하좌우
        }

        /// <summary>
        /// Both print hooks report success unconditionally, so this class never cancels printing.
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
			// Nothing is changed unless the flag given to the constructor is true.
			if (_결재란여부)
			{
				RDF.SetUsePrintApprove(false);
        		RDF.PrintHelper.SetDecision(101, RDF.PrintHelper.GetDecision(), Duzon.Common.Forms.Global.MainFrame.DD("결 재"), true);
			}
		}
            
        public void SetBinding()
        {
			if (_setFiexedFormStyle != null && _setFiexedFormStyle.ContainsKey(PrintFile))
				RDF.SetFixedformStyle(_setFiexedFormStyle[PrintFile]);
            
			// printfile keeps the name from before the language suffix is removed, and shading is
			// applied under that name. Every lookup below uses the stripped name: with language
			// JP, A_JP.RDF becomes A.RDF for the dictionaries.
			string printfile = PrintFile;
            switch (Duzon.Common.Forms.Global.MainFrame.LoginInfo.Language) 
			{
				case "JP": PrintFile = PrintFile.Replace("_JP.", "."); break;
				case "CH": PrintFile = PrintFile.Replace("_CH.", "."); break;
				case "US": PrintFile = PrintFile.Replace("_US.", "."); break;
			}

			if (_소계음영 != null && _소계음영.ContainsKey(PrintFile))
			{
				if (_소계음영[PrintFile] == 소계라인그리기.상하)
					Option.소계음영(printfile, Duzon.Windows.Print.PrintOption.TotalLineOption.TopBottom);
				else if (_소계음영[PrintFile] == 소계라인그리기.상하좌우)
					Option.소계음영(printfile, Duzon.Windows.Print.PrintOption.TotalLineOption.LeftTopRightBottom);
				else if (_소계음영[PrintFile] == 소계라인그리기.없음)
					Option.소계음영(printfile, Duzon.Windows.Print.PrintOption.TotalLineOption.Normal);
			}


			// Both checks throw before anything is bound. The first throws when neither dictionary
			// is set, and the second when neither one contains the current file name.
			if (this._NoSheetData == null && this._SheetData == null)
				throw new System.Exception("출력할수 있는 테이블이나 뷰가 설정되지 않았습니다");

			if ((this._NoSheetData == null || !this._NoSheetData.ContainsKey(PrintFile)) && (this._SheetData == null || !this._SheetData.ContainsKey(PrintFile)))
				throw new System.Exception("출력물 파일명이 정확하지 않습니다");

			// checkfile[1] is the text after the first dot, so A.RDF gives RDF. A name with no dot
			// makes that index throw, and any extension other than RDF or DRF binds nothing.
			string[] checkfile = (PrintFile).Split('.');

			if (requireSetData)			
				if (dataMap == null)
					throw new System.Exception("SetDataMap을 설정해야 합니다.");

			// When requireSetData is false, a missing map is allowed and no string data is set.
			if (dataMap != null && dataMap.IsValid)
				for (int i = 0; i < dataMap.Keys.Length; i++)
					switch (checkfile[1])
					{
						case "RDF":	RDF.SetData(dataMap.Keys[i], dataMap.Values[i]); break;
						case "DRF":	RDF.SetDrfStringData(dataMap.Keys[i], dataMap.Values[i]); break;
					}

			// When the name is in NoSheetData, SheetData is not consulted even if it holds the
			// same name. A DataView is first turned into a table, named default for DRF. A value
			// of any other type binds nothing.
			if (_NoSheetData != null && _NoSheetData.ContainsKey(PrintFile))
			{
				if (_NoSheetData[PrintFile] is DataView) 
				{
					switch (checkfile[1])
					{
						case "RDF":
							DataTable dt1 = ((DataView)_NoSheetData[PrintFile]).ToTable();
							RDF.SetDataTable(dt1, 1);
							break;
						case "DRF":
							DataTable dt2 = ((DataView)_NoSheetData[PrintFile]).ToTable();
							dt2.TableName = "default";
							RDF.SetDataTable(dt2, 1);
							break;
					}
				}
				else if (_NoSheetData[PrintFile] is DataTable)
				{
					switch (checkfile[1])
					{
						case "RDF":	
							RDF.SetDataTable(_NoSheetData[PrintFile] as DataTable, 1); 
							break;
						case "DRF":	
							string tableName = (_NoSheetData[PrintFile] as DataTable).TableName;
							RDF.SetDataTable(tableName, _NoSheetData[PrintFile] as DataTable); 
							break;
					}
				}
			}

			else if (_SheetData != null && _SheetData.ContainsKey(PrintFile))
				for (int i = 1; i <= _SheetData[PrintFile].Count; i++)
					switch (checkfile[1])
					{
						// Sheets are read by keys 1 to Count, so the inner dictionary must hold
						// exactly those keys; a missing key throws.
						case "RDF":	RDF.SetDataTable(_SheetData[PrintFile][i], i);break;
						case "DRF":	RDF.SetDataTable(_SheetData[PrintFile][i].TableName, _SheetData[PrintFile][i]); break;
					}
        }
        
        public Dictionary<string, object> NoSheetData
        {
            set { _NoSheetData = value; }
            get { return _NoSheetData; }
        }

        public Dictionary<string, Dictionary<int, DataTable>> SheetData
        {
            set { _SheetData = value; }
            get { return _SheetData; }
        }

        public Dictionary<string, 소계라인그리기> 소계음영
        {
            set { _소계음영 = value; }
            get { return _소계음영; }
        }

        public Dictionary<string, int> SetFiexedFormStyle
        {
            set { _setFiexedFormStyle = value; }
        }

        public SetDataMap DataMap
        {
            set { dataMap = value; }
        }

        /// <summary>
        /// After showing a message, returns a new empty table when either array is empty, when only
        /// one table is given, or when any table lacks a key column. Otherwise it returns the first
        /// table itself, so the caller's first table gains the other tables' columns and rows.
        /// </summary>
        public DataTable Merge(DataTable[] adt_arr, DataColumn[] adc_arr)
        {
            DataTable dt_return = new DataTable();

            if (adt_arr.Length < 1 || adc_arr.Length < 1)
            {
                Duzon.Common.Forms.Global.MainFrame.ShowMessage("Merge 에러", "Merge할 DataTable, pk DataColumn을 입력해주세요.");
                return dt_return;
            }

            if (adt_arr.Length == 1)
            {
                Duzon.Common.Forms.Global.MainFrame.ShowMessage("Merge 에러", "Merge할 DataTable를 2개 이상 입력해주세요.");
                return dt_return;
            }

            foreach (DataTable dt in adt_arr)
            {
                foreach (DataColumn dc in adc_arr)
                {
                    DataColumn dcTemp = dc;
                    if (!dt.Columns.Contains(dcTemp.ToString()))
                    {
                        Duzon.Common.Forms.Global.MainFrame.ShowMessage("Merge 에러", "Merge할 DataTable[" + dt.TableName + "] 안에 pk column [" + dcTemp.ColumnName + "]이 존재하지 않습니다.");
                        return dt_return;
                    }
                }
            }

            dt_return = adt_arr[0];

            for (int i = 1; i < adt_arr.Length; i++)
            {
                foreach (DataColumn dc in adt_arr[i].Columns)
                {
                    DataColumn dcTemp = dc;

                    if (!dt_return.Columns.Contains(dcTemp.ToString()))
                    {
                        dt_return.Columns.Add(new DataColumn(dcTemp.ColumnName, dcTemp.DataType));
                    }
                }

                // The key is rebuilt on every pass so it points at the base table's own columns.
                // Setting it throws if the base holds duplicate or null key values. Merge then
                // updates rows with matching keys and appends the rest.
                dt_return.PrimaryKey = System.Array.ConvertAll(adc_arr, dc => dt_return.Columns[dc.ColumnName]);
                dt_return.Merge(adt_arr[i], false, MissingSchemaAction.Add);
            }

            return dt_return;
        }
            
    }
}
