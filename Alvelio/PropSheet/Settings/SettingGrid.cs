/*
 * A grid settings dialog where the user picks whether the grid is drawn in front or behind, sets
 * the X and Y spacing in the document's current unit, and chooses a colour. Its controls are
 * public fields that code outside the form can set and read. On load, the unit labels come from
 * the open document. When the dialog closes with OK, OnClosing checks that both spacings are
 * positive numbers and, once converted to points, no larger than the paper. Any failure sets
 * e.Cancel, which keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Alvelio.PropSheet.Settings
{
	public class SettingGrid : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.RadioButton radioButtonGridToFront;
		public System.Windows.Forms.RadioButton radioButtonGridToBack;

		public System.Windows.Forms.TextBox textBoxXD;
		public System.Windows.Forms.TextBox textBoxYD;
		public System.Windows.Forms.Label labelXUnit;
		public System.Windows.Forms.Label labelYUnit;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// The chosen grid colour is held in this label's BackColor, not in a separate field.
		/// </summary>
		public System.Windows.Forms.Label lalSelectColor;

		public SettingGrid()
		{
			InitializeComponent();
		}

		private void SettingGrid_Load(object sender, System.EventArgs e)
		{
			// The unit enum's integer value indexes m_arrayUnitTxt, so the two must stay in the
			// same order.
			labelXUnit.Text = ItiDocument.m_arrayUnitTxt[(int) ItiApp.MainFrame.m_itiDoc.m_enumUnit];
			labelYUnit.Text = ItiDocument.m_arrayUnitTxt[(int) ItiApp.MainFrame.m_itiDoc.m_enumUnit];
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			try
			{
				// Validation runs only when closing with OK, so Cancel or the close box never
				// checks the text.
				if (DialogResult == DialogResult.OK)
				{
					// 数値かの確認
					float dummy;
					// TryParse must come first: the || short-circuits, so Convert.ToSingle only
					// runs on parseable text. Zero and negative spacing are rejected.
					if (!float.TryParse(textBoxXD.Text, out dummy)
						|| !float.TryParse(textBoxYD.Text, out dummy)
						|| Convert.ToSingle(textBoxXD.Text) <= 0
						|| Convert.ToSingle(textBoxYD.Text) <= 0)
					{
						MessageBox.Show(Properties.Resources.InvalidValue
							, Application.ProductName
							, MessageBoxButtons.OK
							, MessageBoxIcon.Warning);
						// Cancelling the close leaves the entered text in place so the user can
						// correct it.
						e.Cancel = true;
						// base.OnClosing is called here because the return skips the call at the
						// end.
						base.OnClosing(e);
						return;
					}
				}
				// This point is reached only after both texts parsed as numbers greater than zero.
				if (DialogResult == DialogResult.OK)
				{
					// The spacing is converted to points so it can be compared with the paper
					// size, which is computed in points below.
					PointF ptfCheck = new PointF();
					ptfCheck.X = Convert.ToSingle(textBoxXD.Text);
					ptfCheck.Y = Convert.ToSingle(textBoxYD.Text);

					// Convert Data to Point
					ptfCheck = ItiDocument.GetValueInPoint(ptfCheck);

					// 用紙サイズの確認
					PointF ptfSize = new PointF(ItiApp.MainFrame.m_itiDoc.m_PaperSize.Width / 100f * 72, ItiApp.MainFrame.m_itiDoc.m_PaperSize.Height / 100f * 72);
					// Paper size is divided by 100 and multiplied by 72, so a width of 850 gives a
					// limit of 612 points. Spacing converted to points may equal but not exceed
					// it.
					if ((ptfCheck.X > ptfSize.X) || (ptfCheck.Y > ptfSize.Y))
					{
						MessageBox.Show(Properties.Resources.InvalidValue, Application.ProductName);
						// There is no return here, so the method falls through to the
						// base.OnClosing call at the end with Cancel already set.
						e.Cancel = true;
					}
				}
			}
			catch (Exception excep)
			{
				// Any exception while converting is logged and keeps the dialog open rather than
				// closing it.
				ItiApp.WriteBJYLogFile(excep.ToString());
				MessageBox.Show(Properties.Resources.InvalidValue, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
			}

			// The Closing event is raised with e, which carries any cancel set above.
			base.OnClosing(e);
		}

		private void lalSelectColor_Click(object sender, System.EventArgs e)
		{
			ColorDialog colorD = new ColorDialog();
			colorD.ShowHelp = true;
			// The dialog opens on the current colour, so choosing Cancel there leaves it
			// unchanged.
			colorD.Color = lalSelectColor.BackColor;
			if (colorD.ShowDialog() == DialogResult.OK)
			{
				lalSelectColor.BackColor = colorD.Color;
			}
			// ColorDialog is a component and is disposed on both the OK and cancel paths.
			colorD.Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The components container is released only on an explicit Dispose, not during
				// finalization.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.radioButtonGridToBack = new System.Windows.Forms.RadioButton();
			this.radioButtonGridToFront = new System.Windows.Forms.RadioButton();
			this.textBoxXD = new System.Windows.Forms.TextBox();
			this.textBoxYD = new System.Windows.Forms.TextBox();
			this.labelXUnit = new System.Windows.Forms.Label();
			this.labelYUnit = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.lalSelectColor = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.radioButtonGridToBack);
			groupBox1.Controls.Add(this.radioButtonGridToFront);
			groupBox1.Location = new System.Drawing.Point(15, 28);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(257, 67);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "グリッドの表示位置";
			// 
			// radioButtonGridToBack
			// 
			this.radioButtonGridToBack.AutoSize = true;
			this.radioButtonGridToBack.Location = new System.Drawing.Point(123, 28);
			this.radioButtonGridToBack.Name = "radioButtonGridToBack";
			this.radioButtonGridToBack.Size = new System.Drawing.Size(56, 15);
			this.radioButtonGridToBack.TabIndex = 1;
			this.radioButtonGridToBack.TabStop = true;
			this.radioButtonGridToBack.Text = "最背面";
			this.radioButtonGridToBack.UseVisualStyleBackColor = true;
			// 
			// radioButtonGridToFront
			// 
			this.radioButtonGridToFront.AutoSize = true;
			this.radioButtonGridToFront.Location = new System.Drawing.Point(26, 26);
			this.radioButtonGridToFront.Name = "radioButtonGridToFront";
			this.radioButtonGridToFront.Size = new System.Drawing.Size(56, 15);
			this.radioButtonGridToFront.TabIndex = 0;
			this.radioButtonGridToFront.TabStop = true;
			this.radioButtonGridToFront.Text = "最前面";
			this.radioButtonGridToFront.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(27, 118);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(67, 11);
			label1.TabIndex = 1;
			label1.Text = "X-方向間隔 :";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(27, 142);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(66, 11);
			label2.TabIndex = 2;
			label2.Text = "Y-方向間隔 :";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(32, 167);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(58, 11);
			label3.TabIndex = 3;
			label3.Text = "グリッドの色 :";
			// 
			// textBoxXD
			// 
			this.textBoxXD.Location = new System.Drawing.Point(116, 114);
			this.textBoxXD.Name = "textBoxXD";
			this.textBoxXD.Size = new System.Drawing.Size(64, 18);
			this.textBoxXD.TabIndex = 4;
			// 
			// textBoxYD
			// 
			this.textBoxYD.Location = new System.Drawing.Point(116, 139);
			this.textBoxYD.Name = "textBoxYD";
			this.textBoxYD.Size = new System.Drawing.Size(64, 18);
			this.textBoxYD.TabIndex = 5;
			// 
			// labelXUnit
			// 
			this.labelXUnit.AutoSize = true;
			this.labelXUnit.Location = new System.Drawing.Point(186, 118);
			this.labelXUnit.Name = "labelXUnit";
			this.labelXUnit.Size = new System.Drawing.Size(31, 11);
			this.labelXUnit.TabIndex = 13;
			this.labelXUnit.Text = "label4";
			// 
			// labelYUnit
			// 
			this.labelYUnit.AutoSize = true;
			this.labelYUnit.Location = new System.Drawing.Point(186, 142);
			this.labelYUnit.Name = "labelYUnit";
			this.labelYUnit.Size = new System.Drawing.Size(31, 11);
			this.labelYUnit.TabIndex = 14;
			this.labelYUnit.Text = "label4";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(64, 197);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 19);
			this.buttonOK.TabIndex = 15;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(170, 197);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 19);
			this.buttonCancel.TabIndex = 16;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// lalSelectColor
			// 
			this.lalSelectColor.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lalSelectColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lalSelectColor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lalSelectColor.Location = new System.Drawing.Point(116, 166);
			this.lalSelectColor.Name = "lalSelectColor";
			this.lalSelectColor.Size = new System.Drawing.Size(64, 18);
			this.lalSelectColor.TabIndex = 18;
			this.lalSelectColor.Click += new System.EventHandler(this.lalSelectColor_Click);
			// 
			// SettingGrid
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 234);
			this.Controls.Add(this.lalSelectColor);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelYUnit);
			this.Controls.Add(this.labelXUnit);
			this.Controls.Add(this.textBoxYD);
			this.Controls.Add(this.textBoxXD);
			this.Controls.Add(label3);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Controls.Add(groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SettingGrid";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "グリッド設定";
			this.Load += new System.EventHandler(this.SettingGrid_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
