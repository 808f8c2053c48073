using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using RenmeZo;

namespace PolygonSplitter
{
	/// <summary>
	/// All columns of the document, the selected column's slot, and the entry and exit points.
	/// </summary>
	public  class ColumnsList
	{
		// Attributes

		private List<Column> m_Columns;
		private int m_Index;
		private List <PointF> m_IOPoints;

		// Methods
		public ColumnsList() 
		{
			m_Columns = new List<Column>();
			// -1 means no column is selected.
			m_Index = -1;
            m_IOPoints = new List<PointF>();
            // Slot 0 holds the entry point and slot 1 the exit point. Both start at a very large
            // coordinate until the user places them.
            m_IOPoints.Add(new PointF(9.2233720368547801E+18F, 9.2233720368547801E+18F));
            m_IOPoints.Add(new PointF(9.2233720368547801E+18F, 9.2233720368547801E+18F));
		}
		
		#region Properties
		public List<Column> TheColumns 
		{
			get {return m_Columns;}
			set {m_Columns = value;}
		}
		public int TheIndex 
		{
			get {return m_Index;}
			set {m_Index = value;}
		}
		public List<PointF> TheIOPoints 
		{
			get {return m_IOPoints;}
			set {m_IOPoints = value;}
		}
		#endregion

        #region Public Methods
        /// <summary>
        /// The selected index is kept, and the entry and exit slots go back to unset, so the
        /// two-slot rule still holds for the next load.
        /// </summary>
        public void Clear()
        {
            m_Columns.Clear();
            m_IOPoints.Clear();
            m_IOPoints.Add(new PointF(9.2233720368547801E+18F, 9.2233720368547801E+18F));
            m_IOPoints.Add(new PointF(9.2233720368547801E+18F, 9.2233720368547801E+18F));
        }
        #endregion

    }
}
