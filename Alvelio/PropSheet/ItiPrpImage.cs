/*
 * Shows and edits the properties of the image objects selected in the main view on a two-tab
 * dialog. The first tab sets clip shape, star point count, transparency and aspect lock, and can
 * swap the bitmap; the second sets position, size and lock. tabShape_VisibleChanged collects the
 * selected ItiImage objects into m_listitiImage and fills each control from them, blank or
 * indeterminate where they differ. It also mirrors the first image's settings into a private
 * preview image, and LoadSizeInfo fills the position and size boxes. While this runs bIsLoad is
 * set, so the change handlers return at once; otherwise each handler writes its edit to every
 * selected object, marks the document modified and refreshes the tool strip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Drawing;

using Alvelio;
using Alvelio.PropSheet.Commons;
using Alvelio.MainClasses;
using Alvelio.Objects;
using Alvelio.Extension;

using System.Runtime.InteropServices;
using Alvelio.PropSheet.Background;
using Alvelio.Properties;


// 画像プロパティ
namespace Alvelio.PropSheet {
	/// <summary>
	/// Property form for image objects. The selection it edits is read from
	/// ItiApp.MainFrame.m_itiObjView.m_listSelectedObj each time the tab control becomes visible,
	/// not passed in.
	/// </summary>
	internal class ItiPrpImage : Form {
		// インポート面
		[DllImport("FileOpenWithPreview.dll", EntryPoint = "GetFileOpenNameWithPreview", CharSet = CharSet.Ansi)]
		private static extern int GetFileOpenNameWithPreview( string strOutXML, string strInputXML );

		// 選択状態の画像のリスト
		private List<ItiImage> m_listitiImage = new List<ItiImage>();
		/// <summary>
		/// Set by tabShape_VisibleChanged while it fills the controls, and by the width and height
		/// handlers while one fills the other, so change handlers return instead of writing the
		/// filled values back.
		/// </summary>
		private bool bIsLoad;
		/// <summary>
		/// Preview copy drawn in the picture box. It carries the first selected image's settings
		/// and a bitmap of its own, which is disposed before each replacement.
		/// </summary>
		private ItiImage m_itiImageForDrawing = new ItiImage( null );	// 再描画用ピクチャ表示
		/// <summary>
		/// Width and height used as the ratio base when the size tab's aspect checkbox is on;
		/// replaced by the typed pair whenever it is off.
		/// </summary>
		private SizeF szOldSize = new SizeF();
		/// <summary>
		/// Set by the lock checkbox or by Enter in a box. Only then does SetChangedToObject move
		/// the objects, and it clears the flag afterwards.
		/// </summary>
		private bool bModifiedLocation;
		/// <summary>
		/// Value each box held when it got focus or was last committed. The marker -100000f records
		/// text that did not parse, and restores as an empty box.
		/// </summary>
		private float fPrevWidth;
		private float fPrevHeight;
		private float fPrevX;
		private float fPrevY;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl tabShape;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.CheckBox chkFixRate;
		private System.Windows.Forms.PictureBox picture;
		private System.Windows.Forms.Button btnChangeImage;
		private System.Windows.Forms.Label labelTransColor;
		private System.Windows.Forms.CheckBox chkTransparent;
		private System.Windows.Forms.NumericUpDown numStar;
		private System.Windows.Forms.ComboBox cmbClipStyle;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button btnSelectTransColor;
		private System.Windows.Forms.CheckBox checkLockLocationSize;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox checkMatainRate;
		private System.Windows.Forms.TextBox numericWidth;
		private System.Windows.Forms.TextBox numericHeight;
		private System.Windows.Forms.Label lblUnitHeight;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblUnitWidth;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.TextBox numericY;
		private System.Windows.Forms.TextBox numericX;
		private System.Windows.Forms.Label lblUnitX;
		private System.Windows.Forms.Label lblUnitY;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label14;

		#region コンストラクタ
		public ItiPrpImage() {
			InitializeComponent();
			// Outside pixel mode the preview region is the picture box client size converted by
			// ItiObjectView.ConvertToUnitPoint and scaled by the document zoom, matching
			// picture_Paint, which draws in points in that mode.
			if( !ItiDocument.DisplaySystemPixelUnit ) {
				this.m_itiImageForDrawing.Region = ItiObjectView.ConvertToUnitPoint( new Rectangle( new Point(), this.picture.ClientSize ) );
				this.m_itiImageForDrawing.Region = new RectangleF( this.m_itiImageForDrawing.Region.X, this.m_itiImageForDrawing.Region.Y,
					this.m_itiImageForDrawing.Region.Width * ItiApp.MainFrame.m_itiDoc.m_fZoom, this.m_itiImageForDrawing.Region.Height * ItiApp.MainFrame.m_itiDoc.m_fZoom );
			}                
			else
				this.m_itiImageForDrawing.Region = new RectangleF( new Point(), this.picture.ClientSize );
		}
		#endregion
		#region 画像変更する処理
		private void btnChangeImage_Click( object sender, EventArgs e ) {
			string strPreviousImagePath = "";
			try {
				// Builds the dialog's filter from the codec's decode filter. Each IndexOf/Remove
				// pair drops one 6-character "*.gif;" entry, and the next Remove drops the
				// 23-character GIF item. If any of these is absent, IndexOf gives -1, Remove
				// throws and the catch shows the error box.
				string strOfn = ImageCodec.DecodeFilterString;
				int idx = strOfn.IndexOf("*.gif;");
				strOfn = strOfn.Remove(idx, 6);	//*.gif を消す

				idx = strOfn.IndexOf("*.gif;");
				strOfn = strOfn.Remove(idx, 6);	//*.gif を消す


				strOfn = strOfn.Remove(strOfn.IndexOf("GIF Files(*.gif)|*.gif|"), 23);
                // Renames the all-images item, merges the TIF/TIFF and JPG/JPEG pairs into one
                // item each, turns the half-width ﾌｧｲﾙ into full width and drops the all-files
                // item. The appended "|" closes the string.
                strOfn = strOfn.Replace("すべての画像ﾌｧｲﾙ(*.bmp;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.pdf;)", "対応する画像ファイル");
                strOfn = strOfn.Replace("TIF Files(*.tif)|*.tif|TIFF Files(*.tiff)|*.tiff|", "TIFF Files (*.tif,*.tiff)|*.tif;*.tiff|");
                strOfn = strOfn.Replace("JPG Files(*.jpg)|*.jpg|JPEG Files(*.jpeg)|*.jpeg|", "JPEG Files (*.jpg,*.jpeg)|*.jpg;*.jpeg|");
                strOfn = strOfn.Replace("ﾌｧｲﾙ", "ファイル");
                strOfn = strOfn.Replace("すべてのファイル (*.*)|*.*","");
                strOfn += "|";
                
                System.Xml.XmlWriterSettings Key_XmlWriterSettings = new System.Xml.XmlWriterSettings();
				Key_XmlWriterSettings.Encoding = Encoding.UTF8;
				Key_XmlWriterSettings.Indent = true;
				Key_XmlWriterSettings.IndentChars = "   ";
				
				// The native dialog reads its settings from outputImage.XML in the work folder.
				// The root SampleTest holds Filter, DefaultPath (the folder used last) and DPI.
				System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ItiApp.WorkPath + "outputImage.XML", Key_XmlWriterSettings);
				xw.WriteStartElement("SampleTest");
				xw.WriteStartElement("Filter");
				xw.WriteValue(strOfn);
				xw.WriteEndElement();
				xw.WriteStartElement("DefaultPath");
				xw.WriteValue(ItiRegistry.AutoValue.PreviousImageObjectPath);
				xw.WriteEndElement();
				xw.WriteStartElement("DPI");
				xw.WriteValue(ItiRegistry.AutoValue.PDFFileDPI);
				xw.WriteEndElement();
                xw.WriteEndElement();
				xw.Close();


                // A zero return is taken as a cancel. Otherwise the dialog has written its result
                // to inputImage.XML.
                if (ItiPrpImage.GetFileOpenNameWithPreview(ItiApp.WorkPath + "outputImage.XML", ItiApp.WorkPath + "inputImage.XML") == 0)
				{
					return;
				}

				System.Xml.XmlReaderSettings Key_XmlReaderSettings = new System.Xml.XmlReaderSettings();
				Key_XmlReaderSettings.IgnoreWhitespace = true;
				
				// ReadStartElement demands exactly the order FilePath, ImagePath, Dpi; any other
				// layout throws into the catch. FilePath is the chosen file, ImagePath the file
				// decoded for PDFs, and Dpi is stored back into the registry value.
				System.Xml.XmlReader xr = System.Xml.XmlReader.Create(ItiApp.WorkPath + "inputImage.XML", Key_XmlReaderSettings);
				xr.ReadStartElement("SampleTest");
				xr.ReadStartElement("FilePath");
				
				strPreviousImagePath = xr.ReadContentAsString();
				xr.ReadEndElement();
				xr.ReadStartElement("ImagePath");
				string filePath = xr.ReadContentAsString();
				xr.ReadEndElement();
				xr.ReadStartElement("Dpi");
				ItiRegistry.AutoValue.PDFFileDPI = xr.ReadContentAsInt();
				xr.ReadEndElement();
				xr.ReadEndElement();
				xr.Close();
				
                // When the two paths differ, the ImagePath file is copied to RandomImageObj.bmp in
                // its own folder, replacing any earlier one, and the original is deleted; filePath
                // then names the copy.
                if (filePath != strPreviousImagePath) {
					string sTempPath;
					sTempPath = filePath.Substring(0, filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
					sTempPath += "RandomImageObj.bmp";
					if (System.IO.File.Exists(sTempPath)) {
						System.IO.File.Delete(sTempPath);
					}
					
					System.IO.File.Copy(filePath, sTempPath, true);
					System.IO.File.Delete(filePath);
					filePath = sTempPath;
				}

				// Keeps the folder with its trailing separator as the next starting folder. A path
				// without a separator yields an empty folder.
				ItiRegistry.AutoValue.PreviousImageObjectPath = strPreviousImagePath.Substring(0,strPreviousImagePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
			
				Bitmap bmp = null;
				// For a PDF the decoded file is filePath, and its resolution is set to the
				// returned DPI. Every other format is decoded straight from the chosen path.
				if ((strPreviousImagePath.ToLower().EndsWith(".pdf"))) {
					bmp = ImageCodec.Decode( filePath );
					bmp.SetResolution( ItiRegistry.AutoValue.PDFFileDPI, ItiRegistry.AutoValue.PDFFileDPI );
				}
				else {
					bmp = ImageCodec.Decode( strPreviousImagePath );
				}
				// UnDoRedoの対処
				ItiUndoRedoAction.Add( ItiApp.MainFrame.m_itiDoc.m_listObjects );
				// Each old bitmap is disposed, and every selected image then receives its own
				// copy, so that disposing one image's bitmap never disposes another's.
				foreach( ItiImage itImage in this.m_listitiImage ) { // 選択オブジェクトに対して繰り返し
					itImage.Image.Dispose();
					itImage.Image = (Bitmap)bmp.Clone();
				}
				
				this.m_itiImageForDrawing.Image.Dispose();
				// The preview takes the decoded bitmap itself, which no document image holds.
				this.m_itiImageForDrawing.Image = bmp;
				// Re-running the visibility handler refills every control. When the tab control is
				// visible, it also disposes the preview bitmap set just above and re-clones it
				// from the first image.
				this.tabShape_VisibleChanged( null, new EventArgs() );
				
				ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
				ItiApp.MainFrame.UpdateToolStrip();
				ItiApp.MainFrame.GetPictureBox().Invalidate();
			} catch(Exception exc) {
				// The error box names the chosen file by the text after its last backslash. When
				// no path was read yet, that text is empty.
				MessageBox.Show(strPreviousImagePath.Substring(strPreviousImagePath.LastIndexOf("\\")+1,strPreviousImagePath.Length-strPreviousImagePath.LastIndexOf("\\")-1)+Alvelio.Properties.Resources.InvalidBackImageName, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		#endregion
		#region ロード
		private void ItiPrpImage_Load( object sender, EventArgs e ) {
		}
		#endregion
		#region コントロールのEnableの切り替え
		/// <summary>
		/// Returns with nothing selected because the branches read m_listitiImage[0].
		/// CheckBox.Checked is also true in the Indeterminate state, so a mixed transparency or
		/// lock selection enables the colour controls or disables the boxes.
		/// </summary>
		private void UpdateControls() {
			if( this.m_listitiImage.Count == 0 )
				return;
			this.labelTransColor.Enabled = this.chkTransparent.Checked;
			this.btnSelectTransColor.Enabled = this.chkTransparent.Checked;
			if ( this.labelTransColor.Enabled == false ) {
				this.labelTransColor.BackColor = System.Drawing.Color.FromKnownColor(  System.Drawing.KnownColor.Control );
			}
			else {
				this.labelTransColor.BackColor = this.m_listitiImage[0].m_colorTrans;
			}

            // The star count is editable only while the first image's clip is the star.
            numStar.Enabled = this.m_listitiImage[0].m_shapClip == ItiKindShape.star;
			
			this.numericX.Enabled = this.numericY.Enabled = this.numericWidth.Enabled = this.numericHeight.Enabled = this.checkMatainRate.Enabled = !this.checkLockLocationSize.Checked;
		}
		#endregion
		#region 星型を作るときのN数が変更されたら
		private void numStar_ValueChanged( object sender, EventArgs e ) {
            if (bIsLoad) return;
			// The guard looks only at the first image. Once past it, every selected image gets the
			// count, whatever its own clip.
			if( this.m_listitiImage[0].m_shapClip != ItiKindShape.star )
				return;
			// 選択された、画像に対して繰り返し
            Region regionInvalidate = new Region();
			// Each image's clip region is unioned into one region, so the main picture box is
			// invalidated in one call.
			foreach ( ItiImage img in this.m_listitiImage ) {
				img.m_nNumStar = Convert.ToInt32( this.numStar.Value ) ;
                regionInvalidate.Union( img.ClipRegion() );
			}
			this.m_itiImageForDrawing.m_nNumStar = this.m_listitiImage[0].m_nNumStar;
			ItiApp.MainFrame.GetPictureBox().Invalidate( regionInvalidate );
			this.picture.Invalidate();

			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}
		#endregion
		#region 透過色を設定するチェックボックスが変更されたら
		/// <summary>
		/// Writes the checkbox state to every selected image and the preview. UpdateControls then
		/// enables or greys the colour label and button to match.
		/// </summary>
		private void chkTransparent_CheckedChanged( object sender, EventArgs e ) {
            if (bIsLoad) return;
			Region regionInvalidate = new Region();
			foreach ( ItiImage img in this.m_listitiImage ) {
				img.m_bTransparent = this.chkTransparent.Checked;
                regionInvalidate.Union( img.ClipRegion() );
			}
			this.m_itiImageForDrawing.m_bTransparent = this.chkTransparent.Checked;
			this.picture.Invalidate();
			ItiApp.MainFrame.GetPictureBox().Invalidate( regionInvalidate );
			UpdateControls();

			
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}
		#endregion
		#region ピクチャボックス再描画
		private void picture_Paint( object sender, PaintEventArgs e ) {
			// In non-pixel mode, drawing in points matches the unit-converted region the
			// constructor gave the preview.
			if( !ItiDocument.DisplaySystemPixelUnit )
				e.Graphics.PageUnit = GraphicsUnit.Point;
			this.m_itiImageForDrawing.Draw( sender, e.Graphics, false, false );
		}
		#endregion
		#region 形状が変更されたら
		private void cmbClipStyle_SelectedIndexChanged( object sender, EventArgs e ) {
            if (bIsLoad) return;
			Region regionInvalidate = new Region();
			foreach ( ItiImage img in this.m_listitiImage ) {
                // The combo index is offset by 2. Item 0 maps to ItiKindShape value 2, so the item
                // order must follow the enum from there. The reverse mapping is in
                // tabShape_VisibleChanged.
                img.m_shapClip = (ItiKindShape)( this.cmbClipStyle.SelectedIndex + 2 );
                regionInvalidate.Union( img.ClipRegion() );
			}
			// The preview gets the same offset mapping so it redraws with the new clip.
			this.m_itiImageForDrawing.m_shapClip = (ItiKindShape)( this.cmbClipStyle.SelectedIndex + 2 );
			ItiApp.MainFrame.GetPictureBox().Invalidate( regionInvalidate );
			this.picture.Invalidate();
			UpdateControls();

			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}
		#endregion
		#region 画像の縦横比を保護するチェックボックスが変更されたら
		private void chkFixRate_CheckedChanged( object sender, EventArgs e ) {
            if (bIsLoad) return;
			Region regionInvalidate = new Region();
			foreach ( ItiImage img in this.m_listitiImage ) {
				// The aspect flag goes to every selected image and the preview alike.
				img.m_bFixRate = this.chkFixRate.Checked;
                regionInvalidate.Union( img.ClipRegion() );
			}
			this.m_itiImageForDrawing.m_bFixRate = this.chkFixRate.Checked;
			ItiApp.MainFrame.GetPictureBox().Invalidate( regionInvalidate );
			this.picture.Invalidate();

			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}
		#endregion
		#region 透過色を選択したとき
		/// <summary>
		/// Opens at the colour the label shows. On OK the label, every selected image and the
		/// preview take the new colour; Cancel changes nothing.
		/// </summary>
		private void labelTransColor_Click( object sender, EventArgs e ) {
			ColorDialog cdlg = new ColorDialog();
			cdlg.ShowHelp = true;
			cdlg.Color = this.labelTransColor.BackColor;

			// OKなら
			if ( cdlg.ShowDialog() == DialogResult.OK ) {
				this.labelTransColor.BackColor = cdlg.Color;

				Region regionInvalidate = new Region();
				foreach ( ItiImage img in this.m_listitiImage ) {
					img.m_colorTrans = this.labelTransColor.BackColor;
					regionInvalidate.Union( img.ClipRegion() );
				}
				this.m_itiImageForDrawing.m_colorTrans = this.labelTransColor.BackColor;
				ItiApp.MainFrame.GetPictureBox().Invalidate( regionInvalidate );
				this.picture.Invalidate();

				ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
				ItiApp.MainFrame.UpdateToolStrip();
			}
		}
		#endregion
		#region 画像から選択...を押したら
		private void btnSelectTransColor_Click( object sender, EventArgs e ) {
			// Reuses the ReviseBackImage dialog in pick-only mode on the first selected image's
			// bitmap. The picked colour is read back from its labelColor.
			ReviseBackImage dlg = new ReviseBackImage();

			dlg.pictureBox.Image = this.m_listitiImage[0].Image;
			dlg.bIsOnlyPickColor = true;

			dlg.labelColor.BackColor = this.labelTransColor.BackColor;
			dlg.Text = "透過色の選択";
			if ( dlg.ShowDialog() == DialogResult.OK ) {
				this.labelTransColor.BackColor = dlg.labelColor.BackColor;

				Region regionInvalidate = new Region();
				foreach ( ItiImage img in this.m_listitiImage ) {
					img.m_colorTrans = this.labelTransColor.BackColor;
                    regionInvalidate.Union( img.ClipRegion() );

				}
				this.m_itiImageForDrawing.m_colorTrans = this.labelTransColor.BackColor;
				ItiApp.MainFrame.GetPictureBox().Invalidate( regionInvalidate );
				this.picture.Invalidate();

				ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
				ItiApp.MainFrame.UpdateToolStrip();
			}
		}
		#endregion
		#region 星型N数がLostFocusされたらList更新
		/// <summary>
		/// Enter on an emptied star box puts the current Value back as text, so the box does not
		/// stay blank; LostFocus does the same.
		/// </summary>
		private void numStar_KeyUp( object sender, KeyEventArgs e ) {
			if( e.KeyCode == Keys.Return )
				if( this.numStar.Text == "" )
					this.numStar.Text = Convert.ToString( this.numStar.Value );
		}
		
		private void numStar_LostFocus( object sender, EventArgs e ) {
			if( ((Control) sender).Text == "" )
				((Control) sender).Text = Convert.ToString(  ((NumericUpDown) sender).Value  );
		}
		#endregion
		#region 選択したオブジェクトが画像だった場合のプロパティシートの項目を設定
		/// <summary>
		/// Runs on every show or hide and is also called directly to reload; hiding does nothing.
		/// </summary>
		private void tabShape_VisibleChanged( object sender, EventArgs e ) {
			try
			{
			  if ( this.tabShape.Visible ) {
				// bIsLoad stays set while the controls are filled, so their change handlers do not
				// write the shown values back to the images.
				this.bIsLoad = true;				
				this.m_listitiImage.Clear();
				foreach( ItiDrawObject itiObject in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj ) {
					if( itiObject is ItiImage ) {
						this.m_listitiImage.Add( (ItiImage) itiObject );
					}
				}
				// With no image in the selection nothing is filled.
				if( this.m_listitiImage.Count < 1 )
					return;
								
				// 透過色を設定する
                Boolean bIsSame = true;
                // Adjacent pairs are compared, so one difference anywhere marks the selection
                // mixed. For example, three images holding true, true, false stop at i = 2 and
                // show Indeterminate.
                for (int i = 1; i < this.m_listitiImage.Count; ++i)
                {
                    if (this.m_listitiImage[i - 1].m_bTransparent != this.m_listitiImage[i].m_bTransparent)
                    {
						bIsSame = false;
						break;
					}
				}
				if( bIsSame == true ) {
					this.chkTransparent.CheckState = ( this.m_listitiImage[0].m_bTransparent == true ) ? CheckState.Checked : CheckState.Unchecked;
				}
				else {
					this.chkTransparent.CheckState = CheckState.Indeterminate;
				}
				// The preview always takes the first image's value, even for a mixed selection.
				this.m_itiImageForDrawing.m_bTransparent = this.m_listitiImage[0].m_bTransparent;

				// 透過色の設定
                bIsSame = true;
                for (int i = 1; i < this.m_listitiImage.Count; ++i)
                {
                    if (this.m_listitiImage[i - 1].m_colorTrans != this.m_listitiImage[i].m_colorTrans)
                    {
						bIsSame = false;
						break;
					}
				}
				if( bIsSame == true ) {
					this.labelTransColor.BackColor = this.m_listitiImage[0].m_colorTrans;
				}
				else {
					// A mixed colour shows as the plain control colour.
					this.labelTransColor.BackColor = System.Drawing.Color.FromKnownColor(  System.Drawing.KnownColor.Control );
				}
				this.m_itiImageForDrawing.m_colorTrans = this.m_listitiImage[0].m_colorTrans;

				// 形状
                bIsSame = true;
                for (int i = 1; i < this.m_listitiImage.Count; ++i)
                {
                    if (this.m_listitiImage[i - 1].m_shapClip != this.m_listitiImage[i].m_shapClip)
                    {
						bIsSame = false;
						break;
					}
				}
                if (bIsSame ==true)
                {
                    // Reverses the +2 offset; a selected index of -1 leaves the combo empty for
                    // mixed shapes.
                    this.cmbClipStyle.SelectedIndex = (int)this.m_listitiImage[0].m_shapClip - 2;
                }
				else {
					this.cmbClipStyle.SelectedIndex = -1;
				}
				this.m_itiImageForDrawing.m_shapClip = this.m_listitiImage[0].m_shapClip;

				// 星型N数
                bIsSame = true;
                for (int i = 1; i < this.m_listitiImage.Count; ++i)
                {
                    if (this.m_listitiImage[i - 1].m_nNumStar != this.m_listitiImage[i].m_nNumStar)
                    {
						bIsSame = false;
						break;
					}
				}
				// The shown count is clamped into the control's range, so a stored 3 shows as 5,
				// the minimum. A mixed count leaves the box blank.
				if( bIsSame == true )
					this.numStar.Text = Convert.ToString(  Math.Max( numStar.Minimum, Math.Min( this.m_listitiImage[0].m_nNumStar, numStar.Maximum ) )  );
				else
					this.numStar.Text = "";
				this.m_itiImageForDrawing.m_nNumStar = this.m_listitiImage[0].m_nNumStar;

				// 画像の縦横比を固定にするか
                bIsSame = true;
                for (int i = 1; i < this.m_listitiImage.Count; ++i)
                {
                    if (this.m_listitiImage[i - 1].m_bFixRate != this.m_listitiImage[i].m_bFixRate)
                    {
						bIsSame = false;
						break;
					}
				}
				if( bIsSame == true )
					this.chkFixRate.CheckState = ( this.m_listitiImage[0].m_bFixRate == true ) ? CheckState.Checked : CheckState.Unchecked;
				else
					this.chkFixRate.CheckState = CheckState.Indeterminate;
				this.m_itiImageForDrawing.m_bFixRate = this.m_listitiImage[0].m_bFixRate;

                
				// プレビュー表示用
				if ( this.m_itiImageForDrawing.Image != null )
					this.m_itiImageForDrawing.Image.Dispose();
				// The preview owns a clone, so disposing it never touches the document image.
				this.m_itiImageForDrawing.Image = (Bitmap) this.m_listitiImage[0].Image.Clone();
				// Size info is loaded before bIsLoad is cleared, so filling the position and size
				// boxes triggers no writes.
				LoadSizeInfo();
				this.bIsLoad = false;
				this.picture.Invalidate();
				this.UpdateControls(); //  Enableとかの制御
			  }
            }
            catch (Exception se)
            {
               // Any failure is logged and bIsLoad cleared, so later edits are not ignored.
               ItiApp.WriteBJYLogFile(se.Message);
               this.bIsLoad = false;
            }
		}
		#endregion

		/// <summary>
		/// Fills the second tab from every selected object, images or not. Each box shows the first
		/// object's value where all objects agree.
		/// </summary>
		private void LoadSizeInfo()
		{
			// All four unit labels show the text for the document's current unit.
			this.lblUnitX.Text = this.lblUnitY.Text = this.lblUnitWidth.Text = this.lblUnitHeight.Text = ItiDocument.m_arrayUnitTxt[(int)ItiApp.MainFrame.m_itiDoc.m_enumUnit];
			List<ItiDrawObject> m_listObj = ItiApp.MainFrame.m_itiObjView.m_listSelectedObj;
			RectangleF rectF = m_listObj[0].Region;

			// The converted size is parked in rectF.Location and moved into rectF.Size. Location
			// is then overwritten with the converted position, so rectF ends as the first object's
			// region in current units.
			PointF pTmp = ItiDocument.GetValueInCurrentUnit( rectF.Size.ToPointF(), true );
			rectF.Location = pTmp;
			rectF.Size = new SizeF(rectF.X, rectF.Y);

			pTmp = ItiDocument.GetValueInCurrentUnit( m_listObj[0].Region.Location, true );
			rectF.Location = pTmp;
			this.szOldSize = rectF.Size;
            bool bIsSame = true;

			// These loops keep going after a mismatch. The result is the same: mixed as soon as
			// one neighbouring pair differs.
			for (int i = 1; i < m_listObj.Count; ++i)
			{
				if (m_listObj[i - 1].SetLockRegion != m_listObj[i].SetLockRegion)
				{
					bIsSame = false;
				}
			}
			if (bIsSame == true)
			{
				checkLockLocationSize.CheckState = (m_listObj[0].SetLockRegion == true) ? CheckState.Checked : CheckState.Unchecked;
			}
			else
			{
				checkLockLocationSize.CheckState = CheckState.Indeterminate;
			}

			bIsSame = true;
			for (int i = 1; i < m_listObj.Count; ++i)
			{
				if (m_listObj[i - 1].Region.X != m_listObj[i].Region.X)
				{
					bIsSame = false;
				}
			}
			if (bIsSame == true)
			{
				// A blank X or Y box is not parsed by SetChangedToObject, so each object keeps its
				// own coordinate on that axis.
				numericX.Text = rectF.X.ToString();
			}
			else
			{
				numericX.Text = "";
			}

			bIsSame = true;
			for (int i = 1; i < m_listObj.Count; ++i)
			{
				if (m_listObj[i - 1].Region.Y != m_listObj[i].Region.Y)
				{
					bIsSame = false;
				}
			}
			if (bIsSame == true)
			{
				numericY.Text = Convert.ToString( rectF.Y );
			}
			else
			{
				numericY.Text = "";
			}

			bIsSame = true;
			for (int i = 1; i < m_listObj.Count; ++i)
			{
				if (m_listObj[i - 1].SetLockRate != m_listObj[i].SetLockRate)
				{
					bIsSame = false;
				}
			}
			if (bIsSame == true)
			{
				checkMatainRate.CheckState = (m_listObj[0].SetLockRate == true) ? CheckState.Checked : CheckState.Unchecked;
			}
			else
			{
				checkMatainRate.CheckState = CheckState.Indeterminate;
			}
			
			bIsSame = true;
			for (int i = 1; i < m_listObj.Count; ++i)
			{
				// Widths compare as lengths for lines. A shape shows its ShapeSize width, or its
				// length, converted to current units; any other object shows the converted region
				// width. A line spanning 30 by 40 shows 50 before conversion.
				if (LengthIfLine(m_listObj[i - 1], m_listObj[i - 1].Region.Width) != LengthIfLine(m_listObj[i], m_listObj[i].Region.Width))
				{
					bIsSame = false;
				}
			}
			if (bIsSame == true)
			{
                numericWidth.Text = Convert.ToString(((m_listObj[0] is ItiShape) ? ItiDocument.GetValueInCurrentUnit( new PointF(LengthIfLine(m_listObj[0], ((ItiShape)m_listObj[0]).ShapeSize.Width), 0), true ).X : rectF.Width));
			}
			else
			{
				numericWidth.Text = "";
			}

			bIsSame = true;
			for (int i = 1; i < m_listObj.Count; ++i)
			{
                // Heights compare ShapeSize height for shapes and region height otherwise.
                if (((m_listObj[i - 1] is ItiShape) ? ((ItiShape)m_listObj[i - 1]).ShapeSize.Height : m_listObj[i-1].Region.Height) != ((m_listObj[i] is ItiShape) ? ((ItiShape)m_listObj[i]).ShapeSize.Height : m_listObj[i].Region.Height))
				{
					bIsSame = false;
				}
			}
			if (bIsSame == true)
			{
                numericHeight.Text = Convert.ToString((m_listObj[0] is ItiShape) ? ItiDocument.GetValueInCurrentUnit( ((ItiShape)m_listObj[0]).ShapeSize.ToPointF(), true ).Y : rectF.Height );
			}
			else
			{
				numericHeight.Text = "";
			}
            // szOldSize ends as the first object's raw region size, the base the width and height
            // handlers scale from.
            szOldSize = m_listObj[0].Region.Size;
			UpdateControls();
		}

		/// <summary>
		/// A line's length, which its width box shows and SetChangedToObject writes; fWidth for any
		/// other object.
		/// </summary>
		private static float LengthIfLine(ItiDrawObject obj, float fWidth)
		{
			// The length is the region's diagonal, so a negative side still gives a positive
			// value: -30 by 40 gives 50.
			if (obj is ItiShape && ((ItiShape)obj).m_shape == ItiKindShape.line)
				return Convert.ToSingle(Math.Sqrt(Math.Pow(obj.Region.Width, 2) + Math.Pow(obj.Region.Height, 2)));
			return fWidth;
		}
		/// <summary>
		/// Paint is where the main frame's flags are checked. ReloadProperty triggers a full
		/// reload, and ModifiedProperty only a size refresh. Each flag is cleared before the work,
		/// so the next paint does not repeat it.
		/// </summary>
		private void tabPage1_Paint(object sender, PaintEventArgs e)
		{
			if (ItiApp.MainFrame.ReloadProperty == true)
			{
				ItiApp.MainFrame.ReloadProperty = false;
				this.tabShape_VisibleChanged( sender, e );
			}
			
			// After a reload this tab still checks ModifiedProperty, whereas tabPage2_Paint
			// returns.
			if (ItiApp.MainFrame.ModifiedProperty == false)
			{
				return;
			}

			ItiApp.MainFrame.ModifiedProperty = false;
            LoadSizeInfo();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds both tabs and wires every handler in this class. The star count box starts at its
		/// minimum of 5, and the position and size boxes are plain text boxes screened by the
		/// KeyDown filter.
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.GroupBox groupBox2;
			System.Windows.Forms.Label label2;
			this.btnSelectTransColor = new System.Windows.Forms.Button();
			this.labelTransColor = new System.Windows.Forms.Label();
			this.chkTransparent = new System.Windows.Forms.CheckBox();
			this.numStar = new System.Windows.Forms.NumericUpDown();
			this.cmbClipStyle = new System.Windows.Forms.ComboBox();
			this.tabShape = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.chkFixRate = new System.Windows.Forms.CheckBox();
			this.picture = new System.Windows.Forms.PictureBox();
			this.btnChangeImage = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.checkLockLocationSize = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.checkMatainRate = new System.Windows.Forms.CheckBox();
			this.numericWidth = new System.Windows.Forms.TextBox();
			this.numericHeight = new System.Windows.Forms.TextBox();
			this.lblUnitHeight = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblUnitWidth = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.numericY = new System.Windows.Forms.TextBox();
			this.numericX = new System.Windows.Forms.TextBox();
			this.lblUnitX = new System.Windows.Forms.Label();
			this.lblUnitY = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			groupBox1 = new System.Windows.Forms.GroupBox();
			groupBox2 = new System.Windows.Forms.GroupBox();
			label2 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numStar)).BeginInit();
			this.tabShape.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.btnSelectTransColor);
			groupBox1.Controls.Add(this.labelTransColor);
			groupBox1.Controls.Add(this.chkTransparent);
			groupBox1.Location = new System.Drawing.Point(182, 86);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(323, 51);
			groupBox1.TabIndex = 4;
			groupBox1.TabStop = false;
			groupBox1.Text = "透過色設定";
			// 
			// btnSelectTransColor
			// 
			this.btnSelectTransColor.AutoSize = true;
			this.btnSelectTransColor.Location = new System.Drawing.Point(225, 16);
			this.btnSelectTransColor.Name = "btnSelectTransColor";
			this.btnSelectTransColor.Size = new System.Drawing.Size(92, 23);
			this.btnSelectTransColor.TabIndex = 2;
			this.btnSelectTransColor.Text = "画像から選択...";
			this.btnSelectTransColor.UseVisualStyleBackColor = true;
			this.btnSelectTransColor.Click += new System.EventHandler(this.btnSelectTransColor_Click);
			// 
			// labelTransColor
			// 
			this.labelTransColor.BackColor = System.Drawing.SystemColors.Window;
			this.labelTransColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelTransColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelTransColor.Location = new System.Drawing.Point(144, 16);
			this.labelTransColor.Name = "labelTransColor";
			this.labelTransColor.Size = new System.Drawing.Size(69, 23);
			this.labelTransColor.TabIndex = 1;
			this.labelTransColor.Click += new System.EventHandler(this.labelTransColor_Click);
			// 
			// chkTransparent
			// 
			this.chkTransparent.AutoSize = true;
			this.chkTransparent.Location = new System.Drawing.Point(13, 19);
			this.chkTransparent.Name = "chkTransparent";
			this.chkTransparent.Size = new System.Drawing.Size(114, 17);
			this.chkTransparent.TabIndex = 0;
			this.chkTransparent.Text = "透過色を設定する";
			this.chkTransparent.UseVisualStyleBackColor = true;
			this.chkTransparent.CheckedChanged += new System.EventHandler(this.chkTransparent_CheckedChanged);
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.numStar);
			groupBox2.Controls.Add(label2);
			groupBox2.Controls.Add(this.cmbClipStyle);
			groupBox2.Location = new System.Drawing.Point(182, 35);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(323, 47);
			groupBox2.TabIndex = 3;
			groupBox2.TabStop = false;
			groupBox2.Text = "形状";
			// 
			// numStar
			// 
			this.numStar.Location = new System.Drawing.Point(181, 20);
			this.numStar.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
			this.numStar.Name = "numStar";
			this.numStar.Size = new System.Drawing.Size(46, 20);
			this.numStar.TabIndex = 2;
			this.numStar.Value = new decimal(new int[] { 5, 0, 0, 0 });
			this.numStar.ValueChanged += new System.EventHandler(this.numStar_ValueChanged);
			this.numStar.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numStar_KeyUp);
			this.numStar.LostFocus += new System.EventHandler(this.numStar_LostFocus);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(141, 24);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(37, 13);
			label2.TabIndex = 1;
			label2.Text = "角数 :";
			// 
			// cmbClipStyle
			// 
			this.cmbClipStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbClipStyle.FormattingEnabled = true;
			this.cmbClipStyle.Items.AddRange(new object[] {
				"なし",
				"楕円",
				"丸い四角形",
				"星形",
				"ひし形",
				"ﾊｰﾄ形"});
			this.cmbClipStyle.Location = new System.Drawing.Point(13, 20);
			this.cmbClipStyle.Name = "cmbClipStyle";
			this.cmbClipStyle.Size = new System.Drawing.Size(86, 21);
			this.cmbClipStyle.TabIndex = 0;
			this.cmbClipStyle.SelectedIndexChanged += new System.EventHandler(this.cmbClipStyle_SelectedIndexChanged);
			// 
			// tabShape
			// 
			this.tabShape.Controls.Add(this.tabPage1);
			this.tabShape.Controls.Add(this.tabPage2);
			this.tabShape.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabShape.Location = new System.Drawing.Point(0, 0);
			this.tabShape.Name = "tabShape";
			this.tabShape.SelectedIndex = 0;
			this.tabShape.Size = new System.Drawing.Size(604, 166);
			this.tabShape.TabIndex = 1;
			this.tabShape.VisibleChanged += new System.EventHandler(this.tabShape_VisibleChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.chkFixRate);
			this.tabPage1.Controls.Add(this.picture);
			this.tabPage1.Controls.Add(this.btnChangeImage);
			this.tabPage1.Controls.Add(groupBox1);
			this.tabPage1.Controls.Add(groupBox2);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(596, 140);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "画像";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.tabPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage1_Paint);
			// 
			// chkFixRate
			// 
			this.chkFixRate.AutoSize = true;
			this.chkFixRate.Location = new System.Drawing.Point(314, 9);
			this.chkFixRate.Name = "chkFixRate";
			this.chkFixRate.Size = new System.Drawing.Size(148, 17);
			this.chkFixRate.TabIndex = 2;
			this.chkFixRate.Text = "画像の縦横比を保護する";
			this.chkFixRate.UseVisualStyleBackColor = true;
			this.chkFixRate.CheckedChanged += new System.EventHandler(this.chkFixRate_CheckedChanged);
			// 
			// picture
			// 
			this.picture.BackColor = System.Drawing.SystemColors.ControlDark;
			this.picture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.picture.Location = new System.Drawing.Point(8, 6);
			this.picture.Name = "picture";
			this.picture.Size = new System.Drawing.Size(156, 131);
			this.picture.TabIndex = 6;
			this.picture.TabStop = false;
			this.picture.Paint += new System.Windows.Forms.PaintEventHandler(this.picture_Paint);
			// 
			// btnChangeImage
			// 
			this.btnChangeImage.Location = new System.Drawing.Point(182, 6);
			this.btnChangeImage.Name = "btnChangeImage";
			this.btnChangeImage.Size = new System.Drawing.Size(110, 23);
			this.btnChangeImage.TabIndex = 1;
			this.btnChangeImage.Text = "画像変更する...";
			this.btnChangeImage.UseVisualStyleBackColor = true;
			this.btnChangeImage.Click += new System.EventHandler(this.btnChangeImage_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.checkLockLocationSize);
			this.tabPage2.Controls.Add(this.groupBox5);
			this.tabPage2.Controls.Add(this.groupBox6);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(596, 140);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "位置とサイズ";
			this.tabPage2.UseVisualStyleBackColor = true;
			this.tabPage2.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage2_Paint);
			// 
			// checkLockLocationSize
			// 
			this.checkLockLocationSize.AutoSize = true;
			this.checkLockLocationSize.Location = new System.Drawing.Point(400, 23);
			this.checkLockLocationSize.Name = "checkLockLocationSize";
			this.checkLockLocationSize.Size = new System.Drawing.Size(129, 17);
			this.checkLockLocationSize.TabIndex = 2;
			this.checkLockLocationSize.Text = "オブジェクトを固定する";
			this.checkLockLocationSize.UseVisualStyleBackColor = true;
			this.checkLockLocationSize.CheckedChanged += new System.EventHandler(this.checkLockLocationSize_CheckedChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.checkMatainRate);
			this.groupBox5.Controls.Add(this.numericWidth);
			this.groupBox5.Controls.Add(this.numericHeight);
			this.groupBox5.Controls.Add(this.lblUnitHeight);
			this.groupBox5.Controls.Add(this.label4);
			this.groupBox5.Controls.Add(this.lblUnitWidth);
			this.groupBox5.Controls.Add(this.label8);
			this.groupBox5.Location = new System.Drawing.Point(8, 64);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(375, 71);
			this.groupBox5.TabIndex = 1;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "オブジェクトのサイズ";
			// 
			// checkMatainRate
			// 
			this.checkMatainRate.AutoSize = true;
			this.checkMatainRate.Location = new System.Drawing.Point(10, 48);
			this.checkMatainRate.Name = "checkMatainRate";
			this.checkMatainRate.Size = new System.Drawing.Size(114, 17);
			this.checkMatainRate.TabIndex = 6;
			this.checkMatainRate.Text = "縦横比を保護する";
			this.checkMatainRate.UseVisualStyleBackColor = true;
			this.checkMatainRate.CheckedChanged += new System.EventHandler(this.checkMatainRate_CheckedChanged);
			// 
			// numericWidth
			// 
			this.numericWidth.Location = new System.Drawing.Point(62, 19);
			this.numericWidth.Name = "numericWidth";
			this.numericWidth.Size = new System.Drawing.Size(49, 20);
			this.numericWidth.TabIndex = 1;
			this.numericWidth.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
			this.numericWidth.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
			this.numericWidth.TextChanged += new System.EventHandler(this.numericWidth_TextChanged);
			this.numericWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
			// 
			// numericHeight
			// 
			this.numericHeight.Location = new System.Drawing.Point(242, 19);
			this.numericHeight.Name = "numericHeight";
			this.numericHeight.Size = new System.Drawing.Size(49, 20);
			this.numericHeight.TabIndex = 4;
			this.numericHeight.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
			this.numericHeight.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
			this.numericHeight.TextChanged += new System.EventHandler(this.numericHeight_TextChanged);
			this.numericHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
			// 
			// lblUnitHeight
			// 
			this.lblUnitHeight.AutoSize = true;
			this.lblUnitHeight.Location = new System.Drawing.Point(297, 23);
			this.lblUnitHeight.Name = "lblUnitHeight";
			this.lblUnitHeight.Size = new System.Drawing.Size(35, 13);
			this.lblUnitHeight.TabIndex = 5;
			this.lblUnitHeight.Text = "label7";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(203, 23);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(33, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "高さ：";
			// 
			// lblUnitWidth
			// 
			this.lblUnitWidth.AutoSize = true;
			this.lblUnitWidth.Location = new System.Drawing.Point(117, 23);
			this.lblUnitWidth.Name = "lblUnitWidth";
			this.lblUnitWidth.Size = new System.Drawing.Size(35, 13);
			this.lblUnitWidth.TabIndex = 2;
			this.lblUnitWidth.Text = "label7";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(31, 22);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(25, 13);
			this.label8.TabIndex = 0;
			this.label8.Text = "幅：";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.numericY);
			this.groupBox6.Controls.Add(this.numericX);
			this.groupBox6.Controls.Add(this.lblUnitX);
			this.groupBox6.Controls.Add(this.lblUnitY);
			this.groupBox6.Controls.Add(this.label11);
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Location = new System.Drawing.Point(8, 6);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(375, 53);
			this.groupBox6.TabIndex = 0;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "オブジェクトの位置";
			// 
			// numericY
			// 
			this.numericY.Location = new System.Drawing.Point(242, 21);
			this.numericY.Name = "numericY";
			this.numericY.Size = new System.Drawing.Size(49, 20);
			this.numericY.TabIndex = 4;
			this.numericY.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
			this.numericY.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
			this.numericY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
			// 
			// numericX
			// 
			this.numericX.Location = new System.Drawing.Point(62, 20);
			this.numericX.Name = "numericX";
			this.numericX.Size = new System.Drawing.Size(49, 20);
			this.numericX.TabIndex = 1;
			this.numericX.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
			this.numericX.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
			this.numericX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
			// 
			// lblUnitX
			// 
			this.lblUnitX.AutoSize = true;
			this.lblUnitX.Location = new System.Drawing.Point(117, 24);
			this.lblUnitX.Name = "lblUnitX";
			this.lblUnitX.Size = new System.Drawing.Size(35, 13);
			this.lblUnitX.TabIndex = 2;
			this.lblUnitX.Text = "label7";
			// 
			// lblUnitY
			// 
			this.lblUnitY.AutoSize = true;
			this.lblUnitY.Location = new System.Drawing.Point(297, 24);
			this.lblUnitY.Name = "lblUnitY";
			this.lblUnitY.Size = new System.Drawing.Size(35, 13);
			this.lblUnitY.TabIndex = 5;
			this.lblUnitY.Text = "label7";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(187, 24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(49, 13);
			this.label11.TabIndex = 3;
			this.label11.Text = "縦位置：";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(7, 24);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(49, 13);
			this.label14.TabIndex = 0;
			this.label14.Text = "横位置：";
			// 
			// ItiPrpImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(604, 166);
			this.Controls.Add(this.tabShape);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ItiPrpImage";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "画像";
			this.Load += new System.EventHandler(this.ItiPrpImage_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numStar)).EndInit();
			this.tabShape.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.ResumeLayout(false);
		}

        /// <summary>
        /// Toggling the lock counts as a position edit. SetChangedToObject stores the lock on each
        /// object and also applies whatever the position boxes hold.
        /// </summary>
        private void checkLockLocationSize_CheckedChanged(object sender, EventArgs e)
		{
			if (bIsLoad == true)
			{
				return;
			}

			bModifiedLocation = true;
			this.UpdateControls();

			SetChangedToObject();
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		/// <summary>
		/// Applies the current boxes and the new aspect state through SetChangedToObject. Position
		/// is left alone because bModifiedLocation is not set here.
		/// </summary>
		private void checkMatainRate_CheckedChanged(object sender, EventArgs e)
		{
			if (bIsLoad == true)
			{
				return;
			}

			this.UpdateControls();

			SetChangedToObject();
			ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
			ItiApp.MainFrame.UpdateToolStrip();
		}

		private void numericLocationSize_KeyDown(object sender, KeyEventArgs e)
		{
			// Passes digits, Backspace, Delete, period, arrows, Home, End and any key pressed with
			// Shift alone; all other keys, Enter and minus included, are suppressed. KeyData
			// carries modifiers, so a digit with Ctrl fails the digit ranges.
			if ((e.KeyData >= Keys.D0 && e.KeyData <= Keys.D9) ||		//上段キー数値
				(e.KeyData >= Keys.NumPad0 && e.KeyData <= Keys.NumPad9) ||		//テンキー数値
				e.KeyData == Keys.Back || e.KeyData == Keys.Delete ||	//Backspace, Delete
				e.KeyData == Keys.OemPeriod ||							//.
				e.KeyData == Keys.Left || e.KeyData == Keys.Right ||	//矢印キー
				e.KeyData == Keys.End || e.KeyData == Keys.Decimal ||	//End, .
				e.KeyData == Keys.Home || e.Modifiers == Keys.Shift	)	//Home, Shift
			{
			}
			else
			{
				e.Handled = e.SuppressKeyPress = true;
			}

			// Enter is acted on here even though its key press was suppressed above, because this
			// test reads KeyCode.
			if (e.KeyCode == Keys.Return)
			{
				// An empty box is refilled with its remembered value instead of being applied. The
				// final else covers numericWidth.
				if (((Control)sender).Text == "")
				{
					if (((Control)sender).Name == "numericX")
					{
						((Control)sender).Text = (fPrevX == -100000f) ? "" : Convert.ToString(fPrevX);
					}
					else if (((Control)sender).Name == "numericY")
					{
						((Control)sender).Text = (fPrevY == -100000f) ? "" : Convert.ToString(fPrevY);
					}
					else if (((Control)sender).Name == "numericHeight")
					{
						((Control)sender).Text = (fPrevHeight == -100000f) ? "" : Convert.ToString(fPrevHeight);
					}
					else
					{
						((Control)sender).Text = (fPrevWidth == -100000f) ? "" : Convert.ToString(fPrevWidth);
					}

					return;
				}

				// Records the committed text as the new remembered value first, so a box emptied
				// later restores to it.
				this.numericLocationSize_GotFocus(sender, new EventArgs());
				bModifiedLocation = true;
				SetChangedToObject();
				ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
				ItiApp.MainFrame.UpdateToolStrip();
			}
		}

		private void numericLocationSize_GotFocus(object sender, EventArgs e)
		{
			try
			{
				// Remembers the value by control name, and any name but the first three counts as
				// numericHeight. Text that does not parse as a float stores the marker instead.
				if (((Control)sender).Name == "numericX")
				{
					this.fPrevX = Convert.ToSingle(((Control)sender).Text);
				}else if (((Control)sender).Name == "numericY")
				{
					this.fPrevY = Convert.ToSingle(((Control)sender).Text);
				}else if (((Control)sender).Name == "numericWidth")
				{
					this.fPrevWidth = Convert.ToSingle(((Control)sender).Text);
				}
				else
				{
					this.fPrevHeight = Convert.ToSingle(((Control)sender).Text);
				}
			}
			catch
			{	//ダメだったら
				if (((Control)sender).Name == "numericX")
				{
					this.fPrevX = -100000f;
				}else if (((Control)sender).Name == "numericY")
				{
					this.fPrevY = -100000f;
				}else if (((Control)sender).Name == "numericWidth")
				{
					this.fPrevWidth = -100000f;
				}
				else
				{
					this.fPrevHeight = -100000f;
				}
			}
		}

		private void numericLocationSize_LostFocus(object sender, EventArgs e)
		{
			// Leaving an empty box restores its remembered value, or leaves it empty when the
			// marker was stored.
			if (((Control)sender).Text == "")
			{
				if (((Control)sender).Name == "numericX")
				{
					((Control)sender).Text = (fPrevX == -100000f) ? "" : Convert.ToString(fPrevX);
				}else if (((Control)sender).Name == "numericY")
				{
					((Control)sender).Text = (fPrevY == -100000f) ? "" : Convert.ToString(fPrevY);
				}else if (((Control)sender).Name == "numericHeight")
				{
					((Control)sender).Text = (fPrevHeight == -100000f) ? "" : Convert.ToString(fPrevHeight);
				}
				else
				{
					((Control)sender).Text = (fPrevWidth == -100000f) ? "" : Convert.ToString(fPrevWidth);
				}
			}
		}

		/// <summary>
		/// With the aspect box on, a typed width rescales the height from szOldSize: a 200 by 100
		/// base and a typed width of 50 give a height of 25. With the box off, the typed pair
		/// becomes the new base, and unparseable text is ignored.
		/// </summary>
		private void numericWidth_TextChanged(object sender, EventArgs e)
		{
			if (bIsLoad == true)
			{
				return;
			}
			
			try
			{
				float fTemp = Convert.ToSingle(numericWidth.Text);

				if (checkMatainRate.Checked)
				{
					// bIsLoad is raised around this write so numericHeight_TextChanged does not
					// answer back.
					bIsLoad = true;
					numericHeight.Text = Convert.ToString((this.szOldSize.Height / this.szOldSize.Width) * fTemp);
					bIsLoad = false;
				}
				else
				{
					this.szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text)
											 , Convert.ToSingle(numericHeight.Text));
				}
			}
			catch
			{
			}

			UpdateControls();
		}

		/// <summary>
		/// Mirror of the width handler: a 200 by 100 base and a typed height of 50 give a width of
		/// 100.
		/// </summary>
		private void numericHeight_TextChanged(object sender, EventArgs e)
		{
			if (bIsLoad == true)
			{
				return;
			}
			
			try
			{
				float fTemp = Convert.ToSingle(numericHeight.Text);

				if (checkMatainRate.Checked)
				{
					bIsLoad = true;
					numericWidth.Text = Convert.ToString((this.szOldSize.Width / this.szOldSize.Height) * fTemp);
					bIsLoad = false;
				}
				else
				{
					this.szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text)
											 , Convert.ToSingle(numericHeight.Text));
				}
			}
			catch
			{
			}

			UpdateControls();
		}

		private void tabPage2_Paint(object sender, PaintEventArgs e)
		{
			// Same flag check as tabPage1_Paint, except that a reload ends the handler without
			// checking ModifiedProperty.
			if (ItiApp.MainFrame.ReloadProperty == true)
			{
				ItiApp.MainFrame.ReloadProperty = false;
				this.tabShape_VisibleChanged( sender, e );
				
				return;
			}
			
			if (ItiApp.MainFrame.ModifiedProperty == false)
			{
				return;
			}

			ItiApp.MainFrame.ModifiedProperty = false;
			LoadSizeInfo();
		}

		/// <summary>
		/// Reads all four boxes, caps each parsed value at ItiCmmProp.fMaxPosition and converts it
		/// to pixels. It then takes an undo snapshot and writes to every selected object.
		/// </summary>
		private void SetChangedToObject()
		{
			try
			{
				//--- 位置
				PointF pTmp = new PointF();
				float fTemp;
				bool bSetX = false;
				bool bSetY = false;

				// A box that does not parse leaves its coordinate at 0 and its bSetX or bSetY
				// false, so each object keeps its own value on that axis.
				if (float.TryParse(this.numericX.Text, out fTemp) == true)
				{
					if (fTemp > ItiCmmProp.fMaxPosition)
					{
						fTemp = ItiCmmProp.fMaxPosition;
					}
					bSetX = true;
					pTmp.X = fTemp;
				}

				if (float.TryParse(this.numericY.Text, out fTemp) == true)
				{
					if (fTemp > ItiCmmProp.fMaxPosition)
					{
						fTemp = ItiCmmProp.fMaxPosition;
					}
					bSetY = true;
					pTmp.Y = fTemp;
				}

				// Position and size are converted from the current unit to pixels separately.
				pTmp = ItiDocument.GetValueInPixel(pTmp);

				//--- 大きさ
				PointF pointTmp = new PointF();

				// An unparsed or zero size stays below the 0.01 threshold used below, which keeps
				// the object's own width or height.
				if (float.TryParse(this.numericWidth.Text, out fTemp) == true)
				{
					if (fTemp > ItiCmmProp.fMaxPosition)
					{
						fTemp = ItiCmmProp.fMaxPosition;
					}
					pointTmp.X = fTemp;
				}
				if (float.TryParse(this.numericHeight.Text, out fTemp) == true)
				{
					if (fTemp > ItiCmmProp.fMaxPosition)
					{
						fTemp = ItiCmmProp.fMaxPosition;
					}
					pointTmp.Y = fTemp;
				}
				
				pointTmp = ItiDocument.GetValueInPixel(pointTmp);
				
				SizeF bSz = new SizeF(pointTmp.X, pointTmp.Y);

				//> UnDoRedoのため
				ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

				//> 位置とサイズ
				if (bModifiedLocation == true)
				{
					// Runs only after a lock toggle or Enter in a box.
					foreach (ItiDrawObject obj in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
					{
						// 位置
						obj.SetLockRegion = this.checkLockLocationSize.Checked;

						// For a line, the entered X and Y position its start point, the one
						// LoadSizeInfo shows.
						if (obj is ItiShape && ((ItiShape)obj).m_shape == ItiKindShape.line)
						{
							obj.Region = new RectangleF(new PointF((bSetX) ? pTmp.X : obj.Region.X,
																	(bSetY) ? pTmp.Y : 
																			  obj.Region.Y),
														obj.Region.Size);
						}
						else
						{
							obj.Region = new RectangleF(new PointF((bSetX) ? pTmp.X : obj.Region.X,
																	(bSetY) ? pTmp.Y : 
																			  obj.Region.Y),
														obj.Region.Size);
						}
					}
				}

				//--- 大きさ
				foreach (ItiDrawObject obj in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
				{
					// チェックボックス (Indeterminate, for mixed states, keeps each object's own)
					if (checkMatainRate.CheckState != CheckState.Indeterminate)
						obj.SetLockRate = checkMatainRate.Checked;
					
					// A line is resized along its own direction. The width box is taken as its new
					// length, and the height box is unused.
					if (obj is ItiShape && ((ItiShape)obj).m_shape == ItiKindShape.line)
					{
						// 線
						RectangleF bf = obj.Region;
						float fLen = Convert.ToSingle( Math.Sqrt( Math.Pow(bf.Width, 2) + Math.Pow(bf.Height, 2) ) );
						// A typed length equal to the current length leaves the line untouched.
						if (fLen == bSz.Width)
						{
							continue;
						}
						
						// The angle comes out in 0..π, and the sign of the height is kept
						// separately. For the 30 by 40 line at length 100, dx is 60 and dy is 80.
						// The start point, which the position boxes show, stays fixed.
						double angle = Math.Acos(bf.Width / Math.Sqrt( Math.Pow(bf.Width, 2) + Math.Pow(bf.Height, 2) ));
						float fDx = Convert.ToSingle(Math.Cos(angle) * bSz.Width);
						float fDy = Convert.ToSingle(Math.Sin(angle) * bSz.Width);
						
						// A length of 0.01 or less keeps the line's current width and height.
						obj.Region = new RectangleF(new PointF(bf.Location.X,
														bf.Location.Y),
							new SizeF((bSz.Width > 0.01) ? fDx : bf.Width,
								(bSz.Width > 0.01) ? ((bf.Height > 0)? fDy : -fDy) : bf.Height));
					}
					else if (obj is ItiShape)	//オートシェープならサイズそのものを変更
					{
						((ItiShape)obj).ShapeSize = new SizeF(	(bSz.Width > 0.01) ? bSz.Width : ((ItiShape)obj).ShapeSize.Width,
												(bSz.Height > 0.01) ? bSz.Height : ((ItiShape)obj).ShapeSize.Height);
					}
					else
					{
						// Other objects are resized from their current top-left corner.
						obj.Region = new RectangleF( obj.Region.Location,
													new SizeF((bSz.Width > 0.01) ? bSz.Width : obj.Region.Width, 
																(bSz.Height > 0.01) ? bSz.Height : obj.Region.Height));
					}

					//グループだったらグループのリサイズ
					if (obj.m_bIsGroupMember == true && obj.m_itiGroupParent != null)
					{
						// m_bChildResize is raised only around the recomputation of the parent
						// region from its members' regions.
						ItiGroup grpParent = obj.m_itiGroupParent as ItiGroup;
						//子Object(サイズ微妙に変わるもの)リサイズ用特殊処理ON
						grpParent.m_bChildResize = true;
						grpParent.Region = ItiApp.MainFrame.m_itiObjView.CalcGroupRegion(grpParent.m_listGroupObject);
						grpParent.m_bChildResize = false;
					}
				}
				
				// The flag is cleared so that a later size-only apply does not move the objects.
				bModifiedLocation = false;
				ItiApp.MainFrame.GetPictureBox().Invalidate();
			}
			catch( Exception exc ) {
				// Failures are logged, not shown. Changes made before the failure stay applied.
				ItiApp.WriteBJYLogFile( exc.ToString() );
			}
		}
   }
}
