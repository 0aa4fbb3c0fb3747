using System;
using System.Drawing;
using System.Windows.Forms;
using Alvelio.Extension;
using Alvelio.MainClasses;
using Alvelio.Objects;
using Alvelio.PropSheet.Background;

namespace Alvelio
{
	/// <summary>メインウィンドウ：背景（ファイル、スキャナ、修正、傾き補正）と方形認識</summary>
	internal partial class MainFrame
	{
		private void menuFileBackgroundFromFile_Click(object sender, EventArgs e)
		{
			ItiOpenBackImage dlg = new ItiOpenBackImage();
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			Bitmap bmpImage = dlg.Image;
			if (bmpImage == null)
				return;
			SetBackImage(bmpImage);
		}

		/// <summary>文書の背景を入れ替える</summary>
		public void SetBackImage(Bitmap bmpImage)
		{
			if (m_itiDoc.m_bmpBackImage != null)
				m_itiDoc.m_bmpBackImage.Dispose();
			m_itiDoc.m_bmpBackImage = bmpImage;
			m_itiDoc.m_fAngle = 0;
			m_itiDoc.m_bIsModified = true;
			ResizeBackScreen(this, EventArgs.Empty);
		}

		private void menuFileBackgroundFromScanner_Click(object sender, EventArgs e)
		{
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

		private void menuBackgroundRevise_Click(object sender, EventArgs e)
		{
			ReviseBackImage dlg = new ReviseBackImage();
			dlg.pictureBox.Image = new Bitmap(m_itiDoc.m_bmpBackImage);
			if (dlg.ShowDialog(this) == DialogResult.OK)
				SetBackImage((Bitmap)dlg.pictureBox.Image);
		}

		private void menuBackgroundAngle_Click(object sender, EventArgs e)
		{
			RevisionAngleOfBackImage dlg = new RevisionAngleOfBackImage(m_itiDoc.m_bmpBackImage);
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			float fAngle;
			if (!float.TryParse(dlg.txtAngle.Text, out fAngle))
				return;
			m_itiDoc.m_fAngle = fAngle;
			m_itiDoc.m_bIsModified = true;
			pictureBox.Invalidate();
			UpdateToolStrip();
		}

		/// <summary>
		/// 画像オブジェクトを作る：ItiOpenItiImage で画像、切り抜く形、透過色を選ぶ。取り消したら null。
		/// </summary>
		public ItiImage NewImageObject()
		{
			return null;
		}

		private void menuInsertRecognize_Click(object sender, EventArgs e)
		{
			m_itiDoc.RecogeRectangle();
			m_itiDoc.m_bIsModified = true;
			pictureBox.Invalidate();
			UpdateToolStrip();
		}
	}
}
