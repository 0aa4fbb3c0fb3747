/*
 * Edge-stored rectangle with implicit conversions to Rectangle and to Size (right - left by bottom
 * - top, so left 10 and right 30 give width 20), and an explicit conversion back from Rectangle.
 */
using System.Drawing;


namespace Alvelio.Objects
{
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
		public static implicit operator Rectangle(RECT rect)
		{
			return Rectangle.FromLTRB(rect.left,rect.top,rect.right,rect.bottom);
		}
		public static implicit operator Size(RECT rect)	
		{
			return new Size(rect.right-rect.left,rect.bottom-rect.top);
		}
		public static explicit operator RECT(Rectangle rect)
		{
			RECT result=new RECT();
			result.left=rect.Left;
			result.right=rect.Right;
			result.top=rect.Top;
			result.bottom=rect.Bottom;
			return result;
		}
	}
}
