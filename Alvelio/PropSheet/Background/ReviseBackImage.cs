/*
 * A dialog for touching up a bitmap that the caller places in pictureBox.Image. The user can drag
 * out a rectangle and press Delete to fill it, paint over the image with square eraser stamps
 * along a drag, or pick a pixel's color. Every fill uses labelColor.BackColor, which SetColor, the
 * color dialog and the picker all change. The displayed size comes from image DPI,
 * ItiApp.ScreenResolution and m_fZoom. GetImageRectangle and GetClientRectangle convert between
 * pictureBox client pixels and image pixels. While Space is held the cursor becomes a hand, and
 * dragging scrolls panelForScroll instead of using the tool.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alvelio.PropSheet.Background
{
    public partial class ReviseBackImage : Form
    {
        /// <summary>
        /// Loaded once in the constructor; falls back to Cursors.Default if the cursor file cannot
        /// be read.
        /// </summary>
        Cursor cursorPickColor;
        /// <summary>
        /// Replaced by radioButtonEraserSize_CheckedChanged on each size change or zoom; it stays
        /// null until that handler first runs.
        /// </summary>
        Cursor cursorEraser;
        Cursor tempCursor;

        /// <summary>
        /// Public so the caller can set it before the form loads; Load reads it once to decide
        /// whether to hide the tool and size buttons.
        /// </summary>
        public bool bIsOnlyPickColor;   // trueのとき色を読み込むだけで終わる。消しゴムや範囲選択は無効化。
        /// <summary>
        /// Side length of the eraser square in pictureBox client pixels (8, 12, 16 or 20),
        /// converted to image pixels at each stamp, e.g. 8 at zoom 2 with image DPI equal to the
        /// screen resolution covers 4 image pixels.
        /// </summary>
        int m_nEraserCursor;

        /// <summary>
        /// ZoomImage clamps only its argument, so this field can briefly exceed the range until
        /// UpdateControl writes it back to the nearest bound.
        /// </summary>
        private float m_fZoom = 1.0f;       // 拡大率
        private float m_fZoomRate = 1.0f;   // ステップ
        private float m_fMinZoom = 1.0f;
        private float m_fMaxZoom = 4.0f;
        /// <summary>
        /// Largest gap, in client pixels, left between eraser stamps during a drag before
        /// DrawSmooth fills the gap.
        /// </summary>
        private int distErase = 2;

        /// <summary>
        /// Held in image pixels once MouseUp converts it; Delete fills it and Paint converts it
        /// back to client pixels to draw its outline.
        /// </summary>
        private Rectangle m_rtSelected = new Rectangle();   // 選択された領域 = 消す領域

        /// <summary>
        /// Holds a screen point in hand and eraser mode but a pictureBox client point in select
        /// mode, so each reader must match the mode that wrote it.
        /// </summary>
        private Point ptLBtn = new Point();         // マウス座標
        /// <summary>
        /// Inside an auto-scrolling panel this location is the negative of the scroll offset, which
        /// the hand-drag scroll calculation relies on.
        /// </summary>
        private Point ptPicLoc = new Point();       // picturebox座標
        private Point temp = Point.Empty;
        /// <summary>
        /// Point.Empty marks the start of a stroke; MouseUp resets it so the next stroke is not
        /// joined to the last one.
        /// </summary>
        private Point ptLast = new Point();         // 前のマウス座標（前とのずらしに利用）

        public ReviseBackImage()
        {
            InitializeComponent();
            try
            {
                // The cursor file is read from a Resources folder next to the executable; any
                // exception is logged rather than thrown.
                cursorPickColor = new Cursor(Application.StartupPath + "\\Resources\\cursorPickColor.cur");
            }
            catch (Exception ex)
            {
                cursorPickColor = Cursors.Default;
              ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }
        /// <summary>
        /// Requires pictureBox.Image to be non-null. Because SizeMode is Zoom, resizing the box
        /// scales the shown image; e.g. 600 pixels at 300 DPI with screen resolution 96 and zoom 2
        /// gives 600/300*96*2 = 384 client pixels.
        /// </summary>
        private void ZoomImage(float fZoom)
        {
            //= PictureBoxの拡大処理（倍率あり）==
            fZoom = Math.Max(m_fMinZoom, Math.Min(m_fMaxZoom, fZoom));

            Size Gazosize = new Size();

            Gazosize.Width = Convert.ToInt32(Convert.ToSingle(pictureBox.Image.Width) / pictureBox.Image.HorizontalResolution * ItiApp.ScreenResolution.X * fZoom);
            Gazosize.Height = Convert.ToInt32(Convert.ToSingle(pictureBox.Image.Height) / pictureBox.Image.VerticalResolution * ItiApp.ScreenResolution.Y * fZoom);

            pictureBox.Size = Gazosize;

        }

        /// <summary>
        /// Shared by all three tool buttons and raised for both the button being unchecked and the
        /// one being checked.
        /// </summary>
        private void radioButtonTool_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControl();
        }

        private void ReviseBackImage_Load(object sender, EventArgs e)
        {
            // Without an image nothing is sized and no cursor is set, since every later step reads
            // the image or depends on the tool state.
            if (pictureBox.Image == null)
                return;

            // Running both handlers here sets the cross cursor, loads the eraser cursor and
            // disables zoom-out at the initial zoom of 1.
            if (bIsOnlyPickColor == false)
            {
                // 削除・色
                this.radioButtonTool_CheckedChanged(sender, e);
                radioButtonEraserSize_CheckedChanged(sender, e);     // 消しゴムサイズ
            }
            else
            {
                // 色のみ
                paneSelectCursor.Visible = false;
                radioButtonPickColor.Visible = false;   // pictureboxCursor
                radioButtonSelect.Visible = false;	    // pictureboxCursor
                radioButtonEraser.Visible = false;	    // pictureboxCursor

                // Checking this raises radioButtonTool_CheckedChanged, so UpdateControl sets the
                // pick cursor and zoom buttons here as well.
                radioButtonPickColor.Checked = true;
            }
            ZoomImage(m_fZoom);     // 画像のライン数と画素数をスクリーン用に変換。

            // Fills the R, G and B labels from whatever color the caller put in labelColor before
            // showing the form.
            SetColor(labelColor.BackColor);     // create時の色載せてやる

            pictureBox.Focus();     // ウィンドウ内のマウスやキーボード操作はpicturebox領域内で行われなければならない。
        }

        /// <summary>
        /// Client pixels to image pixels: each value is divided by screen resolution times zoom and
        /// multiplied by image DPI. Each field is rounded on its own, so a round trip through
        /// GetClientRectangle can shift by a pixel.
        /// </summary>
        private Rectangle GetImageRectangle(Rectangle rtMouse)
        {
            return new Rectangle(new Point(
                Convert.ToInt32(Convert.ToSingle(rtMouse.Left) / (ItiApp.ScreenResolution.X * m_fZoom) * pictureBox.Image.HorizontalResolution),
                Convert.ToInt32(Convert.ToSingle(rtMouse.Top) / (ItiApp.ScreenResolution.Y * m_fZoom) * pictureBox.Image.VerticalResolution)),
                new Size(
                Convert.ToInt32(Convert.ToSingle(rtMouse.Width) / (ItiApp.ScreenResolution.X * m_fZoom) * pictureBox.Image.HorizontalResolution),
                Convert.ToInt32(Convert.ToSingle(rtMouse.Height) / (ItiApp.ScreenResolution.Y * m_fZoom) * pictureBox.Image.VerticalResolution))
                    );
        }

        /// <summary>
        /// Inverse of GetImageRectangle; Paint uses it with the current m_fZoom, so a kept
        /// selection still outlines the same image area after a zoom change.
        /// </summary>
        private Rectangle GetClientRectangle(Rectangle rtImage)
        {
            return new Rectangle(new Point(
                Convert.ToInt32(Convert.ToSingle(rtImage.Left) / pictureBox.Image.HorizontalResolution * ItiApp.ScreenResolution.X * m_fZoom),
                Convert.ToInt32(Convert.ToSingle(rtImage.Top) / pictureBox.Image.VerticalResolution * ItiApp.ScreenResolution.Y * m_fZoom)),
                new Size(
                Convert.ToInt32(Convert.ToSingle(rtImage.Width) / pictureBox.Image.HorizontalResolution * ItiApp.ScreenResolution.X * m_fZoom),
                Convert.ToInt32(Convert.ToSingle(rtImage.Height) / pictureBox.Image.VerticalResolution * ItiApp.ScreenResolution.Y * m_fZoom))
                    );
        }

        /// <summary>
        /// ピクチャーボックス内でのマウス左クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // In hand mode the press only records where the drag starts; no tool acts.
            if (pictureBox.Cursor == Cursors.Hand)
            {
                // 手モード
                ptPicLoc = pictureBox.Location;                 // PBの現在位置
                ptLBtn = pictureBox.PointToScreen(e.Location);  // スクリーン上の位置
                return;
            }
            if (radioButtonSelect.Checked)
            {
                // The immediate repaint clears the outline of the previous selection before the
                // new drag starts.
                m_rtSelected = Rectangle.Empty;

                pictureBox.Invalidate();        // 中身の再描画
                pictureBox.Update();
                
                ptLBtn = e.Location;            // PB上のマウス位置
            }
            if (radioButtonEraser.Checked)
            {
                if (Control.MouseButtons == MouseButtons.Left)
                {
                    // Stamps once at the press point, so a click without movement still paints;
                    // the square's top-left corner, not its center, sits at the cursor.
                    ptLBtn = pictureBox.PointToScreen(e.Location);  // スクリーン上の位置
                    Graphics g = Graphics.FromImage(pictureBox.Image);
                    SolidBrush brush = new SolidBrush(labelColor.BackColor);
                    g.FillRectangle(brush, GetImageRectangle(new Rectangle(e.Location, new Size(m_nEraserCursor, m_nEraserCursor))));
                    brush.Dispose();
                    g.Dispose();

                    pictureBox.Invalidate();
                    pictureBox.Update();
                }
            }
            if (radioButtonPickColor.Checked)
            {
                // 色取得
                Rectangle rtTemp = GetImageRectangle(new Rectangle(new Point(e.Location.X, e.Location.Y), new Size(1, 1)));
                // Rounding in GetImageRectangle can land one pixel past the right or bottom edge,
                // so the index is capped at the last pixel. The cast below needs the image to be a
                // Bitmap.
                int nX = Math.Min(rtTemp.Left, pictureBox.Image.Width - 1);
                int nY = Math.Min(rtTemp.Top, pictureBox.Image.Height - 1);
                Color colorpixel = ((Bitmap)pictureBox.Image).GetPixel(nX, nY);
                SetColor(colorpixel);
            }

            panelForScroll.Focus();
        }

        /// <summary>
        /// カラー変更
        /// </summary>
        /// <param name="colorpixel"></param>
        private void SetColor(Color colorpixel)
        {
            // Besides the display, this sets the fill color used by the eraser and by Delete.
            labelColor.BackColor = colorpixel;
            labelR.Text = Convert.ToString(colorpixel.R);
            labelG.Text = Convert.ToString(colorpixel.G);
            labelB.Text = Convert.ToString(colorpixel.B);
        }

        /// <summary>
        /// 補間して消す
        /// </summary>
        /// <param name="ptStart"></param>
        /// <param name="ptStop"></param>
        private void DrawSmooth(Point ptStart, Point ptStop)
        {
            // 間を等間隔にする。
            double dDistance = Math.Sqrt(Math.Pow(ptStart.X - ptStop.X, 2) + Math.Pow(ptStart.Y - ptStop.Y, 2));

            // Number of points placed strictly between the ends, e.g. (0,0) to (10,0) with
            // distErase 2 gives 5 points at x = 2, 3, 5, 7, 8. The endpoint itself is stamped by
            // the caller, and repainting is left to the caller.
            int number = Convert.ToInt32(dDistance / distErase);       // 間に何点入れると距離distEraseになるか

            Point pt = Point.Empty;

            Graphics g = Graphics.FromImage(pictureBox.Image);
            SolidBrush brush = new SolidBrush(labelColor.BackColor);

            for (int i = 0; i < number; i++)
            {
                pt.X = ptStart.X + Convert.ToInt32((Convert.ToSingle(ptStop.X - ptStart.X) / Convert.ToSingle(number + 1)) * (i + 1));
                pt.Y = ptStart.Y + Convert.ToInt32((Convert.ToSingle(ptStop.Y - ptStart.Y) / Convert.ToSingle(number + 1)) * (i + 1));

                g.FillRectangle(brush, GetImageRectangle(new Rectangle(pt, new Size(m_nEraserCursor, m_nEraserCursor))));
            }
            brush.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// ピクチャーボックス内でのマウス移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            // 左ボタンドラッグのとき、Handならピクチャーボックスを移動する。
            if (e.Button == MouseButtons.Left && pictureBox.Cursor == Cursors.Hand)
            {
                // 画面上の相対距離
                Point ptNow = pictureBox.PointToScreen(e.Location);         // 現在位置
                // Press point minus current point, so the image follows the mouse: with scroll
                // offset 100 at the press, moving the mouse 30 pixels right gives ptMove.X = -30
                // and a new offset of 70.
                Point ptMove = new Point(-ptNow.X + ptLBtn.X, -ptNow.Y + ptLBtn.Y);     // 移動量

                Point ptScroll = new Point();
                // The offset is kept between 0 and Maximum minus LargeChange; with the bar hidden
                // it is forced to 0.
                if (panelForScroll.HorizontalScroll.Visible)
                    ptScroll.X = Math.Min(panelForScroll.HorizontalScroll.Maximum - panelForScroll.HorizontalScroll.LargeChange, Math.Max(0, -(ptPicLoc.X - ptMove.X)));
                else
                    ptScroll.X = 0;
                if (panelForScroll.VerticalScroll.Visible)
                    ptScroll.Y = Math.Min(panelForScroll.VerticalScroll.Maximum - panelForScroll.VerticalScroll.LargeChange, Math.Max(0, -(ptPicLoc.Y - ptMove.Y)));
                else
                    ptScroll.Y = 0;

                panelForScroll.AutoScrollPosition = ptScroll;

                pictureBox.Update();
                return;
            }

            // 左ボタンを押しながらドラッグのとき、選択範囲を示す。
            else if (radioButtonSelect.Checked && Control.MouseButtons == MouseButtons.Left)
            {
                // Repainting first erases the outline drawn on the previous move. The new outline
                // is drawn straight onto the control, not in Paint, so it lasts only until the
                // next repaint.
                pictureBox.Invalidate();        // 中身の再描画
                pictureBox.Update();

                Rectangle rtTemp = new Rectangle(new Point(Math.Min(ptLBtn.X, e.Location.X), Math.Min(ptLBtn.Y, e.Location.Y)),
                                                 new Size(Math.Abs(ptLBtn.X - e.Location.X), Math.Abs(ptLBtn.Y - e.Location.Y)));

                Pen pSelectedRange = new Pen(Color.Black);
                pSelectedRange.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                Graphics gSelectedRange = pictureBox.CreateGraphics();
                gSelectedRange.DrawRectangle(pSelectedRange, rtTemp);
                gSelectedRange.Dispose();
                pSelectedRange.Dispose();
            }
            // 左ボタンを押しながらドラッグのとき、消しゴムで消す
            else if (radioButtonEraser.Checked && Control.MouseButtons == MouseButtons.Left)
            {
                // Distance in client pixels from the previous stamp; a fast drag can jump many
                // pixels between events.
                double dDistance = Math.Sqrt(Math.Pow(ptLast.X - e.Location.X, 2) + Math.Pow(ptLast.Y - e.Location.Y, 2));

                // ズームと消す大きさ　＝　マウスドラッグの最低ドット数distErase

                // 前の点からの長さがdistErase以上なら前の点から現在の点までの等間隔２点を書き込む。
                if (ptLast != Point.Empty && dDistance > distErase)
                {
                    DrawSmooth(ptLast, e.Location);
                }

                Graphics g = Graphics.FromImage(pictureBox.Image);
                SolidBrush brush = new SolidBrush(labelColor.BackColor);
                g.FillRectangle(brush, GetImageRectangle(new Rectangle(e.Location, new Size(m_nEraserCursor, m_nEraserCursor))));
                brush.Dispose();
                g.Dispose();

                pictureBox.Invalidate();
                pictureBox.Update();

                // 今点を前の点へ渡す。
                ptLast = e.Location;
            }
            if (e.Button == MouseButtons.None)
            {
                // Only when no button is held, so a drag is not disturbed.
                panelForScroll.Focus();     // マウスボタンが押されてないとき、pictureboxのマウス座標はpicturebox領域内で移動しなければならない。（ドラッグを除く。）
            }
            ptPicLoc = pictureBox.Location;     // そうでなければ、この処理を行わない。

            return;
        }

        private void pictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the stroke so the next press does not interpolate from this one's last point.
            if (radioButtonEraser.Checked)
            {
                ptLast = Point.Empty;
            }
            // The rectangle is converted to image pixels here. A click without a drag stores a
            // zero-size rectangle away from the origin; IsEmpty is false for it, and Delete then
            // fills nothing.
            if (radioButtonSelect.Checked)
            {
                // 左クリック離し
                // ズーム考慮
                m_rtSelected = new Rectangle(new Point(Math.Min(ptLBtn.X, e.Location.X), Math.Min(ptLBtn.Y, e.Location.Y)),
                                             new Size(Math.Abs(ptLBtn.X - e.Location.X), Math.Abs(ptLBtn.Y - e.Location.Y)));
                // 実際の領域
                m_rtSelected = GetImageRectangle(m_rtSelected);

                ptLBtn = new Point();

                pictureBox.Invalidate();        // 中身の再描画
                pictureBox.Update();
            }
        }

        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
            // Skipped during a hand drag and outside select mode, where UpdateControl has already
            // cleared the selection.
            if (!m_rtSelected.IsEmpty &&    // 領域選択されてたら
                radioButtonSelect.Checked && // マウスカーソル選択状態で
                pictureBox.Cursor != Cursors.Hand)  // マウスカーソルが手でないとき、
            {
                //　選択領域再表示
                Pen pSelectedRange = new Pen(Color.Black);

                pSelectedRange.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                e.Graphics.DrawRectangle(pSelectedRange, GetClientRectangle(m_rtSelected));
                pSelectedRange.Dispose();
            }
        }



        private void ReviseBackImage_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks every key handled, not only Delete and Space.
            e.Handled = true;
            if (e.KeyCode == Keys.Delete)
            {
                // 削除処理
                if (m_rtSelected.IsEmpty)
                    return;
                Graphics g = Graphics.FromImage(pictureBox.Image);
                SolidBrush brush = new SolidBrush(labelColor.BackColor);
                // m_rtSelected is already in image pixels, so it is filled without conversion, and
                // then cleared.
                g.FillRectangle(brush, m_rtSelected);
                brush.Dispose();
                g.Dispose();
                m_rtSelected = new Rectangle();

                pictureBox.Invalidate();
            }
            // The cursor stays a hand until KeyUp, which restores it from the checked tool through
            // UpdateControl rather than from tempCursor.
            if (e.KeyCode == Keys.Space)
            {

                // 手モード
                tempCursor = pictureBox.Cursor;
                pictureBox.Cursor = Cursors.Hand;

                // 左ボタン押しっぱなし&HandならPictureBoxを掴む
                if (Control.MouseButtons == MouseButtons.Left)
                {
                    pictureBox.Invalidate();
                    pictureBox.Update();
                }

            }
        }

        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            // The order matters: ZoomImage resizes with a clamped copy, the size handler reloads
            // the eraser cursor, then UpdateControl clamps m_fZoom and updates both zoom buttons.
            m_fZoom += m_fZoomRate;     // 拡大
            ZoomImage(m_fZoom);
            radioButtonEraserSize_CheckedChanged(sender, e);   // 現在の消しゴムのサイズを反映
            UpdateControl();
        }

        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            m_fZoom -= m_fZoomRate;     // 縮小
            ZoomImage(m_fZoom);
            radioButtonEraserSize_CheckedChanged(sender, e); // 現在の消しゴムサイズを反映
            UpdateControl();
        }

        /// <summary>
        /// Derives the cursor, the size buttons' enabled state and the zoom buttons from the
        /// checked tool and m_fZoom. In select mode the selection is kept, so it survives zooming
        /// and a Space release.
        /// </summary>
        private void UpdateControl()
        {
            if (radioButtonSelect.Checked)       // 範囲選択が選択されているとき、マウスを変える
            {
                pictureBox.Cursor = Cursors.Cross;
            }
            else    // 範囲選択が選択されていないとき、範囲選択を消す
            {
                m_rtSelected = new Rectangle();
                pictureBox.Invalidate();
            }

            if (radioButtonEraser.Checked)
            {
                pictureBox.Cursor = cursorEraser;
            }

            // 消しゴムが選択されていないとき、消しゴムサイズ選択の左クリック(?)を反応させない
            radioButtonSmall.Enabled = radioButtonEraser.Checked;
            radioButtonMiddle.Enabled = radioButtonEraser.Checked;
            radioButtonLarge.Enabled = radioButtonEraser.Checked;
            radioButtonLargest.Enabled = radioButtonEraser.Checked;

            // 色取得カーソル
            if (radioButtonPickColor.Checked)
            {
                pictureBox.Cursor = cursorPickColor;
            }

            // With step 1 and range 1 to 4, zoom-in is disabled at 4 and zoom-out at 1, so the
            // buttons cannot push m_fZoom further out of range.
            if (m_fMaxZoom <= m_fZoom){              // 拡大ボタン解放
              m_fZoom = m_fMaxZoom;
                buttonZoomIn.Enabled = false;
            }
            else{
                buttonZoomIn.Enabled = true;
            }

            if (m_fMinZoom >= m_fZoom){              // 縮小ボタン解放
              m_fZoom = m_fMinZoom;
                buttonZoomOut.Enabled = false;
            }
            else{
                buttonZoomOut.Enabled = true;
            }

            panelForScroll.Focus();
        }

        /// <summary>
        /// Also raised for the size button being unchecked. The size is in client pixels and does
        /// not change with zoom; each size has its own cursor file.
        /// </summary>
        private void radioButtonEraserSize_CheckedChanged(object sender, EventArgs e)
        {
            Cursor cursorOld = cursorEraser;
            try
            {
                if (radioButtonSmall.Checked)
                {
                    m_nEraserCursor = 8;        // ズーム考慮
                    cursorEraser = new Cursor(Application.StartupPath + "\\Resources\\CursorEraseSmall.cur");
                }
                if (radioButtonMiddle.Checked)
                {
                    m_nEraserCursor = 12;       // ズーム考慮
                    cursorEraser = new Cursor(Application.StartupPath + "\\Resources\\CursorEraseMedl.cur");
                }
                if (radioButtonLarge.Checked)
                {
                    m_nEraserCursor = 16;       // ズーム考慮
                    cursorEraser = new Cursor(Application.StartupPath + "\\Resources\\CursorEraseBig.cur");
                }
                if (radioButtonLargest.Checked)
                {
                    m_nEraserCursor = 20;       // ズーム考慮
                    cursorEraser = new Cursor(Application.StartupPath + "\\Resources\\CursorEraseTot.cur");
                }
            }
            catch (Exception ex)
            {
                // As for the pick cursor in the constructor, a cursor file that cannot be loaded
                // gives the default cursor; the eraser size is already set.
                cursorEraser = Cursors.Default;
                ItiApp.WriteBJYLogFile(ex.ToString());
            }

            // The new cursor is shown only in eraser mode; otherwise it waits until UpdateControl
            // applies it.
            if (radioButtonEraser.Checked)
            {
                pictureBox.Cursor = cursorEraser;
            }
            // The replaced cursor goes unless it is still shown or is the shared default.
            if (cursorOld != null && cursorOld != cursorEraser && cursorOld != pictureBox.Cursor && cursorOld != Cursors.Default)
                cursorOld.Dispose();

            panelForScroll.Focus();     // フォーカス回収
        }

        private void labelColor_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current color; cancelling leaves the color unchanged.
            ColorDialog CDg = new ColorDialog();
            CDg.ShowHelp = true;
            CDg.Color = labelColor.BackColor;

            if (CDg.ShowDialog() == DialogResult.OK)
            {
                SetColor(CDg.Color);
            }
        }

        private void ReviseBackImage_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // Clears the hand-mode start so a later drag does not reuse it.
                ptLBtn = Point.Empty;
                UpdateControl();
            }
        }
    }
}
