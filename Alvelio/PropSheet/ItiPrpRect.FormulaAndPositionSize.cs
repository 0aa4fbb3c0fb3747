/*
 * Edits the formula and the position and size of the selected rectangle objects in a property
 * sheet. Calculator buttons insert characters at the caret in txtFormula and set m_bInputSettle to
 * false; SetFormula normalizes the text and writes it to every rect in m_itiListRect, repaints
 * their clip regions and sets the flag back to true. LoadFormulaInfo fills lstRectObject with the
 * values of the other rects. It sets each format control to the shared value of the selection, or
 * to an empty or indeterminate state when the selected rects differ. CanInput, IsOperator and
 * AddStringInEquation decide whether a typed token is appended, replaces the tail of the formula
 * or is refused. The location and size handlers remember the last valid value on focus, restore it
 * when a box is left empty, and keep the width-to-height ratio while checkMatainRate is checked,
 * using bIsLoad to block re-entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Alvelio.Objects;
using Alvelio.Properties;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace Alvelio.PropSheet
{
    internal partial class ItiPrpRect : Form
    {
        /// <summary>
        /// Turns the clicked button's name into one character and inserts it into txtFormula. The
        /// operators go in as the multiplication, division, full-width plus and full-width minus
        /// characters.
        /// </summary>
        private void btnCalculator_Click(object sender, EventArgs e)
        {
            // The initial '0' is what gets inserted when the sender's name matches no case.
            char cOp = '0';
            switch(((Button)sender).Name)
            {
            case "btnNum0":
                cOp = '0';
                break;
            case "btnNum1":
                cOp = '1';
                break;
            case "btnNum2":
                cOp = '2';
                break;
            case "btnNum3":
                cOp = '3';
                break;
            case "btnNum4":
                cOp = '4';
                break;
            case "btnNum5":
                cOp = '5';
                break;
            case "btnNum6":
                cOp = '6';
                break;
            case "btnNum7":
                cOp = '7';
                break;
            case "btnNum8":
                cOp = '8';
                break;
            case "btnNum9":
                cOp = '9';
                break;
            case "btnNumPoint":
                cOp = '.';
                break;
            case "btnMultiply":
                cOp = '×';
                break;
            case "btnDivide":
                cOp = '÷';
                break;
            case "btnPlus":
                cOp = '＋';
                break;
            case "btnMinus":
                cOp = '－';
                break;
            case "btnLeftBraket":
                cOp = '(';
                break;
            case "btnRightBraket":
                cOp = ')';
                break;
            }
            // With the caret at 0 and text present, the character is appended at the end rather
            // than put at the start, and the caret is left where it is. For example, "n3" with the
            // caret at 0 and btnNum5 pressed gives "n35".
            if(txtFormula.SelectionStart == 0 && txtFormula.Text != "")
            {
                txtFormula.Text = txtFormula.Text + cOp;
            }
            else
            {
                // Assigning Text moves the caret, so its position is saved first and used to place
                // the caret after the inserted character.
                int nSelectionIndex = txtFormula.SelectionStart;
                // The text is split at the caret, and the tail is empty when the caret is at the
                // end. For example, "12" with the caret at 1 and btnPlus pressed gives "1＋2", and
                // the caret moves to 2.
                txtFormula.Text = txtFormula.Text.Substring(0, txtFormula.SelectionStart) + cOp + (
                    txtFormula.SelectionStart != txtFormula.Text.Length ? txtFormula.Text.Substring(txtFormula.SelectionStart, txtFormula.Text.Length - txtFormula.SelectionStart) : ""
                    );
                txtFormula.Focus();
                txtFormula.SelectionStart = nSelectionIndex + 1;
                txtFormula.SelectionLength = 0;
            }
            // Marks the formula as edited but not yet committed. formulaControl_GotFocus commits it
            // when focus moves on, and SetFormula sets this back to true.
            m_bInputSettle = false;
        }

        /// <summary>
        /// Applies CanInput's verdict to strParsing. Not returns the text unchanged and Add appends
        /// strInput. Replace swaps the trailing operand or operator for strInput. Any exception is
        /// logged and the unchanged text is returned.
        /// </summary>
        private string AddStringInEquation(string strParsing, string strInput) // 式に文字入力
        {
            // An empty token changes nothing.
            if(strInput.Length < 1)
                return strParsing;
            int nIdx;
            switch(CanInput(strParsing, strInput))
            {
            case ActionAdd.Not:
                return strParsing;
            case ActionAdd.Add:
                return strParsing + strInput;
            case ActionAdd.Replace:
                try
                {
                    // Only the final character is searched, so nIdx is 0 when the formula ends in
                    // a closing bracket and -1 otherwise. A Replace after a closing bracket leaves
                    // the text as it is.
                    nIdx = strParsing.Substring(strParsing.Length - 1, 1).LastIndexOfAny(strBracketClose.ToCharArray());
                    if(nIdx != -1)
                    {
                        return strParsing;
                    }
                    else
                    {
                        // nIdx is -1 at this point, so it becomes the later of the last operator
                        // and the last opening bracket in the whole formula.
                        if(nIdx == -1)
                            nIdx = Math.Max(nIdx, Math.Max(strParsing.LastIndexOfAny(strOperator.ToCharArray()), strParsing.LastIndexOfAny(strBracketOpen.ToCharArray())));
                        if(nIdx == -1)
                        {
                            // With no operator or opening bracket anywhere, the whole formula is
                            // one operand, and the new token replaces it. For example, "12"
                            // followed by the number "5" gives "5".
                            return strInput;
                        }
                        else
                        {
                            // When the operator or bracket found is the last character, that
                            // character itself is replaced. This is how a second operator typed in
                            // a row overwrites the first one.
                            if(nIdx == strParsing.Length - 1)
                                return strParsing.Substring(0, strParsing.Length - 1) + strInput;
                            // Otherwise everything after the last operator or bracket is dropped
                            // and the token is put in its place, so a new number replaces the
                            // operand that was being typed.
                            return strParsing.Substring(0, nIdx + 1) + strInput;
                        }
                    }
                }
                catch(Exception e)
                {
                    // エラーメッセージを書き込む
                    ItiApp.WriteBJYLogFile(e.ToString());
                }
                // The Replace case only gets here after a caught exception, and then falls through
                // to return the original text.
                break;
            }
            return strParsing;
        }

        /// <summary>
        /// Shows strMessage as a tooltip on the sender, which must be a Control. Failures are
        /// logged, not thrown.
        /// </summary>
        private void ShowErrorMessage(object sender, string strMessage)
        {
            try
            {
                toolTip.Show(strMessage, (Control)sender);
            }
            catch(Exception e)
            {
                // エラーメッセージを書き込む
                ItiApp.WriteBJYLogFile(e.ToString());
            }
        }

        /// <summary>
        /// Returns true when the last character of the formula is an operator or an opening
        /// bracket. A closing bracket counts as an operand end. The string must not be empty,
        /// because Substring(-1, 1) throws; CanInput checks the length before calling this.
        /// </summary>
        private bool IsLastOperator(string strParsing)
        {
            string strLast = strParsing.Substring(strParsing.Length - 1, 1);
            if(strOperator.IndexOf(strLast) != -1 || strBracketOpen.IndexOf(strLast) != -1)
                return true;
            return false;
        }

        /// <summary>
        /// Classifies a token. The checks run in this order: operator, opening bracket, closing
        /// bracket, number, then a cell lookup on the formula sheet. Anything else is Error.
        /// Because IndexOf searches for strInput as a substring, an empty token is classed as
        /// Operator.
        /// </summary>
        private InputSign IsOperator(string strInput)
        {
            if(strOperator.IndexOf(strInput) != -1)
                return InputSign.Operator;
            if(strBracketOpen.IndexOf(strInput) != -1)
                return InputSign.OpenBracket;
            if(strBracketClose.IndexOf(strInput) != -1)
                return InputSign.CloseBracket;
            float fNumber = 0;
            string strTemp = strInput;
            // Lower-casing and then replacing "n" with "1" lets a field reference pass the number
            // test. For example, "N12" becomes "112", which parses, so it is a Number.
            strTemp = strTemp.ToLower().Replace("n", "1");
            if(float.TryParse(strTemp, out fNumber))
                return InputSign.Number;

            strTemp = strInput;
            SheetView spdSheet = ItiApp.MainFrame.fpSheetForFormula;
            Cell cell = null;
            try
            {
                // Every "t" is removed before the lookup. If the indexer throws, the token is
                // treated as having no matching cell.
                cell = spdSheet.Cells[strTemp.Replace("t", "")];
            }
            catch
            {
                cell = null;
            }
            // The cast to object compares the reference itself, so any == overload on Cell is not
            // used.
            if((object)cell != null)
                return InputSign.Number;
            return InputSign.Error;
        }

        /// <summary>
        /// Decides whether strInput may follow strParsing. The result is Add, Replace or Not, and
        /// AddStringInEquation acts on it. Any exception is logged and gives Not.
        /// </summary>
        private ActionAdd CanInput(string strParsing, string strInput)
        {
            // On an empty formula every token except an operator is accepted, including one that
            // IsOperator classes as Error. An empty token on an empty formula is classed as
            // Operator, so it is refused.
            if(strParsing.Length < 1)
            {
                if(IsOperator(strInput) != InputSign.Operator)
                    return ActionAdd.Add;
                else
                    return ActionAdd.Not;
            }
            if(strInput.Length < 1)
            {
                return ActionAdd.Not;
            }
            try
            {
                bool bIsLastOperator = IsLastOperator(strParsing);
                switch(IsOperator(strInput))
                {
                // An operator right after an operator or an opening bracket replaces it; after an
                // operand it is appended.
                case InputSign.Operator:
                    if(bIsLastOperator)
                        return ActionAdd.Replace;
                    else
                        return ActionAdd.Add;
                // An opening bracket is accepted only after an operator or another opening
                // bracket, and both remaining branches return Add. After an operand it is refused.
                case InputSign.OpenBracket:
                    if(bIsLastOperator)
                    {
                        if(strBracketOpen.IndexOf(strParsing.Substring(strParsing.Length - 1, 1)).CompareTo(-1) != 0)
                            return ActionAdd.Add;
                        else if(strBracketClose.IndexOf(strParsing.Substring(strParsing.Length - 1, 1)).CompareTo(-1) != 0)
                            return ActionAdd.Not;
                        else
                            return ActionAdd.Add;
                    }
                    else
                        return ActionAdd.Not;
                // A closing bracket needs an operand before it and more opening than closing
                // brackets in the formula.
                case InputSign.CloseBracket:
                    if(!bIsLastOperator)
                    {
                        int nLeftBracket = 0;
                        int nRightBracket = 0;
                        // The brackets are counted over the whole string, not by nesting order.
                        // For example, with two opening brackets and one closing bracket, 2 > 1
                        // gives Add; with equal counts it gives Not.
                        foreach(var ch in strParsing.ToCharArray())
                        {
                            if(strBracketOpen.IndexOf(Convert.ToString(ch)).CompareTo(-1) != 0)
                            {
                                nLeftBracket++;
                            }
                            if(strBracketClose.IndexOf(Convert.ToString(ch)).CompareTo(-1) != 0)
                            {
                                nRightBracket++;
                            }
                        }
                        if(nLeftBracket > nRightBracket)
                            return ActionAdd.Add;
                        else
                            return ActionAdd.Not;
                    }
                    else
                        return ActionAdd.Not;
                // A number after an operator or an opening bracket is appended. After an operand
                // it gives Replace, which swaps out that operand.
                case InputSign.Number:
                    if(bIsLastOperator)
                        return ActionAdd.Add;
                    else
                        return ActionAdd.Replace;
                }
            }
            catch(Exception e)
            {
                // エラーメッセージを書き込む
                ItiApp.WriteBJYLogFile(e.ToString());
            }
            // An Error token, or a caught exception, ends here and is refused.
            return ActionAdd.Not;
        }

        /// <summary>
        /// Stores the selection and lists, in lstRectObject, the value of each rect in the first
        /// rect's document. It then loads the formula and the number-format controls from the
        /// selection. itilistRect must not be empty, because element 0 is read. Any exception is
        /// logged, and the controls not yet set are left as they were.
        /// </summary>
        private void LoadFormulaInfo(List<ItiRect> itilistRect)
        {
            try
            {
                m_itiListRect = itilistRect;
                lstRectObject.Items.Clear();
                ItiRect itiRt;
                string strTemp = "";
                System.Globalization.NumberFormatInfo nf = new System.Globalization.CultureInfo("ja-JP", true).NumberFormat;
                nf.NumberDecimalDigits = 99;
                ItiTableLink itiTableLink = null;
                // Rects are visited in document order. Numbering in the list is 1-based and
                // follows the count of items already added.
                foreach(ItiDrawObject itiObject in m_itiListRect[0].m_pDocument.m_listObjects)
                {
                    if(itiObject is ItiRect)
                    {
                        itiRt = (ItiRect)itiObject; //make local typecast
                        // A rect with a null or empty m_strNumerical is listed as "0.0". Otherwise
                        // its displayed text is used, with commas and the ¥, $, £ and € signs
                        // removed.
                        if(itiRt.m_strNumerical != null && itiRt.m_strNumerical != "")
                        {
                            strTemp = itiRt.Text.Replace(",", "");
                            for(int nIdx = 0; nIdx < "¥$£€".Length; nIdx++)
                            {
                                strTemp = strTemp.Replace(Convert.ToString("¥$£€"[nIdx]), "");
                            }
                        }
                        else
                        {
                            strTemp = "0.0";
                        }
                        // Strips leading zeros but never the last character. The trailing-zero
                        // trim below only runs when there is a decimal point.
                        int nPos = 0;
                        while(nPos < strTemp.Length - 1 && strTemp[nPos] == '0')
                            nPos++;
                        strTemp = strTemp.Substring(nPos);
                        if(strTemp.Contains('.'))
                        {
                            nPos = strTemp.Length - 1;
                            while(nPos >= 1 && strTemp[nPos] == '0')
                                nPos--;
                            strTemp = strTemp.Substring(0, nPos + 1);
                        }
                        // Covers a blank text, which must not reach the [0] index below. For
                        // example, "" stays "" after the trims and becomes "0.0".
                        if(strTemp == "")
                            strTemp = "0.0";
                        // Worked cases: "00120.500" becomes "120.5", "12.0" becomes "12", ".50"
                        // becomes "0.5", and "0.0" goes through ".0", "." and "0." to "0", which
                        // is then turned back into "0.0".
                        if(strTemp[0] == '.')
                            strTemp = "0" + strTemp;
                        if(strTemp[strTemp.Length - 1] == '.')
                            strTemp = strTemp.Substring(0, strTemp.Length - 1);
                        if(strTemp == "0")
                            strTemp = "0.0";
                        // Only top-level rects are checked against the selection here; the group
                        // and table entries below are added without this check.
                        if(m_itiListRect.IndexOf(itiRt) < 0)
                        {
                            // Produces entries such as "[3]\tn7=120.5", using the rect's m_nIndex
                            // after the "n".
                            lstRectObject.Items.Add("[" + (1 + lstRectObject.Items.Count).ToString() 
                                + "]\tn" 
                                + itiRt.m_nIndex.ToString() + "=" + strTemp);
                        }
                    }
                    // The variable is overwritten on each match, so after the loop it holds the
                    // last top-level table link in the document.
                    if(itiObject is ItiTableLink)
                    {
                        itiTableLink = itiObject as ItiTableLink;
                    }
                    // Members of a group are listed from the group's own list. Rects inside a
                    // table link in the group are added under their table-cell label instead of an
                    // "n" index.
                    if(itiObject is ItiGroup)
                    {
                        foreach(ItiDrawObject itiItem in ((ItiGroup)itiObject).m_listGroupObject)
                        {
                            if(itiItem is ItiRect)
                            {
                                itiRt = (ItiRect)itiItem; //make local typecast
                                if(itiRt.m_strNumerical != "")
                                {
                                    strTemp = itiRt.Text.Replace(",", "");
                                    for(int nIdx = 0; nIdx < "¥$£€".Length; nIdx++)
                                    {
                                        strTemp = strTemp.Replace(Convert.ToString("¥$£€"[nIdx]), "");
                                    }
                                }
                                else
                                {
                                    strTemp = "0.0";
                                }
                                int nPos = 0;
                                while(nPos < strTemp.Length - 1 && strTemp[nPos] == '0')
                                    nPos++;
                                strTemp = strTemp.Substring(nPos);
                                if(strTemp.Contains('.'))
                                {
                                    nPos = strTemp.Length - 1;
                                    while(nPos >= 1 && strTemp[nPos] == '0')
                                        nPos--;
                                    strTemp = strTemp.Substring(0, nPos + 1);
                                }
                                if(strTemp == "")
                                    strTemp = "0.0";
                                if(strTemp[0] == '.')
                                    strTemp = "0" + strTemp;
                                if(strTemp[strTemp.Length - 1] == '.')
                                    strTemp = strTemp.Substring(0, strTemp.Length - 1);
                                if(strTemp == "0")
                                    strTemp = "0.0";
                                lstRectObject.Items.Add("[" + (1 + lstRectObject.Items.Count).ToString()
                                    + "]\tn" 
                                    + itiRt.m_nIndex.ToString() + "=" + strTemp);
                            }
                            else if(itiItem is ItiTableLink)
                            {
                                // Entries for table cells carry m_TableCellLabel with no "n"
                                // prefix, for example "[4]\tA1=3".
                                ItiTableLink itiTable = itiItem as ItiTableLink;
                                foreach(ItiRect itiR2 in itiTable.m_listLinkRect)
                                {
                                    if(itiR2.m_strNumerical != "")
                                    {
                                        strTemp = itiR2.Text.Replace(",", "");
                                        for(int nIdx = 0; nIdx < "¥$£€".Length; nIdx++)
                                        {
                                            strTemp = strTemp.Replace(Convert.ToString("¥$£€"[nIdx]), "");
                                        }
                                    }
                                    else
                                    {
                                        strTemp = "0.0";
                                    }
                                    int nPos = 0;
                                    while(nPos < strTemp.Length - 1 && strTemp[nPos] == '0')
                                        nPos++;
                                    strTemp = strTemp.Substring(nPos);
                                    if(strTemp.Contains('.'))
                                    {
                                        nPos = strTemp.Length - 1;
                                        while(nPos >= 1 && strTemp[nPos] == '0')
                                            nPos--;
                                        strTemp = strTemp.Substring(0, nPos + 1);
                                    }
                                    if(strTemp == "")
                                        strTemp = "0.0";
                                    if(strTemp[0] == '.')
                                        strTemp = "0" + strTemp;
                                    if(strTemp[strTemp.Length - 1] == '.')
                                        strTemp = strTemp.Substring(0, strTemp.Length - 1);
                                    if(strTemp == "0")
                                        strTemp = "0.0";
                                    lstRectObject.Items.Add("[" + (1 + lstRectObject.Items.Count).ToString() 
                                        + "]\t" 
                                        + itiR2.m_TableCellLabel + "=" + strTemp);
                                }
                            }
                        }
                    }
                }
                // The cells of the recorded top-level table link are appended after all the other
                // objects.
                if(itiTableLink != null)
                {
                    foreach(ItiRect itiR3 in itiTableLink.m_listLinkRect)
                    {
                        if(itiR3.m_strNumerical != "")
                        {
                            strTemp = itiR3.Text.Replace(",", "");
                            for(int nIdx = 0; nIdx < "¥$£€".Length; nIdx++)
                            {
                                strTemp = strTemp.Replace(Convert.ToString("¥$£€"[nIdx]), "");
                            }
                        }
                        else
                        {
                            strTemp = "0.0";
                        }
                        int nPos = 0;
                        while(nPos < strTemp.Length - 1 && strTemp[nPos] == '0')
                            nPos++;
                        strTemp = strTemp.Substring(nPos);
                        if(strTemp.Contains('.'))
                        {
                            nPos = strTemp.Length - 1;
                            while(nPos >= 1 && strTemp[nPos] == '0')
                                nPos--;
                            strTemp = strTemp.Substring(0, nPos + 1);
                        }
                        if(strTemp == "")
                            strTemp = "0.0";
                        if(strTemp[0] == '.')
                            strTemp = "0" + strTemp;
                        if(strTemp[strTemp.Length - 1] == '.')
                            strTemp = strTemp.Substring(0, strTemp.Length - 1);
                        if(strTemp == "0")
                            strTemp = "0.0";
                        lstRectObject.Items.Add("[" + (1 + lstRectObject.Items.Count).ToString()
                            + "]\t"
                            + itiR3.m_TableCellLabel + "=" + strTemp);
                    }
                }

                // get last code index
                int nFldNumber = lblFieldNumber.Text.LastIndexOf('n');
                // If the label's text after its last 'n' is not an integer, Convert throws here.
                // The formula and format controls are then left unset, and the exception is
                // logged.
                nFldNumber = Convert.ToInt32(lblFieldNumber.Text.Substring(nFldNumber + 1, lblFieldNumber.Text.Length - nFldNumber - 1));
                // The label shows only the index of the first selected rect.
                lblFieldNumber.Text = "選択中のフィールド：n" + m_itiListRect[0].m_nIndex;
                // The formula is shown only when every adjacent pair of selected rects has the
                // same formula, which means all of them share it; otherwise the box is cleared.
                // NomalizeFormula is called with false here, while SetFormula passes true when
                // writing back.
                bool bSame = true;
                for(int idx = 1; idx < m_itiListRect.Count; idx++)
                {
                    if(m_itiListRect[idx].Formula != m_itiListRect[idx - 1].Formula)
                    {
                        bSame = false;
                        break;
                    }
                }

                if(bSame)
                {
                    txtFormula.Text = m_itiListRect[0].Formula;
                    txtFormula.Text = NomalizeFormula(txtFormula.Text, false);
                }
                else
                    txtFormula.Text = "";

                if(ItiApp.IsPreviewObjectPanel)
                {
                    txtFormula.Text = "";
                }

                // The loaded text counts as committed, so formulaControl_GotFocus does not write
                // it back when focus moves on.
                m_bInputSettle = true;

                // bIndefinite stays true only when all the selected rects share the value. The
                // control then shows that value; otherwise it gets -1 or the Indeterminate state.
                bool bIndefinite = true;

                for(int idx = 1; idx < m_itiListRect.Count; idx++)
                {
                    if(m_itiListRect[idx].m_enumNumPoint != m_itiListRect[idx - 1].m_enumNumPoint)
                    {
                        bIndefinite = false;
                        break;
                    }
                }
                if(bIndefinite)
                {
                    // The enum value is used directly as the combo index, so the combo items must
                    // be in enum order.
                    cmbDecimalNum.SelectedIndex = (int)m_itiListRect[0].m_enumNumPoint;
                }
                else
                {
                    cmbDecimalNum.SelectedIndex = -1;
                }
                bIndefinite = true;
                for(int idx = 1; idx < m_itiListRect.Count; idx++)
                {
                    if(m_itiListRect[idx].m_enumRound != m_itiListRect[idx - 1].m_enumRound)
                    {
                        bIndefinite = false;
                        break;
                    }
                }
                if(bIndefinite)
                {
                    cmbRound.SelectedIndex = (int)m_itiListRect[0].m_enumRound;
                }
                else
                {
                    cmbRound.SelectedIndex = -1;
                }
                bIndefinite = true;
                for(int idx = 1; idx < m_itiListRect.Count; idx++)
                {
                    if(m_itiListRect[idx].m_bUseComma != m_itiListRect[idx - 1].m_bUseComma)
                    {
                        bIndefinite = false;
                        break;
                    }
                }
                if(bIndefinite)
                {
                    chk1000.CheckState = m_itiListRect[0].m_bUseComma ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                {
                    chk1000.CheckState = CheckState.Indeterminate;
                }
                bIndefinite = true;
                for(int idx = 1; idx < m_itiListRect.Count; idx++)
                {
                    if(m_itiListRect[idx].m_enumCurrencyIdx != m_itiListRect[idx - 1].m_enumCurrencyIdx)
                    {
                        bIndefinite = false;
                        break;
                    }
                }
                if(bIndefinite)
                {
                    // The currency box is checked for any currency other than None, and the combo
                    // shows the enum value as its index.
                    chkCurrency.CheckState = m_itiListRect[0].m_enumCurrencyIdx == ItiCurrencySign.None ? CheckState.Unchecked : CheckState.Checked;
                    cmbCurrency.SelectedIndex = (int)m_itiListRect[0].m_enumCurrencyIdx;
                }
                else
                {
                    chkCurrency.CheckState = CheckState.Indeterminate;
                    // When the selection mixes currencies, the combo stays enabled with nothing
                    // selected.
                    cmbCurrency.Enabled = true;
                    cmbCurrency.SelectedIndex = -1;
                }
                bIndefinite = true;
                for(int idx = 1; idx < m_itiListRect.Count; idx++)
                {
                    if(m_itiListRect[idx].m_bHideZero != m_itiListRect[idx - 1].m_bHideZero)
                    {
                        bIndefinite = false;
                        break;
                    }
                }
                if(bIndefinite)
                {
                    chkZeroShow.CheckState = m_itiListRect[0].m_bHideZero ? CheckState.Checked : CheckState.Unchecked;
                }
                else
                {
                    chkZeroShow.CheckState = CheckState.Indeterminate;
                }

                // Mirrors the static pick-from-background flag into the checkbox.
                chkSelectFromBkGround.Checked = ItiObjectView.bPickObjectForFormula;
            }
            catch(Exception e)
            {
                // エラーメッセージを書き込む
                ItiApp.WriteBJYLogFile(e.ToString());
            }
        }

        /// <summary>
        /// Commits the formula with an empty formula allowed, so clearing the box removes the
        /// formula. If the formula is now empty, each rect's TextFormat is cleared and their
        /// combined area is repainted. The date and table-link controls are then reset.
        /// </summary>
        private void btnNumEqual_Click(object sender, EventArgs e)
        {
            if(ItiApp.MainFrame.GetItiEditBox().Visible == true) // ItiEditBoxコントロールが表示されているなら、表示を消す
            {
                ItiApp.MainFrame.GetItiEditBox().Visible = false;
            }
            if(SetFormula(true))
            {
                if(txtFormula.Text == "")
                {
                    Region wrkRgn = new Region();
                    foreach(ItiRect itiRect in m_itiListRect)
                    {
                        itiRect.TextFormat = "";
                        wrkRgn.Union(itiRect.ClipRegion());
                    }
                    ItiApp.MainFrame.GetPictureBox().Invalidate(wrkRgn);
                    wrkRgn.Dispose();
                }
                tabRectPrp_VisibleChanged(sender, e); // タブが変更された時の処置　数式が無いフィールド オブジェクトの場合は、時間と日付コントロールを無効にする

                // bIsLoad is held true while the date and link controls are reset, so handlers
                // that check it ignore these changes.
                bIsLoad = true;
                comboBoxUseDateFormat.SelectedIndex = -1;
                comboBoxUseDateFormat.Enabled = false;
                checkBoxUseDateFormat.CheckState = CheckState.Unchecked;
                comboBoxField.SelectedIndex = -1;
                comboBoxField.Enabled = false;
                checkBoxLinkTable.CheckState = CheckState.Unchecked;
                bIsLoad = false;
            }
        }

        /// <summary>
        /// Writes the normalized formula to every selected rect, like SetFormula. Differences:
        /// empty text returns true with nothing written, and a successful write leaves
        /// m_bInputSettle and the picking state alone. On failure the message is shown and the
        /// caret goes back to where it was.
        /// </summary>
        private bool SetFormulaCurrency()
        {
            int nSelectionIndex = txtFormula.SelectionStart;
            string strMess = "";
            Region wrkRgn = new Region();
            try
            {
                string strFormula = txtFormula.Text;
                if(strFormula == "")
                {
                    return true;
                }
                // An exception from normalizing or from a Formula setter is reported with its
                // inner message, or with the generic InvalidFormula text when there is none.
                strFormula = NomalizeFormula(strFormula, true);
                foreach(ItiRect itiRect in m_itiListRect)
                {
                    wrkRgn.Union(itiRect.ClipRegion());
                    itiRect.Formula = strFormula;
                }
            }
            catch(Exception e)
            {
                if(e.InnerException != null)
                {
                    strMess = e.InnerException.Message;
                }
                else
                {
                    strMess = Resources.InvalidFormula;
                }
            }
            finally
            {
                if(strMess != "")
                {
                    MessageBox.Show(strMess, Application.ProductName);
                    txtFormula.Focus();
                    txtFormula.SelectionStart = nSelectionIndex;
                    txtFormula.SelectionLength = 0;
                }
            }
            ItiApp.MainFrame.GetPictureBox().Invalidate(wrkRgn);
            wrkRgn.Dispose();
            // Returns true only when no error message was produced.
            return !(strMess != "");
        }

        /// <summary>
        /// Normalizes txtFormula and assigns it to each rect in m_itiListRect, adding each rect's
        /// clip region for repainting. With bAllowEmptyFormula false, empty text returns true and
        /// writes nothing; with true, empty text is normalized and written. The rects are updated
        /// in list order, so an exception partway leaves the earlier rects with the new formula.
        /// </summary>
        private bool SetFormula(bool bAllowEmptyFormula)
        {
            int nSelectionIndex = txtFormula.SelectionStart;
            string strMess = "";
            Region wrkRgn = new Region();
            try
            {
                string strFormula = txtFormula.Text;
                if(strFormula == "" && !bAllowEmptyFormula)
                {
                    return true;
                }
                strFormula = NomalizeFormula(strFormula, true);
                foreach(ItiRect itiRect in m_itiListRect)
                {
                    wrkRgn.Union(itiRect.ClipRegion());
                    itiRect.Formula = strFormula;
                }
            }
            catch(Exception e)
            {
                if(e.InnerException != null)
                {
                    strMess = e.InnerException.Message;
                }
                else
                {
                    strMess = Resources.InvalidFormula;
                }
            }
            finally
            {
                if(strMess != "")
                {
                    MessageBox.Show(strMess, Application.ProductName);
                    txtFormula.Focus();
                    txtFormula.SelectionStart = nSelectionIndex;
                    txtFormula.SelectionLength = 0;
                }
                else
                {
                    m_bInputSettle = true;
                    chkSelectFromBkGround.Checked = false;
                    ItiObjectView.bPickObjectForFormula = false;
                }
            }
            // On the non-empty path this runs whether or not an error occurred, so every rect
            // updated before a failure is repainted.
            ItiApp.MainFrame.GetPictureBox().Invalidate(wrkRgn);
            wrkRgn.Dispose();

            // Success marks the input as committed and turns off picking objects from the
            // background, both in the checkbox and in the static flag.
            if(strMess == "")
            {
                m_bInputSettle = true;
                chkSelectFromBkGround.Checked = false;
                ItiObjectView.bPickObjectForFormula = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places the caret at nIdx in txtFormula with nothing selected.
        /// </summary>
        private void SetTxtFormulaFocusPosition(int nIdx) // 数式入力ウインドウの指定した箇所にフォーカスを設定する
        {
            txtFormula.Focus();
            txtFormula.SelectionStart = nIdx;
            txtFormula.SelectionLength = 0;
        }

        /// <summary>
        /// Commits the edited formula the first time focus lands on another formula control after an edit. Focus
        /// on the TextBox re-arms it, so each visit to the formula box allows one more commit.
        /// </summary>
        private void formulaControl_GotFocus(object sender, EventArgs e)
        {
            // Once the text is committed, focus moving to other formula controls does nothing.
            if(m_bInputSettle && !(sender is TextBox))
            {
                return;
            }
            // Focus on any TextBox re-arms the commit.
            if(sender is TextBox) //exception 
            {
                bIsMoreOneTime = false;
                return;
            }
            // The first non-TextBox focus after an edit commits with empty text allowed to pass
            // through unchanged. If the commit fails, the message box and the refocus of
            // txtFormula give focus back to a TextBox, which re-arms the commit for the next
            // attempt.
            if(!bIsMoreOneTime)
            {
                bIsMoreOneTime = !bIsMoreOneTime;
                SetFormula(false);
            }
        }

        /// <summary>
        /// Ignored while bIsLoad is set. Otherwise it flags a location change, refreshes the
        /// controls, applies them to the objects and marks the document modified.
        /// </summary>
        private void checkLockLocationSize_CheckedChanged(object sender, EventArgs e)
        {
            if(bIsLoad)
                return;
            bModifiedLocation = true;
            UpdateControls();
            SetChangedToObject();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Same sequence as the lock checkbox, but it does not set bModifiedLocation.
        /// </summary>
        private void checkMatainRate_CheckedChanged(object sender, EventArgs e)
        {
            if(bIsLoad)
                return;
            UpdateControls();
            SetChangedToObject();
            ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Keeps numeric input in the location and size boxes. Digits from the top row and the
        /// keypad pass, as do Back, Delete, the two period keys, Left, Right, Home and End. Any key
        /// with Shift as the only modifier also passes. Because KeyData includes modifiers, Ctrl+V
        /// falls outside every range and is suppressed.
        /// </summary>
        private void numericLocationSize_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyData < Keys.D0 || e.KeyData > Keys.D9)
            {
                if(e.KeyData < Keys.NumPad0 || e.KeyData > Keys.NumPad9)
                {
                    if(e.KeyData != Keys.Back && e.KeyData != Keys.Delete && e.KeyData != Keys.OemPeriod && e.KeyData != Keys.Left && e.KeyData != Keys.Right && e.KeyData != Keys.Decimal && e.KeyData != Keys.End && e.KeyData != Keys.Home && e.Modifiers != Keys.Shift)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                    }
                }
            }
            // Enter is suppressed by the filter above but is still handled here, because KeyCode
            // is checked separately.
            if(e.KeyCode == Keys.Return)
            {
                if(ItiApp.MainFrame.GetItiEditBox().Visible == true) // ItiEditBoxコントロールが表示されているなら、表示を消す
                {
                    ItiApp.MainFrame.GetItiEditBox().Visible = false;
                }
                // An empty box gets back the value saved on focus. The sentinel -100000 means no
                // value was saved, and the box stays empty. Nothing is applied in that case.
                if(((Control)sender).Text == "")
                {
                    if(((Control)sender).Name == "numericX")
                        ((Control)sender).Text = fPrevX == -100000 ? "" : Convert.ToString(fPrevX);
                    else if(((Control)sender).Name == "numericY")
                        ((Control)sender).Text = fPrevY == -100000 ? "" : Convert.ToString(fPrevY);
                    else if(((Control)sender).Name == "numericHeight")
                        ((Control)sender).Text = fPrevHeight == -100000 ? "" : Convert.ToString(fPrevHeight);
                    else
                        ((Control)sender).Text = fPrevWidth == -100000 ? "" : Convert.ToString(fPrevWidth);
                    return;
                }
                // The GotFocus handler is reused to save the value just entered, so a later
                // emptying of the box restores this value rather than the older one.
                numericLocationSize_GotFocus(sender, new EventArgs());
                bModifiedLocation = true;
                SetChangedToObject();
                ItiApp.MainFrame.m_itiDoc.m_bIsModified = true;
                ItiApp.MainFrame.UpdateToolStrip();
            }
        }
        /// <summary>
        /// Saves the box's current value as its previous value. Text that does not parse, including
        /// empty text, stores -100000, which the restore code turns back into an empty box. A name
        /// other than the first three is treated as the height box.
        /// </summary>
        private void numericLocationSize_GotFocus(object sender, EventArgs e)
        {
            try
            {
                if(((Control)sender).Name == "numericX")
                    fPrevX = Convert.ToSingle(((Control)sender).Text);
                else if(((Control)sender).Name == "numericY")
                    fPrevY = Convert.ToSingle(((Control)sender).Text);
                else if(((Control)sender).Name == "numericWidth")
                    fPrevWidth = Convert.ToSingle(((Control)sender).Text);
                else
                    fPrevHeight = Convert.ToSingle(((Control)sender).Text);
            }
            catch
            {
                if(((Control)sender).Name == "numericX")
                    fPrevX = -100000;
                else if(((Control)sender).Name == "numericY")
                    fPrevY = -100000;
                else if(((Control)sender).Name == "numericWidth")
                    fPrevWidth = -100000;
                else
                    fPrevHeight = -100000;
            }
        }

        /// <summary>
        /// When a box is left empty, it gets back the value saved on focus, or stays empty if the
        /// sentinel is stored.
        /// </summary>
        private void numericLocationSize_LostFocus(object sender, EventArgs e)
        {
            if(((Control)sender).Text == "")
            {
                if(((Control)sender).Name == "numericX")
                    ((Control)sender).Text = fPrevX == -100000 ? "" : Convert.ToString(fPrevX);
                else if(((Control)sender).Name == "numericY")
                    ((Control)sender).Text = fPrevY == -100000 ? "" : Convert.ToString(fPrevY);
                else if(((Control)sender).Name == "numericHeight")
                    ((Control)sender).Text = fPrevHeight == -100000 ? "" : Convert.ToString(fPrevHeight);
                else
                    ((Control)sender).Text = fPrevWidth == -100000 ? "" : Convert.ToString(fPrevWidth);
            }
        }

        /// <summary>
        /// With the ratio kept, the height follows the new width: height = old height / old width ×
        /// width. For example, an old size of 200×100 and a width of 50 give a height of 25.
        /// bIsLoad is set so that the height handler does not recalculate the width. Without the
        /// ratio, the current pair becomes the reference size. Parse errors are ignored, and
        /// UpdateControls still runs.
        /// </summary>
        private void numericWidth_TextChanged(object sender, EventArgs e)
        {
            if(bIsLoad)
                return;
            try
            {
                float nValue = Convert.ToSingle(numericWidth.Text);
                if(checkMatainRate.Checked)
                {
                    bIsLoad = true;
                    numericHeight.Text = Convert.ToString(szOldSize.Height / szOldSize.Width * nValue);
                    bIsLoad = false;
                }
                else
                {
                    // szOldSize is only refreshed while the ratio is not kept, so the ratio in
                    // force is taken from the last unlocked edit.
                    szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text), Convert.ToSingle(numericHeight.Text));
                }
            }
            catch
            {
            }
            UpdateControls();
        }

        /// <summary>
        /// Mirror of the width handler: width = old width / old height × height. For example, an
        /// old size of 200×100 and a height of 40 give a width of 80.
        /// </summary>
        private void numericHeight_TextChanged(object sender, EventArgs e)
        {
            if(bIsLoad)
                return;
            try
            {
                float nValue = Convert.ToSingle(numericHeight.Text);
                if(checkMatainRate.Checked)
                {
                    bIsLoad = true;
                    numericWidth.Text = Convert.ToString(szOldSize.Width / szOldSize.Height * nValue);
                    bIsLoad = false;
                }
                else
                {
                    szOldSize = new SizeF(Convert.ToSingle(numericWidth.Text), Convert.ToSingle(numericHeight.Text));
                }
            }
            catch
            {
            }
            UpdateControls();
        }
    }
}
