using System;
using FarPoint.Win.Spread;

namespace Alvelio
{
	/// <summary>
	/// 差し込みデータの表（文書と一緒に保存される）。0 列目は印刷する行のチェック、1 列目からがデータ。
	/// </summary>
	[Serializable]
	internal class ItiTableView
	{
		public SheetView m_sheet = null;
		public bool m_bSetHeader = false;
		public bool m_bSetSeperator = false;

		public bool MakeDataTable(string strFileName, int nCodePage, bool bShow)
		{
			return false;
		}

		public bool MakeExcelTable(string strFileName)
		{
			return false;
		}

		public void ParsingItiXML(string strValue)
		{
		}

		public void SetHeader(bool bHeader)
		{
			m_bSetHeader = bHeader;
		}
	}
}
