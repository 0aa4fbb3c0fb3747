using System.Drawing;

namespace Alvelio.Objects
{
	/// <summary>
	/// フォント一覧の名前から作るフォント。lfFaceName は実際に使われる書体名。
	/// </summary>
	internal class ItiFont
	{
		public string lfFaceName = "";
		public float lfHeight;
		public FontStyle lfStyle;

		public static ItiFont CreateItiFont(string strName, float fSize, FontStyle style)
		{
			ItiFont itiFont = new ItiFont();
			itiFont.lfFaceName = strName;
			itiFont.lfHeight = fSize;
			itiFont.lfStyle = style;
			return itiFont;
		}
	}
}
