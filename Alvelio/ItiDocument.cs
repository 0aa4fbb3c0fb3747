/*
 * Holds one layout document in memory: drawing objects, a linked spreadsheet table, a background
 * bitmap, grid and guide settings and print settings. Binary serialization hooks re-encode the
 * background before writing; after reading, they push print settings to ItiRegistry.AutoValue,
 * install the sheet in the spread control and rebind every object to this instance. Older files go
 * through a native DLL into a temporary text file that ParsingXML walks line by line. Static
 * helpers convert between document units, screen pixels and background pixels by reading the
 * current document through ItiApp, so that document must be registered first.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Alvelio.Objects;
using Alvelio.MainClasses;

namespace Alvelio
{
	/// <summary>
	/// Serialization writes every instance field not marked NonSerialized, whatever region it sits
	/// in. A formatter does not run the constructor or field initializers when it reads a stream
	/// back, so NonSerialized instance fields such as m_strFileName, m_bIsModified and
	/// m_bIsUsedBoth come back as null or false.
	/// </summary>
	[Serializable]
	class ItiDocument : IDisposable
	{
		#region Dll Function Declarations

		/// <summary>
		/// CharSet.Ansi marshals the path strings as narrow strings in the system code page.
		/// OpenJalrelin3File reads the file written at the second path as text, and counts only a
		/// return of 1 from OpenOldVersinFile as success.
		/// </summary>
		[DllImport("JalreLinLinker.dll", CharSet = CharSet.Ansi)]
		static extern int OpenOldVersinFile(string strOpenFileName, string strTmpXmlFile);

		/// <summary>
		/// OpenJalrelin3File calls this for paths ending in "sid" and ignores its return value; it
		/// then reads the second path just as it does after OpenOldVersinFile.
		/// </summary>
		[DllImport("JalreLinLinker.dll", CharSet = CharSet.Ansi)]
		static extern int OpenOldTableFile(string strOpenFileName, string strTmpXmlFile);

		[DllImport("JalreLinLinker.dll", CharSet = CharSet.Ansi)]
		public static extern int SaveAsOldTableFile(string strOpenFileName, string strTmpXmlFile);

		/// <summary>
		/// ImageFromScanner treats any nonzero result as success, then decodes the image written at
		/// strOutFile. The window handle is the main frame's.
		/// </summary>
		[DllImport("JalreLinLinker.dll", CharSet = CharSet.Ansi)]
		public static extern int ScanImage(string strOutFile, IntPtr hWnd);

		/// <summary>
		/// The Rectangle goes by value. The callers here put the right and bottom edges in its
		/// Width and Height slots. Results are written to the file named by rt, which
		/// ParsingRectangleFile reads. AdjustOffsetAutoSecond treats a positive return as the
		/// number of rectangles found.
		/// </summary>
		[DllImport("Recog.dll", CharSet = CharSet.Ansi)]
		static extern int RecognizeRectangleOfImageFile(string strImageFileName, string rt, Rectangle ptrRegion);

		[DllImport("JalreLinLinker.dll", CharSet = CharSet.Ansi)]
		static extern int SelectScanner();

		[DllImport("gdi32")]
		public static extern int SetPixel(IntPtr hdc, int x, int y, int crColor);

		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern bool GetTextMetrics(IntPtr hdc, out TEXTMETRIC lptm);

		/// <summary>
		/// A font handle from CreateFont is a GDI object. It must be released with DeleteObject
		/// once it is no longer selected into a device context.
		/// </summary>
		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateFont(
								  int nHeight,               // 論理的な高さ
								  int nWidth,                // 論理的な平均幅
								  int nEscapement,           // 表示面と縦軸との角度
								  int nOrientation,          // ベースラインと横軸との角度
								  int fnWeight,              // フォントの太さ
								  uint fdwItalic,            // イタリック体指定
								  uint fdwUnderline,         // アンダーライン指定
								  uint fdwStrikeOut,         // 打ち消し線付き指定
								  uint fdwCharSet,           // キャラクタ・セット
								  uint fdwOutputPrecision,   // 出力精度
								  uint fdwClipPrecision,     // クリッピング精度
								  uint fdwQuality,           // 出力品質
								  uint fdwPitchAndFamily,    // ピッチとファミリー
								  string lpszFace); // 書体名

		/// <summary>
		/// Pens from CreatePen are GDI objects and are released with DeleteObject, like fonts and
		/// regions.
		/// </summary>
		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern IntPtr CreatePen(int nPenStyle, int nWidth, uint clrColor);

		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern bool DeleteObject(IntPtr hObj);

		/// <summary>
		/// Returns the object that was selected before. Selecting that handle back before deleting
		/// the new one keeps the device context valid.
		/// </summary>
		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern IntPtr SelectObject(
										IntPtr hdc,                // ターゲットのデバイスコンテキストへのハンドル
										IntPtr hfont);             // オブジェクトへのハンドル

		/// <summary>
		/// A device context made by CreateDC is released with DeleteDC, not ReleaseDC.
		/// </summary>
		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateDC(
			string lpszDriver,  // ドライバ名
			string lpszDevice,  // ディバイス名
			string lpszOutput,  // 出力先
			IntPtr lpInitData);        // 初期化情報

		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern bool DeleteDC(IntPtr hDC);

		[DllImport("user32", CharSet = CharSet.Auto)]
		public static extern int DrawTextW(
						  IntPtr hDC,                    // 描画を行うデバイス・コンテキスト
						  string lpstring,               // 出力する文字列を指すポインタ
						  int nCount,                    // 配列の長さ
						  ref RECT lpRect,               // クライアント座標で指定した直線で囲まれるように文字を書式化するための座標
						  uint uFormat);                 // DT_FORMATFLAGS ビットフラグの組み合わせによって、文字列を書式化する方法を指定する

		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern int SetGraphicsMode(
								IntPtr hDC,                // デバイス・コンテキスト (DC) のハンドル
								int nMode);                 // 設定するグラフィック・モードを指定する

		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern int SetBkMode(
							 IntPtr hDC,                // デバイス・コンテキストのハンドル
							 int nMode);                 // 背景モードを指示

		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern uint SetTextColor(
							 IntPtr hDC,                // デバイス・コンテキストのハンドル
							 uint uColor);               // テキスト色

		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateRectRgn(
								 int x,                      // 矩形の左端
								 int y,                      // 矩形の上端
								 int r,                      // 矩形の右端
								 int b);                     // 矩形の下端

		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern int SelectClipRgn(
								 IntPtr hDC,                // デバイス・コンテキストへのハンドル
								 IntPtr hRgn);              // 領域へのハンドル

		/// <summary>
		/// GDI applies a world transform only when SetGraphicsMode has put the device context into
		/// advanced mode first, so call that before this.
		/// </summary>
		[DllImport("gdi32", CharSet = CharSet.Auto)]
		public static extern int SetWorldTransform(
							  IntPtr hDC,                // デバイス・コンテキストのハンドル
							  ref XFORM lpxf);            // XForm構造体の変数

		[DllImport("PageSetupDlg.dll", CharSet = CharSet.Ansi)]
		public static extern int EnumeriateFontFamilies(string szTargetPath);

		[DllImport("PageSetupDlg.dll", CharSet = CharSet.Ansi)]
		public static extern bool InitializeTwain(IntPtr hWnd, string strPath);

		[DllImport("PageSetupDlg.dll", CharSet = CharSet.Ansi)]
		public static extern bool DeinitializeTwain();

		[DllImport("PageSetupDlg.dll", CharSet = CharSet.Ansi)]
		public static extern bool SelectTwain();

		[DllImport("PageSetupDlg.dll", CharSet = CharSet.Ansi)]
		public static extern bool BeginScan();

		[DllImport("PageSetupDlg.dll", CharSet = CharSet.Ansi)]
		public static extern int GetTwainState();

		[DllImport("PageSetupDlg.dll", CharSet = CharSet.Ansi)]
		public static extern int FilterTwainMessage(ref Message lpmsg);

		#endregion

		#region Constructor and Destructor

		/// <summary>
		/// Builds a new untitled document from the saved print preferences. It uses the main
		/// frame's PrintDocument when one exists, so the document name and printer defaults come
		/// from that shared object. Without a main frame it uses a private PrintDocument.
		/// </summary>
		public ItiDocument()
		{
			PrintDocument printDocument = (
				ItiApp.MainFrame != null ?
				ItiApp.MainFrame.printDocument : new PrintDocument());
			// Sets the shared print job name and this document's file name to the same NoTitle
			// resource string.
			printDocument.DocumentName = m_strFileName =
				Properties.Resources.NoTitle;

			m_bIsModified = false;
			m_bmpBackImage = null;
			m_fZoom = 1.0F;
			m_fTableZoom = 1.0F;

			// The stored adjust unit is cast straight to ItiUnit, so the registry value must be a
			// valid ItiUnit number.
			m_enumUnit = (ItiUnit)ItiRegistry.AutoValue.PrintAdjustUnit;
			m_bStretchToPage = ItiRegistry.AutoValue.PrintStretch;
			m_szfPrintScale.Width = ItiRegistry.AutoValue.PrintWidthRate;
			m_szfPrintScale.Height = ItiRegistry.AutoValue.PrintHeightRate;
			// PrintVertMove feeds X and PrintHorizMove feeds Y. OnDeserialized, OpenJalrelin3File
			// and AdjustOffsetAutoSecond write them back with the same pairing, which must stay
			// consistent.
			m_ptCoordinate.X = ItiRegistry.AutoValue.PrintVertMove;
			m_ptCoordinate.Y = ItiRegistry.AutoValue.PrintHorizMove;
			SetLockRate = ItiRegistry.AutoValue.PrintLock;

			// m_itiTable is already set by its field initializer at this point, so the header flag
			// is always cleared for a new document.
			if (m_itiTable != null) m_itiTable.m_bSetHeader = false;

			// Reading printer settings can throw when no usable printer is installed. The catch
			// then uses an empty printer name and a built-in A4 paper size with RawKind set to
			// PaperKind.A4, and logs the message.
			try
			{
				// プリンター名
				m_strPrinterName = printDocument.PrinterSettings.PrinterName;
				// 用紙サイズ
				m_PaperSize =
					printDocument.DefaultPageSettings.PaperSize;
			}
			catch (Exception exception)
			{
				printDocument.PrinterSettings.PrinterName = "";
				m_strPrinterName = "";
				m_PaperSize =
					new PaperSize("A4", 0x491, 0x33b);
				m_PaperSize.RawKind = (int)PaperKind.A4;
				ItiApp.WriteBJYLogFile(exception.Message);
			}
			// 縦印刷（ポートレートモード）
			m_bPrintPortrait =
				(!printDocument.DefaultPageSettings.Landscape);

			// Turns the decoder's dialog filter into a comma list. It takes the text between the
			// first '(' and the next ')', strips "*." and turns ';' into ','. For example, "Images
			// (*.bmp;*.png)" becomes "bmp,png" and then "bmp,png,pdf". The field is static, so
			// every new document rebuilds it.
			FileExtentionImage = Extension.ImageCodec.DecodeFilterString;
			int nLeftBracketPos = FileExtentionImage.IndexOf("(");
			if (nLeftBracketPos < 0)
				return;
			// If either bracket is missing, the constructor returns early. FileExtentionImage then
			// keeps the whole filter string, and the flag on the last line is not set.
			int nRightBracketPos =
				FileExtentionImage.IndexOf(")", nLeftBracketPos);
			if (nRightBracketPos < 0 || nRightBracketPos < nLeftBracketPos) return;
			FileExtentionImage = FileExtentionImage.Substring(
				nLeftBracketPos + 1, nRightBracketPos - nLeftBracketPos - 1);
			FileExtentionImage = FileExtentionImage.Replace("*.", "");
			FileExtentionImage = FileExtentionImage.Replace(";", ",");
			FileExtentionImage += ",pdf";
			// Reached only when the filter string had a bracketed extension list.
			PropSheet.ItiPrpRect.m_bInputSettle = true;
		}
		/// <summary>
		/// Runs only if Dispose was never called, because Dispose suppresses finalization. Any
		/// exception is logged so that it cannot escape on the finalizer thread.
		/// </summary>
		~ItiDocument()
		{
			try
			{
				if (m_itiTable.m_sheet != null)
					m_itiTable.m_sheet.Dispose();
				Dispose(false);
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
		}
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
		}
		/// <summary>
		/// Runs once every field has been read from the stream. It makes the loaded document the
		/// live one: it writes the print settings back to the registry, restores the background
		/// resolution, applies paper and orientation, and swaps the table sheet into the spread
		/// control. It then rebinds the objects. Any exception is logged, and the rest of the steps
		/// are skipped.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			try
			{
				// This is the reverse of the constructor's registry reads, with X going to
				// PrintVertMove and Y to PrintHorizMove.
				ItiRegistry.AutoValue.PrintAdjustUnit = (int)m_enumUnit;
				ItiRegistry.AutoValue.PrevPrintAdjustUnit = (int)m_prevenumUnit;
				ItiRegistry.AutoValue.PrintStretch = m_bStretchToPage;
				ItiRegistry.AutoValue.PrintWidthRate = m_szfPrintScale.Width;
				ItiRegistry.AutoValue.PrintHeightRate = m_szfPrintScale.Height;
				ItiRegistry.AutoValue.PrintHorizMove = m_ptCoordinate.Y;
				ItiRegistry.AutoValue.PrintVertMove = m_ptCoordinate.X;
				ItiRegistry.AutoValue.PrintLock = SetLockRate;
				ItiRegistry.AutoValue.ApplyVerzMove = m_ptPrivCoordinate.X;
				ItiRegistry.AutoValue.ApplyHorzMove = m_ptPrivCoordinate.Y;
				ItiRegistry.AutoValue.ApplyPrint = true;

				// Streams without m_szfBackImageDPI leave it at zero because it is an
				// OptionalField, so the resolution is restored only when both values are positive.
				if (m_bmpBackImage != null && m_szfBackImageDPI.Width > 0 && m_szfBackImageDPI.Height > 0)
					m_bmpBackImage.SetResolution(m_szfBackImageDPI.Width, m_szfBackImageDPI.Height);

				if (ItiApp.MainFrame != null && ItiApp.MainFrame.printDocument != null)
				{
					ItiApp.MainFrame.printDocument.DefaultPageSettings.Landscape = !m_bPrintPortrait;
					ItiApp.MainFrame.printDocument.DefaultPageSettings.PaperSize = m_PaperSize;
				}

				// The deserialized sheet replaces every sheet in the target spread control. The
				// main frame's control is used normally, and ItiApp.fpSpread when
				// ItiApp.IsProcessCommandLine is set.
				if (m_itiTable.m_sheet != null)
				{
					if (!ItiApp.IsProcessCommandLine)
					{
						ItiApp.MainFrame.GetSpread().Sheets.Clear();
						ItiApp.MainFrame.GetSpread().Sheets.Add(m_itiTable.m_sheet);

						ItiApp.MainFrame.GetSpread().TabStripPolicy =
							FarPoint.Win.Spread.TabStripPolicy.Always;
						ItiApp.MainFrame.GetSpread().ColumnSplitBoxPolicy =
							FarPoint.Win.Spread.SplitBoxPolicy.Always;
						ItiApp.MainFrame.GetSpread().RowSplitBoxPolicy =
							FarPoint.Win.Spread.SplitBoxPolicy.Always;
						ItiApp.MainFrame.menuWindowBoth_Click(this, new EventArgs());
					}
					else
					{
						ItiApp.fpSpread.Sheets.Clear();
						ItiApp.fpSpread.Sheets.Add(m_itiTable.m_sheet);
					}
				}
				// The document is registered as current before the object loop below. The static
				// unit helpers in this class read the current document through these same fields.
				if (!ItiApp.IsProcessCommandLine)
					ItiApp.MainFrame.m_itiDoc = this;
				else
					ItiApp.itiDoc = this;

				// Sets m_pDocument to this instance on each top-level object, on each object one
				// level inside a group, and on each rect owned by a table link. Rects also get
				// default fonts filled in and are refreshed.
				foreach (ItiDrawObject itiObject in m_listObjects)
				{
					itiObject.m_pDocument = this;
					if (itiObject is ItiRect)
					{
                        ((ItiRect)itiObject).SetEmptyedDefaultFont();
                        ((ItiRect)itiObject).Refresh();
					}
					else if (itiObject is ItiTableLink)
					{
						// After the link rects are rebound, AssignCellLabel runs. BeginRow is then
						// assigned its own value, which runs its property setter again with the
						// current row.
						foreach (ItiRect rectLink in ((ItiTableLink)itiObject).m_listLinkRect)
						{
                            rectLink.SetEmptyedDefaultFont();
                            rectLink.m_pDocument = this;
						}
						((ItiTableLink)itiObject).AssignCellLabel();
						((ItiTableLink)itiObject).BeginRow = ((ItiTableLink)itiObject).BeginRow;
					}
					else if (itiObject is ItiGroup)
					{
						// Only direct members of a group are visited; a group nested inside a
						// group is not rebound here.
						ItiGroup itiGroup = itiObject as ItiGroup;
						foreach (ItiDrawObject itiGroupObject in itiGroup.m_listGroupObject)
						{
							itiGroupObject.m_pDocument = this;
							if (itiGroupObject is ItiRect)
							{
                                ((ItiRect)itiGroupObject).SetEmptyedDefaultFont();
                                ((ItiRect)itiGroupObject).Refresh();
							}
							else if (itiGroupObject is ItiTableLink)
							{
								ItiTableLink tableLink = itiGroupObject as ItiTableLink;
								foreach (ItiRect rectLink in tableLink.m_listLinkRect)
								{
                                    rectLink.SetEmptyedDefaultFont();
                                    rectLink.m_pDocument = this;
								}
								((ItiTableLink)itiGroupObject).AssignCellLabel();
								((ItiTableLink)itiGroupObject).BeginRow = ((ItiTableLink)itiGroupObject).BeginRow;
							}
						}
					}
				}

				GC.Collect();
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
		}
		/// <summary>
		/// Runs before the fields are written. It flattens the background onto a white bitmap of
		/// the same size and resolution, and encodes it in the format chosen by nBackImageSaveType.
		/// It then decodes that file back into m_bmpBackImage, so the bitmap written to the stream
		/// is the re-encoded one.
		/// </summary>
		[OnSerializing]
		private void OnSerializing(StreamingContext context)
		{
			// 元データを
			string strTemFileName = ItiApp.WorkPath + "bmpBackSave";

			// The source is read through ItiApp.MainFrame.m_itiDoc while this instance's own field
			// is replaced below. Serializing therefore expects this object to be the main frame's
			// current document, with a background loaded.
			Size size = ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.Size;
			Bitmap bmpSrc = new Bitmap(size.Width, size.Height);
			bmpSrc.SetResolution(ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.HorizontalResolution,
				ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.VerticalResolution);
			// libgdiplus は画像ファイルにもシリアル化した画像にも解像度を残さない（96 dpi か 0 で読まれる）ので、
			// 背景の解像度は m_szfBackImageDPI に保存して、読み直した背景に戻す
			m_szfBackImageDPI = new SizeF(bmpSrc.HorizontalResolution, bmpSrc.VerticalResolution);
			// Filling with white first means transparent areas of the background end up white
			// after drawing.
			Graphics graphics = Graphics.FromImage(bmpSrc);
			graphics.FillRectangle(new System.Drawing.SolidBrush(Color.White), 0, 0, size.Width, size.Height);
			// The translate and the negative half-size offset cancel, so the image lands at the
			// origin. For 801×600, the translate is (400,300) and the image is drawn at
			// (-400,-300), because integer division truncates toward zero.
			graphics.TranslateTransform(size.Width / 2, size.Height / 2, System.Drawing.Drawing2D.MatrixOrder.Append);
			graphics.DrawImage(ItiApp.MainFrame.m_itiDoc.m_bmpBackImage, -size.Width / 2, -size.Height / 2);
			graphics.Dispose();

			// A value of 0 saves as BMP, 1 as JPEG, and any other value as PNG. The extension is
			// added to strTemFileName so that the decoder can recognise the format.
			if (ItiApp.MainFrame.m_itiDoc.nBackImageSaveType == 0)
			{
				bmpSrc.Save(ItiApp.WorkPath + "bmpTempBackSave", System.Drawing.Imaging.ImageFormat.Bmp);
				strTemFileName += ".bmp";
			}
			else if (ItiApp.MainFrame.m_itiDoc.nBackImageSaveType == 1)
			{
				bmpSrc.Save(ItiApp.WorkPath + "bmpTempBackSave", System.Drawing.Imaging.ImageFormat.Jpeg);
				strTemFileName += ".jpg";
			}
			else
			{
				bmpSrc.Save(ItiApp.WorkPath + "bmpTempBackSave", System.Drawing.Imaging.ImageFormat.Png);
				strTemFileName += ".png";
			}

			// The old background is disposed before the re-encoded file is decoded into its place.
			m_bmpBackImage.Dispose();
			bmpSrc.Dispose();
			m_bmpBackImage = null;
			bmpSrc = null;
			// Copies the extensionless temporary file to the name with the extension and
			// overwrites it. Only that copy is deleted after decoding.
			File.Copy(ItiApp.WorkPath + "bmpTempBackSave", strTemFileName, true);
			m_bmpBackImage =
				Extension.ImageCodec.Decode(strTemFileName);
			File.Delete(strTemFileName);
			// Re-applies the resolution captured above, because the decoded image may not keep it.
			m_bmpBackImage.SetResolution(m_szfBackImageDPI.Width, m_szfBackImageDPI.Height);
		}
		[OnSerialized]
		private void OnSerialized(StreamingContext context)
		{
		}
		/// <summary>
		/// Standard dispose: releases everything once and tells the runtime not to run the
		/// finalizer.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposing flag is not consulted, so a call from the finalizer releases the same
		/// objects as Dispose(). After the first call, m_itiTable and the three lists are null, so
		/// any member touching them throws; the disposed flag makes later calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (m_itiTable.m_sheet != null)
					m_itiTable.m_sheet.Dispose();
				m_itiTable = null;
				if (m_bmpBackImage != null) m_bmpBackImage.Dispose();
				m_bmpBackImage = null;
				m_listHGuide.Clear();
				m_listHGuide = null;
				m_listVGuide.Clear();
				m_listVGuide = null;
				m_listObjects.Clear();
				m_listObjects = null;
				this.disposed = true;
			}
		}
		#endregion
		#region Public Member Functions
		/// <summary>
		/// Converts a value in the current document's unit to screen pixels, or to background-image
		/// pixels when bConsiderBackImage is set. For example, 2.54 cm at 96 dpi gives 96 px, and
		/// with a 300 dpi background that becomes 300. An unlisted unit leaves the result at (0,0).
		/// </summary>
		internal static PointF GetValueInUnitCurrent(PointF ptPointUnit, bool bConsiderBackImage)
		{
			PointF ptRet = new PointF();
			if (!ItiApp.IsProcessCommandLine)
			{
				switch (ItiApp.MainFrame.m_itiDoc.m_enumUnit)
				{
					case ItiUnit.Centimeter:
						ptRet = new PointF(
							ptPointUnit.X / 2.54f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 2.54f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptRet = new PointF(
							ptPointUnit.X * ItiApp.ScreenResolution.X,
							ptPointUnit.Y * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptRet = new PointF(
							ptPointUnit.X / 25.4f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 25.4f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptRet = ptPointUnit; break;
					case ItiUnit.Point:
						ptRet = new PointF(
							ptPointUnit.X / 72.0f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 72.0f * ItiApp.ScreenResolution.Y);
						break;
				}
				// Pixel values are never rescaled to the background. For every other unit the
				// background must be loaded, or this throws.
				if (bConsiderBackImage &&
					ItiApp.MainFrame.m_itiDoc.m_enumUnit != ItiUnit.Pixel)
				{
					ptRet = new PointF(
						ptRet.X / ItiApp.ScreenResolution.X *
							ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.HorizontalResolution,
						ptRet.Y / ItiApp.ScreenResolution.Y *
							ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.VerticalResolution);
				}
			}
			else
			{
				// The same conversion, reading the document through ItiApp.itiDoc when
				// ItiApp.IsProcessCommandLine is set.
				switch (ItiApp.itiDoc.m_enumUnit)
				{
					case ItiUnit.Centimeter:
						ptRet = new PointF(
							ptPointUnit.X / 2.54f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 2.54f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptRet = new PointF(
							ptPointUnit.X * ItiApp.ScreenResolution.X,
							ptPointUnit.Y * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptRet = new PointF(
							ptPointUnit.X / 25.4f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 25.4f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptRet = ptPointUnit; break;
					case ItiUnit.Point:
						ptRet = new PointF(
							ptPointUnit.X / 72.0f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 72.0f * ItiApp.ScreenResolution.Y);
						break;
				}
				if (bConsiderBackImage &&
					ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
				{
					ptRet = new PointF(
						ptRet.X / ItiApp.ScreenResolution.X *
							ItiApp.itiDoc.m_bmpBackImage.HorizontalResolution,
						ptRet.Y / ItiApp.ScreenResolution.Y *
							ItiApp.itiDoc.m_bmpBackImage.VerticalResolution);
				}
			}
			return ptRet;
		}
		/// <summary>
		/// Same as GetValueInUnitCurrent, but the unit conversion uses m_prevenumUnit. The test
		/// that decides whether to rescale to the background still checks m_enumUnit, not the
		/// previous unit.
		/// </summary>
		internal static PointF GetPrevValueInUnitCurrent(PointF ptPointUnit, bool bConsiderBackImage)
		{
			PointF ptRet = new PointF();
			if (!ItiApp.IsProcessCommandLine)
			{
				switch (ItiApp.MainFrame.m_itiDoc.m_prevenumUnit)
				{
					case ItiUnit.Centimeter:
						ptRet = new PointF(
							ptPointUnit.X / 2.54f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 2.54f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptRet = new PointF(
							ptPointUnit.X * ItiApp.ScreenResolution.X,
							ptPointUnit.Y * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptRet = new PointF(
							ptPointUnit.X / 25.4f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 25.4f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptRet = ptPointUnit; break;
					case ItiUnit.Point:
						ptRet = new PointF(
							ptPointUnit.X / 72.0f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 72.0f * ItiApp.ScreenResolution.Y);
						break;
				}
				if (bConsiderBackImage &&
					ItiApp.MainFrame.m_itiDoc.m_enumUnit != ItiUnit.Pixel)
				{
					ptRet = new PointF(
						ptRet.X / ItiApp.ScreenResolution.X *
							ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.HorizontalResolution,
						ptRet.Y / ItiApp.ScreenResolution.Y *
							ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.VerticalResolution);
				}
			}
			else
			{
				switch (ItiApp.itiDoc.m_prevenumUnit)
				{
					case ItiUnit.Centimeter:
						ptRet = new PointF(
							ptPointUnit.X / 2.54f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 2.54f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptRet = new PointF(
							ptPointUnit.X * ItiApp.ScreenResolution.X,
							ptPointUnit.Y * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptRet = new PointF(
							ptPointUnit.X / 25.4f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 25.4f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptRet = ptPointUnit; break;
					case ItiUnit.Point:
						ptRet = new PointF(
							ptPointUnit.X / 72.0f * ItiApp.ScreenResolution.X,
							ptPointUnit.Y / 72.0f * ItiApp.ScreenResolution.Y);
						break;
				}
				if (bConsiderBackImage &&
					ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
				{
					ptRet = new PointF(
						ptRet.X / ItiApp.ScreenResolution.X *
							ItiApp.itiDoc.m_bmpBackImage.HorizontalResolution,
						ptRet.Y / ItiApp.ScreenResolution.Y *
							ItiApp.itiDoc.m_bmpBackImage.VerticalResolution);
				}
			}
			return ptRet;
		}
		/// <summary>
		/// The inverse of GetValueInUnitCurrent: pixels to the document unit. With
		/// bConsiderBackImage, 300 background pixels at 300 dpi on a 96 dpi screen become
		/// 300×2.54/96 = 7.9375 cm, then ×96/300 = 2.54 cm.
		/// </summary>
		internal static PointF GetValueInCurrentUnit(PointF ptPointUnit, bool bConsiderBackImage)
		{
			PointF ptRet = new PointF();
			if (!ItiApp.IsProcessCommandLine)
			{
				switch (ItiApp.MainFrame.m_itiDoc.m_enumUnit)
				{
					case ItiUnit.Centimeter:
						ptRet = new PointF(
							ptPointUnit.X * 2.54f / ItiApp.ScreenResolution.X,
							ptPointUnit.Y * 2.54f / ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptRet = new PointF(
							ptPointUnit.X / ItiApp.ScreenResolution.X,
							ptPointUnit.Y / ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptRet = new PointF(
							ptPointUnit.X * 25.4f / ItiApp.ScreenResolution.X,
							ptPointUnit.Y * 25.4f / ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptRet = ptPointUnit; break;
					case ItiUnit.Point:
						ptRet = new PointF(
							ptPointUnit.X * 72.0f / ItiApp.ScreenResolution.X,
							ptPointUnit.Y * 72.0f / ItiApp.ScreenResolution.Y);
						break;
				}
				if (bConsiderBackImage &&
					ItiApp.MainFrame.m_itiDoc.m_enumUnit != ItiUnit.Pixel)
				{
					ptRet = new PointF(
						ptRet.X * ItiApp.ScreenResolution.X /
							ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.HorizontalResolution,
						ptRet.Y * ItiApp.ScreenResolution.Y /
							ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.VerticalResolution);
				}
			}
			else
			{
				switch (ItiApp.itiDoc.m_enumUnit)
				{
					case ItiUnit.Centimeter:
						ptRet = new PointF(
							ptPointUnit.X * 2.54f / ItiApp.ScreenResolution.X,
							ptPointUnit.Y * 2.54f / ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptRet = new PointF(
							ptPointUnit.X / ItiApp.ScreenResolution.X,
							ptPointUnit.Y / ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptRet = new PointF(
							ptPointUnit.X * 25.4f / ItiApp.ScreenResolution.X,
							ptPointUnit.Y * 25.4f / ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptRet = ptPointUnit; break;
					case ItiUnit.Point:
						ptRet = new PointF(
							ptPointUnit.X * 72.0f / ItiApp.ScreenResolution.X,
							ptPointUnit.Y * 72.0f / ItiApp.ScreenResolution.Y);
						break;
				}
				if (bConsiderBackImage &&
					ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
				{
					ptRet = new PointF(
						ptRet.X * ItiApp.ScreenResolution.X /
							ItiApp.itiDoc.m_bmpBackImage.HorizontalResolution,
						ptRet.Y * ItiApp.ScreenResolution.Y /
							ItiApp.itiDoc.m_bmpBackImage.VerticalResolution);
				}
			}
			return ptRet;
		}
		/// <summary>
		/// Converts a value in the current unit to points at 72 per inch. For example, 2.54 cm
		/// gives 72 and 96 px at 96 dpi gives 72. It reads the unit only through ItiApp.MainFrame,
		/// so it needs the main frame to exist.
		/// </summary>
		internal static PointF GetValueInPoint(PointF ptNowUnit)
		{
			PointF ptRet = new PointF();

			switch (ItiApp.MainFrame.m_itiDoc.m_enumUnit)
			{
				case ItiUnit.Centimeter:
					ptRet = new PointF(
						ptNowUnit.X * 72.0f / 2.54f,
						ptNowUnit.Y * 72.0f / 2.54f);
					break;
				case ItiUnit.Inch:
					ptRet = new PointF(
						ptNowUnit.X * 72.0f,
						ptNowUnit.Y * 72.0f);
					break;
				case ItiUnit.Milimeter:
					ptRet = new PointF(
						ptNowUnit.X * 72.0f / 25.4f,
						ptNowUnit.Y * 72.0f / 25.4f);
					break;
				case ItiUnit.Pixel:
					ptRet = new PointF(
						ptNowUnit.X * 72.0f / ItiApp.ScreenResolution.X,
						ptNowUnit.Y * 72.0f / ItiApp.ScreenResolution.Y);
					break;
				case ItiUnit.Point:
					ptRet = ptNowUnit; break;
			}
			return ptRet;
		}
		/// <summary>
		/// Scans into a fixed file under the work path and makes the decoded image the new
		/// background, disposing the old one. If decoding fails, it returns false without touching
		/// the background, and the scan file stays. Exceptions are logged and give false.
		/// </summary>
		internal bool ImageFromScanner()
		{
			try
			{
				string strImageFile = ItiApp.WorkPath + "ScanedImageFile.bmp";
				if (ScanImage(strImageFile, ItiApp.MainFrame.Handle) != 0)
				{
					Bitmap bmpDecode = Extension.ImageCodec.Decode(strImageFile);
					if (bmpDecode == null) { return false; }
					else
					{
						if (m_bmpBackImage != null) m_bmpBackImage.Dispose();
						m_bmpBackImage = null;
						m_bmpBackImage = bmpDecode;
						File.Delete(strImageFile);
						return true;
					}
				}
				else
				{
					return false;
				}
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				return false;
			}
		}
		/// <summary>
		/// The native result is ignored. Failures to load or call the DLL are logged rather than
		/// rethrown.
		/// </summary>
		internal void OnSelectScanner()
		{
			try
			{
				SelectScanner();
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
		}
		#region Function of Conversion
		/// <summary>
		/// When DisplaySystemPixelUnit is false, the source is taken to be in the document unit and
		/// converted to screen pixels. Otherwise it is first read as screen pixels and turned into
		/// points, then converted as if in the document unit. For example, 96 at 96 dpi becomes 72,
		/// which the Millimeter case turns into about 272.1.
		/// </summary>
		internal static PointF ConvertCoordinateValue(PointF ptSource)
		{
			PointF ptReturn;
			if (!DisplaySystemPixelUnit)
			{
				ptReturn = GetValueInUnitCurrent(ptSource, false);
			}
			else
			{
				ptReturn = GetValueInUnitCurrent(
					new PointF(ptSource.X * 72.0f / ItiApp.ScreenResolution.X,
						ptSource.Y * 72.0f / ItiApp.ScreenResolution.Y), false);
			}

			return ptReturn;
		}
		/// <summary>
		/// Same as ConvertCoordinateValue, but with the previous unit through
		/// GetPrevValueInUnitCurrent; the background is never considered.
		/// </summary>
		internal static PointF ConvertPrevCoordinateValue(PointF ptSource)
		{
			PointF ptReturn;
			if (!DisplaySystemPixelUnit)
			{
				ptReturn = GetPrevValueInUnitCurrent(ptSource, false);
			}
			else
			{
				ptReturn = GetPrevValueInUnitCurrent(
					new PointF(ptSource.X * 72.0f / ItiApp.ScreenResolution.X,
						ptSource.Y * 72.0f / ItiApp.ScreenResolution.Y), false);
			}
			return ptReturn;
		}
		#endregion
		#endregion
		#region Private Member Functions
		/// <summary>
		/// Loads an older document or a table file by having the native DLL write a text dump under
		/// the work path, then parsing that dump. It fixes up images, print settings and paper, and
		/// converts positions to pixels. It returns false when the DLL reports failure or when any
		/// step throws.
		/// </summary>
		internal bool OpenJalrelin3File(string strFilePathName)
		{
			try
			{
				// The temporary name is the file name up to its first dot, plus ".xml".
				// "report.v2.tp3" gives "report.xml". A name with no dot loses its last character,
				// so "form" gives "for.xml".
				int nPathNameCharIndex = strFilePathName.LastIndexOf(Path.DirectorySeparatorChar);
				string strFileName = strFilePathName.Substring(
					nPathNameCharIndex + 1, strFilePathName.Length - nPathNameCharIndex - 1);
				nPathNameCharIndex = strFileName.IndexOf(".");
				if (nPathNameCharIndex == -1)
					nPathNameCharIndex = strFileName.Length - 1;
				strFileName = strFileName.Substring(0, nPathNameCharIndex);
				string strasTmpXmlFileOut = ItiApp.WorkPath + strFileName + ".xml";

				int nRet;
				// The extension test compares the last three characters case-sensitively with
				// "sid". A path shorter than three characters throws here and the method returns
				// false.
				if (strFilePathName.Substring(
					strFilePathName.Length - 3, 3) == "sid")
				{
					OpenOldTableFile(strFilePathName, strasTmpXmlFileOut);
					m_strFileName = strFilePathName;
				}
				else
				{
					nRet = OpenOldVersinFile(strFilePathName, strasTmpXmlFileOut);
					if (nRet != 1) return false;
				}

				byte[] tmpData;
				// The whole dump is read into memory before decoding.
				FileStream fsln = File.OpenRead(strasTmpXmlFileOut);
				using (fsln)
				{
					tmpData = new byte[fsln.Length];
					fsln.Read(tmpData, 0, tmpData.Length);
				}
				Encoding enc;
				// Decodes as UTF-8 only if the first bytes match the UTF-8 preamble, and otherwise
				// with Encoding.Default. A dump shorter than the preamble throws on indexing, so
				// the load returns false.
				byte[] preamble = Encoding.UTF8.GetPreamble();
				bool bHasUtf8Bom = true;
				for (int bi = 0; bi < preamble.Length; bi++)
				{
					if (preamble[bi] != tmpData[bi])
					{
						bHasUtf8Bom = false;
						break;
					}
				}
				if (bHasUtf8Bom)
				{
					enc = Encoding.UTF8;
				}
				else
				{
					enc = Encoding.Default;
				}
				ParsingXML(enc.GetString(tmpData));

				// Rects with a formula are refreshed only after every object has been parsed into
				// the list.
				for (int itmp = 0; itmp < m_listObjects.Count; ++itmp)
				{
					if (m_listObjects[itmp] is ItiRect)
					{
						ItiRect rect = m_listObjects[itmp] as ItiRect;
						if (rect.Formula != "")
							rect.Refresh();
					}
				}
				// Deletes the image files that image objects name, but only those that resolve
				// inside ItiApp.WorkPath.
				for (int itmp = 0; itmp < m_listObjects.Count; ++itmp)
				{
					if (m_listObjects[itmp] is ItiImage)
					{
						ItiImage img = m_listObjects[itmp] as ItiImage;
						if (img.m_szFileName != null && img.m_szFileName != "" &&
							IsInsideWorkPath(img.m_szFileName))
						{
							File.Delete(img.m_szFileName);
						}
					}
				}

				// When ItiApp.IsProcessCommandLine is set, the registry is filled from
				// ItiApp.itiDoc rather than from this instance, so that field must already point
				// at this document.
				if (!ItiApp.IsProcessCommandLine)
				{
					ItiRegistry.AutoValue.PrintVertMove = m_ptCoordinate.X;
					ItiRegistry.AutoValue.PrintHorizMove = m_ptCoordinate.Y;
					ItiRegistry.AutoValue.ApplyVerzMove = m_ptPrivCoordinate.X;
					ItiRegistry.AutoValue.ApplyHorzMove = m_ptPrivCoordinate.Y;
					ItiRegistry.AutoValue.ApplyPrint = true;
				}
				else
				{
					ItiRegistry.AutoValue.PrintVertMove = ItiApp.itiDoc.m_ptCoordinate.X;
					ItiRegistry.AutoValue.PrintHorizMove = ItiApp.itiDoc.m_ptCoordinate.Y;
					ItiRegistry.AutoValue.ApplyVerzMove = ItiApp.itiDoc.m_ptPrivCoordinate.X;
					ItiRegistry.AutoValue.ApplyHorzMove = ItiApp.itiDoc.m_ptPrivCoordinate.Y;
					ItiRegistry.AutoValue.ApplyPrint = true;
				}
				if (!ItiApp.IsProcessCommandLine)
				{
					ItiApp.MainFrame.printDocument.DefaultPageSettings.Landscape = !m_bPrintPortrait;
					ItiApp.MainFrame.printDocument.DefaultPageSettings.PaperSize = m_PaperSize;
				}
				else
				{
					ItiApp.printDocument.DefaultPageSettings.Landscape = !m_bPrintPortrait;
					ItiApp.printDocument.DefaultPageSettings.PaperSize = m_PaperSize;
				}
				// Table files and documents without a background keep their coordinates as parsed.
				// Otherwise positions are scaled by 72/dpi of the background, or by 1 when
				// DisplaySystemPixelUnit is true. At 300 dpi, a left edge of 300 becomes 72.
				if (m_bmpBackImage != null &&
					strFilePathName.Substring(strFilePathName.Length - 3, 3) != "sid")
				{
					// ラスタから抽出したオブジェクト位置情報を論理単位からピクセル単位に変換
					PointF ptTranslate;
					if (!DisplaySystemPixelUnit)
					{
						ptTranslate = new PointF(
							(float)72.0 / m_bmpBackImage.HorizontalResolution,
							(float)72.0 / m_bmpBackImage.VerticalResolution);
					}
					else
					{
						ptTranslate = new PointF(1.0f, 1.0f);
					}

					// ラスタから抽出したオブジェクト位置情報をピクセル単位に変換
					foreach (ItiDrawObject obj in m_listObjects)
					{
						// Only the top-level regions are scaled; the rect lists inside groups or
						// table links are not visited here.
						obj.Region = new RectangleF(obj.Region.X * ptTranslate.X,
							obj.Region.Y * ptTranslate.Y,
							obj.Region.Width * ptTranslate.X,
							obj.Region.Height * ptTranslate.Y);
					}
					// ラスタから抽出したガイド位置情報をピクセル単位に変換
					for (int nIndex = 0; nIndex < m_listHGuide.Count; nIndex++)
					{
						// The horizontal guides use the X factor and the vertical guides the Y
						// factor. These differ only when the background's two resolutions differ.
						m_listHGuide[nIndex] = m_listHGuide[nIndex] * ptTranslate.X;
					}
					for (int nIndex = 0; nIndex < m_listVGuide.Count; nIndex++)
					{
						m_listVGuide[nIndex] = m_listVGuide[nIndex] * ptTranslate.Y;
					}

					// ラスタから抽出したセル枠幅（グリッドサイズ）をピクセル単位に変換
					m_ptGridSize = new SizeF(
						m_ptGridSize.Width * ptTranslate.X,
						m_ptGridSize.Height * ptTranslate.Y);
					// ラスタから抽出した印刷位置情報をピクセル単位に変換
					m_ptCoordinate.X *= ptTranslate.X;
					// The print offset is scaled with the same factors, after it has already been
					// written to the registry above.
					m_ptCoordinate.Y *= ptTranslate.Y;
				}
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reads the line-based dump produced by the native converter. It splits the text on
		/// "\r\r\n", takes the first &lt;tag&gt; of each piece and its value, and applies that
		/// value by tag name. Parsing stops at the first piece without a complete tag, which
		/// includes a blank one. An exception logs and ends parsing, keeping what was already
		/// applied.
		/// </summary>
		private void ParsingXML(string strFileText)
		{
			// ========== 5.25 修正 ========>
			strFileText = strFileText.Replace("<m_objects>\r\r\n", "");
			// Removing the <m_objects> wrapper lines lets each object tag appear as a line of its
			// own and reach the switch below.
			strFileText = strFileText.Replace("</m_objects>\r\r\n", "");
			// <========== 5.25 修正 ==========

			string strText = strFileText;

			string strSubSection;
			string strTag;
			string strValue;
			int nBeginIndex, nEndIndex;
			// This starts at A4 and is replaced only by an nPrintPaper value.
			int nPrintPaperKind = (int)PaperKind.A4;
			bool bGuideType = true;
			try
			{
				while (true)
				{
					if (strText.Length <= 0) break;

					// Takes one piece and removes it together with its three-character separator.
					// The last piece has no separator, and Math.Min keeps the removal in range.
					nEndIndex = strText.IndexOf("\r\r\n");
					if (nEndIndex < 0)
						nEndIndex = strText.Length;
					strSubSection = strText.Substring(0, nEndIndex);
					strText = strText.Remove(
						0, Math.Min(strText.Length, nEndIndex + 3));
					nBeginIndex = strSubSection.IndexOf("<");

					if (nBeginIndex < 0) break;
					nEndIndex = strSubSection.IndexOf(">", nBeginIndex);
					if (nEndIndex < 0) break;

					strTag = strSubSection.Substring(
						nBeginIndex + 1, nEndIndex - nBeginIndex - 1);
					// For "<m_bShowGrid>1</m_bShowGrid>", the value starts at 0+11+2 = 13. The "/"
					// is found at 15, and the value is Substring(13, 15-13-1) = "1". The extra -1
					// drops the '<' before the '/'.
					nBeginIndex =
						strSubSection.IndexOf("<" + strTag + ">") +
						strTag.Length + 2;
					nEndIndex = strSubSection.IndexOf("/" + strTag);
					// When the closing tag is not in this piece, the value runs on into the
					// following text, up to "/tag".
					if (nEndIndex < 0)
					{
						// ========== ６.22 修正 ========>
						nBeginIndex = 0;
						// The value stops just before the '<'. The removal covers '/', the tag,
						// '>' and the three-character separator, which is tag length + 5. If the
						// closing tag is missing, Substring gets a negative length and the
						// exception ends parsing.
						nEndIndex = strText.IndexOf("/" + strTag);
						strValue = strText.Substring(0, nEndIndex - 1);
						strText = strText.Remove(0, Math.Min(strText.Length, Math.Max(0, nEndIndex + strTag.Length + 5)));
						// <======== ６.22 修正 ========
					}
					else
						strValue = strSubSection.Substring(
							nBeginIndex, nEndIndex - nBeginIndex - 1);

					// Empty values leave the current setting unchanged.
					if (strValue != "")
					{
						switch (strTag)
						{
							// Boolean tags here treat 0 as false and any other integer as true;
							// non-numeric text throws and ends parsing.
							case "m_bImagePrint":
								m_bPrintBackImage = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							// Tags with only a break are recognised but ignored.
							case "m_nTextNumber":
								break;
							// The printer name is applied to the shared print document straight
							// away, so later paper lookups use that printer's list.
							case "sPrintName":
								m_strPrinterName = strValue;
								if (!ItiApp.IsProcessCommandLine)
									ItiApp.MainFrame.printDocument.PrinterSettings.PrinterName = m_strPrinterName;
								else
									ItiApp.printDocument.PrinterSettings.PrinterName = m_strPrinterName;
								break;
							// The raw paper kind is stored first, then replaced by the printer's
							// own PaperSize with the same RawKind if it has one. When
							// ItiApp.IsProcessCommandLine is set and there is no print document,
							// the break leaves the case with only the raw kind set.
							case "nPrintPaper":
								nPrintPaperKind = Convert.ToInt32(strValue);
								m_PaperSize.RawKind = nPrintPaperKind;
								if (!ItiApp.IsProcessCommandLine)
								{
									foreach (PaperSize ps in
										ItiApp.MainFrame.printDocument.PrinterSettings.PaperSizes)
									{
										if (ps.RawKind == nPrintPaperKind)
										{
											m_PaperSize = ps;
											break;
										}
									}
								}
								else
								{
									if (ItiApp.printDocument == null) break;
									foreach (PaperSize ps in
										ItiApp.printDocument.PrinterSettings.PaperSizes)
									{
										if (ps.RawKind == nPrintPaperKind)
										{
											m_PaperSize = ps;
											break;
										}
									}
								}
								break;
							// Only 1 means portrait; every other value means landscape.
							case "nPrintDirect":
								m_bPrintPortrait = Convert.ToInt32(strValue) == 1 ? true : false;
								break;
							// Pulls each <FixWord>…</FixWord> out of the value and adds it to the
							// favourites list if it is not already there. For
							// "<FixWord>abc</FixWord>", the start is 9, the end 12 and the word
							// "abc". Removing 12+7+3 characters empties the value and ends the
							// loop.
							case "m_aryStrFixWord":
								string strFixWordStart = "FixWord";
								string strFixWord = "";
								// The loop runs while more than twice the tag name's length
								// remains, which is 14 characters for FixWord.
								while (strValue.Length > strFixWordStart.Length * 2)
								{
									nBeginIndex =
										strValue.IndexOf("<" + strFixWordStart + ">") +
										strFixWordStart.Length + 2;
									nEndIndex =
										strValue.IndexOf("</" + strFixWordStart + ">");
									strFixWord = strValue.Substring(
										nBeginIndex, nEndIndex - nBeginIndex);
									if (ItiRegistry.AutoValue.WordListFavouriteA.IndexOf(strFixWord) == -1)
										ItiRegistry.AutoValue.WordListFavouriteA.Add(strFixWord);
									strValue = strValue.Remove(0,
										nEndIndex + strFixWordStart.Length + 3);
								}
								break;
							// The same extraction for <RecentWord> entries into the recent-word
							// list, with a 20-character loop bound. It reuses strFixWord as the
							// holder.
							case "m_aryStrRecentWord":
								string strRecentWordStart = "RecentWord";
								while (strValue.Length > strRecentWordStart.Length * 2)
								{
									nBeginIndex =
										strValue.IndexOf("<" + strRecentWordStart + ">") +
										strRecentWordStart.Length + 2;
									nEndIndex =
										strValue.IndexOf("</" + strRecentWordStart + ">");
									strFixWord = strValue.Substring(
										nBeginIndex, nEndIndex - nBeginIndex);
									if (ItiRegistry.AutoValue.WordListRecent.IndexOf(strFixWord) == -1)
										ItiRegistry.AutoValue.WordListRecent.Add(strFixWord);
									strValue = strValue.Remove(0,
										nEndIndex + strRecentWordStart.Length + 3);
								}
								break;
							// The value holds a nested <ImageFileName> element. The path runs from
							// after that tag to the next '<', and it is decoded as the new
							// background. The document is marked modified, and the file is deleted
							// if it lies in the work path.
							case "m_pBkImage":
								{
									strRecentWordStart = "<ImageFileName>";
									nBeginIndex = strValue.IndexOf(strRecentWordStart)
										+ strRecentWordStart.Length;
									nEndIndex = strValue.IndexOf("<", nBeginIndex);
									strValue = strValue.Substring(
										nBeginIndex, nEndIndex - nBeginIndex);
									m_bmpBackImage = Extension.ImageCodec.Decode(strValue);
									m_bIsModified = true;
									try { if (IsInsideWorkPath(strValue)) File.Delete(strValue); }
									catch (System.Exception ex)
									{ ItiApp.WriteBJYLogFile(ex.ToString()); }

									// The main frame, when present, resizes its background area
									// and updates its tool strip for the new image.
									if (ItiApp.MainFrame != null)
										ItiApp.MainFrame.ResizeBackScreen(ItiApp.MainFrame,
										new System.EventArgs());
									if (ItiApp.MainFrame != null)
										ItiApp.MainFrame.UpdateToolStrip();
								}
								break;
							// The table section is handed whole to the table view's own parser.
							case "m_pTable":
								m_itiTable.ParsingItiXML(strValue);
								break;
							case "m_bShowField":
								m_bShowField = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							// The stored table zoom is inverted into m_fZoom, so "2" gives 0.5. A
							// value of "0" gives positive infinity, because float division does
							// not throw.
							case "m_fTableZoom":
								m_fZoom = 1.0f / Convert.ToSingle(strValue);
								break;
							// These print tags ignore their stored text and copy the current
							// registry values instead, again with PrintVertMove going to X.
							case "m_fPrintWidthRate":
								m_szfPrintScale.Width = ItiRegistry.AutoValue.PrintWidthRate;
								break;
							case "m_fPrintHeightRate":
								m_szfPrintScale.Height = ItiRegistry.AutoValue.PrintHeightRate;
								break;
							case "m_fPrintHorizMove":
								m_ptCoordinate =
									new PointF(ItiRegistry.AutoValue.PrintVertMove,
										m_ptCoordinate.Y);
								break;
							case "m_fPrintVertMove":
								m_ptCoordinate =
									new PointF(m_ptCoordinate.X,
										ItiRegistry.AutoValue.PrintHorizMove);
								break;
							// Takes the unit from the registry, not from the file.
							case "m_nPrintUnitMode":
								m_enumUnit = (ItiUnit)ItiRegistry.AutoValue.PrintAdjustUnit;
								break;
							case "m_fPrePrintHorizMove":
								m_ptPrivCoordinate =
									new PointF(ItiRegistry.AutoValue.ApplyVerzMove,
										m_ptPrivCoordinate.Y);
								break;
							case "m_fPrePrintVertMove":
								m_ptPrivCoordinate =
									new PointF(m_ptPrivCoordinate.X,
										ItiRegistry.AutoValue.ApplyHorzMove);
								break;
							case "m_nPrePrintUnitMode":
								m_prevenumUnit = (ItiUnit)ItiRegistry.AutoValue.PrevPrintAdjustUnit;
								break;
							// A value of 2 turns on both the lock and stretching, 1 turns on
							// stretching only, and 0 turns off both. Both settings are written
							// back to the registry straight away.
							case "m_nPrintObjUnitMode":

								SetLockRate =
									Convert.ToInt32(strValue) == 2 ? true : false;
								ItiRegistry.AutoValue.PrintLock = SetLockRate;
								m_bStretchToPage =
									Convert.ToInt32(strValue) == 0 ? false : true;
								ItiRegistry.AutoValue.PrintStretch = m_bStretchToPage;
								break;
							// The flag is set from the stored number as it stands: nonzero means
							// m_bIsBookPrintMode is true.
							case "m_bNotBookPrintMode":
								m_bIsBookPrintMode =
									Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							case "m_bLockGuide":
								m_bLockGuid = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							case "m_bShowGrid":
								m_bIsGridOn = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							case "m_bShowGuide":
								m_bIsGuideOn = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							case "m_bShowRuler":
								m_bIsRulerOn = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							case "m_bSnapInGrid":
								m_bIsSnapeToGrid = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							case "m_bSnapInGuide":
								m_bIsSnapeToGuide = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							case "m_bZoomIsAt":
								m_bIsAllView = Convert.ToInt32(strValue) == 0 ? false : true;
								break;
							// The value is three comma-separated integers. The first goes to the
							// red argument of Color.FromArgb, the second to green and the third to
							// blue, so "10,20,30" gives R10 G20 B30. Values outside 0–255 throw
							// and end parsing.
							case "m_nGridColor":
								{
									int colorB, colorG, colorR, nFirstCommaPos, nSecondCommaPos;
									nFirstCommaPos = strValue.IndexOf(",");
									nSecondCommaPos = strValue.IndexOf(",", nFirstCommaPos + 1);
									colorB = Convert.ToInt32(strValue.Substring(0, nFirstCommaPos));
									colorG = Convert.ToInt32(strValue.Substring(nFirstCommaPos + 1, nSecondCommaPos - nFirstCommaPos - 1));
									colorR = Convert.ToInt32(strValue.Substring(nSecondCommaPos + 1, strValue.Length - nSecondCommaPos - 1));
									m_colorGrid = Color.FromArgb(255, colorB, colorG, colorR);
								}
								break;
							case "m_nGridWidth":
								break;
							case "m_fHorizInterval":
								// Convert.ToInt32 rounds halves to even, so "15.5" gives 16 and
								// "14.5" gives 14.
								m_ptGridSize.Width = Convert.ToInt32(Convert.ToSingle(strValue));
								break;
							case "m_fVertInterval":
								m_ptGridSize.Height = Convert.ToInt32(Convert.ToSingle(strValue));
								break;
							case "m_nViewGridPosition":
								break;
							case "m_nUnitMode":
								break;
							case "m_nSnapOrient":
								m_itiGridSnapDirect =
									(ItiGridSnapDirection)Convert.ToInt32(strValue);
								break;
							case "m_nSnapGuideWidth":
								break;
							// Replaces both guide lists from pairs of <m_nGuideType> and <m_fPos>.
							// A nonzero type adds to the vertical list and zero to the horizontal
							// list, and each position is rounded to an integer.
							case "m_guides":
								{
									m_listVGuide.Clear();
									m_listHGuide.Clear();
									string strGuideType = "m_nGuideType";
									string strGuideStart = "m_fPos";
									// Each pass removes one type element and one position element;
									// the loop stops when 24 characters or fewer remain.
									while (strValue.Length > strGuideType.Length * 2)
									{
										nBeginIndex =
											strValue.IndexOf("<" + strGuideType + ">") +
											strGuideType.Length + 2;
										nEndIndex =
											strValue.IndexOf("</" + strGuideType + ">");
										bGuideType = Convert.ToInt32(strValue.Substring(
											nBeginIndex, nEndIndex - nBeginIndex)) == 0 ? false : true;
										strValue = strValue.Remove(0, nEndIndex + strGuideType.Length + 3);

										nBeginIndex =
											strValue.IndexOf("<" + strGuideStart + ">") +
											strGuideStart.Length + 2;
										nEndIndex = strValue.IndexOf("</" + strGuideStart + ">");
										if (bGuideType)
											m_listVGuide.Add(Convert.ToInt32(
												Convert.ToSingle(
												strValue.Substring(nBeginIndex,
												nEndIndex - nBeginIndex))));
										else
											m_listHGuide.Add(Convert.ToInt32(
												Convert.ToSingle(
												strValue.Substring(nBeginIndex,
												nEndIndex - nBeginIndex))));
										strValue =
											strValue.Remove(0, nEndIndex +
												strGuideStart.Length + 3);
									}
								}
								break;
							// Each object tag builds its object and lets it parse its own value.
							// If that parse fails, continue moves to the next piece and drops the
							// object.
							case "CDrawRect":
								ItiRect itiRect = new ItiRect(this);
								if (!itiRect.ParsingItiXML(strValue)) continue;
								m_listObjects.Add(itiRect); break;
							case "CKDrawRect":
								ItiShape itiShape = new ItiShape(this);
								if (!itiShape.ParsingItiXML(strValue)) continue;
								m_listObjects.Add(itiShape); break;
							case "CKDrawImg":
								ItiImage itiImg = new ItiImage(this);
								if (!itiImg.ParsingItiXML(strValue)) continue;
								m_listObjects.Add(itiImg); break;
							case "CDrawBook":
								ItiTableLink itiLinkTable = new ItiTableLink(this);
								if (!itiLinkTable.ParsingItiXML(strValue)) continue;
								// A table link starts at the sheet's active row, so the table must
								// already be loaded; otherwise this throws and parsing ends.
								itiLinkTable.BeginRow = m_itiTable.m_sheet.ActiveRowIndex;
								m_listObjects.Add(itiLinkTable); break;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
		}

		/// <summary>
		/// Decides whether a path lies under ItiApp.WorkPath, using "." when that is empty. The
		/// trailing separator keeps "C:\work" from matching "C:\workother\a.bmp". The comparison
		/// ignores case, and paths that cannot be resolved give false.
		/// </summary>
		private static bool IsInsideWorkPath(string strPath)
		{
			try
			{
				string strBase = Path.GetFullPath(
					string.IsNullOrEmpty(ItiApp.WorkPath) ? "." : ItiApp.WorkPath);
				if (!strBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
					strBase += Path.DirectorySeparatorChar;
				string strFull = Path.GetFullPath(strPath);
				return strFull.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Counts only top-level recognition regions; regions inside groups are not counted.
		/// </summary>
		internal int GetRecogRegionCount()
		{
			int nRecogRegionCount = 0;
			foreach (ItiDrawObject itiObject in m_listObjects)
				if (itiObject is ItiRecogRegion)
					nRecogRegionCount++;
			return nRecogRegionCount;
		}

		/// <summary>
		/// 方形認識を実施し、認識結果ファイルから認識結果矩形を読み込んでリストに保持する。
		/// </summary>
		/// <returns>認識した矩形の数を返す</returns>
		internal int RecogRectCount()
		{
			// Runs the same recognition as RecogeRectangle with a zero offset, without changing
			// any object, and only reports how many rectangles came back. Temporary files are
			// cleared first so that stale results are never read. Any failure gives 0.
			int nReturnRecogRectCount = 0;
			string strImageForRecogFile = ItiApp.WorkPath + "BackImageForRecog.bmp";
			string strRecogFile = ItiApp.WorkPath + "RecognizedRect.tmp";
			try
			{
				if (File.Exists(strImageForRecogFile))
					File.Delete(strImageForRecogFile);
				if (File.Exists(strRecogFile))
					File.Delete(strRecogFile);

				{
					RectangleF rectF;


					#region 方形認識用の画像を作成

					// The recognition image is a 24-bit copy of the background, rotated by
					// m_fAngle degrees about its centre and kept at the background's size.
					Bitmap bmpRecog =
						new Bitmap(m_bmpBackImage.Width, m_bmpBackImage.Height,
						System.Drawing.Imaging.PixelFormat.Format24bppRgb);
					Graphics graphics = Graphics.FromImage(bmpRecog);
					graphics.TranslateTransform(
						bmpRecog.Width / 2, bmpRecog.Height / 2);
					graphics.RotateTransform(m_fAngle);
					graphics.DrawImage(m_bmpBackImage,
						-bmpRecog.Width / 2, -bmpRecog.Height / 2,
						bmpRecog.Width, bmpRecog.Height);
					graphics.Dispose();

					Extension.ImageCodec.Encode(bmpRecog, strImageForRecogFile);
					#endregion

					#region Draw Recognized Rect
					int nRes = -1;
					// Walks the list from the end, calling the recognizer once for each
					// recognition region with that region's bounds in background pixels.
					for (int nObjIndex = m_listObjects.Count - 1;
						nObjIndex >= 0; nObjIndex--)
					{
						ItiDrawObject itiObject = m_listObjects[nObjIndex];
						if (itiObject is ItiRecogRegion)
						{
							// ラスタから抽出したオブジェクト位置情報を論理単位からピクセル単位に変換
							if (!DisplaySystemPixelUnit)
							{
								// ConvertToPhysicPixel is used when DisplaySystemPixelUnit is
								// false; its output is divided by m_fZoom below.
								rectF =
									ItiObjectView.ConvertToPhysicPixel(
									itiObject.Region);
							}
							else
							{
								// The ScreenResolution factors cancel, so this is the region
								// scaled by m_fZoom and rounded to whole pixels; X is rounded
								// before the zoom is applied. With Y = 10.3 and zoom 2,
								// round(20.6) = 21, and the division below gives 10.5.
								rectF = new Rectangle(
										Convert.ToInt32(Math.Round(
										ItiApp.ScreenResolution.X *
										itiObject.Region.Location.X /
										ItiApp.ScreenResolution.X) *
										ItiApp.MainFrame.m_itiDoc.m_fZoom),
										(int)Math.Round(
										 ItiApp.ScreenResolution.Y *
										 itiObject.Region.Location.Y /
										 ItiApp.ScreenResolution.Y *
										 ItiApp.MainFrame.m_itiDoc.m_fZoom),
										Convert.ToInt32(Math.Round(
										(ItiApp.ScreenResolution.X *
										 itiObject.Region.Width /
										 ItiApp.ScreenResolution.X) *
										 ItiApp.MainFrame.m_itiDoc.m_fZoom)),
										(int)Math.Round(
										(ItiApp.ScreenResolution.Y *
										 itiObject.Region.Height /
										 ItiApp.ScreenResolution.Y) *
										 ItiApp.MainFrame.m_itiDoc.m_fZoom));
							}
							rectF.Location =
								new PointF(rectF.Location.X / ItiApp.MainFrame.m_itiDoc.m_fZoom,
									rectF.Location.Y / ItiApp.MainFrame.m_itiDoc.m_fZoom);
							rectF.Width /= ItiApp.MainFrame.m_itiDoc.m_fZoom;
							rectF.Height /= ItiApp.MainFrame.m_itiDoc.m_fZoom;

							// Clips the region to the background. A region wholly outside becomes
							// empty, and its edges are passed as zeros.
							rectF.Intersect(new RectangleF(
								new PointF(0, 0),
								new SizeF(m_bmpBackImage.Width,
								m_bmpBackImage.Height)));
							// The size slots now hold the right and bottom edges. For example, a
							// region at (10,20) sized 100×50 is passed as 10, 20, 110, 70.
							rectF = new RectangleF(rectF.Location, new SizeF(
								rectF.Left + rectF.Width, rectF.Top + rectF.Height));
							nRes = RecognizeRectangleOfImageFile(
								strImageForRecogFile, strRecogFile,
								new Rectangle(Convert.ToInt32(rectF.Left),
								Convert.ToInt32(rectF.Top),
								Convert.ToInt32(rectF.Width),
								Convert.ToInt32(rectF.Height)));
						}
					}
					// nRes is still -1 when there are no regions, or when the last call, made for
					// the earliest region in the list, returned -1. In that case the whole
					// background is recognized.
					if (nRes == -1)
					{
						nRes = RecognizeRectangleOfImageFile(
							strImageForRecogFile, strRecogFile,
							new Rectangle(0, 0, m_bmpBackImage.Width, m_bmpBackImage.Height));
					}
					List<Rectangle> aryRecogRect =
						ParsingRectangleFile(strRecogFile, 0);
					#endregion
					if (File.Exists(strImageForRecogFile))
						File.Delete(strImageForRecogFile);
					if (File.Exists(strRecogFile))
						File.Delete(strRecogFile);
					nReturnRecogRectCount =
						aryRecogRect.Count;
				}
			}
			catch (System.Exception exception)
			{
				ItiApp.WriteBJYLogFile(exception.ToString());
				nReturnRecogRectCount = 0;
			}
			return nReturnRecogRectCount;
		}

		/// <summary>
		/// 方形認識を実施し、認識結果をリストに保持する。
		/// </summary>
		internal void RecogeRectangle()
		{
			// Asks for an edge offset, checks the object limit, and saves an undo step. It
			// replaces every recognition region with rects recognized inside it, or recognizes the
			// whole background if there are none. The new rects are numbered in reading order.
			PropSheet.ItiRecogRegion.SetOffsetRecogRect
				dlg = new PropSheet.ItiRecogRegion.SetOffsetRecogRect();
			if (dlg.ShowDialog() != DialogResult.OK)
				return;
			// The limit check subtracts the regions, since they are removed below. The predicted
			// count comes from RecogRectCount with offset 0, so with a positive offset the real
			// number of rects can be lower.
			if (GetObjectsCount(m_listObjects) +
				RecogRectCount() - GetRecogRegionCount() > MaxObjects)
			{
				MessageBox.Show(Properties.Resources.ErrorOverloadObject,
					Application.ProductName);
				return;
			}
			// The undo snapshot is taken before the object list is changed.
			MainClasses.ItiUndoRedoAction.Add(m_listObjects);
			int nOffsetNumeric = Convert.ToInt32(dlg.numericOffset.Value);

			RectangleF rectF;
			string imgForRecogFileName = ItiApp.WorkPath + "BackImageForRecog.bmp";
			string recogResultFileName = ItiApp.WorkPath + "RecognizedRect.tmp";
			try
			{
				if (File.Exists(imgForRecogFileName))
					File.Delete(imgForRecogFileName);
				if (File.Exists(recogResultFileName))
					File.Delete(recogResultFileName);

				#region 方形認識用の画像を作成

				Bitmap bmpRecog = new Bitmap(m_bmpBackImage.Width, m_bmpBackImage.Height,
					System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				Graphics graphics = Graphics.FromImage(bmpRecog);
				graphics.TranslateTransform(bmpRecog.Width / 2, bmpRecog.Height / 2);
				graphics.RotateTransform(m_fAngle);
				graphics.DrawImage(m_bmpBackImage, -bmpRecog.Width / 2, -bmpRecog.Height / 2, bmpRecog.Width, bmpRecog.Height);
				graphics.Dispose();

				Extension.ImageCodec.Encode(bmpRecog, imgForRecogFileName);

				#endregion

				// The selection is cleared before the regions are removed from the list.
				ItiApp.MainFrame.m_itiObjView.ClearSelectObjectList(null);

				#region Draw Recognized Rect
				int nRes = -1;
				// Iterating from the end lets RemoveAt drop each processed region without shifting
				// the indexes still to be visited.
				for (int nObjIndex = m_listObjects.Count - 1; nObjIndex >= 0; nObjIndex--)
				{
					ItiDrawObject itiObject = m_listObjects[nObjIndex];
					if (itiObject is ItiRecogRegion)
					{
						// ラスタから抽出したオブジェクト位置情報を論理単位からピクセル単位に変換
						if (!DisplaySystemPixelUnit)
						{
							rectF = ItiObjectView.ConvertToPhysicPixel(itiObject.Region);
						}
						else
						{
							rectF = new Rectangle(
									Convert.ToInt32(Math.Round(
									ItiApp.ScreenResolution.X * itiObject.Region.Location.X /
									ItiApp.ScreenResolution.X) *
									ItiApp.MainFrame.m_itiDoc.m_fZoom),
									(int)Math.Round(
									 ItiApp.ScreenResolution.Y * itiObject.Region.Location.Y /
									 ItiApp.ScreenResolution.Y *
									 ItiApp.MainFrame.m_itiDoc.m_fZoom),
									Convert.ToInt32(Math.Round(
									(ItiApp.ScreenResolution.X * itiObject.Region.Width /
									ItiApp.ScreenResolution.X) *
									ItiApp.MainFrame.m_itiDoc.m_fZoom)),
									(int)Math.Round(
									(ItiApp.ScreenResolution.Y * itiObject.Region.Height /
									ItiApp.ScreenResolution.Y)*
									ItiApp.MainFrame.m_itiDoc.m_fZoom));
						}
						rectF.Location =
							new PointF(rectF.Location.X / ItiApp.MainFrame.m_itiDoc.m_fZoom,
								rectF.Location.Y / ItiApp.MainFrame.m_itiDoc.m_fZoom);
						rectF.Width /= ItiApp.MainFrame.m_itiDoc.m_fZoom;
						rectF.Height /= ItiApp.MainFrame.m_itiDoc.m_fZoom;

						rectF.Intersect(new RectangleF(new PointF(0, 0),
							new SizeF(m_bmpBackImage.Width, m_bmpBackImage.Height)));
						rectF = new RectangleF(rectF.Location,
							new SizeF(rectF.Left + rectF.Width, rectF.Top + rectF.Height));
						nRes = RecognizeRectangleOfImageFile(imgForRecogFileName, recogResultFileName,
							new Rectangle(Convert.ToInt32(rectF.Left),
							Convert.ToInt32(rectF.Top),
							Convert.ToInt32(rectF.Width),
							Convert.ToInt32(rectF.Height)));
						// Each region is removed right after its recognizer call.
						m_listObjects.RemoveAt(nObjIndex);
					}
				}
				if (nRes == -1)
				{
					nRes = RecognizeRectangleOfImageFile(imgForRecogFileName, recogResultFileName,
						new Rectangle(0, 0, m_bmpBackImage.Width, m_bmpBackImage.Height));
				}
				List<Rectangle> aryRecogRect =
					ParsingRectangleFile(recogResultFileName, nOffsetNumeric);
				#endregion

				// ラスタから抽出したオブジェクト位置情報を論理単位からピクセル単位に変換
				PointF ptTranslate;
				// Recognized pixel rectangles are scaled back to document coordinates with 72/dpi,
				// or left as they are when DisplaySystemPixelUnit is true, matching
				// OpenJalrelin3File.
				if (!DisplaySystemPixelUnit)
				{
					ptTranslate = new PointF(
						(float)72.0 / m_bmpBackImage.HorizontalResolution,
						(float)72.0 / m_bmpBackImage.VerticalResolution);
				}
				else
				{
					ptTranslate = new PointF(1.0f, 1.0f);
				}

				List<ItiDrawObject> aryObject = new List<ItiDrawObject>();
				for (int nIndex = 0; nIndex < aryRecogRect.Count; nIndex++)
				{
					ItiRect itiRect = new ItiRect(this);
					itiRect.Region = new RectangleF(aryRecogRect[nIndex].Left * ptTranslate.X,
						aryRecogRect[nIndex].Top * ptTranslate.Y,
						aryRecogRect[nIndex].Width * ptTranslate.X,
						aryRecogRect[nIndex].Height * ptTranslate.Y);
					aryObject.Add(itiRect);
				}
				// An exchange sort on Top, then Left. It swaps only the Region values, since the
				// new rects are otherwise identical. Rects at tops 50, 10, 10 with lefts 0, 30, 5
				// end in the order (10,5), (10,30), (50,0).
				for (int i = 0; i < aryRecogRect.Count - 1; i++)
				{
					for (int j = i + 1; j < aryRecogRect.Count; j++)
					{
						if (aryObject[i].Region.Top > aryObject[j].Region.Top)
						{
							RectangleF rcTemp = aryObject[i].Region;
							aryObject[i].Region = aryObject[j].Region;
							aryObject[j].Region = rcTemp;
						}
						if (aryObject[i].Region.Top == aryObject[j].Region.Top)
						{
							if (aryObject[i].Region.Left > aryObject[j].Region.Left)
							{
								RectangleF rcTemp = aryObject[i].Region;
								aryObject[i].Region = aryObject[j].Region;
								aryObject[j].Region = rcTemp;
							}
						}
					}
				}
				// Numbers are assigned one at a time after each earlier rect is added, so they
				// never repeat. With existing indexes 1, 2 and 4, three new rects get 3, 5 and 6.
				foreach (ItiDrawObject itiObject in aryObject)
				{
					((ItiRect)itiObject).m_nIndex = GetAvailableRectIndex();
					m_listObjects.Add(itiObject);
				}

				if (File.Exists(imgForRecogFileName))
					File.Delete(imgForRecogFileName);
				if (File.Exists(recogResultFileName))
					File.Delete(recogResultFileName);
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
		}

		/// <summary>
		/// 方形認識ファイルから方形抽出
		/// </summary>
		/// <param name="strRecogRectFile"></param>
		/// <param name="nOffset">認識オフセット</param>
		public static List<Rectangle> ParsingRectangleFile(
			string strRecogRectFile, int nOffset)
		{
			// Reads lines of "left,top,right,bottom" and shrinks each rectangle by nOffset on
			// every side. It keeps only rectangles whose shrunken width and height both exceed 5.
			// A missing file gives an empty list, and a malformed number throws to the caller.
			int nComma1, nComma2, nComma3;
			int nRectLeft, nRectTop, nRectRight, nRectBottom;
			List<Rectangle> aryRecogRect = new List<Rectangle>();
			if (File.Exists(strRecogRectFile))
			{
				using (StreamReader sr = new StreamReader(strRecogRectFile))
				{
					string rectLineInfo;
					while ((rectLineInfo = sr.ReadLine()) != null)
					{
						nComma1 = rectLineInfo.IndexOf(",");
						// A line without a comma ends reading, so any lines after it are ignored.
						if (nComma1 < 0) break;
						nComma2 = rectLineInfo.IndexOf(",", nComma1 + 1);
						nComma3 = rectLineInfo.IndexOf(",", nComma2 + 1);
						nRectLeft = Convert.ToInt32(rectLineInfo.Substring(0, nComma1));
						nRectTop = Convert.ToInt32(rectLineInfo.Substring(nComma1 + 1, nComma2 - nComma1 - 1));
						nRectRight = Convert.ToInt32(rectLineInfo.Substring(nComma2 + 1, nComma3 - nComma2 - 1));
						nRectBottom = Convert.ToInt32(rectLineInfo.Substring(nComma3 + 1, rectLineInfo.Length - nComma3 - 1));
						// With offset 3, "10,20,110,70" becomes a rectangle at (13,23) of size
						// 94×44. With offset 23, its height 50-46 = 4 fails the test and it is
						// dropped.
						if (nRectRight - nRectLeft - 2 * nOffset > 5 &&
							nRectBottom - nRectTop - 2 * nOffset > 5)
							aryRecogRect.Add(
								new Rectangle(new Point(nRectLeft + nOffset, nRectTop + nOffset),
								new Size(Math.Abs(nRectRight - nRectLeft - 2 * nOffset),
								Math.Abs(nRectBottom - nRectTop - 2 * nOffset))));
					}
				}
			}
			return aryRecogRect;
		}

		/// <summary>
		/// 以前の自動位置調整で出力した結果の解析
		/// </summary>
		public static void AdjustOffsetAutoSecond()
		{
			// The second half of automatic print adjustment. It runs after the scan started by
			// AdjustOffsetAuto has saved its image at the path held by the main frame. It finds
			// the test rectangle in the scan, stores the shift as the print offset and reports it.
			try
			{
				string strScanImageFileName = ItiApp.MainFrame.strScanImageForAutoPrintAdjust;
				string strRecogAdjustRectFilename = ItiApp.WorkPath + "RecognizedRect.tmp";
				{
					// If no scan file exists, the method logs and returns; the finally block still
					// clears the adjusting flag.
					if (!File.Exists(strScanImageFileName))
					{
						ItiApp.WriteBJYLogFile("認識した範囲がありません。");
						return;
					}
					Bitmap bmpRecogOffset = Extension.ImageCodec.Decode(strScanImageFileName);
					// The stored path is cleared at once, so a second call does nothing until the
					// next scan.
					ItiApp.MainFrame.strScanImageForAutoPrintAdjust = "";
					Rectangle rect =
						new Rectangle(0, 0,
							bmpRecogOffset.Width,
							bmpRecogOffset.Height);
					if (rect.IsEmpty)
					{
						MessageBox.Show("認識した範囲がありません。", Application.ProductName);
						return;
					}
					int resRecog =
						RecognizeRectangleOfImageFile(strScanImageFileName,
						strRecogAdjustRectFilename, rect);
					List<Rectangle> aryRecogRect =
						ParsingRectangleFile(strRecogAdjustRectFilename, 0);
					if (File.Exists(strRecogAdjustRectFilename))
						File.Delete(strRecogAdjustRectFilename);
					if (File.Exists(strScanImageFileName))
						File.Delete(strScanImageFileName);

					// m_DPIforAdjust must hold the scan resolution. Zero gives infinite factors,
					// and no rectangle can then match.
					float DPIX = m_DPIforAdjust.X;
					float DPIY = m_DPIforAdjust.Y;

					PointF ptTranslate = new PointF(
							(float)72.0 / DPIX,
							(float)72.0 / DPIY);

					List<RectangleF> aryRect = new List<RectangleF>();
					for (int nIndex = 0; nIndex < aryRecogRect.Count; nIndex++)
					{
						// Corners move one pixel up and left before being converted to points at
						// 72 per inch.
						aryRect.Add(new RectangleF(
							(aryRecogRect[nIndex].Left - 1) * ptTranslate.X,
							(aryRecogRect[nIndex].Top - 1) * ptTranslate.Y, 
							aryRecogRect[nIndex].Width * ptTranslate.X,
							aryRecogRect[nIndex].Height * ptTranslate.Y));
					}

					// A recognized rectangle matches when its width and height are each within 30
					// points of AdjustOffsetRect's 200×300.
					float maxMargin = 30;
					if (resRecog > 0)
					{
						RectangleF rectRes = new RectangleF();
						// The recognizer's return value sets how many parsed entries are examined,
						// and the first match wins.
						for (int itmp = 0; itmp < resRecog; ++itmp)
						{
							if (Math.Abs(aryRect[itmp].Height - AdjustOffsetRect.Height) < maxMargin)
								if (Math.Abs(aryRect[itmp].Width - AdjustOffsetRect.Width) < maxMargin)
								{
									rectRes = aryRect[itmp];
									break;
								}
						}
						if (rectRes.IsEmpty)
						{
							MessageBox.Show("自動印刷位置調整が失敗しました。\n\n"
								+ "テスト用紙をスキャナに正確にセットして、"
								+ "もう一度操作をやり直してください。", "印刷位置調整の失敗");
							return;
						}
						// Offsets are in points, converted to millimetres only for the message.
						float normalDpi =
								72F;
						// The offset is the expected position minus the found one. A rectangle
						// found at X 205 against 200 gives -5 points, which is about -1.76 mm, and
						// the message reports a move to the left.
						float xOffset =
							ItiApp.MainFrame.m_itiDoc.m_ptCoordinate.X =
							-(rectRes.X - AdjustOffsetRect.X);
						float yOffset =
							ItiApp.MainFrame.m_itiDoc.m_ptCoordinate.Y =
							-(rectRes.Y - AdjustOffsetRect.Y);
						xOffset = 25.4F * xOffset / normalDpi;
						yOffset = 25.4F * yOffset / normalDpi;
						string xRes; if (xOffset >= 0)
							xRes = string.Format("右へ{0:R}mmに設定しました。", xOffset);
						else
							xRes = string.Format("左へ{0:R}mmに設定しました。", -xOffset);
						string yRes; if (yOffset >= 0)
							yRes = string.Format("下へ{0:R}mm、", yOffset);
						else
							yRes = string.Format("上へ{0:R}mm、", -yOffset);

						MessageBox.Show("印刷位置調整の完了。 \n\n自動印刷位置調整が完了しました。\n\n(" + yRes + xRes + ")", Application.ProductName);
						// The registry gets the same X→PrintVertMove and Y→PrintHorizMove pairing
						// used elsewhere. m_bUpdate marks the document as changed.
						ItiRegistry.AutoValue.PrintVertMove = ItiApp.MainFrame.m_itiDoc.m_ptCoordinate.X;
						ItiRegistry.AutoValue.PrintHorizMove = ItiApp.MainFrame.m_itiDoc.m_ptCoordinate.Y;
						ItiApp.MainFrame.m_itiDoc.m_bUpdate = true;
						return;
					}
					else
					{
						MessageBox.Show("自動印刷位置調整が失敗しました。\n\n"
							+ "テスト用紙をスキャナに正確にセットして、"
							+ "もう一度操作をやり直してください。", "印刷位置調整の失敗");
						return;
					}
				}
			}
			catch (System.Exception exception)
			{
				ItiApp.WriteBJYLogFile(exception.ToString());
			}
			finally
			{
				ItiObjectView.m_bNowAdjustOffsetPrint = false;
			}
		}

		/// <summary>
		/// The first half of automatic print adjustment. It optionally prints a test page on A4
		/// portrait, then asks for the sheet to be scanned through TWAIN. AdjustOffsetAutoSecond
		/// picks up the scan path stored here.
		/// </summary>
		public static void AdjustOffsetAuto(PrintDocument printDocument)
		{
			ItiObjectView.m_bNowAdjustOffsetPrint = true;
			try
			{
				PropSheet.Commons.AdjustPrinterOffsetAuto0 dlgAuto0 =
					new PropSheet.Commons.AdjustPrinterOffsetAuto0();
				switch (dlgAuto0.ShowDialog())
				{
					// Yes prints the test page first; No goes straight to scanning; Cancel and any
					// other result stop.
					case DialogResult.Yes:
						PrintDialog dlgPrint = new PrintDialog();
						dlgPrint.Document = printDocument;
						// Cancelling the print dialog skips printing but still continues to the
						// scan step.
						if (dlgPrint.ShowDialog() != DialogResult.OK)
							goto case DialogResult.No;

						PaperSize pageA4PaperSize = new PaperSize();
						PaperSize prevPaperSize = printDocument.DefaultPageSettings.PaperSize;
						bool prevLandscape = printDocument.DefaultPageSettings.Landscape;
						// Uses the first paper whose name contains "A4". Without one, the method
						// returns without printing or scanning, and finally clears the flag.
						foreach (PaperSize ps in printDocument.PrinterSettings.PaperSizes)
						{
							if (ps.PaperName.Contains("A4"))
							{
								pageA4PaperSize = ps;
								break;
							}
						}
						if (pageA4PaperSize.Width == 0 ||
							pageA4PaperSize.Height == 0)
						{
							return;
						}
						// Paper and orientation are switched only for this print and restored
						// afterwards.
						printDocument.DefaultPageSettings.PaperSize = pageA4PaperSize;
						printDocument.DefaultPageSettings.Landscape = false;
						printDocument.Print();
						printDocument.DefaultPageSettings.PaperSize = prevPaperSize;
						printDocument.DefaultPageSettings.Landscape = prevLandscape;
						goto case DialogResult.No;
					default:
					case DialogResult.Cancel:
						ItiObjectView.m_bNowAdjustOffsetPrint = false;
						return;
					case DialogResult.No:
						PropSheet.Commons.AdjustPrinterOffsetAuto1 dlgAuto1 =
						new PropSheet.Commons.AdjustPrinterOffsetAuto1();
						if (dlgAuto1.ShowDialog() != DialogResult.Yes)
						{
							ItiObjectView.m_bNowAdjustOffsetPrint = false;
							return;
						}
						// An old scan file is deleted so that the second stage cannot read a stale
						// image.
						string strScanOkImageName = ItiApp.WorkPath + "ImageFileForAdjustOffset.bmp";
						if (File.Exists(strScanOkImageName))
							File.Delete(strScanOkImageName);

						// The path is stored before the scan starts, because the second stage
						// reads it from the main frame.
						ItiApp.MainFrame.strScanImageForAutoPrintAdjust = strScanOkImageName;
						ItiApp.MainFrame.ReadFromTwain();
						break;
				}
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
			finally
			{
				// The adjusting flag is cleared on every exit, including after ReadFromTwain
				// returns.
				ItiObjectView.m_bNowAdjustOffsetPrint = false;
			}
		}

		/// <summary>
		/// RectIndex	
		/// 0　使われていないRectIndex
		/// </summary>
		/// <returns></returns>
		internal int GetAvailableRectIndex()
		{
			// Finds the smallest index from 1 up that no rect uses. It checks top-level rects,
			// rects owned by table links, and rects one level inside groups; links inside groups
			// are not checked. Each hit bumps the candidate and rescans the whole list, so with 1,
			// 2 and 4 in use the result is 3.
			int nAvailableRectIndex = 1;
			bool bIsUsed = true;
			while (bIsUsed)
			{
				bIsUsed = false;
				foreach (ItiDrawObject itiObject in m_listObjects)
				{
					if (itiObject is ItiRect &&
						((ItiRect)itiObject).m_nIndex == nAvailableRectIndex)
					{
						nAvailableRectIndex++;
						bIsUsed = true;
						break;
					}
					else if (itiObject is ItiTableLink)
					{
						foreach (ItiRect rect in
							((ItiTableLink)itiObject).m_listLinkRect)
						{
							if (rect.m_nIndex == nAvailableRectIndex)
							{
								nAvailableRectIndex++;
								bIsUsed = true;
								break;
							}
						}
					}
					else if (itiObject is ItiGroup)
					{
						foreach (ItiDrawObject groupObject in
							((ItiGroup)itiObject).m_listGroupObject)
						{
							if (groupObject is ItiRect &&
								((ItiRect)groupObject).m_nIndex == nAvailableRectIndex)
							{
								nAvailableRectIndex++;
								bIsUsed = true;
								break;
							}
						}
					}
				}
			}
			return nAvailableRectIndex;
		}
		/// <summary>
		/// Converts half-width characters to full-width ones by code arithmetic. Printable ASCII
		/// from '!' is shifted by 65248, so 'A' (65) becomes 65313; a space is left as it is. Codes
		/// 65383–65439 map to full-width katakana, and everything else is copied unchanged. On an
		/// exception, the text converted so far is returned.
		/// </summary>
		public static string JaHalf2Full(string strHalf)
		{
			string strFull = "";
			try
			{
				char ch;
				for (int i = 0; i < strHalf.Length; i++)
				{
					ch = strHalf[i];
					if ('!' <= ch && ch <= 127)
					{
						strFull += Convert.ToChar(65281 + ch - 33);
						continue;
					}
					else if (65383 <= ch && ch <= 65439)
					{
						// Codes 65383–65397 are looked up by their offset in the fifteen-character
						// string, so 65383 gives its first character.
						if (65383 <= ch && ch <= 65397)
						{
							strFull += Convert.ToString("ァィゥェォャュョッーアイウエオ"[ch - 65383]);
							continue;
						}
						else if (65398 <= ch && ch <= 65412)
						{
							// When the next character is 65438, it is merged into this one and
							// skipped. 65398 followed by it gives 12459 + 1 * 2 - 1 = 12460,
							// against 12459 alone; codes from 65410 on add one more, past the small tsu.
							if (i + 1 < strHalf.Length && strHalf[i + 1] == 65438)
							{
								strFull += Convert.ToChar(12459
									+ (ch - 65398 + 1) * 2 - 1
									+ (ch >= 65410 ? 1 : 0)); i++; continue;
							}
							else
							{
								strFull += Convert.ToChar(12459 + (ch - 65398) * 2
									+ (ch >= 65410 ? 1 : 0)); continue;
							}
						}
						else if (65413 <= ch && ch <= 65417)
						{
							// Five consecutive codes map one-to-one from 12490.
							strFull += Convert.ToChar(12490 + (ch - 65413));
							continue;
						}
						else if (65418 <= ch && ch <= 65422)
						{
							// Codes 65418–65422 step by three from 12495. A following 65438 adds 1
							// and a following 65439 adds 2, and the mark is consumed. For 65418,
							// that gives 12496 and 12497, and 12495 when it stands alone.
							if (i + 1 < strHalf.Length && strHalf[i + 1] == 65438)
							{
								strFull += Convert.ToChar(12495 + (ch - 65418 + 1) * 3 - 2); i++; continue;
							}
							else if (i + 1 < strHalf.Length && strHalf[i + 1] == 65439)
							{
								strFull += Convert.ToChar(12495 + (ch - 65418 + 1) * 3 - 1); i++; continue;
							}
							else
							{
								strFull += Convert.ToChar(12495 + (ch - 65418) * 3); continue;
							}
						}
						else if (65423 <= ch && ch <= 65427)
						{
							// Five more consecutive codes map one-to-one from 12510.
							strFull += Convert.ToChar(12510 + (ch - 65423));
							continue;
						}
						else if (65428 <= ch && ch <= 65430)
						{
							// These step by two from 12516, so 65429 gives 12518.
							strFull += Convert.ToChar(12516 + (ch - 65428) * 2);
							continue;
						}
						else if (65431 <= ch && ch <= 65437)
						{
							// The last seven codes are looked up in the string by offset from
							// 65431.
							strFull += Convert.ToString("ラリルレロワン"[ch - 65431]);
							continue;
						}
						else if (ch == 65438 || ch == 65439) continue;
					}
					// A lone 65438 or 65439 is dropped by the continue above; any other character
					// falls through to here unchanged.
					strFull += ch;
				}
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
			return strFull;
		}
		/// <summary>
		/// Snaps a point to the grid, to the nearest guides, or to both, depending on the
		/// visibility and snap flags. Each axis is resolved on its own and falls back to the mouse
		/// coordinate when the snap would move it more than 20 units.
		/// </summary>
		public PointF ThroughSnap(PointF ptMouse)
		{
			if ((!m_bIsGridOn || !m_bIsSnapeToGrid) && (!m_bIsGuideOn || !m_bIsSnapeToGuide))
				return ptMouse;

			PointF ptNew = new PointF();
			float fSnapMargin = 20;

			// ｸﾞﾘｯﾄﾞによる第一候補点を計算
			PointF ptGrid = new PointF();
			// The grid candidate is the nearest multiple of the grid size, with halves rounded to
			// even: x 37 on a 15 grid gives 30. It is computed whenever either snap is on, so a
			// zero grid size makes Convert.ToInt32 throw.
			ptGrid.X = (Convert.ToInt32(m_ptGridSize.Width * Math.Round(ptMouse.X / m_ptGridSize.Width)));
			ptGrid.Y = (Convert.ToInt32(m_ptGridSize.Height * Math.Round(ptMouse.Y / m_ptGridSize.Height)));

			// ｶﾞｲﾄﾞによる第二候補点を計算
			PointF ptGuide = new PointF(0, 0);
			float nGuide;
			// The guide candidate starts at (0,0), so the origin competes with the guides. With no
			// guides on an axis, that axis's candidate is 0.
			foreach (float vguid in m_listVGuide)
			{
				nGuide = vguid;
				if (Math.Abs(ptMouse.X - nGuide) < Math.Abs(ptMouse.X - ptGuide.X))
					ptGuide.X = nGuide;
			}
			foreach (float hguid in m_listHGuide)
			{
				nGuide = hguid;
				if (Math.Abs(ptMouse.Y - nGuide) < Math.Abs(ptMouse.Y - ptGuide.Y))
					ptGuide.Y = nGuide;
			}

			// With both snaps on, each axis takes the closer candidate, and a tie goes to the
			// guide. Mouse x 37 with grid 30 and a guide at 40 gives 40. m_bIsUsedBoth makes the
			// guide point win on both axes.
			if (m_bIsGridOn && m_bIsSnapeToGrid && m_bIsGuideOn && m_bIsSnapeToGuide)
			{
				if (Math.Abs(ptMouse.X - ptGrid.X) < Math.Abs(ptMouse.X - ptGuide.X))
				{
					ptNew.X = ptGrid.X;
				}
				else
				{
					ptNew.X = ptGuide.X;
				}
				if (Math.Abs(ptMouse.Y - ptGrid.Y) < Math.Abs(ptMouse.Y - ptGuide.Y))
				{
					ptNew.Y = ptGrid.Y;
				}
				else
				{
					ptNew.Y = ptGuide.Y;
				}
				if (m_bIsUsedBoth)
				{
					ptNew = ptGuide;
				}
			}
			else
			{
				// With only one snap active, that candidate is used; if somehow both branches
				// applied, the guide would win.
				if (m_bIsGridOn && m_bIsSnapeToGrid) ptNew = ptGrid;
				if (m_bIsSnapeToGuide && m_bIsGuideOn) ptNew = ptGuide;
			}
			if (Math.Abs(ptNew.X - ptMouse.X) > fSnapMargin) ptNew.X = ptMouse.X;
			if (Math.Abs(ptNew.Y - ptMouse.Y) > fSnapMargin) ptNew.Y = ptMouse.Y;

			return ptNew;
		}

		/// <summary>
		/// Fills page count and rows per page from the objects and the checked rows of the table,
		/// then writes the printer, range and page limits into printDocument. nRowsPerPage is
		/// changed only when a table link exists or a field rect sets it to 1. Errors are logged
		/// and leave printDocument partly set.
		/// </summary>
		internal void GetPrintInfo(ref PrintDocument printDocument, ref int nRowsPerPage, ref int nPages)
		{
			try
			{
				bool fHasRow = false;
				bool fHasField = false;
				ItiGroup itiGroup = null;
				// Without a sheet, nPages stays 1. Objects are examined one level deep; with
				// several table links, the last one's row count wins.
				if (m_itiTable.m_sheet != null)
				{
					foreach (ItiDrawObject itiObject in m_listObjects)
					{
						if (itiObject is ItiRect && ((ItiRect)itiObject).TextMode == ItiRectTextMode.Field)
						{
							fHasField = true;
						}
						else if (itiObject is ItiTableLink)
						{
							fHasRow = true;
							nRowsPerPage = ((ItiTableLink)itiObject).m_nNumRows;
						}
						else if (itiObject is ItiGroup)
						{
							itiGroup = itiObject as ItiGroup;
							foreach (ItiDrawObject itiGroupObject in itiGroup.m_listGroupObject)
							{
								if (itiGroupObject is ItiRect &&
									((ItiRect)itiGroupObject).TextMode == ItiRectTextMode.Field)
								{
									fHasField = true;
								}
								else if (itiGroupObject is ItiTableLink)
								{
									fHasRow = true;
									nRowsPerPage = ((ItiTableLink)itiGroupObject).m_nNumRows;
								}
							}
						}
					}
				}

				nPages = 1;
				int nTotalRowNum = 0;
				if (m_itiTable.m_sheet != null)
				{
					// A row counts when column 0 holds true; a non-bool value there throws and
					// aborts.
					for (int i = 0; i < m_itiTable.m_sheet.Rows.Count; i++)
						if (m_itiTable.m_sheet.GetValue(i, 0) != null
							&& (bool)m_itiTable.m_sheet.GetValue(i, 0))
							nTotalRowNum++;
				}
				// With a table link and book mode off, pages = ceil(checked rows / rows per page):
				// 23 rows at 10 per page gives 3. Zero checked rows gives 0 pages, and a row count
				// of 0 makes Convert.ToInt32 throw.
				if (m_itiTable.m_sheet != null && fHasRow != false && !m_bIsBookPrintMode)
				{
					nPages = Convert.ToInt32(Math.Ceiling(
						(double)nTotalRowNum / nRowsPerPage));
				}
				else if (m_itiTable.m_sheet != null)
				{
					// Without a link, or in book mode, a field rect gives one page per checked
					// row. Otherwise the document prints as one page.
					if (fHasField)
					{
						nPages = nTotalRowNum;
						nRowsPerPage = 1;
					}
				}
				printDocument.PrinterSettings.PrintFileName =
					m_strFileName;
				printDocument.PrinterSettings.PrintRange =
					PrintRange.AllPages;
				printDocument.PrinterSettings.PrinterName =
					m_strPrinterName;
				printDocument.PrinterSettings.FromPage = 1;
				printDocument.PrinterSettings.ToPage = nPages;
				printDocument.PrinterSettings.MaximumPage = nPages;
				printDocument.DocumentName = m_strFileName;
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
		}
		/// <summary>
		/// Maps a zero-based page number to the sheet row index of its first checked row. With 10
		/// rows per page, page 1 gives the row of the 11th checked row. Book mode or one row per
		/// page gives the (page+1)th. It returns -1 when there is no sheet, no link or field, the
		/// page is past the end, or an error occurs.
		/// </summary>
		internal int GetRowIdxOfPage(int nNowPage)
		{
			try
			{
				if (m_itiTable.m_sheet == null) return -1;
				int nRows = 0;
				ItiGroup itiGroup = null;
				// The first table link found, top-level or in a group, sets the rows per page,
				// unlike GetPrintInfo, which keeps the last.
				foreach (ItiDrawObject itiObject in m_listObjects)
				{
					if (itiObject is ItiTableLink)
						nRows = ((ItiTableLink)itiObject).m_nNumRows;
					if (itiObject is ItiGroup)
					{
						itiGroup = itiObject as ItiGroup;
						foreach (ItiDrawObject itiGroupObject in itiGroup.m_listGroupObject)
						{
							if (itiGroupObject is ItiTableLink)
							{
								nRows = ((ItiTableLink)itiGroupObject).m_nNumRows;
								break;
							}
						}
					}
					if (nRows > 0) break;
				}

				// Without a link, the page mapping still applies if some rect has TableFieldIndex
				// of 1 or more; this test differs from GetPrintInfo's TextMode check.
				if (nRows < 1)
				{
					bool fHasField = false;
					foreach (ItiDrawObject itiObject in m_listObjects)
					{
						if (itiObject is ItiRect && ((ItiRect)itiObject).TableFieldIndex >= 1)
						{
							fHasField = true;
						}
						if (itiObject is ItiGroup)
						{
							itiGroup = itiObject as ItiGroup;
							foreach (ItiDrawObject itiGroupObject in itiGroup.m_listGroupObject)
							{
								if (itiGroupObject is ItiRect &&
									((ItiRect)itiGroupObject).TableFieldIndex >= 1)
								{
									fHasField = true;
									break;
								}
							}
						}
						if (fHasField) break;
					}
					if (!fHasField)
						return -1;
				}
				int nTotalRowNum = 0;
				for (int i = 0; i < m_itiTable.m_sheet.Rows.Count; i++)
				{
					if (m_itiTable.m_sheet.GetValue(i, 0) != null
						&& (bool)m_itiTable.m_sheet.GetValue(i, 0))
					{
						nTotalRowNum++;
						// Returns the row where the running count first exceeds the target, that
						// is, where it reaches target+1.
						if (nTotalRowNum >
							(m_bIsBookPrintMode || nRows <= 1 ? nNowPage : nNowPage * nRows))
							return i;
					}
				}
				return -1;
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
				return -1;
			}
		}
		/// <summary>
		/// Returns the first rect whose index matches, searching top-level rects, link rects and
		/// rects one level inside groups, in list order. It returns null when none matches.
		/// </summary>
		internal ItiRect GetItiRectFromFormulaIndex(int nIdx)
		{
			foreach (ItiDrawObject itiObject in m_listObjects)
			{
				if (itiObject is ItiRect &&
					((ItiRect)itiObject).m_nIndex == nIdx)
				{
					return (ItiRect)itiObject;
				}
				else if (itiObject is ItiTableLink)
				{
					foreach (ItiRect r in ((ItiTableLink)itiObject).m_listLinkRect)
					{
						if (r.m_nIndex == nIdx) return r;
					}
				}
				else if (itiObject is ItiGroup)
				{
					foreach (ItiDrawObject groupObject in
						((ItiGroup)itiObject).m_listGroupObject)
					{
						if (groupObject is ItiRect &&
							((ItiRect)groupObject).m_nIndex == nIdx)
						{
							return (ItiRect)groupObject;
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Re-encodes a text file into enc. StreamReader decodes the input, taking a byte order
		/// mark into account, and BinaryWriter writes raw bytes, so no preamble is written. Streams
		/// are not closed if an exception occurs.
		/// </summary>
		public static void EncoderConvert(string inputFileName, string outputFileName, Encoding enc)
		{
			FileStream outputFileStream = new FileStream(outputFileName, FileMode.Create);
			BinaryWriter outputBw = new BinaryWriter(outputFileStream);
			StreamReader inputSR = new StreamReader(inputFileName);

			Encoder encoder = enc.GetEncoder();
			// The output buffer holds at least the bytes for ten characters, and the input chunk
			// is four times its size in characters.
			int bufferSize = 64;
			if (bufferSize < enc.GetMaxByteCount(10))
				bufferSize = enc.GetMaxByteCount(10);
			byte[] bufOut = new byte[bufferSize];            //output buffer
			char[] bufInput = new char[bufferSize * 4];      //input  buffer
			int charLen;
			do
			{
				charLen = inputSR.Read(bufInput, 0, bufferSize * 4);
				bool endOfInput = false;
				int subSectionIndex = 0;
				while (!endOfInput)
				{
					int charConsLen, byteGenLen;
					// Flushing only on the final zero-length read carries a split surrogate pair
					// across chunks.
					bool endOfPart = (charLen == 0);
					// One call fills at most bufferSize bytes, so the inner loop repeats on the
					// unconsumed tail until Convert reports completion.
					encoder.Convert(
						bufInput,
						subSectionIndex,
						charLen - subSectionIndex,
						bufOut, 0, bufferSize,
						endOfPart,
						out charConsLen,
						out byteGenLen,
						out endOfInput);
					outputBw.Write(bufOut, 0, byteGenLen);
					subSectionIndex += charConsLen;
				}
			} while (charLen != 0);
			outputBw.Close();
			outputFileStream.Close();
			inputSR.Close();
		}
		/// <summary>
		/// Decodes a file in enc and writes it as UTF-16 little-endian; StreamWriter puts that
		/// encoding's byte order mark first.
		/// </summary>
		public static void DecoderConvert(string inputFileName, string outputFileName, Encoding enc)
		{
			StreamWriter outputSW = new StreamWriter(outputFileName, false, Encoding.Unicode);
			FileStream inputFileStream = new FileStream(inputFileName, FileMode.Open);
			BinaryReader inputBR = new BinaryReader(inputFileStream);

			Decoder decoder = enc.GetDecoder();
			int bufferSize = 64;
			if (bufferSize < enc.GetMaxCharCount(10))
				bufferSize = enc.GetMaxCharCount(10);
			char[] bufOut = new char[bufferSize];      //output buffer
			byte[] bufInput = new byte[bufferSize * 4];  //input  buffer
			int byteLen;

			do
			{
				byteLen = inputBR.Read(bufInput, 0, bufferSize * 4);
				bool endOfInput = false;
				int subSectionIndex = 0;
				while (!endOfInput)
				{
					int byteConsLen, charGenLen;
					bool endOfPart = (byteLen == 0);
					// Same chunking as EncoderConvert, in reverse. Bytes of a split multibyte
					// character stay in the decoder until the next chunk.
					decoder.Convert(
						bufInput,
						subSectionIndex,
						byteLen - subSectionIndex,
						bufOut, 0, bufferSize,
						endOfPart,
						out byteConsLen,
						out charGenLen,
						out endOfInput);
					outputSW.Write(bufOut, 0, charGenLen);
					subSectionIndex += byteConsLen;
				}
			} while (byteLen != 0);

			outputSW.Close();
			inputFileStream.Close();
			inputBR.Close();
		}
		/// <summary>
		/// A group counts as its direct members and anything else as one: three rects plus a group
		/// of four gives 7. Link rects inside table links are not counted.
		/// </summary>
		public static int GetObjectsCount(List<ItiDrawObject> listObject)
		{
			int nRect = 0;
			foreach (ItiDrawObject itiObject in listObject)
			{
				if (itiObject is ItiGroup)
				{
					nRect += ((ItiGroup)itiObject).m_listGroupObject.Count;
				}
				else
				{
					nRect += 1;
				}
			}
			return nRect;
		}
		/// <summary>
		/// The same formula as GetValueInUnitCurrent with bConsiderBackImage set, but reading only
		/// ItiApp.MainFrame. One inch with a 300 dpi background gives 300. Non-pixel units need a
		/// background.
		/// </summary>
		internal static PointF GetValueInPixel(PointF pointUnit)
		{
			PointF ptRet = new PointF();

			switch (ItiApp.MainFrame.m_itiDoc.m_enumUnit)
			{
				case ItiUnit.Centimeter:
					ptRet =
						new PointF(pointUnit.X * ItiApp.ScreenResolution.X / 2.54f,
							pointUnit.Y * ItiApp.ScreenResolution.Y / 2.54f);
					break;
				case ItiUnit.Inch:
					ptRet =
						new PointF(pointUnit.X * ItiApp.ScreenResolution.X,
							pointUnit.Y * ItiApp.ScreenResolution.Y);
					break;
				case ItiUnit.Milimeter:
					ptRet =
						new PointF(pointUnit.X * ItiApp.ScreenResolution.X / 25.4f,
							pointUnit.Y * ItiApp.ScreenResolution.Y / 25.4f);
					break;
				case ItiUnit.Pixel:
					ptRet = pointUnit; break;
				case ItiUnit.Point:
					ptRet =
						new PointF(pointUnit.X * ItiApp.ScreenResolution.X / 72.0f,
							pointUnit.Y * ItiApp.ScreenResolution.Y / 72.0f);
					break;
			}
			// Pixel values skip the background rescale; every other unit requires m_bmpBackImage
			// to be loaded.
			if (ItiApp.MainFrame.m_itiDoc.m_enumUnit != ItiUnit.Pixel)
			{
				ptRet = new PointF(
					ptRet.X * ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.HorizontalResolution /
						ItiApp.ScreenResolution.X,
					ptRet.Y * ItiApp.MainFrame.m_itiDoc.m_bmpBackImage.VerticalResolution /
						ItiApp.ScreenResolution.Y);
			}
			return ptRet;
		}
		/// <summary>
		/// Finds the rect showing a table cell. A column equal to MaxColumns means a row-only
		/// lookup: the top-level or grouped rect whose index is nRow+1. Negative arguments give
		/// null.
		/// </summary>
		public ItiRect GetCellRect(int nRow, int nCol)
		{
			if (nRow < 0 || nCol < 0)
				return null;
			bool fHasRow = false;
			if (nCol != ItiDocument.MaxColumns)
				fHasRow = true;

			foreach (ItiDrawObject itiObject in m_listObjects)
			{
				if (fHasRow && itiObject is ItiTableLink)
				{
					ItiTableLink tableLink = itiObject as ItiTableLink;
					bool fHasColumn = false;
					// The column is located by its one-based number in the link's selection order.
					// With order [3,1,2], column 0 is found at position 1, so row 2 uses index
					// 2×3+1 = 7.
					for (int j = 0; j < tableLink.m_listSelectOrder.Count; j++)
					{
						if (tableLink.m_listSelectOrder[j] == nCol + 1)
						{
							nCol = j;
							fHasColumn = true;
							break;
						}
					}

					// The first table link met decides the answer: if it lacks the column or that
					// many rects, the result is null, and later links are never tried.
					if (!fHasColumn
						|| tableLink.m_listLinkRect.Count
						<= nRow * tableLink.m_listSelectOrder.Count + nCol)
						return null;
					return tableLink.m_listLinkRect[
						nRow * tableLink.m_listSelectOrder.Count + nCol];
				}
				else if (itiObject is ItiGroup)
				{
					foreach (ItiDrawObject groupObject in
						((ItiGroup)itiObject).m_listGroupObject)
					{
						// Table links one level inside a group are handled in the same way, and
						// the first one found decides the answer.
						if (fHasRow && groupObject is ItiTableLink)
						{
							ItiTableLink tableLink = groupObject as ItiTableLink;
							bool fHasColumn = false;
							for (int j = 0; j < tableLink.m_listSelectOrder.Count; j++)
							{
								if (tableLink.m_listSelectOrder[j] == nCol + 1)
								{
									nCol = j;
									fHasColumn = true;
									break;
								}
							}

							if (!fHasColumn
								|| tableLink.m_listLinkRect.Count
								<= nRow * tableLink.m_listSelectOrder.Count + nCol)
								return null;
							return tableLink.m_listLinkRect[nRow *
								tableLink.m_listSelectOrder.Count + nCol];
						}
						else if (!fHasRow && groupObject is ItiRect &&
								((ItiRect)groupObject).m_nIndex == nRow + 1)
							return ((ItiRect)groupObject);
					}
				}
				else if (!fHasRow && itiObject is ItiRect &&
						((ItiRect)itiObject).m_nIndex == nRow + 1)
					return ((ItiRect)itiObject);
			}
			return null;
		}
		#endregion
		#region Public Static Read-Only Variables
		/// <summary>
		/// Static fields are never serialized, so NonSerialized has no effect on them.
		/// m_DPIforAdjust is the scan resolution read by AdjustOffsetAutoSecond.
		/// </summary>
		[NonSerialized]
		public static PointF m_DPIforAdjust = new PointF();
		[NonSerialized]
		public static bool m_bIsAdjustingPrint = false;
		/// <summary>
		/// When true, coordinates are treated as screen pixels, and the 72/dpi rescale in loading
		/// and recognition becomes 1. Several static helpers branch on it.
		/// </summary>
		[NonSerialized]
		public static bool DisplaySystemPixelUnit = true;
		[NonSerialized]
		public static string[] m_arrayUnitTxt =
			new string[]{
							  "ミリメートル",
							  "インチ",
							  "ポイント",
							  "センチメートル",
							  "ピクセル"
						  };
		/// <summary>
		/// The expected test rectangle in points. Automatic adjustment matches its size within 30
		/// and measures the offset against its position.
		/// </summary>
		[NonSerialized]
		public static Rectangle AdjustOffsetRect = new Rectangle(200, 200, 200, 300);
		#endregion
		#region Public Variables to Serialize
		/// <summary>
		/// RecogeRectangle refuses to exceed this count, as measured by GetObjectsCount.
		/// </summary>
		public const int MaxObjects = 2000;
		/// <summary>
		/// GetCellRect treats a column equal to this as a request for a plain rect by row index.
		/// </summary>
		public const int MaxColumns = 500;
		public const string MaxColumnLabel = "SG";
		/// <summary>
		/// Comma lists of extensions without dots, the same form the constructor builds for
		/// FileExtentionImage.
		/// </summary>
		public const string FileExtentionDocument = @"tp4,tp3,tp2";
		public const string FileExtentionTable = @"sid,xls,xlsx,csv";
		[NonSerialized]
		public static string FileExtentionImage = "";
		/// <summary>
		/// The top-level objects in drawing order. Groups hold one level of members, and table
		/// links own their link rects.
		/// </summary>
		public List<ItiDrawObject> m_listObjects = new List<ItiDrawObject>();
		/// <summary>
		/// The initializer guarantees a table view, which much of this class dereferences without a
		/// null check until Dispose clears it.
		/// </summary>
		public ItiTableView m_itiTable = new ItiTableView();
		#endregion
		#region Public Variables Not to Serrialize
		/// <summary>
		/// Set to the inverse of the stored table zoom on load; recognition divides region
		/// coordinates by it.
		/// </summary>
		public float m_fZoom = 1.0f;
		public float m_fTableZoom = 1.0f;
		/// <summary>
		/// m_listVGuide holds X positions and m_listHGuide Y positions, as ThroughSnap uses them.
		/// </summary>
		public List<float> m_listHGuide = new List<float>();
		public List<float> m_listVGuide = new List<float>();
		public string m_strPrinterName = "";
		public bool m_bPrintPortrait = true;
		/// <summary>
		/// May be null. The background-aware conversions, recognition and OnSerializing all require
		/// it.
		/// </summary>
		public Bitmap m_bmpBackImage;
		/// <summary>
		/// Degrees of rotation applied about the image centre when building recognition images.
		/// </summary>
		public float m_fAngle;
		public PointF m_ptViewOffset = new PointF();
		/// <summary>
		/// Grid spacing used by ThroughSnap; it must stay non-zero while either snap is enabled.
		/// </summary>
		public SizeF m_ptGridSize = new SizeF(15.0f, 15.0f);
		public Color m_colorGrid = Color.Black;
		public bool m_bPrintBackImage = false;
		public SizeF m_szfPrintScale = new SizeF(1.0f, 1.0f);
		/// <summary>
		/// The unit used by the conversion helpers, stored as an ItiUnit value; the registry keeps
		/// it as an integer.
		/// </summary>
		public ItiUnit m_enumUnit;
		public ItiUnit m_prevenumUnit;
		/// <summary>
		/// The print offset: X pairs with PrintVertMove and Y with PrintHorizMove in the registry,
		/// in points after automatic adjustment.
		/// </summary>
		public PointF m_ptCoordinate = new PointF(0.0f, 0.0f);
		/// <summary>
		/// The integer Point converts implicitly to PointF.
		/// </summary>
		public PointF m_ptPrivCoordinate = new Point(0, 0);
		/// <summary>
		/// Copied from the printer, or built as an A4 fallback, in the constructor; ParsingXML may
		/// replace it by raw kind.
		/// </summary>
		public PaperSize m_PaperSize;
		public bool m_bIsRulerOn = false;
		public bool m_bIsGridOn = false;
		public bool m_bIsGridOnTopOfObject = true;
		public bool m_bIsGuideOn = false;
		public bool m_bLockGuid = false;
		public bool m_bIsSnapeToGuide = false;
		public bool m_bIsSnapeToGrid = false;
		public ItiGridSnapDirection m_itiGridSnapDirect;
		public bool m_bStretchToPage = false;
		public bool m_bIsAllView = true;
		/// <summary>
		/// Lock setting for print scaling; ParsingXML sets it when the stored object unit mode is
		/// 2.
		/// </summary>
		public bool SetLockRate = false;
		[NonSerialized]
		public bool m_bUpdate = false;
		/// <summary>
		/// Not serialized; ParsingXML sets it when a background image is loaded.
		/// </summary>
		[NonSerialized]
		public bool m_bIsModified = false;
		public bool m_bShowField = true;
		public bool m_bIsBookPrintMode = false;
		/// <summary>
		/// Not serialized, so a deserialized document starts with a null name.
		/// </summary>
		[NonSerialized]
		public string m_strFileName;
		/// <summary>
		/// Chooses the background encoding in OnSerializing: 0 for BMP, 1 for JPEG, and anything
		/// else for PNG.
		/// </summary>
		public int nBackImageSaveType;
		/// <summary>背景の解像度（保存するときに入れ、読み込んだ背景に戻す）</summary>
		[OptionalField]
		public SizeF m_szfBackImageDPI;

		/// <summary>
		/// When set, ThroughSnap takes the guide point on both axes whenever grid and guide
		/// snapping are both active.
		/// </summary>
		[NonSerialized]
		public bool m_bIsUsedBoth = false;
		#endregion

		/// <summary>
		/// Guards Dispose(bool) so that resources are released once.
		/// </summary>
		[NonSerialized]
		private bool disposed = false;
	}
}
