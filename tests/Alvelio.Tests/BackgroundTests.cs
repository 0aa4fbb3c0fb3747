/*
 * Drives the main window through its menus and modal dialogs to check how a background is taken
 * from an image file, a PDF page or a scanner, and how it is straightened, erased, turned into
 * recognised text rects or used for an image object. RunFrame shows a MainFrame and runs one test
 * on it. Because a menu click blocks inside ShowDialog until the dialog closes, a test first calls
 * OnDialog to arm a timer that finds the dialog and works it, and only then calls Menu. Failures
 * inside a dialog are kept in s_exDialog and thrown again once the menu returns or the test ends.
 * The helpers at the end build the input files: bitmaps with a chosen dpi, a two-page PDF written
 * by hand, and a password-protected copy made by Ghostscript.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Alvelio.Extension;
using Alvelio.Objects;
using Alvelio.PropSheet.Background;
using Alvelio.PropSheet.ItiRecogRegion;
using Xunit;

namespace Alvelio.Tests
{
	/// <summary>Background from file, PDF and scanner, revising and straightening it, image objects, rectangle recognition.</summary>
	public class BackgroundTests
	{
		[Fact]
		public void AJpegOpenedAsBackgroundBecomesTheDocumentsBitmapAtTheDialogsDpi()
		{
			// 200 x 100 pixels at 192 dpi are 100 x 50 at the dialog's 96 dpi
			string strPath = ItiApp.WorkPath + "form.jpg";
			// SaveImage writes 192 into the JPEG header's density, so the file's dpi differs from
			// the dialog's 96.
			SaveImage(Filled(200, 100, Color.Black), strPath, 192);
			RunFrame(delegate(MainFrame frame)
			{
				OnDialog<ItiOpenBackImage>(delegate(ItiOpenBackImage dlg)
				{
					ChooseFile(dlg, strPath);
					Press(dlg, "btnOK");
				});
				Menu(frame, "menuFileBackgroundFromFile");

				Bitmap bmpBack = frame.m_itiDoc.m_bmpBackImage;
				Assert.Equal(new Size(100, 50), bmpBack.Size);
				Assert.Equal(96f, bmpBack.HorizontalResolution);
				// The image is all black, so a dark centre pixel shows the content survived the
				// scaling.
				Assert.True(bmpBack.GetPixel(50, 25).GetBrightness() < 0.1f);
				Assert.True(frame.m_itiDoc.m_bIsModified);
			});
		}

		[Fact]
		public void TheChosenPageOfAPdfBecomesTheBackground()
		{
			// two 2 x 1 inch pages, a black square on the left of page 1 and on the right of page 2
			string strPath = ItiApp.WorkPath + "pages.pdf";
			// "0 g" sets the fill to black and "x y w h re f" fills a rectangle in points. At 96
			// dpi the 144 x 72 point page is 192 x 96 pixels. Page 1's square covers points
			// 18..54, which is pixels 24..72; page 2's covers points 90..126, which is pixels
			// 120..168.
			WritePdf(strPath, "0 g 18 18 36 36 re f", "0 g 90 18 36 36 re f");
			RunFrame(delegate(MainFrame frame)
			{
				OnDialog<ItiOpenBackImage>(delegate(ItiOpenBackImage dlg)
				{
					ChooseFile(dlg, strPath);
					NumericUpDown numPage = Find<NumericUpDown>(dlg, "numSelectpage");
					// The page spinner's maximum is expected to equal the PDF's two pages.
					Assert.Equal(2, numPage.Maximum);
					numPage.Value = 2;
					Press(dlg, "btnPreview");
					Press(dlg, "btnOK");
				});
				Menu(frame, "menuFileBackgroundFromFile");

				Bitmap bmpBack = frame.m_itiDoc.m_bmpBackImage;
				Assert.Equal(new Size(192, 96), bmpBack.Size);
				Assert.Equal(96f, bmpBack.HorizontalResolution);
				// Pixel (144,48) lies in page 2's square at x 120..168, and pixel (48,48) lies
				// outside it, so this pair tells page 2 from page 1.
				Assert.True(bmpBack.GetPixel(144, 48).GetBrightness() < 0.1f);
				Assert.True(bmpBack.GetPixel(48, 48).GetBrightness() > 0.9f);

				// a protected PDF: after the password is typed into its field, the preview shows page 1
				string strLocked = ItiApp.WorkPath + "locked.pdf";
				// Ghostscript writes a copy of pages.pdf that needs the user password "secret".
				Encrypt(strPath, strLocked, "secret");
				OnDialog<ItiOpenBackImage>(delegate(ItiOpenBackImage dlg)
				{
					// Every message box the locked file brings up during these steps is closed, so
					// the steps are not blocked.
					AnsweringMessageBoxes(delegate
					{
						ChooseFile(dlg, strLocked);
						TextBox txtPassword = Find<TextBox>(dlg, "txtPassword");
						// The password field must be usable for a protected file.
						Assert.True(txtPassword.Enabled);
						txtPassword.Text = "secret";
						Press(dlg, "btnPreview");
						Press(dlg, "btnOK");
					});
				});
				Menu(frame, "menuFileBackgroundFromFile");
				// (48,48) is inside page 1's square at pixels 24..72, so a dark pixel there means
				// page 1 was taken.
				Assert.True(frame.m_itiDoc.m_bmpBackImage.GetPixel(48, 48).GetBrightness() < 0.1f);
			});
		}

		[Fact]
		public void AScanSetsTheBackgroundWithItsDpiAndNoScanKeepsTheDocument()
		{
			string strScan = ItiApp.WorkPath + "scan.bmp";
			SaveImage(Filled(120, 80, Color.Black), strScan, 200);
			RunFrame(delegate(MainFrame frame)
			{
				// With no variable set, the test expects the scanner menu to leave the document
				// untouched: no bitmap and no modified flag.
				Environment.SetEnvironmentVariable("ALVELIO_SCANNER_IMAGE", null);
				Menu(frame, "menuFileBackgroundFromScanner");
				Assert.Null(frame.m_itiDoc.m_bmpBackImage);
				Assert.False(frame.m_itiDoc.m_bIsModified);

				// The variable now names the 200-dpi bitmap. The finally block clears it even when
				// the menu throws, so no later test sees a scan.
				Environment.SetEnvironmentVariable("ALVELIO_SCANNER_IMAGE", strScan);
				try
				{
					Menu(frame, "menuFileBackgroundFromScanner");
				}
				finally
				{
					Environment.SetEnvironmentVariable("ALVELIO_SCANNER_IMAGE", null);
				}
				Assert.Equal(new Size(120, 80), frame.m_itiDoc.m_bmpBackImage.Size);
				// Unlike an opened file, which comes in at 96 dpi, the scan keeps its 200 dpi.
				Assert.Equal(200f, frame.m_itiDoc.m_bmpBackImage.HorizontalResolution);
				Assert.True(frame.m_itiDoc.m_bIsModified);
			});
		}

		[Fact]
		public void RecognitionMakesTextRectsOfTheRuledBoxesWithinTheRegionsIfAny()
		{
			RunFrame(delegate(MainFrame frame)
			{
				SetBackground(frame, RuledForm(0));
				// the offset (2 unless changed) shrinks each box on every side
				Recognise(frame, 2);
				// The upright insides are (22,32) 96x56 and (152,102) 126x76. An offset of 2 takes
				// 2 off each side, which gives (24,34) 92x52 and (154,104) 122x72. RectRegions
				// keeps the list order, so the order is checked as well.
				Assert.Equal(new RectangleF[] { new RectangleF(24, 34, 92, 52), new RectangleF(154, 104, 122, 72) },
					RectRegions(frame));
				Assert.True(frame.m_itiDoc.m_bIsModified);

				// with a recognition region, only the boxes inside it, and the region goes
				frame.m_itiDoc.m_listObjects.Clear();
				ItiRecogRegion itiRegion = new ItiRecogRegion(frame.m_itiDoc);
				// The region spans x 140..290 and y 90..190. It holds the second box (150..280,
				// 100..180) but not the first, which spans x 20..120.
				itiRegion.Region = new RectangleF(140, 90, 150, 100);
				frame.m_itiDoc.m_listObjects.Add(itiRegion);
				Recognise(frame, 0);
				// With offset 0 the rect is exactly the box's inside.
				Assert.Equal(new RectangleF[] { new RectangleF(152, 102, 126, 76) }, RectRegions(frame));
				Assert.Single(frame.m_itiDoc.m_listObjects);
			});
		}

		[Fact]
		public void AStraightenedFormIsRecognisedTurnedByItsAngleWhileItsBitmapStaysAsScanned()
		{
			RunFrame(delegate(MainFrame frame)
			{
				// at 8 degrees the recogniser finds no lines
				Bitmap bmpScan = RuledForm(8);
				SetBackground(frame, bmpScan);
				OnDialog<RevisionAngleOfBackImage>(delegate(RevisionAngleOfBackImage dlg)
				{
					Assert.Equal("0.0", dlg.txtAngle.Text);
					dlg.txtAngle.Text = "-8";
					// The angle is typed as text, and -8 undoes the 8 degrees the form was drawn
					// with.
					Press(dlg, "buttonOK");
				});
				Menu(frame, "menuBackgroundAngle");
				Assert.Equal(-8f, frame.m_itiDoc.m_fAngle);
				// Only the angle is stored; the scanned bitmap object is still the one set.
				Assert.Same(bmpScan, frame.m_itiDoc.m_bmpBackImage);

				Recognise(frame, 0);
				RectangleF[] arrayRect = RectRegions(frame);
				Assert.Equal(2, arrayRect.Length);
				// The upright first inside starts at 22 and the second ends at 102 + 76 = 178, so
				// each is allowed 2 pixels either way for the turned scan.
				Assert.InRange(arrayRect[0].Left, 20, 24);
				Assert.InRange(arrayRect[1].Bottom, 176, 180);

				// the dialog starts from the document's angle
				OnDialog<RevisionAngleOfBackImage>(delegate(RevisionAngleOfBackImage dlg)
				{
					Assert.Equal(-8f, float.Parse(dlg.txtAngle.Text));
					// Cancel must leave the angle at -8.
					Press(dlg, "buttonCancel");
				});
				Menu(frame, "menuBackgroundAngle");
				Assert.Equal(-8f, frame.m_itiDoc.m_fAngle);
			});
		}

		[Fact]
		public void TheEraserWhitensWhatItCoversAndTheBackgroundKeepsItsDpiAndAngle()
		{
			RunFrame(delegate(MainFrame frame)
			{
				// at 192 dpi the dialog shows the image at half size: a client pixel is two image pixels
				Bitmap bmpBlack = Filled(200, 160, Color.Black);
				bmpBlack.SetResolution(192, 192);
				SetBackground(frame, bmpBlack);
				// An angle is set so the test can check that erasing keeps it.
				frame.m_itiDoc.m_fAngle = 1.5f;
				// f turns a client point into an image pixel; on a 96-dpi screen it is 2.
				float f = 192f / ItiApp.ScreenResolution.X;

				OnDialog<ReviseBackImage>(delegate(ReviseBackImage dlg)
				{
					Find<RadioButton>(dlg, "radioButtonEraser").Checked = true;
					Find<RadioButton>(dlg, "radioButtonLarge").Checked = true;
					// a stroke of the 16-pixel eraser from (10,10) to (40,10)
					DragMouse(dlg.pictureBox, new Point(10, 10), new Point(40, 10));
					Press(dlg, "buttonOK");
				});
				Menu(frame, "menuBackgroundRevise");

				Bitmap bmpBack = frame.m_itiDoc.m_bmpBackImage;
				// The four checks expect white over client x 10..56 and y 10..26, which is the
				// stroke from x 10 to 40 plus 16 to the right and down. They expect black just
				// beyond that, at x 60 and y 30.
				Assert.Equal(Color.White.ToArgb(), bmpBack.GetPixel((int)(11 * f), (int)(11 * f)).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bmpBack.GetPixel((int)(55 * f), (int)(25 * f)).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), bmpBack.GetPixel((int)(60 * f), (int)(11 * f)).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), bmpBack.GetPixel((int)(11 * f), (int)(30 * f)).ToArgb());
				Assert.Equal(192f, bmpBack.HorizontalResolution);
				Assert.Equal(1.5f, frame.m_itiDoc.m_fAngle);
			});
		}

		[Fact]
		public void ANewImageObjectTakesTheChosenImageClipShapeAndTransparentColour()
		{
			string strPath = ItiApp.WorkPath + "logo.png";
			SaveImage(Filled(40, 30, Color.Red), strPath, 96);
			RunFrame(delegate(MainFrame frame)
			{
				// The colour is read from the dialog's label while it is open, so the object's
				// colour can be compared with what the dialog showed.
				Color colorTrans = Color.Empty;
				OnDialog<ItiOpenItiImage>(delegate(ItiOpenItiImage dlg)
				{
					ChooseFile(dlg, strPath);
					// Item 1 of the clip styles is expected to give an ellipse.
					Find<ComboBox>(dlg, "cmbClipStyle").SelectedIndex = 1;
					Find<CheckBox>(dlg, "chkTransparent").Checked = true;
					colorTrans = Find<Label>(dlg, "labelTransColor").BackColor;
					Press(dlg, "btnOK");
				});
				ItiImage itiImage = frame.NewImageObject();

				Assert.Equal(Color.Red.ToArgb(), itiImage.Image.GetPixel(20, 15).ToArgb());
				Assert.Equal(ItiKindShape.ellipse, itiImage.m_shapClip);
				Assert.True(itiImage.m_bTransparent);
				Assert.Equal(colorTrans, itiImage.m_colorTrans);
				Assert.Same(frame.m_itiDoc, itiImage.m_pDocument);

				// When the dialog is cancelled, NewImageObject is expected to give null.
				OnDialog<ItiOpenItiImage>(delegate(ItiOpenItiImage dlg) { Press(dlg, "btnCancel"); });
				Assert.Null(frame.NewImageObject());
			});
		}

		#region helpers

		/// <summary>
		/// Static, because the dialog timers run in delegates with no link to the test. RunFrame
		/// and Menu throw it again wrapped as "in the dialog", and RunFrame clears it before each
		/// test.
		/// </summary>
		private static Exception s_exDialog;

		private static void RunFrame(Action<MainFrame> test)
		{
			TestSetup.Init();
			s_exDialog = null;
			MainFrame frame = new MainFrame();
			try
			{
				frame.Show();
				test(frame);
				if (s_exDialog != null)
					throw new Exception("in the dialog", s_exDialog);
			}
			finally
			{
				// The modified flag is cleared so the frame closes as an unmodified document, even
				// after a failed test.
				frame.m_itiDoc.m_bIsModified = false;
				frame.Close();
				frame.Dispose();
			}
		}

		/// <summary>When the next modal dialog of type T shows, runs act on it (closing it on a failure).</summary>
		private static void OnDialog<T>(Action<T> act) where T : Form
		{
			// A Windows Forms timer ticks on the UI thread, and ShowDialog keeps pumping messages,
			// so the tick runs while the menu handler waits. It polls every 50 ms and skips forms
			// that are not yet visible. The timer is disposed on the first match, so act runs
			// once. If act throws, setting DialogResult to Cancel closes the modal form, so the
			// menu call returns and the stored failure can be thrown.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					T dlg = form as T;
					if (dlg == null || !dlg.Visible)
						continue;
					timer.Dispose();
					try
					{
						act(dlg);
					}
					catch (Exception ex)
					{
						s_exDialog = ex;
						dlg.DialogResult = DialogResult.Cancel;
					}
					return;
				}
			};
			timer.Start();
		}

		/// <summary>Runs act, closing each message box that shows meanwhile.</summary>
		private static void AnsweringMessageBoxes(Action act)
		{
			Timer timer = TestSetup.CloseMessages(new List<string>());
			try
			{
				act();
			}
			finally
			{
				timer.Dispose();
			}
		}

		private static T Find<T>(Control parent, string strName) where T : Control
		{
			// The search covers all descendants. A missing name gives an empty array, and [0] then
			// throws.
			return (T)parent.Controls.Find(strName, true)[0];
		}

		private static void Press(Form dlg, string strButton)
		{
			Find<Button>(dlg, strButton).PerformClick();
		}

		private static void Menu(MainFrame frame, string strName)
		{
			ToolStripMenuItem item = FindMenu(FindControl<MenuStrip>(frame).Items, strName);
			// A disabled item fails the test here, under its own name.
			Assert.True(item.Enabled, strName);
			item.PerformClick();
			// The failure of a dialog shown by this menu surfaces now that the modal loop has
			// returned.
			if (s_exDialog != null)
				throw new Exception("in the dialog", s_exDialog);
		}

		/// <summary>
		/// The search is depth first. A menu item whose name differs is replaced by the result of
		/// searching its drop-down, and items that are not menu items, such as separators, are
		/// skipped. When nothing matches the result is null, and Menu then fails on item.Enabled.
		/// </summary>
		private static ToolStripMenuItem FindMenu(ToolStripItemCollection items, string strName)
		{
			foreach (ToolStripItem item in items)
			{
				ToolStripMenuItem menu = item as ToolStripMenuItem;
				if (menu != null && menu.Name != strName)
					menu = FindMenu(menu.DropDownItems, strName);
				if (menu != null)
					return menu;
			}
			return null;
		}

		/// <summary>
		/// The offset dialog is armed before the recognise menu, which shows it.
		/// </summary>
		private static void Recognise(MainFrame frame, int nOffset)
		{
			OnDialog<SetOffsetRecogRect>(delegate(SetOffsetRecogRect dlg)
			{
				dlg.numericOffset.Value = nOffset;
				Press(dlg, "butOK");
			});
			Menu(frame, "menuInsertRecognize");
		}

		/// <summary>Chooses a file in the dialog's folder tree and file list, as the user does.</summary>
		private static void ChooseFile(Form dlg, string strPath)
		{
			// The walk starts at the tree's first root. Each node is expanded so its children
			// exist, then the walk moves to the child whose text equals the next '/'-separated
			// folder name, staying put when none does. In the list, the item with the file's name
			// is selected and all others are deselected.
			TreeView tree = FindControl<TreeView>(dlg);
			TreeNode node = tree.Nodes[0];
			foreach (string strPart in Path.GetDirectoryName(strPath).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				node.Expand();
				foreach (TreeNode nodeChild in node.Nodes)
					if (nodeChild.Text == strPart)
						node = nodeChild;
			}
			tree.SelectedNode = node;
			foreach (ListViewItem item in FindControl<ListView>(dlg).Items)
				item.Selected = item.Text == Path.GetFileName(strPath);
		}

		/// <summary>
		/// The search is depth first in Controls order and gives the first match, or null.
		/// </summary>
		private static T FindControl<T>(Control parent) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				T found = control as T ?? FindControl<T>(control);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>A left-button drag; Mono's Control.MouseButtons reports the X button state, set here as a press would.</summary>
		private static void DragMouse(Control control, Point ptFrom, Point ptTo)
		{
			FieldInfo fieldState = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11")
				.GetField("MouseState", BindingFlags.Static | BindingFlags.NonPublic);
			fieldState.SetValue(null, MouseButtons.Left);
			try
			{
				// Down and move run while the X backend reports the left button held. The finally
				// block resets it even if a handler throws, so the up event, like a real release,
				// comes with no button held.
				Raise(control, "OnMouseDown", ptFrom);
				Raise(control, "OnMouseMove", ptTo);
			}
			finally
			{
				fieldState.SetValue(null, MouseButtons.None);
			}
			Raise(control, "OnMouseUp", ptTo);
		}

		private static void Raise(Control control, string strMethod, Point pt)
		{
			// This calls the protected OnMouse* method, so the control's handlers run as for a
			// real left click at the point, with a click count of 1 and no wheel delta.
			typeof(Control).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
		}

		private static void SetBackground(MainFrame frame, Bitmap bmp)
		{
			// The bitmap is set directly, without the menus, and the frame's ResizeBackScreen
			// handler is then called as its event would be.
			frame.m_itiDoc.m_bmpBackImage = bmp;
			frame.ResizeBackScreen(frame, EventArgs.Empty);
		}

		private static RectangleF[] RectRegions(MainFrame frame)
		{
			List<RectangleF> list = new List<RectangleF>();
			// Only ItiRect objects are kept, in document order, so tests compare both the rects
			// and their order.
			foreach (ItiDrawObject itiObject in frame.m_itiDoc.m_listObjects)
				if (itiObject is ItiRect)
					list.Add(itiObject.Region);
			return list.ToArray();
		}

		/// <summary>
		/// A 300 x 200 form with boxes ruled by 2-pixel lines, turned by fAngle about its centre; upright, their
		/// insides are (22,32) 96x56 and (152,102) 126x76.
		/// </summary>
		private static Bitmap RuledForm(float fAngle)
		{
			Bitmap bmpForm = Filled(300, 200, Color.White);
			using (Graphics g = Graphics.FromImage(bmpForm))
			{
				// Translating to the centre, rotating and translating back turns the drawing about
				// (150,100) rather than the origin.
				g.TranslateTransform(150, 100);
				g.RotateTransform(fAngle);
				g.TranslateTransform(-150, -100);
				foreach (Rectangle rt in new Rectangle[] { new Rectangle(20, 30, 100, 60), new Rectangle(150, 100, 130, 80) })
				{
					// Each side is a 2-pixel band inside the rectangle, so the inside is the
					// rectangle shrunk by 2. (20,30,100,60) gives (22,32) 96x56.
					g.FillRectangle(Brushes.Black, rt.X, rt.Y, rt.Width, 2);
					g.FillRectangle(Brushes.Black, rt.X, rt.Bottom - 2, rt.Width, 2);
					g.FillRectangle(Brushes.Black, rt.X, rt.Y, 2, rt.Height);
					g.FillRectangle(Brushes.Black, rt.Right - 2, rt.Y, 2, rt.Height);
				}
				// This puts ink inside the first box; the expected rects in the tests are the
				// boxes alone.
				g.DrawString("A", SystemFonts.DefaultFont, Brushes.Black, 60, 50);
			}
			return bmpForm;
		}

		private static Bitmap Filled(int nWidth, int nHeight, Color color)
		{
			// A 24-bit bitmap set to 96 dpi, so callers start from the dialog's resolution.
			Bitmap bmp = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
			bmp.SetResolution(96, 96);
			using (Graphics g = Graphics.FromImage(bmp))
				g.Clear(color);
			return bmp;
		}

		/// <summary>Saves through ImageCodec, then writes the dpi into the header (libgdiplus writes its own 96).</summary>
		private static void SaveImage(Bitmap bmp, string strPath, int nDpi)
		{
			ImageCodec.Encode(bmp, strPath);
			byte[] buf = File.ReadAllBytes(strPath);
			if (strPath.EndsWith(".bmp"))
			{
				// In a BMP the 14-byte file header is followed by the info header, whose
				// horizontal and vertical pixels-per-metre sit at bytes 38 and 42. dpi / 0.0254
				// turns inches into metres, so 200 dpi gives 7874.
				byte[] bufPels = BitConverter.GetBytes((int)Math.Round(nDpi / 0.0254));
				Array.Copy(bufPels, 0, buf, 38, 4);
				Array.Copy(bufPels, 0, buf, 42, 4);
			}
			else if (strPath.EndsWith(".jpg"))
			{
				// JFIF APP0: units 1 (dots per inch), X and Y density
				buf[13] = 1;
				// These offsets assume the APP0 segment comes straight after the 2-byte start
				// marker. Densities are big-endian, so 192 gives a high byte of 0 and a low byte
				// of 192. Other extensions are written as encoded.
				buf[14] = buf[16] = (byte)(nDpi >> 8);
				buf[15] = buf[17] = (byte)nDpi;
			}
			File.WriteAllBytes(strPath, buf);
		}

		/// <summary>Copies a PDF encrypted with a user password, by Ghostscript (which the PDF printer's package brings).</summary>
		private static void Encrypt(string strFrom, string strTo, string strPassword)
		{
			// The paths are quoted so a space in them stays one argument. The call blocks until gs
			// exits.
			System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=pdfwrite " +
				"-sOwnerPassword=owner -sUserPassword=" + strPassword + " \"-sOutputFile=" + strTo + "\" \"" + strFrom + "\"");
			info.UseShellExecute = false;
			using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
				process.WaitForExit();
		}

		/// <summary>A PDF of two 144 x 72 point pages with the given contents.</summary>
		private static void WritePdf(string strPath, params string[] arrayContent)
		{
			// Objects are numbered from 1 in list order: 1 is the catalog, 2 is the page tree, and
			// page i is 3 + 2i with its content at 4 + 2i. The Kids list and Count are fixed at
			// two pages, so exactly two contents are expected. /Length is the string length, which
			// is the byte count because the file is ASCII.
			List<string> listObject = new List<string>();
			listObject.Add("<< /Type /Catalog /Pages 2 0 R >>");
			listObject.Add("<< /Type /Pages /Kids [3 0 R 5 0 R] /Count 2 >>");
			for (int i = 0; i < arrayContent.Length; i++)
			{
				listObject.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 144 72] /Contents " + (4 + 2 * i) + " 0 R >>");
				listObject.Add("<< /Length " + arrayContent[i].Length + " >>\nstream\n" + arrayContent[i] + "\nendstream");
			}
			StringBuilder sb = new StringBuilder("%PDF-1.4\n");
			// Entry 0 is the free head. Each entry is exactly 20 bytes, as the xref format
			// requires.
			string strXref = "xref\n0 " + (listObject.Count + 1) + "\n0000000000 65535 f \n";
			for (int i = 0; i < listObject.Count; i++)
			{
				// Before the object is appended, sb.Length is its byte offset.
				strXref += sb.Length.ToString("D10") + " 00000 n \n";
				sb.Append((i + 1) + " 0 obj\n" + listObject[i] + "\nendobj\n");
			}
			// sb.Length is read before this Append runs, so startxref gives the offset where the
			// xref table begins.
			sb.Append(strXref + "trailer\n<< /Size " + (listObject.Count + 1) + " /Root 1 0 R >>\nstartxref\n" +
				sb.Length + "\n%%EOF\n");
			File.WriteAllText(strPath, sb.ToString(), Encoding.ASCII);
		}

		#endregion
	}
}
