/*
 * Holds an integer x/y pair that converts implicitly to and from System.Drawing.Point, or unpacks
 * from one 32-bit value.
 */
using System.Drawing;

namespace Alvelio.Objects
{
    public struct POINT
    {
        public int x;
        public int y;

        public POINT(int X, int Y)
        {
            x = X; y = Y;
        }

        /// <summary>
        /// x keeps the low 16 bits (0..65535) and the arithmetic shift gives a signed y; for
        /// example, 0x00030002 yields x=2, y=3.
        /// </summary>
        public POINT(int lParam)
        {
            x = lParam & 0xffff;
            y = lParam >> 16;
        }

        public static implicit operator Point(POINT p)
        {
            return new Point(p.x, p.y);
        }

        public static implicit operator POINT(Point p)
        {
            return new POINT(p.X, p.Y);
        }
    }
}
