/*
 * Lets the user place, move and delete cut points that snap to outline points of type 1, driven by
 * the view's mouse and key events. A press converts the click to world units and calls
 * SearchNearestPts, which finds the nearest outline point within the pick radius and, through
 * GetNearestCutPt, the type-1 outline point bracketing it. Moves draw that feedback straight onto
 * the view's graphics, and a release commits the change to the cut point list shared with the
 * caller. In MODIFY mode a first press and release pick an existing cut point, and a second press
 * and drag move it. m_WD carries the pick between events; Reset, Escape or a committed release
 * clear it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace PolygonSplitter
{
	/// <summary>
	/// Summary description for CutPointsTool.
	/// </summary>
    internal class CutPointsTool
    {
        #region Private Fields

        #region Constants
		/// <summary>
		/// Pick radius in screen pixels; each handler converts it to world units with
		/// MainView.PixToMillimeter before searching.
		/// </summary>
		private const int m_SearchDist = 25;
		#endregion

		#region Variables
		/// <summary>
		/// Shared with the caller, so Add and Remove here change the caller's list directly.
		/// </summary>
		private List<CutPoint> m_CutPoints;
		/// <summary>
		/// Holds OutlinePt items in outline order, which GetNearestCutPt wraps around; entries
		/// whose m_Tp is 1 are the only places a cut point can land.
		/// </summary>
		private ArrayList m_OutlinePoints;
		private MainView m_View;
		/// <summary>
		/// True between a handled press and its release; the enclosing tool reads it through
		/// IsWorking.
		/// </summary>
		private bool m_Working = false;
        private bool m_IsChanged = false;

        public enum ToolMode { INSERT, MODIFY };
        private ToolMode m_WorkMode = ToolMode.MODIFY;
        /// <summary>
        /// Carries the pending or picked cut point between mouse events; as a struct field, its
        /// Reset must be called on m_WD itself, not on a copy.
        /// </summary>
        private WorkingData m_WD;
        

        private Pen m_BluePen;
        private Pen m_BlackPen;
        private Pen m_RedPen;

        public struct WorkingData
        {
            public CutPoint Pt;
            public double Dist;
            public bool IsSelected;

            public void Reset()
            {
                Pt = null;
                IsSelected = false;
                // Int64.MaxValue as a double is larger than any real squared distance, so the
                // first cut point within the radius always replaces it in MouseDown.
                Dist = Int64.MaxValue;
            }
        }
        #endregion

        #endregion

        #region Public Properties
        public List<CutPoint> TheCutPoints
        {
            get { return m_CutPoints; }
            set { m_CutPoints = value; }
        }

        public ArrayList TheOutlinePoints
        {
            set { m_OutlinePoints = value; }
        }

        public ToolMode TheWorkMode
        {
            get { return m_WorkMode; }
            set
            {
                // A value cast from an integer outside the two defined modes is ignored and the
                // mode stays unchanged.
                if (value == ToolMode.INSERT || value == ToolMode.MODIFY)
                {
                    m_WorkMode = value;
                }
            }
        }

        public bool IsChanged
        {
            get { return m_IsChanged; }
            set { m_IsChanged = value; }
        }
        #endregion

        #region Public Constructors
        public CutPointsTool(   MainView View, 
                                List<CutPoint> CutPointList, 
                                ArrayList OutlinePoints)
        {
            m_View = View;
            m_CutPoints = CutPointList;
            m_OutlinePoints = OutlinePoints;

            // The constructor subscribes the handlers itself; SetEventHandlers(false) removes them
            // and SetEventHandlers(true) subscribes them again.
            m_View.MouseUp += new MouseEventHandler(MouseUp);
            m_View.MouseDown += new MouseEventHandler(MouseDown);
            m_View.MouseMove += new MouseEventHandler(MouseMove);
            m_View.KeyDown += new KeyEventHandler(MainView_KeyDown);

            m_WD.Reset();
            m_Working = false;
            m_IsChanged = false;

            m_BluePen = new Pen(  Color.Blue, 0.0f);
            m_BlackPen = new Pen(  Color.Black, 0.0f);
            m_RedPen = new Pen(  Color.Red, 0.0f);

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets true if we are working a tool,
        /// the enclosing object needs to know this
        /// </summary>
        /// <returns>Returns true if working</returns>
        public bool IsWorking()
        {
            return m_Working;
        }
		
		/// <summary>
		/// Registers/deregisters the event handlers as required by tool
		/// </summary>
		/// <param name="Register">true=Register; false=Deregister</param>
		public void SetEventHandlers(bool Register)
		{
			if (Register)
			{
                m_View.MouseUp += new MouseEventHandler(MouseUp);
                m_View.MouseDown += new MouseEventHandler(MouseDown);
                m_View.MouseMove += new MouseEventHandler(MouseMove);
                m_View.KeyDown += new KeyEventHandler(MainView_KeyDown);
			}
			else
			{
                // Removing with a fresh delegate works because delegates compare equal when they
                // wrap the same method on the same instance.
                m_View.MouseUp -= new MouseEventHandler(MouseUp);
                m_View.MouseDown -= new MouseEventHandler(MouseDown);
                m_View.MouseMove -= new MouseEventHandler(MouseMove);
                m_View.KeyDown -= new KeyEventHandler(MainView_KeyDown);
			}
		}
		
		/// <summary>
		/// Forces new data to be used by the tool, an easy way to update the tool.
		/// </summary>
		/// <param name="CutPointList">An array of cut points that define areas of the outline
		/// that are non-cut able</param>
		/// <param name="OutlinePoints">An array of points carrying the current outline of the indexed part</param>
		public void DataUpdate(List<CutPoint> CutPointList, ArrayList OutlinePoints)
		{
			m_CutPoints = CutPointList;
			m_OutlinePoints = OutlinePoints;
		}
		
		/// <summary>
		/// Invalidates all internal references, allows the calling object 
		/// to free/dispose of the data objects safely.
		/// </summary>
		public void DataReset()
		{
            Reset();

			// With the cut point list null, every mouse handler returns early until DataUpdate
			// supplies new data.
			m_CutPoints = null;
            m_OutlinePoints = null;
		}

        /// <summary>
        /// Resets the current working array to an empty set.
        /// </summary>
        public void Reset()
        {
            m_WD.Reset();
            m_Working = false;
        }

		/// <summary>
		/// Deletes all the cut points also resetting the tool to its default settings
		/// </summary>
		public void DeleteAll()
		{
            // Only a list that held points counts as a change, and an earlier change is kept:
            // clearing an empty list leaves IsChanged as it was.
            m_IsChanged = m_IsChanged || ( m_CutPoints.Count > 0 );
            m_CutPoints.Clear();
			Reset();
		}
        #endregion

        #region Event Handlers
        internal void MouseDown(object sender, MouseEventArgs e)
		{
			if (m_CutPoints == null)
			{
				return;
			}

			// The black pen's width is reset to two pixels in world units on each press, before
			// any marker is drawn with it.
			float szPen = (float) (MainView.PixToMillimeter(2));
			if (m_BlackPen.Width != szPen)
			{
				m_BlackPen.Width = szPen;
			}

			if (m_WorkMode == ToolMode.INSERT)
			{
				PointF[] Pt = new PointF[1];
				Pt[0] = (PointF) (e.Location);
				m_View.TransformPointsDevToWorld(Pt);

				double searchDist = MainView.PixToMillimeter(m_SearchDist);

				PointF? NearestPt = null;
				PointF? NearestCutPt = null;
				
				// In INSERT mode the press only records a pending CutPoint at the nearest outline
				// point and draws it dashed; nothing enters the list until MouseUp.
				SearchNearestPts(Pt[0], searchDist, ref NearestPt, ref NearestCutPt);
				if (NearestPt != null)
				{
                    m_WD.Pt = new CutPoint((PointF)NearestPt);
					Pen pen = new Pen(Color.Black, 0);
					pen.DashStyle = DashStyle.Custom;
					
					szPen = (float) (MainView.PixToMillimeter(3));
					pen.DashPattern = new float[] {szPen, szPen, szPen, szPen };

					m_WD.Pt.Draw(m_View.TheDrawGrfx, ref pen); 
					pen.Dispose();

					if (NearestCutPt != null)
					{
						CutPoint CutPt = new CutPoint((PointF) NearestCutPt);
						CutPt.Draw(m_View.TheDrawGrfx, ref m_BlackPen);     
					}
				}
				else
				{
                    m_WD.Reset();
					// A press with no outline point in reach clears the pending point, so
					// MouseMove and MouseUp ignore the drag that follows.
					m_View.Invalidate(); 
				}
			}
            else if (m_WorkMode == ToolMode.MODIFY)
			{
				double searchDist = MainView.PixToMillimeter(m_SearchDist);
				PointF[] Pt = new PointF[1];
				Pt[0] = (PointF) (e.Location);
				m_View.TransformPointsDevToWorld(Pt);

				// With no pick held, this press chooses the nearest existing cut point; with a
				// pick already held, the else branch starts moving it.
				if (m_WD.Pt == null)
				{
                    m_WD.IsSelected = false;

					// Search for an outline point that matches the down click
					foreach(CutPoint CutPt in m_CutPoints)
					{
						double Distance = CutPt.Distance(Pt[0]);

						// Both tests are needed: the radius, squared as Distance is, limits the
						// pick, and the strict less-than keeps the first of two equally near points.
						if ( (Distance <= searchDist * searchDist) && (Distance < m_WD.Dist) )
						{
                            m_WD.Pt = CutPt;
                            m_WD.Dist = Distance;

						}
					}

                    // If nothing was in reach, m_WD.Pt stays null and the next press searches
                    // again.
                    if (m_WD.Pt != null)
					{
                        m_WD.Pt.Draw(m_View.TheDrawGrfx, ref m_BlackPen); 
					} 
				}
				else
				{
                    // A second press on a held pick sets IsSelected, which makes MouseMove and
                    // MouseUp treat the drag as a move.
                    m_WD.IsSelected = true;

					// Lets hilite the Points on the outline closest to the pt
					PointF? NearestPt = null;
					PointF? NearestCutPt = null;
				
					SearchNearestPts(Pt[0], searchDist, ref NearestPt, ref NearestCutPt);
					if (NearestPt != null)
					{  
						Pen pen = new Pen(Color.Black, 0);
						pen.DashStyle = DashStyle.Custom;
					
						szPen = (float) (MainView.PixToMillimeter(3));
						pen.DashPattern = new float[] {szPen, szPen, szPen, szPen };

						CutPoint Pt1 = new CutPoint((PointF) NearestPt);
						Pt1.Draw(m_View.TheDrawGrfx, ref pen); 
						pen.Dispose();

                        m_WD.Pt.Draw(m_View.TheDrawGrfx, ref m_BlackPen); 

						if (NearestCutPt != null)
						{
							CutPoint Pt2 = new CutPoint((PointF) NearestCutPt);
							Pt2.Draw(m_View.TheDrawGrfx, ref m_BlackPen); 
						}
					}
					else
					{
						// Pressing away from the outline drops the pick entirely and returns
						// before m_Working is set.
						Reset();
						m_View.Invalidate(); 
						return;
					}    
				}
			}
			m_Working = true;
		}
		
		internal void MouseMove(object sender, MouseEventArgs e)
		{
			if (m_CutPoints == null || m_WD.Pt == null)
			{
				return;
			}

			// In MODIFY mode an unselected pick is only redrawn; the snap feedback below runs for
			// a pending INSERT point or a selected pick.
			if (m_WorkMode == ToolMode.MODIFY)
			{
                m_WD.Pt.Draw(  m_View.TheDrawGrfx, ref m_BlackPen); 
                if (!m_WD.IsSelected)
				{ return; }
			}

			PointF[] Pt = new PointF[1];
			Pt[0] = (PointF) (e.Location);
			m_View.TransformPointsDevToWorld(Pt);

			double searchDist = MainView.PixToMillimeter(m_SearchDist);

			PointF? NearestPt = null;
			PointF? NearestCutPt = null;
				
			SearchNearestPts(Pt[0], searchDist, ref NearestPt, ref NearestCutPt);
			if (NearestPt != null)
			{  
				Pen pen = new Pen(Color.Black, 0);
				pen.DashStyle = DashStyle.Custom;
					
				float szPen = (float) (MainView.PixToMillimeter(3));
				pen.DashPattern = new float[] {szPen, szPen, szPen, szPen };

				CutPoint Pt1 = new CutPoint((PointF) NearestPt);
				Pt1.Draw(m_View.TheDrawGrfx, ref pen); 
				pen.Dispose();

				if (NearestCutPt != null)
				{
					CutPoint Pt2 = new CutPoint((PointF) NearestCutPt);
					Pt2.Draw(m_View.TheDrawGrfx, ref m_BlackPen); 
				}
			}
		}
		
		internal void MouseUp(object sender, MouseEventArgs e)
		{
			// A release with no pending or picked point only ends the working state.
			if (m_CutPoints == null || m_WD.Pt == null)
			{
				m_Working = false;
				return;
			}
			
			PointF[] Pt = new PointF[1];
			Pt[0] = (PointF) (e.Location);
			m_View.TransformPointsDevToWorld(Pt);

            if (m_WorkMode == ToolMode.INSERT)
			{  
				double searchDist = MainView.PixToMillimeter(m_SearchDist);

				PointF? NearestPt = null;
				PointF? NearestCutPt = null;
				
				// The search repeats at the release position, so dragging away from the outline
				// before releasing cancels the insert.
				SearchNearestPts(Pt[0], searchDist, ref NearestPt, ref NearestCutPt);
				if ((m_WD.Pt != null) && (NearestPt != null))
				{  
					if (NearestCutPt != null)
					{
						CutPoint CutPt = new CutPoint((PointF) NearestCutPt);
						CutPt.Draw(m_View.TheDrawGrfx, ref m_BlackPen);
						// The point added is the type-1 outline point from GetNearestCutPt, not
						// the outline point under the cursor; Contains stops a second equal point
						// from being added.
						if (!m_CutPoints.Contains(CutPt))
						{
							m_CutPoints.Add(CutPt);	
    						m_IsChanged = true;
						}
					}

					m_View.Invalidate();
				}

                m_WD.Reset();
				m_Working = false;
				return;
			}
            else if ((m_WorkMode == ToolMode.MODIFY) && (m_WD.Pt != null))
			{
				// A release after the first press keeps the pick in m_WD so that the next press
				// can move it.
				if (!m_WD.IsSelected)
				{
                    m_WD.Pt.Draw(m_View.TheDrawGrfx, ref m_BlackPen);
				}
				else
				{  
					double searchDist = MainView.PixToMillimeter(m_SearchDist);

					PointF? NearestPt = null;
					PointF? NearestCutPt = null;
				
					SearchNearestPts(Pt[0], searchDist, ref NearestPt, ref NearestCutPt);
					if ((NearestPt != null) && (NearestCutPt != null))
					{
						CutPoint CutPt = new CutPoint((PointF) NearestCutPt);
						CutPt.Draw(m_View.TheDrawGrfx, ref m_BlackPen);
						// Releasing on the point the pick already equals changes nothing;
						// otherwise the pick is removed, and if the target is already listed the
						// move merges into it.
						if (!CutPt.Equals(m_WD.Pt))
						{
							m_CutPoints.Remove(m_WD.Pt);
							if (!m_CutPoints.Contains(CutPt))
							{
								m_CutPoints.Add(CutPt);
							}
							
    						m_IsChanged = true;
						}
					}
					
					// m_WD is cleared whether or not a target was found, which ends the move.
					m_WD.Reset();
					m_View.Invalidate();
				}
				
				m_Working = false;
			}
		}

		internal void MainView_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Escape:
				{
					Reset();
					m_Working = false;
					m_View.Invalidate();

					break;
				}
				case Keys.Delete:
				{
					// Delete acts only while m_WD holds a point: it removes that point from the
					// list and marks the key as handled.
					if (m_WD.Pt != null)
					{
						m_CutPoints.Remove(m_WD.Pt);
						Reset();
						m_IsChanged = true;
						m_Working = false;
						m_View.Invalidate();
						e.Handled = true;
					}

					break;
				}
			}
		}
        #endregion


        #region Private Implentation

        /// <summary>
        /// Searches the cut points and the overall outline, 
        /// examining if a near point is contained in the outline or not.
        /// If near points are found, sets the NearestPoint property.
        /// </summary>
        /// <param name="ptIn">The point to test against</param>
        /// <param name="SearchDistance">The distance from ptIn we want to search</param>
        /// <param name="NearestPt">If there is a nearest point within the set distance we return it, otherwise null</param>
        private void SearchNearestPts(PointF ptIn, double SearchDistance, ref PointF? NearestPt, ref PointF? NearestCutPt)
        {
            // Collects, in ascending order, the outline indices whose m_Tp is 1; GetNearestCutPt
            // relies on that order.
            ArrayList IndexArray = new ArrayList();
            double minDist = Int64.MaxValue;
            int nIndex = -1;
            int idx = 0;

            foreach (OutlinePt Pt in m_OutlinePoints)
            {
                PointF _pt = new PointF(Pt.m_Pt.X, Pt.m_Pt.Y);

                // Compares squared distances, so SearchDistance is squared below to match.
                double cost = RenmeZo.BasicGraphics.PointFDistanceSquare(ptIn, _pt);
                // Strict less-than keeps the earliest of equally near outline points.
                if (cost < minDist)
                {
                    minDist = cost;
                    NearestPt = _pt;
                    nIndex = idx;
                }

                if (Pt.m_Tp == 1)
                {
                    IndexArray.Add(idx);
                }

                idx++;
            }

            // Out of reach, both results are set to null, including the NearestPt written during
            // the loop.
            if (minDist < SearchDistance * SearchDistance)
            {
                NearestCutPt = GetNearestCutPt(IndexArray, nIndex);
            }
            else
            {
                NearestPt = null;
                NearestCutPt = null;
            }

            return;
        }

        /// <summary>
        /// Takes the sorted type-1 indices just before and just after NearestPtIndex, wrapping past
        /// either end as on a closed outline, and returns whichever point is nearer in
        /// straight-line distance. For example, with indices 2, 7 and 12 and nearest point 9, it
        /// compares 7 with 12; with nearest point 14, it compares 12 with 2.
        /// </summary>
        private PointF? GetNearestCutPt(   ArrayList CutPtIndexes, int NearestPtIndex)
        {
            PointF? retVal = new PointF();

            if (CutPtIndexes.Count > 1)
            {
                int iPre = -1;
                int iPost = -1;
                bool bNotFound = false;

                // The loop stops at the first index not below NearestPtIndex; an exact match makes
                // both neighbours that index, so that point itself is returned.
                for(int n=0; (n < CutPtIndexes.Count) && !bNotFound; n++)
                {
                    int _search = (int) CutPtIndexes[n];
                    if (NearestPtIndex == _search)
                    {
                        bNotFound = true;
                        iPre = _search;
                        iPost = _search;
                    }
                    else if (NearestPtIndex > _search)
                    {
                        iPre = _search;
                    }
                    else
                    {
                        bNotFound = true;
                        iPost = _search;
                    }
                }

                // With no type-1 index below, iPre wraps to the last one; with none above, iPost
                // wraps to the first. With nearest point 1 and indices 2, 7 and 12, iPre becomes
                // 12 and iPost 2.
                if (iPre == -1)
                {
                    iPre = (int) CutPtIndexes[ CutPtIndexes.Count-1 ];
                }
                if (iPost == -1)
                {
                    iPost = (int) CutPtIndexes[0];
                }

                PointF PForward = ((OutlinePt)(m_OutlinePoints[NearestPtIndex])).m_Pt;
                PointF PPre = ((OutlinePt)(m_OutlinePoints[iPre])).m_Pt;
                double DistPre = RenmeZo.BasicGraphics.PointFDistanceSquare(PForward, PPre);
                PointF PPost = ((OutlinePt)(m_OutlinePoints[iPost])).m_Pt;
                double DistPost = RenmeZo.BasicGraphics.PointFDistanceSquare(PForward, PPost);

                // A tie goes to the following point.
                if (DistPre < DistPost)
                {
                    retVal = PPre;
                }
                else
                {
                    retVal = PPost;
                }
            }
            else if (CutPtIndexes.Count == 1)
            {
                // A single type-1 point is returned however far away it lies.
                int iSingle =  (int) CutPtIndexes[0];

                retVal = ((OutlinePt)(m_OutlinePoints[iSingle])).m_Pt;
            }
            else
            {
                // With no type-1 points the caller gets null and neither draws nor adds a cut
                // point.
                retVal = null;
            }

            return retVal;
        }
        #endregion
    }
}
