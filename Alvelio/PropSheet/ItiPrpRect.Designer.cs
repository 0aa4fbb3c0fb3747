using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alvelio.PropSheet
{
    partial class ItiPrpRect : Form
    {

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnFontSizeDecrease = new System.Windows.Forms.Button();
            this.btnFontSizeIncrease = new System.Windows.Forms.Button();
            this.checkBoxFontUnderline = new System.Windows.Forms.CheckBox();
            this.checkBoxFontStrike = new System.Windows.Forms.CheckBox();
            this.checkBoxFontItalic = new System.Windows.Forms.CheckBox();
            this.checkBoxFontBold = new System.Windows.Forms.CheckBox();
            this.checkBoxFontSizeAuto = new System.Windows.Forms.CheckBox();
            this.labelFontColor = new System.Windows.Forms.Label();
            this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
            this.comboBoxFontName = new System.Windows.Forms.ComboBox();
            this.radioButtonFontDirectVertical = new System.Windows.Forms.RadioButton();
            this.radioButtonFontDirectNormal = new System.Windows.Forms.RadioButton();
            this.tabRectPrp = new System.Windows.Forms.TabControl();
            this.tabPage_Rect = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.numericUpDownLetterDistance = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLineSpace = new System.Windows.Forms.NumericUpDown();
            this.comboBoxAlignVer = new System.Windows.Forms.ComboBox();
            this.comboBoxAlignHor = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.numBottom = new System.Windows.Forms.NumericUpDown();
            this.numTop = new System.Windows.Forms.NumericUpDown();
            this.numRight = new System.Windows.Forms.NumericUpDown();
            this.numLeft = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTransparent = new System.Windows.Forms.NumericUpDown();
            this.checkBoxLinkTable = new System.Windows.Forms.CheckBox();
            this.checkBoxUseDateFormat = new System.Windows.Forms.CheckBox();
            this.checkBoxNotPrint = new System.Windows.Forms.CheckBox();
            this.checkBoxNoBackground = new System.Windows.Forms.CheckBox();
            this.checkBoxNoWrap = new System.Windows.Forms.CheckBox();
            this.comboBoxUseDateFormat = new System.Windows.Forms.ComboBox();
            this.comboBoxField = new System.Windows.Forms.ComboBox();
            this.tabPage_Formula = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.cmbCurrency = new System.Windows.Forms.ComboBox();
            this.chkZeroShow = new System.Windows.Forms.CheckBox();
            this.chk1000 = new System.Windows.Forms.CheckBox();
            this.chkCurrency = new System.Windows.Forms.CheckBox();
            this.cmbRound = new System.Windows.Forms.ComboBox();
            this.cmbDecimalNum = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.btnSettle = new System.Windows.Forms.Button();
            this.txtFormula = new System.Windows.Forms.TextBox();
            this.chkSelectFromBkGround = new System.Windows.Forms.CheckBox();
            this.lstRectObject = new System.Windows.Forms.ListBox();
            this.btnNumEqual = new System.Windows.Forms.Button();
            this.btnNumPoint = new System.Windows.Forms.Button();
            this.btnNum0 = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNum3 = new System.Windows.Forms.Button();
            this.btnNum2 = new System.Windows.Forms.Button();
            this.btnNum1 = new System.Windows.Forms.Button();
            this.btnRightBraket = new System.Windows.Forms.Button();
            this.btnNum6 = new System.Windows.Forms.Button();
            this.btnNum5 = new System.Windows.Forms.Button();
            this.btnNum4 = new System.Windows.Forms.Button();
            this.btnLeftBraket = new System.Windows.Forms.Button();
            this.btnPlus = new System.Windows.Forms.Button();
            this.btnNum9 = new System.Windows.Forms.Button();
            this.btnMinus = new System.Windows.Forms.Button();
            this.btnNum8 = new System.Windows.Forms.Button();
            this.btnMultiply = new System.Windows.Forms.Button();
            this.btnNum7 = new System.Windows.Forms.Button();
            this.btnDivide = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnModifyField = new System.Windows.Forms.Button();
            this.lblFieldNumber = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnClearHistory = new System.Windows.Forms.Button();
            this.listbxStrHistory = new System.Windows.Forms.ListBox();
            this.buttonHistoryInput = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.buttonCommonEdit = new System.Windows.Forms.Button();
            this.radioD = new System.Windows.Forms.RadioButton();
            this.radioC = new System.Windows.Forms.RadioButton();
            this.radioB = new System.Windows.Forms.RadioButton();
            this.radioA = new System.Windows.Forms.RadioButton();
            this.listFaboriteWords = new System.Windows.Forms.ListBox();
            this.buttonCommonInput = new System.Windows.Forms.Button();
            this.buttonCommonDelete = new System.Windows.Forms.Button();
            this.buttonCommonAdd = new System.Windows.Forms.Button();
            this.tabPageSize = new System.Windows.Forms.TabPage();
            this.checkLockLocationSize = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkMatainRate = new System.Windows.Forms.CheckBox();
            this.numericWidth = new System.Windows.Forms.TextBox();
            this.numericHeight = new System.Windows.Forms.TextBox();
            this.lblUnitHeight = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblUnitWidth = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.numericY = new System.Windows.Forms.TextBox();
            this.numericX = new System.Windows.Forms.TextBox();
            this.lblUnitX = new System.Windows.Forms.Label();
            this.lblUnitY = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
            Label label1 = new System.Windows.Forms.Label();
            Label label2 = new System.Windows.Forms.Label();
            Label label4 = new System.Windows.Forms.Label();
            Label label5 = new System.Windows.Forms.Label();
            Label label3 = new System.Windows.Forms.Label();
            Label label16 = new System.Windows.Forms.Label();
            Label label17 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.tabRectPrp.SuspendLayout();
            this.tabPage_Rect.SuspendLayout();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLetterDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineSpace)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTransparent)).BeginInit();
            this.tabPage_Formula.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabPageSize.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.btnFontSizeDecrease);
            groupBox1.Controls.Add(this.btnFontSizeIncrease);
            groupBox1.Controls.Add(this.checkBoxFontUnderline);
            groupBox1.Controls.Add(this.checkBoxFontStrike);
            groupBox1.Controls.Add(this.checkBoxFontItalic);
            groupBox1.Controls.Add(this.checkBoxFontBold);
            groupBox1.Controls.Add(this.checkBoxFontSizeAuto);
            groupBox1.Controls.Add(this.labelFontColor);
            groupBox1.Controls.Add(this.comboBoxFontSize);
            groupBox1.Controls.Add(this.comboBoxFontName);
            groupBox1.Location = new System.Drawing.Point(8, 10);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(351, 59);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "フォントの設定";
            // 
            // btnFontSizeDecrease
            // 
            this.btnFontSizeDecrease.Location = new System.Drawing.Point(237, 15);
            this.btnFontSizeDecrease.Name = "btnFontSizeDecrease";
            this.btnFontSizeDecrease.Size = new System.Drawing.Size(21, 21);
            this.btnFontSizeDecrease.TabIndex = 10;
            this.btnFontSizeDecrease.Text = "-";
            this.btnFontSizeDecrease.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnFontSizeDecrease.UseVisualStyleBackColor = true;
            this.btnFontSizeDecrease.Click += new System.EventHandler(this.btnFontSizeDecrease_Click);
            // 
            // btnFontSizeIncrease
            // 
            this.btnFontSizeIncrease.Location = new System.Drawing.Point(260, 15);
            this.btnFontSizeIncrease.Name = "btnFontSizeIncrease";
            this.btnFontSizeIncrease.Size = new System.Drawing.Size(21, 21);
            this.btnFontSizeIncrease.TabIndex = 9;
            this.btnFontSizeIncrease.Text = "+";
            this.btnFontSizeIncrease.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnFontSizeIncrease.UseVisualStyleBackColor = true;
            this.btnFontSizeIncrease.Click += new System.EventHandler(this.btnFontSizeIncrease_Click);
            // 
            // checkBoxFontUnderline
            // 
            this.checkBoxFontUnderline.AutoSize = true;
            this.checkBoxFontUnderline.Location = new System.Drawing.Point(200, 38);
            this.checkBoxFontUnderline.Name = "checkBoxFontUnderline";
            this.checkBoxFontUnderline.Size = new System.Drawing.Size(50, 17);
            this.checkBoxFontUnderline.TabIndex = 8;
            this.checkBoxFontUnderline.Text = "下線";
            this.checkBoxFontUnderline.UseVisualStyleBackColor = true;
            this.checkBoxFontUnderline.CheckedChanged += new System.EventHandler(this.checkBoxFontUnderline_CheckedChanged);
            // 
            // checkBoxFontStrike
            // 
            this.checkBoxFontStrike.AutoSize = true;
            this.checkBoxFontStrike.Location = new System.Drawing.Point(256, 39);
            this.checkBoxFontStrike.Name = "checkBoxFontStrike";
            this.checkBoxFontStrike.Size = new System.Drawing.Size(79, 17);
            this.checkBoxFontStrike.TabIndex = 8;
            this.checkBoxFontStrike.Text = "取り消し線";
            this.checkBoxFontStrike.UseVisualStyleBackColor = true;
            this.checkBoxFontStrike.CheckedChanged += new System.EventHandler(this.checkBoxFontStrike_CheckedChanged);
            // 
            // checkBoxFontItalic
            // 
            this.checkBoxFontItalic.AutoSize = true;
            this.checkBoxFontItalic.Location = new System.Drawing.Point(146, 39);
            this.checkBoxFontItalic.Name = "checkBoxFontItalic";
            this.checkBoxFontItalic.Size = new System.Drawing.Size(50, 17);
            this.checkBoxFontItalic.TabIndex = 6;
            this.checkBoxFontItalic.Text = "斜体";
            this.checkBoxFontItalic.UseVisualStyleBackColor = true;
            this.checkBoxFontItalic.CheckedChanged += new System.EventHandler(this.checkBoxFontItalic_CheckedChanged);
            // 
            // checkBoxFontBold
            // 
            this.checkBoxFontBold.AutoSize = true;
            this.checkBoxFontBold.Location = new System.Drawing.Point(93, 39);
            this.checkBoxFontBold.Name = "checkBoxFontBold";
            this.checkBoxFontBold.Size = new System.Drawing.Size(50, 17);
            this.checkBoxFontBold.TabIndex = 5;
            this.checkBoxFontBold.Text = "太字";
            this.checkBoxFontBold.UseVisualStyleBackColor = true;
            this.checkBoxFontBold.CheckedChanged += new System.EventHandler(this.checkBoxFontBold_CheckedChanged);
            // 
            // checkBoxFontSizeAuto
            // 
            this.checkBoxFontSizeAuto.AutoSize = true;
            this.checkBoxFontSizeAuto.Location = new System.Drawing.Point(9, 39);
            this.checkBoxFontSizeAuto.Name = "checkBoxFontSizeAuto";
            this.checkBoxFontSizeAuto.Size = new System.Drawing.Size(79, 17);
            this.checkBoxFontSizeAuto.TabIndex = 4;
            this.checkBoxFontSizeAuto.Text = "サイズ自動";
            this.checkBoxFontSizeAuto.UseVisualStyleBackColor = true;
            this.checkBoxFontSizeAuto.CheckedChanged += new System.EventHandler(this.checkBoxFontSizeAuto_CheckedChanged);
            // 
            // labelFontColor
            // 
            this.labelFontColor.BackColor = System.Drawing.SystemColors.ControlText;
            this.labelFontColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFontColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelFontColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelFontColor.Location = new System.Drawing.Point(294, 15);
            this.labelFontColor.Name = "labelFontColor";
            this.labelFontColor.Size = new System.Drawing.Size(47, 22);
            this.labelFontColor.TabIndex = 3;
            this.labelFontColor.Text = "                                     ";
            this.labelFontColor.Click += new System.EventHandler(this.labelFontColor_Click);
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.Location = new System.Drawing.Point(181, 15);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(54, 21);
            this.comboBoxFontSize.TabIndex = 1;
            this.comboBoxFontSize.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFontSize_SelectionChangeCommitted);
            this.comboBoxFontSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontSize_SelectedIndexChanged);
            this.comboBoxFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxFontSize_KeyDown);
            // 
            // comboBoxFontName
            // 
            this.comboBoxFontName.FormattingEnabled = true;
            this.comboBoxFontName.Location = new System.Drawing.Point(9, 15);
            this.comboBoxFontName.Name = "comboBoxFontName";
            this.comboBoxFontName.Size = new System.Drawing.Size(166, 21);
            this.comboBoxFontName.TabIndex = 0;
            this.comboBoxFontName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFontName_SelectionChangeCommitted);
            this.comboBoxFontName.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontName_SelectedIndexChanged);
            this.comboBoxFontName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxFontName_KeyDown);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.radioButtonFontDirectVertical);
            groupBox2.Controls.Add(this.radioButtonFontDirectNormal);
            groupBox2.Location = new System.Drawing.Point(278, 69);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(81, 67);
            groupBox2.TabIndex = 17;
            groupBox2.TabStop = false;
            groupBox2.Text = "文字の方向";
            // 
            // radioButtonFontDirectVertical
            // 
            this.radioButtonFontDirectVertical.AutoCheck = false;
            this.radioButtonFontDirectVertical.AutoSize = true;
            this.radioButtonFontDirectVertical.Location = new System.Drawing.Point(11, 43);
            this.radioButtonFontDirectVertical.Name = "radioButtonFontDirectVertical";
            this.radioButtonFontDirectVertical.Size = new System.Drawing.Size(58, 17);
            this.radioButtonFontDirectVertical.TabIndex = 1;
            this.radioButtonFontDirectVertical.TabStop = true;
            this.radioButtonFontDirectVertical.Text = "縦書き";
            this.radioButtonFontDirectVertical.UseVisualStyleBackColor = true;
            this.radioButtonFontDirectVertical.Click += new System.EventHandler(this.radioButtonFontDirectVertical_Click);
            // 
            // radioButtonFontDirectNormal
            // 
            this.radioButtonFontDirectNormal.AutoCheck = false;
            this.radioButtonFontDirectNormal.AutoSize = true;
            this.radioButtonFontDirectNormal.Location = new System.Drawing.Point(11, 19);
            this.radioButtonFontDirectNormal.Name = "radioButtonFontDirectNormal";
            this.radioButtonFontDirectNormal.Size = new System.Drawing.Size(58, 17);
            this.radioButtonFontDirectNormal.TabIndex = 0;
            this.radioButtonFontDirectNormal.TabStop = true;
            this.radioButtonFontDirectNormal.Text = "横書き";
            this.radioButtonFontDirectNormal.UseVisualStyleBackColor = true;
            this.radioButtonFontDirectNormal.Click += new System.EventHandler(this.radioButtonFontDirectNormal_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 21);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(43, 13);
            label1.TabIndex = 1;
            label1.Text = "横位置";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 46);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(43, 13);
            label2.TabIndex = 3;
            label2.Text = "縦位置";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(156, 21);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(43, 13);
            label4.TabIndex = 5;
            label4.Text = "行間隔";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(145, 45);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(55, 13);
            label5.TabIndex = 7;
            label5.Text = "文字間隔";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(607, 68);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(77, 13);
            label3.TabIndex = 12;
            label3.Text = "表示の透明度";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(6, 17);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(91, 13);
            label16.TabIndex = 0;
            label16.Text = "小数点以下桁数";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(6, 39);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(55, 13);
            label17.TabIndex = 2;
            label17.Text = "端数処理";
            // 
            // tabRectPrp
            // 
            this.tabRectPrp.Controls.Add(this.tabPage_Rect);
            this.tabRectPrp.Controls.Add(this.tabPage_Formula);
            this.tabRectPrp.Controls.Add(this.tabPage1);
            this.tabRectPrp.Controls.Add(this.tabPageSize);
            this.tabRectPrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabRectPrp.Location = new System.Drawing.Point(0, 0);
            this.tabRectPrp.Name = "tabRectPrp";
            this.tabRectPrp.SelectedIndex = 0;
            this.tabRectPrp.Size = new System.Drawing.Size(895, 166);
            this.tabRectPrp.TabIndex = 0;
            this.tabRectPrp.VisibleChanged += new System.EventHandler(this.tabRectPrp_VisibleChanged);
            this.tabRectPrp.SelectedIndexChanged += new System.EventHandler(this.tabRectPrp_SelectedIndexChanged);
            // 
            // tabPage_Rect
            // 
            this.tabPage_Rect.Controls.Add(this.groupBox10);
            this.tabPage_Rect.Controls.Add(this.groupBox5);
            this.tabPage_Rect.Controls.Add(this.numericUpDownTransparent);
            this.tabPage_Rect.Controls.Add(label3);
            this.tabPage_Rect.Controls.Add(this.checkBoxLinkTable);
            this.tabPage_Rect.Controls.Add(this.checkBoxUseDateFormat);
            this.tabPage_Rect.Controls.Add(this.checkBoxNotPrint);
            this.tabPage_Rect.Controls.Add(this.checkBoxNoBackground);
            this.tabPage_Rect.Controls.Add(this.checkBoxNoWrap);
            this.tabPage_Rect.Controls.Add(this.comboBoxUseDateFormat);
            this.tabPage_Rect.Controls.Add(this.comboBoxField);
            this.tabPage_Rect.Controls.Add(groupBox2);
            this.tabPage_Rect.Controls.Add(groupBox1);
            this.tabPage_Rect.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Rect.Name = "tabPage_Rect";
            this.tabPage_Rect.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Rect.Size = new System.Drawing.Size(887, 140);
            this.tabPage_Rect.TabIndex = 0;
            this.tabPage_Rect.Text = "文字";
            this.tabPage_Rect.UseVisualStyleBackColor = true;
            this.tabPage_Rect.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage_Rect_Paint);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(label5);
            this.groupBox10.Controls.Add(this.numericUpDownLetterDistance);
            this.groupBox10.Controls.Add(this.numericUpDownLineSpace);
            this.groupBox10.Controls.Add(this.comboBoxAlignVer);
            this.groupBox10.Controls.Add(this.comboBoxAlignHor);
            this.groupBox10.Controls.Add(label4);
            this.groupBox10.Controls.Add(label2);
            this.groupBox10.Controls.Add(label1);
            this.groupBox10.Location = new System.Drawing.Point(8, 69);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(264, 68);
            this.groupBox10.TabIndex = 18;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "整列";
            // 
            // numericUpDownLetterDistance
            // 
            this.numericUpDownLetterDistance.Location = new System.Drawing.Point(206, 42);
            this.numericUpDownLetterDistance.Name = "numericUpDownLetterDistance";
            this.numericUpDownLetterDistance.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLetterDistance.TabIndex = 8;
            this.numericUpDownLetterDistance.ValueChanged += new System.EventHandler(this.numericUpDownLetterDistance_ValueChanged);
            this.numericUpDownLetterDistance.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericUpDownLetterDistance.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numericUpDownLineSpace
            // 
            this.numericUpDownLineSpace.Location = new System.Drawing.Point(206, 16);
            this.numericUpDownLineSpace.Name = "numericUpDownLineSpace";
            this.numericUpDownLineSpace.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLineSpace.TabIndex = 6;
            this.numericUpDownLineSpace.ValueChanged += new System.EventHandler(this.numericUpDownLineSpace_ValueChanged);
            this.numericUpDownLineSpace.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericUpDownLineSpace.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // comboBoxAlignVer
            // 
            this.comboBoxAlignVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAlignVer.FormattingEnabled = true;
            this.comboBoxAlignVer.Items.AddRange(new object[] {
            "上詰め",
            "中央揃え",
            "下詰め",
            "均等割り付け"});
            this.comboBoxAlignVer.Location = new System.Drawing.Point(52, 42);
            this.comboBoxAlignVer.Name = "comboBoxAlignVer";
            this.comboBoxAlignVer.Size = new System.Drawing.Size(92, 21);
            this.comboBoxAlignVer.TabIndex = 4;
            this.comboBoxAlignVer.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAlignVer_SelectionChangeCommitted);
            this.comboBoxAlignVer.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignVer_SelectedIndexChanged);
            // 
            // comboBoxAlignHor
            // 
            this.comboBoxAlignHor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAlignHor.FormattingEnabled = true;
            this.comboBoxAlignHor.Items.AddRange(new object[] {
            "左詰め",
            "中央揃え",
            "右詰め",
            "均等割り付け"});
            this.comboBoxAlignHor.Location = new System.Drawing.Point(52, 16);
            this.comboBoxAlignHor.Name = "comboBoxAlignHor";
            this.comboBoxAlignHor.Size = new System.Drawing.Size(92, 21);
            this.comboBoxAlignHor.TabIndex = 2;
            this.comboBoxAlignHor.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAlignHor_SelectionChangeCommitted);
            this.comboBoxAlignHor.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignHor_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label12);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.numBottom);
            this.groupBox5.Controls.Add(this.numTop);
            this.groupBox5.Controls.Add(this.numRight);
            this.groupBox5.Controls.Add(this.numLeft);
            this.groupBox5.Location = new System.Drawing.Point(364, 11);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(431, 47);
            this.groupBox5.TabIndex = 9;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "余白設定";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(318, 19);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(43, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "下余白";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(213, 19);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "上余白";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(111, 19);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "右余白";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 19);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "左余白";
            // 
            // numBottom
            // 
            this.numBottom.Location = new System.Drawing.Point(364, 15);
            this.numBottom.Name = "numBottom";
            this.numBottom.Size = new System.Drawing.Size(50, 20);
            this.numBottom.TabIndex = 7;
            this.numBottom.ValueChanged += new System.EventHandler(this.numBottom_ValueChanged);
            this.numBottom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numBottom.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numTop
            // 
            this.numTop.Location = new System.Drawing.Point(259, 15);
            this.numTop.Name = "numTop";
            this.numTop.Size = new System.Drawing.Size(50, 20);
            this.numTop.TabIndex = 5;
            this.numTop.ValueChanged += new System.EventHandler(this.numTop_ValueChanged);
            this.numTop.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numTop.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numRight
            // 
            this.numRight.Location = new System.Drawing.Point(157, 15);
            this.numRight.Name = "numRight";
            this.numRight.Size = new System.Drawing.Size(50, 20);
            this.numRight.TabIndex = 3;
            this.numRight.ValueChanged += new System.EventHandler(this.numRight_ValueChanged);
            this.numRight.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numRight.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numLeft
            // 
            this.numLeft.Location = new System.Drawing.Point(52, 15);
            this.numLeft.Name = "numLeft";
            this.numLeft.Size = new System.Drawing.Size(50, 20);
            this.numLeft.TabIndex = 1;
            this.numLeft.ValueChanged += new System.EventHandler(this.numLeft_ValueChanged);
            this.numLeft.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numLeft.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // numericUpDownTransparent
            // 
            this.numericUpDownTransparent.Location = new System.Drawing.Point(691, 64);
            this.numericUpDownTransparent.Name = "numericUpDownTransparent";
            this.numericUpDownTransparent.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownTransparent.TabIndex = 13;
            this.numericUpDownTransparent.ValueChanged += new System.EventHandler(this.numericUpDownTransparent_ValueChanged);
            this.numericUpDownTransparent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            this.numericUpDownTransparent.LostFocus += new System.EventHandler(this.numericUpDown_LostFocus);
            // 
            // checkBoxLinkTable
            // 
            this.checkBoxLinkTable.AutoSize = true;
            this.checkBoxLinkTable.Location = new System.Drawing.Point(364, 115);
            this.checkBoxLinkTable.Name = "checkBoxLinkTable";
            this.checkBoxLinkTable.Size = new System.Drawing.Size(98, 17);
            this.checkBoxLinkTable.TabIndex = 10;
            this.checkBoxLinkTable.Text = "表データとリンク";
            this.checkBoxLinkTable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxLinkTable.UseVisualStyleBackColor = true;
            this.checkBoxLinkTable.CheckedChanged += new System.EventHandler(this.checkBoxLinkTable_CheckedChanged);
            // 
            // checkBoxUseDateFormat
            // 
            this.checkBoxUseDateFormat.AutoSize = true;
            this.checkBoxUseDateFormat.Location = new System.Drawing.Point(607, 115);
            this.checkBoxUseDateFormat.Name = "checkBoxUseDateFormat";
            this.checkBoxUseDateFormat.Size = new System.Drawing.Size(98, 17);
            this.checkBoxUseDateFormat.TabIndex = 15;
            this.checkBoxUseDateFormat.Text = "自動日付入力";
            this.checkBoxUseDateFormat.UseVisualStyleBackColor = true;
            this.checkBoxUseDateFormat.CheckedChanged += new System.EventHandler(this.checkBoxUseDateFormat_CheckedChanged);
            // 
            // checkBoxNotPrint
            // 
            this.checkBoxNotPrint.AutoSize = true;
            this.checkBoxNotPrint.Location = new System.Drawing.Point(607, 89);
            this.checkBoxNotPrint.Name = "checkBoxNotPrint";
            this.checkBoxNotPrint.Size = new System.Drawing.Size(181, 17);
            this.checkBoxNotPrint.TabIndex = 15;
            this.checkBoxNotPrint.Text = "この文字オブジェクトを印刷しない";
            this.checkBoxNotPrint.UseVisualStyleBackColor = true;
            this.checkBoxNotPrint.CheckedChanged += new System.EventHandler(this.checkBoxNotPrint_CheckedChanged);
            // 
            // checkBoxNoBackground
            // 
            this.checkBoxNoBackground.AutoSize = true;
            this.checkBoxNoBackground.Location = new System.Drawing.Point(364, 90);
            this.checkBoxNoBackground.Name = "checkBoxNoBackground";
            this.checkBoxNoBackground.Size = new System.Drawing.Size(225, 17);
            this.checkBoxNoBackground.TabIndex = 16;
            this.checkBoxNoBackground.Text = "印刷時に文字オブジェクト下の背景を消去";
            this.checkBoxNoBackground.UseVisualStyleBackColor = true;
            this.checkBoxNoBackground.CheckedChanged += new System.EventHandler(this.checkBoxNoBackground_CheckedChanged);
            // 
            // checkBoxNoWrap
            // 
            this.checkBoxNoWrap.AutoSize = true;
            this.checkBoxNoWrap.Location = new System.Drawing.Point(364, 64);
            this.checkBoxNoWrap.Name = "checkBoxNoWrap";
            this.checkBoxNoWrap.Size = new System.Drawing.Size(158, 17);
            this.checkBoxNoWrap.TabIndex = 14;
            this.checkBoxNoWrap.Text = "テキストを自動で改行しない";
            this.checkBoxNoWrap.UseVisualStyleBackColor = true;
            this.checkBoxNoWrap.CheckedChanged += new System.EventHandler(this.checkBoxNoWrap_CheckedChanged);
            // 
            // comboBoxUseDateFormat
            // 
            this.comboBoxUseDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUseDateFormat.FormattingEnabled = true;
            this.comboBoxUseDateFormat.ItemHeight = 13;
            this.comboBoxUseDateFormat.Location = new System.Drawing.Point(711, 113);
            this.comboBoxUseDateFormat.Name = "comboBoxUseDateFormat";
            this.comboBoxUseDateFormat.Size = new System.Drawing.Size(170, 21);
            this.comboBoxUseDateFormat.TabIndex = 11;
            this.comboBoxUseDateFormat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxField_SelectionChangeCommitted);
            this.comboBoxUseDateFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxUseDateFormat_SelectedIndexChanged);
            // 
            // comboBoxField
            // 
            this.comboBoxField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxField.Enabled = false;
            this.comboBoxField.FormattingEnabled = true;
            this.comboBoxField.ItemHeight = 13;
            this.comboBoxField.Location = new System.Drawing.Point(468, 113);
            this.comboBoxField.Name = "comboBoxField";
            this.comboBoxField.Size = new System.Drawing.Size(133, 21);
            this.comboBoxField.TabIndex = 11;
            this.comboBoxField.SelectionChangeCommitted += new System.EventHandler(this.comboBoxField_SelectionChangeCommitted);
            this.comboBoxField.SelectedIndexChanged += new System.EventHandler(this.comboBoxField_SelectedIndexChanged);
            // 
            // tabPage_Formula
            // 
            this.tabPage_Formula.Controls.Add(this.groupBox9);
            this.tabPage_Formula.Controls.Add(this.groupBox8);
            this.tabPage_Formula.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Formula.Name = "tabPage_Formula";
            this.tabPage_Formula.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Formula.Size = new System.Drawing.Size(887, 140);
            this.tabPage_Formula.TabIndex = 1;
            this.tabPage_Formula.Text = "計算式";
            this.tabPage_Formula.UseVisualStyleBackColor = true;
            this.tabPage_Formula.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage_Rect_Paint);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.cmbCurrency);
            this.groupBox9.Controls.Add(this.chkZeroShow);
            this.groupBox9.Controls.Add(this.chk1000);
            this.groupBox9.Controls.Add(this.chkCurrency);
            this.groupBox9.Controls.Add(this.cmbRound);
            this.groupBox9.Controls.Add(label17);
            this.groupBox9.Controls.Add(this.cmbDecimalNum);
            this.groupBox9.Controls.Add(label16);
            this.groupBox9.Location = new System.Drawing.Point(602, 6);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(285, 136);
            this.groupBox9.TabIndex = 1;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "フォーマット";
            // 
            // cmbCurrency
            // 
            this.cmbCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCurrency.FormattingEnabled = true;
            this.cmbCurrency.Location = new System.Drawing.Point(156, 61);
            this.cmbCurrency.Name = "cmbCurrency";
            this.cmbCurrency.Size = new System.Drawing.Size(121, 21);
            this.cmbCurrency.TabIndex = 5;
            this.cmbCurrency.SelectedIndexChanged += new System.EventHandler(this.cmbCurrency_SelectedIndexChanged);
            this.cmbCurrency.GotFocus += new System.EventHandler(this.formulaControl_GotFocus);
            // 
            // chkZeroShow
            // 
            this.chkZeroShow.AutoSize = true;
            this.chkZeroShow.Location = new System.Drawing.Point(6, 113);
            this.chkZeroShow.Name = "chkZeroShow";
            this.chkZeroShow.Size = new System.Drawing.Size(152, 17);
            this.chkZeroShow.TabIndex = 7;
            this.chkZeroShow.Text = "ゼロの場合に非表示にする";
            this.chkZeroShow.UseVisualStyleBackColor = true;
            this.chkZeroShow.GotFocus += new System.EventHandler(this.formulaControl_GotFocus);
            this.chkZeroShow.CheckedChanged += new System.EventHandler(this.chkZeroShow_CheckedChanged);
            // 
            // chk1000
            // 
            this.chk1000.AutoSize = true;
            this.chk1000.Location = new System.Drawing.Point(6, 87);
            this.chk1000.Name = "chk1000";
            this.chk1000.Size = new System.Drawing.Size(146, 17);
            this.chk1000.TabIndex = 6;
            this.chk1000.Text = "裄区切り記号を表示する";
            this.chk1000.UseVisualStyleBackColor = true;
            this.chk1000.GotFocus += new System.EventHandler(this.formulaControl_GotFocus);
            this.chk1000.CheckedChanged += new System.EventHandler(this.chk1000_CheckedChanged);
            // 
            // chkCurrency
            // 
            this.chkCurrency.AutoSize = true;
            this.chkCurrency.Location = new System.Drawing.Point(6, 61);
            this.chkCurrency.Name = "chkCurrency";
            this.chkCurrency.Size = new System.Drawing.Size(126, 17);
            this.chkCurrency.TabIndex = 4;
            this.chkCurrency.Text = "通貨記号を表示する";
            this.chkCurrency.UseVisualStyleBackColor = true;
            this.chkCurrency.GotFocus += new System.EventHandler(this.formulaControl_GotFocus);
            this.chkCurrency.CheckedChanged += new System.EventHandler(this.chkCurrency_CheckedChanged);
            // 
            // cmbRound
            // 
            this.cmbRound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRound.FormattingEnabled = true;
            this.cmbRound.Items.AddRange(new object[] {
            "四捨五入",
            "切り捨て",
            "切り上げ"});
            this.cmbRound.Location = new System.Drawing.Point(156, 39);
            this.cmbRound.Name = "cmbRound";
            this.cmbRound.Size = new System.Drawing.Size(121, 21);
            this.cmbRound.TabIndex = 3;
            this.cmbRound.SelectedIndexChanged += new System.EventHandler(this.cmbRound_SelectedIndexChanged);
            this.cmbRound.GotFocus += new System.EventHandler(this.formulaControl_GotFocus);
            // 
            // cmbDecimalNum
            // 
            this.cmbDecimalNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDecimalNum.FormattingEnabled = true;
            this.cmbDecimalNum.Items.AddRange(new object[] {
            "0桁",
            "1桁",
            "2桁",
            "3桁",
            "自動"});
            this.cmbDecimalNum.Location = new System.Drawing.Point(156, 17);
            this.cmbDecimalNum.Name = "cmbDecimalNum";
            this.cmbDecimalNum.Size = new System.Drawing.Size(121, 21);
            this.cmbDecimalNum.TabIndex = 1;
            this.cmbDecimalNum.SelectedIndexChanged += new System.EventHandler(this.cmbDecimalNum_SelectedIndexChanged);
            this.cmbDecimalNum.GotFocus += new System.EventHandler(this.formulaControl_GotFocus);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.btnSettle);
            this.groupBox8.Controls.Add(this.txtFormula);
            this.groupBox8.Controls.Add(this.chkSelectFromBkGround);
            this.groupBox8.Controls.Add(this.lstRectObject);
            this.groupBox8.Controls.Add(this.btnNumEqual);
            this.groupBox8.Controls.Add(this.btnNumPoint);
            this.groupBox8.Controls.Add(this.btnNum0);
            this.groupBox8.Controls.Add(this.btnBack);
            this.groupBox8.Controls.Add(this.btnNum3);
            this.groupBox8.Controls.Add(this.btnNum2);
            this.groupBox8.Controls.Add(this.btnNum1);
            this.groupBox8.Controls.Add(this.btnRightBraket);
            this.groupBox8.Controls.Add(this.btnNum6);
            this.groupBox8.Controls.Add(this.btnNum5);
            this.groupBox8.Controls.Add(this.btnNum4);
            this.groupBox8.Controls.Add(this.btnLeftBraket);
            this.groupBox8.Controls.Add(this.btnPlus);
            this.groupBox8.Controls.Add(this.btnNum9);
            this.groupBox8.Controls.Add(this.btnMinus);
            this.groupBox8.Controls.Add(this.btnNum8);
            this.groupBox8.Controls.Add(this.btnMultiply);
            this.groupBox8.Controls.Add(this.btnNum7);
            this.groupBox8.Controls.Add(this.btnDivide);
            this.groupBox8.Controls.Add(this.btnClear);
            this.groupBox8.Controls.Add(this.btnModifyField);
            this.groupBox8.Controls.Add(this.lblFieldNumber);
            this.groupBox8.Location = new System.Drawing.Point(6, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(590, 136);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "計算式入力";
            // 
            // btnSettle
            // 
            this.btnSettle.Location = new System.Drawing.Point(142, 87);
            this.btnSettle.Name = "btnSettle";
            this.btnSettle.Size = new System.Drawing.Size(77, 22);
            this.btnSettle.TabIndex = 25;
            this.btnSettle.Text = "数式を確定";
            this.btnSettle.UseVisualStyleBackColor = true;
            this.btnSettle.Click += new System.EventHandler(this.btnSettle_Click);
            // 
            // txtFormula
            // 
            this.txtFormula.Location = new System.Drawing.Point(9, 17);
            this.txtFormula.Multiline = true;
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFormula.Size = new System.Drawing.Size(210, 69);
            this.txtFormula.TabIndex = 0;
            this.txtFormula.TextChanged += new System.EventHandler(this.txtFormula_TextChanged);
            this.txtFormula.GotFocus += new System.EventHandler(this.formulaControl_GotFocus);
            this.txtFormula.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFormula_KeyDown);
            // 
            // chkSelectFromBkGround
            // 
            this.chkSelectFromBkGround.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkSelectFromBkGround.AutoSize = true;
            this.chkSelectFromBkGround.Location = new System.Drawing.Point(396, 109);
            this.chkSelectFromBkGround.Name = "chkSelectFromBkGround";
            this.chkSelectFromBkGround.Size = new System.Drawing.Size(181, 23);
            this.chkSelectFromBkGround.TabIndex = 24;
            this.chkSelectFromBkGround.Text = "編集ウインドウからフィールドを選択";
            this.chkSelectFromBkGround.UseVisualStyleBackColor = true;
            this.chkSelectFromBkGround.CheckedChanged += new System.EventHandler(this.chkSelectFromBkGround_CheckedChanged);
            // 
            // lstRectObject
            // 
            this.lstRectObject.FormattingEnabled = true;
            this.lstRectObject.Location = new System.Drawing.Point(396, 17);
            this.lstRectObject.Name = "lstRectObject";
            this.lstRectObject.Size = new System.Drawing.Size(181, 82);
            this.lstRectObject.TabIndex = 23;
            this.lstRectObject.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstRectObject_MouseDoubleClick);
            // 
            // btnNumEqual
            // 
            this.btnNumEqual.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNumEqual.Location = new System.Drawing.Point(344, 109);
            this.btnNumEqual.Name = "btnNumEqual";
            this.btnNumEqual.Size = new System.Drawing.Size(37, 23);
            this.btnNumEqual.TabIndex = 22;
            this.btnNumEqual.Text = "＝";
            this.btnNumEqual.UseVisualStyleBackColor = true;
            this.btnNumEqual.Click += new System.EventHandler(this.btnNumEqual_Click);
            // 
            // btnNumPoint
            // 
            this.btnNumPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNumPoint.Location = new System.Drawing.Point(307, 109);
            this.btnNumPoint.Name = "btnNumPoint";
            this.btnNumPoint.Size = new System.Drawing.Size(37, 23);
            this.btnNumPoint.TabIndex = 21;
            this.btnNumPoint.Text = ".";
            this.btnNumPoint.UseVisualStyleBackColor = true;
            this.btnNumPoint.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum0
            // 
            this.btnNum0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum0.Location = new System.Drawing.Point(232, 109);
            this.btnNum0.Name = "btnNum0";
            this.btnNum0.Size = new System.Drawing.Size(75, 23);
            this.btnNum0.TabIndex = 20;
            this.btnNum0.Text = "０";
            this.btnNum0.UseVisualStyleBackColor = true;
            this.btnNum0.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.Location = new System.Drawing.Point(344, 86);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(37, 23);
            this.btnBack.TabIndex = 19;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNum3
            // 
            this.btnNum3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum3.Location = new System.Drawing.Point(307, 86);
            this.btnNum3.Name = "btnNum3";
            this.btnNum3.Size = new System.Drawing.Size(37, 23);
            this.btnNum3.TabIndex = 18;
            this.btnNum3.Text = "３";
            this.btnNum3.UseVisualStyleBackColor = true;
            this.btnNum3.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum2
            // 
            this.btnNum2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum2.Location = new System.Drawing.Point(270, 86);
            this.btnNum2.Name = "btnNum2";
            this.btnNum2.Size = new System.Drawing.Size(37, 23);
            this.btnNum2.TabIndex = 17;
            this.btnNum2.Text = "２";
            this.btnNum2.UseVisualStyleBackColor = true;
            this.btnNum2.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum1
            // 
            this.btnNum1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum1.Location = new System.Drawing.Point(233, 86);
            this.btnNum1.Name = "btnNum1";
            this.btnNum1.Size = new System.Drawing.Size(37, 23);
            this.btnNum1.TabIndex = 16;
            this.btnNum1.Text = "１";
            this.btnNum1.UseVisualStyleBackColor = true;
            this.btnNum1.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnRightBraket
            // 
            this.btnRightBraket.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRightBraket.Location = new System.Drawing.Point(344, 63);
            this.btnRightBraket.Name = "btnRightBraket";
            this.btnRightBraket.Size = new System.Drawing.Size(37, 23);
            this.btnRightBraket.TabIndex = 15;
            this.btnRightBraket.Text = "）";
            this.btnRightBraket.UseVisualStyleBackColor = true;
            this.btnRightBraket.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum6
            // 
            this.btnNum6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum6.Location = new System.Drawing.Point(307, 63);
            this.btnNum6.Name = "btnNum6";
            this.btnNum6.Size = new System.Drawing.Size(37, 23);
            this.btnNum6.TabIndex = 14;
            this.btnNum6.Text = "６";
            this.btnNum6.UseVisualStyleBackColor = true;
            this.btnNum6.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum5
            // 
            this.btnNum5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum5.Location = new System.Drawing.Point(270, 63);
            this.btnNum5.Name = "btnNum5";
            this.btnNum5.Size = new System.Drawing.Size(37, 23);
            this.btnNum5.TabIndex = 13;
            this.btnNum5.Text = "５";
            this.btnNum5.UseVisualStyleBackColor = true;
            this.btnNum5.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum4
            // 
            this.btnNum4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum4.Location = new System.Drawing.Point(233, 63);
            this.btnNum4.Name = "btnNum4";
            this.btnNum4.Size = new System.Drawing.Size(37, 23);
            this.btnNum4.TabIndex = 12;
            this.btnNum4.Text = "４";
            this.btnNum4.UseVisualStyleBackColor = true;
            this.btnNum4.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnLeftBraket
            // 
            this.btnLeftBraket.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLeftBraket.Location = new System.Drawing.Point(344, 40);
            this.btnLeftBraket.Name = "btnLeftBraket";
            this.btnLeftBraket.Size = new System.Drawing.Size(37, 23);
            this.btnLeftBraket.TabIndex = 11;
            this.btnLeftBraket.Text = "（";
            this.btnLeftBraket.UseVisualStyleBackColor = true;
            this.btnLeftBraket.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnPlus
            // 
            this.btnPlus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPlus.Location = new System.Drawing.Point(344, 17);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(37, 23);
            this.btnPlus.TabIndex = 7;
            this.btnPlus.Text = "＋";
            this.btnPlus.UseVisualStyleBackColor = true;
            this.btnPlus.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum9
            // 
            this.btnNum9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum9.Location = new System.Drawing.Point(307, 40);
            this.btnNum9.Name = "btnNum9";
            this.btnNum9.Size = new System.Drawing.Size(37, 23);
            this.btnNum9.TabIndex = 10;
            this.btnNum9.Text = "９";
            this.btnNum9.UseVisualStyleBackColor = true;
            this.btnNum9.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnMinus
            // 
            this.btnMinus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMinus.Location = new System.Drawing.Point(307, 17);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.Size = new System.Drawing.Size(37, 23);
            this.btnMinus.TabIndex = 6;
            this.btnMinus.Text = "－";
            this.btnMinus.UseVisualStyleBackColor = true;
            this.btnMinus.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum8
            // 
            this.btnNum8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum8.Location = new System.Drawing.Point(270, 40);
            this.btnNum8.Name = "btnNum8";
            this.btnNum8.Size = new System.Drawing.Size(37, 23);
            this.btnNum8.TabIndex = 9;
            this.btnNum8.Text = "８";
            this.btnNum8.UseVisualStyleBackColor = true;
            this.btnNum8.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnMultiply
            // 
            this.btnMultiply.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMultiply.Location = new System.Drawing.Point(270, 17);
            this.btnMultiply.Name = "btnMultiply";
            this.btnMultiply.Size = new System.Drawing.Size(37, 23);
            this.btnMultiply.TabIndex = 5;
            this.btnMultiply.Text = "×";
            this.btnMultiply.UseVisualStyleBackColor = true;
            this.btnMultiply.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnNum7
            // 
            this.btnNum7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum7.Location = new System.Drawing.Point(233, 40);
            this.btnNum7.Name = "btnNum7";
            this.btnNum7.Size = new System.Drawing.Size(37, 23);
            this.btnNum7.TabIndex = 8;
            this.btnNum7.Text = "７";
            this.btnNum7.UseVisualStyleBackColor = true;
            this.btnNum7.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnDivide
            // 
            this.btnDivide.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDivide.Location = new System.Drawing.Point(233, 17);
            this.btnDivide.Name = "btnDivide";
            this.btnDivide.Size = new System.Drawing.Size(37, 23);
            this.btnDivide.TabIndex = 4;
            this.btnDivide.Text = "÷";
            this.btnDivide.UseVisualStyleBackColor = true;
            this.btnDivide.Click += new System.EventHandler(this.btnCalculator_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(142, 110);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(77, 22);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "数式をクリア";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnModifyField
            // 
            this.btnModifyField.Location = new System.Drawing.Point(9, 109);
            this.btnModifyField.Name = "btnModifyField";
            this.btnModifyField.Size = new System.Drawing.Size(129, 23);
            this.btnModifyField.TabIndex = 2;
            this.btnModifyField.Text = "フィールド番号の変更";
            this.btnModifyField.UseVisualStyleBackColor = true;
            this.btnModifyField.Click += new System.EventHandler(this.btnModifyField_Click);
            this.btnModifyField.GotFocus += new System.EventHandler(this.formulaControl_GotFocus);
            // 
            // lblFieldNumber
            // 
            this.lblFieldNumber.AutoSize = true;
            this.lblFieldNumber.Location = new System.Drawing.Point(6, 89);
            this.lblFieldNumber.Name = "lblFieldNumber";
            this.lblFieldNumber.Size = new System.Drawing.Size(115, 13);
            this.lblFieldNumber.TabIndex = 1;
            this.lblFieldNumber.Text = "選択中のフィールド：n1";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox7);
            this.tabPage1.Controls.Add(this.groupBox6);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(887, 140);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "固定文字";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage_Rect_Paint);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.btnClearHistory);
            this.groupBox7.Controls.Add(this.listbxStrHistory);
            this.groupBox7.Controls.Add(this.buttonHistoryInput);
            this.groupBox7.Location = new System.Drawing.Point(8, 6);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(348, 132);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "文字入力履歴";
            // 
            // btnClearHistory
            // 
            this.btnClearHistory.Location = new System.Drawing.Point(14, 103);
            this.btnClearHistory.Name = "btnClearHistory";
            this.btnClearHistory.Size = new System.Drawing.Size(75, 23);
            this.btnClearHistory.TabIndex = 2;
            this.btnClearHistory.Text = "履歴クリア";
            this.btnClearHistory.UseVisualStyleBackColor = true;
            this.btnClearHistory.Click += new System.EventHandler(this.btnClearHistory_Click);
            // 
            // listbxStrHistory
            // 
            this.listbxStrHistory.FormattingEnabled = true;
            this.listbxStrHistory.Location = new System.Drawing.Point(102, 18);
            this.listbxStrHistory.Name = "listbxStrHistory";
            this.listbxStrHistory.Size = new System.Drawing.Size(240, 108);
            this.listbxStrHistory.TabIndex = 1;
            this.listbxStrHistory.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listStrHistory_MouseDoubleClick);
            this.listbxStrHistory.Click += new System.EventHandler(this.listbxStrHistory_Click);
            // 
            // buttonHistoryInput
            // 
            this.buttonHistoryInput.Location = new System.Drawing.Point(14, 18);
            this.buttonHistoryInput.Name = "buttonHistoryInput";
            this.buttonHistoryInput.Size = new System.Drawing.Size(75, 23);
            this.buttonHistoryInput.TabIndex = 0;
            this.buttonHistoryInput.Text = "入力";
            this.buttonHistoryInput.UseVisualStyleBackColor = true;
            this.buttonHistoryInput.Click += new System.EventHandler(this.buttonHistoryInput_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.buttonCommonEdit);
            this.groupBox6.Controls.Add(this.radioD);
            this.groupBox6.Controls.Add(this.radioC);
            this.groupBox6.Controls.Add(this.radioB);
            this.groupBox6.Controls.Add(this.radioA);
            this.groupBox6.Controls.Add(this.listFaboriteWords);
            this.groupBox6.Controls.Add(this.buttonCommonInput);
            this.groupBox6.Controls.Add(this.buttonCommonDelete);
            this.groupBox6.Controls.Add(this.buttonCommonAdd);
            this.groupBox6.Location = new System.Drawing.Point(362, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(520, 132);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "定型文";
            // 
            // buttonCommonEdit
            // 
            this.buttonCommonEdit.Location = new System.Drawing.Point(21, 75);
            this.buttonCommonEdit.Name = "buttonCommonEdit";
            this.buttonCommonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonCommonEdit.TabIndex = 8;
            this.buttonCommonEdit.Text = "編集";
            this.buttonCommonEdit.UseVisualStyleBackColor = true;
            this.buttonCommonEdit.Click += new System.EventHandler(this.buttonCommonEdit_Click);
            // 
            // radioD
            // 
            this.radioD.AutoSize = true;
            this.radioD.Location = new System.Drawing.Point(426, 107);
            this.radioD.Name = "radioD";
            this.radioD.Size = new System.Drawing.Size(74, 17);
            this.radioD.TabIndex = 7;
            this.radioD.TabStop = true;
            this.radioD.Text = "グループ D";
            this.radioD.UseVisualStyleBackColor = true;
            this.radioD.CheckedChanged += new System.EventHandler(this.radioD_CheckedChanged);
            // 
            // radioC
            // 
            this.radioC.AutoSize = true;
            this.radioC.Location = new System.Drawing.Point(317, 107);
            this.radioC.Name = "radioC";
            this.radioC.Size = new System.Drawing.Size(73, 17);
            this.radioC.TabIndex = 6;
            this.radioC.TabStop = true;
            this.radioC.Text = "グループ C";
            this.radioC.UseVisualStyleBackColor = true;
            this.radioC.CheckedChanged += new System.EventHandler(this.radioC_CheckedChanged);
            // 
            // radioB
            // 
            this.radioB.AutoSize = true;
            this.radioB.Location = new System.Drawing.Point(208, 107);
            this.radioB.Name = "radioB";
            this.radioB.Size = new System.Drawing.Size(73, 17);
            this.radioB.TabIndex = 5;
            this.radioB.TabStop = true;
            this.radioB.Text = "グループ B";
            this.radioB.UseVisualStyleBackColor = true;
            this.radioB.CheckedChanged += new System.EventHandler(this.radioB_CheckedChanged);
            // 
            // radioA
            // 
            this.radioA.AutoSize = true;
            this.radioA.Location = new System.Drawing.Point(102, 107);
            this.radioA.Name = "radioA";
            this.radioA.Size = new System.Drawing.Size(73, 17);
            this.radioA.TabIndex = 4;
            this.radioA.TabStop = true;
            this.radioA.Text = "グループ A";
            this.radioA.UseVisualStyleBackColor = true;
            this.radioA.CheckedChanged += new System.EventHandler(this.radioA_CheckedChanged);
            // 
            // listFaboriteWords
            // 
            this.listFaboriteWords.FormattingEnabled = true;
            this.listFaboriteWords.Location = new System.Drawing.Point(102, 19);
            this.listFaboriteWords.Name = "listFaboriteWords";
            this.listFaboriteWords.Size = new System.Drawing.Size(398, 82);
            this.listFaboriteWords.TabIndex = 1;
            this.listFaboriteWords.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listFaboriteWords_MouseDoubleClick);
            this.listFaboriteWords.Click += new System.EventHandler(this.listFaboriteWords_Click);
            // 
            // buttonCommonInput
            // 
            this.buttonCommonInput.Location = new System.Drawing.Point(21, 19);
            this.buttonCommonInput.Name = "buttonCommonInput";
            this.buttonCommonInput.Size = new System.Drawing.Size(75, 23);
            this.buttonCommonInput.TabIndex = 0;
            this.buttonCommonInput.Text = "入力";
            this.buttonCommonInput.UseVisualStyleBackColor = true;
            this.buttonCommonInput.Click += new System.EventHandler(this.buttonCommonInput_Click);
            // 
            // buttonCommonDelete
            // 
            this.buttonCommonDelete.Location = new System.Drawing.Point(21, 101);
            this.buttonCommonDelete.Name = "buttonCommonDelete";
            this.buttonCommonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonCommonDelete.TabIndex = 3;
            this.buttonCommonDelete.Text = "削除";
            this.buttonCommonDelete.UseVisualStyleBackColor = true;
            this.buttonCommonDelete.Click += new System.EventHandler(this.buttonCommonDelete_Click);
            // 
            // buttonCommonAdd
            // 
            this.buttonCommonAdd.Location = new System.Drawing.Point(21, 49);
            this.buttonCommonAdd.Name = "buttonCommonAdd";
            this.buttonCommonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonCommonAdd.TabIndex = 2;
            this.buttonCommonAdd.Text = "登録";
            this.buttonCommonAdd.UseVisualStyleBackColor = true;
            this.buttonCommonAdd.Click += new System.EventHandler(this.buttonCommonAdd_Click);
            // 
            // tabPageSize
            // 
            this.tabPageSize.Controls.Add(this.checkLockLocationSize);
            this.tabPageSize.Controls.Add(this.groupBox4);
            this.tabPageSize.Controls.Add(this.groupBox3);
            this.tabPageSize.Location = new System.Drawing.Point(4, 22);
            this.tabPageSize.Name = "tabPageSize";
            this.tabPageSize.Size = new System.Drawing.Size(887, 140);
            this.tabPageSize.TabIndex = 3;
            this.tabPageSize.Text = "位置とサイズ";
            this.tabPageSize.UseVisualStyleBackColor = true;
            this.tabPageSize.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage_Rect_Paint);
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
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkMatainRate);
            this.groupBox4.Controls.Add(this.numericWidth);
            this.groupBox4.Controls.Add(this.numericHeight);
            this.groupBox4.Controls.Add(this.lblUnitHeight);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.lblUnitWidth);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Location = new System.Drawing.Point(9, 62);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(375, 74);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "オブジェクトのサイズ";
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
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(203, 23);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(33, 13);
            this.label15.TabIndex = 3;
            this.label15.Text = "高さ：";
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
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(31, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "幅：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numericY);
            this.groupBox3.Controls.Add(this.numericX);
            this.groupBox3.Controls.Add(this.lblUnitX);
            this.groupBox3.Controls.Add(this.lblUnitY);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Location = new System.Drawing.Point(9, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(375, 53);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "オブジェクトの位置";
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
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(187, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "縦位置：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(49, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "横位置：";
            // 
            // toolTip
            // 
            this.toolTip.ForeColor = System.Drawing.Color.Red;
            // 
            // ItiPrpRect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(895, 166);
            this.Controls.Add(this.tabRectPrp);
            this.Name = "ItiPrpRect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "文字";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.tabRectPrp.ResumeLayout(false);
            this.tabPage_Rect.ResumeLayout(false);
            this.tabPage_Rect.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLetterDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineSpace)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTransparent)).EndInit();
            this.tabPage_Formula.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tabPageSize.ResumeLayout(false);
            this.tabPageSize.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
