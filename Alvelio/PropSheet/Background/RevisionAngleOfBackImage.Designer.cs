using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Alvelio.PropSheet.Background
{
    /// <summary>
    /// 手動傾き補正ダイアログ
    /// </summary>
    public class RevisionAngleOfBackImage : System.Windows.Forms.Form
    {

        public const int YDiff = 26;

        #region "コンポーネントデザイナで生成されたコード"
        //Form は dispose をオーバーライドして、コンポーネント一覧をクリーンアップします。
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //メモ : 以下のプロシージャは、Windows フォーム デザイナで必要です。
        //Windows フォーム デザイナを使用して変更できます。  
        //コード エディタを使用して変更しないでください。
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox groupBox3;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.GroupBox groupBox2;
            this.radioButtonTop2Bottom = new System.Windows.Forms.RadioButton();
            this.radioButtonLeft2Right = new System.Windows.Forms.RadioButton();
            this.buttonView12P = new System.Windows.Forms.Button();
            this.panelForBackFieldEffect = new System.Windows.Forms.Panel();
            this.buttonRightHandle = new System.Windows.Forms.Button();
            this.buttonLeftHandle = new System.Windows.Forms.Button();
            this.panelForScroll = new System.Windows.Forms.Panel();
            this.pictureBoxRotating = new System.Windows.Forms.PictureBox();
            this.buttonView25P = new System.Windows.Forms.Button();
            this.buttonView50P = new System.Windows.Forms.Button();
            this.buttonView100P = new System.Windows.Forms.Button();
            this.buttonViewAll = new System.Windows.Forms.Button();
            this.checkBoxPreview = new System.Windows.Forms.CheckBox();
            this.txtAngle = new System.Windows.Forms.TextBox();
            this.btnPlus = new System.Windows.Forms.Button();
            this.btnMinus = new System.Windows.Forms.Button();
            this.checkBoxViewGrid = new System.Windows.Forms.CheckBox();
            this.buttonSetGrid = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.spinTimer = new System.Windows.Forms.Timer(this.components);
            groupBox3 = new System.Windows.Forms.GroupBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            groupBox3.SuspendLayout();
            groupBox1.SuspendLayout();
            this.panelForBackFieldEffect.SuspendLayout();
            this.panelForScroll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRotating)).BeginInit();
            groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this.radioButtonTop2Bottom);
            groupBox3.Controls.Add(this.radioButtonLeft2Right);
            groupBox3.Location = new System.Drawing.Point(145, 437);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(92, 62);
            groupBox3.TabIndex = 2;
            groupBox3.TabStop = false;
            groupBox3.Text = "ガイドの表示";
            // 
            // radioButtonTop2Bottom
            // 
            this.radioButtonTop2Bottom.AutoSize = true;
            this.radioButtonTop2Bottom.Location = new System.Drawing.Point(6, 39);
            this.radioButtonTop2Bottom.Name = "radioButtonTop2Bottom";
            this.radioButtonTop2Bottom.Size = new System.Drawing.Size(71, 16);
            this.radioButtonTop2Bottom.TabIndex = 1;
            this.radioButtonTop2Bottom.TabStop = true;
            this.radioButtonTop2Bottom.Text = "垂直方向";
            this.radioButtonTop2Bottom.UseVisualStyleBackColor = true;
            // 
            // radioButtonLeft2Right
            // 
            this.radioButtonLeft2Right.AutoSize = true;
            this.radioButtonLeft2Right.Location = new System.Drawing.Point(6, 17);
            this.radioButtonLeft2Right.Name = "radioButtonLeft2Right";
            this.radioButtonLeft2Right.Size = new System.Drawing.Size(71, 16);
            this.radioButtonLeft2Right.TabIndex = 0;
            this.radioButtonLeft2Right.TabStop = true;
            this.radioButtonLeft2Right.Text = "水平方向";
            this.radioButtonLeft2Right.UseVisualStyleBackColor = true;
            this.radioButtonLeft2Right.CheckedChanged += new System.EventHandler(this.radioButtonLeft2Right_CheckedChanged);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.buttonView12P);
            groupBox1.Controls.Add(this.panelForBackFieldEffect);
            groupBox1.Controls.Add(this.buttonView25P);
            groupBox1.Controls.Add(this.buttonView50P);
            groupBox1.Controls.Add(this.buttonView100P);
            groupBox1.Controls.Add(this.buttonViewAll);
            groupBox1.Controls.Add(this.checkBoxPreview);
            groupBox1.Location = new System.Drawing.Point(12, 11);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(455, 416);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "プレビュー";
            // 
            // buttonView12P
            // 
            this.buttonView12P.Location = new System.Drawing.Point(281, 374);
            this.buttonView12P.Name = "buttonView12P";
            this.buttonView12P.Size = new System.Drawing.Size(58, 21);
            this.buttonView12P.TabIndex = 8;
            this.buttonView12P.Text = "12%";
            this.buttonView12P.UseVisualStyleBackColor = true;
            this.buttonView12P.Click += new System.EventHandler(this.buttonView12P_Click);
            // 
            // panelForBackFieldEffect
            // 
            this.panelForBackFieldEffect.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelForBackFieldEffect.Controls.Add(this.buttonRightHandle);
            this.panelForBackFieldEffect.Controls.Add(this.buttonLeftHandle);
            this.panelForBackFieldEffect.Controls.Add(this.panelForScroll);
            this.panelForBackFieldEffect.Location = new System.Drawing.Point(6, 17);
            this.panelForBackFieldEffect.Name = "panelForBackFieldEffect";
            this.panelForBackFieldEffect.Size = new System.Drawing.Size(443, 325);
            this.panelForBackFieldEffect.TabIndex = 7;
            // 
            // buttonRightHandle
            // 
            this.buttonRightHandle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonRightHandle.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.buttonRightHandle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonRightHandle.ForeColor = System.Drawing.Color.Black;
            this.buttonRightHandle.Location = new System.Drawing.Point(384, 159);
            this.buttonRightHandle.Name = "buttonRightHandle";
            this.buttonRightHandle.Size = new System.Drawing.Size(12, 12);
            this.buttonRightHandle.TabIndex = 2;
            this.buttonRightHandle.UseVisualStyleBackColor = true;
            this.buttonRightHandle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.buttonRightHandle_MouseMove);
            this.buttonRightHandle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonHandle_MouseDown);
            this.buttonRightHandle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonHandle_MouseUp);
            // 
            // buttonLeftHandle
            // 
            this.buttonLeftHandle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonLeftHandle.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.buttonLeftHandle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonLeftHandle.ForeColor = System.Drawing.Color.Black;
            this.buttonLeftHandle.Location = new System.Drawing.Point(40, 159);
            this.buttonLeftHandle.Name = "buttonLeftHandle";
            this.buttonLeftHandle.Size = new System.Drawing.Size(12, 12);
            this.buttonLeftHandle.TabIndex = 1;
            this.buttonLeftHandle.UseVisualStyleBackColor = true;
            this.buttonLeftHandle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.buttonLeftHandle_MouseMove);
            this.buttonLeftHandle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonHandle_MouseDown);
            this.buttonLeftHandle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonHandle_MouseUp);
            // 
            // panelForScroll
            // 
            this.panelForScroll.AutoScroll = true;
            this.panelForScroll.BackColor = System.Drawing.SystemColors.Control;
            this.panelForScroll.Controls.Add(this.pictureBoxRotating);
            this.panelForScroll.Location = new System.Drawing.Point(97, 38);
            this.panelForScroll.Margin = new System.Windows.Forms.Padding(0);
            this.panelForScroll.Name = "panelForScroll";
            this.panelForScroll.Size = new System.Drawing.Size(250, 250);
            this.panelForScroll.TabIndex = 0;
            this.panelForScroll.Paint += new System.Windows.Forms.PaintEventHandler(this.panelForScroll_Paint);
            this.panelForScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panelForScroll_Scroll);
            // 
            // pictureBoxRotating
            // 
            this.pictureBoxRotating.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxRotating.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxRotating.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxRotating.Name = "pictureBoxRotating";
            this.pictureBoxRotating.Size = new System.Drawing.Size(250, 250);
            this.pictureBoxRotating.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxRotating.TabIndex = 0;
            this.pictureBoxRotating.TabStop = false;
            this.pictureBoxRotating.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxRotating_MouseMove);
            this.pictureBoxRotating.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxRotating_MouseDown);
            this.pictureBoxRotating.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxRotating_Paint);
            // 
            // buttonView25P
            // 
            this.buttonView25P.Location = new System.Drawing.Point(197, 374);
            this.buttonView25P.Name = "buttonView25P";
            this.buttonView25P.Size = new System.Drawing.Size(58, 21);
            this.buttonView25P.TabIndex = 5;
            this.buttonView25P.Text = "25%";
            this.buttonView25P.UseVisualStyleBackColor = true;
            this.buttonView25P.Click += new System.EventHandler(this.buttonView25P_Click);
            // 
            // buttonView50P
            // 
            this.buttonView50P.Location = new System.Drawing.Point(111, 374);
            this.buttonView50P.Name = "buttonView50P";
            this.buttonView50P.Size = new System.Drawing.Size(58, 21);
            this.buttonView50P.TabIndex = 4;
            this.buttonView50P.Text = "50%";
            this.buttonView50P.UseVisualStyleBackColor = true;
            this.buttonView50P.Click += new System.EventHandler(this.buttonView50P_Click);
            // 
            // buttonView100P
            // 
            this.buttonView100P.Location = new System.Drawing.Point(25, 374);
            this.buttonView100P.Name = "buttonView100P";
            this.buttonView100P.Size = new System.Drawing.Size(58, 21);
            this.buttonView100P.TabIndex = 3;
            this.buttonView100P.Text = "100%";
            this.buttonView100P.UseVisualStyleBackColor = true;
            this.buttonView100P.Click += new System.EventHandler(this.buttonView100P_Click);
            // 
            // buttonViewAll
            // 
            this.buttonViewAll.Location = new System.Drawing.Point(369, 374);
            this.buttonViewAll.Name = "buttonViewAll";
            this.buttonViewAll.Size = new System.Drawing.Size(58, 21);
            this.buttonViewAll.TabIndex = 2;
            this.buttonViewAll.Text = "全体";
            this.buttonViewAll.UseVisualStyleBackColor = true;
            this.buttonViewAll.Click += new System.EventHandler(this.buttonViewAll_Click);
            // 
            // checkBoxPreview
            // 
            this.checkBoxPreview.AutoSize = true;
            this.checkBoxPreview.Checked = true;
            this.checkBoxPreview.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPreview.Location = new System.Drawing.Point(25, 348);
            this.checkBoxPreview.Name = "checkBoxPreview";
            this.checkBoxPreview.Size = new System.Drawing.Size(171, 16);
            this.checkBoxPreview.TabIndex = 1;
            this.checkBoxPreview.Text = "手動傾き補正のプレビュー表示";
            this.checkBoxPreview.UseVisualStyleBackColor = true;
            this.checkBoxPreview.CheckedChanged += new System.EventHandler(this.checkBoxPreview_CheckedChanged);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.txtAngle);
            groupBox2.Controls.Add(this.btnPlus);
            groupBox2.Controls.Add(this.btnMinus);
            groupBox2.Location = new System.Drawing.Point(12, 435);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(127, 64);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "傾き補正角";
            // 
            // txtAngle
            // 
            this.txtAngle.Location = new System.Drawing.Point(36, 25);
            this.txtAngle.Name = "txtAngle";
            this.txtAngle.Size = new System.Drawing.Size(54, 19);
            this.txtAngle.TabIndex = 4;
            this.txtAngle.Text = "0.0";
            // 
            // btnPlus
            // 
            this.btnPlus.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPlus.Location = new System.Drawing.Point(96, YDiff);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(18, 18);
            this.btnPlus.TabIndex = 3;
            this.btnPlus.Text = "+";
            this.btnPlus.UseVisualStyleBackColor = true;
            this.btnPlus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPlus_MouseDown);
            this.btnPlus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPlus_MouseUp);
            // 
            // btnMinus
            // 
            this.btnMinus.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnMinus.Location = new System.Drawing.Point(12, YDiff);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.Size = new System.Drawing.Size(18, 18);
            this.btnMinus.TabIndex = 2;
            this.btnMinus.Text = "-";
            this.btnMinus.UseVisualStyleBackColor = true;
            this.btnMinus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMinus_MouseDown);
            this.btnMinus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMinus_MouseUp);
            // 
            // checkBoxViewGrid
            // 
            this.checkBoxViewGrid.AutoSize = true;
            this.checkBoxViewGrid.Checked = true;
            this.checkBoxViewGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxViewGrid.Location = new System.Drawing.Point(253, 453);
            this.checkBoxViewGrid.Name = "checkBoxViewGrid";
            this.checkBoxViewGrid.Size = new System.Drawing.Size(80, 16);
            this.checkBoxViewGrid.TabIndex = 3;
            this.checkBoxViewGrid.Text = "グリッド表示";
            this.checkBoxViewGrid.UseVisualStyleBackColor = true;
            this.checkBoxViewGrid.CheckedChanged += new System.EventHandler(this.checkBoxViewGrid_CheckedChanged);
            // 
            // buttonSetGrid
            // 
            this.buttonSetGrid.Location = new System.Drawing.Point(253, 473);
            this.buttonSetGrid.Name = "buttonSetGrid";
            this.buttonSetGrid.Size = new System.Drawing.Size(75, 21);
            this.buttonSetGrid.TabIndex = 4;
            this.buttonSetGrid.Text = "グリッド設定";
            this.buttonSetGrid.UseVisualStyleBackColor = true;
            this.buttonSetGrid.Click += new System.EventHandler(this.buttonSetGrid_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(364, 449);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 21);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(364, 477);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 21);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // spinTimer
            // 
            this.spinTimer.Tick += new System.EventHandler(this.spinTimer_Tick);
            // 
            // RevisionAngleOfBackImage
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(479, 511);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonSetGrid);
            this.Controls.Add(this.checkBoxViewGrid);
            this.Controls.Add(groupBox3);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RevisionAngleOfBackImage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "手動傾き補正";
            this.Load += new System.EventHandler(this.RevisionAngleOfBackImage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RevisionAngleOfBackImage_KeyUp);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.panelForBackFieldEffect.ResumeLayout(false);
            this.panelForScroll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRotating)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region "変数宣言"
        /// <summary>
        /// 表示画像サイズ
        /// </summary>
        private enum ImageSize {
            size100,    //100%
            size50,     //50%
            size25,     //25%
            size12,     //12.5%
            sizeAll     //全体
        }
        /// <summary>
        /// 表示画像サイズ
        /// </summary>
        private ImageSize m_enumImgSize = ImageSize.sizeAll;
        /// <summary>
        /// グリッドのX方向間隔
        /// </summary>
        private int m_nXD = 25;
        /// <summary>
        /// グリッドのY方向間隔
        /// </summary>
        private int m_nYD = 25;
        /// <summary>
        /// グリッド色
        /// </summary>
        private Color m_colorGrid = Color.Blue;
        /// <summary>
        /// 左ボタンを押した位置
        /// </summary>
        private Point ptLBtnDown = new Point();
        /// <summary>
        /// 画像の位置
        /// </summary>
        private Point ptPicLoc = Point.Empty;

        /// <summary>
        /// マウスの座標
        /// </summary>
        private Point ptLBtn = Point.Empty;
        private Bitmap m_bmpRotate;
        private System.ComponentModel.IContainer components;
        private Panel panelForScroll;
        public PictureBox pictureBoxRotating;
        private Button buttonView25P;
        private Button buttonView50P;
        private Button buttonView100P;
        private Button buttonViewAll;
        private CheckBox checkBoxPreview;
        private RadioButton radioButtonTop2Bottom;
        private RadioButton radioButtonLeft2Right;
        private CheckBox checkBoxViewGrid;
        private Button buttonSetGrid;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonLeftHandle;
        private Button buttonRightHandle;
        private Panel panelForBackFieldEffect;
        private bool blMinus;            //減少ボタンフラグ
        private bool blPlus;             //増加ボタンフラグ
        private Button btnMinus;
        private Button btnPlus;
        private int nCnt;                //ループ回数
        private Timer spinTimer;         //スピナーボタンタイマー
        public TextBox txtAngle;
        private Button buttonView12P;
        #endregion

        #region "メソッド"
        #region "例外でない場合の処理"
        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="bmpRotating"></param>
        public RevisionAngleOfBackImage(Bitmap bmpRotating)
        {
            InitializeComponent();
            m_bmpRotate = bmpRotating;
            radioButtonLeft2Right.Checked = true;
        }

        /// <summary>
        /// フォームの読み込みイベントの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RevisionAngleOfBackImage_Load(object sender, System.EventArgs e)
        {
            pictureBoxRotating.Image = new Bitmap(m_bmpRotate);
            ((Bitmap)pictureBoxRotating.Image).SetResolution(m_bmpRotate.HorizontalResolution, m_bmpRotate.VerticalResolution);
            buttonLeftHandle.Location = new Point(panelForScroll.Location.X - buttonLeftHandle.Width,
                                            panelForScroll.Location.Y + panelForScroll.Height / 2 - buttonLeftHandle.Height / 2);
            buttonRightHandle.Location = new Point(panelForScroll.Location.X + panelForScroll.Width,
                                            panelForScroll.Location.Y + panelForScroll.Height / 2 - buttonLeftHandle.Height / 2);
            float fAngle = 0;
            try {
                fAngle = Convert.ToSingle(txtAngle.Text);
            } catch (Exception ex) {
                ItiApp.WriteBJYLogFile(ex.Message);
                return;
            }
            RotateImage(fAngle);
            RotateHandleButtons();
            UpdateControl();
        }

        /// <summary>
        /// 表示サイズに合わせて画像とボタンの状態を更新
        /// </summary>
        private void UpdateControl()
        {
            Size sizeImage = new Size();
            buttonView100P.Enabled = true;
            buttonView50P.Enabled = true;
            buttonView25P.Enabled = true;
            buttonView12P.Enabled = true;
            buttonViewAll.Enabled = true;
            pictureBoxRotating.SizeMode = PictureBoxSizeMode.Zoom;
            //96dpi換算の画像サイズ
            sizeImage.Width = Convert.ToInt32(Convert.ToSingle(pictureBoxRotating.Image.Width) / pictureBoxRotating.Image.HorizontalResolution * 96f);
            sizeImage.Height = Convert.ToInt32(Convert.ToSingle(pictureBoxRotating.Image.Height) / pictureBoxRotating.Image.VerticalResolution * 96f);
            panelForScroll.AutoScrollPosition = new Point(0, 0);
            panelForScroll.AutoScroll = true;
            pictureBoxRotating.Location = new Point(0, 0);
            switch (m_enumImgSize) {
                case ImageSize.size100:
                    buttonView100P.Enabled = false;
                    pictureBoxRotating.SizeMode = PictureBoxSizeMode.AutoSize;
                    break;
                case ImageSize.size50:
                    buttonView50P.Enabled = false;
                    pictureBoxRotating.Size = new Size(sizeImage.Width / 2, sizeImage.Height / 2);
                    break;
                case ImageSize.size25:
                    buttonView25P.Enabled = false;
                    pictureBoxRotating.Size = new Size(sizeImage.Width / 4, sizeImage.Height / 4);
                    break;
                case ImageSize.size12:
                    buttonView12P.Enabled = false;
                    pictureBoxRotating.Size = new Size(sizeImage.Width / 8, sizeImage.Height / 8);
                    break;
                case ImageSize.sizeAll:
                    buttonViewAll.Enabled = false;
                    if (sizeImage.Width < sizeImage.Height) {
                        float fRatio = (float)sizeImage.Width / (float)sizeImage.Height;
                        pictureBoxRotating.Size = new Size(Convert.ToInt32(panelForScroll.Size.Height * fRatio), panelForScroll.Size.Height);
                    } else {
                        float fRatio = (float)sizeImage.Height / (float)sizeImage.Width;
                        pictureBoxRotating.Size = new Size(panelForScroll.Size.Width, Convert.ToInt32(panelForScroll.Size.Width * fRatio));
                    }
                    panelForScroll.AutoScroll = false;
                    pictureBoxRotating.Location = new Point((panelForScroll.Size.Width - pictureBoxRotating.Size.Width) / 2,
                                                            (panelForScroll.Size.Height - pictureBoxRotating.Size.Height) / 2);
                    break;
            }
            //パネルより小さい場合は中央に配置
            if (pictureBoxRotating.Size.Width < panelForScroll.Size.Width &&
                pictureBoxRotating.Size.Height < panelForScroll.Size.Height) {
                pictureBoxRotating.Location = new Point((panelForScroll.Size.Width - pictureBoxRotating.Size.Width) / 2,
                                                        (panelForScroll.Size.Height - pictureBoxRotating.Size.Height) / 2);
            }
        }

        /// <summary>
        /// 指定した角度だけ画像を回転
        /// </summary>
        /// <param name="fAngle"></param>
        private void RotateImage(float fAngle)
        {
            using (Graphics g = Graphics.FromImage(pictureBoxRotating.Image)) {
                //白で塗りつぶす
                g.FillRectangle(Brushes.White, 0, 0, pictureBoxRotating.Image.Width, pictureBoxRotating.Image.Height);
                //原点の平行移動
                g.TranslateTransform(pictureBoxRotating.Image.Width / 2, pictureBoxRotating.Image.Height / 2);
                //回転
                g.RotateTransform(fAngle);
                //背景画像を描く
                g.DrawImage(m_bmpRotate, -m_bmpRotate.Width / 2, -m_bmpRotate.Height / 2, m_bmpRotate.Width, m_bmpRotate.Height);
            }
        }

        /// <summary>
        /// 左ボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHandle_MouseDown(object sender, MouseEventArgs e)
        {
            ptLBtnDown = e.Location;
            panelForScroll.Invalidate();
        }

        /// <summary>
        /// マウスカーソルを動かした時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLeftHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            if (ptLBtnDown.IsEmpty) {
                return;
            }
            if (!(sender is Button))
                return;
            Point ptNow = e.Location;
            Point ptLocate = panelForBackFieldEffect.PointToClient(((Button)sender).PointToScreen(ptNow));

            float x, y, r;
            if (radioButtonLeft2Right.Checked) {
                buttonLeftHandle.Location = new Point(panelForScroll.Location.X - buttonLeftHandle.Width,
                                                      Math.Max(panelForScroll.Location.Y - buttonLeftHandle.Height / 2,
                                                               Math.Min(panelForScroll.Bottom - buttonLeftHandle.Height / 2,
                                                                        ptLocate.Y - ptLBtnDown.Y)));
                buttonRightHandle.Location = new Point(panelForScroll.Right,
                                                       panelForScroll.Location.Y + panelForScroll.Height - buttonLeftHandle.Location.Y + YDiff);
                x = panelForScroll.Width / 2;
                y = panelForScroll.Location.Y + panelForScroll.Height / 2 - (buttonLeftHandle.Location.Y + buttonLeftHandle.Height / 2);
            } else {
                buttonLeftHandle.Location = new Point(Math.Max(panelForScroll.Left - buttonLeftHandle.Width / 2, Math.Min(panelForScroll.Right - buttonLeftHandle.Width / 2, ptLocate.X - ptLBtnDown.X)),
                    panelForScroll.Top - buttonLeftHandle.Height);
                buttonRightHandle.Location = new Point(panelForScroll.Left + panelForScroll.Width - (buttonLeftHandle.Left - panelForScroll.Left) - buttonRightHandle.Width, panelForScroll.Bottom);
                y = buttonLeftHandle.Left - (panelForScroll.Left + panelForScroll.Width / 2) + buttonLeftHandle.Width / 2;
                x = panelForScroll.Height / 2;
            }
            r = Convert.ToSingle(Math.Atan2(y, x) * 180 / Math.PI);
            txtAngle.Text = r.ToString("f1");
            if (checkBoxPreview.Checked) {
                RotateImage(r);
            }

            pictureBoxRotating.Invalidate();
            panelForScroll.Invalidate();
        }

        /// <summary>
        /// 左ボタンを離した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHandle_MouseUp(object sender, MouseEventArgs e)
        {
            ptLBtnDown = new Point();
            panelForScroll.Invalidate();
        }

        /// <summary>
        /// 右ボタンを動かした時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRightHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            if (ptLBtnDown.IsEmpty) {
                return;
            }
            if (!(sender is Button))
                return;
            Point ptNow = e.Location;
            Point ptLocate = panelForBackFieldEffect.PointToClient(((Button)sender).PointToScreen(ptNow));

            float x, y, r;
            if (radioButtonLeft2Right.Checked) {
                buttonRightHandle.Location = new Point(panelForScroll.Right,
                                                       Math.Max(panelForScroll.Location.Y - buttonRightHandle.Height / 2,
                                                                Math.Min(panelForScroll.Bottom - buttonRightHandle.Height / 2,
                                                                         ptLocate.Y - ptLBtnDown.Y)));
                buttonLeftHandle.Location = new Point(panelForScroll.Location.X - buttonLeftHandle.Width,
                                                      panelForScroll.Location.Y + panelForScroll.Height - buttonRightHandle.Location.Y + YDiff);
                x = panelForScroll.Width / 2;
                y = buttonRightHandle.Location.Y + buttonRightHandle.Height / 2 -
                    (panelForScroll.Location.Y + panelForScroll.Height / 2);
            } else {
                buttonRightHandle.Location = new Point(Math.Max(panelForScroll.Left - buttonRightHandle.Width / 2, Math.Min(panelForScroll.Right - buttonRightHandle.Width / 2, ptLocate.X - ptLBtnDown.X)),
                    panelForScroll.Bottom);
                buttonLeftHandle.Location = new Point(panelForScroll.Right - (buttonRightHandle.Left - panelForScroll.Left) - buttonLeftHandle.Width, panelForScroll.Top - buttonLeftHandle.Height);
                x = panelForScroll.Height / 2;
                y = buttonLeftHandle.Left - (panelForScroll.Left + panelForScroll.Width / 2) + buttonLeftHandle.Width / 2;
            }
            r = Convert.ToSingle(Math.Atan2(y, x) * 180 / Math.PI);
            txtAngle.Text = r.ToString("f1");
            if (checkBoxPreview.Checked) {
                RotateImage(r);
            }

            pictureBoxRotating.Invalidate();
            panelForScroll.Invalidate();
        }

        /// <summary>
        /// 水平方向のラジオボタンを選択した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonLeft2Right_CheckedChanged(object sender, System.EventArgs e)
        {
            float fAngle = 0f;
            try {
                fAngle = Convert.ToSingle(txtAngle.Text);
            } catch (Exception ex) {
                MessageBox.Show(Alvelio.Properties.Resources.InvalidNumberValue, Application.ProductName);
                ex.ToString();
                return;
            }
            fAngle *= Convert.ToSingle(Math.PI / 180);
            if (radioButtonLeft2Right.Checked) {
                //左
                int x = panelForScroll.Left - buttonLeftHandle.Width;
                int y = panelForScroll.Left + panelForScroll.Width - buttonLeftHandle.Left - buttonLeftHandle.Width / 2;
                y = panelForScroll.Top + y - buttonLeftHandle.Height / 2;
                buttonLeftHandle.Location = new Point(x, y);
                //右
                x = panelForScroll.Left + panelForScroll.Width;
                y = panelForScroll.Left + panelForScroll.Width - buttonRightHandle.Left - buttonRightHandle.Width / 2;
                y = panelForScroll.Top + y - buttonRightHandle.Height / 2;
                buttonRightHandle.Location = new Point(x, y);
                //カーソル
                buttonLeftHandle.Cursor = Cursors.SizeNS;
                buttonRightHandle.Cursor = Cursors.SizeNS;
            } else {
                //上
                int x = buttonLeftHandle.Top + buttonLeftHandle.Height / 2 - panelForScroll.Top;
                x = panelForScroll.Left + panelForScroll.Width - x - buttonLeftHandle.Width / 2;
                int y = panelForScroll.Top - buttonLeftHandle.Height;
                buttonLeftHandle.Location = new Point(x, y);
                //下
                x = buttonRightHandle.Top - panelForScroll.Top + buttonRightHandle.Height / 2;
                x = panelForScroll.Left + panelForScroll.Width - x - buttonRightHandle.Width / 2;
                y = panelForScroll.Top + panelForScroll.Height;
                buttonRightHandle.Location = new Point(x, y);
                //カーソル
                buttonLeftHandle.Cursor = Cursors.SizeWE;
                buttonRightHandle.Cursor = Cursors.SizeWE;
            }
            panelForScroll.Invalidate();
            pictureBoxRotating.Invalidate();
        }

        /// <summary>
        /// チェックボックスを選択/非選択した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxViewGrid_CheckedChanged(object sender, System.EventArgs e)
        {
            pictureBoxRotating.Invalidate();
        }

        /// <summary>
        /// プレビューチェックボックスを選択/非選択した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxPreview_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxPreview.Checked) {
                float fAngle = 0f;
                try {
                    fAngle = Convert.ToSingle(txtAngle.Text);
                } catch (Exception ex) {
                    MessageBox.Show(Alvelio.Properties.Resources.InvalidNumberValue, Application.ProductName);
                    ex.ToString();
                    return;
                }
                RotateImage(fAngle);
                pictureBoxRotating.Invalidate();
            } else {
                RotateImage(0);
                pictureBoxRotating.Invalidate();
            }
        }

        /// <summary>
        /// 画像のペイントイベントの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxRotating_Paint(object sender, PaintEventArgs e)
        {
            float[] fSetDashPattern = new float[] {
                3f,
                3
            };

            Graphics g = e.Graphics;

            Point ptLeft = buttonLeftHandle.Location;
            Point ptRight = buttonRightHandle.Location;
            if (radioButtonLeft2Right.Checked) {
                ptLeft.X += buttonLeftHandle.Width;
                ptLeft.Y += buttonLeftHandle.Height / 2;
                ptRight.Y += buttonRightHandle.Height / 2;
            } else {
                ptLeft.X += buttonLeftHandle.Width / 2;
                ptLeft.Y += buttonLeftHandle.Height;
                ptRight.X += buttonRightHandle.Width / 2;
            }
            ptLeft = panelForBackFieldEffect.PointToScreen(ptLeft);
            ptLeft = pictureBoxRotating.PointToClient(ptLeft);
            ptRight = panelForBackFieldEffect.PointToScreen(ptRight);
            ptRight = pictureBoxRotating.PointToClient(ptRight);

            Pen pen = new Pen(Color.Black);
            g.DrawLine(pen, ptLeft, ptRight);
            pen.Dispose();

            if (!checkBoxViewGrid.Checked) {
                return;
            }
            Rectangle rc = new Rectangle(pictureBoxRotating.Location, pictureBoxRotating.Size);
            rc = panelForScroll.RectangleToScreen(rc);
            rc = pictureBoxRotating.RectangleToClient(rc);
            Pen penGrid = new Pen(m_colorGrid);
            penGrid.DashPattern = fSetDashPattern;
            for (int i = 0; i * m_nXD < rc.Width; i++) {
                g.DrawLine(penGrid, rc.Left + i * m_nXD, rc.Top, rc.Left + i * m_nXD, rc.Bottom);
            }
            for (int i = 0; i * m_nYD < rc.Height; i++) {
                g.DrawLine(penGrid, rc.Left, rc.Top + i * m_nYD, rc.Right, rc.Top + i * m_nYD);
            }
            penGrid.Dispose();
        }

        /// <summary>
        /// グリッド設定ボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSetGrid_Click(object sender, System.EventArgs e)
        {
            Settings.SettingGrid dlog = new Settings.SettingGrid();
            dlog.radioButtonGridToFront.Enabled = false;
            dlog.radioButtonGridToBack.Enabled = false;
            dlog.textBoxXD.Text = Convert.ToString(m_nXD);
            dlog.textBoxYD.Text = Convert.ToString(m_nYD);
            dlog.lalSelectColor.BackColor = m_colorGrid;
            if (DialogResult.OK == dlog.ShowDialog(this)) {
                m_nXD = Convert.ToInt32(dlog.textBoxXD.Text);
                m_nYD = Convert.ToInt32(dlog.textBoxYD.Text);
                m_colorGrid = dlog.lalSelectColor.BackColor;
                if (checkBoxViewGrid.Checked) {
                    pictureBoxRotating.Invalidate();
                }
            }
            dlog.Dispose();
        }

        /// <summary>
        /// 画像表示100%ボタンを選択した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonView100P_Click(object sender, System.EventArgs e)
        {
            m_enumImgSize = ImageSize.size100;
            UpdateControl();
        }

        /// <summary>
        /// 画像表示50%ボタンを選択した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonView50P_Click(object sender, System.EventArgs e)
        {
            m_enumImgSize = ImageSize.size50;
            UpdateControl();
        }

        /// <summary>
        /// 画像表示25%ボタンを選択した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonView25P_Click(object sender, System.EventArgs e)
        {
            m_enumImgSize = ImageSize.size25;
            UpdateControl();
        }

        /// <summary>
        /// 画像表示12%ボタンを選択した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonView12P_Click(object sender, EventArgs e)
        {
            m_enumImgSize = ImageSize.size12;
            UpdateControl();
        }

        /// <summary>
        /// 画像全体表示ボタンを選択した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonViewAll_Click(object sender, System.EventArgs e)
        {
            m_enumImgSize = ImageSize.sizeAll;
            UpdateControl();
        }

        /// <summary>
        /// スクロールイベントの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelForScroll_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            pictureBoxRotating.Invalidate();
        }

        /// <summary>
        /// グリッドへの補正基準線の描画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelForScroll_Paint(object sender, PaintEventArgs e)
        {
            Point ptLeft = buttonLeftHandle.Location;
            Point ptRight = buttonRightHandle.Location;
            Graphics g = e.Graphics;

            if (radioButtonLeft2Right.Checked) {
                ptLeft.X += buttonLeftHandle.Width;
                ptLeft.Y += buttonLeftHandle.Height / 2;
                ptRight.Y += buttonRightHandle.Height / 2;
            } else if (radioButtonTop2Bottom.Checked) {
                ptLeft.X += buttonLeftHandle.Width / 2;
                ptLeft.Y += buttonLeftHandle.Height;
                ptRight.X += buttonRightHandle.Width / 2;
            }
            ptLeft = panelForBackFieldEffect.PointToScreen(ptLeft);
            ptLeft = panelForScroll.PointToClient(ptLeft);
            ptRight = panelForBackFieldEffect.PointToScreen(ptRight);
            ptRight = panelForScroll.PointToClient(ptRight);
            Pen pen = new Pen(Color.Black);
            g.DrawLine(pen, ptLeft, ptRight);
            pen.Dispose();
        }
        
        /// <summary>
        /// 増分関数
        /// </summary>
        private void angleIncrement()
        {
            nCnt++;
            try {
                float angle = Convert.ToSingle(txtAngle.Text);
                if (nCnt < 10) {
                    angle += 0.1f;
                } else {
                    angle = (float)Math.Floor(angle);
                    angle++;
                }
                angle = Math.Max(angle, -45);
                angle = Math.Min(angle, 45);
                txtAngle.Text = angle.ToString("f1");
            } catch (Exception ex) {
                ItiApp.WriteBJYLogFile(ex.Message);
            }
        }

        /// <summary>
        /// 減分関数
        /// </summary>
        private void angleDecrement()
        {
            nCnt++;
            try {
                float angle = Convert.ToSingle(txtAngle.Text);
                if (nCnt < 10) {
                    angle -= 0.1f;
                } else {
                    angle = (float)Math.Ceiling(angle);
                    angle--;
                }
                angle = Math.Max(angle, -45);
                angle = Math.Min(angle, 45);
                txtAngle.Text = angle.ToString("f1");
            } catch (Exception ex) {
                ItiApp.WriteBJYLogFile(ex.Message);
            }
        }


        /// <summary>
        /// 指定した角度だけ画像を回転
        /// RotateImageの回りくどい遠慮がちの例外付き
        /// </summary>
        private void RotateImage()
        {
            try {
                float fAngle = Convert.ToSingle(txtAngle.Text);
                RotateImage(fAngle);
            } catch (Exception ex) {
                ItiApp.WriteBJYLogFile(ex.Message);
            }
        }


        /// <summary>
        /// ハンドルボタンの位置を回転
        /// </summary>
        private void RotateHandleButtons()
        {
            float fAngle = 0f;
            try {
                fAngle = Convert.ToSingle(txtAngle.Text);
            } catch (Exception ex) {
                ItiApp.WriteBJYLogFile(ex.Message);
                return;
            }
            fAngle *= Convert.ToSingle(Math.PI / 180);
            if (radioButtonLeft2Right.Checked) {
                int x = panelForScroll.Left - buttonLeftHandle.Width;
                int y = Convert.ToInt32(panelForScroll.Width / 2f *
                    Math.Tan(fAngle));
                y = panelForScroll.Top + panelForScroll.Height / 2 - y - buttonLeftHandle.Height / 2;

                buttonLeftHandle.Location = new Point(x, y);

                x = panelForScroll.Left + panelForScroll.Width;
                y = Convert.ToInt32(panelForScroll.Width / 2f *
                    Math.Tan(fAngle));
                y = panelForScroll.Top + panelForScroll.Height / 2 + y - buttonRightHandle.Height / 2;
                buttonRightHandle.Location = new Point(x, y);
            } else {
                int x = Convert.ToInt32(panelForScroll.Height / 2f *
                    Math.Tan(fAngle));
                x = panelForScroll.Left + panelForScroll.Width / 2 + x - buttonLeftHandle.Width / 2;
                int y = panelForScroll.Top - buttonLeftHandle.Height;

                buttonLeftHandle.Location = new Point(x, y);

                x = Convert.ToInt32(panelForScroll.Height / 2f *
                    Math.Tan(fAngle));
                x = panelForScroll.Left + panelForScroll.Width / 2 - x - buttonRightHandle.Width / 2;
                y = panelForScroll.Bottom;

                buttonRightHandle.Location = new Point(x, y);
            }
        }

        /// <summary>
        /// 減少ボタンを押した時の処理
        /// </summary>
        private void btnMinus_MouseDown(object sender, MouseEventArgs e)
        {
            blMinus = true;  //減少ボタンのフラグをTrue
            nCnt = 0;        //ループ回数設定
            float angle = 0;
            try {
                if (!float.TryParse(txtAngle.Text, out angle)) {
                    MessageBox.Show(Alvelio.Properties.Resources.InvalidNumberValue, Application.ProductName);
                    return;
                }
            } catch (Exception ex) {
                ItiApp.WriteBJYLogFile(ex.Message);
                MessageBox.Show(Alvelio.Properties.Resources.InvalidNumberValue, Application.ProductName);
                return;
            }
            angleDecrement();
            if (checkBoxPreview.Checked) RotateImage();
            RotateHandleButtons();

            pictureBoxRotating.Invalidate();
            panelForScroll.Invalidate();

            //タイマー起動
            this.spinTimer.Interval = 100;  //処理間隔を設定
            this.spinTimer.Start();         //スピンタイマーを起動
        }

        private void btnMinus_MouseUp(object sender, MouseEventArgs e)
        {
            this.spinTimer.Stop();          //スピンタイマーを停止
            this.blMinus = false;            //fMinusFlagをFalse
        }

        private void btnPlus_MouseDown(object sender, MouseEventArgs e)
        {
            this.blPlus = true;
            this.nCnt = 0;
            float angle = 0;
            try {
                if (!float.TryParse(txtAngle.Text, out angle)) {
                    MessageBox.Show(Alvelio.Properties.Resources.InvalidNumberValue, Application.ProductName);
                    return;
                }
            } catch (Exception ex) {
                ItiApp.WriteBJYLogFile(ex.Message);
                MessageBox.Show(Alvelio.Properties.Resources.InvalidNumberValue, Application.ProductName);
                return;
            }
            angleIncrement();
            if (checkBoxPreview.Checked) RotateImage();
            RotateHandleButtons();

            pictureBoxRotating.Invalidate();
            panelForScroll.Invalidate();

            this.spinTimer.Interval = 100;
            this.spinTimer.Start();
        }

        private void btnPlus_MouseUp(object sender, MouseEventArgs e)
        {
            this.spinTimer.Stop();
            this.blPlus = false;
        }

        private void spinTimer_Tick(object sender, EventArgs e)
        {
            if (this.blMinus) {
                angleDecrement();
            } else if (this.blPlus) {
                angleIncrement();
            }
            if (checkBoxPreview.Checked) RotateImage();
            RotateHandleButtons();

            pictureBoxRotating.Invalidate();
            panelForScroll.Invalidate();
        }

        /// <summary>
        /// 閉じる直前の例外の場合の検証
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) //オーバーライドする
        {
            float angle = 0;
            if (this.DialogResult == DialogResult.OK) {
                try {
                    if (!float.TryParse(txtAngle.Text, out angle)) {
                        MessageBox.Show(Alvelio.Properties.Resources.InvalidNumberValue, Application.ProductName);
                        e.Cancel = true;　//閉じないように設定する処理
                    } else {
                        if (Math.Abs(angle) > 45) {
                            MessageBox.Show(Alvelio.Properties.Resources.InvalidValue, Application.ProductName);
                            if (angle > 0) txtAngle.Text = "45";
                            else txtAngle.Text = "-45";
                            e.Cancel = true;
                        }
                    }
                } catch (Exception ex) {
                    MessageBox.Show(Alvelio.Properties.Resources.InvalidNumberValue, Application.ProductName);
                    e.Cancel = true;
                    ex.ToString();
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// 画像のマウスダウン/マウスムーブイベントの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxRotating_MouseDown(object sender, MouseEventArgs e)
        {
            if (pictureBoxRotating.Cursor == Cursors.Hand) {
                ptPicLoc = pictureBoxRotating.Location;
                ptLBtn = pictureBoxRotating.PointToScreen(e.Location);
            }
        }

        private void pictureBoxRotating_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) {
                if (pictureBoxRotating.Cursor == Cursors.Hand) {
                    Point ptNow = pictureBoxRotating.PointToScreen(e.Location);
                    Point ptDiff = new Point(-ptNow.X + ptLBtn.X, -ptNow.Y + ptLBtn.Y);
                    Point ptNewScrollPosition = new Point();
                    if (panelForScroll.HorizontalScroll.Visible) {
                        ptNewScrollPosition.X = Math.Min(panelForScroll.HorizontalScroll.Maximum - panelForScroll.HorizontalScroll.LargeChange,
                            Math.Max(0, -(ptPicLoc.X - ptDiff.X)));
                    } else {
                        ptNewScrollPosition.X = 0;
                    }
                    if (panelForScroll.VerticalScroll.Visible) {
                        ptNewScrollPosition.Y = Math.Min(panelForScroll.VerticalScroll.Maximum - panelForScroll.VerticalScroll.LargeChange,
                            Math.Max(0, -(ptPicLoc.Y - ptDiff.Y)));
                    } else {
                        ptNewScrollPosition.Y = 0;
                    }
                    panelForScroll.AutoScrollPosition = ptNewScrollPosition;
                    pictureBoxRotating.Invalidate();
                }
            }
        }

        /// <summary>
        /// フォームKeyUpイベントの処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RevisionAngleOfBackImage_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space) {
                pictureBoxRotating.Cursor = Cursors.Default;
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Space) {
                Point p = panelForScroll.Location;
                p = panelForScroll.Parent.PointToScreen(p);
                if (MousePosition.X > p.X && MousePosition.X < p.X + panelForScroll.ClientSize.Width &&
                    MousePosition.Y > p.Y && MousePosition.Y < p.Y + panelForScroll.ClientSize.Height) {
                    pictureBoxRotating.Cursor = Cursors.Hand;
                    panelForBackFieldEffect.Focus();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #endregion
    }

}
