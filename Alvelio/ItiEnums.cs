/*
 * Declares the editor's small option enums and two sequential-layout structs that mirror the Win32
 * XFORM and TEXTMETRIC records for GDI interop calls.
 */
using System.Runtime.InteropServices;

namespace Alvelio
{
	/// <summary>単位（ItiDocument.m_arrayUnitTxt の順）</summary>
	public enum ItiUnit { Milimeter, Inch, Point, Centimeter, Pixel }

	/// <summary>グリッドに吸着する方向</summary>
	public enum ItiGridSnapDirection { Both, Horizontal, Vertical }

	/// <summary>整列の基準：最初、最後、最も外側に選択したオブジェクト</summary>
	public enum ItiAlignLocatin { First, Last, Most }

	/// <summary>サイズを揃える基準：最初、最後に選択したオブジェクト</summary>
	public enum ItiEqualSize { First, Last }

	/// <summary>Win32 XFORM（gdi32 SetWorldTransform の宣言用）</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct XFORM
	{
		/// <summary>
		/// eM11 to eM22 are the 2×2 linear part and eDx/eDy the translation, in the same order as
		/// the elements of a Drawing2D.Matrix.
		/// </summary>
		public float eM11;
		public float eM12;
		public float eM21;
		public float eM22;
		public float eDx;
		public float eDy;
	}

	/// <summary>Win32 TEXTMETRIC（gdi32 GetTextMetrics の宣言用）</summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct TEXTMETRIC
	{
		/// <summary>
		/// Sequential layout copies the fields in declaration order, so their order and types must
		/// stay exactly as in the native record.
		/// </summary>
		public int tmHeight;
		public int tmAscent;
		public int tmDescent;
		public int tmInternalLeading;
		public int tmExternalLeading;
		public int tmAveCharWidth;
		public int tmMaxCharWidth;
		public int tmWeight;
		public int tmOverhang;
		public int tmDigitizedAspectX;
		public int tmDigitizedAspectY;
		/// <summary>
		/// CharSet.Auto lets the marshaller choose the ANSI or Unicode form of the call, and these
		/// char fields follow that choice.
		/// </summary>
		public char tmFirstChar;
		public char tmLastChar;
		public char tmDefaultChar;
		public char tmBreakChar;
		public byte tmItalic;
		public byte tmUnderlined;
		public byte tmStruckOut;
		public byte tmPitchAndFamily;
		public byte tmCharSet;
	}
}
