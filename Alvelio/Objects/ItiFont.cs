/*
 * Finds the family name the system really uses for a requested face, size and style, by creating a
 * font briefly and disposing of it; only that name is kept.
 */
using System.Drawing;

namespace Alvelio.Objects
{
	/// <summary>
	/// フォント一覧の名前から作るフォント。lfFaceName は実際に使われる書体名。
	/// </summary>
	internal class ItiFont
	{
		public string lfFaceName = "";

		/// <summary>
		/// 書体名、サイズ（ポイント）、スタイルでフォントを作る。作れない名前やスタイルは例外になる。
		/// </summary>
		public static ItiFont CreateItiFont(string strName, float fSize, FontStyle style)
		{
			ItiFont itiFont = new ItiFont();
			using (Font font = new Font(strName, fSize, style, GraphicsUnit.Point))
			{
				itiFont.lfFaceName = font.FontFamily.Name;
			}
			return itiFont;
		}
	}
}
