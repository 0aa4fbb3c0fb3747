/*
 * Checks the canvas of the main window by calling ItiObjectView's mouse, key and double-click
 * handlers directly with made-up event args on a shown MainFrame over a blank 400x300 background.
 * Around those drawings it tests property sheets, grouping, undo and redo, copy and paste,
 * replace-all and the stored registry settings. WithCanvas clears the undo history and builds the
 * frame. Create chooses a tool, drags through Drag (down, a move to the midpoint, a move to the
 * end, up) and hands back the document's last object. Private handlers and fields of the forms are
 * reached by reflection. Static state such as ItiObjectView's pick flag, the registry key and PATH
 * is put back in finally blocks.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Alvelio.MainClasses;
using Alvelio.Objects;
using Alvelio.PropSheet.Commons;
using FarPoint.Win.Spread;
using Microsoft.Win32;
using Xunit;

namespace Alvelio.Tests
{
	public class CanvasTests
	{
		/// <summary>Opens the main window on a 400x300 background and runs the test with it.</summary>
		private static void WithCanvas(Action<MainFrame, ItiObjectView, PictureBox> test)
		{
			TestSetup.Init();
			// The history is static, so it is cleared for CanUndo to reflect only this test.
			ItiUndoRedoAction.ClearHistory();
			MainFrame frame = new MainFrame();
			try
			{
				frame.Show();
				// The bitmap is large enough for every point the tests use, up to (370,290).
				frame.SetBackImage(new Bitmap(400, 300));
				test(frame, frame.m_itiObjView, frame.GetPictureBox());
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

		private static MouseEventArgs At(int x, int y)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		}

		private static void Drag(ItiObjectView view, PictureBox pb, int x1, int y1, int x2, int y2)
		{
			// Integer halves make the middle point. A 1-pixel drag such as (300,20)-(301,21) moves
			// to (300,20) first.
			view.OnMouseDown(pb, At(x1, y1));
			view.OnMouseMove(pb, At((x1 + x2) / 2, (y1 + y2) / 2));
			view.OnMouseMove(pb, At(x2, y2));
			view.OnMouseUp(pb, At(x2, y2));
		}

		private static ItiDrawObject Create(ItiObjectView view, PictureBox pb, ItiDrawTool tool, int x1, int y1, int x2, int y2)
		{
			view.m_tool = tool;
			Drag(view, pb, x1, y1, x2, y2);
			view.m_tool = ItiDrawTool.Select;
			// The object added last is taken as the new one. When nothing was created this is
			// whatever was last before.
			return view.m_itiDoc.m_listObjects[view.m_itiDoc.m_listObjects.Count - 1];
		}

		[Fact]
		public void DrawingWithEachToolAddsThatObjectToTheDocumentAndSelectsIt()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				// The table link drawn below is built from this 3x3 sheet, so the test expects six
				// link rects.
				SheetView sheet = new SheetView();
				sheet.RowCount = 3;
				sheet.ColumnCount = 3;
				for (int r = 0; r < 3; r++)
					sheet.SetValue(r, 0, true);
				frame.GetSpread().Sheets.Add(sheet);

				ItiRect itiRect = (ItiRect)Create(view, pb, ItiDrawTool.Rect, 10, 10, 110, 40);
				// A drag from (10,10) to (110,40) gives origin (10,10) and size 100x30.
				Assert.Equal(new RectangleF(10, 10, 100, 30), itiRect.Region);
				// Rects are numbered in creation order from 1.
				Assert.Equal(1, itiRect.m_nIndex);
				Assert.Equal(2, ((ItiRect)Create(view, pb, ItiDrawTool.Rect, 10, 50, 60, 70)).m_nIndex);

				view.m_kindShape = ItiKindShape.ellipse;
				ItiShape itiShape = (ItiShape)Create(view, pb, ItiDrawTool.Shape, 200, 100, 150, 60);
				Assert.Equal(ItiKindShape.ellipse, itiShape.m_shape);
				// A shape dragged up and left is stored normalised from (150,60). The line at the
				// next step keeps its start (200,100) and a negative size, so its direction
				// survives.
				Assert.Equal(new RectangleF(150, 60, 50, 40), itiShape.Region);
				view.m_kindShape = ItiKindShape.line;
				ItiShape itiLine = (ItiShape)Create(view, pb, ItiDrawTool.Shape, 200, 100, 150, 60);
				Assert.Equal(new RectangleF(200, 100, -50, -40), itiLine.Region);

				ItiTableLink itiLink = (ItiTableLink)Create(view, pb, ItiDrawTool.TableLink, 20, 150, 220, 240);
				Assert.Equal(2 * 3, itiLink.m_listLinkRect.Count);
				// The last link rect ends at the drag's bottom, 240, compared to 0 decimal places.
				Assert.Equal(240f, itiLink.m_listLinkRect[5].Region.Bottom, 0);

				ItiRectSet itiSet = Assert.IsType<ItiRectSet>(Create(view, pb, ItiDrawTool.RectSet, 250, 150, 350, 200));
				// A copy keeps the original's no-background flag, not the registry default.
				itiSet.m_bNoBackColor = !ItiRegistry.Default.NoBackColor;
				Assert.Equal(itiSet.m_bNoBackColor, itiSet.Clone().m_bNoBackColor);
				ItiDrawObject itiRegion = Create(view, pb, ItiDrawTool.RecogRegion, 250, 210, 350, 290);
				Assert.IsType<ItiRecogRegion>(itiRegion);

				// The seven objects are two rects, the ellipse, the line, the link, the set and
				// the region.
				Assert.Equal(7, frame.m_itiDoc.m_listObjects.Count);
				// Only the newest object stays selected.
				Assert.Equal(new ItiDrawObject[] { itiRegion }, view.m_listSelectedObj);
				Assert.True(frame.m_itiDoc.m_bIsModified);

				// A click without a drag creates nothing.
				view.m_tool = ItiDrawTool.Rect;
				Drag(view, pb, 300, 20, 301, 21);
				Assert.Equal(7, frame.m_itiDoc.m_listObjects.Count);
			});
		}

		[Fact]
		public void DraggingMovesTheSelectionAndAHandleResizesOrRotates()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				ItiRect itiRect = (ItiRect)Create(view, pb, ItiDrawTool.Rect, 10, 10, 110, 40);
				// The press at (50,20) is inside the rect. Moving by (30,40) shifts its origin
				// from (10,10) to (40,50) and keeps its size.
				Drag(view, pb, 50, 20, 80, 60);
				Assert.Equal(new RectangleF(40, 50, 100, 30), itiRect.Region);
				// The bottom-right handle.
				Drag(view, pb, 140, 80, 160, 100);
				Assert.Equal(new RectangleF(40, 50, 120, 50), itiRect.Region);

				// With the grid snap on, the moved object's corner lands on the grid.
				frame.m_itiDoc.m_bIsGridOn = frame.m_itiDoc.m_bIsSnapeToGrid = true;
				frame.m_itiDoc.m_ptGridSize = new SizeF(25, 25);
				// The move of (12,4) would put the corner at (52,54); with a 25-pixel grid the
				// test expects it snapped to (50,50).
				Drag(view, pb, 60, 60, 72, 64);
				Assert.Equal(new PointF(50, 50), itiRect.Region.Location);
				// Grid snapping is turned off again so the exact positions below hold.
				frame.m_itiDoc.m_bIsGridOn = false;

				view.m_kindShape = ItiKindShape.rectangle;
				ItiShape itiShape = (ItiShape)Create(view, pb, ItiDrawTool.Shape, 200, 100, 300, 140);
				// The shape starts unrotated, so the handle position used below holds.
				itiShape.Angle = 0;
				// The rotate handle sits 17 pixels above the top edge; drag it to the right side.
				Drag(view, pb, 250, 83, 350, 120);
				Assert.Equal(90f, itiShape.Angle);
				Assert.Equal(new SizeF(40, 100), itiShape.Region.Size);
				Assert.True(ItiUndoRedoAction.CanUndo());

				// A rect drawn straight down has no width, so its locked ratio gives no ratio to keep.
				ItiRect itiThin = (ItiRect)Create(view, pb, ItiDrawTool.Rect, 330, 10, 330, 60);
				itiThin.SetLockRate = true;
				// The handle at (330,60) is pulled by (30,30), so the thin rect becomes 30 x 80
				// from (330,10).
				Drag(view, pb, 330, 60, 360, 90);
				Assert.Equal(new RectangleF(330, 10, 30, 80), itiThin.Region);
			});
		}

		[Fact]
		public void EscapeWhileMovingAShapePutsItBack()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				ItiShape itiShape = (ItiShape)Create(view, pb, ItiDrawTool.Shape, 200, 100, 300, 140);
				view.m_kindShape = ItiKindShape.line;
				ItiShape itiLine = (ItiShape)Create(view, pb, ItiDrawTool.Shape, 320, 100, 360, 140);
				// The locked line is selected too; the move leaves it, and so must the Escape.
				itiLine.SetLockRegion = true;
				// The rubber band from (190,60) to (370,180) takes in both shapes.
				Drag(view, pb, 190, 60, 370, 180);
				Assert.Equal(2, view.m_listSelectedObj.Count);
				RectangleF rtBefore = itiShape.Region;
				// The press is at the shape's centre (250,120), and the move takes the shape 100
				// up and left while the button is held.
				view.OnMouseDown(pb, At(250, 120));
				view.OnMouseMove(pb, At(150, 20));
				Assert.NotEqual(rtBefore, itiShape.Region);
				// Escape comes before the button is released, so the later MouseUp must not bring
				// the move back.
				view.OnKeyDown(pb, new KeyEventArgs(Keys.Escape));
				view.OnMouseUp(pb, At(150, 20));
				Assert.Equal(rtBefore, itiShape.Region);
				Assert.Equal(new PointF(250, 120), itiShape.Centre);
				// The locked line is expected where it was drawn.
				Assert.Equal(new RectangleF(320, 100, 40, 40), itiLine.Region);
			});
		}

		[Fact]
		public void DraggingATableLinkDividerMovesItsColumnBoundary()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				// Two rows by three columns make up the table that the link is drawn over.
				SheetView sheet = new SheetView();
				sheet.RowCount = 2;
				sheet.ColumnCount = 3;
				frame.GetSpread().Sheets.Add(sheet);
				ItiTableLink itiLink = (ItiTableLink)Create(view, pb, ItiDrawTool.TableLink, 20, 20, 220, 100);
				// The first column starts out 100 of the block's 200 pixels wide.
				Assert.Equal(100f, itiLink.m_listWidth[0], 1);

				// The press at x 120 is the divider at 20 + 100. Moving it 30 right widens the
				// first column to 130 while the block keeps its region.
				Drag(view, pb, 120, 60, 150, 70);
				Assert.Equal(130f, itiLink.m_listWidth[0], 1);
				Assert.Equal(new RectangleF(20, 20, 200, 80), itiLink.Region);
				// The divider flag must be cleared once the button is up.
				Assert.False(itiLink.m_bIsMovingCrossLine);

				// In fit mode a row line dragged 10 down moves once and the block grows by 10.
				itiLink.m_bCellSizeFit = true;
				Drag(view, pb, 80, 60, 80, 70);
				// The row line at y 60 is 40 below the top at 20. Moved to 70 it sits 50 down, and
				// the block's height of 80 becomes 90.
				Assert.Equal(new float[] { 50, 90 }, itiLink.m_listHeight.ToArray());
				Assert.Equal(90f, itiLink.Region.Height);
			});
		}

		[Fact]
		public void DoubleClickOpensTheSheetForTheSelectionAndItsEditsReachTheObjects()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				ItiDrawObject itiRect = Create(view, pb, ItiDrawTool.Rect, 10, 10, 60, 30);
				ItiShape itiShape = (ItiShape)Create(view, pb, ItiDrawTool.Shape, 100, 100, 160, 140);
				// The property sheet is taken as the first open form owned by the frame.
				Func<Form> openSheet = delegate
				{
					foreach (Form form in Application.OpenForms)
						if (form.Owner == frame)
							return form;
					return null;
				};
				Func<Form, string, object> field = (form, name) => form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

				// (130,120) lies inside the shape, which spans 100..160 by 100..140.
				view.OnMouseDoubleClick(pb, At(130, 120));
				Form sheetShape = Assert.IsType<PropSheet.ItiPrpShape>(openSheet());
				((CheckBox)field(sheetShape, "checkBoxBrush")).Checked = true;
				Assert.True(itiShape.m_bFilled);

				// A rubber band around both mixes the kinds; double-clicking one of them keeps both.
				Drag(view, pb, 5, 5, 170, 150);
				// (30,20) lies inside the rect.
				view.OnMouseDoubleClick(pb, At(30, 20));
				Assert.Equal(2, view.m_listSelectedObj.Count);
				Form sheetCommon = Assert.IsType<ItiCmmProp>(openSheet());
				// Opening the common sheet is expected to dispose of the shape sheet.
				Assert.True(sheetShape.IsDisposed);
				((CheckBox)field(sheetCommon, "checkLockLocationSize")).Checked = true;
				Assert.True(itiRect.SetLockRegion);
				Assert.True(itiShape.SetLockRegion);
				sheetCommon.Close();
			});
		}

		[Fact]
		public void TheImageSheetFollowsMovesKeepsLinesInItsSelectionInPlaceAndChangesEachImageApart()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				// Pixel units make the boxes show canvas pixels, so an image at x 60 reads "60".
				frame.m_itiDoc.m_enumUnit = ItiUnit.Pixel;
				Func<float, ItiImage> addImage = delegate(float fX)
				{
					// The images go straight into the document list without the view, and get a
					// region of their own size.
					ItiImage itiNew = new ItiImage(frame.m_itiDoc);
					itiNew.Image = new Bitmap(30, 20);
					itiNew.Region = new RectangleF(fX, 10, 30, 20);
					frame.m_itiDoc.m_listObjects.Add(itiNew);
					return itiNew;
				};
				ItiImage itiImage = addImage(50);
				view.m_kindShape = ItiKindShape.line;
				ItiShape itiLine = (ItiShape)Create(view, pb, ItiDrawTool.Shape, 10, 10, 40, 50);
				ItiShape itiOther = (ItiShape)Create(view, pb, ItiDrawTool.Shape, 10, 60, 70, 80);
				ItiImage itiSecond = addImage(100);
				// (60,20) lies in the first image (50..80 by 10..30), so the image sheet opens.
				view.OnMouseDoubleClick(pb, At(60, 20));
				Form sheet = null;
				foreach (Form form in Application.OpenForms)
					if (form.Owner == frame)
						sheet = form;
				Func<string, object> field = name => typeof(PropSheet.ItiPrpImage).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sheet);
				// Mono's Invalidate(true) does not reach the tab pages, whose Paint reloads the sheet.
				System.Action repaint = delegate { ((TabControl)field("tabShape")).SelectedTab.Refresh(); };
				// Ctrl-click: the object joins the selection and the open sheet reloads.
				System.Action<ItiDrawObject> addToSelection = delegate(ItiDrawObject itiObject)
				{
					view.m_listSelectedObj.Add(itiObject);
					frame.NotifyProperty(true);
					repaint();
				};
				// The fields named numeric* are text boxes in this sheet.
				TextBox textX = (TextBox)field("numericX"), textY = (TextBox)field("numericY");

				// The position tab shown follows the image moved on the canvas.
				((TabControl)field("tabShape")).SelectedIndex = 1;
				// The image moves 10 right, so the box shows 60. It is then dragged back to 50
				// before the next checks.
				Drag(view, pb, 60, 20, 70, 20);
				repaint();
				Assert.Equal("60", textX.Text);
				Drag(view, pb, 70, 20, 60, 20);
				repaint();

				// A line taken into the selection shows its start; its length (50) differs from the image's width, so
				// that box is blank. Enter with the boxes unchanged keeps the line.
				addToSelection(itiLine);
				// The line drawn from (10,10) shows its start y of 10.
				Assert.Equal("10", textY.Text);
				Assert.Equal("", ((TextBox)field("numericWidth")).Text);
				// The private handler is called with Enter, as if pressed in the Y box.
				typeof(PropSheet.ItiPrpImage).GetMethod("numericLocationSize_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sheet, new object[] { textY, new KeyEventArgs(Keys.Return) });
				// Neither object moves, because the boxes still hold their loaded values.
				Assert.Equal(new RectangleF(10, 10, 30, 40), itiLine.Region);
				Assert.Equal(new RectangleF(50, 10, 30, 20), itiImage.Region);

				// Lines of other lengths and heights leave the boxes blank; locking keeps each where it is.
				addToSelection(itiOther);
				((CheckBox)field("checkLockLocationSize")).Checked = true;
				Assert.True(itiOther.SetLockRegion);
				Assert.Equal(new RectangleF(10, 10, 30, 40), itiLine.Region);
				Assert.Equal(new RectangleF(10, 60, 60, 20), itiOther.Region);

				// Changing the image of two images, then of one of them, leaves the other its own bitmap.
				view.m_listSelectedObj.Clear();
				addToSelection(itiImage);
				addToSelection(itiSecond);
				// A script named zenity is put first on PATH so the file choice needs no user. The
				// finally block restores PATH.
				string strZenity = System.IO.Path.Combine(ItiApp.WorkPath, "zenity");
				string strPath = Environment.GetEnvironmentVariable("PATH");
				Environment.SetEnvironmentVariable("PATH", ItiApp.WorkPath + ":" + strPath);
				try
				{
					// The first round sets blue with both images selected. The second drops
					// itiSecond and sets green on itiImage alone, so at the end itiImage is green
					// and itiSecond stays blue.
					foreach (Color color in new Color[] { Color.Blue, Color.Green })
					{
						string strImage = System.IO.Path.Combine(ItiApp.WorkPath, color.Name + ".png");
						using (Bitmap bmp = new Bitmap(30, 20))
						{
							using (Graphics g = Graphics.FromImage(bmp))
								g.Clear(color);
							bmp.Save(strImage, System.Drawing.Imaging.ImageFormat.Png);
						}
						// The stand-in of the file dialog asks zenity for the file.
						System.IO.File.WriteAllText(strZenity, "#!/bin/sh\necho '" + strImage + "'\n");
						// The script must be executable before the sheet runs it.
						System.Diagnostics.Process.Start("chmod", "+x " + strZenity).WaitForExit();
						// The click handler is called directly with a null sender.
						typeof(PropSheet.ItiPrpImage).GetMethod("btnChangeImage_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sheet, new object[] { null, EventArgs.Empty });
						view.m_listSelectedObj.Remove(itiSecond);
						frame.NotifyProperty(true);
						repaint();
					}
				}
				finally
				{
					Environment.SetEnvironmentVariable("PATH", strPath);
				}
				Assert.Equal(Color.Green.ToArgb(), itiImage.Image.GetPixel(5, 5).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), itiSecond.Image.GetPixel(5, 5).ToArgb());
				sheet.Close();
			});
		}

		[Fact]
		public void WhileTheFormulaPadPicksAClickedRectGivesItsNumberAndKeepsTheSelection()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				Create(view, pb, ItiDrawTool.Rect, 10, 10, 60, 30);
				ItiDrawObject itiSecond = Create(view, pb, ItiDrawTool.Rect, 10, 50, 60, 70);
				// The flag is static and shared by all views, so the finally block clears it and
				// the picked index.
				ItiObjectView.bPickObjectForFormula = true;
				try
				{
					// The click at (20,20) lands on the first rect, numbered 1.
					view.OnMouseDown(pb, At(20, 20));
					view.OnMouseUp(pb, At(20, 20));
					// The picked rect is given as "n" followed by its number.
					Assert.Equal("n1", ItiObjectView.SelectedObjectIdx);
					Assert.False(ItiObjectView.bPickObjectForFormula);
					Assert.True(frame.ReloadProperty);
					// The click only picks, so the selection stays on the second rect made last.
					Assert.Equal(new ItiDrawObject[] { itiSecond }, view.m_listSelectedObj);
				}
				finally
				{
					ItiObjectView.bPickObjectForFormula = false;
					ItiObjectView.SelectedObjectIdx = "";
				}
			});
		}

		[Fact]
		public void GroupingMovesMembersTogetherAndUngroupingGivesThemBack()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				ItiDrawObject itiRect = Create(view, pb, ItiDrawTool.Rect, 10, 10, 60, 30);
				view.m_kindShape = ItiKindShape.line;
				// The line runs from (100,80) back to (70,50), so its region keeps a negative size
				// of -30 by -30.
				ItiDrawObject itiLine = Create(view, pb, ItiDrawTool.Shape, 100, 80, 70, 50);
				ItiDrawObject itiOther = Create(view, pb, ItiDrawTool.RecogRegion, 300, 200, 350, 250);
				// Rubber band around the rect and the line only.
				Drag(view, pb, 5, 5, 120, 100);
				Assert.Equal(2, view.m_listSelectedObj.Count);

				view.GroupSelected(pb);
				ItiGroup itiGroup = Assert.IsType<ItiGroup>(frame.m_itiDoc.m_listObjects[0]);
				Assert.Equal(new ItiDrawObject[] { itiRect, itiLine }, itiGroup.m_listGroupObject);
				// The group's region covers the rect (10..60 by 10..30) and the line (70..100 by
				// 50..80), which is x 10..100 and y 10..80.
				Assert.Equal(new RectangleF(10, 10, 90, 70), itiGroup.Region);
				// The group takes the place of its first member, ahead of the region that was left
				// out.
				Assert.Equal(new ItiDrawObject[] { itiGroup, itiOther }, frame.m_itiDoc.m_listObjects);

				// A press inside the rect moves the whole group by (20,10). The line keeps its
				// negative size, now anchored at (120,90).
				Drag(view, pb, 20, 20, 40, 30);
				Assert.Equal(new RectangleF(30, 20, 50, 20), itiRect.Region);
				Assert.Equal(new RectangleF(120, 90, -30, -30), itiLine.Region);

				// Ungrouping puts the members back in the group's place, selected, with no parent,
				// and where they were moved to.
				view.UngroupSelected(pb);
				Assert.Equal(new ItiDrawObject[] { itiRect, itiLine, itiOther }, frame.m_itiDoc.m_listObjects);
				Assert.Equal(new ItiDrawObject[] { itiRect, itiLine }, view.m_listSelectedObj);
				Assert.Null(itiRect.m_itiGroupParent);
				Assert.Equal(new RectangleF(30, 20, 50, 20), itiRect.Region);
			});
		}

		[Fact]
		public void UndoBringsBackDeletedObjectsAndRedoDeletesThemAgain()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				string strCsv = System.IO.Path.Combine(ItiApp.WorkPath, "undo.csv");
				System.IO.File.WriteAllText(strCsv, "a\r\nb\r\n");
				// The CSV's two rows, "a" and "b", become the spread's first sheet.
				Assert.True(frame.OpenTable(strCsv));
				SheetView sheet = frame.GetSpread().Sheets[0];
				((ItiRect)Create(view, pb, ItiDrawTool.Rect, 10, 10, 60, 30)).TableFieldIndex = 1;
				Create(view, pb, ItiDrawTool.RectSet, 100, 100, 160, 130);
				// After Create only the newest object, the set, is selected, so Delete removes it
				// and the field rect stays.
				view.OnKeyDown(pb, new KeyEventArgs(Keys.Delete));
				Assert.Single(frame.m_itiDoc.m_listObjects);

				// the field rect was kept showing row 1; undone while row 2 is active, it shows row 2
				sheet.SetActiveCell(1, 1, true);
				frame.GetType().GetMethod("menuEditUndo_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, new object[] { null, EventArgs.Empty });
				Assert.Equal(2, frame.m_itiDoc.m_listObjects.Count);
				Assert.Equal("b", ((ItiRect)frame.m_itiDoc.m_listObjects[0]).Text);
				Assert.Equal(new RectangleF(100, 100, 60, 30), frame.m_itiDoc.m_listObjects[1].Region);
				// The restored set must point to the current document again.
				Assert.Same(frame.m_itiDoc, frame.m_itiDoc.m_listObjects[1].m_pDocument);

				frame.GetType().GetMethod("menuEditRedo_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, new object[] { null, EventArgs.Empty });
				Assert.Single(frame.m_itiDoc.m_listObjects);
				Assert.IsType<ItiRect>(frame.m_itiDoc.m_listObjects[0]);
			});
		}

		[Fact]
		public void PastingCopiedObjectsAddsEqualOnesWithFreeRectNumbers()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				ItiRect itiRect = (ItiRect)Create(view, pb, ItiDrawTool.Rect, 10, 10, 60, 30);
				// The text is given through UnifiedTextFormat, which the test expects to read back
				// as Text "abc".
				itiRect.TextFormat = itiRect.UnifiedTextFormat("abc");
				frame.GetType().GetMethod("menuEditCopy_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, new object[] { null, EventArgs.Empty });
				// The clipboard keeps the state at the time of the copy.
				itiRect.TextFormat = itiRect.UnifiedTextFormat("changed");
				// Two pastes of the one copy must give two separate new objects.
				view.Paste(pb);
				view.Paste(pb);

				Assert.Equal(3, frame.m_itiDoc.m_listObjects.Count);
				ItiRect itiCopy = Assert.IsType<ItiRect>(frame.m_itiDoc.m_listObjects[2]);
				Assert.NotSame(frame.m_itiDoc.m_listObjects[1], itiCopy);
				Assert.Equal("abc", itiCopy.Text);
				Assert.Equal(itiRect.Region.Size, itiCopy.Region.Size);
				// The copies take the free numbers 2 and 3 after the original's 1.
				Assert.Equal(new int[] { 1, 2, 3 }, Array.ConvertAll(frame.m_itiDoc.m_listObjects.ToArray(), o => ((ItiRect)o).m_nIndex));
				// Only the last paste stays selected.
				Assert.Equal(new ItiDrawObject[] { itiCopy }, view.m_listSelectedObj);

				// The format of the original goes onto the clicked copy.
				itiRect.fontSize = 20;
				itiRect.AlignTextHorizon = ItiTextAlignment.Center;
				// A drag of no length at (12,12) is a click on the original, which the format copy
				// then reads.
				Drag(view, pb, 12, 12, 12, 12);
				frame.GetType().GetMethod("menuEditCopyFormat_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, new object[] { null, EventArgs.Empty });
				// (68,38) lies outside the original (10..60 by 10..30), so the click picks a
				// pasted copy, and the asserts expect the last one.
				Drag(view, pb, 68, 38, 68, 38);
				view.PasteFormat(pb);
				Assert.Equal(20f, itiCopy.fontSize);
				Assert.Equal(ItiTextAlignment.Center, itiCopy.AlignTextHorizon);
			});
		}

		[Fact]
		public void ReplaceAllChangesOnlyTheRectsThatMatch()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				ItiRect itiHello = (ItiRect)Create(view, pb, ItiDrawTool.Rect, 10, 10, 60, 30);
				itiHello.TextFormat = itiHello.UnifiedTextFormat("Hello");
				ItiRect itiOther = (ItiRect)Create(view, pb, ItiDrawTool.Rect, 10, 50, 60, 70);
				itiOther.TextFormat = itiOther.UnifiedTextFormat("Other");
				string strOtherFormat = itiOther.TextFormat;

				// The dialog is never shown; its private fields and click handler are reached by
				// reflection.
				ReplaceString dlg = new ReplaceString();
				Func<string, object> field = name => typeof(ReplaceString).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				((TextBox)field("textFind")).Text = "hello";
				((TextBox)field("textReplace")).Text = "World";
				((CheckBox)field("checkMatchAll")).Checked = true;
				((CheckBox)field("checkTable")).Checked = false;
				// Lowercase "hello" is searched against "Hello" with match-all on and tables off,
				// and the test expects a match regardless of case.
				typeof(ReplaceString).GetMethod("butRplaceAll_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
				dlg.Dispose();

				Assert.Equal("World", itiHello.Text);
				// The whole format string of the other rect must be untouched, not just its text.
				Assert.Equal(strOtherFormat, itiOther.TextFormat);

				// halfwidth katakana finds their fullwidth forms
				ItiRect itiKana = (ItiRect)Create(view, pb, ItiDrawTool.Rect, 10, 90, 60, 110);
				itiKana.TextFormat = itiKana.UnifiedTextFormat("ツヅヤワン");
				dlg = new ReplaceString();
				((TextBox)field("textFind")).Text = "ﾂﾂﾞﾔﾜﾝ";
				((TextBox)field("textReplace")).Text = "X";
				((CheckBox)field("checkMatchAll")).Checked = true;
				((CheckBox)field("checkTable")).Checked = false;
				typeof(ReplaceString).GetMethod("butRplaceAll_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
				dlg.Dispose();
				Assert.Equal("X", itiKana.Text);
			});
		}

		[Fact]
		public void ASavedRegistryValueIsReadBackByANewInstance()
		{
			TestSetup.Init();
			// The values go under their own subkey, which the finally block deletes.
			// throwOnMissingSubKey is false, so cleanup does not throw if Save never made the key.
			string strKey = Properties.Resources.AlveLioRegKey + "\\CanvasTests";
			try
			{
				ItiRegistry itiRegistry = new ItiRegistry("CanvasTests");
				itiRegistry.FontName = "IPAGothic";
				itiRegistry.FontSize = 12.5f;
				itiRegistry.FontStyle = FontStyle.Bold | FontStyle.Italic;
				itiRegistry.ItiShapePenColor = Color.FromArgb(10, 20, 30);
				itiRegistry.NoWrap = true;
				itiRegistry.Currency = -1;
				itiRegistry.WordListRecent.Add("a");
				itiRegistry.WordListRecent.Add("b");
				itiRegistry.Save();

				ItiRegistry itiRead = new ItiRegistry("CanvasTests");
				Assert.Equal("IPAGothic", itiRead.FontName);
				Assert.Equal(12.5f, itiRead.FontSize);
				Assert.Equal(FontStyle.Bold | FontStyle.Italic, itiRead.FontStyle);
				// The colours are compared by ToArgb, because Color equality also compares how a
				// colour was made, not just its value.
				Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), itiRead.ItiShapePenColor.ToArgb());
				Assert.True(itiRead.NoWrap);
				Assert.Equal(-1, itiRead.Currency);
				// WordListRecent is cast to strings so it can be compared as a list in order.
				Assert.Equal(new string[] { "a", "b" }, new System.Collections.Generic.List<string>(System.Linq.Enumerable.Cast<string>(itiRead.WordListRecent)));
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(strKey, false);
			}
		}

		[Fact]
		public void TheDefaultTextSheetKeepsAPickedColourAndStoresNothingWhileAValueIsRefused()
		{
			WithCanvas(delegate(MainFrame frame, ItiObjectView view, PictureBox pb)
			{
				// The stored values are kept to show that the refused close changes none of them.
				bool bAuto = ItiRegistry.AutoValue.InitsettingAuto;
				float fLineSpace = ItiRegistry.Default.LineSpace;
				Color colorStored = ItiRegistry.Default.FontColor;
				System.Collections.Generic.List<string> listMessage = new System.Collections.Generic.List<string>();
				// The timer closes each message box and adds its text to listMessage, which the
				// test then checks.
				Timer timer = TestSetup.CloseMessages(listMessage);
				PropSheet.SetDefaultProperty dlg = new PropSheet.SetDefaultProperty();
				Func<string, object> field = name => typeof(PropSheet.SetDefaultProperty).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				try
				{
					// The sheet is shown non-modally, owned by the frame, so the test can go on
					// driving it.
					dlg.Show(frame);
					((RadioButton)field("radioButtonManualSettings")).Checked = true;
					Label labelColor = (Label)field("labelFontColor");
					labelColor.BackColor = Color.Red;
					CheckBox checkAutoSize = (CheckBox)field("checkBoxFontSizeAuto");
					// The auto-size box is toggled to show that this does not reset the picked
					// colour.
					checkAutoSize.Checked = !checkAutoSize.Checked;
					Assert.Equal(Color.Red, labelColor.BackColor);

					((NumericUpDown)field("numericUpDownLineSpace")).Value = (decimal)fLineSpace + 1;
					((ComboBox)field("comboBoxFontName")).Text = "no such font";
					// The font box now holds a name that does not exist. OnClosing is called with
					// an OK result, and the test expects the close to be cancelled, exactly one
					// InvalidFontName message, and the auto flag, line spacing and font colour
					// left as stored.
					dlg.DialogResult = DialogResult.OK;
					System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
					typeof(PropSheet.SetDefaultProperty).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { e });
					Assert.True(e.Cancel);
					Assert.Equal(new string[] { Properties.Resources.InvalidFontName }, listMessage);
					Assert.Equal(bAuto, ItiRegistry.AutoValue.InitsettingAuto);
					Assert.Equal(fLineSpace, ItiRegistry.Default.LineSpace);
					Assert.Equal(colorStored, ItiRegistry.Default.FontColor);
				}
				finally
				{
					timer.Dispose();
					// Cancel is set before Dispose so the sheet ends without the OK result.
					dlg.DialogResult = DialogResult.Cancel;
					dlg.Dispose();
				}
			});
		}
	}
}
