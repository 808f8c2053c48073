/*
 * Holds a document's fill data: one Segment list for cuts, one for slants, and a two-entry point
 * list for the entry and exit points.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace PolygonSplitter
{
    /// <summary>
    /// Summary description for Fill.
    /// </summary>
    public class Fill
    {
        #region Private Storage

        private List<Segment> m_Slants;
        private List<Segment> m_Cuts;
        private List<PointF> m_IO;

        #endregion

        #region Public Constructors

        public Fill()
        {
            m_Slants = new List<Segment>();
            m_Cuts = new List<Segment>();
            m_IO = new List<PointF>();
            // The two placeholders keep TheIO at exactly two entries, which PointsTool requires
            // before it stores the entry at index 0 and the exit at index 1.
            m_IO.Add(new PointF(Int64.MaxValue, Int64.MaxValue));
            m_IO.Add(new PointF(Int64.MaxValue, Int64.MaxValue));
        }

        #endregion

        #region Public Properties

        public List<Segment> TheSlants
        {
            get { return m_Slants; }
            set { m_Slants = value; }
        }

        public List<Segment> TheCuts
        {
            get { return m_Cuts; }
            set { m_Cuts = value; }
        }

        public List<PointF> TheIO
        {
            get { return m_IO; }
            set { m_IO = value; }
        }
        #endregion

        #region Public Methods

        public void Clear()
        {
            m_Cuts.Clear();
            m_Slants.Clear();
            m_IO.Clear();
            // Clear seeds the same two placeholders again, so a cleared Fill still passes
            // PointsTool's count check.
            m_IO.Add(new PointF(Int64.MaxValue, Int64.MaxValue));
            m_IO.Add(new PointF(Int64.MaxValue, Int64.MaxValue));
        }
        #endregion
    }
}
