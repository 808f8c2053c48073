/*
 * Static helpers for plane geometry on PointF: a rectangle built from two corners, the
 * straight-line distance and the squared distance. The squared form skips the square root, which
 * is enough when distances are only compared with each other.
 */
using System.Drawing;

namespace RenmeZo
{
    class BasicGraphics
    {
        #region Static Functions
        /// <summary>
        /// Identical points throw. X comes from the smaller x and Y from the larger y, with the
        /// sizes as absolute differences. For example, (1, 5) and (4, 2) give X = 1, Y = 5, width 3
        /// and height 3. Points that differ in only one coordinate give a zero width or height
        /// without an error.
        /// </summary>
        static public RectangleF RectangleFBuilder(PointF P1, PointF P2)
        {
            // check
            if (P1 == P2) {
                throw new System.Exception("Invalid Segment Description");
            }
            float X = System.Math.Min(P1.X, P2.X);
            float Y = System.Math.Max(P1.Y, P2.Y);
            float myWidth = System.Math.Abs(P1.X - P2.X);
            float myHeight = System.Math.Abs(P1.Y - P2.Y);
            return new RectangleF(X, Y, myWidth, myHeight);
        }

        static public double PointFDistance(PointF P1, PointF P2)
        {
            float distX = P1.X - P2.X;
            float distY = P1.Y - P2.Y;
            return System.Math.Sqrt((distX * distX) + (distY * distY));
        }

        static public double PointFDistanceSquare(PointF P1, PointF P2)
        {
            // The differences are squared in float, so very large coordinates can overflow to
            // infinity. For example, (0, 0) and (3, 4) give 25.
            float distX = P1.X - P2.X;
            float distY = P1.Y - P2.Y;
            return ((distX * distX) + (distY * distY));
        }
        #endregion

    }
}
