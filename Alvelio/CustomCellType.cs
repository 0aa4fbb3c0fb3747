/*
 * Spreadsheet cell type whose editor is a multiline, non-wrapping EditCellControl with its own
 * key-down handler. The constructor builds the editor once and every edit reuses it. The
 * serialization constructor leaves the field null, so GetEditorControl builds the editor on first
 * use.
 */
using System;
using FarPoint.Win.Spread.CellType;
using System.Runtime.Serialization;
using FarPoint.Win.Spread;
using System.Windows.Forms; 

namespace Alvelio
{
	[Serializable]
	public class CustomCellType : GeneralCellType, ISerializable
	{
		/// <summary>
		/// Shared by every edit in cells of this type, so text and caret state carry over between
		/// edits.
		/// </summary>
		public EditCellControl editControl ; 

		public CustomCellType()
		{
			CreateEditControl () ; 
		}

		public void CreateEditControl ()
		{
			editControl = new EditCellControl();
			editControl.Multiline = true;
			editControl.WordWrap = false;
			editControl.KeyDown += new KeyEventHandler(editControl.EditKeyDown);
		}

		protected CustomCellType(SerializationInfo info, StreamingContext ctx)
		{
			
		}

		public override Control GetEditorControl(Appearance appearance, 
		                                         float zoomFactor)
		{
			// Same setup as CreateEditControl; a change to one must be made in both.
			if ( editControl == null )
			{
				editControl = new EditCellControl();
				editControl.Multiline = true;
				editControl.WordWrap = false;
				editControl.KeyDown += new KeyEventHandler(editControl.EditKeyDown);
			}
			return editControl;
		}
	}
}
