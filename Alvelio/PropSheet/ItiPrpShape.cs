/*
 * Edits the style, position and size of the shapes selected in the main view, and shows one of
 * them in a preview box. When the tab control becomes visible, or a tab page paints while the main
 * frame asks for a reload, the selected shapes are gathered and LoadInfo copies their shared
 * values into the controls. LoadSizeInfo then fills the position and size boxes, and
 * UpdateControls enables only what applies to the selection. Style edits go to the shapes straight
 * away. Position and size edits wait for Enter or a check box and then pass through
 * SetChangedToObject, which acts on every selected object, shapes or not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

using Alvelio.Objects;
using Alvelio.MainClasses;

using ArrayList = System.Collections.ArrayList;

namespace Alvelio.PropSheet
{
    /// <summary>
    /// Property form for the selected shapes. m_itilistShape holds the shapes being edited and is
    /// set by LoadInfo. m_DrawingShape is a separate shape that this file only draws in the preview
    /// box. Each change handler writes the new value to every shape in the list, to m_DrawingShape
    /// and to ItiRegistry.AutoValue, then repaints and marks the document modified. bIsLoad is held
    /// true while controls are filled in code, so those handlers do nothing then.
    /// </summary>
    internal class ItiPrpShape : Form
    {
        // プロパティパネルで選択した表を保存するリスト
        public List<ItiShape> m_itilistShape = null;

        // このパネルで編集する図形オブジェクト
        ItiShape m_DrawingShape = new ItiShape(ItiApp.MainFrame.m_itiDoc);
        /// <summary>
        /// Disposed by Dispose only when not null. InitializeComponent never assigns it, so the
        /// child controls are released through the base Dispose instead.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Holds two pages: the shape style page and the position and size page. Its VisibleChanged
        /// event is what reloads every value from the current selection.
        /// </summary>
        private TabControl tabPanels;
        private TabPage tabPage1;
        private GroupBox groupBox4;
        /// <summary>
        /// Picks the shape kind. Item index and ItiKindShape value differ by one, as the commit
        /// handler and LoadInfo both assume.
        /// </summary>
        private ComboBox comboBoxTypeOfStyle;
        /// <summary>
        /// Accepts whole values from 1 to 500. LoadInfo clamps a stored size into this range before
        /// showing it, because Value throws outside Minimum..Maximum.
        /// </summary>
        private NumericUpDown numRoundRectSize;
        /// <summary>
        /// Accepts whole degrees from -360 to 360. Its change handler wraps the value into 0..359
        /// before writing it to the shapes.
        /// </summary>
        private NumericUpDown numericAngle;
        /// <summary>
        /// Holds the star point count, from 5 to 20. UpdateControls enables it only when the
        /// selection holds a star.
        /// </summary>
        private NumericUpDown numericNumberOfBorn;
        /// <summary>
        /// Arrow end size, shown with one decimal place and stepping by 0.1. Its Minimum and
        /// Maximum keep the NumericUpDown defaults of 0 and 100.
        /// </summary>
        private NumericUpDown numericSizeOfEndArrow;
        /// <summary>
        /// Arrow start size, with the same decimals, step and range as the end size box.
        /// </summary>
        private NumericUpDown numericSizeOfBeginArrow;
        /// <summary>
        /// Owner drawn. Its items are empty strings, so each entry's picture comes only from
        /// comboBoxStyleOfBeginArrow_DrawItem, and only its index matters.
        /// </summary>
        private ComboBox comboBoxStyleOfBeginArrow;
        /// <summary>
        /// Owner drawn like the start combo. It starts with no items until LoadInfo adds six empty
        /// ones.
        /// </summary>
        private ComboBox comboBoxStyleOfEndArrow;
        /// <summary>
        /// The selected index is stored directly as m_nFillPattern, so the seven items' order is
        /// the stored pattern number.
        /// </summary>
        private ComboBox comboBoxPatternOfBrush;
        /// <summary>
        /// Serves as a colour swatch through its BackColor. Clicking it opens a colour dialog for
        /// the fill colour.
        /// </summary>
        private Label labelColorOfBrush;
        private CheckBox checkBoxBrush;
        /// <summary>
        /// Dash gap, whole values 1 to 50, written to m_fDash2.
        /// </summary>
        private NumericUpDown numericDistance;
        /// <summary>
        /// Dash length, whole values 1 to 50, written to m_fDash1.
        /// </summary>
        private NumericUpDown numericLengthOfBreakLine;
        private CheckBox checkBoxBreakLine;
        /// <summary>
        /// Pen width from 1.0 to 20. LoadInfo and UpdateControls raise a smaller stored width to 1
        /// before showing it.
        /// </summary>
        private NumericUpDown numericSizeOfPen;
        private Label labelColorOfPen;
        private CheckBox checkBoxLineOutside;
        /// <summary>
        /// The 130 by 130 box has a 3D border. The preview Region is therefore built from
        /// ClientSize, not Size.
        /// </summary>
        public PictureBox pictureBoxPreViewShape;
        private TabPage tabPage2;
        /// <summary>
        /// Writes SetLockRegion to every selected object. When checked, UpdateControls disables the
        /// position and size boxes.
        /// </summary>
        private CheckBox checkLockLocationSize;
        private GroupBox groupBox5;
        /// <summary>
        /// Writes SetLockRate. While it is checked, the width and height boxes follow each other's
        /// edits through szOldSize.
        /// </summary>
        private CheckBox checkMatainRate;
        /// <summary>
        /// Despite the name this is a TextBox, holding the width in the document's current unit.
        /// For a line it holds the line's length instead.
        /// </summary>
        private TextBox numericWidth;
        /// <summary>
        /// A TextBox holding the height in the current unit. It is blank and disabled for lines.
        /// </summary>
        private TextBox numericHeight;
        /// <summary>
        /// Unit captions like this one are filled from ItiDocument.m_arrayUnitTxt by LoadSizeInfo.
        /// The designer text is replaced then.
        /// </summary>
        private Label lblUnitHeight;
        private Label label4;
        private Label lblUnitWidth;
        private Label label8;
        private GroupBox groupBox6;
        /// <summary>
        /// A TextBox holding the vertical position. For a line it shows the upper end rather than
        /// Region.Y.
        /// </summary>
        private TextBox numericY;
        /// <summary>
        /// A TextBox holding the horizontal position in the current unit. It is applied only
        /// through Enter or the lock box.
        /// </summary>
        private TextBox numericX;
        private Label lblUnitX;
        private Label lblUnitY;
        private Label label11;
        private Label label14;
        /// <summary>
        /// Baseline width and height whose ratio is kept while the aspect box is checked.
        /// </summary>
        private SizeF szOldSize = new SizeF();

        /// <summary>
        /// Starts true so no handler acts before the first load finishes.
        /// </summary>
        bool bIsLoad = true;
        /// <summary>
        /// Only builds the controls. Values appear once tabPanels becomes visible and loads the
        /// selection.
        /// </summary>
        public ItiPrpShape()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never set in this class, so this test is normally false. The child
            // controls are released by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Decimal constants use the {lo, mid, hi, flags} form. Flags 65536 is scale 1, so
        /// {1,0,0,65536} is an increment of 0.1 and {10,0,0,65536} is 1.0. Flags -2147483648 is the
        /// sign bit, which makes numericAngle's minimum -360. All spin boxes share one KeyUp and
        /// one LostFocus handler that refill blank text.
        /// </summary>
        private void InitializeComponent()
        {
            this.numericSizeOfEndArrow = new System.Windows.Forms.NumericUpDown();
            this.numericSizeOfBeginArrow = new System.Windows.Forms.NumericUpDown();
            this.comboBoxStyleOfBeginArrow = new System.Windows.Forms.ComboBox();
            this.comboBoxStyleOfEndArrow = new System.Windows.Forms.ComboBox();
            this.comboBoxPatternOfBrush = new System.Windows.Forms.ComboBox();
            this.labelColorOfBrush = new System.Windows.Forms.Label();
            this.checkBoxBrush = new System.Windows.Forms.CheckBox();
            this.numericDistance = new System.Windows.Forms.NumericUpDown();
            this.numericLengthOfBreakLine = new System.Windows.Forms.NumericUpDown();
            this.checkBoxBreakLine = new System.Windows.Forms.CheckBox();
            this.numericSizeOfPen = new System.Windows.Forms.NumericUpDown();
            this.labelColorOfPen = new System.Windows.Forms.Label();
            this.checkBoxLineOutside = new System.Windows.Forms.CheckBox();
            this.tabPanels = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.comboBoxTypeOfStyle = new System.Windows.Forms.ComboBox();
            this.numRoundRectSize = new System.Windows.Forms.NumericUpDown();
            this.numericAngle = new System.Windows.Forms.NumericUpDown();
            this.numericNumberOfBorn = new System.Windows.Forms.NumericUpDown();
            this.pictureBoxPreViewShape = new System.Windows.Forms.PictureBox();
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
            System.Windows.Forms.GroupBox groupBox3 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label18 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label17 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label15 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSizeOfEndArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSizeOfBeginArrow)).BeginInit();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLengthOfBreakLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSizeOfPen)).BeginInit();
            this.tabPanels.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRoundRectSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericNumberOfBorn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreViewShape)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this.numericSizeOfEndArrow);
            groupBox3.Controls.Add(this.numericSizeOfBeginArrow);
            groupBox3.Controls.Add(label18);
            groupBox3.Controls.Add(label17);
            groupBox3.Controls.Add(this.comboBoxStyleOfBeginArrow);
            groupBox3.Controls.Add(this.comboBoxStyleOfEndArrow);
            groupBox3.Controls.Add(label16);
            groupBox3.Controls.Add(label15);
            groupBox3.Location = new System.Drawing.Point(517, 69);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(303, 65);
            groupBox3.TabIndex = 3;
            groupBox3.TabStop = false;
            groupBox3.Text = "矢印設定";
            // 
            // numericSizeOfEndArrow
            // 
            this.numericSizeOfEndArrow.DecimalPlaces = 1;
            this.numericSizeOfEndArrow.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericSizeOfEndArrow.Location = new System.Drawing.Point(251, 39);
            this.numericSizeOfEndArrow.Name = "numericSizeOfEndArrow";
            this.numericSizeOfEndArrow.Size = new System.Drawing.Size(40, 20);
            this.numericSizeOfEndArrow.TabIndex = 7;
            this.numericSizeOfEndArrow.ValueChanged += new System.EventHandler(this.numericSizeOfEndArrow_ValueChanged);
            this.numericSizeOfEndArrow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericSizeOfEndArrow.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numericSizeOfBeginArrow
            // 
            this.numericSizeOfBeginArrow.DecimalPlaces = 1;
            this.numericSizeOfBeginArrow.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericSizeOfBeginArrow.Location = new System.Drawing.Point(104, 41);
            this.numericSizeOfBeginArrow.Name = "numericSizeOfBeginArrow";
            this.numericSizeOfBeginArrow.Size = new System.Drawing.Size(40, 20);
            this.numericSizeOfBeginArrow.TabIndex = 5;
            this.numericSizeOfBeginArrow.ValueChanged += new System.EventHandler(this.numericSizeOfBeginArrow_ValueChanged);
            this.numericSizeOfBeginArrow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericSizeOfBeginArrow.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(172, 43);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(73, 13);
            label18.TabIndex = 6;
            label18.Text = "終点のサイズ:";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(19, 45);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(73, 13);
            label17.TabIndex = 4;
            label17.Text = "始点のサイズ:";
            // 
            // comboBoxStyleOfBeginArrow
            // 
            this.comboBoxStyleOfBeginArrow.Cursor = System.Windows.Forms.Cursors.Default;
            this.comboBoxStyleOfBeginArrow.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxStyleOfBeginArrow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStyleOfBeginArrow.Items.AddRange(new object[] {
            "",
            "",
            "",
            "",
            "",
            "",
            ""});
            this.comboBoxStyleOfBeginArrow.Location = new System.Drawing.Point(51, 14);
            this.comboBoxStyleOfBeginArrow.Name = "comboBoxStyleOfBeginArrow";
            this.comboBoxStyleOfBeginArrow.Size = new System.Drawing.Size(93, 21);
            this.comboBoxStyleOfBeginArrow.TabIndex = 1;
            this.comboBoxStyleOfBeginArrow.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxStyleOfBeginArrow_DrawItem);
            this.comboBoxStyleOfBeginArrow.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStyleOfBeginArrow_SelectionChangeCommitted);
            // 
            // comboBoxStyleOfEndArrow
            // 
            this.comboBoxStyleOfEndArrow.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxStyleOfEndArrow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStyleOfEndArrow.Location = new System.Drawing.Point(198, 14);
            this.comboBoxStyleOfEndArrow.Name = "comboBoxStyleOfEndArrow";
            this.comboBoxStyleOfEndArrow.Size = new System.Drawing.Size(93, 21);
            this.comboBoxStyleOfEndArrow.TabIndex = 3;
            this.comboBoxStyleOfEndArrow.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxStyleOfEndArrow_DrawItem);
            this.comboBoxStyleOfEndArrow.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStyleOfEndArrow_SelectionChangeCommitted);
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(150, 18);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(42, 13);
            label16.TabIndex = 2;
            label16.Text = "終点\u3000:";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(3, 18);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(42, 13);
            label15.TabIndex = 0;
            label15.Text = "始点\u3000:";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.comboBoxPatternOfBrush);
            groupBox2.Controls.Add(this.labelColorOfBrush);
            groupBox2.Controls.Add(this.checkBoxBrush);
            groupBox2.Controls.Add(label13);
            groupBox2.Controls.Add(label12);
            groupBox2.Location = new System.Drawing.Point(517, 5);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(303, 59);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            groupBox2.Text = "塗りつぶし設定";
            // 
            // comboBoxPatternOfBrush
            // 
            this.comboBoxPatternOfBrush.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPatternOfBrush.FormattingEnabled = true;
            this.comboBoxPatternOfBrush.Items.AddRange(new object[] {
            "純色",
            "水平のハッチ",
            "垂直のハッチ",
            "左上から右下への45度のハッチ",
            "左下から右上への45度のハッチ",
            "水平、垂直の格子状のハッチ",
            "45 度の格子状のハッチ"});
            this.comboBoxPatternOfBrush.Location = new System.Drawing.Point(165, 34);
            this.comboBoxPatternOfBrush.Name = "comboBoxPatternOfBrush";
            this.comboBoxPatternOfBrush.Size = new System.Drawing.Size(126, 21);
            this.comboBoxPatternOfBrush.TabIndex = 4;
            this.comboBoxPatternOfBrush.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPatternOfBrush_SelectionChangeCommitted);
            // 
            // labelColorOfBrush
            // 
            this.labelColorOfBrush.AutoSize = true;
            this.labelColorOfBrush.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelColorOfBrush.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelColorOfBrush.Location = new System.Drawing.Point(47, 40);
            this.labelColorOfBrush.Name = "labelColorOfBrush";
            this.labelColorOfBrush.Size = new System.Drawing.Size(39, 15);
            this.labelColorOfBrush.TabIndex = 2;
            this.labelColorOfBrush.Text = "          ";
            this.labelColorOfBrush.Click += new System.EventHandler(this.labelColorOfBrush_Click);
            // 
            // checkBoxBrush
            // 
            this.checkBoxBrush.AutoSize = true;
            this.checkBoxBrush.Location = new System.Drawing.Point(11, 17);
            this.checkBoxBrush.Name = "checkBoxBrush";
            this.checkBoxBrush.Size = new System.Drawing.Size(108, 17);
            this.checkBoxBrush.TabIndex = 0;
            this.checkBoxBrush.Text = "図形を塗りつぶす";
            this.checkBoxBrush.UseVisualStyleBackColor = true;
            this.checkBoxBrush.CheckedChanged += new System.EventHandler(this.checkBoxBrush_CheckedChanged);
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(110, 38);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(49, 13);
            label13.TabIndex = 3;
            label13.Text = "スタイル :";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(19, 41);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(25, 13);
            label12.TabIndex = 1;
            label12.Text = "色 :";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.numericDistance);
            groupBox1.Controls.Add(this.numericLengthOfBreakLine);
            groupBox1.Controls.Add(this.checkBoxBreakLine);
            groupBox1.Controls.Add(label10);
            groupBox1.Controls.Add(label9);
            groupBox1.Controls.Add(this.numericSizeOfPen);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(this.labelColorOfPen);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(this.checkBoxLineOutside);
            groupBox1.Location = new System.Drawing.Point(316, 5);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(195, 130);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "線設定";
            // 
            // numericDistance
            // 
            this.numericDistance.Location = new System.Drawing.Point(148, 98);
            this.numericDistance.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericDistance.Name = "numericDistance";
            this.numericDistance.Size = new System.Drawing.Size(40, 20);
            this.numericDistance.TabIndex = 9;
            this.numericDistance.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericDistance.ValueChanged += new System.EventHandler(this.numericDistance_ValueChanged);
            this.numericDistance.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericDistance.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numericLengthOfBreakLine
            // 
            this.numericLengthOfBreakLine.Location = new System.Drawing.Point(56, 98);
            this.numericLengthOfBreakLine.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericLengthOfBreakLine.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLengthOfBreakLine.Name = "numericLengthOfBreakLine";
            this.numericLengthOfBreakLine.Size = new System.Drawing.Size(40, 20);
            this.numericLengthOfBreakLine.TabIndex = 7;
            this.numericLengthOfBreakLine.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLengthOfBreakLine.ValueChanged += new System.EventHandler(this.numericLengthOfBreakLine_ValueChanged);
            this.numericLengthOfBreakLine.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericLengthOfBreakLine.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // checkBoxBreakLine
            // 
            this.checkBoxBreakLine.AutoSize = true;
            this.checkBoxBreakLine.Location = new System.Drawing.Point(20, 72);
            this.checkBoxBreakLine.Name = "checkBoxBreakLine";
            this.checkBoxBreakLine.Size = new System.Drawing.Size(78, 17);
            this.checkBoxBreakLine.TabIndex = 5;
            this.checkBoxBreakLine.Text = "破線にする";
            this.checkBoxBreakLine.UseVisualStyleBackColor = true;
            this.checkBoxBreakLine.CheckedChanged += new System.EventHandler(this.checkBoxBreakLine_CheckedChanged);
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(109, 102);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(37, 13);
            label10.TabIndex = 8;
            label10.Text = "間隔 :";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(17, 102);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(33, 13);
            label9.TabIndex = 6;
            label9.Text = "長さ :";
            // 
            // numericSizeOfPen
            // 
            this.numericSizeOfPen.Location = new System.Drawing.Point(148, 42);
            this.numericSizeOfPen.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericSizeOfPen.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numericSizeOfPen.Name = "numericSizeOfPen";
            this.numericSizeOfPen.Size = new System.Drawing.Size(40, 20);
            this.numericSizeOfPen.TabIndex = 4;
            this.numericSizeOfPen.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numericSizeOfPen.ValueChanged += new System.EventHandler(this.numericSizeOfPen_ValueChanged);
            this.numericSizeOfPen.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericSizeOfPen.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(109, 46);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(33, 13);
            label7.TabIndex = 3;
            label7.Text = "太さ :";
            // 
            // labelColorOfPen
            // 
            this.labelColorOfPen.AutoSize = true;
            this.labelColorOfPen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelColorOfPen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelColorOfPen.Location = new System.Drawing.Point(57, 42);
            this.labelColorOfPen.Name = "labelColorOfPen";
            this.labelColorOfPen.Size = new System.Drawing.Size(39, 15);
            this.labelColorOfPen.TabIndex = 2;
            this.labelColorOfPen.Text = "          ";
            this.labelColorOfPen.Click += new System.EventHandler(this.labelColorOfPen_Click);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(17, 43);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(25, 13);
            label5.TabIndex = 1;
            label5.Text = "色 :";
            // 
            // checkBoxLineOutside
            // 
            this.checkBoxLineOutside.AutoSize = true;
            this.checkBoxLineOutside.Location = new System.Drawing.Point(20, 18);
            this.checkBoxLineOutside.Name = "checkBoxLineOutside";
            this.checkBoxLineOutside.Size = new System.Drawing.Size(90, 17);
            this.checkBoxLineOutside.TabIndex = 0;
            this.checkBoxLineOutside.Text = "線を表示する";
            this.checkBoxLineOutside.UseVisualStyleBackColor = true;
            this.checkBoxLineOutside.CheckedChanged += new System.EventHandler(this.checkBoxLineOutside_CheckedChanged);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(52, 76);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(63, 13);
            label6.TabIndex = 3;
            label6.Text = "角丸サイズ:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 16);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(0, 13);
            label1.TabIndex = 23;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(75, 49);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(40, 13);
            label2.TabIndex = 1;
            label2.Text = "角数 : ";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(54, 103);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(61, 13);
            label3.TabIndex = 5;
            label3.Text = "回転角度 :";
            // 
            // tabPanels
            // 
            this.tabPanels.Controls.Add(this.tabPage1);
            this.tabPanels.Controls.Add(this.tabPage2);
            this.tabPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanels.Location = new System.Drawing.Point(0, 0);
            this.tabPanels.Name = "tabPanels";
            this.tabPanels.SelectedIndex = 0;
            this.tabPanels.Size = new System.Drawing.Size(835, 166);
            this.tabPanels.TabIndex = 1;
            this.tabPanels.VisibleChanged += new System.EventHandler(this.tabPanels_VisibleChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(groupBox3);
            this.tabPage1.Controls.Add(groupBox2);
            this.tabPage1.Controls.Add(groupBox1);
            this.tabPage1.Controls.Add(this.pictureBoxPreViewShape);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(827, 140);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "図形";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.tabShape_Paint);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comboBoxTypeOfStyle);
            this.groupBox4.Controls.Add(this.numRoundRectSize);
            this.groupBox4.Controls.Add(this.numericAngle);
            this.groupBox4.Controls.Add(label6);
            this.groupBox4.Controls.Add(this.numericNumberOfBorn);
            this.groupBox4.Controls.Add(label1);
            this.groupBox4.Controls.Add(label2);
            this.groupBox4.Controls.Add(label3);
            this.groupBox4.Location = new System.Drawing.Point(138, 5);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(171, 130);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "図形形状";
            // 
            // comboBoxTypeOfStyle
            // 
            this.comboBoxTypeOfStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTypeOfStyle.FormattingEnabled = true;
            this.comboBoxTypeOfStyle.Items.AddRange(new object[] {
            "直線",
            "四角形",
            "楕円",
            "丸い四角形",
            "星形",
            "ひし形",
            "ハート形",
            "チェックマーク１",
            "チェックマーク２"});
            this.comboBoxTypeOfStyle.Location = new System.Drawing.Point(12, 16);
            this.comboBoxTypeOfStyle.Name = "comboBoxTypeOfStyle";
            this.comboBoxTypeOfStyle.Size = new System.Drawing.Size(149, 21);
            this.comboBoxTypeOfStyle.TabIndex = 0;
            this.comboBoxTypeOfStyle.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTypeOfStyle_SelectionChangeCommitted);
            // 
            // numRoundRectSize
            // 
            this.numRoundRectSize.Location = new System.Drawing.Point(121, 72);
            this.numRoundRectSize.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numRoundRectSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRoundRectSize.Name = "numRoundRectSize";
            this.numRoundRectSize.Size = new System.Drawing.Size(40, 20);
            this.numRoundRectSize.TabIndex = 4;
            this.numRoundRectSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRoundRectSize.ValueChanged += new System.EventHandler(this.numRoundRectSize_ValueChanged);
            this.numRoundRectSize.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numRoundRectSize.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numericAngle
            // 
            this.numericAngle.Location = new System.Drawing.Point(121, 99);
            this.numericAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numericAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numericAngle.Name = "numericAngle";
            this.numericAngle.Size = new System.Drawing.Size(40, 20);
            this.numericAngle.TabIndex = 6;
            this.numericAngle.ValueChanged += new System.EventHandler(this.numericAngle_ValueChanged);
            this.numericAngle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericAngle.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numericNumberOfBorn
            // 
            this.numericNumberOfBorn.Location = new System.Drawing.Point(121, 45);
            this.numericNumberOfBorn.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericNumberOfBorn.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericNumberOfBorn.Name = "numericNumberOfBorn";
            this.numericNumberOfBorn.Size = new System.Drawing.Size(40, 20);
            this.numericNumberOfBorn.TabIndex = 2;
            this.numericNumberOfBorn.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericNumberOfBorn.ValueChanged += new System.EventHandler(this.numericNumberOfBorn_ValueChanged);
            this.numericNumberOfBorn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericNumberOfBorn.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // pictureBoxPreViewShape
            // 
            this.pictureBoxPreViewShape.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pictureBoxPreViewShape.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxPreViewShape.Location = new System.Drawing.Point(5, 5);
            this.pictureBoxPreViewShape.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxPreViewShape.Name = "pictureBoxPreViewShape";
            this.pictureBoxPreViewShape.Size = new System.Drawing.Size(130, 130);
            this.pictureBoxPreViewShape.TabIndex = 14;
            this.pictureBoxPreViewShape.TabStop = false;
            this.pictureBoxPreViewShape.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreViewShape_Paint);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.checkLockLocationSize);
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.groupBox6);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(827, 140);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "位置とサイズ";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Paint += new System.Windows.Forms.PaintEventHandler(this.tabShape_Paint);
            // 
            // checkLockLocationSize
            // 
            this.checkLockLocationSize.AutoSize = true;
            this.checkLockLocationSize.Location = new System.Drawing.Point(400, 26);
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
            this.groupBox5.Size = new System.Drawing.Size(375, 70);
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
            this.numericWidth.TextChanged += new System.EventHandler(this.numericWidth_TextChanged);
            this.numericWidth.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
            this.numericWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
            this.numericWidth.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
            // 
            // numericHeight
            // 
            this.numericHeight.Location = new System.Drawing.Point(242, 19);
            this.numericHeight.Name = "numericHeight";
            this.numericHeight.Size = new System.Drawing.Size(49, 20);
            this.numericHeight.TabIndex = 4;
            this.numericHeight.TextChanged += new System.EventHandler(this.numericHeight_TextChanged);
            this.numericHeight.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
            this.numericHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
            this.numericHeight.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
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
            this.numericY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
            this.numericY.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
            // 
            // numericX
            // 
            this.numericX.Location = new System.Drawing.Point(62, 20);
            this.numericX.Name = "numericX";
            this.numericX.Size = new System.Drawing.Size(49, 20);
            this.numericX.TabIndex = 1;
            this.numericX.GotFocus += new System.EventHandler(this.numericLocationSize_GotFocus);
            this.numericX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLocationSize_KeyDown);
            this.numericX.LostFocus += new System.EventHandler(this.numericLocationSize_LostFocus);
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
            // ItiPrpShape
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(835, 166);
            this.Controls.Add(this.tabPanels);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItiPrpShape";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "図形";
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSizeOfEndArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSizeOfBeginArrow)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLengthOfBreakLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSizeOfPen)).EndInit();
            this.tabPanels.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRoundRectSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericNumberOfBorn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreViewShape)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.ResumeLayout(false);
        }

        // 矢印の線端用筆記具を設定
        private void comboBoxStyleOfBeginArrow_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Each item is drawn as a short line with the style's cap at its start, and index 0
            // gets no cap. Custom cap coordinates scale with pen width times WidthScale, so index
            // 1 with the 3-wide pen gives 3 × 2.3 = 6.9 per cap unit. Nothing is drawn while
            // bIsLoad is set or for index -1.
            if (bIsLoad)
                return;
            // Index 0, plain line, and any index above 5 keep a scale of 1.
            float widthScale = 1;
            // アイテムがない場合は戻る
            if (e.Index < 0)
                return;

            // Each arrow style scales its cap separately, so all caps read at a similar size on
            // the same 3-pixel pen.
            switch (e.Index)
            {
                case (1):
                    widthScale = 2.3f;
                    break;
                case (2):
                    widthScale = 1;
                    break;
                case (3):
                    widthScale = 2.4f;
                    break;
                case (4):
                    widthScale = 2.2f;
                    break;
                case (5):
                    widthScale = 2f;
                    break;
            }
            // The pen is always black and 3 pixels wide, whatever the selected shapes' own pen
            // settings.
            Pen drawingPen = new Pen(Color.Black, 3.0F);
            Point[] myArrow;
            // 矢印の線端用筆記具を設定
            switch (e.Index)
            {
                // A triangle with its tip at (0, 0) and base at y = -2 is passed as the fill path,
                // so GDI+ fills it. A base inset of 2 ends the line at the triangle's base.
                case (1): // 矢尻はオープン
                    myArrow = new Point[] { new Point(-1, -2), new Point(0, 0), new Point(1, -2), new Point(-1, -2), };
                    System.Drawing.Drawing2D.GraphicsPath pathCustomCap1 = new System.Drawing.Drawing2D.GraphicsPath();
                    pathCustomCap1.AddPolygon(myArrow);
                    System.Drawing.Drawing2D.CustomLineCap customArrow1 = new System.Drawing.Drawing2D.CustomLineCap(pathCustomCap1, null, System.Drawing.Drawing2D.LineCap.Custom, 2f);
                    customArrow1.WidthScale = widthScale;
                    drawingPen.CustomStartCap = customArrow1;
                    customArrow1.Dispose(); pathCustomCap1.Dispose();
                    break;
                // These points form a V with no base. It is passed as the stroke path, so only its
                // two sides are drawn, with a triangle base cap and no inset.
                case (2): // 矢尻を三角形に
                    PointF[] LinePoints = {
                                      new PointF(-2.0F, -4.0F),
                                      new PointF(0.0F, -0.75F),
                                      new PointF(2.0F, -4.0F)
                                  };

                    System.Drawing.Drawing2D.GraphicsPath lineCapPath = new System.Drawing.Drawing2D.GraphicsPath();
                    lineCapPath.AddLines(LinePoints);
                    System.Drawing.Drawing2D.CustomLineCap customArrow2 = new System.Drawing.Drawing2D.CustomLineCap(null,
                                                           lineCapPath,
                                                           System.Drawing.Drawing2D.LineCap.Triangle, 0f);
                    customArrow2.WidthScale = widthScale;
                    drawingPen.CustomStartCap = customArrow2;
                    customArrow2.Dispose(); lineCapPath.Dispose();
                    break;
                // The fifth point, (0, -1), cuts a notch into the triangle's base, which gives a
                // barbed head. It is filled, with an inset of one cap unit.
                case (3): // 矢尻を2重の矢印に
                    myArrow = new Point[] { new Point(-1, -2), new Point(0, 0), new Point(1, -2), new Point(0, -1), new Point(-1, -2), };
                    System.Drawing.Drawing2D.GraphicsPath pathCustomCap3 = new System.Drawing.Drawing2D.GraphicsPath();
                    pathCustomCap3.AddPolygon(myArrow);
                    pathCustomCap3.AddPolygon(myArrow);
                    System.Drawing.Drawing2D.CustomLineCap customArrow3 = new System.Drawing.Drawing2D.CustomLineCap(pathCustomCap3, null, System.Drawing.Drawing2D.LineCap.Custom, 1f);
                    customArrow3.WidthScale = widthScale;
                    drawingPen.CustomStartCap = customArrow3;
                    customArrow3.Dispose(); pathCustomCap3.Dispose();
                    break;
                // The points (0,0), (1,-1), (0,-2) and (-1,-1) form a diamond two units long, with
                // its point at the line's end.
                case (4): // 矢尻を菱形に
                    myArrow = new Point[] { new Point(-1, -1), new Point(0, 0), new Point(1, -1), new Point(0, -2), new Point(-1, -1), };
                    System.Drawing.Drawing2D.GraphicsPath pathCustomCap4 = new System.Drawing.Drawing2D.GraphicsPath();
                    pathCustomCap4.AddPolygon(myArrow);
                    pathCustomCap4.AddPolygon(myArrow);
                    System.Drawing.Drawing2D.CustomLineCap customArrow4 = new System.Drawing.Drawing2D.CustomLineCap(pathCustomCap4, null, System.Drawing.Drawing2D.LineCap.Custom, 1f);
                    customArrow4.WidthScale = widthScale;
                    drawingPen.CustomStartCap = customArrow4;
                    customArrow4.Dispose(); pathCustomCap4.Dispose();
                    break;
                // A 2 by 2 circle centred at (0, -1) that just touches the line's end point at (0,
                // 0).
                case (5): // 矢尻を丸ポチに
                    System.Drawing.Drawing2D.GraphicsPath pathCustomCap5 = new System.Drawing.Drawing2D.GraphicsPath();
                    pathCustomCap5.AddEllipse(-1, -2, 2, 2);
                    System.Drawing.Drawing2D.CustomLineCap customArrow5 = new System.Drawing.Drawing2D.CustomLineCap(pathCustomCap5, null, System.Drawing.Drawing2D.LineCap.Custom, 1f);
                    customArrow5.WidthScale = widthScale;
                    drawingPen.CustomStartCap = customArrow5;
                    customArrow5.Dispose(); pathCustomCap5.Dispose();
                    break;
            }
            // The background, including the highlight for a selected item, is painted before the
            // line so that the line stays visible.
            e.DrawBackground();
            // The line runs from x = 10 to 10 short of the right edge, at the item's vertical
            // middle.
            e.Graphics.DrawLine(drawingPen, 10, (e.Bounds.Bottom + e.Bounds.Top) / 2, e.Bounds.Right - 10, (e.Bounds.Bottom + e.Bounds.Top) / 2);
            // The pen is released once the line is drawn. The cap objects were released inside
            // each case, after being assigned to the pen.
            drawingPen.Dispose();
            e.DrawFocusRectangle();
        }

        // 矢印の先端用筆記具を設定
        private void comboBoxStyleOfEndArrow_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Same styles and scales as the begin combo, with caps on the end of the line.
            if (bIsLoad)
                return;
            // アイテムがない場合は戻る
            if (e.Index < 0)
                return;
            // Here the index check comes before the scale is set, but the scale table matches the
            // begin combo's.
            float widthScale = 1;
            switch (e.Index)
            {
                case (1):
                    widthScale = 2.3f;
                    break;
                case (2):
                    widthScale = 1;
                    break;
                case (3):
                    widthScale = 2.4f;
                    break;
                case (4):
                    widthScale = 2.2f;
                    break;
                case (5):
                    widthScale = 2f;
                    break;
            }

            // The pen is the same fixed 3-pixel black pen as in the begin combo, so both lists
            // look alike.
            Pen drawingPen = new Pen(Color.Black, 3.0F);
            Point[] myArrow;
            // 矢印の線端用筆記具を設定
            switch (e.Index)
            {
                case (1): // 矢尻はオープン
                    myArrow = new Point[] { new Point(-1, -2), new Point(0, 0), new Point(1, -2), new Point(-1, -2), };
                    System.Drawing.Drawing2D.GraphicsPath pathCustomCap1 = new System.Drawing.Drawing2D.GraphicsPath();
                    pathCustomCap1.AddPolygon(myArrow);
                    System.Drawing.Drawing2D.CustomLineCap customArrow1 = new System.Drawing.Drawing2D.CustomLineCap(pathCustomCap1, null, System.Drawing.Drawing2D.LineCap.Custom, 2f);
                    customArrow1.WidthScale = widthScale;
                    drawingPen.CustomEndCap = customArrow1;
                    customArrow1.Dispose(); pathCustomCap1.Dispose();
                    break;
                case (2): // 矢尻を三角形に
                    PointF[] LinePoints = {
                                      new PointF(-2.0F, -4.0F),
                                      new PointF(0.0F, -0.75F),
                                      new PointF(2.0F, -4.0F)
                                  };

                    System.Drawing.Drawing2D.GraphicsPath lineCapPath = new System.Drawing.Drawing2D.GraphicsPath();
                    lineCapPath.AddLines(LinePoints);
                    // The constructor without a base inset uses an inset of 0, the same as the
                    // begin combo's explicit 0f.
                    System.Drawing.Drawing2D.CustomLineCap customArrow2 = new System.Drawing.Drawing2D.CustomLineCap(null,
                                                           lineCapPath,
                                                           System.Drawing.Drawing2D.LineCap.Triangle);
                    customArrow2.WidthScale = widthScale;
                    drawingPen.CustomEndCap = customArrow2;
                    customArrow2.Dispose(); lineCapPath.Dispose();
                    break;
                case (3): // 矢尻を2重の矢印に
                    myArrow = new Point[] { new Point(-1, -2), new Point(0, 0), new Point(1, -2), new Point(0, -1), new Point(-1, -2), };
                    System.Drawing.Drawing2D.GraphicsPath pathCustomCap3 = new System.Drawing.Drawing2D.GraphicsPath();
                    pathCustomCap3.AddPolygon(myArrow);
                    pathCustomCap3.AddPolygon(myArrow);
                    System.Drawing.Drawing2D.CustomLineCap customArrow3 = new System.Drawing.Drawing2D.CustomLineCap(pathCustomCap3, null, System.Drawing.Drawing2D.LineCap.Custom, 1f);
                    customArrow3.WidthScale = widthScale;
                    drawingPen.CustomEndCap = customArrow3;
                    customArrow3.Dispose(); pathCustomCap3.Dispose();
                    break;
                case (4): // 矢尻を菱形に
                    myArrow = new Point[] { new Point(-1, -1), new Point(0, 0), new Point(1, -1), new Point(0, -2), new Point(-1, -1), };
                    System.Drawing.Drawing2D.GraphicsPath pathCustomCap4 = new System.Drawing.Drawing2D.GraphicsPath();
                    pathCustomCap4.AddPolygon(myArrow);
                    pathCustomCap4.AddPolygon(myArrow);
                    System.Drawing.Drawing2D.CustomLineCap customArrow4 = new System.Drawing.Drawing2D.CustomLineCap(pathCustomCap4, null, System.Drawing.Drawing2D.LineCap.Custom, 1f);
                    customArrow4.WidthScale = widthScale;
                    drawingPen.CustomEndCap = customArrow4;
                    customArrow4.Dispose(); pathCustomCap4.Dispose();
                    break;
                case (5): // 矢尻を丸ポチに
                    System.Drawing.Drawing2D.GraphicsPath pathCustomCap5 = new System.Drawing.Drawing2D.GraphicsPath();
                    pathCustomCap5.AddEllipse(-1, -2, 2, 2);
                    System.Drawing.Drawing2D.CustomLineCap customArrow5 = new System.Drawing.Drawing2D.CustomLineCap(pathCustomCap5, null, System.Drawing.Drawing2D.LineCap.Custom, 1f);
                    customArrow5.WidthScale = widthScale;
                    drawingPen.CustomEndCap = customArrow5;
                    customArrow5.Dispose(); pathCustomCap5.Dispose();
                    break;
            }
            e.DrawBackground();
            // The line runs across the item at its vertical middle, 10 pixels in from each side,
            // so the end cap sits near the right edge.
            e.Graphics.DrawLine(drawingPen, 10, (e.Bounds.Bottom + e.Bounds.Top) / 2, e.Bounds.Right - 10, (e.Bounds.Bottom + e.Bounds.Top) / 2);
            drawingPen.Dispose();
            e.DrawFocusRectangle();
        }

        // 回転角度の設定
        private void numericAngle_ValueChanged(object sender, EventArgs e)
        {
            // Values set in code while bIsLoad is true, by LoadInfo, tabShape_Paint or the kind
            // handler, stop here and never reach the shapes.
            if (bIsLoad)
                return;
            // The control allows -360 to 360, and values are wrapped into 0..359: 360 becomes 0
            // and -90 becomes 270. Setting Value here raises this handler again with the wrapped
            // value before the rest of this call runs.
            if (numericAngle.Value >= 360)
                numericAngle.Value = numericAngle.Value - 360;
            if (numericAngle.Value < 0)
                numericAngle.Value = 360 + numericAngle.Value;

            // When 360 is entered, the nested call and this call both write the wrapped 0. Every
            // shape therefore receives the same angle twice.
            ItiShape shape = null;
            ItiGroup group;
            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                // The cast always succeeds, because m_itilistShape is a List of ItiShape.
                shape = (ItiShape)obj2;

                // Angle is set through its property, so any work the shape does on rotation runs
                // for each shape in turn.
                shape.Angle = Convert.ToSingle(numericAngle.Value);
                //group object
                if (obj2.m_bIsGroupMember && obj2.m_itiGroupParent != null)
                {
                    // A grouped member changes its group's bounds, so the group Region is
                    // recomputed from all its members.
                    group = obj2.m_itiGroupParent as ItiGroup;
                    group.m_bChildResize = true;
                    group.Region = ItiApp.MainFrame.m_itiObjView.CalcGroupRegion(group.m_listGroupObject);
                    group.m_bChildResize = false;
                }
            }

            // The value is kept in ItiRegistry.AutoValue as the default for new shapes, as in the
            // other handlers.
            ItiRegistry.AutoValue.ItiShapeAngle = Convert.ToSingle(numericAngle.Value);

            // Both the main view and the preview are invalidated. The repaint happens later, from
            // the message loop.
            UpdateView();
            // Every handler here marks the document modified before asking the main frame to
            // refresh its tool strip.
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 線を表示する設定
        private void checkBoxLineOutside_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            // The undo snapshot is taken before any shape changes. It is skipped while
            // IsPreviewObjectPanel is set.
            if (!ItiApp.IsPreviewObjectPanel)
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

            // Only the last shape is left in shape after the loop. Nothing after the loop reads
            // it.
            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Every selected shape gets the value, and m_DrawingShape gets it below so the
                // preview matches.
                shape.m_bEdged = checkBoxLineOutside.Checked;
            }

            m_DrawingShape.m_bEdged = checkBoxLineOutside.Checked;
            ItiRegistry.AutoValue.ItiShapeIsEdged = checkBoxLineOutside.Checked;

            // Repainting comes before UpdateControls, so the view shows the flag as the user set
            // it, even if UpdateControls then forces it back.
            UpdateView();
            // UpdateControls re-applies the rule that a fillable shape keeps an outline or a fill.
            // Clearing one here can therefore lock the other on.
            UpdateControls();

            // When UpdateControls forced the fill on, that nested handler has already marked the
            // document and recorded its own undo step.
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 破線にする設定
        private void checkBoxBreakLine_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            if (!ItiApp.IsPreviewObjectPanel)
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

            // Dash settings go to lines, check marks and fillable shapes alike. Whether dashes are
            // drawn depends on each shape's own outline flag.
            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Setting the flag off also copies the shown length and gap, so a later switch
                // back on starts from those values.
                shape.m_bDashLine = checkBoxBreakLine.Checked;
                // Turning dashes on also copies the shown length and gap, so shapes that had other
                // values take these.
                shape.m_fDash1 = Convert.ToSingle(numericLengthOfBreakLine.Value);
                shape.m_fDash2 = Convert.ToSingle(numericDistance.Value);
            }

            // The preview takes the same flag and both dash numbers, so it redraws with the new
            // pattern.
            m_DrawingShape.m_bDashLine = checkBoxBreakLine.Checked;
            m_DrawingShape.m_fDash1 = Convert.ToSingle(numericLengthOfBreakLine.Value);
            m_DrawingShape.m_fDash2 = Convert.ToSingle(numericDistance.Value);

            // All three dash values are saved together as defaults for new shapes.
            ItiRegistry.AutoValue.ItiShapeIsDashLine = checkBoxBreakLine.Checked;
            ItiRegistry.AutoValue.ItiShapeFDash1 = m_DrawingShape.m_fDash1;
            ItiRegistry.AutoValue.ItiShapeFDash2 = m_DrawingShape.m_fDash2;

            UpdateView();
            // UpdateControls enables the length and gap boxes only when the shape whose state is
            // shown is dashed.
            UpdateControls();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 塗りつぶす設定
        private void checkBoxBrush_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            if (!ItiApp.IsPreviewObjectPanel)
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);


            // Lines and check marks also get the flag here. UpdateControls resets them to unfilled
            // straight afterwards.
            ItiShape shape = null;
            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                shape.m_bFilled = checkBoxBrush.Checked;
            }

            // The preview's fill follows the box, whatever kind the preview shape is.
            m_DrawingShape.m_bFilled = checkBoxBrush.Checked;
            ItiRegistry.AutoValue.ItiShapeIsFilled = checkBoxBrush.Checked;

            UpdateView();
            // If fill is cleared while outline is off, UpdateControls sets the outline box. With
            // bIsLoad false, that raises checkBoxLineOutside_CheckedChanged, which records a
            // second undo step and outlines every shape.
            UpdateControls();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 破線の長さの設定
        private void numericLengthOfBreakLine_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            // The spin-box handlers, unlike the check boxes and combos, record no undo snapshot
            // before writing.
            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Convert.ToSingle takes the decimal Value as is. The control keeps it between 1
                // and 50.
                shape.m_fDash1 = Convert.ToSingle(numericLengthOfBreakLine.Value);
            }
            m_DrawingShape.m_fDash1 = Convert.ToSingle(numericLengthOfBreakLine.Value);

            // The new length becomes the default dash length for shapes created later.
            ItiRegistry.AutoValue.ItiShapeFDash1 = Convert.ToSingle(numericLengthOfBreakLine.Value);

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 破線の間隔の設定
        private void numericDistance_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Every selected shape takes the gap, whether or not it is currently dashed.
                shape.m_fDash2 = Convert.ToSingle(numericDistance.Value);
            }
            m_DrawingShape.m_fDash2 = Convert.ToSingle(numericDistance.Value);

            ItiRegistry.AutoValue.ItiShapeFDash2 = Convert.ToSingle(numericDistance.Value);

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 線の太さの設定
        private void numericSizeOfPen_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // All selected shapes take the width, including those that draw no outline.
                shape.m_fPenWidth = Convert.ToSingle(numericSizeOfPen.Value);
            }
            m_DrawingShape.m_fPenWidth = Convert.ToSingle(numericSizeOfPen.Value);

            // The width is saved as the default pen width.
            ItiRegistry.AutoValue.ItiShapeFPenWidth = Convert.ToSingle(numericSizeOfPen.Value);

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();

        }

        // 始点の矢印の大きさの設定
        private void numericSizeOfBeginArrow_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Non-line shapes in a mixed selection also take the arrow size, though only lines
                // enable these controls.
                shape.m_fSizeBeginPt = Convert.ToSingle(numericSizeOfBeginArrow.Value);
            }
            m_DrawingShape.m_fSizeBeginPt = Convert.ToSingle(numericSizeOfBeginArrow.Value);

            // The default comes from the preview shape, which has just taken the same value.
            ItiRegistry.AutoValue.ItiShapeSizeBeginPt = m_DrawingShape.m_fSizeBeginPt;

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 終点の矢印の大きさの設定
        private void numericSizeOfEndArrow_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // As with the start size, every selected shape takes the value.
                shape.m_fSizeEndPt = Convert.ToSingle(numericSizeOfEndArrow.Value);
            }
            m_DrawingShape.m_fSizeEndPt = Convert.ToSingle(numericSizeOfEndArrow.Value);

            ItiRegistry.AutoValue.ItiShapeSizeEndPt = m_DrawingShape.m_fSizeEndPt;

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 色変更設定（フォーム）
        private void labelColorOfBrush_Click(object sender, EventArgs e)
        {
            // With no selection there is nothing to colour. The dialog starts from the first
            // selected shape's colour. Cancel leaves shapes, defaults and undo untouched.
            if (m_itilistShape == null || m_itilistShape.Count < 1)
                return;
            // The dialog is created on each click, so its custom colours are not kept between
            // clicks.
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
            // ShowHelp adds a Help button to the dialog.
            dlg.ShowHelp = true;

            ItiShape shapeProperty = null;
            // The first shape's fill colour is the starting colour, even when the selected shapes
            // differ and the swatch shows InactiveBorder.
            shapeProperty = m_itilistShape[0];
            dlg.Color = shapeProperty.m_colorBrush;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The undo snapshot is taken only after OK, so cancelling leaves the undo history
                // untouched.
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                foreach (ItiDrawObject obj2 in m_itilistShape)
                {
                    shapeProperty = (ItiShape)obj2;
                    shapeProperty.m_colorBrush = dlg.Color;
                }
                m_DrawingShape.m_colorBrush = dlg.Color;
                // The swatch shows the chosen colour, and the saved default is read back from it.
                labelColorOfBrush.BackColor = dlg.Color;

                ItiRegistry.AutoValue.ItiShapeBrushColor = labelColorOfBrush.BackColor;

                UpdateView();

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        // 色変更設定（ペン）
        private void labelColorOfPen_Click(object sender, EventArgs e)
        {
            if (m_itilistShape == null || m_itilistShape.Count < 1)
                return;
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
            dlg.ShowHelp = true;

            ItiShape shapeProperty = null;
            // The dialog starts from the first shape's pen colour.
            shapeProperty = m_itilistShape[0];
            dlg.Color = shapeProperty.m_colorPen;

            // [ＯＫ]ボタンが選ばれたら
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (!ItiApp.IsPreviewObjectPanel)
                    ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

                foreach (ItiDrawObject obj2 in m_itilistShape)
                {
                    shapeProperty = (ItiShape)obj2;
                    shapeProperty.m_colorPen = dlg.Color;
                }

                m_DrawingShape.m_colorPen = dlg.Color;
                // The pen swatch takes the new colour, and the default pen colour below is read
                // from it.
                labelColorOfPen.BackColor = dlg.Color;

                ItiRegistry.AutoValue.ItiShapePenColor = labelColorOfPen.BackColor;

                UpdateView();

                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }

        // プレビュー用ピクチャボックスのペイント
        private void pictureBoxPreViewShape_Paint(object sender, PaintEventArgs e)
        {
            // During a load the preview shape may only be partly set, so painting waits until
            // bIsLoad is cleared.
            if (bIsLoad)
                return;
            if (m_itilistShape == null || m_itilistShape.Count < 1)
                return;
            // m_DrawingShape.m_shape is none when the selection mixes kinds, and nothing is drawn
            // then.
            if (m_DrawingShape.m_shape == ItiKindShape.none)
                return;

            // m_DrawingShape.Region is set in points unless the document shows pixels, so the page
            // unit must match or the preview is scaled wrongly.
            if (!ItiDocument.DisplaySystemPixelUnit)
                e.Graphics.PageUnit = GraphicsUnit.Point;

            // プロパティで指定した設定で線を引く
            m_DrawingShape.Draw(this, e.Graphics, false, false);
        }

        // 角数入力ボックス
        private void numericNumberOfBorn_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Convert.ToInt32 rounds the decimal, so any fraction typed into the box becomes a
                // whole count.
                shape.m_nNumberOfBorn = Convert.ToInt32(numericNumberOfBorn.Value);
            }
            m_DrawingShape.m_nNumberOfBorn = Convert.ToInt32(numericNumberOfBorn.Value);

            ItiRegistry.AutoValue.ItiShapeNumOfBorn = m_DrawingShape.m_nNumberOfBorn;

            UpdateView();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Enables and disables controls to match the selection, and also fixes shape flags: lines
        /// and check marks are always outlined and never filled, and a fillable shape with neither
        /// outline nor fill gets an outline. Setting Checked or Value here raises the change
        /// handlers when bIsLoad is false. Those handlers write the value to every selected shape
        /// and may call back into this method.
        /// </summary>
        private void UpdateControls()
        {
            // Without shapes there is nothing to show state for. The handlers and LoadSizeInfo can
            // call this at any time.
            if (m_itilistShape == null || m_itilistShape.Count < 1)
                return;

            // 図形参照オブジェクトなら図形オブジェクトと同じに動くようにしないとだめ
            List<ItiShape> checklist = new List<ItiShape>();
            // Lines and check marks cannot be filled, so the first other shape, if any, is the one
            // whose state is shown.
            foreach (ItiShape obj2 in m_itilistShape)
            {
                if (obj2.m_shape != ItiKindShape.line && obj2.m_shape != ItiKindShape.check1 && obj2.m_shape != ItiKindShape.check2)
                    checklist.Add(obj2);
            }

            ItiShape shapeProperty;

            // With a line and an ellipse selected, checklist holds only the ellipse, so the
            // ellipse is the shape whose state drives the controls.
            if (checklist.Count == 0)
            {
                shapeProperty = m_itilistShape[0];
            }
            else
            {
                shapeProperty = checklist[0];
            }

            // bIsCheck stays true when checklist has no entries or only one.
            bool bIsCheck = true;
            bIsCheck = true;
            // 図形の種類が単一かどうか
            for (int iCnt = 1; iCnt < checklist.Count; iCnt++)
            {
                if (checklist[iCnt].m_shape != checklist[iCnt - 1].m_shape)
                    bIsCheck = false;
            }
            if (bIsCheck)
            {
                // Reached only when every selected shape is a line or check mark, since otherwise
                // shapeProperty is a fillable shape.
                if (shapeProperty.m_shape == ItiKindShape.line || shapeProperty.m_shape == ItiKindShape.check1 || shapeProperty.m_shape == ItiKindShape.check2)
                {
                    // Setting Checked here runs the fill and outline handlers when bIsLoad is
                    // false. Those handlers then write the forced values to every selected shape.
                    checkBoxBrush.Checked = false;
                    checkBoxBrush.Enabled = false;
                    checkBoxLineOutside.Checked = true;
                    checkBoxLineOutside.Enabled = false;
                    checkBoxBrush.Enabled = false;
                }

                // Round corner size is enabled only when all fillable shapes are rounded
                // rectangles. With mixed kinds it keeps its previous state.
                if (shapeProperty.m_shape != ItiKindShape.roundedrectangle)
                    numRoundRectSize.Enabled = false;
                else
                {
                    numRoundRectSize.Enabled = true;
                }
            }

            // This block runs whenever at least one fillable shape is selected.
            if (shapeProperty.m_shape != ItiKindShape.line && shapeProperty.m_shape != ItiKindShape.check1 && shapeProperty.m_shape != ItiKindShape.check2)
            {
                // At least one of outline and fill stays on. Without fill the outline is forced on
                // and locked, and without outline the fill is.
                if (!checkBoxBrush.Checked)
                {
                    // For example, unchecking fill on an outlined rectangle first forces and locks
                    // the outline. Because the outline is then checked, fill stays enabled.
                    checkBoxLineOutside.Checked = true;
                    checkBoxLineOutside.Enabled = false;
                }
                else
                {
                    checkBoxLineOutside.Enabled = true;
                }
                // This reads the box state after the first rule, so the two rules cannot both lock
                // their boxes.
                if (!checkBoxLineOutside.Checked)
                {
                    checkBoxBrush.Checked = true;
                    checkBoxBrush.Enabled = false;
                }
                else
                {
                    checkBoxBrush.Enabled = true;
                }
            }
            // lineCnt is declared outside the loop so its value afterwards shows whether a line
            // was found.
            int lineCnt;
            // Arrow settings are enabled when any selected shape is a line. Otherwise both combos
            // are cleared to show no style.
            for (lineCnt = 0; lineCnt < m_itilistShape.Count; lineCnt++)
            {
                if (m_itilistShape[lineCnt].m_shape == ItiKindShape.line)
                {
                    comboBoxStyleOfBeginArrow.Enabled = true;
                    comboBoxStyleOfEndArrow.Enabled = true;
                    numericSizeOfEndArrow.Enabled = true;
                    numericSizeOfBeginArrow.Enabled = true;
                    break;
                }
            }
            // lineCnt reaches Count only when the loop ended without a break, that is, with no
            // line selected.
            if (lineCnt >= m_itilistShape.Count)
            {
                comboBoxStyleOfBeginArrow.Enabled = false;
                comboBoxStyleOfEndArrow.Enabled = false;
                numericSizeOfBeginArrow.Enabled = false;
                numericSizeOfEndArrow.Enabled = false;
                // SelectedIndex set in code does not raise SelectionChangeCommitted, so clearing
                // the combos changes no shape.
                comboBoxStyleOfBeginArrow.SelectedIndex = -1;
                comboBoxStyleOfEndArrow.SelectedIndex = -1;
            }

            // These flags are written to the shapes themselves, and they persist even though no
            // undo step is recorded here.
            for (int iCnt = 0; iCnt < m_itilistShape.Count; iCnt++)
            {
                ItiShape shape = m_itilistShape[iCnt];
                // This changes the shapes themselves, not only the controls.
                if (shape.m_shape == ItiKindShape.line || shape.m_shape == ItiKindShape.check1 || shape.m_shape == ItiKindShape.check2)
                {
                    shape.m_bEdged = true;
                    shape.m_bFilled = false;
                }
                else if (!shape.m_bFilled && !shape.m_bEdged)
                {
                    shape.m_bEdged = true;
                }
            }

            // Like lineCnt, upCnt equals Count after the loop only when no shape is outlined.
            int upCnt;
            for (upCnt = 0; upCnt < m_itilistShape.Count; upCnt++)
            {
                if (m_itilistShape[upCnt].m_bEdged)
                    break;
            }

            // Pen colour, width and dash settings are disabled when no selected shape draws an
            // outline.
            if (upCnt >= m_itilistShape.Count)
            {
                checkBoxBreakLine.Enabled = false;
                numericDistance.Enabled = false;
                numericLengthOfBreakLine.Enabled = false;
                // The swatch is greyed so that a disabled pen colour is not mistaken for a real
                // one.
                labelColorOfPen.BackColor = SystemColors.InactiveBorder;
                labelColorOfPen.Enabled = false;
                numericSizeOfPen.Enabled = false;
            }
            else
            {
                checkBoxBreakLine.Enabled = true;
                // Dash length and gap follow the dash flag of the shape whose state is shown.
                if (shapeProperty.m_bDashLine)
                {
                    numericDistance.Enabled = true;
                    numericLengthOfBreakLine.Enabled = true;
                }
                else
                {
                    numericDistance.Enabled = false;
                    numericLengthOfBreakLine.Enabled = false;
                }

                // A single shape always agrees with itself.
                bIsCheck = true;
                if (m_itilistShape.Count == 1)
                    bIsCheck = true;
                else
                {
                    for (int i = 1; i < m_itilistShape.Count; i++)
                    {
                        // Each width is compared with the shown shape's width rather than with its
                        // neighbour's.
                        if (m_itilistShape[i].m_fPenWidth != shapeProperty.m_fPenWidth) bIsCheck = false;
                    }
                }
                // The swatch shows shapeProperty's pen colour, replacing the InactiveBorder that
                // LoadInfo set for mixed pen colours.
                labelColorOfPen.BackColor = shapeProperty.m_colorPen;
                labelColorOfPen.Enabled = true;
                numericSizeOfPen.Enabled = true;

                if (bIsCheck)
                {
                    // The width is shown only when all shapes agree. It is raised to the control's
                    // minimum of 1.0 because a Value below Minimum throws. Text is set again in
                    // case LoadInfo blanked it while Value stayed the same.
                    numericSizeOfPen.Value = Math.Max(numericSizeOfPen.Minimum, Convert.ToDecimal(shapeProperty.m_fPenWidth));
                    numericSizeOfPen.Text = Convert.ToString(numericSizeOfPen.Value);
                }
                else numericSizeOfPen.Text = "";
            }

            // Lines and check marks were made unfilled just above. A line selected with a filled
            // rectangle therefore disagrees, and the fill controls keep their previous state.
            bIsCheck = true;

            for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
            {
                if (m_itilistShape[iCnt].m_bFilled != m_itilistShape[iCnt - 1].m_bFilled)
                    bIsCheck = false;
            }

            if (bIsCheck)
            {
                // Fill colour and pattern are editable only when all shapes agree on being filled
                // and the shown shape is neither a line nor check1.
                if (shapeProperty.m_bFilled && shapeProperty.m_shape != ItiKindShape.line && shapeProperty.m_shape != ItiKindShape.check1)
                {
                    comboBoxPatternOfBrush.Enabled = true;
                    labelColorOfBrush.Enabled = true;
                    labelColorOfBrush.BackColor = shapeProperty.m_colorBrush;
                }
                else
                {
                    comboBoxPatternOfBrush.Enabled = false;
                    // Color.FromKnownColor gives the dialog-background colour, so a disabled
                    // swatch blends in.
                    labelColorOfBrush.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
                    labelColorOfBrush.Enabled = false;
                }
            }

            // The star test starts false, since one star anywhere in the selection is enough.
            bIsCheck = false;
            for (int i = 0; i < m_itilistShape.Count; i++)
            {
                // The star point count is enabled when any selected shape is a star.
                if (m_itilistShape[i].m_shape == ItiKindShape.star)
                    bIsCheck = true;
            }
            numericNumberOfBorn.Enabled = bIsCheck;

            // 線に関しては、位置、大きさ変更を殺しとく
            if (m_itilistShape[0].m_shape == ItiKindShape.line)
            {
                numericHeight.Enabled = false;
                checkMatainRate.Enabled = false;
                // For a line only the height and ratio boxes stay off. Position and width, which
                // is its length, follow the lock box.
                numericX.Enabled = numericY.Enabled = numericWidth.Enabled = !checkLockLocationSize.Checked;
            }
            else
            {
                // The lock box disables every position and size box at once when checked.
                numericX.Enabled = numericY.Enabled = numericHeight.Enabled = numericWidth.Enabled = checkMatainRate.Enabled = !checkLockLocationSize.Checked;
            }
        }

        private void UpdateView()
        {
            // Both the main drawing and the preview must repaint after any change.
            ItiApp.MainFrame.GetPictureBox().Invalidate();
            // The preview box is invalidated as well, because m_DrawingShape changes together with
            // the shapes.
            pictureBoxPreViewShape.Invalidate();
        }

        // 図形形状を決めるコンボボックスが変更された時
        private void comboBoxTypeOfStyle_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            // The snapshot is taken before the loop, so undo restores each shape's old kind and
            // Region.
            if (!ItiApp.IsPreviewObjectPanel)
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;

                // Combo item i maps to ItiKindShape value i + 1. The item list must therefore
                // follow the enum order starting at line, and LoadInfo uses the reverse mapping,
                // enum value minus 1.
                shape.m_shape = (ItiKindShape)comboBoxTypeOfStyle.SelectedIndex + 1;
                if (shape.m_shape != ItiKindShape.line)
                {
                    // Region is read and written back so that its setter runs again with the new
                    // m_shape.
                    RectangleF r = shape.Region;
                    shape.Region = r;
                }

                // Lines and check marks are made outlined. Their fill is cleared later by
                // UpdateControls.
                if (shape.m_shape == ItiKindShape.line || shape.m_shape == ItiKindShape.check1 || shape.m_shape == ItiKindShape.check2)
                {
                    shape.m_bEdged = true;
                }

                if (shape.m_shape == ItiKindShape.line)
                {
                    RectangleF r = shape.Region;
                    // A line's Region is normalised so that Y is its lower edge and Height is
                    // negative. Left becomes min(Left, Right) and Y becomes |Height| plus the
                    // smaller of Top and Bottom. For Left 5, Top 10, Width 20, Height 30 this
                    // gives (5, 40, 20, -30). LoadSizeInfo shows Y + Height (here 10), and
                    // SetChangedToObject subtracts Height again when a line is moved, so these
                    // three places must stay in step.
                    shape.Region = new RectangleF(Math.Min(r.Left, shape.Region.Right), Math.Abs(shape.Region.Height) + Math.Min(shape.Region.Top, shape.Region.Bottom), Math.Abs(shape.Region.Width), -Math.Abs(shape.Region.Height));
                }
            }

            // The preview copies kind and outline from the first selected shape.
            shape = m_itilistShape[0];
            // The preview kind comes from the first shape, even when the selection previously
            // mixed kinds.
            m_DrawingShape.m_shape = shape.m_shape;
            m_DrawingShape.m_bEdged = shape.m_bEdged;
            // The preview Region fills the preview box: a horizontal line through the middle, or
            // the whole box less one pixel. In points this is pixels × 72 / screen DPI, so a
            // 125-pixel width at 96 DPI gives (125 − 1) × 72 / 96 = 93. Height / 2 is integer
            // division before scaling: 125 / 2 = 62, which gives 46.5 points.
            if (m_DrawingShape.m_shape <= ItiKindShape.line)
            {
                if (!ItiDocument.DisplaySystemPixelUnit)
                    m_DrawingShape.Region = new System.Drawing.RectangleF(0, pictureBoxPreViewShape.ClientSize.Height / 2 * 72f / ItiApp.ScreenResolution.Y, (pictureBoxPreViewShape.ClientSize.Width - 1) * 72f / ItiApp.ScreenResolution.X, 0);
                else
                    m_DrawingShape.Region = new System.Drawing.RectangleF(0, pictureBoxPreViewShape.ClientSize.Height / 2, pictureBoxPreViewShape.ClientSize.Width - 1, 0);

            }
            else
            {
                if (!ItiDocument.DisplaySystemPixelUnit)
                    m_DrawingShape.Region = new System.Drawing.RectangleF(0, 0, (pictureBoxPreViewShape.ClientSize.Width - 1) * 72f / ItiApp.ScreenResolution.X, (pictureBoxPreViewShape.ClientSize.Height - 1) * 72f / ItiApp.ScreenResolution.Y);
                else
                    m_DrawingShape.Region = new System.Drawing.RectangleF(0, 0, pictureBoxPreViewShape.ClientSize.Width - 1, pictureBoxPreViewShape.ClientSize.Height - 1);
            }

            // The arrow combos take the first shape's styles. Setting SelectedIndex in code does
            // not raise the commit handlers.
            if (shape.m_shape == ItiKindShape.line)
            {
                comboBoxStyleOfBeginArrow.SelectedIndex = shape.m_nLineStyleBegin;
                comboBoxStyleOfEndArrow.SelectedIndex = shape.m_nLineStyleEnd;
            }

            // bIsLoad is raised so setting the angle box does not write the wrapped angle back to
            // the shapes. (360 + Angle) % 360 turns -90 into 270.
            bIsLoad = true;
            numericAngle.Value = ((new decimal(360) + Convert.ToDecimal(m_itilistShape[0].Angle)) % 360);
            bIsLoad = false;
            // The saved default is the kind value, which is the index plus 1.
            ItiRegistry.AutoValue.ItiShapeNType = comboBoxTypeOfStyle.SelectedIndex + 1;
            UpdateView();
            // The size boxes are refreshed because a change to or from a line changes what they
            // show.
            LoadSizeInfo();
            // UpdateControls runs after LoadSizeInfo. LoadSizeInfo also calls it, so it runs twice
            // here.
            UpdateControls();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 塗りつぶしパターンを変更した時 
        private void comboBoxPatternOfBrush_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            // The pattern change records one undo step before any shape changes.
            if (!ItiApp.IsPreviewObjectPanel)
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Item order maps straight to the stored pattern number. Item 0 is the solid fill.
                shape.m_nFillPattern = comboBoxPatternOfBrush.SelectedIndex;
            }
            m_DrawingShape.m_nFillPattern = comboBoxPatternOfBrush.SelectedIndex;

            ItiRegistry.AutoValue.ItiShapeNFillPattern = comboBoxPatternOfBrush.SelectedIndex;

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 線の始まりの形を変更した時
        private void comboBoxStyleOfBeginArrow_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            // SelectedIndex is -1 when arrow styles are mixed or no line is selected, and nothing
            // is applied then.
            if (comboBoxStyleOfBeginArrow.SelectedIndex == -1)
                return;

            ItiShape shape = null;

            // The snapshot is recorded only after the -1 check, so an empty selection adds no undo
            // step.
            if (!ItiApp.IsPreviewObjectPanel)
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Every selected shape takes the style, not only the lines. The combo is enabled
                // only when a line is selected.
                shape.m_nLineStyleBegin = comboBoxStyleOfBeginArrow.SelectedIndex;
            }
            m_DrawingShape.m_nLineStyleBegin = comboBoxStyleOfBeginArrow.SelectedIndex;
            // The default for new lines is read from the preview, which has just taken the same
            // index.
            ItiRegistry.AutoValue.ItiShapeLineStyleBegin = m_DrawingShape.m_nLineStyleBegin;

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        // 線の終わりの形を変更した時 
        private void comboBoxStyleOfEndArrow_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            if (comboBoxStyleOfEndArrow.SelectedIndex == -1)
                return;

            ItiShape shape = null;

            if (!ItiApp.IsPreviewObjectPanel)
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                // Every selected shape takes the end style. The value must stay in 0..5, the range
                // the owner-drawn items cover.
                shape.m_nLineStyleEnd = comboBoxStyleOfEndArrow.SelectedIndex;
            }
            m_DrawingShape.m_nLineStyleEnd = comboBoxStyleOfEndArrow.SelectedIndex;
            ItiRegistry.AutoValue.ItiShapeLineStyleEnd = m_DrawingShape.m_nLineStyleEnd;

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Fills every control from the selected shapes. Where the shapes disagree, a control shows
        /// no value: blank text, Indeterminate, SelectedIndex -1 or the InactiveBorder colour. The
        /// preview shape still takes the shown shape's value. bIsLoad is held true so none of the
        /// change handlers run.
        /// </summary>
        private void LoadInfo(List<ItiShape> listshap)
        {
            // Exceptions are logged and swallowed. tabPanels_VisibleChanged therefore still
            // reaches its own reset of bIsLoad.
            try
            {
                bIsLoad = true;
                // The list itself is kept, not a copy. Later handlers act on the same list object.
                m_itilistShape = listshap;

                // Check marks go into neither list. They count only for the checks that run over
                // all shapes.
                List<ItiShape> checklist = new List<ItiShape>();
                List<ItiShape> linelist = new List<ItiShape>();
                foreach (ItiShape obj2 in m_itilistShape)
                {
                    if (obj2.m_shape != ItiKindShape.line && obj2.m_shape != ItiKindShape.check1 && obj2.m_shape != ItiKindShape.check2)
                        checklist.Add(obj2);
                    else if (obj2.m_shape == ItiKindShape.line)
                        linelist.Add(obj2);
                }

                ItiShape shape;

                // tabPanels_VisibleChanged calls this only with at least one shape, so index 0
                // exists.
                if (checklist.Count == 0)
                {
                    shape = m_itilistShape[0];
                }
                else
                {
                    shape = checklist[0];
                }

                // The arrow combos are owner drawn. Their six empty items only supply indices
                // 0..5, so stored line styles must lie in that range.
                comboBoxStyleOfBeginArrow.Items.Clear();
                comboBoxStyleOfEndArrow.Items.Clear();

                // This replaces the seven designer items of the begin combo, so both combos end
                // with six items, indices 0 to 5.
                for (int i = 0; i < 6; i++)
                {
                    comboBoxStyleOfBeginArrow.Items.Add("");
                }

                for (int i = 0; i < 6; i++)
                {
                    comboBoxStyleOfEndArrow.Items.Add("");
                }


                // A shape without a kind is shown in the preview as an outlined line.
                if (shape.m_shape == ItiKindShape.none)
                {
                    shape.m_bEdged = true;
                    m_DrawingShape.m_shape = ItiKindShape.line;
                    m_DrawingShape.m_bEdged = true;
                }

                bIsLoad = true;

                bool bIsCheck = true;

                // Outline state is compared only among fillable shapes, since lines and check
                // marks are always outlined.
                for (int i = 1; i < checklist.Count; i++)
                {
                    if (checklist[i].m_bEdged != checklist[i - 1].m_bEdged)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    // Setting CheckState in code would raise CheckedChanged, which returns at once
                    // because bIsLoad is true.
                    checkBoxLineOutside.CheckState = shape.m_bEdged ? CheckState.Checked : CheckState.Unchecked;
                    if (shape.m_shape == ItiKindShape.check2)
                        comboBoxTypeOfStyle.SelectedIndex = Convert.ToInt32(shape.m_shape) - 1;
                    else
                        comboBoxTypeOfStyle.SelectedIndex = Convert.ToInt32(shape.m_shape) - 1;

                    // A kind below line would give a negative index, so the line item is selected
                    // instead.
                    if (comboBoxTypeOfStyle.SelectedIndex < 0)
                        comboBoxTypeOfStyle.SelectedIndex = (int)ItiKindShape.line - 1;
                }
                else
                {
                    // When outlines differ, the kind combo is cleared too, so no kind is shown for
                    // the selection.
                    checkBoxLineOutside.CheckState = CheckState.Indeterminate;
                    comboBoxTypeOfStyle.SelectedIndex = -1;
                }

                // Kinds below line, such as none, are previewed as a line.
                m_DrawingShape.m_shape = shape.m_shape < ItiKindShape.line ? ItiKindShape.line : shape.m_shape;
                m_DrawingShape.m_bEdged = shape.m_bEdged;
                // This preview Region is built the same way in
                // comboBoxTypeOfStyle_SelectionChangeCommitted, so the two must change together.
                if (m_DrawingShape.m_shape <= ItiKindShape.line)
                {
                    if (!ItiDocument.DisplaySystemPixelUnit)
                        m_DrawingShape.Region = new System.Drawing.RectangleF(0, pictureBoxPreViewShape.ClientSize.Height / 2 * 72f / ItiApp.ScreenResolution.Y, (float)(pictureBoxPreViewShape.ClientSize.Width - 1) * 72 / ItiApp.ScreenResolution.X, 0);
                    else
                        m_DrawingShape.Region = new System.Drawing.RectangleF(0, pictureBoxPreViewShape.ClientSize.Height / 2, pictureBoxPreViewShape.ClientSize.Width - 1, 0);
                }
                else
                {
                    if (!ItiDocument.DisplaySystemPixelUnit)
                        m_DrawingShape.Region = new System.Drawing.RectangleF(0, 0, (float)(pictureBoxPreViewShape.ClientSize.Width - 1) * 72 / ItiApp.ScreenResolution.X, (float)(pictureBoxPreViewShape.ClientSize.Height - 1) * 72 / ItiApp.ScreenResolution.Y);
                    else
                        m_DrawingShape.Region = new System.Drawing.RectangleF(0, 0, pictureBoxPreViewShape.ClientSize.Width - 1, pictureBoxPreViewShape.ClientSize.Height - 1);
                }

                bIsLoad = true;

                bIsCheck = true;
                // Dash state is compared across all selected shapes, including lines and check
                // marks.
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_bDashLine != m_itilistShape[iCnt - 1].m_bDashLine)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    checkBoxBreakLine.CheckState = shape.m_bDashLine ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                {
                    checkBoxBreakLine.CheckState = CheckState.Indeterminate;
                }
                // The preview takes the shown shape's value even when the box is Indeterminate.
                m_DrawingShape.m_bDashLine = shape.m_bDashLine;

                bIsLoad = true;

                bIsCheck = true;
                // Unlike the outline check, this compares every shape. A line plus a rectangle
                // therefore clears the kind combo and hides the preview.
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_shape != m_itilistShape[iCnt - 1].m_shape)
                        bIsCheck = false;
                }
                // With mixed kinds the preview kind is none, which pictureBoxPreViewShape_Paint
                // skips.
                if (!bIsCheck)
                {
                    comboBoxTypeOfStyle.SelectedIndex = -1;
                    m_DrawingShape.m_shape = ItiKindShape.none;
                }

                bIsLoad = true;

                // 線が含まれる場合のみ矢印設定を有効にする
                if (linelist.Count > 0)
                {
                    bIsCheck = true;
                    for (int iCnt = 1; iCnt < linelist.Count; iCnt++)
                    {
                        if (linelist[iCnt].m_nLineStyleBegin != linelist[iCnt - 1].m_nLineStyleBegin)
                            bIsCheck = false;
                    }
                    if (bIsCheck)
                    {
                        // This index must lie in 0..5, or setting SelectedIndex throws.
                        comboBoxStyleOfBeginArrow.SelectedIndex = linelist[0].m_nLineStyleBegin;
                    }
                    else
                    {
                        comboBoxStyleOfBeginArrow.SelectedIndex = -1;
                    }
                    // The preview takes its arrow style from the shown shape, which is a fillable
                    // shape whenever one is selected.
                    m_DrawingShape.m_nLineStyleBegin = shape.m_nLineStyleBegin;

                    bIsCheck = true;
                    for (int iCnt = 1; iCnt < linelist.Count; iCnt++)
                    {
                        if (linelist[iCnt].m_nLineStyleEnd != linelist[iCnt - 1].m_nLineStyleEnd)
                            bIsCheck = false;
                    }
                    if (bIsCheck)
                    {
                        comboBoxStyleOfEndArrow.SelectedIndex = linelist[0].m_nLineStyleEnd;
                    }
                    else
                    {
                        comboBoxStyleOfEndArrow.SelectedIndex = -1;
                    }
                    m_DrawingShape.m_nLineStyleEnd = shape.m_nLineStyleEnd;

                    bIsCheck = true;
                    for (int iCnt = 1; iCnt < linelist.Count; iCnt++)
                    {
                        if (linelist[iCnt].m_fSizeBeginPt != linelist[iCnt - 1].m_fSizeBeginPt)
                            bIsCheck = false;
                    }

                    if (bIsCheck)
                    {
                        // Values are clamped to the control's range because setting Value outside
                        // Minimum..Maximum throws ArgumentOutOfRangeException.
                        numericSizeOfBeginArrow.Value = Math.Max(numericSizeOfBeginArrow.Minimum, Convert.ToDecimal(linelist[0].m_fSizeBeginPt));
                    }
                    else
                    {
                        // Blank text hides the value but leaves Value unchanged. The shared
                        // LostFocus and KeyUp handlers restore it.
                        numericSizeOfBeginArrow.Text = "";
                    }
                    m_DrawingShape.m_fSizeBeginPt = shape.m_fSizeBeginPt;

                    bIsCheck = true;
                    for (int iCnt = 1; iCnt < linelist.Count; iCnt++)
                    {
                        if (linelist[iCnt].m_fSizeEndPt != linelist[iCnt - 1].m_fSizeEndPt)
                            bIsCheck = false;
                    }

                    if (bIsCheck)
                    {
                        numericSizeOfEndArrow.Value = Math.Max(numericSizeOfEndArrow.Minimum, Convert.ToDecimal(linelist[0].m_fSizeEndPt));
                    }
                    else
                    {
                        numericSizeOfEndArrow.Text = "";
                    }
                    m_DrawingShape.m_fSizeEndPt = shape.m_fSizeEndPt;

                    comboBoxStyleOfBeginArrow.Enabled = true;
                    comboBoxStyleOfEndArrow.Enabled = true;
                    numericSizeOfBeginArrow.Enabled = true;
                    numericSizeOfEndArrow.Enabled = true;
                }
                else
                {
                    comboBoxStyleOfBeginArrow.Enabled = false;
                    comboBoxStyleOfEndArrow.Enabled = false;
                    numericSizeOfBeginArrow.Enabled = false;
                    numericSizeOfEndArrow.Enabled = false;
                    comboBoxStyleOfBeginArrow.SelectedIndex = -1;
                    comboBoxStyleOfEndArrow.SelectedIndex = -1;
                    // With no line selected, the disabled boxes still take the shown shape's
                    // sizes, without the clamp used above.
                    numericSizeOfBeginArrow.Value = Convert.ToDecimal(shape.m_fSizeBeginPt);
                    numericSizeOfEndArrow.Value = Convert.ToDecimal(shape.m_fSizeEndPt);
                }

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_colorPen != m_itilistShape[iCnt - 1].m_colorPen)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    // When pen colours differ, the swatch shows InactiveBorder.
                    labelColorOfPen.BackColor = shape.m_colorPen;
                }
                else
                {
                    labelColorOfPen.BackColor = SystemColors.InactiveBorder;
                }
                m_DrawingShape.m_colorPen = shape.m_colorPen;

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_fPenWidth != m_itilistShape[iCnt - 1].m_fPenWidth)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    // The width is raised to 1 if a stored width is below the box's minimum.
                    numericSizeOfPen.Value = Math.Max(numericSizeOfPen.Minimum, Convert.ToDecimal(shape.m_fPenWidth));
                }
                else
                {
                    numericSizeOfPen.Text = "";
                }
                m_DrawingShape.m_fPenWidth = shape.m_fPenWidth;

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_fDash1 != m_itilistShape[iCnt - 1].m_fDash1)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    // The dash length is clamped from below only, to the box's minimum of 1.
                    numericLengthOfBreakLine.Value = Math.Max(numericLengthOfBreakLine.Minimum, Convert.ToDecimal(shape.m_fDash1));
                }
                else
                {
                    numericLengthOfBreakLine.Text = "";
                }
                m_DrawingShape.m_fDash1 = shape.m_fDash1;

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_fDash2 != m_itilistShape[iCnt - 1].m_fDash2)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    numericDistance.Value = Math.Max(numericDistance.Minimum, Convert.ToDecimal(shape.m_fDash2));
                }
                else
                {
                    numericDistance.Text = "";
                }
                m_DrawingShape.m_fDash2 = shape.m_fDash2;

                bIsLoad = true;

                // Fill is compared only among fillable shapes, since lines and check marks are
                // never filled.
                bIsCheck = true;
                for (int iCnt = 1; iCnt < checklist.Count; iCnt++)
                {
                    if (checklist[iCnt].m_bFilled != checklist[iCnt - 1].m_bFilled)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    checkBoxBrush.CheckState = shape.m_bFilled ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                {
                    checkBoxBrush.CheckState = CheckState.Indeterminate;
                }
                m_DrawingShape.m_bFilled = shape.m_bFilled;

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_nFillPattern != m_itilistShape[iCnt - 1].m_nFillPattern)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    // The stored pattern must be 0..6 to match the seven items, or setting
                    // SelectedIndex throws.
                    comboBoxPatternOfBrush.SelectedIndex = shape.m_nFillPattern;
                }
                else
                {
                    comboBoxPatternOfBrush.SelectedIndex = -1;
                }
                m_DrawingShape.m_nFillPattern = shape.m_nFillPattern;

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].Angle != m_itilistShape[iCnt - 1].Angle)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    // Convert.ToInt32 rounds the angle to a whole degree, with halves going to
                    // even, and the result is kept at or above -360.
                    numericAngle.Value = Convert.ToInt32(Math.Max(numericAngle.Minimum, Convert.ToDecimal(shape.Angle)));
                }
                else
                {
                    numericAngle.Text = "";
                }

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_colorBrush != m_itilistShape[iCnt - 1].m_colorBrush)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    labelColorOfBrush.BackColor = shape.m_colorBrush;
                }
                else
                {
                    labelColorOfBrush.BackColor = SystemColors.InactiveBorder;
                }
                m_DrawingShape.m_colorBrush = shape.m_colorBrush;

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_nRoundedSize != m_itilistShape[iCnt - 1].m_nRoundedSize)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    // Both ends are clamped, so a stored 600 shows as 500 while the shape keeps
                    // 600.
                    numRoundRectSize.Value = Math.Max(numRoundRectSize.Minimum, Math.Min(numRoundRectSize.Maximum, shape.m_nRoundedSize));
                }
                else
                {
                    numRoundRectSize.Text = "";
                }
                m_DrawingShape.m_nRoundedSize = shape.m_nRoundedSize;

                bIsLoad = true;

                bIsCheck = true;
                for (int iCnt = 1; iCnt < m_itilistShape.Count; iCnt++)
                {
                    if (m_itilistShape[iCnt].m_nNumberOfBorn != m_itilistShape[iCnt - 1].m_nNumberOfBorn)
                        bIsCheck = false;
                }
                if (bIsCheck)
                {
                    // A stored count outside 5..20 is shown clamped. The shape and the preview
                    // keep the stored value.
                    numericNumberOfBorn.Value = Math.Max(numericNumberOfBorn.Minimum, Math.Min(numericNumberOfBorn.Maximum, shape.m_nNumberOfBorn));
                }
                else
                {
                    numericNumberOfBorn.Text = "";
                }
                m_DrawingShape.m_nNumberOfBorn = shape.m_nNumberOfBorn;

                // LoadSizeInfo also calls UpdateControls, which here runs while bIsLoad is still
                // true.
                LoadSizeInfo();

                bIsLoad = false;
            }
            catch (Exception ex)
            {
                // The whole exception text, including the stack trace, is written to the log.
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// Fills the position, size and lock boxes from all selected objects, not only shapes, in
        /// the document's current unit. With nothing selected, only the unit labels change.
        /// </summary>
        private void LoadSizeInfo()
        {
            // The unit label is picked by the document's unit enum value.
            lblUnitX.Text = lblUnitY.Text = lblUnitWidth.Text = lblUnitHeight.Text = ItiDocument.m_arrayUnitTxt[(int)ItiApp.MainFrame.m_itiDoc.m_enumUnit];
            // This reads every selected object in the main view, not only m_itilistShape, so
            // images or groups also count here.
            List<ItiDrawObject> list = ItiApp.MainFrame.m_itiObjView.m_listSelectedObj;
            // With nothing selected the text boxes keep their last values.
            if (list.Count == 0)
                return;
            // The size is converted through a PointF because GetValueInCurrentUnit takes a point,
            // and rcf.Location is borrowed to hold it. The converted size is then moved into
            // rcf.Size and the real location is converted. After this, rcf is the first selected
            // object's Region in the current unit.
            RectangleF rcf = list[0].Region;
            rcf.Location = ItiDocument.GetValueInCurrentUnit(rcf.Size.ToPointF(), true);
            rcf.Size = new SizeF(rcf.X, rcf.Y);
            rcf.Location = ItiDocument.GetValueInCurrentUnit(list[0].Region.Location, true);

            szOldSize = rcf.Size; // for viewing multi-arry values

            bool bAgree = true;
            // The lock box shows Indeterminate when objects disagree, and SetChangedToObject then
            // writes the unchecked state.
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i - 1].SetLockRegion != list[i].SetLockRegion)
                    bAgree = false;
            }
            if (bAgree)
            {
                checkLockLocationSize.CheckState = list[0].SetLockRegion ? CheckState.Checked : CheckState.Unchecked;
            }
            else
            {
                checkLockLocationSize.CheckState = CheckState.Indeterminate;
            }


            bAgree = true;
            for (int i = 1; i < list.Count; i++)
            {
                // Positions are compared as raw Region values, before any unit conversion.
                if (list[i - 1].Region.X != list[i].Region.X)
                    bAgree = false;
            }
            if (bAgree)
            {
                // ToString and Convert.ToString both use the current culture, as float.TryParse in
                // SetChangedToObject does.
                numericX.Text = rcf.X.ToString();
            }
            else
            {
                numericX.Text = "";
            }

            bAgree = true;
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i - 1].Region.Y != list[i].Region.Y)
                    bAgree = false;
            }
            if (bAgree)
            {
                numericY.Text = Convert.ToString(rcf.Y);
            }
            else
            {
                numericY.Text = "";
            }

            bAgree = true;
            for (int i = 1; i < list.Count; i++)
            {
                // The aspect box shows Indeterminate when objects disagree. SetChangedToObject
                // then leaves each object's own setting.
                if (list[i - 1].SetLockRate != list[i].SetLockRate)
                    bAgree = false;
            }
            if (bAgree)
            {
                checkMatainRate.CheckState = list[0].SetLockRate ? CheckState.Checked : CheckState.Unchecked;
            }
            else
            {
                checkMatainRate.CheckState = CheckState.Indeterminate;
            }

            bAgree = true;
            for (int i = 1; i < list.Count; i++)
            {
                // For shapes the compared size is ShapeSize rather than Region.
                float prevZ = (list[i - 1] is ItiShape) ? ((ItiShape)list[i - 1]).ShapeSize.Width : list[i - 1].Region.Width;
                float curZ = (list[i] is ItiShape) ? ((ItiShape)list[i]).ShapeSize.Width : list[i].Region.Width;
                if (prevZ != curZ)
                    bAgree = false;
            }
            if (bAgree)
            {
                // A shape shows its ShapeSize width, converted on its own. Other objects show the
                // converted Region width held in rcf.
                numericWidth.Text = Convert.ToString((list[0] is ItiShape) ? (ItiDocument.GetValueInCurrentUnit(((ItiShape)list[0]).ShapeSize.ToPointF(), true).X) : rcf.Width);
            }
            else
            {
                numericWidth.Text = "";
            }

            bAgree = true;
            for (int i = 1; i < list.Count; i++)
            {
                float prevZ = (list[i - 1] is ItiShape) ? ((ItiShape)list[i - 1]).ShapeSize.Height : list[i - 1].Region.Height;
                float curZ = (list[i] is ItiShape) ? ((ItiShape)list[i]).ShapeSize.Height : list[i].Region.Height;
                if (prevZ != curZ)
                    bAgree = false;
            }
            if (bAgree)
            {
                // The height is built the same way as the width, using ShapeSize.Height for
                // shapes.
                numericHeight.Text = Convert.ToString((list[0] is ItiShape) ? ItiDocument.GetValueInCurrentUnit(((ItiShape)list[0]).ShapeSize.ToPointF(), true).Y : rcf.Height);
            }
            else
            {
                numericHeight.Text = "";
            }

            // Only objects up to the first ItiShape are checked. The line display applies when
            // that first shape is a line. szOldSize then takes the first selected object's raw
            // Region size, which is only used through its Height/Width ratio.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] is ItiShape &&
                    ((ItiShape)list[i]).m_shape == ItiKindShape.line)
                {
                    // For a line the height box is blank and the width and Y boxes are replaced,
                    // even when several objects disagree.
                    numericHeight.Text = "";
                    // For a line the width box shows its length and the height box stays blank.
                    // With Width 3 and Height -4 in the current unit the length is 5. Y is shown
                    // as Y + Height, the upper end of the normalised line.
                    numericWidth.Text = Convert.ToString(Math.Sqrt(Math.Pow(rcf.Width, 2) + Math.Pow(rcf.Height, 2)));
                    numericY.Text = Convert.ToString(rcf.Y + rcf.Height);
                }
                if (list[i] is ItiShape)
                {
                    // This raw size is in pixels, unlike the converted size set earlier. The two
                    // share a ratio because both axes use the same unit.
                    szOldSize = list[0].Region.Size;
                    break;
                }
            }

            // UpdateControls comes last, so enabled states match the selection after the texts are
            // set.
            UpdateControls();
        }

        private void numRoundRectSize_ValueChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;

            ItiShape shape = null;

            foreach (ItiDrawObject obj2 in m_itilistShape)
            {
                shape = (ItiShape)obj2;
                shape.m_nRoundedSize = Convert.ToInt32(numRoundRectSize.Value);
            }

            // The preview takes the value from the last shape in the loop, which has just been set
            // to the box's value.
            m_DrawingShape.m_nRoundedSize = shape.m_nRoundedSize;

            // The rounded-corner size is saved as the default for new rounded rectangles.
            ItiRegistry.AutoValue.ItiShapeRoundedSize = m_DrawingShape.m_nRoundedSize;

            UpdateView();

            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Paint is used as a refresh hook. ReloadProperty asks for a full reload, and
        /// ModifiedProperty asks only for position, size and angle. Both flags are cleared first so
        /// the repaint a reload causes does not reload again. m_itilistShape must hold at least one
        /// shape.
        /// </summary>
        private void tabShape_Paint(object sender, PaintEventArgs e)
        {
            // Paint can arrive before the main frame exists, and nothing can be loaded then.
            if (ItiApp.MainFrame == null)
                return;
            if (ItiApp.MainFrame.ReloadProperty)
            {
                ItiApp.MainFrame.ReloadProperty = false;
                ItiApp.MainFrame.ModifiedProperty = false;
                // The visible-change handler performs the full reload while both flags are already
                // false.
                tabPanels_VisibleChanged(sender, e);
                return;
            }
            else
            {
                if (!ItiApp.MainFrame.ModifiedProperty)
                    return;
                ItiApp.MainFrame.ModifiedProperty = false;
            }
            // Raising bIsLoad keeps UpdateControls, called inside LoadSizeInfo, and the angle
            // write from reaching the change handlers.
            bIsLoad = true;
            LoadSizeInfo();
            // The angle is put back into the control's range while bIsLoad is set, so -90 shows as
            // 270.
            numericAngle.Value = (Convert.ToDecimal(m_itilistShape[0].Angle) % 360 + 360) % 360;
            bIsLoad = false;
        }

        private void numericLengthOfBreakLine_KeyUp(object sender, KeyEventArgs e)
        {
            if (((NumericUpDown)sender).Text == "")
            {
                ((NumericUpDown)sender).Text = Convert.ToString(((NumericUpDown)sender).Value);
            }
        }

        /// <summary>
        /// Becoming visible reloads from the current selection, keeping only ItiShape objects. With
        /// no shape selected, the controls keep their last values.
        /// </summary>
        private void tabPanels_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // bIsLoad is raised even when the panel is being hidden, and is cleared again at
                // the end in either case.
                bIsLoad = true;
                if (tabPanels.Visible)
                {
                    MainFrame mainFrame = ItiApp.MainFrame;
                    // The preview shape is pointed at the current document on each show, in case
                    // the main frame's document has changed.
                    m_DrawingShape.m_pDocument = mainFrame.m_itiDoc;
                    List<ItiShape> listshp = new List<ItiShape>();

                    // 文書パネルで図形が選択されているかどうか確認
                    foreach (ItiDrawObject obj2 in mainFrame.m_itiObjView.m_listSelectedObj)
                    {
                        // Only ItiShape objects are edited here. Other selected objects still
                        // count in LoadSizeInfo.
                        if (obj2 is ItiShape)
                        {
                            listshp.Add((ItiShape)obj2);
                        }
                    }

                    if (listshp.Count > 0)
                    {
                        LoadInfo(listshp);
                    }
                    // The combos paint later, after bIsLoad is cleared below. DrawItem draws
                    // nothing while bIsLoad is set, so this is when the arrow items appear.
                    comboBoxStyleOfBeginArrow.Invalidate();
                    comboBoxStyleOfEndArrow.Invalidate();
                }
                // Once this flag is cleared, the invalidated combos can paint their arrow
                // pictures.
                bIsLoad = false;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the full stack trace.
                ItiApp.WriteBJYLogFile(ex.Message);
            }
        }

        /// <summary>
        /// Shared KeyUp for all spin boxes: Enter on a box left blank for mixed values refills it
        /// from its unchanged Value.
        /// </summary>
        private void numericUpDown_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) // Enterキー
            {
                // The control is refilled only on Enter. Other keys leave a blank box as it is.
                if ((sender as Control).Text == "")
                    (sender as Control).Text = Convert.ToString((sender as NumericUpDown).Value);
            }
        }

        /// <summary>
        /// Shared LostFocus for all spin boxes, with the same refill when the text is blank.
        /// </summary>
        private void numericUpDown_LostFocus(object sender, EventArgs e)
        {
            // Leaving a blank spin box shows its Value again without changing any shape.
            if (((NumericUpDown)sender).Text == "")
                ((NumericUpDown)sender).Text = Convert.ToString(((NumericUpDown)sender).Value);
        }

        /// <summary>
        /// UpdateControls first enables or disables the position and size boxes for the new lock
        /// state. Because bModifiedLocation is set, SetChangedToObject then writes the lock
        /// together with the boxed position and size to every selected object.
        /// </summary>
        private void checkLockLocationSize_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            // Set before UpdateControls, so SetChangedToObject writes position as well as the lock
            // flag.
            bModifiedLocation = true;
            UpdateControls();
            SetChangedToObject();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void checkMatainRate_CheckedChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            // bModifiedLocation is not set here, so only the aspect flag and the boxed size reach
            // the objects.
            UpdateControls();
            SetChangedToObject();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        private void numericLocationSize_KeyDown(object sender, KeyEventArgs e)
        {
            // Only digits, the period, Back, Delete, Left, Right, Home and End pass. KeyData
            // includes modifiers, so Ctrl with a digit is suppressed, while any key with Shift
            // alone as modifier passes. A minus sign cannot be typed. Enter is suppressed as well
            // and is handled below.
            if ((e.KeyData < Keys.D0 || e.KeyData > Keys.D9)
                && (e.KeyData < Keys.NumPad0 || e.KeyData > Keys.NumPad9)
                && e.KeyData != Keys.Back
                && e.KeyData != Keys.Delete
                && e.KeyData != Keys.OemPeriod
                && e.KeyData != Keys.Left
                && e.KeyData != Keys.Right
                && e.KeyData != Keys.End
                && e.KeyData != Keys.Home
                && e.KeyData != Keys.Decimal
                && e.Modifiers != Keys.Shift)
            {
                // Both flags are set so the key neither reaches the text box nor produces a
                // character.
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            // KeyCode ignores modifiers, so Shift+Enter is handled here too.
            if (e.KeyCode == Keys.Enter) // Enterキーが押されたら
            {
                // Enter on a blank box restores the value captured on focus and applies nothing.
                // -100000 marks that the text at that time was not a number, in which case the box
                // stays blank.
                if (((Control)sender).Text == "")
                {
                    // The sender's Name, not a field reference, chooses which stored value is
                    // restored.
                    if (((Control)sender).Name == "numericX")
                    {
                        ((Control)sender).Text = fPrevX == -100000 ? "" : Convert.ToString(fPrevX);
                    }
                    else if (((Control)sender).Name == "numericY")
                    {
                        ((Control)sender).Text = fPrevY == -100000 ? "" : Convert.ToString(fPrevY);
                    }
                    else if (((Control)sender).Name == "numericHeight")
                    {
                        ((Control)sender).Text = fPrevHeight == -100000 ? "" : Convert.ToString(fPrevHeight);
                    }
                    else
                    {
                        ((Control)sender).Text = fPrevWidth == -100000 ? "" : Convert.ToString(fPrevWidth);
                    }
                    return;
                }
                // The applied text becomes the new previous value before the objects change.
                // LoadSizeInfo then shows the stored values after clamping and unit conversion.
                numericLocationSize_GotFocus(sender, new EventArgs());
                // Position is written because this flag is set. SetChangedToObject clears it again
                // when done.
                bModifiedLocation = true;
                SetChangedToObject();
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
                // LoadSizeInfo shows the stored values, so any clamped or converted number
                // replaces the typed text.
                LoadSizeInfo();
            }
        }

        /// <summary>
        /// Text of each position and size box when it got focus, used to refill the box when it is
        /// left blank. -100000 means that text could not be parsed, for example because it was
        /// blank for mixed values.
        /// </summary>
        float fPrevWidth, fPrevHeight, fPrevX, fPrevY;
        /// <summary>
        /// Any sender not named numericX, numericY or numericWidth is taken as the height box.
        /// </summary>
        private void numericLocationSize_GotFocus(object sender, EventArgs e)
        {
            // Convert.ToSingle throws on blank or non-numeric text. The catch then stores -100000
            // for that box.
            try
            {
                if (((Control)sender).Name == "numericX")
                {
                    fPrevX = Convert.ToSingle(((Control)sender).Text);
                }
                else if (((Control)sender).Name == "numericY")
                {
                    fPrevY = Convert.ToSingle(((Control)sender).Text);
                }
                else if (((Control)sender).Name == "numericWidth")
                {
                    fPrevWidth = Convert.ToSingle(((Control)sender).Text);
                }
                else
                {
                    fPrevHeight = Convert.ToSingle(((Control)sender).Text);
                }
            }
            catch
            {
                if (((Control)sender).Name == "numericX")
                {
                    fPrevX = -100000;
                }
                else if (((Control)sender).Name == "numericY")
                {
                    fPrevY = -100000;
                }
                else if (((Control)sender).Name == "numericWidth")
                {
                    fPrevWidth = -100000;
                }
                else
                {
                    fPrevHeight = -100000;
                }
            }
        }

        /// <summary>
        /// Leaving a box only refills it when blank. Typed values reach the objects only on Enter.
        /// </summary>
        private void numericLocationSize_LostFocus(object sender, EventArgs e)
        {
            // Typed text is never applied on leaving. Only a blank box changes, restored from its
            // focus-time value.
            if (((Control)sender).Text == "")
            {
                // Here any sender not named numericX, numericY or numericHeight falls back to
                // fPrevWidth.
                if (((Control)sender).Name == "numericX")
                {
                    ((Control)sender).Text = fPrevX == -100000 ? "" : Convert.ToString(fPrevX);
                }
                else if (((Control)sender).Name == "numericY")
                {
                    ((Control)sender).Text = fPrevY == -100000 ? "" : Convert.ToString(fPrevY);
                }
                else if (((Control)sender).Name == "numericHeight")
                {
                    ((Control)sender).Text = fPrevHeight == -100000 ? "" : Convert.ToString(fPrevHeight);
                }
                else
                {
                    ((Control)sender).Text = fPrevWidth == -100000 ? "" : Convert.ToString(fPrevWidth);
                }
                return;
            }
        }

        private void numericWidth_TextChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            // Partial input such as "." fails Convert.ToSingle and is ignored. Nothing is applied
            // to the objects here, only to the other box.
            try
            {
                // Each keystroke is parsed. A text that fails to parse jumps to the empty catch
                // without changing the height.
                float fw = Convert.ToSingle(numericWidth.Text);
                if (checkMatainRate.Checked)
                {
                    bIsLoad = true;
                    // With the aspect box checked, the height follows the width by szOldSize's
                    // ratio. With szOldSize 40 × 20, typing 60 gives 30. bIsLoad is raised around
                    // the write so numericHeight_TextChanged does not feed back into the width.
                    numericHeight.Text = Convert.ToString((szOldSize.Height / szOldSize.Width) * fw);
                    bIsLoad = false;
                }
                else
                {
                    // Without the ratio lock, the typed pair becomes the baseline for a later
                    // ratio. This throws and is ignored while either box is blank or not a number.
                    szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text), Convert.ToSingle(numericHeight.Text));
                }
            }
            catch { }
            // UpdateControls runs on every text change, even when parsing failed.
            UpdateControls();
        }

        private void numericHeight_TextChanged(object sender, EventArgs e)
        {
            if (bIsLoad)
                return;
            try
            {
                // The height's text change mirrors the width's, with the ratio inverted.
                float fh = Convert.ToSingle(numericHeight.Text);
                if (checkMatainRate.Checked)
                {
                    bIsLoad = true;
                    // Same ratio rule in the other direction: with szOldSize 40 × 20, a height of
                    // 30 gives a width of 60.
                    numericWidth.Text = Convert.ToString((szOldSize.Width / szOldSize.Height) * fh);
                    bIsLoad = false;
                }
                else
                {
                    // Without the ratio lock, the typed pair becomes the baseline for a later
                    // ratio. This throws, and is ignored, while either box is blank.
                    szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text), Convert.ToSingle(numericHeight.Text));
                }
            }
            catch { }
            UpdateControls();
        }

        /// <summary>
        /// Set by the lock box and by Enter in a position or size box. SetChangedToObject writes
        /// position only while it is set, then clears it.
        /// </summary>
        bool bModifiedLocation = false;
        private void SetChangedToObject()
        {
            try
            {
                // locationMM holds values in the current unit despite its name. It stays 0 on an
                // axis that did not parse, but that axis is then skipped through bModx or bMody.
                PointF locationMM = new PointF();
                float fClip;
                bool bModx = false, bMody = false;

                // The text boxes hold values in the document's current unit, and GetValueInPixel
                // turns them into pixels. Values above fMaxPosition are clamped down to it. A
                // field that does not parse, such as a box left blank for mixed values, leaves
                // that coordinate unchanged on every object through bModx and bMody.
                if (float.TryParse(numericX.Text, out fClip) == true)
                {
                    if (Commons.ItiCmmProp.fMaxPosition < fClip)
                        fClip = Commons.ItiCmmProp.fMaxPosition;
                    bModx = true;
                    locationMM.X = fClip;
                }
                if (float.TryParse(numericY.Text, out fClip) == true)
                {
                    if (Commons.ItiCmmProp.fMaxPosition < fClip)
                        fClip = Commons.ItiCmmProp.fMaxPosition;
                    bMody = true;
                    locationMM.Y = fClip;
                }
                // Both axes are converted, even one left at 0, and the flags decide which is used.
                PointF location = ItiDocument.GetValueInPixel(locationMM);

                PointF sizeMM = new PointF();
                // An unparsed width or height stays 0. The size code below keeps each object's own
                // size along any axis not above 0.01 pixels, so a blank box resizes only along the
                // other axis.
                if (float.TryParse(numericWidth.Text, out fClip) == true)
                {
                    if (Commons.ItiCmmProp.fMaxPosition < fClip)
                        fClip = Commons.ItiCmmProp.fMaxPosition;
                    sizeMM.X = fClip;
                }

                if (float.TryParse(numericHeight.Text, out fClip) == true)
                {
                    if (Commons.ItiCmmProp.fMaxPosition < fClip)
                        fClip = Commons.ItiCmmProp.fMaxPosition;
                    sizeMM.Y = fClip;
                }

                // A blank width or height converts to 0 and stays below the 0.01 cut-off used
                // below.
                PointF size = ItiDocument.GetValueInPixel(sizeMM);
                SizeF sizeValue = new SizeF(size.X, size.Y);

                // One undo step is recorded on every call, before any object changes, so the
                // snapshot holds the old position and size.
                ItiUndoRedoAction.Add(ItiApp.MainFrame.m_itiDoc.m_listObjects);
                // Position is written only after the lock box or Enter in a text box has set
                // bModifiedLocation. The aspect box applies only lock rate and size. The flag is
                // cleared at the end.
                if (bModifiedLocation)
                {
                    foreach (ItiDrawObject obj2 in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
                    {
                        // Every selected object takes the lock flag, even in a mixed selection
                        // shown as Indeterminate. The unchecked state is written then.
                        obj2.SetLockRegion = checkLockLocationSize.Checked;
                        if (obj2 is ItiShape && ((ItiShape)obj2).m_shape == ItiKindShape.line)
                        {
                            // Lines keep a negative Height, so the entered Y, which is the upper
                            // end, becomes Region.Y by subtracting Height. Entering 10 for a line
                            // with Height -30 stores Y = 40.
                            obj2.Region = new RectangleF(new PointF(bModx ? location.X : obj2.Region.X, bMody ? location.Y - obj2.Region.Height : obj2.Region.Y), obj2.Region.Size);
                        }
                        else
                        {
                            // Non-line objects take the entered position as their Region location,
                            // with their size unchanged.
                            obj2.Region = new RectangleF(new PointF(bModx ? location.X : obj2.Region.X, bMody ? location.Y : obj2.Region.Y), obj2.Region.Size);
                        }
                    }
                }
                ItiGroup group;
                // Size and group bounds are updated on every call, whether or not position
                // changed.
                foreach (ItiDrawObject obj2 in ItiApp.MainFrame.m_itiObjView.m_listSelectedObj)
                {
                    // Indeterminate, shown for mixed states, keeps each object's own.
                    if (checkMatainRate.CheckState != CheckState.Indeterminate)
                        obj2.SetLockRate = checkMatainRate.Checked;
                    // Lines are not resized here, so their length is never applied from the width
                    // box.
                    if (!(obj2 is ItiShape && ((ItiShape)obj2).m_shape == ItiKindShape.line))
                    {
                        // Shapes take the new size through ShapeSize, and other objects through
                        // Region with their location kept.
                        if (obj2 is ItiShape)
                        {
                            ((ItiShape)obj2).ShapeSize = new SizeF((sizeValue.Width > 0.01) ? sizeValue.Width : ((ItiShape)obj2).ShapeSize.Width, (sizeValue.Height > 0.01) ? sizeValue.Height : ((ItiShape)obj2).ShapeSize.Height);
                        }
                        else
                            obj2.Region = new RectangleF(obj2.Region.Location, new SizeF((sizeValue.Width > 0.01) ? sizeValue.Width : obj2.Region.Width, (sizeValue.Height > 0.01) ? sizeValue.Height : obj2.Region.Height));
                    }

                    //group object
                    if (obj2.m_bIsGroupMember && obj2.m_itiGroupParent != null)
                    {
                        group = obj2.m_itiGroupParent as ItiGroup;
                        // m_bChildResize is raised only around the group's Region reassignment,
                        // which recomputes the group bounds from its members after one has moved
                        // or resized.
                        group.m_bChildResize = true;
                        group.Region = ItiApp.MainFrame.m_itiObjView.CalcGroupRegion(group.m_listGroupObject);
                        group.m_bChildResize = false;
                    }
                }
                // Clearing here means the next call from the aspect box writes no position.
                bModifiedLocation = false;

                // Only the main view is invalidated. The callers reload this form's boxes when
                // needed.
                ItiApp.MainFrame.GetPictureBox().Invalidate();
            }
            catch (Exception ex)
            {
                // Any failure is logged with its stack trace. The flag stays as it was if the
                // failure came before it was cleared.
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }


    }
}
