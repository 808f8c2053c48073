using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace PolygonSplitter
{
	/// <summary>
	/// Summary description for PointsTool.
	/// </summary>
	internal class PointsTool
	{
		#region Private Fields
		
		#region Constants
		/// <summary>
		/// The click works on any point; no search distance is applied anywhere in this class.
		/// </summary>
		private const int m_SearchDist = 5;			
		#endregion

		#region Variables
		/// <summary>
		/// Entry point at index 0 and exit point at index 1; every handler returns unless the list
		/// has exactly two items.
		/// </summary>
		private List<PointF> m_Pts;
		private MainView m_View;
		private bool m_Working = false;
		private bool m_IsChanged = false;
		
		private enum DataToManage {ENTRYPOINT, EXITPOINT};
        private DataToManage m_State;

		private Pen m_BluePen;
		private Pen m_BlackPen;
		private Pen m_RedPen;
		#endregion

		#endregion

		#region Public Properties
		public bool IsChanged
		{
			get { return m_IsChanged; }
			set { m_IsChanged = value; }
		}
		#endregion

		#region Public Constructors
		public PointsTool(		MainView View, 
								List<PointF> IO_Pts)
		{
			m_View = View;
			m_Pts = IO_Pts;
			m_Working = false;
			m_IsChanged = false;
			
			m_BluePen = new Pen(Color.Blue, 0.0f);
			m_BlackPen = new Pen(Color.Black, 0.0f);
			m_RedPen = new Pen(Color.Red, 0.0f);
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
                m_View.MouseUp -= new MouseEventHandler(MouseUp);
                m_View.MouseDown -= new MouseEventHandler(MouseDown);
                m_View.MouseMove -= new MouseEventHandler(MouseMove);
                m_View.KeyDown -= new KeyEventHandler(MainView_KeyDown);
			}
		}

		/// <summary>
		/// Forces new data to be used by the tool, an easy way to update the tool.
		/// </summary>
		/// <param name="Pts">The entry and exit points</param>
		public void DataUpdate(List<PointF> Pts)
		{
			m_Pts = Pts;
		}

		/// <summary>
		/// Set the painting mode
		/// </summary>
		public void SetExitWorkMode()
		{
			m_State = DataToManage.EXITPOINT;
		}

		/// <summary>
		/// Set the painting mode
		/// </summary>
		public void SetEntryWorkMode()
		{
            m_State = DataToManage.ENTRYPOINT;
		}
		
		/// <summary>
		/// Resets the entry and exit points to their unset values.
		/// </summary>
		public void DataReset()
		{
			// Puts back the two unset values, so an empty or short list works again.
			m_Pts.Clear();
			m_Pts.Add(new PointF(Int64.MaxValue, Int64.MaxValue));
			m_Pts.Add(new PointF(Int64.MaxValue, Int64.MaxValue));
		}

        public void Reset()
        {
            m_Working = false;
        }
		#endregion

		#region Event Handlers
		/// <summary>
		/// The marker is drawn straight onto the view's graphics as a preview; the point is stored
		/// only on MouseUp.
		/// </summary>
		internal void MouseDown(object sender, MouseEventArgs e)
		{
			if (m_Pts.Count != 2)
			{
				return;
			}

			if (m_State == DataToManage.ENTRYPOINT)
			{     
				// Translate current MouseDown Location from Window to World Coordinates
				PointF[] Pt = new PointF[1];
				Pt[0] = (PointF) (e.Location);
				m_View.TransformPointsDevToWorld(Pt);

				PointF p = Pt[0];
				// Each bitmap is copied from the resource and disposed right after drawing, so no
				// GDI handle stays open between events.
				Bitmap Marker = new Bitmap(PolygonSplitter.Properties.Resources.EntryPt);
				m_View.TheDrawGrfx.DrawImage(Marker, p);
				Marker.Dispose();
			}
			else if (m_State == DataToManage.EXITPOINT)
			{
				// Translate current MouseDown Location from Window to World Coordinates
				PointF[] Pt = new PointF[1];
				Pt[0] = (PointF) (e.Location);
				m_View.TransformPointsDevToWorld(Pt);

				PointF p = Pt[0];
				Bitmap Marker = new Bitmap(PolygonSplitter.Properties.Resources.ExitPt);
				m_View.TheDrawGrfx.DrawImage(Marker, p);
				Marker.Dispose();
			}

			m_Working = true;
		}
		
		internal void MouseMove(object sender, MouseEventArgs e)
		{
			// Moves without a press first draw nothing.
			if (!m_Working)
			{ return; }

			if (m_Pts.Count != 2)
			{
				return;
			}

			if (m_State == DataToManage.ENTRYPOINT)
			{     
                PointF[] Pt = new PointF[1];
                Pt[0] = (PointF)(e.Location);
                m_View.TransformPointsDevToWorld(Pt);

                PointF p = Pt[0];
                Bitmap Res = PolygonSplitter.Properties.Resources.EntryPt;
                Bitmap Marker = new Bitmap(Res);
                Res.Dispose();
                m_View.TheDrawGrfx.DrawImage(Marker, p);
                Marker.Dispose();
			}
			else if (m_State == DataToManage.EXITPOINT)
			{
                PointF[] Pt = new PointF[1];
                Pt[0] = (PointF)(e.Location);
                m_View.TransformPointsDevToWorld(Pt);

                PointF p = Pt[0];
                Bitmap Res = PolygonSplitter.Properties.Resources.ExitPt;
                Bitmap Marker = new Bitmap(Res);
                Res.Dispose();
                m_View.TheDrawGrfx.DrawImage(Marker, p);
                Marker.Dispose();
			}

			m_Working = true;
		}
		
		internal void MouseUp(object sender, MouseEventArgs e)
		{
			if (!m_Working)
			{ return; }

			if (m_Pts.Count != 2)
			{
				return;
			}

			if (m_State == DataToManage.ENTRYPOINT)
			{
				// Translate current MouseUp Location from Window to World Coordinates
				PointF[] Pt = new PointF[1];
				Pt[0] = (PointF) (e.Location);
				m_View.TransformPointsDevToWorld(Pt);

				PointF p = Pt[0];
				Bitmap Marker = new Bitmap(PolygonSplitter.Properties.Resources.EntryPt);
				m_View.TheDrawGrfx.DrawImage(Marker, p);
				Marker.Dispose();

				// Replacing in place keeps the list at two items, so the entry stays at index 0.
				m_Pts.RemoveAt(0);
				m_Pts.Insert(0, new PointF(p.X, p.Y));
				
				m_IsChanged = true;

				m_View.Invalidate();
			}
			else if (m_State == DataToManage.EXITPOINT)
			{
				// Translate current MouseUp Location from Window to World Coordinates
				PointF[] Pt = new PointF[1];
				Pt[0] = (PointF) (e.Location);
				m_View.TransformPointsDevToWorld(Pt);

				PointF p = Pt[0];
				Bitmap Marker = new Bitmap(PolygonSplitter.Properties.Resources.ExitPt);
				m_View.TheDrawGrfx.DrawImage(Marker, p);
				Marker.Dispose();

				// Same for the exit point at index 1; Add in place of Insert would break the
				// two-item rule.
				m_Pts.RemoveAt(1);
				m_Pts.Insert(1, new PointF(p.X, p.Y));

				m_IsChanged = true;

				m_View.Invalidate();
			}
			
			m_Working = false;
		}

		internal void MainView_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Escape:
				{
					// Escape ends the drag with nothing stored, since points are only written on
					// MouseUp.
					Reset();
					m_Working = false;
					m_View.Invalidate();

					break;
				}
			}
		}
		#endregion		
	}
}
