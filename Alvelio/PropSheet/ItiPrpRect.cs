/*
 * Declares the fields and cleanup for a Windows Forms dialog that edits properties of ItiRect
 * objects. The controls are grouped on four tab pages: text and font settings, a formula editor
 * with a calculator keypad and number formatting options, word lists, and size and position. A
 * small set of private flags and saved float values holds editing state between handlers, and
 * m_itiListRect is the one public field. Dispose releases the designer component container before
 * the Form base class cleans up.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Alvelio.Objects;
using System.Collections.Generic;
namespace Alvelio.PropSheet
{
	internal partial class ItiPrpRect : System.Windows.Forms.Form
	{
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Hosts the four tab pages declared in this class: tabPage_Rect, tabPage_Formula, tabPage1
		/// and tabPageSize.
		/// </summary>
		private System.Windows.Forms.TabControl tabRectPrp;
		private System.Windows.Forms.TabPage tabPage_Rect;
		private System.Windows.Forms.TabPage tabPage_Formula;
		private System.Windows.Forms.CheckBox checkBoxFontItalic;
		private System.Windows.Forms.CheckBox checkBoxFontBold;
		private System.Windows.Forms.CheckBox checkBoxFontSizeAuto;
		private System.Windows.Forms.Label labelFontColor;
		private System.Windows.Forms.ComboBox comboBoxFontSize;
		private System.Windows.Forms.ComboBox comboBoxFontName;
		private System.Windows.Forms.CheckBox checkBoxFontStrike;
		private System.Windows.Forms.RadioButton radioButtonFontDirectVertical;
		private System.Windows.Forms.RadioButton radioButtonFontDirectNormal;
		private System.Windows.Forms.ComboBox comboBoxField;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.ComboBox comboBoxAlignVer;
		private System.Windows.Forms.ComboBox comboBoxAlignHor;
		private System.Windows.Forms.NumericUpDown numericUpDownLineSpace;
		private System.Windows.Forms.NumericUpDown numericUpDownLetterDistance;
		private System.Windows.Forms.CheckBox checkBoxNotPrint;
		private System.Windows.Forms.CheckBox checkBoxNoBackground;
		private System.Windows.Forms.CheckBox checkBoxNoWrap;
		private System.Windows.Forms.CheckBox checkBoxLinkTable;
		private System.Windows.Forms.NumericUpDown numericUpDownTransparent;
		private System.Windows.Forms.ToolTip	toolTip;
		private System.Windows.Forms.GroupBox groupBox5;
		/// <summary>
		/// Four NumericUpDown controls, one per side (bottom, top, right, left), grouped inside
		/// groupBox5.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numBottom;
		private System.Windows.Forms.NumericUpDown numTop;
		private System.Windows.Forms.NumericUpDown numRight;
		private System.Windows.Forms.NumericUpDown numLeft;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Button buttonHistoryInput;
		/// <summary>
		/// Two list boxes: listbxStrHistory holds history entries and listFaboriteWords holds saved
		/// words, each with its own input and maintenance buttons.
		/// </summary>
		private System.Windows.Forms.ListBox listbxStrHistory;
		private System.Windows.Forms.Button buttonCommonInput;
		private System.Windows.Forms.Button buttonCommonDelete;
		private System.Windows.Forms.Button buttonCommonAdd;
		private System.Windows.Forms.ListBox listFaboriteWords;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.RadioButton radioD;
		private System.Windows.Forms.RadioButton radioC;
		private System.Windows.Forms.RadioButton radioB;
		private System.Windows.Forms.RadioButton radioA;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button btnClearHistory;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.Button btnModifyField;
		private System.Windows.Forms.Label lblFieldNumber;
		/// <summary>
		/// Calculator-style keypad buttons for digits, operators, brackets, point, back and clear,
		/// placed beside txtFormula and the lstRectObject list.
		/// </summary>
		private System.Windows.Forms.Button btnNum0;
		private System.Windows.Forms.Button btnNum1;
		private System.Windows.Forms.Button btnNum4;
		private System.Windows.Forms.Button btnNum7;
		private System.Windows.Forms.Button btnDivide;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.ListBox lstRectObject;
		private System.Windows.Forms.Button btnNumEqual;
		private System.Windows.Forms.Button btnNumPoint;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnNum3;
		private System.Windows.Forms.Button btnNum2;
		private System.Windows.Forms.Button btnRightBraket;
		private System.Windows.Forms.Button btnNum6;
		private System.Windows.Forms.Button btnNum5;
		private System.Windows.Forms.Button btnLeftBraket;
		private System.Windows.Forms.Button btnPlus;	             
		private System.Windows.Forms.Button btnNum9;             
		private System.Windows.Forms.Button btnMinus;	             
		private System.Windows.Forms.Button btnNum8;	             
		private System.Windows.Forms.Button btnMultiply;
		private System.Windows.Forms.GroupBox groupBox9;
		/// <summary>
		/// Number display options for formula results: rounding, decimal places, currency symbol,
		/// zero display and thousands separator.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbRound;
		private System.Windows.Forms.ComboBox cmbDecimalNum;
		private System.Windows.Forms.ComboBox cmbCurrency;
		private System.Windows.Forms.CheckBox chkZeroShow;
		private System.Windows.Forms.CheckBox chk1000;
		private System.Windows.Forms.CheckBox chkCurrency;
		private System.Windows.Forms.CheckBox chkSelectFromBkGround;

		private System.Windows.Forms.TabPage tabPageSize;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label lblUnitHeight;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label lblUnitWidth;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Despite their names, width, height, X and Y are plain TextBox controls, not
		/// NumericUpDown, so their values arrive as text and must be parsed.
		/// </summary>
		private System.Windows.Forms.TextBox numericWidth;
		private System.Windows.Forms.TextBox numericHeight;
		private System.Windows.Forms.TextBox numericY;
		private System.Windows.Forms.TextBox numericX;
		private System.Windows.Forms.Label lblUnitX;
		private System.Windows.Forms.Label lblUnitY;
		private System.Windows.Forms.CheckBox checkLockLocationSize;
		private System.Windows.Forms.CheckBox checkMatainRate;
		private System.Windows.Forms.CheckBox checkBoxUseDateFormat;
		private System.Windows.Forms.ComboBox comboBoxUseDateFormat;
		private System.Windows.Forms.TextBox txtFormula;
		private System.Windows.Forms.CheckBox checkBoxFontUnderline;
		private System.Windows.Forms.Button btnFontSizeIncrease;
		private System.Windows.Forms.Button btnFontSizeDecrease;
		private System.Windows.Forms.Button btnSettle;
		private System.Windows.Forms.Button buttonCommonEdit;


		/// <summary>
		/// Starts false, so the word list counts as not yet loaded until some handler sets it.
		/// </summary>
		private bool m_bLoadedWordList = false;
		private bool bIsChanged = false;
		/// <summary>
		/// Unlike the other flags, this one starts true.
		/// </summary>
		private bool bIsMoreOneTime = true;
		/// <summary>
		/// Starts false, meaning the location has not been changed with the mouse.
		/// </summary>
		private bool bModifiedLocation = false;	//마우스로 위치를 상속했는가?

		/// <summary>
		/// The previous width, height, X and Y all start at zero, so any comparison made before a
		/// first assignment compares against 0.0f.
		/// </summary>
		private float fPrevWidth = 0.0f;	//이전값을 보관해 놓는다.
		private float fPrevHeight = 0.0f;
		private float fPrevX = 0.0f;
		private float fPrevY = 0.0f;
		/// <summary>
		/// Public and null by default; it holds no list until something outside this declaration
		/// assigns one, so readers must allow for null.
		/// </summary>
		public List<ItiRect> m_itiListRect = null;
		/// <summary>
		/// Starts true, so any selected-index change is treated as coming from a user click unless
		/// code clears the flag around its own change.
		/// </summary>
		private bool bIsUserMouseClick = true; //index 가 바뀐것이 사용자의 마우스에 의한것인지? code 에 의한것인지 


		/// <summary>
		/// 사용하고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only when Dispose is called explicitly, not from the finalizer, so
			// managed components are released only on that path.
			if( disposing )
			{
				// components is declared here but never assigned in this code, so the null check
				// keeps disposal from throwing when no container exists.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs on both paths so the Form base class can release its window handle and child
			// controls.
			base.Dispose( disposing );
		}
	}
}
