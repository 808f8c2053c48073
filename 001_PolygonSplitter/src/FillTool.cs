using System.Windows.Forms;
using System.Xml;

namespace PolygonSplitter
{
	/// <summary>
	/// Summary description for FillTool.
	/// </summary>
	internal class FillTool
	{
		#region Private Fields

		#region Working Variables
		/// <summary>
		/// FillTool owns the segment tool and the entry/exit tool, and hooks up at most one of them
		/// to the view's input at a time, as the toolbar chooses.
		/// </summary>
		private Document m_Document;
		internal MainView m_View;
		private SegmentsTool m_ToolSegments;
		private PointsTool m_ToolPoints;
		private bool m_IsChanged;
		#endregion		
		
		#endregion		

		#region Public Properties
		public Document TheDocument
		{
			get { return m_Document; }
		}

		public MainView TheView
		{
			get { return m_View; }
		}

        public bool IsChanged
		{
			get 
            {
                // The getter reads both tools, so a change in either one shows here even if this
                // flag was cleared.
                m_IsChanged = m_ToolSegments.IsChanged || m_ToolPoints.IsChanged;
                return m_IsChanged;
			}
			// Setting the flag (for example to false after a save) is passed on to both tools so
			// the getter does not bring back an old change.
			set 
            {
                m_IsChanged = value;
                m_ToolSegments.IsChanged = value;
                m_ToolPoints.IsChanged = value;
			}
		}
		#endregion

		#region Public Constructors

		/// <summary>
		/// Carries the Input/Output for the our light editing of sub goups (called segments) 
		/// in a card's layout design.
		/// </summary>
		/// <param name="View">MainView that contains all </param>
		/// <param name="Doc">Document data object that carries card details</param>
		public FillTool(	MainView View, Document Doc)
		{

			m_Document = Doc;
			m_View = View;  

			// Only this toolbar click handler switches between the tools and modes.
			m_View.MainToolBar.ItemClicked += new ToolStripItemClickedEventHandler(MainToolBar_ItemClicked);
			
			// Instantiate the Segments Tool
			m_ToolSegments = new SegmentsTool(	m_View, 
												m_Document.TheFill.TheCuts, 
												m_Document.GetOutlinePoints());
			
			// Instantiate the EntryExit Tool
			m_ToolPoints = new PointsTool(	m_View, 
											m_Document.TheFill.TheIO);
			
			ToolStripItem[] found = m_View.MainToolBar.Items.Find("tsb_Cutter", true);
			if (found.GetLength(0) != 0)
			{
				ToolStripButton btn = (ToolStripButton) found[0];
				btn.Checked = true;
			}

			found = m_View.MainToolBar.Items.Find("tsb_Insert", true);
			if (found.GetLength(0) != 0)
			{
				ToolStripButton btn = (ToolStripButton) found[0];
				btn.Checked = false;
			}    
		}
		#endregion
		
		#region Public Methods
		public bool IsWorking()
		{
			return m_ToolSegments.IsWorking() || m_ToolPoints.IsWorking();
		}


		#region Operations

		/// <summary>
		/// Loads an Xml about a Card from a file, readies the tools to load the file
		/// </summary>
		/// <param name="FileName">File name of Parts design Card infomation</param>
		public void LoadDataFile(string FileName)
		{
			// Lets go of the old lists in the tool before the document frees and reloads them, so
			// the tool never draws from data being replaced.
			m_ToolSegments.DataReset();
			m_Document.FreeData();

			m_Document.LoadXML(FileName);
			// Loading makes new lists, so the same objects must be handed to both tools again or
			// they keep editing the old ones.
			m_ToolSegments.DataUpdate(m_Document.TheFill.TheCuts, m_Document.GetOutlinePoints());
		

			m_ToolPoints.DataUpdate(m_Document.TheFill.TheIO);
	
			ToolStripItem[] found = m_View.MainToolBar.Items.Find("tsb_Cutter", true);
			if (found.GetLength(0) != 0)
			{
				ToolStripButton btn = (ToolStripButton) found[0];
				btn.Checked = true;
			}

			found = m_View.MainToolBar.Items.Find("tsb_Insert", true);
			if (found.GetLength(0) != 0)
			{
				ToolStripButton btn = (ToolStripButton) found[0];
				btn.Checked = false;
			}            

            // Unhooks both tools before hooking the cut tool, so no handler runs twice and one
            // tool gets input after a load.
            ResetEventHandlers();
            m_ToolSegments.SetEventHandlers(true);      // Start with the CutTool

		}

