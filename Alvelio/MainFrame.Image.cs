/*
 * Replaces and edits the document's background bitmap, sets its tilt correction, and creates image
 * objects and recognized rectangles. A new background from a file or the scanner resets the angle
 * to 0, while eraser edits keep it. Every successful change marks the document modified and
 * resizes or repaints the canvas; cancelled dialogs leave the document as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Alvelio.Extension;
using Alvelio.Objects;
using Alvelio.PropSheet.Background;

namespace Alvelio
{
	/// <summary>メインウィンドウ：背景（ファイル、スキャナ、修正、傾き補正）と方形認識</summary>
	internal partial class MainFrame
	{
		private void menuFileBackgroundFromFile_Click(object sender, EventArgs e)
		{
			Bitmap bmpImage;
			using (ItiOpenBackImage dlg = new ItiOpenBackImage())
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				// Read before the dialog is disposed; the bitmap then belongs to this method.
				bmpImage = dlg.Image;
			}
			if (bmpImage == null)
				return;
			SetBackImage(bmpImage);
		}

		/// <summary>文書の背景を入れ替える（新しい背景：傾き補正は 0 に戻す）</summary>
		public void SetBackImage(Bitmap bmpImage)
		{
			// The document owns its background, so the old bitmap is disposed and the new one is
			// kept without copying; callers must not dispose what they pass in.
			if (m_itiDoc.m_bmpBackImage != null)
				m_itiDoc.m_bmpBackImage.Dispose();
			m_itiDoc.m_bmpBackImage = bmpImage;
			// The old tilt correction belonged to the previous image.
			m_itiDoc.m_fAngle = 0;
			m_itiDoc.m_bIsModified = true;
			ResizeBackScreen(this, EventArgs.Empty);
		}

		private void menuFileBackgroundFromScanner_Click(object sender, EventArgs e)
		{
			// ImageFromScanner replaces the bitmap itself; false means nothing changed.
			if (m_itiDoc.ImageFromScanner())
			{
				m_itiDoc.m_fAngle = 0;
				m_itiDoc.m_bIsModified = true;
				ResizeBackScreen(this, EventArgs.Empty);
			}
		}

		private void menuFileSelectScanner_Click(object sender, EventArgs e)
		{
			m_itiDoc.OnSelectScanner();
		}

		/// <summary>背景を消しゴムで修正する。写しを直し、OK のときだけ背景と入れ替える（傾き補正はそのまま）。</summary>
		private void menuBackgroundRevise_Click(object sender, EventArgs e)
		{
			Bitmap bmpBack = m_itiDoc.m_bmpBackImage;
			// 写しは解像度を引き継がないので、背景の解像度を付け直す
			Bitmap bmpRevise = new Bitmap(bmpBack);
			bmpRevise.SetResolution(bmpBack.HorizontalResolution, bmpBack.VerticalResolution);
			using (ReviseBackImage dlg = new ReviseBackImage())
			{
				dlg.pictureBox.Image = bmpRevise;
				if (dlg.ShowDialog(this) != DialogResult.OK)
				{
					// On cancel only the copy is disposed; the original background is untouched.
					bmpRevise.Dispose();
					return;
				}
			}
			// The original is disposed only after the dialog closed with OK, once the copy has
			// taken its place.
			bmpBack.Dispose();
			m_itiDoc.m_bmpBackImage = bmpRevise;
			m_itiDoc.m_bIsModified = true;
			ResizeBackScreen(this, EventArgs.Empty);
		}

		/// <summary>
		/// 背景の傾きを補正する。背景の画像はそのままで、文書が角度（m_fAngle）を持ち、キャンバスと方形認識が
		/// その角度だけ回して使う。ダイアログは今の角度から始める。
		/// </summary>
		private void menuBackgroundAngle_Click(object sender, EventArgs e)
		{
			float fAngle;
			using (RevisionAngleOfBackImage dlg = new RevisionAngleOfBackImage(m_itiDoc.m_bmpBackImage))
			{
				dlg.txtAngle.Text = m_itiDoc.m_fAngle.ToString("f1");
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				// Text that does not parse as a number leaves the angle unchanged without a
				// message.
				if (!float.TryParse(dlg.txtAngle.Text, out fAngle))
					return;
			}
			m_itiDoc.m_fAngle = fAngle;
			m_itiDoc.m_bIsModified = true;
			// The angle does not change the canvas size, so a repaint is enough.
			pictureBox.Invalidate();
			UpdateToolStrip();
		}

		/// <summary>
		/// 画像オブジェクトを作る：ItiOpenItiImage で画像、切り抜く形、透過色を選ぶ。取り消したら null。
		/// 位置（Region）は呼ぶ側が決める。
		/// </summary>
		public ItiImage NewImageObject()
		{
			using (ItiOpenItiImage dlg = new ItiOpenItiImage())
			{
				if (dlg.ShowDialog(this) != DialogResult.OK || dlg.Image == null)
					return null;
				ItiImage itiImage = new ItiImage(m_itiDoc);
				itiImage.m_shapClip = (ItiKindShape)dlg.ClipShape;
				itiImage.m_nNumStar = dlg.NumStar;
				itiImage.m_bTransparent = dlg.Transparent;
				itiImage.m_colorTrans = dlg.TransparentColor;
				itiImage.m_bFixRate = dlg.FixRate;
				itiImage.Image = dlg.Image;
				return itiImage;
			}
		}

		private void menuInsertRecognize_Click(object sender, EventArgs e)
		{
			// Snapshot of the object references: the document counts as changed if the count
			// differs or any object is not in the snapshot, for example a rectangle added to a
			// form of 5 objects gives 6.
			ItiDrawObject[] arrayBefore = m_itiDoc.m_listObjects.ToArray();
			m_itiDoc.RecogeRectangle();
			// 取り消したとき（オフセットの画面、オブジェクト数の上限）は何も変わらない
			if (m_itiDoc.m_listObjects.Count != arrayBefore.Length ||
				!m_itiDoc.m_listObjects.TrueForAll(delegate(ItiDrawObject o) { return Array.IndexOf(arrayBefore, o) >= 0; }))
			{
				m_itiDoc.m_bIsModified = true;
				NotifyProperty(true);
			}
			pictureBox.Invalidate();
			UpdateToolStrip();
		}
	}
}
