/*
 * Picture box that paints through a double buffer, only in WM_PAINT, and repaints whenever
 * resized.
 */
using System.Windows.Forms ; 

namespace Alvelio.MainClasses
{
	class Background:PictureBox
	{
		public Background ()
		{
			this.SetStyle ( ControlStyles.DoubleBuffer , true ) ; 
			this.SetStyle ( ControlStyles.AllPaintingInWmPaint , true ) ; 
			this.SetStyle ( ControlStyles.ResizeRedraw , true ) ; 
		}

		~Background ()
		{
		}
	}
}
