// Stand-in for FarPoint Spread for Windows Forms, which cannot be had here: the cell types.
// Appearance in these signatures is System.Windows.Forms.Appearance, the type that the name
// resolves to in the program's files, which import System.Windows.Forms too.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.CellType
{
	[Serializable]
	public abstract class BaseCellType : ISerializable
	{
		protected BaseCellType() { }

		protected BaseCellType(SerializationInfo info, StreamingContext context) { }

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }

		/// <summary>The control that edits a cell of this type in place, or null when it has none.</summary>
		public virtual Control GetEditorControl(Appearance appearance, float zoomFactor)
		{
			return null;
		}
	}

	/// <summary>Text cells, edited in a text box.</summary>
	[Serializable]
	public class GeneralCellType : BaseCellType
	{
		[NonSerialized] private TextBox m_editor;

		public GeneralCellType() { }

		protected GeneralCellType(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public override Control GetEditorControl(Appearance appearance, float zoomFactor)
		{
			if (m_editor == null)
				m_editor = new TextBox();
			return m_editor;
		}
	}

	/// <summary>Check box cells: the value is a bool that a click toggles.</summary>
	[Serializable]
	public class CheckBoxCellType : BaseCellType
	{
		public CheckBoxCellType() { }

		protected CheckBoxCellType(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>Non-null where the point is on the check box itself.</summary>
		public virtual object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
		{
			return rc.Contains(x, y) ? this : null;
		}
	}
}