		/// <summary>
		/// Saves the modified Card to an XML file
		/// </summary>
		/// <param name="FileName">File to save result into</param>
		/// <returns>False if something failed</returns>
		public bool SaveDataFile(string FileName)
		{   
			m_ToolSegments.Reset();
			m_Document.UpdateXML();
			return true;
		}

		/// <summary>
		/// Closes and cleans internal datamembers
		/// </summary>
		public void CloseDocument() 
		{
			m_ToolSegments.DataReset();
			m_Document.FreeData();

			// Hands the tool the lists the document now has after FreeData, in place of null, so
			// later events find data.
			m_ToolSegments.DataUpdate(m_Document.TheFill.TheCuts, m_Document.GetOutlinePoints());
		}
		

		/// <summary>
		/// Handles all the toolstrip events, calling the appropriate tool underneath
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		internal void MainToolBar_ItemClicked(	object sender,
                                                    ToolStripItemClickedEventArgs e)
        {
            ToolStrip ts = (ToolStrip)sender;

            switch (e.ClickedItem.Name)
            {
                case "tsnud_Zoom":
                    {
                        MessageBox.Show("ARGH");
                        break;
                    }
                case "tsb_Cutter":
                {
                    ToolStripItem[] found = ts.Items.Find("tsb_Slanter", true);
                    if (found.GetLength(0) != 0)
                    {
                        ToolStripButton otherBtn = (ToolStripButton)found[0];
                        otherBtn.Checked = false;
                    }

                    // Cuts and slants share one SegmentsTool; the button only swaps which list it
                    // edits and whether it snaps to the outline.
                    m_ToolSegments.TheSegments = m_Document.TheFill.TheCuts;
                    m_ToolSegments.TheExtensionMode = false;
                    m_ToolSegments.TheSnapMode = true;      // CutTool snaps to Outline

                    ResetEventHandlers();
                    m_ToolSegments.SetEventHandlers(true);      // Start with the CutTool


                    break;
                }
                case "tsb_Slanter":
                {
                    ToolStripItem[] found = ts.Items.Find("tsb_Cutter", true);
                    if (found.GetLength(0) != 0)
                    {
                        ToolStripButton otherBtn = (ToolStripButton)found[0];
                        otherBtn.Checked = false;
                    }

                    m_ToolSegments.TheSegments = m_Document.TheFill.TheSlants;
                    m_ToolSegments.TheExtensionMode = false;
                    m_ToolSegments.TheSnapMode = false;     // Slant Tool does not snap

                    ResetEventHandlers();

                    m_ToolSegments.SetEventHandlers(true);
                    
                    break;
                }
                case "tsb_Insert":
			    {
				    m_ToolSegments.Reset();

				    // The button's Checked state decides the mode: checked selects MODIFY,
				    // unchecked INSERT.
				    ToolStripItem[] found = ts.Items.Find(e.ClickedItem.Name, true);
				    if (found.GetLength(0) != 0)
				    {
					    ToolStripButton btn = (ToolStripButton) found[0];
					    if (btn.Checked)
					    {
						    m_ToolSegments.TheWorkMode = SegmentsTool.ToolMode.MODIFY;
					    }
					    else
					    {
						    m_ToolSegments.TheWorkMode = SegmentsTool.ToolMode.INSERT;
					    }
				    }
				    break;
			    }
			    case "tsb_DeleteAll":
			    {
				    m_ToolSegments.DeleteAll();
				    m_View.Invalidate();
				    break;
			    }
                    
			    case "tsb_EntryPt":
			    {
				    ResetEventHandlers();
				    m_ToolPoints.SetEventHandlers(true);
				
				    // Gives the tool the document's current IO list again, since a file load
				    // replaces that list.
				    m_ToolPoints.DataUpdate(m_Document.TheFill.TheIO);
				    m_ToolPoints.SetEntryWorkMode();
				
				    m_View.Invalidate();
				    break;
			    }
			    case "tsb_ExitPt":
			    {
				    ResetEventHandlers();
				    m_ToolPoints.SetEventHandlers(true);
				
				    m_ToolPoints.DataUpdate(m_Document.TheFill.TheIO);
				    m_ToolPoints.SetExitWorkMode();
				
				    m_View.Invalidate();
				    break;
			    }
            }   // Switch
        }
        #endregion
		#endregion

		#region Private Implementation
		/// <summary>
		/// Helpter method to abstract resetting the tools event handlers.
		/// </summary>
		private void ResetEventHandlers()
		{
			// Unhooking a handler that is not hooked does nothing, so calling both is harmless and
			// leaves no tool listening.
			m_ToolSegments.SetEventHandlers(false);
			m_ToolPoints.SetEventHandlers(false);
		}
		#endregion		
	}
}
