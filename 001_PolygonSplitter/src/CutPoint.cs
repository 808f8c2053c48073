/*
 * Represents one cut point as a PointF and adds drawing, a distance measure and value equality.
 * Draw marks the point with an X cross whose arms reach 0.4 units along each axis. Equals and
 * GetHashCode compare the exact float coordinates, so collections treat two CutPoint objects at
 * the same position as the same key. Distance returns the squared distance, which is meant to be
 * compared against a squared radius.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using RenmeZo;

namespace PolygonSplitter
{
    public class CutPoint
    {
        // Constants
        const float CROSS_DIM = (float)0.4;

        // Attributes
        private PointF m_CutPoint;

        #region Constructors

        public CutPoint()
        {
            m_CutPoint = new PointF();
        }
        public CutPoint(PointF pt)
        {
            m_CutPoint = new PointF(pt.X, pt.Y);
        }
        public CutPoint(float X, float Y)
        {
            m_CutPoint = new PointF(X, Y);
        }

        #endregion

        #region Properties
        public PointF TheCutPoint
        {
            get { return m_CutPoint; }
            set { m_CutPoint = value; }
        }
        /// <summary>
        /// m_CutPoint is a field, so setting X or Y changes the stored struct directly.
        /// </summary>
        public float X
        {
            get { return m_CutPoint.X; }
            set { m_CutPoint.X = value; }
        }
        public float Y
        {
            get { return m_CutPoint.Y; }
            set { m_CutPoint.Y = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null pen is replaced by a temporary red pen of width 0, which is disposed afterwards;
        /// a pen passed in stays owned by the caller. For example, the point (10, 5) draws (9.6,
        /// 4.6)–(10.4, 5.4) and (9.6, 5.4)–(10.4, 4.6).
        /// </summary>
        public void Draw(Graphics g, ref Pen p)
        {
            Pen TheDot;
            if (p == null)
            {
                TheDot = new Pen(Color.Red);
                TheDot.Width = 0;
            }
            else
                TheDot = p;

            // Draw the cross

            SizeF OFF = new SizeF(CROSS_DIM, CROSS_DIM);
            g.DrawLine(TheDot, m_CutPoint - OFF, m_CutPoint + OFF);

            OFF = new SizeF(CROSS_DIM, -CROSS_DIM);
            g.DrawLine(TheDot, m_CutPoint - OFF, m_CutPoint + OFF);

            if (p == null)
                TheDot.Dispose();
        }

        /// <summary>
        /// The result is squared: the points (0, 0) and (3, 4) give 25, not 5.
        /// </summary>
        public double Distance(PointF pt)
        {
            double dist = BasicGraphics.PointFDistanceSquare(pt, m_CutPoint);       // Squared distance
            return dist;
        }

        public override bool Equals(object otherObject)
        {
            CutPoint pt = otherObject as CutPoint;
            // Comparison is exact, so points that differ only by float rounding are unequal, and a
            // non-CutPoint argument or null gives false.
            if (pt != null && (this.X == pt.X) && (this.Y == pt.Y))
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            // hashcode for the first and last field
            int hashCodeX = this.X.GetHashCode();
            int hashCodeY = this.Y.GetHashCode();
            // XOR ed e restituisci il risultato
            return hashCodeX ^ hashCodeY;
        }


        #endregion

    }
}
