/*
 * Lets the user pick an image file in an embedded file browser, previews it clipped to a chosen
 * shape, optionally with one color made transparent and the aspect ratio kept, and then exposes
 * the bitmap and these settings through read-only properties. Browser selection events decode the
 * file into _bmpImage and dispose the bitmap it replaces. Each settings handler stores its value,
 * invalidates the preview and re-syncs which controls are enabled. The Paint handler rebuilds the
 * clip path from the current settings on every repaint, so nothing cached needs clearing when a
 * setting changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Alvelio.Objects;
using Alvelio.PropSheet.Background;

namespace Alvelio.Extension
{
    public partial class ItiOpenItiImage : Form
    {
        /// <summary>
        /// Owned by this dialog: it is disposed when another file or a folder is selected. Image
        /// returns this same instance, so a bitmap obtained earlier becomes invalid once the
        /// selection changes.
        /// </summary>
        private Bitmap _bmpImage;
        /// <summary>
        /// Mirrors chkFixRate only through its CheckedChanged handler; the Paint handler reads the
        /// checkbox directly.
        /// </summary>
        private bool m_bFixRate = false;
        private bool bIsFolder;
        public Bitmap Image
        {
            get { return _bmpImage; }
        }
        //新しい画像オブジェクトに渡す切り抜く形（図形コード）、星の角数、透過色、縦横比
        public int ClipShape
        {
            // Holds the combo index plus 2, or -1 if the selection has never changed; for example,
            // index 3 yields 5.
            get { return m_shapClip; }
        }
        public int NumStar
        {
            // Starts at 5, matching numStar's designer minimum and initial value, and follows
            // numStar_ValueChanged.
            get { return m_nNumStar; }
        }
        public bool Transparent
        {
            // Read live from the control, so the value reflects the checkbox state at the time of
            // the call.
            get { return chkTransparent.Checked; }
        }
        public Color TransparentColor
        {
            // The label's background color doubles as the stored transparent color.
            get { return labelTransColor.BackColor; }
        }
        public bool FixRate
        {
            get { return m_bFixRate; }
        }
        public string InitialDirectory { set; get; }
        public ItiOpenItiImage()
        {
            InitializeComponent();
            this.Text = Application.ProductName;
            // Loads the icon from the resources of the first open form's type, so at least one
            // form must already be open when this dialog is constructed.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(Application.OpenForms[0].GetType());
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

            // The extension filters must be loaded before DecodeFilterString is read on the next
            // line, so the browser's filter lists the decodable formats.
            ImageCodec.LoadAllExtensionFilters(Application.StartupPath);
            browser.FileFilter = ImageCodec.DecodeFilterString;
            // Changing from no selection to index 0 raises SelectedIndexChanged, which sets
            // m_shapClip to 2.
            cmbClipStyle.SelectedIndex = 0;
            UpdateControls();
        }

        /// <summary>
        /// Enables the color controls only while transparency is on, and numStar only for the
        /// fourth combo item, the one whose path uses the vertex count.
        /// </summary>
        private void UpdateControls()
        {
            labelTransColor.Enabled = chkTransparent.Checked;
            btnSelectTransColor.Enabled = chkTransparent.Checked;
            numStar.Enabled = cmbClipStyle.SelectedIndex == 3;
        }

        /// <summary>
        /// Draws the bitmap into a clip path centered on the preview area. With no image loaded it
        /// draws nothing over the PictureBox background.
        /// </summary>
        private void pxPreview_Paint(object sender, PaintEventArgs e)
        {
            //画像が読み込まれていないときは戻る
            if (_bmpImage == null) return;

            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Point;
            SizeF devSizef = new SizeF(g.DpiX, g.DpiY);
            // Converts device pixels to points (72 per inch); at 96 dpi the factor is 0.75, so a
            // 255x222 client area becomes 191.25x166.5 points.
            SizeF resizef = new SizeF(72.0f / devSizef.Width, 72.0f / devSizef.Height);
            RectangleF rectImagePos = new RectangleF(0, 0,
                pxPreview.ClientRectangle.Width * resizef.Width,
                pxPreview.ClientRectangle.Height * resizef.Height);

            // Letterboxes: the image is scaled to fill one dimension and centered along the other.
            if (chkFixRate.Checked)	//縦横比
            {
                float fBgPicVertRate = rectImagePos.Height / rectImagePos.Width;
                SizeF new_szf;
                // If the image is relatively taller than the area, its height is fitted. Example:
                // area 200x100 (ratio 0.5), image 400x400 (ratio 1) gives width 400*100/400 = 100
                // at x = 100 - 50 = 50.
                if (fBgPicVertRate < ((float)_bmpImage.Height / _bmpImage.Width))
                {
                    new_szf = new SizeF(_bmpImage.Width * rectImagePos.Height / _bmpImage.Height,
                        rectImagePos.Height);
                    rectImagePos = new RectangleF(new PointF(
                        rectImagePos.Left + rectImagePos.Width / 2 - new_szf.Width / 2,
                        rectImagePos.Top), new_szf);
                }
                else
                {
                    new_szf = new SizeF(rectImagePos.Width,
                        _bmpImage.Height * rectImagePos.Width / _bmpImage.Width);
                    rectImagePos = new RectangleF(new PointF(
                        rectImagePos.Left,
                        rectImagePos.Top + rectImagePos.Height / 2 - new_szf.Height / 2), new_szf);
                }
            }

            // The rounded-corner size is a quarter of the shorter side. The vertex count is read
            // from numStar itself rather than m_nNumStar.
            GraphicsPath path = GetItiShapeGraphicsPath(this.m_shapClip,
                rectImagePos.Size, Math.Min(rectImagePos.Width, rectImagePos.Height) / 4, (int)numStar.Value);

            // The container confines the transform and clip below, so EndContainer restores the
            // original state.
            GraphicsContainer con = g.BeginContainer();
            g.PageUnit = GraphicsUnit.Point;
            // The shape path is built around the origin, so the origin is moved to the target
            // center, and the image rectangle is re-expressed relative to it.
            g.TranslateTransform(rectImagePos.Left + rectImagePos.Width / 2, rectImagePos.Top + rectImagePos.Height / 2);
            rectImagePos.Location = new PointF(
                -rectImagePos.Width / 2, -rectImagePos.Height / 2);
            g.SetClip(path);
            ImageAttributes ImageAtt = new System.Drawing.Imaging.ImageAttributes();
            // Passing the same color as both low and high key makes only pixels of exactly that
            // color transparent.
            if (chkTransparent.Checked)//透過色
            {
                Color color = labelTransColor.BackColor;
                ImageAtt.SetColorKey(color, color, ColorAdjustType.Default);
                // The whole bitmap, measured in pixels, is stretched into the rounded destination
                // rectangle.
                g.DrawImage(_bmpImage, new Rectangle(
                    System.Convert.ToInt32(rectImagePos.X),
                    System.Convert.ToInt32(rectImagePos.Y),
                    System.Convert.ToInt32(rectImagePos.Width),
                    System.Convert.ToInt32(rectImagePos.Height)),
                    0, 0, _bmpImage.Width, _bmpImage.Height, GraphicsUnit.Pixel, ImageAtt);
            }
            else
            {
                ImageAtt.ClearColorKey(ColorAdjustType.Default);
                g.DrawImage(_bmpImage, new Rectangle(
                    System.Convert.ToInt32(rectImagePos.X),
                    System.Convert.ToInt32(rectImagePos.Y),
                    System.Convert.ToInt32(rectImagePos.Width),
                    System.Convert.ToInt32(rectImagePos.Height)),
                    0, 0, _bmpImage.Width, _bmpImage.Height, GraphicsUnit.Pixel, ImageAtt);
            }
            g.EndContainer(con);
            ImageAtt.Dispose();
            path.Dispose();
        }
        /// <summary>
        /// Returns a path of the given size centered on the origin. Codes that match no case give
        /// an empty path. An exception is shown in a message box, and the partly built path is
        /// still returned.
        /// </summary>
        private GraphicsPath GetItiShapeGraphicsPath(int nShape, SizeF sizeShape, float fRoundedSize, int nNumberOfBorn)
        {
            GraphicsPath mPath = new GraphicsPath();
            try
            {
                switch (nShape)
                {
                    // A single horizontal segment across the width, which encloses no area.
                    case (int)ItiKindShape.line:
                        mPath.AddLine(-sizeShape.Width / 2,
                            0,
                            sizeShape.Width / 2,
                            0);
                        break;
                    case (int)ItiKindShape.rectangle:
                        mPath.AddRectangle(new RectangleF(
                            -sizeShape.Width / 2,
                            -sizeShape.Height / 2,
                            sizeShape.Width,
                            sizeShape.Height));
                        break;
                    case (int)ItiKindShape.ellipse:
                        mPath.AddEllipse(
                            -sizeShape.Width / 2,
                            -sizeShape.Height / 2,
                            sizeShape.Width,
                            sizeShape.Height);
                        break;
                    case (int)ItiKindShape.roundedrectangle:
                        // Clamps the corner to at least 5 and at most one less than the shorter
                        // side; a 4x4 shape becomes 5, then 3. The next check keeps it positive
                        // when a side is 1 or less.
                        fRoundedSize = Math.Max(5, fRoundedSize);
                        fRoundedSize = Math.Min(fRoundedSize, Math.Min(sizeShape.Height - 1, sizeShape.Width - 1));
                        mPath.StartFigure();
                        if (fRoundedSize <= 0)
                            fRoundedSize = 1;
                        // fRoundedSize is the bounding square of each corner arc. Arcs run
                        // clockwise from the top-right corner, and GraphicsPath joins consecutive
                        // arcs with straight edges.
                        mPath.AddArc(
                            sizeShape.Width / 2 - fRoundedSize,
                            -sizeShape.Height / 2,
                            fRoundedSize,
                            fRoundedSize,
                            270,
                            90);
                        mPath.AddArc(
                            sizeShape.Width / 2 - fRoundedSize,
                            sizeShape.Height / 2 - fRoundedSize,
                            fRoundedSize,
                            fRoundedSize,
                            0,
                            90
                            );
                        mPath.AddArc(
                            -sizeShape.Width / 2,
                            sizeShape.Height / 2 - fRoundedSize,
                            fRoundedSize,
                            fRoundedSize,
                            90,
                            90
                            );
                        mPath.AddArc(
                            -sizeShape.Width / 2,
                            -sizeShape.Height / 2,
                            fRoundedSize,
                            fRoundedSize,
                            180,
                            90
                            );
                        mPath.CloseFigure();
                        break;
                    case (int)ItiKindShape.star:
                        mPath.StartFigure();
                        // Outer radius in height units. The inner radius R*cos(2π/n)/cos(π/n) puts
                        // the inner vertices on the lines joining alternate points; for n = 5 it
                        // is about 0.382R.
                        float fR = sizeShape.Height / 2;
                        float fRot = Convert.ToSingle(fR * (Math.Cos(2 * Math.PI / nNumberOfBorn) / Math.Cos(Math.PI / nNumberOfBorn)));
                        int x_0, y_0, x_1, y_1; float fRad, fRad2;
                        for (int i = 0; i < nNumberOfBorn; i++)
                        {
                            // Guards the width/height division below against a zero height.
                            if (sizeShape.Height == 0)
                                break;

                            // Outer vertex i lies at angle 2πi/n from the top, with y negated so i
                            // = 0 points up, scaled separately by the half width and half height.
                            fRad = Convert.ToSingle(i * 2 * Math.PI / nNumberOfBorn);
                            x_0 = Convert.ToInt32(sizeShape.Width * Math.Sin(fRad) / 2);
                            y_0 = Convert.ToInt32(sizeShape.Height * Math.Cos(fRad) / 2);
                            // Each inner vertex sits half a step later; its x is stretched by
                            // width/height so the star fits non-square sizes. The path links each
                            // segment to the next, and vertices are rounded to integers.
                            fRad2 = Convert.ToSingle(Math.PI / nNumberOfBorn + fRad);
                            x_1 = Convert.ToInt32(fRot * Math.Sin(fRad2));
                            y_1 = Convert.ToInt32(fRot * Math.Cos(fRad2));
                            x_1 = Convert.ToInt32(x_1 * sizeShape.Width / sizeShape.Height);
                            mPath.AddLine(x_0, -y_0, x_1, -y_1);
                        }
                        mPath.CloseFigure();
                        break;
                    case (int)ItiKindShape.heart:
                        mPath.StartFigure();
                        Rectangle rcBounds = new System.Drawing.Rectangle(
                            Convert.ToInt32(-sizeShape.Width / 2),
                            Convert.ToInt32(-sizeShape.Height / 2),
                            Convert.ToInt32(sizeShape.Width),
                            Convert.ToInt32(sizeShape.Height));
                        // 19 points are one start point plus six cubic Bezier segments of three
                        // points each. Indices 0–9 trace the left half, from the top notch down to
                        // the bottom tip at (0, Bottom).
                        Point[] VertexPoints = new Point[19];
                        // Example: for 100x150, bounds are (-50,-75); the notch is at (0,-45) and
                        // point 3 at (-30,-75). Integer division truncates every fraction.
                        VertexPoints[0] = new Point(0, rcBounds.Top + rcBounds.Height / 5);
                        VertexPoints[3] = new Point(
                            rcBounds.Left + rcBounds.Width / 5,
                            rcBounds.Top);
                        VertexPoints[1] = new Point(
                            VertexPoints[0].X - (VertexPoints[0].X - VertexPoints[3].X) * 4 / 9,
                            VertexPoints[3].Y + (VertexPoints[0].Y - VertexPoints[3].Y) / 6);
                        VertexPoints[2] = new Point(
                            VertexPoints[0].X - (VertexPoints[0].X - VertexPoints[3].X) * 2 / 3,
                            VertexPoints[3].Y);
                        VertexPoints[6] = new Point(
                            rcBounds.Left,
                            rcBounds.Top + (rcBounds.Height) * 4 / 15);
                        VertexPoints[4] = new Point(
                            VertexPoints[3].X - (VertexPoints[3].X - VertexPoints[6].X) / 3,
                            VertexPoints[3].Y);
                        VertexPoints[5] = new Point(
                            VertexPoints[6].X,
                            VertexPoints[3].Y + (VertexPoints[6].Y - VertexPoints[3].Y) / 5);
                        VertexPoints[9] = new Point(
                            0,
                            rcBounds.Bottom);
                        VertexPoints[7] = new Point(
                            VertexPoints[6].X,
                            VertexPoints[6].Y + (VertexPoints[9].Y - VertexPoints[6].Y) * 6 / 22);
                        VertexPoints[8] = new Point(
                            VertexPoints[6].X + (VertexPoints[9].X - VertexPoints[6].X) / 5,
                            VertexPoints[6].Y + (VertexPoints[9].Y - VertexPoints[6].Y) * 14 / 22);
                        // Points 10–17 mirror points 8 down to 1 across the vertical center, which
                        // gives the right half in reverse order.
                        for (int i = 10; i < 18; i++)
                        {
                            VertexPoints[i].X = rcBounds.Right - (VertexPoints[18 - i].X - rcBounds.Left);
                            VertexPoints[i].Y = VertexPoints[18 - i].Y;
                        }
                        // Ends the last segment back at the notch.
                        VertexPoints[18] = VertexPoints[0];
                        mPath.AddBeziers(VertexPoints);
                        mPath.CloseFigure();
                        break;
                    case (int)ItiKindShape.diamond:
                        mPath.StartFigure();
                        // Left→top, then right→bottom; the path joins top to right, and
                        // CloseFigure joins bottom back to left, giving all four edges.
                        mPath.AddLine(-sizeShape.Width / 2,
                            0,
                            0,
                            -sizeShape.Height / 2);
                        mPath.AddLine(sizeShape.Width / 2,
                            0,
                            0,
                            sizeShape.Height / 2);
                        mPath.CloseFigure();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return mPath;
        }

        private void chkTransparent_CheckedChanged(object sender, EventArgs e)
        {
            // Repaints with or without the color key, then enables or disables the color controls
            // to match.
            pxPreview.Invalidate();
            UpdateControls();
        }

        private int m_shapClip = -1;

        private void cmbClipStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shifts the combo index by 2 to form the shape code: index 0 gives 2 and index 5
            // gives 7.
            m_shapClip = cmbClipStyle.SelectedIndex + 2;
            pxPreview.Invalidate();
            UpdateControls();
        }

        private int m_nNumStar = 5;
        private void numStar_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the NumStar property in step with the control.
            m_nNumStar = Convert.ToInt32(numStar.Value);
            pxPreview.Invalidate();
        }

        private void chkFixRate_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the FixRate property's backing field.
            m_bFixRate = chkFixRate.Checked;
            pxPreview.Invalidate();
            UpdateControls();
        }

        private void labelTransColor_Click(object sender, EventArgs e)
        {
            // Opens with the current transparent color preselected. Only OK changes it and
            // repaints.
            ColorDialog dlg = new ColorDialog();
            dlg.ShowHelp = true;
            dlg.Color = labelTransColor.BackColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                labelTransColor.BackColor = dlg.Color;
                pxPreview.Invalidate();
            }
        }

        /// <summary>
        /// Does nothing until an image is loaded. Otherwise ReviseBackImage is shown the current
        /// bitmap and color, and its label color is copied back only on OK.
        /// </summary>
        private void btnSelectTransColor_Click(object sender, EventArgs e)
        {
            if (_bmpImage == null)//画像
                return;

            ReviseBackImage frm = new ReviseBackImage();
            frm.pictureBox.Image = _bmpImage;
            frm.labelColor.BackColor = labelTransColor.BackColor;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                labelTransColor.BackColor = frm.labelColor.BackColor;
                pxPreview.Invalidate();
            }
            frm.Dispose();
        }

        /// <summary>
        /// An empty FileName clears the bitmap and preview, so a later OK returns a null Image.
        /// Decode errors are reported and the dialog stays open.
        /// </summary>
        private void browser_SelectedFileChanged(object sender, SelectedFileChangedEventArgs e)
        {
            try
            {
                if (e.FileName == "")
                {
                    bIsFolder = true;
                    if (_bmpImage != null) _bmpImage.Dispose();
                    _bmpImage = null;
                    pxPreview.Invalidate();
                }
                else
                {
                    bIsFolder = false;
                    LoadImage(e.FileName);
                }
                UpdateControls();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName);
            }
        }

        /// <summary>
        /// Keeps the old bitmap until decoding succeeds. If Decode throws, _bmpImage is not
        /// reassigned and the previous image remains.
        /// </summary>
        private void LoadImage(string strpath)
        {
            //画像読込
            Bitmap bmpOld = _bmpImage;
            _bmpImage = ImageCodec.Decode(strpath);
            if (bmpOld != null) bmpOld.Dispose();
            pxPreview.Invalidate();
        }
    }
}
