/*
 * Shows a file browser, previews the chosen image or a chosen PDF page, and hands back a copy of
 * the preview scaled to a chosen dpi on a white background. A selection in the browser reaches
 * Open_SelectedFileChanged, which calls LoadImage. For a PDF, LoadImage sets up the extractor and
 * calls btnPreview_Click. That handler writes the page to a temporary BMP in the current
 * directory, decodes it into the preview and deletes the file. UpdateControls sets enabled states
 * and the size and dpi labels from the shared fields bIsFolder, pdf_extractor and bThereIsPassword
 * and from the preview image, so it is called after each of them changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Alvelio.Extension
{
    /// <summary>
    /// The OK and Cancel buttons carry DialogResult values, so ShowDialog returns OK or Cancel
    /// without click handlers, and btnPreview is the AcceptButton, so Enter runs a page conversion.
    /// </summary>
    public class ItiOpenBackImage : System.Windows.Forms.Form
    {
        /// <summary>
        /// InitializeComponent must run first because the later lines set properties on the
        /// controls it creates. The browser filter is set only after LoadAllExtensionFilters has
        /// run, and it replaces the designer's all-files filter.
        /// </summary>
        public ItiOpenBackImage()
        {
            InitializeComponent();

            // Replaces the designer title "Open Image File".
            Text = Application.ProductName;
            // The icon comes from the first open form's resources, so at least one form must
            // already be open.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(Application.OpenForms[0].GetType());
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            //引数にアプリケーション フォルダのパスを渡す
            ImageCodec.LoadAllExtensionFilters(Application.StartupPath);
            browser.FileFilter = ImageCodec.DecodeFilterString;

            // bIsFolder starts true, so this first call disables the preview and the PDF group and
            // returns before it touches the labels.
            UpdateControls();
        }


        #region Properties
        public string InitialDirectory
        {
            get;
            set;
        }

        /// <summary>
        /// 96 matches the designer text of txtDPI.
        /// </summary>
        private int _resolution = 96;
        public int Resolution
        {
            get { return _resolution; }
            set
            {
                // Goes through txtDPI so the value gets the same range check as typed input.
                _resolution = value;
                txtDPI.Text = _resolution.ToString();
            }
        }



        /// <summary>
        /// Builds a new Bitmap on every read, so the caller owns what it gets and the preview image
        /// is left as it was. It returns null while a folder is selected or after a failed load.
        /// </summary>
        public Bitmap Image
        {
            get
            {
                if (pxPreview.Image == null) return null;
                int dpi = 96;
                try
                {
                    // This reads the text box rather than _resolution; unparsable text falls back
                    // to 96.
                    dpi = Convert.ToInt32(txtDPI.Text);
                }
                catch
                {
                    dpi = 96;
                }
                // Pixel size is scaled from the image's own dpi to the chosen dpi, e.g. 1000 px at
                // 200 dpi becomes 1000 / 200 * 96 = 480 px at 96 dpi.
                Size imgsiz = new Size(
                    Convert.ToInt32(Convert.ToSingle(pxPreview.Image.Width) / Convert.ToSingle(pxPreview.Image.HorizontalResolution) * dpi),
                    Convert.ToInt32(Convert.ToSingle(pxPreview.Image.Height) / Convert.ToSingle(pxPreview.Image.VerticalResolution) * dpi)
                );
                // The two-argument Bitmap constructor creates a 32bpp ARGB image.
                Bitmap edited = new Bitmap(imgsiz.Width, imgsiz.Height);
                // Stamping the chosen dpi keeps the physical size of the source: 480 px at 96 dpi
                // is 5 inches, the same as 1000 px at 200 dpi.
                edited.SetResolution(dpi, dpi);
                // The white fill must come first so transparent areas of the source come out
                // white.
                Graphics g = Graphics.FromImage(edited);
                //まずImage全体を白に塗りつぶす
                g.FillRectangle(
                    Brushes.White,
                    new Rectangle(new Point(), imgsiz)
                );
                //次にImageを描画してゆく
                g.DrawImage(
                    pxPreview.Image,
                    new Rectangle(new Point(), imgsiz)
                );
                g.Dispose();
                return edited;
            }
        }
        #endregion

        #region Load Image
        /// <summary>
        /// Starts true so the preview and PDF group stay disabled until a file is chosen.
        /// </summary>
        bool bIsFolder = true;
        private void Open_SelectedFileChanged(object sender, SelectedFileChangedEventArgs e)
        {
            try
            {
                // An empty file name means a folder is selected.
                if (e.FileName =="")
                {
                    //Folder
                    bIsFolder = true;
                    // With no image, the Image property returns null while a folder is selected.
                    pxPreview.Image = null;
                    pxPreview.Invalidate();
                }
                else
                {
                    //File
                    bIsFolder = false;
                    LoadImage(e.FileName);
                }
                // Runs on both branches so the enabled states follow the new selection.
                UpdateControls();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, Application.ProductName);
            }
        }

        /// <summary>
        /// Set the state of controls according to whether an image is present in the 
        /// preview window.
        /// </summary>
        private void UpdateControls()
        {
            // A plain image leaves pdf_extractor null, so it passes the folder check but still
            // keeps the PDF group disabled.
            if (bIsFolder)
            {//Folderが選択されているときは状態はNG
                grpBXPDF.Enabled = false;
                pxPreview.Enabled = false;
                // Returns early, so the size and dpi labels keep their previous text while a
                // folder is selected.
                return;
            }
            else
            {
                pxPreview.Enabled = true;
                if (pdf_extractor == null)
                    grpBXPDF.Enabled = false;
                else
                {
                    grpBXPDF.Enabled = true;
                    // Enabled only when LoadImage got a page count of -1.
                    txtPassword.Enabled = bThereIsPassword;
                    // Page selection only makes sense with more than one page.
                    numSelectpage.Enabled = numSelectpage.Maximum > 1;
                }
            }
            pxPreview.Invalidate();
            if (pxPreview.Image == null)
            {
                // The chained assignment clears all four labels at once.
                lblSize0.Text =
                lblSize1.Text =
                lblDPI0.Text =
                lblDPI1.Text = "";
            }
            else
            {
                lblSize0.Text = "サイズ :";
                lblSize1.Text = pxPreview.Image.Width.ToString() + "x" +
                    pxPreview.Image.Height;
                lblDPI0.Text = "解像度(dpi):";
                // Only the vertical resolution is shown, rounded: 299.99 shows as 300.
                lblDPI1.Text = Math.Round(pxPreview.Image.VerticalResolution).ToString();
            }
        }

        private bool bThereIsPassword = false;//pdfファイル用　passwordありかどうか
        /// <summary>
        /// Not null only while a PDF is loaded. UpdateControls and btnPreview_Click both read it.
        /// </summary>
        private PdfImageExtractor pdf_extractor = null;
        /// <summary>
        /// A relative path, so it resolves against the process's current directory at each
        /// extraction.
        /// </summary>
        private string strBMPpath = "";
        /// <summary>
        /// PDF names go through the extractor and btnPreview_Click, and every other name goes
        /// through ImageCodec.Decode. On any failure the error is shown and both the extractor and
        /// the preview are cleared, so the caller's UpdateControls then disables the PDF group and
        /// blanks the labels.
        /// </summary>
        private void LoadImage(string strpath)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // The test ignores case (the browser lists "A.PDF" too) and needs no dot; every
                // other name goes to ImageCodec.
                if (strpath.EndsWith("pdf", StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo finfo = new FileInfo(strpath);
                    // The page is read back from this path, so it must match the file the
                    // extractor writes into OutputPath ".", e.g. "C:\doc\a.pdf" gives ".\a.bmp" in
                    // the current directory.
                    strBMPpath = ".\\" + finfo.Name;
                    // Only the last dot is cut, so ".\a.b.pdf" becomes ".\a.b" and then
                    // ".\a.b.bmp".
                    int ipos = strBMPpath.LastIndexOf(".");
                    if (ipos != -1) strBMPpath= strBMPpath.Remove(ipos);
                    strBMPpath += ".bmp";
                    // Zoom 100 and empty passwords are only the starting settings.
                    // btnPreview_Click sets FirstPage and the password from the form before each
                    // Extract.
                    pdf_extractor = new PdfImageExtractor(strpath);
                    pdf_extractor.OutputPath = ".";
                    pdf_extractor.Zoom = 100;
                    pdf_extractor.UserPassword = pdf_extractor.OwnerPassword = "";
                    int max = pdf_extractor.TotalPageCount;
                    // A page count of -1 is taken to mean the file is password protected, which
                    // enables txtPassword.
                    bThereIsPassword = max == -1;
                    numSelectpage.Minimum = 1;
                    if (max > 0)
                    {
                        // Lowering Maximum below the current Value makes NumericUpDown lower Value
                        // to match. A page number kept from a longer document therefore never goes
                        // past the new count.
                        numSelectpage.Maximum = max;
                        lblPages.Text = max.ToString();
                    }
                    else
                    {
                        // With no known page count the spinner is kept at 1..1 so its value stays
                        // valid.
                        numSelectpage.Maximum = 1;
                        lblPages.Text = "";
                    }
                    // Runs before the first conversion so the PDF controls reflect the new file.
                    UpdateControls();
                    // Converts the page numSelectpage now shows, which can be a number kept from
                    // the PDF loaded before.
                    btnPreview_Click(this,new EventArgs());
                }
                else
                {
                    // Clearing the extractor here is what keeps the PDF group disabled for plain
                    // images.
                    pdf_extractor = null;
                    // The old image is disposed only after the new one is assigned, so the
                    // PictureBox never holds a disposed image. If Decode throws, the old image is
                    // left for the catch to clear.
                    Image imgOld = pxPreview.Image;
                    pxPreview.Image = ImageCodec.Decode(strpath);
                    if (imgOld != null) imgOld.Dispose();
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, Application.ProductName);
                pdf_extractor = null;
                pxPreview.Image = null;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        #endregion

        #region Preview,resolution
        /// <summary>
        /// Converts the selected page of the loaded PDF, using the typed password, and shows it.
        /// LoadImage also calls it right after opening a PDF, once the page spinner has its new
        /// range.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            lblMessage.Text = "変換中...";
            lblMessage.Invalidate();
            // Forces the label to repaint before the blocking extraction starts.
            lblMessage.Update();
            try
            {
                // A leftover bitmap is removed first so that a failed extraction throws on
                // reading instead of showing a stale page.
                if (File.Exists(strBMPpath)) File.Delete(strBMPpath);
                // NumericUpDown.Value is a decimal, hence the cast. A Minimum of 1 keeps it a
                // valid page number.
                pdf_extractor.FirstPage = (int)numSelectpage.Value;
                pdf_extractor.UserPassword = pdf_extractor.OwnerPassword = txtPassword.Text;
                pdf_extractor.Extract();
                // ImageCodec takes the dpi from the BMP header (a Bitmap made from the bytes
                // reports 0 dpi under libgdiplus, and the Image getter divides by it) and keeps
                // no hold on the file, so the temporary file can go at once.
                Image imgOld = pxPreview.Image;
                pxPreview.Image = ImageCodec.Decode(strBMPpath);
                if (imgOld != null) imgOld.Dispose();
                File.Delete(strBMPpath);
            }
            catch (Exception)
            {
                // Every failure shows this same message, whether the password is wrong or the file
                // can't be read.
                MessageBox.Show("PDF形式がありません。", Application.ProductName);
                // Clearing the extractor disables the PDF group; a protected PDF keeps it, so a
                // password can be typed and tried again.
                if (!bThereIsPassword) pdf_extractor = null;
                pxPreview.Image = null;
                // Needed because this handler also runs from the button, outside
                // Open_SelectedFileChanged, and the extractor and image may have just changed.
                UpdateControls();
            }
            finally
            {
                this.Cursor = Cursors.Default;
                // Runs on success and on failure, so the progress text never stays on screen.
                lblMessage.Text = "";
                lblMessage.Invalidate();
            }
        }
        /// <summary>
        /// Checks every edit. Any text that isn't a number becomes 96, and so does an empty box, so
        /// clearing the box to retype shows 96 at once. Typing 7, 70 and then 700 keeps 7 and 70,
        /// but 700 is reset to 96.
        /// </summary>
        private void txtDPI_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int idpi = 0;
                if (Int32.TryParse(this.txtDPI.Text, out idpi))
                {
                    // Values outside 1..600 reset to 96; setting Text raises this handler again,
                    // which then accepts 96 and stops.
                    if ((idpi < 1) || (idpi > 600)) this.txtDPI.Text = "96";
                }
                else
                {
                    this.txtDPI.Text = "96";
                }
            }
            catch
            {
                this.txtDPI.Text = "96";
            }
        }

        #endregion

        #region Dispose and Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpBXPDF;
        private System.Windows.Forms.Label lblPages;
        private System.Windows.Forms.NumericUpDown numSelectpage;
        private System.Windows.Forms.TextBox txtPassword;
        /// <summary>
        /// The designer sets Text to "96" before it subscribes TextChanged, so that first value is
        /// not run through the check.
        /// </summary>
        private System.Windows.Forms.TextBox txtDPI;
        private System.Windows.Forms.Button btnPreview;
        /// <summary>
        /// Zoom size mode keeps the aspect ratio at any panel size. The Image getter scales from
        /// the bitmap's pixel size, not from the size shown on screen.
        /// </summary>
        private System.Windows.Forms.PictureBox pxPreview;
        private System.Windows.Forms.SplitContainer splitContainer3;
        /// <summary>
        /// Its SelectedFileChanged event is wired to Open_SelectedFileChanged in
        /// InitializeComponent, and the constructor replaces its FileFilter.
        /// </summary>
        private Alvelio.Extension.ItiFileExplorer browser;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblSize0;
        private System.Windows.Forms.Label lblSize1;
        private System.Windows.Forms.Label lblDPI0;
        private System.Windows.Forms.Label lblDPI1;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.browser = new Alvelio.Extension.ItiFileExplorer();
            this.grpBXPDF = new System.Windows.Forms.GroupBox();
            this.lblPages = new System.Windows.Forms.Label();
            this.numSelectpage = new System.Windows.Forms.NumericUpDown();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtDPI = new System.Windows.Forms.TextBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pxPreview = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblSize0 = new System.Windows.Forms.Label();
            this.lblSize1 = new System.Windows.Forms.Label();
            this.lblDPI0 = new System.Windows.Forms.Label();
            this.lblDPI1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.TableLayoutPanel tableLayoutPDF = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TableLayoutPanel tableLayoutPDFCtrlGroup = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Downloads", 7, 38);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("My Music", 46, 47);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("My Pictures", 48, 49);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Virtual CD v7", 7, 38, new System.Windows.Forms.TreeNode[] {
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Virtual CDs", 7, 38);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Visual Studio 2008", 7, 38, new System.Windows.Forms.TreeNode[] {
            treeNode8});
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("My Documents", 11, 35, new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode6,
            treeNode7,
            treeNode9});
            tableLayoutPDF.SuspendLayout();
            this.grpBXPDF.SuspendLayout();
            tableLayoutPDFCtrlGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSelectpage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxPreview)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = System.Windows.Forms.DockStyle.Fill;
            label3.Location = new System.Drawing.Point(3, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(83, 20);
            label3.TabIndex = 0;
            label3.Text = "全ﾍﾟｰｼﾞ数 :";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = System.Windows.Forms.DockStyle.Fill;
            label5.Location = new System.Drawing.Point(3, 20);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(83, 26);
            label5.TabIndex = 2;
            label5.Text = "表示ﾍﾟｰｼﾞ :";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = System.Windows.Forms.DockStyle.Fill;
            label6.Location = new System.Drawing.Point(3, 46);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(83, 26);
            label6.TabIndex = 4;
            label6.Text = "ﾕｰｻﾞﾊﾟｽﾜｰﾄﾞ :";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = System.Windows.Forms.DockStyle.Fill;
            label7.Location = new System.Drawing.Point(3, 72);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(83, 26);
            label7.TabIndex = 6;
            label7.Text = "解像度 :";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPDF
            // 
            tableLayoutPDF.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPDF.ColumnCount = 3;
            tableLayoutPDF.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPDF.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPDF.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPDF.Controls.Add(this.grpBXPDF, 1, 0);
            tableLayoutPDF.Controls.Add(this.pxPreview, 0, 0);
            tableLayoutPDF.Controls.Add(this.btnOK, 1, 3);
            tableLayoutPDF.Controls.Add(this.btnCancel, 2, 3);
            tableLayoutPDF.Controls.Add(this.lblSize0, 1, 1);
            tableLayoutPDF.Controls.Add(this.lblSize1, 2, 1);
            tableLayoutPDF.Controls.Add(this.lblDPI0, 1, 2);
            tableLayoutPDF.Controls.Add(this.lblDPI1, 2, 2);
            tableLayoutPDF.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPDF.Location = new System.Drawing.Point(0, 0);
            tableLayoutPDF.Name = "tablelayPDF";
            tableLayoutPDF.RowCount = 4;
            tableLayoutPDF.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPDF.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPDF.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPDF.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPDF.Size = new System.Drawing.Size(478, 263);
            tableLayoutPDF.TabIndex = 2;
            // 
            // grpBXPDF
            // 
            this.grpBXPDF.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPDF.SetColumnSpan(this.grpBXPDF, 2);
            this.grpBXPDF.Controls.Add(tableLayoutPDFCtrlGroup);
            this.grpBXPDF.Location = new System.Drawing.Point(272, 3);
            this.grpBXPDF.Name = "grpBXPDF";
            this.grpBXPDF.Size = new System.Drawing.Size(203, 155);
            this.grpBXPDF.TabIndex = 0;
            this.grpBXPDF.TabStop = false;
            this.grpBXPDF.Text = "PDF文書のﾍﾟｰｼﾞ選択";
            // 
            // tableLayoutPDFCtrlGroup
            // 
            tableLayoutPDFCtrlGroup.ColumnCount = 2;
            tableLayoutPDFCtrlGroup.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPDFCtrlGroup.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPDFCtrlGroup.Controls.Add(label3, 0, 0);
            tableLayoutPDFCtrlGroup.Controls.Add(this.lblPages, 1, 0);
            tableLayoutPDFCtrlGroup.Controls.Add(label5, 0, 1);
            tableLayoutPDFCtrlGroup.Controls.Add(this.numSelectpage, 1, 1);
            tableLayoutPDFCtrlGroup.Controls.Add(label6, 0, 2);
            tableLayoutPDFCtrlGroup.Controls.Add(label7, 0, 3);
            tableLayoutPDFCtrlGroup.Controls.Add(this.txtPassword, 1, 2);
            tableLayoutPDFCtrlGroup.Controls.Add(this.txtDPI, 1, 3);
            tableLayoutPDFCtrlGroup.Controls.Add(this.btnPreview, 1, 4);
            tableLayoutPDFCtrlGroup.Controls.Add(this.lblMessage, 0, 4);
            tableLayoutPDFCtrlGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPDFCtrlGroup.Location = new System.Drawing.Point(3, 16);
            tableLayoutPDFCtrlGroup.Name = "tableLayoutPDFCtrlGroup";
            tableLayoutPDFCtrlGroup.RowCount = 6;
            tableLayoutPDFCtrlGroup.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPDFCtrlGroup.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPDFCtrlGroup.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPDFCtrlGroup.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPDFCtrlGroup.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPDFCtrlGroup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPDFCtrlGroup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPDFCtrlGroup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPDFCtrlGroup.Size = new System.Drawing.Size(197, 136);
            tableLayoutPDFCtrlGroup.TabIndex = 0;
            // 
            // lblPages
            // 
            this.lblPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPages.Location = new System.Drawing.Point(92, 0);
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new System.Drawing.Size(106, 20);
            this.lblPages.TabIndex = 1;
            this.lblPages.Text = "       ";
            this.lblPages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numSelectpage
            // 
            this.numSelectpage.Location = new System.Drawing.Point(92, 23);
            this.numSelectpage.Name = "numSelectpage";
            this.numSelectpage.Size = new System.Drawing.Size(100, 20);
            this.numSelectpage.TabIndex = 3;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(92, 49);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(100, 20);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtDPI
            // 
            this.txtDPI.Location = new System.Drawing.Point(92, 75);
            this.txtDPI.Name = "txtDPI";
            this.txtDPI.Size = new System.Drawing.Size(100, 20);
            this.txtDPI.TabIndex = 7;
            this.txtDPI.Text = "96";
            this.txtDPI.TextChanged += new System.EventHandler(this.txtDPI_TextChanged);
            // 
            // btnPreview
            // 
            this.btnPreview.AutoSize = true;
            this.btnPreview.Location = new System.Drawing.Point(92, 101);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(74, 23);
            this.btnPreview.TabIndex = 8;
            this.btnPreview.Text = "ﾌﾟﾚﾋﾞｭｰ";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(3, 98);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(83, 29);
            this.lblMessage.TabIndex = 9;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pxPreview
            // 
            this.pxPreview.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pxPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pxPreview.Location = new System.Drawing.Point(3, 3);
            this.pxPreview.Name = "pxPreview";
            tableLayoutPDF.SetRowSpan(this.pxPreview, 4);
            this.pxPreview.Size = new System.Drawing.Size(263, 257);
            this.pxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pxPreview.TabIndex = 1;
            this.pxPreview.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(272, 202);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(400, 202);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblSize0
            // 
            this.lblSize0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSize0.AutoSize = true;
            this.lblSize0.Location = new System.Drawing.Point(272, 161);
            this.lblSize0.Name = "lblSize0";
            this.lblSize0.Size = new System.Drawing.Size(75, 19);
            this.lblSize0.TabIndex = 10;
            // 
            // lblSize1
            // 
            this.lblSize1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSize1.AutoSize = true;
            this.lblSize1.Location = new System.Drawing.Point(353, 164);
            this.lblSize1.Margin = new System.Windows.Forms.Padding(3);
            this.lblSize1.Name = "lblSize1";
            this.lblSize1.Size = new System.Drawing.Size(122, 13);
            this.lblSize1.TabIndex = 10;
            // 
            // lblDPI0
            // 
            this.lblDPI0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDPI0.AutoSize = true;
            this.lblDPI0.Location = new System.Drawing.Point(272, 180);
            this.lblDPI0.Name = "lblDPI0";
            this.lblDPI0.Size = new System.Drawing.Size(75, 19);
            this.lblDPI0.TabIndex = 10;
            // 
            // lblDPI1
            // 
            this.lblDPI1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDPI1.AutoSize = true;
            this.lblDPI1.Location = new System.Drawing.Point(353, 183);
            this.lblDPI1.Margin = new System.Windows.Forms.Padding(3);
            this.lblDPI1.Name = "lblDPI1";
            this.lblDPI1.Size = new System.Drawing.Size(122, 13);
            this.lblDPI1.TabIndex = 10;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(5, 5);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.browser);
            this.splitContainer3.Panel2.Controls.Add(tableLayoutPDF);
            this.splitContainer3.Size = new System.Drawing.Size(478, 516);
            this.splitContainer3.SplitterDistance = 249;
            this.splitContainer3.TabIndex = 3;
            // 
            // browser
            // 
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.FileFilter = "All Files(*.*)|*.*||";
            this.browser.ListViewMode = System.Windows.Forms.View.LargeIcon;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.Name = "browser";
            treeNode1.ImageIndex = 7;
            treeNode1.Name = "Downloads";
            treeNode1.SelectedImageIndex = 38;
            treeNode1.Text = "Downloads";
            treeNode2.ImageIndex = 46;
            treeNode2.Name = "My Music";
            treeNode2.SelectedImageIndex = 47;
            treeNode2.Text = "My Music";
            treeNode3.ImageIndex = 48;
            treeNode3.Name = "My Pictures";
            treeNode3.SelectedImageIndex = 49;
            treeNode3.Text = "My Pictures";
            treeNode5.Name = "";
            treeNode5.Text = "";
            treeNode6.ImageIndex = 7;
            treeNode6.Name = "Virtual CD v7";
            treeNode6.SelectedImageIndex = 38;
            treeNode6.Text = "Virtual CD v7";
            treeNode7.ImageIndex = 7;
            treeNode7.Name = "Virtual CDs";
            treeNode7.SelectedImageIndex = 38;
            treeNode7.Text = "Virtual CDs";
            treeNode8.Name = "";
            treeNode8.Text = "";
            treeNode9.ImageIndex = 7;
            treeNode9.Name = "Visual Studio 2008";
            treeNode9.SelectedImageIndex = 38;
            treeNode9.Text = "Visual Studio 2008";
            treeNode10.ImageIndex = 11;
            treeNode10.Name = "My Documents";
            treeNode10.SelectedImageIndex = 35;
            treeNode10.Text = "My Documents";
            this.browser.SelectedNode = treeNode10;
            this.browser.Size = new System.Drawing.Size(478, 249);
            this.browser.SplitterDistance = 100;
            this.browser.TabIndex = 0;
            this.browser.SelectedFileChanged += new Alvelio.Extension.SelectedFileChangedEventHandler(this.Open_SelectedFileChanged);
            // 
            // ItiOpenBackImage
            // 
            this.AcceptButton = this.btnPreview;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(488, 526);
            this.Controls.Add(this.splitContainer3);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItiOpenBackImage";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Open Image File";
            tableLayoutPDF.ResumeLayout(false);
            tableLayoutPDF.PerformLayout();
            this.grpBXPDF.ResumeLayout(false);
            tableLayoutPDFCtrlGroup.ResumeLayout(false);
            tableLayoutPDFCtrlGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSelectpage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pxPreview)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
