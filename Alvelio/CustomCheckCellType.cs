/*
 * Check box cell type whose reserved-location hit test and editor lookup both always return null,
 * so no point in a cell is reported as reserved and no editor control is supplied. The
 * serialization constructor restores no state.
 */
using System;
using System.Drawing;
using FarPoint.Win.Spread.CellType;
using System.Runtime.Serialization;
using FarPoint.Win.Spread;
using System.Windows.Forms;

namespace Alvelio
{
	[Serializable]
	public class CustomCheckCellType : CheckBoxCellType, ISerializable
	{
		public CustomCheckCellType()
		{
		}

		protected CustomCheckCellType(SerializationInfo info, StreamingContext ctx)
		{
		}

		public override object IsReservedLocation(Graphics g, int x, int y, 
		                                          Rectangle rc, Appearance appearance, object value, 
		                                          float zoomFactor)
		{
			return null;
		}

		public override Control GetEditorControl(Appearance appearance, 
		                                         float zoomFactor)
		{
			return null ; 
		}
	}
}
