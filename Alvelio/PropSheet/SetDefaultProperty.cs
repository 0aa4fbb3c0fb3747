/*
 * Edits the default text-object properties stored in ItiRegistry.Default, plus the automatic-mode
 * flag in ItiRegistry.AutoValue. The constructor fills the font lists, filling the shared ItiApp
 * font name and charset lists when they are empty. Load copies the stored defaults into the
 * controls, and UpdateControl enables or disables controls according to the mode and a few
 * dependent choices. On closing with OK, OnClosing checks the font name and size and cancels the
 * close if either fails. It then writes every default back, taking the values from the document's
 * last ItiRect instead of the controls when automatic mode is on and such an object exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alvelio.Objects;

namespace Alvelio.PropSheet
{
    public partial class SetDefaultProperty : Form
    {



        /// <summary>
        /// Stays true from construction until the end of Load, so the CheckedChanged handlers that
        /// check it skip UpdateControl while Load fills the controls one by one.
        /// </summary>
        private bool bIsLoad = true;

        /// <summary>
        /// Fills the size list and the font name list. The name list is sorted at the end, so the
        /// order in which names are added does not matter.
        /// </summary>
        public SetDefaultProperty()
        {
            InitializeComponent();

            // Sizes are added as text. comboBoxFontSize stays editable, so OnClosing parses
            // whatever text it holds rather than relying on these items.
            foreach (int size in ItiObjectView.m_nlistFontSize)
            {
                comboBoxFontSize.Items.Add(System.Convert.ToString(size));
            }

            try
            {
                // The shared lists are reused only when both are non-empty; otherwise the
                // enumeration below runs and appends to them.
                if (ItiApp.m_listFontNames .Count > 0 && ItiApp.m_listCharset.Count > 0)
                {
                    // The same creation test as the first fill, so every open offers the same fonts.
                    foreach (string name in ItiApp.m_listFontNames)
                    {
                        try
                        {
                            // A name is offered only if both the regular and the fully styled
                            // creation succeed. The item text is the face name reported by the
                            // styled font, not the enumerated name.
                            ItiFont.CreateItiFont(name, 8, FontStyle.Regular);
                            comboBoxFontName.Items.Add(ItiFont.CreateItiFont(name, 8, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout).lfFaceName);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // The enumeration returns one "name,charset" entry per line, with lines
                    // separated by CR LF. For "A,0\r\nB,128" the first pass takes "A,0" and cuts
                    // the text to "B,128". The second pass finds no separator, takes the rest and
                    // empties the string.
                    string strFontNames = ItiApp.GetEnumFontFamilies();
                    int i = 0;
                    while (strFontNames.Length > 0)
                    {
                        i = strFontNames.IndexOf("\r\n");
                        if (i < 0)
                        {
                            i = strFontNames.Length;
                        }
                        string one = strFontNames.Substring(0, i);
                        if (one.Length > 0)
                        {
                            int ch = one.IndexOf(",");
                            if (ch >= 0)
                            {
                                string name = one.Substring(0, ch);
                                string charset = one.Substring(ch + 1);
                                // ch is reused here as the index of the name in the shared list;
                                // it is -1 when the name is new.
                                ch = ItiApp.m_listFontNames.IndexOf(name);
                                if (ch == -1)
                                {
                                    // A new name goes into both shared lists at the same position,
                                    // even if font creation then fails, so the two lists stay
                                    // index-aligned.
                                    ItiApp.m_listFontNames.Add(name);
                                    ItiApp.m_listCharset.Add(System.Convert.ToByte(charset));
                                    try
                                    {
                                        ItiFont font = ItiFont.CreateItiFont(name, 8, FontStyle.Regular );
                                        font = ItiFont.CreateItiFont(name, 8, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout);
                                        comboBoxFontName.Items.Add(font.lfFaceName);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    // For a repeated name, a stored charset of 0 or 1 is replaced
                                    // by the later entry's value; higher stored values are kept.
                                    if (ItiApp.m_listCharset[ch] <= 1)
                                    {
                                        ItiApp.m_listCharset[ch] = System.Convert.ToByte(charset);
                                    }
                                }

                            }
                        }
                        // Skips the two separator characters. When no separator was found, i
                        // equals the length and the loop ends on the empty string.
                        if (i != strFontNames.Length)
                        {
                            strFontNames = strFontNames.Substring(i + 2, strFontNames.Length - (i + 2));
                        }
                        else
                        {
                            strFontNames = "";
                        }
                    }
                }
            }
            catch (System.Exception Exp)
            {
                // Any failure outside the per-font try, such as a charset that does not convert to
                // a byte, ends the enumeration here. The names gathered so far are kept.
                ItiApp.WriteBJYLogFile(Exp.Message);
            }
            comboBoxFontName.Sorted = true;

        }

        /// <summary>
        /// Copies every stored default into its control. bIsLoad is set around this work, and
        /// UpdateControl runs only after all values are in place.
        /// </summary>
        private void SetDefaultProperty_Load(object sender, System.EventArgs e)
        {
            bIsLoad = true ;
            radioButtonAutoSettings.Checked = ItiRegistry.AutoValue.InitsettingAuto;
            numericUpDownLetterDistance.Value = System.Convert.ToDecimal(ItiRegistry.Default.CharDistance);
            numericUpDownLineSpace.Value = System.Convert.ToDecimal(ItiRegistry.Default.LineSpace);

            comboBoxAlignVer.SelectedIndex = ItiRegistry.Default.AlignTextVertical;
            comboBoxAlignHor.SelectedIndex = ItiRegistry.Default.AlignTextHorizon;

            checkBoxFontStrike.Checked = false;
            checkBoxUnderline.Checked = false;
            checkBoxFontItalic.Checked = false;
            checkBoxFontBold.Checked = false;

            if ((ItiRegistry.Default.FontStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
            {
                checkBoxFontStrike.Checked = true;
            }

            if ((ItiRegistry.Default.FontStyle & FontStyle.Underline) == FontStyle.Underline)
            {
                checkBoxUnderline.Checked = true;
            }

            if ((ItiRegistry.Default.FontStyle & FontStyle.Italic) == FontStyle.Italic)
            {
                checkBoxFontItalic.Checked = true;
            }

            if ((ItiRegistry.Default.FontStyle & FontStyle.Bold) == FontStyle.Bold)
            {
                checkBoxFontBold.Checked = true;
            }

            checkBoxFontSizeAuto.Checked = ItiRegistry.Default.FontAutoSize;
            labelFontColor.BackColor = ItiRegistry.Default.FontColor;
            comboBoxFontSize.Text = System.Convert.ToString(ItiRegistry.Default.FontSize);

            // A stored Currency of -1 means no currency sign; any other value is the index later
            // set on comboBoxCurrencySymbol. checkBoxIsUsingCurrencySign_CheckedChanged does not
            // check bIsLoad, so setting this box already runs UpdateControl during load.
            checkBoxIsUsingCurrencySign.Checked = !(ItiRegistry.Default.Currency == -1);
            checkBoxSign1000.Checked = ItiRegistry.Default.Use1000;
            comboBoxRoundMethod.SelectedIndex = ItiRegistry.Default.DecimalRound;
            comboBoxNumOfDecimalPoint.SelectedIndex = ItiRegistry.Default.DecimalPoint;
            comboBoxCurrencySymbol.SelectedIndex = ItiRegistry.Default.Currency;

            radioButtonFontDirectVertical.Checked = ItiRegistry.Default.StringVertical;
            radioButtonFontDirectNormal.Checked = !radioButtonFontDirectVertical.Checked;

            checkBoxNotPrint.Checked = ItiRegistry.Default.NotPrint;
            checkBoxNoBackInPrint.Checked = ItiRegistry.Default.NoBackInPrint;
            checkBoxNoWrap.Checked = ItiRegistry.Default.NoWrap;
            checkBoxNoBackcolor.Checked = ItiRegistry.Default.NoBackColor;
            chkHideZero.Checked = ItiRegistry.Default.HideZero;

            // A stored name that the enumeration did not offer is added, so the combo can show it
            // and OnClosing's membership check accepts it unchanged.
            if (comboBoxFontName.Items.IndexOf(ItiRegistry.Default.FontName) == -1)
            {
                comboBoxFontName.Items.Add(ItiRegistry.Default.FontName);
            }
            comboBoxFontName.Text = ItiRegistry.Default.FontName;
            
            // Cleared before UpdateControl so the enabled states reflect all loaded values, and so
            // the handlers respond to later user changes.
            bIsLoad = false;
            UpdateControl();
        }

        /// <summary>
        /// Only the form's direct children are visited: the two radio buttons, the two buttons and
        /// the outer group box. In automatic mode, disabling the outer group box disables every
        /// field inside it. In manual mode the group box is enabled again, and the rules below set
        /// the dependent fields one by one.
        /// </summary>
        private void UpdateControl()
        {
            if (radioButtonAutoSettings.Checked)
            {
                foreach (System.Windows.Forms.Control ctrl in this.Controls)
                {
                    if (ctrl.Name != "radioButtonAutoSettings" && ctrl.Name != "radioButtonManualSettings" && ctrl.Name != "buttonSet" && ctrl.Name != "buttonCancel")
                    {
                        ctrl.Enabled = false;
                    }
                }
                // The Control colour blanks the swatch in automatic mode and also serves as a
                // marker: the manual branch and OnClosing both treat it as no colour chosen.
                labelFontColor.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
            }
            else
            {
                foreach (System.Windows.Forms.Control ctrl in this.Controls)
                {
                    if (ctrl.Name != "radioButtonAutoSettings" && ctrl.Name != "radioButtonManualSettings")
                    {
                        ctrl.Enabled = true;
                    }
                }
                // Coming from automatic mode the swatch shows the stored colour again; a colour
                // picked in manual mode stays.
                if (labelFontColor.BackColor == System.Drawing.Color.FromKnownColor(KnownColor.Control))
                    labelFontColor.BackColor = ItiRegistry.Default.FontColor;
                // With automatic font size on, the fixed size and the no-wrap option are disabled.
                if (checkBoxFontSizeAuto.Checked)
                {
                    checkBoxNoWrap.Enabled = false;
                    comboBoxFontSize.Enabled = false;
                }
                else
                {
                    checkBoxNoWrap.Enabled = true;
                    comboBoxFontSize.Enabled = true;
                }

                // Letter spacing is disabled when the horizontal alignment is the justify index,
                // so the item order of comboBoxAlignHor must match the ItiTextAlignment values.
                if (comboBoxAlignHor.SelectedIndex == (int)ItiTextAlignment.Justify)
                {
                    numericUpDownLetterDistance.Enabled = false;
                }
                else
                {
                    numericUpDownLetterDistance.Enabled = true;
                }
                comboBoxCurrencySymbol.Enabled = checkBoxIsUsingCurrencySign.Checked;
            }
        }

        /// <summary>
        /// The two mode radio buttons share the form as their container, so choosing either one
        /// changes this button's Checked state and raises this handler.
        /// </summary>
        private void radioButtonAutoSettings_CheckedChanged(object sender, System.EventArgs e)
        {
            if (bIsLoad)
            {
                return;
            }
            UpdateControl();
        }

        /// <summary>
        /// Checking and saving happen only for an OK result; any other close goes straight to the
        /// base class.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // In automatic mode the defaults are taken from an existing ItiRect. If there is
                // none, the control values are saved even in automatic mode.
                bool bManualVanish = radioButtonAutoSettings.Checked;
                ItiRect ItiRT = null;
                // The loop keeps the last ItiRect in m_listObjects, not the first.
                foreach (ItiDrawObject obj in ItiApp.MainFrame.m_itiDoc.m_listObjects)
                {
                    if (obj is ItiRect )
                    {
                        ItiRT = (ItiRect)obj;
                    }
                }
                if (ItiRT == null)
                {
                    bManualVanish = false;
                }

                FontStyle fs = FontStyle.Regular;
                fs = checkBoxFontStrike.Checked ? fs | FontStyle.Strikeout : fs;
                fs = checkBoxUnderline.Checked ? fs | FontStyle.Underline : fs;
                fs = checkBoxFontItalic.Checked ? fs | FontStyle.Italic : fs;
                fs = checkBoxFontBold.Checked ? fs | FontStyle.Bold : fs;

                string strFontName = comboBoxFontName.Text;

                // This check and the size checks below also run in automatic mode, where the
                // disabled controls still hold the values set on load. Nothing is stored until they
                // pass.
                if (!comboBoxFontName.Items.Contains(strFontName))
                {
                    MessageBox.Show(Alvelio.Properties.Resources.InvalidFontName, Application.ProductName);
                    e.Cancel = true;
                    return;
                }


                // The size is floored and written back before it is checked, so "12.7" becomes
                // "12" and is saved as 12. Text that does not parse stays as typed and fails the
                // second parse.
                float fFSize = 0f;
                if (float.TryParse(comboBoxFontSize.Text, out fFSize))
                {
                    double dSize = Math.Floor(fFSize);
                    comboBoxFontSize.Text = System.Convert.ToString(dSize);
                }
                if (!float.TryParse(comboBoxFontSize.Text, out fFSize))
                {
                    MessageBox.Show(Alvelio.Properties.Resources.InvalidFontSize, Application.ProductName);
                    e.Cancel = true;
                    return;
                }
                // Accepted sizes run from 2 up to, but not including, 1000. On failure the text is
                // reset to 2, or to the last ItiRect's size when that is at least 2, and the close
                // is cancelled so the user sees the corrected value.
                if (fFSize < 2f || fFSize >= 1000f)
                {
                    MessageBox.Show(Alvelio.Properties.Resources.InvalidFontSizeRange, Application.ProductName);
                    if (ItiRT == null)
                    {
                        comboBoxFontSize.Text = "2";
                    }
                    else if (ItiRT.fontSize < 2f)
                    {
                        comboBoxFontSize.Text = "2";
                    }
                    else
                    {
                        comboBoxFontSize.Text = System.Convert.ToString(ItiRT.fontSize);
                    }
                    e.Cancel = true;
                    return;
                }
                // Reached only after all checks pass, so a cancelled close leaves ItiRegistry
                // unchanged.
                ItiRegistry.AutoValue.InitsettingAuto = radioButtonAutoSettings.Checked;
                ItiRegistry.Default.CharDistance = bManualVanish ? ItiRT.CharDistance : System.Convert.ToInt32(numericUpDownLetterDistance.Value);
                ItiRegistry.Default.LineSpace = bManualVanish ? ItiRT.LineSpace : System.Convert.ToInt32(numericUpDownLineSpace.Value);

                ItiRegistry.Default.AlignTextVertical = bManualVanish ? (int)(ItiRT.AlignTextVertical) : comboBoxAlignVer.SelectedIndex;
                ItiRegistry.Default.AlignTextHorizon = bManualVanish ? (int)(ItiRT.AlignTextHorizon) : comboBoxAlignHor.SelectedIndex;

                ItiRegistry.Default.FontAutoSize = bManualVanish ? ItiRT.FontAutoSize : checkBoxFontSizeAuto.Checked;
                // The swatch colour, or the ItiRect colour, is stored only when it differs from
                // the Control marker; otherwise the previously stored colour stays.
                Color color = bManualVanish ? ItiRT.fontColor : labelFontColor.BackColor;
                if (color != System.Drawing.Color.FromKnownColor(KnownColor.Control))
                {
                    ItiRegistry.Default.FontColor = color;
                }

                ItiRegistry.Default.FontStyle = bManualVanish ? ItiRT.fontStyle : fs;
                ItiRegistry.Default.FontName = bManualVanish ? ItiRT.fontName : strFontName;
                ItiRegistry.Default.FontSize = bManualVanish ? ItiRT.fontSize : fFSize;

                // In manual mode an unticked currency box stores -1, the same marker that Load
                // reads back as no currency sign.
                ItiRegistry.Default.Currency = bManualVanish ? (int)ItiRT.m_enumCurrencyIdx : !checkBoxIsUsingCurrencySign.Checked ? -1 : comboBoxCurrencySymbol.SelectedIndex;
                ItiRegistry.Default.Use1000 = bManualVanish ? ItiRT.m_bUseComma : checkBoxSign1000.Checked;
                ItiRegistry.Default.DecimalRound = bManualVanish ? (int)ItiRT.m_enumRound : comboBoxRoundMethod.SelectedIndex;
                ItiRegistry.Default.DecimalPoint = bManualVanish ? (int)ItiRT.m_enumNumPoint : comboBoxNumOfDecimalPoint.SelectedIndex;

                ItiRegistry.Default.StringVertical = bManualVanish ? ItiRT.Vertical : radioButtonFontDirectVertical. Checked;

                ItiRegistry.Default.NotPrint = bManualVanish ? ItiRT.m_bNotPrinted : checkBoxNotPrint.Checked;
                ItiRegistry.Default.NoBackInPrint = bManualVanish ? ItiRT.m_bNoBackInPrint : checkBoxNoBackInPrint.Checked;
                ItiRegistry.Default.NoWrap = bManualVanish ? ItiRT.NoWrap : checkBoxNoWrap.Checked;
                ItiRegistry.Default.NoBackColor = bManualVanish ? ItiRT.m_bNoBackColor : checkBoxNoBackcolor.Checked;
                ItiRegistry.Default.HideZero = bManualVanish ? ItiRT.m_bHideZero : chkHideZero.Checked;


            }

            base.OnClosing(e);
        }

        private void checkBoxFontSizeAuto_CheckedChanged(object sender, System.EventArgs e)
        {
            if (bIsLoad)
            {
                return;
            }
            UpdateControl();
        }

        /// <summary>
        /// Opens a colour picker preset to the swatch colour. The swatch changes only when the
        /// picker returns OK, and the colour is stored only when the form closes with OK.
        /// </summary>
        private void labelFontColor_Click(object sender, System.EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.ShowHelp = true;
            cd.Color = labelFontColor.BackColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                labelFontColor.BackColor = cd.Color;
            }
        }

        /// <summary>
        /// Ticking the box turns a missing selection (-1) into the first symbol, so a ticked box
        /// comes with a selected symbol. UpdateControl then enables or disables the symbol combo to
        /// match.
        /// </summary>
        private void checkBoxIsUsingCurrencySign_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxIsUsingCurrencySign.Checked)
            {
                comboBoxCurrencySymbol.SelectedIndex = Math.Max(0, comboBoxCurrencySymbol.SelectedIndex);
            }

            UpdateControl();
        }
    }
}
