namespace Alvelio.PropSheet
{
    partial class SetDefaultProperty
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label11;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.GroupBox groupBox3;
            System.Windows.Forms.GroupBox groupBox4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            this.checkBoxFontStrike = new System.Windows.Forms.CheckBox();
            this.checkBoxUnderline = new System.Windows.Forms.CheckBox();
            this.checkBoxFontItalic = new System.Windows.Forms.CheckBox();
            this.checkBoxFontBold = new System.Windows.Forms.CheckBox();
            this.checkBoxFontSizeAuto = new System.Windows.Forms.CheckBox();
            this.labelFontColor = new System.Windows.Forms.Label();
            this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
            this.comboBoxFontName = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBoxNoBackcolor = new System.Windows.Forms.CheckBox();
            this.checkBoxNotPrint = new System.Windows.Forms.CheckBox();
            this.checkBoxNoBackInPrint = new System.Windows.Forms.CheckBox();
            this.checkBoxNoWrap = new System.Windows.Forms.CheckBox();
            this.radioButtonFontDirectVertical = new System.Windows.Forms.RadioButton();
            this.radioButtonFontDirectNormal = new System.Windows.Forms.RadioButton();
            this.chkHideZero = new System.Windows.Forms.CheckBox();
            this.comboBoxCurrencySymbol = new System.Windows.Forms.ComboBox();
            this.checkBoxIsUsingCurrencySign = new System.Windows.Forms.CheckBox();
            this.checkBoxSign1000 = new System.Windows.Forms.CheckBox();
            this.comboBoxRoundMethod = new System.Windows.Forms.ComboBox();
            this.comboBoxNumOfDecimalPoint = new System.Windows.Forms.ComboBox();
            this.numericUpDownLetterDistance = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLineSpace = new System.Windows.Forms.NumericUpDown();
            this.comboBoxAlignVer = new System.Windows.Forms.ComboBox();
            this.comboBoxAlignHor = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.radioButtonAutoSettings = new System.Windows.Forms.RadioButton();
            this.radioButtonManualSettings = new System.Windows.Forms.RadioButton();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label11 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            groupBox4 = new System.Windows.Forms.GroupBox();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLetterDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineSpace)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(label5);
            groupBox2.Controls.Add(this.checkBoxFontStrike);
            groupBox2.Controls.Add(this.checkBoxUnderline);
            groupBox2.Controls.Add(this.checkBoxFontItalic);
            groupBox2.Controls.Add(this.checkBoxFontBold);
            groupBox2.Controls.Add(this.checkBoxFontSizeAuto);
            groupBox2.Controls.Add(this.labelFontColor);
            groupBox2.Controls.Add(this.comboBoxFontSize);
            groupBox2.Controls.Add(this.comboBoxFontName);
            groupBox2.Location = new System.Drawing.Point(9, 19);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(391, 78);
            groupBox2.TabIndex = 18;
            groupBox2.TabStop = false;
            groupBox2.Text = "フォントの設定";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(255, 22);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(19, 13);
            label5.TabIndex = 42;
            label5.Text = "色";
            // 
            // checkBoxFontStrike
            // 
            this.checkBoxFontStrike.AutoSize = true;
            this.checkBoxFontStrike.Location = new System.Drawing.Point(281, 50);
            this.checkBoxFontStrike.Name = "checkBoxFontStrike";
            this.checkBoxFontStrike.Size = new System.Drawing.Size(79, 17);
            this.checkBoxFontStrike.TabIndex = 7;
            this.checkBoxFontStrike.Text = "取り消し線";
            this.checkBoxFontStrike.UseVisualStyleBackColor = true;
            // 
            // checkBoxUnderline
            // 
            this.checkBoxUnderline.AutoSize = true;
            this.checkBoxUnderline.Location = new System.Drawing.Point(225, 50);
            this.checkBoxUnderline.Name = "checkBoxUnderline";
            this.checkBoxUnderline.Size = new System.Drawing.Size(50, 17);
            this.checkBoxUnderline.TabIndex = 6;
            this.checkBoxUnderline.Text = "下線";
            this.checkBoxUnderline.UseVisualStyleBackColor = true;
            // 
            // checkBoxFontItalic
            // 
            this.checkBoxFontItalic.AutoSize = true;
            this.checkBoxFontItalic.Location = new System.Drawing.Point(169, 50);
            this.checkBoxFontItalic.Name = "checkBoxFontItalic";
            this.checkBoxFontItalic.Size = new System.Drawing.Size(50, 17);
            this.checkBoxFontItalic.TabIndex = 5;
            this.checkBoxFontItalic.Text = "斜体";
            this.checkBoxFontItalic.UseVisualStyleBackColor = true;
            // 
            // checkBoxFontBold
            // 
            this.checkBoxFontBold.AutoSize = true;
            this.checkBoxFontBold.Location = new System.Drawing.Point(113, 50);
            this.checkBoxFontBold.Name = "checkBoxFontBold";
            this.checkBoxFontBold.Size = new System.Drawing.Size(50, 17);
            this.checkBoxFontBold.TabIndex = 4;
            this.checkBoxFontBold.Text = "太字";
            this.checkBoxFontBold.UseVisualStyleBackColor = true;
            // 
            // checkBoxFontSizeAuto
            // 
            this.checkBoxFontSizeAuto.AutoSize = true;
            this.checkBoxFontSizeAuto.Location = new System.Drawing.Point(9, 50);
            this.checkBoxFontSizeAuto.Name = "checkBoxFontSizeAuto";
            this.checkBoxFontSizeAuto.Size = new System.Drawing.Size(103, 17);
            this.checkBoxFontSizeAuto.TabIndex = 3;
            this.checkBoxFontSizeAuto.Text = "サイズ自動設定";
            this.checkBoxFontSizeAuto.UseVisualStyleBackColor = true;
            this.checkBoxFontSizeAuto.CheckedChanged += new System.EventHandler(this.checkBoxFontSizeAuto_CheckedChanged);
            // 
            // labelFontColor
            // 
            this.labelFontColor.BackColor = System.Drawing.SystemColors.ControlText;
            this.labelFontColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFontColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelFontColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelFontColor.Location = new System.Drawing.Point(277, 19);
            this.labelFontColor.Name = "labelFontColor";
            this.labelFontColor.Size = new System.Drawing.Size(59, 21);
            this.labelFontColor.TabIndex = 2;
            this.labelFontColor.Text = "                                     ";
            this.labelFontColor.Click += new System.EventHandler(this.labelFontColor_Click);
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.Location = new System.Drawing.Point(181, 19);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(65, 21);
            this.comboBoxFontSize.TabIndex = 1;
            // 
            // comboBoxFontName
            // 
            this.comboBoxFontName.FormattingEnabled = true;
            this.comboBoxFontName.Location = new System.Drawing.Point(9, 19);
            this.comboBoxFontName.Name = "comboBoxFontName";
            this.comboBoxFontName.Size = new System.Drawing.Size(166, 21);
            this.comboBoxFontName.TabIndex = 0;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(43, 47);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(55, 13);
            label11.TabIndex = 7;
            label11.Text = "端数処理";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(6, 23);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(92, 13);
            label9.TabIndex = 0;
            label9.Text = "小数点以下桁数";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.groupBox5);
            groupBox1.Controls.Add(this.checkBoxNoBackcolor);
            groupBox1.Controls.Add(this.checkBoxNotPrint);
            groupBox1.Controls.Add(this.checkBoxNoBackInPrint);
            groupBox1.Controls.Add(this.checkBoxNoWrap);
            groupBox1.Controls.Add(groupBox3);
            groupBox1.Controls.Add(groupBox4);
            groupBox1.Controls.Add(groupBox2);
            groupBox1.Location = new System.Drawing.Point(13, 35);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(405, 344);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.numericUpDownLetterDistance);
            this.groupBox5.Controls.Add(this.numericUpDownLineSpace);
            this.groupBox5.Controls.Add(this.comboBoxAlignVer);
            this.groupBox5.Controls.Add(this.comboBoxAlignHor);
            this.groupBox5.Controls.Add(label4);
            this.groupBox5.Controls.Add(label3);
            this.groupBox5.Controls.Add(label2);
            this.groupBox5.Controls.Add(label1);
            this.groupBox5.Location = new System.Drawing.Point(9, 108);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(297, 70);
            this.groupBox5.TabIndex = 25;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "文字の整列";
            // 
            // checkBoxNoBackcolor
            // 
            this.checkBoxNoBackcolor.AutoSize = true;
            this.checkBoxNoBackcolor.Location = new System.Drawing.Point(196, 209);
            this.checkBoxNoBackcolor.Name = "checkBoxNoBackcolor";
            this.checkBoxNoBackcolor.Size = new System.Drawing.Size(50, 17);
            this.checkBoxNoBackcolor.TabIndex = 24;
            this.checkBoxNoBackcolor.Text = "透過";
            this.checkBoxNoBackcolor.UseVisualStyleBackColor = true;
            // 
            // checkBoxNotPrint
            // 
            this.checkBoxNotPrint.AutoSize = true;
            this.checkBoxNotPrint.Location = new System.Drawing.Point(9, 209);
            this.checkBoxNotPrint.Name = "checkBoxNotPrint";
            this.checkBoxNotPrint.Size = new System.Drawing.Size(181, 17);
            this.checkBoxNotPrint.TabIndex = 23;
            this.checkBoxNotPrint.Text = "この文字オブジェクトを印刷しない";
            this.checkBoxNotPrint.UseVisualStyleBackColor = true;
            // 
            // checkBoxNoBackInPrint
            // 
            this.checkBoxNoBackInPrint.AutoSize = true;
            this.checkBoxNoBackInPrint.Location = new System.Drawing.Point(173, 186);
            this.checkBoxNoBackInPrint.Name = "checkBoxNoBackInPrint";
            this.checkBoxNoBackInPrint.Size = new System.Drawing.Size(225, 17);
            this.checkBoxNoBackInPrint.TabIndex = 22;
            this.checkBoxNoBackInPrint.Text = "印刷時に文字オブジェクト下の背景を消去";
            this.checkBoxNoBackInPrint.UseVisualStyleBackColor = true;
            // 
            // checkBoxNoWrap
            // 
            this.checkBoxNoWrap.AutoSize = true;
            this.checkBoxNoWrap.Location = new System.Drawing.Point(9, 186);
            this.checkBoxNoWrap.Name = "checkBoxNoWrap";
            this.checkBoxNoWrap.Size = new System.Drawing.Size(158, 17);
            this.checkBoxNoWrap.TabIndex = 21;
            this.checkBoxNoWrap.Text = "テキストを自動で改行しない";
            this.checkBoxNoWrap.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this.radioButtonFontDirectVertical);
            groupBox3.Controls.Add(this.radioButtonFontDirectNormal);
            groupBox3.Location = new System.Drawing.Point(312, 108);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(88, 70);
            groupBox3.TabIndex = 20;
            groupBox3.TabStop = false;
            groupBox3.Text = "文字の方向";
            // 
            // radioButtonFontDirectVertical
            // 
            this.radioButtonFontDirectVertical.AutoSize = true;
            this.radioButtonFontDirectVertical.Location = new System.Drawing.Point(13, 42);
            this.radioButtonFontDirectVertical.Name = "radioButtonFontDirectVertical";
            this.radioButtonFontDirectVertical.Size = new System.Drawing.Size(58, 17);
            this.radioButtonFontDirectVertical.TabIndex = 1;
            this.radioButtonFontDirectVertical.Text = "縦書き";
            this.radioButtonFontDirectVertical.UseVisualStyleBackColor = true;
            // 
            // radioButtonFontDirectNormal
            // 
            this.radioButtonFontDirectNormal.AutoSize = true;
            this.radioButtonFontDirectNormal.Location = new System.Drawing.Point(13, 19);
            this.radioButtonFontDirectNormal.Name = "radioButtonFontDirectNormal";
            this.radioButtonFontDirectNormal.Size = new System.Drawing.Size(58, 17);
            this.radioButtonFontDirectNormal.TabIndex = 0;
            this.radioButtonFontDirectNormal.Text = "横書き";
            this.radioButtonFontDirectNormal.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(this.chkHideZero);
            groupBox4.Controls.Add(this.comboBoxCurrencySymbol);
            groupBox4.Controls.Add(label11);
            groupBox4.Controls.Add(this.checkBoxIsUsingCurrencySign);
            groupBox4.Controls.Add(this.checkBoxSign1000);
            groupBox4.Controls.Add(this.comboBoxRoundMethod);
            groupBox4.Controls.Add(this.comboBoxNumOfDecimalPoint);
            groupBox4.Controls.Add(label9);
            groupBox4.Location = new System.Drawing.Point(9, 232);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(391, 97);
            groupBox4.TabIndex = 19;
            groupBox4.TabStop = false;
            groupBox4.Text = "フォーマット";
            // 
            // chkHideZero
            // 
            this.chkHideZero.AutoSize = true;
            this.chkHideZero.Location = new System.Drawing.Point(232, 70);
            this.chkHideZero.Name = "chkHideZero";
            this.chkHideZero.Size = new System.Drawing.Size(90, 17);
            this.chkHideZero.TabIndex = 21;
            this.chkHideZero.Text = "ゼロを非表示";
            this.chkHideZero.UseVisualStyleBackColor = true;
            // 
            // comboBoxCurrencySymbol
            // 
            this.comboBoxCurrencySymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrencySymbol.FormattingEnabled = true;
            this.comboBoxCurrencySymbol.Items.AddRange(new object[] {
            "\\",
            "$",
            "£",
            "€"});
            this.comboBoxCurrencySymbol.Location = new System.Drawing.Point(310, 20);
            this.comboBoxCurrencySymbol.Name = "comboBoxCurrencySymbol";
            this.comboBoxCurrencySymbol.Size = new System.Drawing.Size(65, 21);
            this.comboBoxCurrencySymbol.TabIndex = 38;
            // 
            // checkBoxIsUsingCurrencySign
            // 
            this.checkBoxIsUsingCurrencySign.AutoSize = true;
            this.checkBoxIsUsingCurrencySign.Location = new System.Drawing.Point(232, 22);
            this.checkBoxIsUsingCurrencySign.Name = "checkBoxIsUsingCurrencySign";
            this.checkBoxIsUsingCurrencySign.Size = new System.Drawing.Size(74, 17);
            this.checkBoxIsUsingCurrencySign.TabIndex = 5;
            this.checkBoxIsUsingCurrencySign.Text = "通貨記号";
            this.checkBoxIsUsingCurrencySign.UseVisualStyleBackColor = true;
            this.checkBoxIsUsingCurrencySign.CheckedChanged += new System.EventHandler(this.checkBoxIsUsingCurrencySign_CheckedChanged);
            // 
            // checkBoxSign1000
            // 
            this.checkBoxSign1000.AutoSize = true;
            this.checkBoxSign1000.Location = new System.Drawing.Point(232, 46);
            this.checkBoxSign1000.Name = "checkBoxSign1000";
            this.checkBoxSign1000.Size = new System.Drawing.Size(146, 17);
            this.checkBoxSign1000.TabIndex = 4;
            this.checkBoxSign1000.Text = "桁区切り記号を表示する";
            this.checkBoxSign1000.UseVisualStyleBackColor = true;
            // 
            // comboBoxRoundMethod
            // 
            this.comboBoxRoundMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRoundMethod.FormattingEnabled = true;
            this.comboBoxRoundMethod.Items.AddRange(new object[] {
            "四捨五入",
            "切り捨て",
            "切り上げ"});
            this.comboBoxRoundMethod.Location = new System.Drawing.Point(100, 44);
            this.comboBoxRoundMethod.Name = "comboBoxRoundMethod";
            this.comboBoxRoundMethod.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRoundMethod.TabIndex = 3;
            // 
            // comboBoxNumOfDecimalPoint
            // 
            this.comboBoxNumOfDecimalPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNumOfDecimalPoint.FormattingEnabled = true;
            this.comboBoxNumOfDecimalPoint.Items.AddRange(new object[] {
            "0桁",
            "1桁",
            "2桁",
            "3桁",
            "自動"});
            this.comboBoxNumOfDecimalPoint.Location = new System.Drawing.Point(100, 20);
            this.comboBoxNumOfDecimalPoint.Name = "comboBoxNumOfDecimalPoint";
            this.comboBoxNumOfDecimalPoint.Size = new System.Drawing.Size(121, 21);
            this.comboBoxNumOfDecimalPoint.TabIndex = 1;
            // 
            // numericUpDownLetterDistance
            // 
            this.numericUpDownLetterDistance.Location = new System.Drawing.Point(228, 40);
            this.numericUpDownLetterDistance.Name = "numericUpDownLetterDistance";
            this.numericUpDownLetterDistance.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLetterDistance.TabIndex = 40;
            // 
            // numericUpDownLineSpace
            // 
            this.numericUpDownLineSpace.Location = new System.Drawing.Point(228, 17);
            this.numericUpDownLineSpace.Name = "numericUpDownLineSpace";
            this.numericUpDownLineSpace.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLineSpace.TabIndex = 39;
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
            this.comboBoxAlignVer.Location = new System.Drawing.Point(70, 40);
            this.comboBoxAlignVer.Name = "comboBoxAlignVer";
            this.comboBoxAlignVer.Size = new System.Drawing.Size(91, 21);
            this.comboBoxAlignVer.TabIndex = 38;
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
            this.comboBoxAlignHor.Location = new System.Drawing.Point(70, 17);
            this.comboBoxAlignHor.Name = "comboBoxAlignHor";
            this.comboBoxAlignHor.Size = new System.Drawing.Size(91, 21);
            this.comboBoxAlignHor.TabIndex = 37;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(167, 43);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(55, 13);
            label4.TabIndex = 36;
            label4.Text = "文字間隔";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(179, 20);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(43, 13);
            label3.TabIndex = 35;
            label3.Text = "行間隔";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(16, 44);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(43, 13);
            label2.TabIndex = 34;
            label2.Text = "縦位置";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(16, 22);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(43, 13);
            label1.TabIndex = 33;
            label1.Text = "横位置";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(337, 389);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSet
            // 
            this.buttonSet.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSet.Location = new System.Drawing.Point(240, 389);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(75, 23);
            this.buttonSet.TabIndex = 25;
            this.buttonSet.Text = "設定を保存";
            this.buttonSet.UseVisualStyleBackColor = true;
            // 
            // radioButtonAutoSettings
            // 
            this.radioButtonAutoSettings.AutoSize = true;
            this.radioButtonAutoSettings.Location = new System.Drawing.Point(22, 12);
            this.radioButtonAutoSettings.Name = "radioButtonAutoSettings";
            this.radioButtonAutoSettings.Size = new System.Drawing.Size(257, 17);
            this.radioButtonAutoSettings.TabIndex = 0;
            this.radioButtonAutoSettings.TabStop = true;
            this.radioButtonAutoSettings.Text = "自動設定(最後に入力した値が初期値となります)";
            this.radioButtonAutoSettings.UseVisualStyleBackColor = true;
            this.radioButtonAutoSettings.CheckedChanged += new System.EventHandler(this.radioButtonAutoSettings_CheckedChanged);
            // 
            // radioButtonManualSettings
            // 
            this.radioButtonManualSettings.AutoSize = true;
            this.radioButtonManualSettings.Location = new System.Drawing.Point(22, 33);
            this.radioButtonManualSettings.Name = "radioButtonManualSettings";
            this.radioButtonManualSettings.Size = new System.Drawing.Size(73, 17);
            this.radioButtonManualSettings.TabIndex = 0;
            this.radioButtonManualSettings.TabStop = true;
            this.radioButtonManualSettings.Text = "手動設定";
            this.radioButtonManualSettings.UseVisualStyleBackColor = true;
            // 
            // SetDefaultProperty
            // 
            this.AcceptButton = this.buttonSet;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(431, 422);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.radioButtonManualSettings);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.radioButtonAutoSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetDefaultProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "属性初期値設定";
            this.Load += new System.EventHandler(this.SetDefaultProperty_Load);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLetterDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineSpace)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RadioButton radioButtonAutoSettings;
        private System.Windows.Forms.RadioButton radioButtonManualSettings;
        private System.Windows.Forms.NumericUpDown numericUpDownLetterDistance;
        private System.Windows.Forms.NumericUpDown numericUpDownLineSpace;
        private System.Windows.Forms.ComboBox comboBoxAlignVer;
        private System.Windows.Forms.ComboBox comboBoxAlignHor;
        private System.Windows.Forms.CheckBox checkBoxFontStrike;
        private System.Windows.Forms.CheckBox checkBoxUnderline;
        private System.Windows.Forms.CheckBox checkBoxFontItalic;
        private System.Windows.Forms.CheckBox checkBoxFontBold;
        private System.Windows.Forms.CheckBox checkBoxFontSizeAuto;
        private System.Windows.Forms.Label labelFontColor;
        private System.Windows.Forms.ComboBox comboBoxFontSize;
        private System.Windows.Forms.ComboBox comboBoxFontName;
        private System.Windows.Forms.CheckBox checkBoxIsUsingCurrencySign;
        private System.Windows.Forms.CheckBox checkBoxSign1000;
        private System.Windows.Forms.ComboBox comboBoxRoundMethod;
        private System.Windows.Forms.ComboBox comboBoxNumOfDecimalPoint;
        private System.Windows.Forms.ComboBox comboBoxCurrencySymbol;
        private System.Windows.Forms.RadioButton radioButtonFontDirectVertical;
        private System.Windows.Forms.RadioButton radioButtonFontDirectNormal;
        private System.Windows.Forms.CheckBox checkBoxNotPrint;
        private System.Windows.Forms.CheckBox checkBoxNoBackInPrint;
        private System.Windows.Forms.CheckBox checkBoxNoWrap;
        private System.Windows.Forms.CheckBox checkBoxNoBackcolor;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSet;
        private System.Windows.Forms.CheckBox chkHideZero;
        private System.Windows.Forms.GroupBox groupBox5;
    }
}
