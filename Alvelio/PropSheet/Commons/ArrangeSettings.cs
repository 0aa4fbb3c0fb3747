/*
 * Dialog for choosing which object alignment and size matching take as their reference. On load it
 * turns two integers stored under ItiRegistry.AutoValue into radio-button choices, and OK writes
 * the choices back as integers; Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alvelio.PropSheet.Commons
{

	public class ArrangeSettings : Form
	{

		public ArrangeSettings()
		{
			InitializeComponent();
		}

		private void ArrangeSettings_Load(object sender, EventArgs e)
		{
			// A stored value that matches none of the listed enum members leaves that group with
			// no button checked.
			ItiAlignLocatin align = (ItiAlignLocatin)ItiRegistry.AutoValue.AlignLocation;
			ItiEqualSize equal = (ItiEqualSize)ItiRegistry.AutoValue.EqualSize;
			radioAlignFirst.Checked = align == ItiAlignLocatin.First;
			radioAlignLast.Checked = align == ItiAlignLocatin.Last;
			radioAlignMost.Checked = align == ItiAlignLocatin.Most;
			radioEqualFirst.Checked = equal == ItiEqualSize.First;
			radioEqualLast.Checked = equal == ItiEqualSize.Last;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// First is the fallback, so a group with nothing checked is saved as First.
			ItiAlignLocatin align = ItiAlignLocatin.First;
			ItiEqualSize equal = ItiEqualSize.First;
			if (radioAlignLast.Checked)
				align = ItiAlignLocatin.Last;
			if (radioAlignMost.Checked)
				align = ItiAlignLocatin.Most;

			if (radioEqualLast.Checked)
				equal = ItiEqualSize.Last;

			// Because btnOK carries DialogResult.OK, the dialog closes after these writes.
			ItiRegistry.AutoValue.AlignLocation = (int)align;
			ItiRegistry.AutoValue.EqualSize = (int)equal;
		}

		#region Windows フォーム デザイナによって生成されたコード 

		/// <summary>
		/// コンポーネント破棄に使用されるコード
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is released here, and only on an explicit Dispose call.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// メモ : 以下のプロシージャは Windows フォーム設計者で必要です。
		// 編集には Windows フォーム設計者を使用してください。
		// コード エディタを使用して修正しないでください。
		#region コンポーネント デザイナのサポートに必要なコードです。

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			radioAlignLast = new RadioButton();
			radioAlignFirst = new RadioButton();
			radioAlignMost = new RadioButton();
			groupBox2 = new GroupBox();
			radioEqualLast = new RadioButton();
			radioEqualFirst = new RadioButton();
			btnOK = new Button();
			btnCancel = new Button();
			GroupBox groupBox1 = new GroupBox();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(radioAlignLast);
			groupBox1.Controls.Add(radioAlignFirst);
			groupBox1.Controls.Add(radioAlignMost);
			groupBox1.Location = new Point(12, 12);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(188, 92);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "位置揃えの基準";
			// 
			// radioAlignLast
			// 
			radioAlignLast.AutoSize = true;
			radioAlignLast.Location = new Point(16, 65);
			radioAlignLast.Name = "radioAlignLast";
			radioAlignLast.Size = new Size(151, 17);
			radioAlignLast.TabIndex = 2;
			radioAlignLast.TabStop = true;
			radioAlignLast.Text = "最後に選択したオブジェクト";
			radioAlignLast.UseVisualStyleBackColor = true;
			// 
			// radioAlignFirst
			// 
			radioAlignFirst.AutoSize = true;
			radioAlignFirst.Location = new Point(16, 42);
			radioAlignFirst.Name = "radioAlignFirst";
			radioAlignFirst.Size = new Size(151, 17);
			radioAlignFirst.TabIndex = 1;
			radioAlignFirst.TabStop = true;
			radioAlignFirst.Text = "最初に選択したオブジェクト";
			radioAlignFirst.UseVisualStyleBackColor = true;
			// 
			// radioAlignMost
			// 
			radioAlignMost.AutoSize = true;
			radioAlignMost.Location = new Point(16, 19);
			radioAlignMost.Name = "radioAlignMost";
			radioAlignMost.Size = new Size(134, 17);
			radioAlignMost.TabIndex = 0;
			radioAlignMost.TabStop = true;
			radioAlignMost.Text = "選択オブジェクトの先端";
			radioAlignMost.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(radioEqualLast);
			groupBox2.Controls.Add(radioEqualFirst);
			groupBox2.Location = new Point(12, 110);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(188, 81);
			groupBox2.TabIndex = 1;
			groupBox2.TabStop = false;
			groupBox2.Text = "幅合わせの基準";
			// 
			// radioEqualLast
			// 
			radioEqualLast.AutoSize = true;
			radioEqualLast.Location = new Point(16, 48);
			radioEqualLast.Name = "radioEqualLast";
			radioEqualLast.Size = new Size(151, 17);
			radioEqualLast.TabIndex = 1;
			radioEqualLast.TabStop = true;
			radioEqualLast.Text = "最後に選択したオブジェクト";
			radioEqualLast.UseVisualStyleBackColor = true;
			// 
			// radioEqualFirst
			// 
			radioEqualFirst.AutoSize = true;
			radioEqualFirst.Location = new Point(16, 24);
			radioEqualFirst.Name = "radioEqualFirst";
			radioEqualFirst.Size = new Size(151, 17);
			radioEqualFirst.TabIndex = 0;
			radioEqualFirst.TabStop = true;
			radioEqualFirst.Text = "最初に選択したオブジェクト";
			radioEqualFirst.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(25, 202);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 2;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += btnOK_Click;
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(112, 202);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "キャンセル";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// ArrangeSettings
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(213, 237);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(groupBox2);
			Controls.Add(groupBox1);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ArrangeSettings";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "オブジェクト整列設定";
			Load += ArrangeSettings_Load;
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			ResumeLayout(false);

		}
		private System.ComponentModel.IContainer components;
		private RadioButton radioAlignLast;
		private RadioButton radioAlignFirst;
		private RadioButton radioAlignMost;
		private GroupBox groupBox2;
		private RadioButton radioEqualLast;
		private RadioButton radioEqualFirst;
		private Button btnOK;
		private Button btnCancel;
		#endregion
		#endregion

	}
}
