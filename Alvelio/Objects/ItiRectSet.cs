/*
 * A serializable draw object shaped as a grid: a rectangle split into columns and rows, with
 * divider offsets measured from the left and top edges kept in m_listWidth and m_listHeight. The
 * last entry of each list is treated as the full width or height. IsMouseOnCrossLine finds the
 * divider under the cursor and stores its index. ResizeTexture then previews the drag, or commits
 * the new offset and re-sorts the list. Setting Region rescales all offsets and applies the same
 * rectangle to the other selected objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alvelio.Objects {
  [Serializable()]  
  class ItiRectSet:ItiDrawObject {
    /// <summary>
    /// Column and row counts; Draw draws count minus one inner dividers, reading that many list
    /// entries.
    /// </summary>
    public int m_nNumRows = 1;
    public int m_nNumColumns = 1;
    public List<float> m_listHeight;
    public List<float> m_listWidth;
    [NonSerialized]
    private int nFocusIdxX = -1;
    [NonSerialized]
    private int nFocusIdxY = -1;
    [NonSerialized]
    private Rectangle rtResizingLine = new Rectangle();
    [NonSerialized]
    public RectangleF m_rtMovingCrossLine = new RectangleF();
    [NonSerialized]
    public bool m_bIsMovingCrossLine = false;
    public Boolean m_bNoBackColor = ItiRegistry.Default.NoBackColor;

    public ItiRectSet(ItiDocument itiDoc): base(itiDoc) {
      m_listHeight = new List<float>();
      m_listWidth = new List<float>();
    }

    ~ItiRectSet() {
      if (m_listWidth != null) {
        m_listWidth.Clear();
      }
      m_listWidth = null;
      if (m_listHeight != null) {
        m_listHeight.Clear();
      }
      m_listHeight = null;
    }

    //释放列表
    protected override void Dispose(bool disposing) {
      // The disposed flag makes repeat calls do nothing.
      if (disposed == false) {
        if (m_listWidth != null) {
          m_listWidth.Clear();
        }
        m_listWidth = null;
        if (m_listHeight != null) {
          m_listHeight.Clear();
        }
        m_listHeight = null;
        disposed = true;
      }
    }

    internal ItiRectSet Clone() {
      ItiRectSet itiNewObj = new ItiRectSet(m_pDocument);

      itiNewObj._Position = _Position;
      itiNewObj.m_nNumRows = m_nNumRows;
      itiNewObj.m_nNumColumns = m_nNumColumns;
      itiNewObj.m_bNoBackColor = m_bNoBackColor;

      // The offsets are copied element by element, so editing the clone's dividers leaves the
      // original unchanged.
      itiNewObj.m_listHeight.AddRange(m_listHeight);
      itiNewObj.m_listWidth.AddRange(m_listWidth);
      itiNewObj.nFocusIdxX = nFocusIdxX;
      itiNewObj.nFocusIdxY = nFocusIdxY;
      itiNewObj.rtResizingLine = rtResizingLine;
      itiNewObj.EndResize();

      return itiNewObj;
    }

    public override RectangleF Region {
      get {
        return _Position;
      }
      set {
        // Normalizes a rectangle given from any corner: X=100 with Width=-60 gives Left 40 and
        // Width 60.
        _Position = new RectangleF(Math.Min(value.Left, value.Right), Math.Min(value.Top, value.Bottom), Math.Abs(value.Right - value.Left), Math.Abs(value.Top - value.Bottom));

        //位置不同，调整大小
        if (m_listHeight != null && m_listHeight.Count > 0 && _Position.Height != m_listHeight[m_listHeight.Count - 1]) {
          for (int i = 0; i < m_listHeight.Count; i++) {
            float fRatio = m_listHeight[i] / m_listHeight[m_listHeight.Count - 1];
            m_listHeight[i] = _Position.Height * fRatio;
          }
        }

        if (m_listWidth != null && m_listWidth.Count > 0 && _Position.Width != m_listWidth[m_listWidth.Count - 1]) {
          for (int i = 0; i < m_listWidth.Count; i++) {
            float fRatio = m_listWidth[i] / m_listWidth[m_listWidth.Count - 1];
            m_listWidth[i] = _Position.Width * fRatio;
          }
        }
        //同时调整多个选中图形
        if (ItiApp.MainFrame.m_itiObjView.m_listSelectedObj.Count > 0) {
          foreach (ItiDrawObject itiObj in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj) {
            if (itiObj is ItiRectSet) { continue; }
            itiObj.SetPreview = true;
            itiObj.Region = _Position;
          }
        }
      }
    }
    // 绘制一个区域
    public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF) {
      Color clrFillColor = Color.FromKnownColor(KnownColor.DeepSkyBlue);
      Color clrBoaderColor = Color.FromKnownColor(KnownColor.SteelBlue);
      int nTicknessColor = 255;
      // Alpha drops to m_nMovingClrTrans while a divider is dragged, or while the object is
      // selected and rtOldRegion holds a value.
      if (m_bIsMovingCrossLine || ((rtOldRegion.Location.IsEmpty == false || rtOldRegion.Size.IsEmpty == false) && SetSelection)) {
        nTicknessColor = m_nMovingClrTrans;
      }
      // DecimalTransparent is read as a percentage: 20 gives (80/100)*255 = 204. The colors then
      // use whichever alpha is lower.
      byte nAlphaBlend = (byte)(((100 - ItiRegistry.Default.DecimalTransparent) / 100d) * 255d);

      SolidBrush sldBrushFill = new SolidBrush(Color.FromArgb(Math.Min(nTicknessColor, nAlphaBlend), clrFillColor.R, clrFillColor.G, clrFillColor.B));
      Pen penBorder = new Pen(Color.FromArgb(Math.Min(nTicknessColor, nAlphaBlend), clrBoaderColor.R, clrBoaderColor.G, clrBoaderColor.B));

      if (!m_bNoBackColor) {
        graphics.FillRectangle(sldBrushFill, Region);
      }

      //绘边
      graphics.DrawRectangle(penBorder, Region.X, Region.Y, Region.Width, Region.Height);
      int i = 0;
      // The loop stops at the first offset beyond the width, so offsets must be ascending for all
      // inner lines to draw; ResizeTexture sorts them.
      while (i < m_nNumColumns - 1 && m_listWidth[i] <= Region.Width) {
        graphics.DrawLine(penBorder, new PointF(Region.Left + m_listWidth[i], Region.Top), new PointF(Region.Left + m_listWidth[i], Region.Bottom));
        i++;
      }
      int j = 0;
      while (j < m_nNumRows - 1 && m_listHeight[j] <= Region.Height) {
        graphics.DrawLine(penBorder, new PointF(Region.Left, Region.Top + m_listHeight[j]), new PointF(Region.Right, Region.Top + m_listHeight[j]));
        j++;
      }
      // The drag preview appears only on screen, never in printed output.
      if (m_bIsMovingCrossLine && bprint == false) {
        graphics.DrawLine(penBorder, m_rtMovingCrossLine.Location, new PointF(m_rtMovingCrossLine.Left + m_rtMovingCrossLine.Width, m_rtMovingCrossLine.Top + m_rtMovingCrossLine.Height));
      }
      sldBrushFill.Dispose();
      penBorder.Dispose();
    }

    public Boolean IsMouseOnCrossLine(PointF ptMouse, ref Cursor cursor) {
      // While the button is held with a divider already grabbed, the split cursor stays and true
      // is returned, even if the mouse has moved away from the line.
      if (nFocusIdxX >= 0) {
        if (Control.MouseButtons == MouseButtons.Left) {
          cursor = Cursors.VSplit;
          return true;
        }
      }
      if (nFocusIdxY >= 0) {
        if (Control.MouseButtons == MouseButtons.Left) {
          cursor = Cursors.HSplit;
          return true;
        }
      }
      // Holding the button with nothing grabbed clears the focus, so a drag cannot start by
      // sliding onto a line with the button already down.
      if (Control.MouseButtons == MouseButtons.Left) {
        nFocusIdxX = -1;
        nFocusIdxY = -1;
        return false;
      }
      // The hit test allows 5 units and skips the last entry, which is the outer edge. Example:
      // Left 100, offset 40, mouse X 143 gives |40-43| = 3, so column 0 is grabbed. Columns are
      // checked before rows.
      for (int i = 0; i < m_listWidth.Count - 1; i++) {
        if (Math.Abs(m_listWidth[i] - (ptMouse.X - Region.Left)) < 5) {
          cursor = Cursors.VSplit;
          nFocusIdxX = i;
          return true;
        }
      }
      nFocusIdxX = -1;
      for (int i = 0; i < m_listHeight.Count - 1; i++) {
        if (Math.Abs(m_listHeight[i] - (ptMouse.Y - Region.Top)) < 5) {
          cursor = Cursors.HSplit;
          nFocusIdxY = i;
          return true;
        }
      }
      nFocusIdxY = -1;
      return false;
    }

    internal void ResizeTexture(object sender, PointF ptMouseMoving, bool bChangeSize) {
      if (!bChangeSize) {
        //显示可缩放线
        if (nFocusIdxX >= 0) {
          // The preview rectangle is converted from document units to screen pixels. The zoom
          // factor is applied directly when DisplaySystemPixelUnit is set, and
          // ConvertToPhysicPixel is used otherwise.
          if (ItiDocument.DisplaySystemPixelUnit == false) {
            rtResizingLine.Location = ((PictureBox)sender).PointToScreen(ItiObjectView.ConvertToPhysicPixel(new PointF(ptMouseMoving.X, Region.Top)));
            rtResizingLine.Size = ItiObjectView.ConvertToPhysicPixel(new SizeF(0, Region.Height));
          } else {
            //1：1原始尺寸时
            rtResizingLine.Location = ((PictureBox)sender).PointToScreen(new Point(Convert.ToInt32(ptMouseMoving.X * ItiApp.MainFrame.m_itiDoc.m_fZoom), Convert.ToInt32(_Position.Top * ItiApp.MainFrame.m_itiDoc.m_fZoom)));
            rtResizingLine.Size = new Size(0, Convert.ToInt32(_Position.Height * ItiApp.MainFrame.m_itiDoc.m_fZoom));
          }
          m_rtMovingCrossLine.Location = new PointF(ptMouseMoving.X, _Position.Top);
          m_rtMovingCrossLine.Size = new SizeF(0, _Position.Height);
        }
        if (nFocusIdxY >= 0) {
          if (ItiDocument.DisplaySystemPixelUnit == false) {
            rtResizingLine.Location = ((PictureBox)sender).PointToScreen(ItiObjectView.ConvertToPhysicPixel(new PointF(Region.Left, ptMouseMoving.Y)));
            rtResizingLine.Size = ItiObjectView.ConvertToPhysicPixel(new SizeF(Region.Width, 0));
          } else {
            //1：1原始尺寸时
            rtResizingLine.Location = ((PictureBox)sender).PointToScreen(new Point(Convert.ToInt32(_Position.Left * ItiApp.MainFrame.m_itiDoc.m_fZoom), Convert.ToInt32(ptMouseMoving.Y * ItiApp.MainFrame.m_itiDoc.m_fZoom)));
            rtResizingLine.Size = new Size(Convert.ToInt32(_Position.Width * ItiApp.MainFrame.m_itiDoc.m_fZoom), 0);
          }
          m_rtMovingCrossLine.Location = new PointF(_Position.Left, ptMouseMoving.Y);
          m_rtMovingCrossLine.Size = new SizeF(_Position.Width, 0);
        }
        Invalidate();
      } else {
        if (nFocusIdxX >= 0) {
          // The new offset is the mouse position minus the edge rounded to an integer, clamped to
          // [0, width]. With Left 100.4, width 80 and mouse 190, the result is 90, clamped to 80.
          // Because of the clamp, the full-size entry stays last after sorting.
          m_listWidth[nFocusIdxX] = Math.Min(Convert.ToInt32(Region.Width), Math.Max(0, ptMouseMoving.X - Convert.ToInt32(Region.Left)));
        }
        if (nFocusIdxY >= 0) {
          m_listHeight[nFocusIdxY] = Math.Min(Convert.ToInt32(Region.Height), Math.Max(0, ptMouseMoving.Y - Convert.ToInt32(Region.Top)));
        }
        // Clearing the focus makes the next mouse move hit-test again. Sorting restores ascending
        // order when a divider is dragged past a neighbour.
        rtResizingLine = new Rectangle();
        nFocusIdxY = -1;
        nFocusIdxX = -1;
        m_listWidth.Sort();
        m_listHeight.Sort();
        ((PictureBox)sender).Invalidate();
      }
    }
  }
}
