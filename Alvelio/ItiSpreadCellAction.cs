/*
 * Defines a Spread action that simulates pressing Return in the active cell's custom editor, so a
 * key binding can trigger that editor's Return handling.
 */
using System;
using FarPoint.Win.Spread;
using FarPoint;
using FarPoint.Win;
using System.Windows.Forms;

namespace Alvelio
{
    public class ItiSpreadCellAction : FarPoint.Win.Spread.Action
    {
        public override void PerformAction(Object sender)
        {
            FarPoint.Win.Spread.SpreadView view = (FarPoint.Win.Spread.SpreadView)sender;
                
            // Any other cell type makes the action do nothing.
            if (view.Sheets[0].ActiveCell.CellType is CustomCellType)
              {
                CustomCellType cellType = view.Sheets[0].ActiveCell.CellType as CustomCellType;
                KeyEventArgs e = new KeyEventArgs(Keys.Return);
                // The key event is built here rather than coming from the keyboard, and the sender
                // is passed as null.
                cellType.editControl.EditKeyDown(null, e); 
              }
        }
    }
}
