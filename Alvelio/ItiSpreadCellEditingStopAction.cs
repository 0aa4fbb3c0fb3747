/*
 * Defines a Spread action that ends cell editing in the view it is invoked on.
 */
using System;
using FarPoint.Win.Spread;
using FarPoint;
using FarPoint.Win;
using System.Windows.Forms;

namespace Alvelio
{
    public class ItiSpreadCellEditingStopAction : FarPoint.Win.Spread.Action
    {
        public override void PerformAction(Object sender)
        {
            // The sender must be a SpreadView, or this cast throws.
            FarPoint.Win.Spread.SpreadView view = (FarPoint.Win.Spread.SpreadView)sender;

            view.StopCellEditing();
        }
    }
}
