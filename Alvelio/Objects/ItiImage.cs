/*
 * Keeps a bitmap shown as a document shape, plus a copy whose alpha channel is overwritten with
 * m_nMovingClrTrans for drawing while the object or its parent group is selected and moving. The
 * Image setter and OnDeserialized both build that copy; the setter does so only when a document is
 * attached, and OnDeserialized also attaches the document from application state. Draw fits,
 * clips, scales and colour-keys whichever bitmap applies, or paints a placeholder when there is
 * none. ParsingItiXML fills the fields from tagged text, and Clone copies them with independent
 * bitmap copies.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Security;

using Alvelio.Extension;

namespace Alvelio.Objects
{
	/// <summary>
	/// 図形オブジェクトを管理するクラス
	/// </summary>
	[Serializable]
	internal class ItiImage : ItiDrawObject
	{
		/// <summary>
		/// Pixel-for-pixel copy of _bmpImage with every pixel's alpha replaced; Draw uses it
		/// instead of _bmpImage under the selection condition there.
		/// </summary>
		private Bitmap _bmpForTrans;//透過させた画像
		/// <summary>
		/// The setter takes ownership of the assigned bitmap: it is disposed when replaced, when
		/// Dispose runs, or in the finalizer.
		/// </summary>
		private Bitmap _bmpImage;//画像データ
		/// <summary>
		/// When true, Draw makes pixels exactly equal to m_colorTrans transparent through a colour
		/// key.
		/// </summary>
		public bool m_bTransparent;//透過するか
		/// <summary>
		/// When true, Draw fits the image inside _Position at its own aspect ratio and centres it.
		/// </summary>
		public bool m_bFixRate;//比率を固定するか
		public Bitmap Image
		{
			get { return _bmpImage; }
			set
			{
				try
				{
					if (_bmpImage != null) _bmpImage.Dispose();
					if (_bmpForTrans != null) _bmpForTrans.Dispose();
					_bmpForTrans = _bmpImage = null;

					// Assigning null leaves both bitmaps null, so Draw shows the placeholder.
					if (value == null) return;

					//	Image属性のビットマップだとシリアライズできない
					if (m_pDocument != null) _bmpForTrans = new Bitmap(value);

					// Without a document the copy is never made, and Draw falls back to the
					// original bitmap.
					if (_bmpForTrans != null)
					{
						// GetPixel and SetPixel run once per pixel, so a 100x50 image costs 5000
						// calls of each.
						for (int i = 0; i < _bmpForTrans.Width; i++)
						{
							for (int j = 0; j < _bmpForTrans.Height; j++)
							{
								Color objColor = _bmpForTrans.GetPixel(i, j);

								// Only the alpha is replaced and RGB is kept, so the source
								// pixel's own alpha is discarded.
								objColor = Color.FromArgb(m_nMovingClrTrans, objColor.R, objColor.G, objColor.B);
								_bmpForTrans.SetPixel(i, j, objColor);
							}
						}
					}

					_bmpImage = value;
				}
				catch (Exception e)
				{
					// The exception is logged and swallowed; when a value was given, it is kept as
					// the copy, unmodified.
					ItiApp.WriteBJYLogFile(e.ToString());
					if (value != null)
					{
						_bmpForTrans = value;
					}
				}
			}
		}
		/// <summary>
		/// デシリアライズされた後に処理を行う
		/// </summary>
		/// <param name="context"></param>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			try
			{
				// The dimmed copy is not serialized usefully, so it is rebuilt here from the
				// restored image; without an image there is no copy.
				if (_bmpImage != null) _bmpForTrans = (Bitmap)_bmpImage.Clone();

				if (_bmpForTrans != null)
				{
					for (int i = 0; i < _bmpForTrans.Width; i++)
					{
						for (int j = 0; j < _bmpForTrans.Height; j++)
						{
							Color objColor = _bmpForTrans.GetPixel(i, j);

							objColor = Color.FromArgb(m_nMovingClrTrans, objColor.R, objColor.G, objColor.B);
							_bmpForTrans.SetPixel(i, j, objColor);
						}
					}
				}

				//ドキュメントを設定
				m_pDocument = ItiApp.IsProcessCommandLine ? ItiApp.itiDoc : ItiApp.MainFrame.m_itiDoc;
			}
			catch (Exception e)
			{
				// Failures are logged and swallowed, so the object may be left with only some of
				// these steps done.
				ItiApp.WriteBJYLogFile(e.ToString());
			}
		}

		/// <summary>
		/// Used as both ends of the colour key range, so only this exact colour is removed.
		/// </summary>
		public Color m_colorTrans = Color.White;//透過させる色
		/// <summary>
		/// Shape of the clip path passed to ItiShape.GetItiShapeGraphicsPath; m_nNumStar is passed
		/// along with it.
		/// </summary>
		public ItiKindShape m_shapClip = ItiKindShape.rectangle;
		public int m_nNumStar = 5;//星の角数

		/// <summary>
		/// Not serialized; because binary deserialization runs no field initializers, it comes back
		/// null rather than empty.
		/// </summary>
		[NonSerialized] public string m_szFileName = ""; //ファイル名を保存

		//コンストラクタ
		public ItiImage(ItiDocument itiDoc) : base(itiDoc) { }
		//デストラクタ
		~ItiImage()
		{
			if (_bmpForTrans != null) _bmpForTrans.Dispose();
			if (_bmpImage != null) _bmpImage.Dispose();
		}

		//独自解放処理
		protected override void Dispose(bool disposing)
		{
			// The disposed flag makes repeated calls release the bitmaps only once.
			if (disposed == false)
			{
				if (_bmpForTrans != null) _bmpForTrans.Dispose();
				if (_bmpImage != null) _bmpImage.Dispose();
				disposed = true;
			}
		}
		/// <summary>
		/// 図形オブジェクトを指定されたグラフィックスに描画する
		/// </summary>
		/// <param name="graphics">描画用グラフィックスオブジェクト</param>
		public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
		{
			// Placeholder: an aqua fill and a red glyph sized to three quarters of the smaller
			// side, at least 1; for a 40x20 region the font size is min(30, 15) = 15.
			if (_bmpImage == null)
			{
				//赤色の画
				SolidBrush brush = new SolidBrush(Color.Aqua);
				graphics.FillRectangle(brush, Region);

				float fontSize = Math.Max(1,Math.Min(Region.Width * 3 / 4, Region.Height * 3 / 4));
				Font font = new Font("ＭＳ ゴシック", fontSize);
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				// The top is moved down by half of (region height minus font height) to centre the
				// glyph vertically.
				RectangleF rectIdx = new RectangleF(Region.Left, Region.Top + (Region.Height - font.Height) / 2, Region.Width, Region.Height);
				graphics.DrawString("画", font, Brushes.Red, rectIdx, format);
				brush.Dispose();
				font.Dispose();
				format.Dispose();
				return;
			}

			RectangleF rect = Region;
			Bitmap bmpImage = _bmpImage;
			// Either this object is directly selected (non-empty rtOldRegion and m_bIsSelecting),
			// or its group parent has a non-empty OldRegion and is selected; then the
			// alpha-replaced copy is drawn when it exists.
			if ((!(rtOldRegion.Location.IsEmpty && rtOldRegion.Size.IsEmpty)				// 直接選択
				&& m_bIsSelecting)															// 解除されても移動中ならやる
				|| (m_itiGroupParent != null												// 間接選択
				&& !(m_itiGroupParent.OldRegion.Location.IsEmpty && m_itiGroupParent.OldRegion.Size.IsEmpty)
				&& m_itiGroupParent.SetSelection))
			{

				bmpImage = _bmpForTrans == null ? bmpImage : _bmpForTrans;
			}

			//比率をとる場合
			if (m_bFixRate)
			{
				// When the region's height-to-width ratio is below the image's, the height is
				// filled and the width shrinks; for example, _Position 200x100 and a 100x100 image
				// give width 100, offset 50 from the left.
				float fRectHW = rect.Height / rect.Width;
				float fImageHW = (float)bmpImage.Height / (float)bmpImage.Width;
				if (fRectHW < fImageHW)
				{
					SizeF szf = new SizeF(bmpImage.Width * _Position.Height / bmpImage.Height, _Position.Height);
					rect = new RectangleF(new PointF(_Position.Left + _Position.Width / 2 - szf.Width / 2,
						_Position.Top), szf);
				}
				else
				{
					SizeF szf = new SizeF(_Position.Width, bmpImage.Height * _Position.Width / bmpImage.Width);
					rect = new RectangleF(new PointF(_Position.Left,
						_Position.Top + _Position.Height / 2 - szf.Height / 2), szf);
				}
			}

			//描画前状態を保存する
			GraphicsPath pathClip = null;
			// The container isolates the transform, page unit and clip changed below, so
			// EndContainer returns the caller's Graphics unchanged.
			GraphicsContainer grcState = graphics.BeginContainer();

			//印刷用
			if (bprint && !bPDF)
			{
				//図形の大きさを再設定(実物大)
				graphics.ScaleTransform(ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width, ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height, MatrixOrder.Append);

				if (!ItiApp.MainFrame.m_itiDoc.m_bPrintBackImage)
				{
					// When the background image isn't printed, the rect is multiplied by the print
					// scale; with scale 2, X 10 becomes 20, while the other branch gives 5.
					rect.X = rect.X * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width;
					rect.Y = rect.Y * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height;
					rect.Width = rect.Width * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width;
					rect.Height = rect.Height * ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height;
					pathClip = ItiShape.GetItiShapeGraphicsPath(m_shapClip, rect.Size, Math.Min(rect.Width, rect.Height) / 4.0f, m_nNumStar);
				}
				else
				{
					rect.X = rect.X / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width;
					rect.Y = rect.Y / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height;
					rect.Width = rect.Width / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Width;
					rect.Height = rect.Height / ItiApp.MainFrame.m_itiDoc.m_szfPrintScale.Height;
					pathClip = ItiShape.GetItiShapeGraphicsPath(m_shapClip, rect.Size, Math.Min(rect.Width, rect.Height) / 4.0f, m_nNumStar);
				}
			}
			else
			{
				// The path is built from the size alone, with a quarter of the smaller side as its
				// parameter; the translation below positions it.
				pathClip = ItiShape.GetItiShapeGraphicsPath(m_shapClip, rect.Size, Math.Min(rect.Width, rect.Height) / 4.0f, m_nNumStar);
			}

			if (!ItiDocument.DisplaySystemPixelUnit)
			{
				graphics.PageUnit = GraphicsUnit.Point;
			}
			else
			{
				graphics.PageUnit = GraphicsUnit.Pixel;
			}
			// The origin moves to the rect's centre, and the rect is re-expressed around that
			// origin, so the image and the clip share one centre.
			graphics.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			rect.Location = new PointF(-rect.Width / 2, -rect.Height / 2);
			graphics.SetClip(pathClip);

			//画像の属性
			ImageAttributes imgAttribute = new ImageAttributes();
			// Equal low and high keys make only that single colour transparent; otherwise any
			// earlier key is cleared.
			if (m_bTransparent)
			{
				Color objColorStart = m_colorTrans;
				Color objColorEnd = m_colorTrans;
				imgAttribute.SetColorKey(objColorStart, objColorEnd, ColorAdjustType.Default);
			}
			else
			{
				imgAttribute.ClearColorKey(ColorAdjustType.Default);
			}

			if (bprint && !bPDF)
			{
				if (!ItiApp.MainFrame.m_itiDoc.m_bPrintBackImage)
				{
					graphics.DrawImage(bmpImage, new Rectangle(Convert.ToInt32(rect.X), Convert.ToInt32(rect.Y), Convert.ToInt32(rect.Width), Convert.ToInt32(rect.Height)), 0, 0, bmpImage.Width, bmpImage.Height, GraphicsUnit.Pixel, imgAttribute);
				}
				else
				{
					graphics.DrawImage(bmpImage, new Rectangle(Convert.ToInt32(rect.X), Convert.ToInt32(rect.Y), Convert.ToInt32(rect.Width), Convert.ToInt32(rect.Height)), 0, 0, bmpImage.Width, bmpImage.Height, GraphicsUnit.Pixel, imgAttribute);
				}
			}
			else
			{
				// The destination is rounded with Convert.ToInt32 (banker's rounding, so 2.5
				// becomes 2), and the whole source bitmap is drawn.
				graphics.DrawImage(bmpImage, new Rectangle(Convert.ToInt32(rect.X), Convert.ToInt32(rect.Y), Convert.ToInt32(rect.Width), Convert.ToInt32(rect.Height)), 0, 0, bmpImage.Width, bmpImage.Height, GraphicsUnit.Pixel, imgAttribute);
			}

			//描画前状態に戻す
			graphics.EndContainer(grcState);
			imgAttribute.Dispose();
			pathClip.Dispose();
		}

		/// <summary>
		/// 指定された文字配列からオブジェクトを生成しプロパティにセットする
		/// </summary>
		/// <param name="strItiRect">文字配列（Itiオリジナル）</param>
		/// <returns>処理成功可否</returns>
		public override bool ParsingItiXML(string strItiRect)
		{
			string strTemp = strItiRect;
			string strItem, strLineTemp;
			int idx, ie;

			try
			{
				// The text is split into lines at "\r\r\n"; each line's first <tag> names the
				// item.
				while (strTemp.Length > 0)
				{
					ie = strTemp.IndexOf("\r\r\n");
					if (ie < 0)
					{
						ie = strTemp.Length;
					}
					strLineTemp = strTemp.Substring(0, ie);
					// Math.Min keeps the removal inside the string for the last line, which has no
					// separator.
					strTemp = strTemp.Remove(0, Math.Min(strTemp.Length, ie + 3));

					// 解析
					idx = strLineTemp.IndexOf("<");
					// A line without a tag ends parsing altogether; it does not skip to the next
					// line.
					if (idx < 0) break;
					ie = strLineTemp.IndexOf(">", idx);
					if (ie < 0) break;
					strItem = strLineTemp.Substring(idx + 1, ie - idx - 1);
					// idx now points just past "<tag>".
					idx = strLineTemp.IndexOf("<" + strItem + ">") + strItem.Length + 2;
					ie = strLineTemp.IndexOf("/" + strItem);
					string strData;

					if (ie < 0)
					{
						// For a multi-line value, the rest of the line is joined with the
						// following text up to "</tag"; strTemp is not advanced, so later passes
						// still visit those lines.
						if (strTemp.IndexOf("</" + strItem) <= -1) continue;
						strData = strLineTemp.Substring(idx, strLineTemp.Length - idx)
								+ strTemp.Substring(0, strTemp.IndexOf("</" + strItem));
					}
					else
					{
						// Subtracting 1 drops the "<" before "/tag"; for "<m_bTrans>1</m_bTrans>",
						// idx is 10 and ie is 12, giving "1".
						strData = strLineTemp.Substring(idx, ie - idx - 1);
					}

					// Empty values are skipped, so the field keeps its current value.
					if (strData == "")
					{
						continue;
					}

					switch (strItem)
					{
						#region XML attributes

						// Format "left,top,width,height"; negative sizes become positive, but left
						// and top are not moved, so "10,20,-30,40" gives (10,20) 30x40.
						case "m_curPos":
						{
							int idx1, idx2, idx3;
							idx1 = strData.IndexOf(",");
							idx2 = strData.IndexOf(",", idx1 + 1);
							idx3 = strData.IndexOf(",", idx2 + 1);
							int nLeft = Convert.ToInt32(strData.Substring(0, idx1));
							int nTop = Convert.ToInt32(strData.Substring(idx1 + 1, idx2 - idx1 - 1));
							int nW = Convert.ToInt32(strData.Substring(idx2 + 1, idx3 - idx2 - 1));
							int nH = Convert.ToInt32(strData.Substring(idx3 + 1, strData.Length - idx3 - 1));
							Rectangle rect = new Rectangle(new Point(nLeft, nTop), new Size(Math.Abs(nW), Math.Abs(nH)));
							this._Position = rect;
							break;
						}

						case "m_bTrans":
						{
							m_bTransparent = strData == "1" ? true : false;
							break;
						}

						case "m_nTrim":
						{
							// Codes 1 to 4 choose a clip shape; every other number falls back to a
							// rectangle.
							switch (Convert.ToInt32(strData))
							{
								case 1:
									m_shapClip = ItiKindShape.diamond;
									break;

								case 2:
									m_shapClip = ItiKindShape.heart;
									break;

								case 3:
									m_shapClip = ItiKindShape.ellipse;
									break;

								case 4:
									m_shapClip = ItiKindShape.star;
									break;

								default:
									m_shapClip = ItiKindShape.rectangle;
									break;
							}
							break;
						}

						case "m_nStarNum":
						{
							m_nNumStar = Convert.ToInt32(strData);
							break;
						}

						// Format "r,g,b", always fully opaque.
						case "m_TransColor":
						{
							int idx1, idx2;
							idx1 = strData.IndexOf(",");
							idx2 = strData.IndexOf(",", idx1 + 1);
							int nR = Convert.ToInt32(strData.Substring(0, idx1));
							int nG = Convert.ToInt32(strData.Substring(idx1 + 1, idx2 - idx1 - 1));
							int nB = Convert.ToInt32(strData.Substring(idx2 + 1, strData.Length - idx2 - 1));

							m_colorTrans = Color.FromArgb(255, nR, nG, nB);
							break;
						}

						case "m_bXYRatio":
						{
							// Any non-zero number turns ratio fixing on.
							m_bFixRate = Convert.ToInt32(strData) == 0 ? false : true;
							break;
						}

						case "ImageFileName":
						{
							// The value is decoded into a bitmap through the Image setter, so the
							// alpha-replaced copy is built as well.
							this.Image = ImageCodec.Decode(strData);//gif, PNGファイル対応
							m_szFileName = strData;
							break;
						}

						#endregion XML attributes

						default:
						{
							// Unknown tags are ignored.
							continue; //不明なものは無視していこうか
						}
					}
				}
			}
			catch (Exception e)
			{
				// A malformed number or a missing comma lands here; the method returns false, and
				// fields parsed before that stay set.
				ItiApp.WriteBJYLogFile(e.ToString());
				return false;
			}

			// The method also fails when no image was loaded.
			if (_Position == null || Image == null)
			{
				return false;
			}

			return true;
		}

		//クローンを作成する
		internal ItiImage Clone()
		{
			// The clone shares the same document, but each bitmap is cloned, so disposing one
			// object never affects the other.
			ItiImage anothr = new ItiImage(m_pDocument);
			//共通属性
			{
				anothr.SetPreview = SetPreview;
				anothr.m_bCopying = m_bCopying;

				anothr.SetLockRate = SetLockRate;
				anothr.m_bFixRate = m_bFixRate;
				anothr.SetLockRegion = SetLockRegion;

				//オリジナルの属性
				anothr.m_bTransparent = m_bTransparent;
                anothr.fObjectHW = fObjectHW;

                anothr.m_nNumStar = m_nNumStar;
                anothr.m_shapClip = m_shapClip;
                anothr.m_colorTrans = m_colorTrans;
            }

            anothr._Position = this._Position;

            //図形データで画像を作成
            anothr._bmpImage = this._bmpImage == null ? null : (Bitmap)this._bmpImage.Clone();
            anothr._bmpForTrans = this._bmpForTrans == null ? null : (Bitmap)this._bmpForTrans.Clone();
            anothr.EndResize();
            return anothr;
        }
    }
}
