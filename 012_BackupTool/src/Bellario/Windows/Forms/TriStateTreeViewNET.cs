using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using BackupTool.Bellario.Windows.Forms;
namespace BackupTool.Bellario.Windows.Forms
{
	/// <summary>
	/// TreeView in grado di gestire normali immagini e 3 stati del CheckBox
	/// </summary>
	[System.ComponentModel.Designer(typeof(TriStateTreeViewDesigner))]
	
	public class TriStateTreeViewNET : CustomStateTreeView
	{
		#region Creazione e Distruzione
		
		/// <summary>
		/// Costruttore, crea l'oggetto
		/// </summary>
		
		public TriStateTreeViewNET()
		{
		}
		#endregion
		
		#region EventoAfterToggle
		/// <summary>
		/// Evento utente per serializzare l'avvenuto cambiamento di stato
		/// </summary>
		/// <param name="nodeName">nome dell'elemento modificato</param>
		/// <remarks>Usare l'evento per una corretta serializzazione delle modifiche di stato</remarks>
		
		public delegate void AfterToggleEventHandler(string nodeName);
		
		/// <summary>
		/// The backing field is raised directly in ToggleTreeNodeState. The add and remove
		/// accessors lock the whole control instance.
		/// </summary>
		private event AfterToggleEventHandler AfterToggleEvent;
		
		/// <summary>
		/// Evento utente per serializzare l'avvenuto cambiamento di stato
		/// </summary>
		/// <remarks>Usare l'evento per una corretta serializzazione delle modifiche di stato</remarks>
		
		public event AfterToggleEventHandler AfterToggle
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)
				]add
			{
				this.AfterToggleEvent = (AfterToggleEventHandler) System.Delegate.Combine(this.AfterToggleEvent, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)
				]remove
			{
				this.AfterToggleEvent = (AfterToggleEventHandler) System.Delegate.Remove(this.AfterToggleEvent, value);
			}
		}
		#endregion
		#region OverrideIniziale
		/// <summary>
		/// le immagini vengono create a tempo di esecuzione
		/// </summary>
		/// <remarks>è molto più semplice che dover carica le immagini come risorse da capo
		/// dovrebbe anche migliorare le velocità riducendo le dimensioni delle DLL
		/// infine è possibile coloare di colori sempre diversi le immagini volendo</remarks>
		
		protected override void CreateStateImages()
		{
			Bitmap imgBitmap;
			Graphics objTheGraphics;
			Rectangle rectToDraw;
			
			// check if styles are supported
			
			System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer = null;
			
			if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported == true)
			{
				renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedNormal);
			}
			
			
			// Each image uses the list's ImageSize, so change ImageSize before this method runs or
			// the images will not match.
			rectToDraw = new Rectangle(0, 0, this.StateImageList.ImageSize.Width, this.StateImageList.ImageSize.Height);
			
			imgBitmap = new Bitmap(this.StateImageList.ImageSize.Width, this.StateImageList.ImageSize.Height);
			objTheGraphics = Graphics.FromImage(imgBitmap);
			
			// draw un-checked state
			
			if (renderer == null)
			{
				// render check box normally
				
				System.Windows.Forms.ControlPaint.DrawMixedCheckBox(objTheGraphics, rectToDraw, System.Windows.Forms.ButtonState.Normal);
			}
			else
			{
				// render check box using styles
				
				renderer.SetParameters(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedNormal);
				// Only the checkbox part is painted, with nothing else in the rectangle.
				// Transparent marks the background of each added image.
				renderer.DrawBackground(objTheGraphics, rectToDraw);
			}
			
			// One bitmap is reused for all four images. Images.Add stores a copy, so each later
			// drawing goes over the previous one. The fallback draw does not clear the bitmap
			// first.
			this.StateImageList.Images.Add(imgBitmap, System.Drawing.Color.Transparent);
			
			// draw checked state
			
			if (renderer == null)
			{
				// render check box normally
				
				System.Windows.Forms.ControlPaint.DrawMixedCheckBox(objTheGraphics, rectToDraw, System.Windows.Forms.ButtonState.Checked);
			}
			else
			{
				// render check box using styles
				
				renderer.SetParameters(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedNormal);
				renderer.DrawBackground(objTheGraphics, rectToDraw);
			}
			
			// The images are added in a fixed order: unchecked, checked, indeterminate, disabled.
			// The state index of each node depends on this order.
			this.StateImageList.Images.Add(imgBitmap, System.Drawing.Color.Transparent);
			
			// draw indeterminate state
			
			if (renderer == null)
			{
				// render check box normally
				System.Windows.Forms.ControlPaint.DrawMixedCheckBox(objTheGraphics, rectToDraw, System.Windows.Forms.ButtonState.Pushed);
			}
			else
			{
				// render check box using styles
				
				renderer.SetParameters(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.MixedNormal);
				renderer.DrawBackground(objTheGraphics, rectToDraw);
			}
			
			this.StateImageList.Images.Add(imgBitmap, System.Drawing.Color.Transparent);
			
			// draw disabled state
			if (renderer == null)
			{
				// render check box normally
				
				System.Windows.Forms.ControlPaint.DrawMixedCheckBox(objTheGraphics, rectToDraw, System.Windows.Forms.ButtonState.Inactive);
			}
			else
			{
				// render check box using styles
				
				renderer.SetParameters(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedDisabled);
				renderer.DrawBackground(objTheGraphics, rectToDraw);
			}
			
			// add to state image list
			
			this.StateImageList.Images.Add(imgBitmap, System.Drawing.Color.Transparent);
		}
		#endregion
		#region Funzioni Gestione Stato Padre\Figli
		/// <summary>
		/// set the tree node check box stated
		/// </summary>
		
		private void SetChildrenTreeNodeStateRecursively(TriStateTreeNode objTreeNode, System.Windows.Forms.CheckState eCheckBoxState)
		{
			if (objTreeNode != null)
			{
				
				// set tree node state
				var TempEnumerator = objTreeNode.Nodes.GetEnumerator();
				try
				{
					while (TempEnumerator.MoveNext())
					{
						// Every child must be a TriStateTreeNode. A plain TreeNode added here
						// throws InvalidCastException in the middle of the walk.
						TriStateTreeNode objChildTreeNode = (TriStateTreeNode) TempEnumerator.Current;
						
						// if childrens childs nodes = 0 then don't indeterminate
						// [N.d.r.]evita di mettere in condizione Indeterminate un Figlio
						if (objChildTreeNode.Nodes.Count == 0 & eCheckBoxState == System.Windows.Forms.CheckState.Indeterminate)
						{
							
							//for leaf,  do nothing
						}
						else
						{
							SetTreeNodeState(objChildTreeNode, eCheckBoxState);
							
							// call recursive for childs childs
							SetChildrenTreeNodeStateRecursively(objChildTreeNode, eCheckBoxState);
						}
					}
				}
				finally
				{
					if (TempEnumerator is System.IDisposable)
					{
						(TempEnumerator as System.IDisposable).Dispose();
					}
				}
			}
		}
		
		/// <summary>
		/// Setta il tree node
		/// </summary>
		
		private void SetParentTreeNodeStateRecursively(TriStateTreeNode objParentTreeNode)
		{
			// set tree node state
			
			if (objParentTreeNode != null)
			{
				// A node without a checkbox stops the upward walk. Ancestors above it are not
				// recomputed, even when they do show checkboxes.
				if (objParentTreeNode.ShowCheckBox)
				//Solo nodi con checkbox
				{
					//Tutti i figli
					bool blnChecked = true;
					//Nessuno
					bool blnNotChecked = true;
					var TempEnumerator = objParentTreeNode.Nodes.GetEnumerator();
					try
					{
						while (TempEnumerator.MoveNext())
						{
							TriStateTreeNode objChildTreeNode = (TriStateTreeNode) TempEnumerator.Current;
							
							System.Windows.Forms.CheckState switchExpr = objChildTreeNode.CheckState;
							switch (switchExpr)
							{
								case System.Windows.Forms.CheckState.Checked:
									
									blnNotChecked = false;
									
									break;
								case System.Windows.Forms.CheckState.Indeterminate:
									
									blnNotChecked = false;
									blnChecked = false;
									
									break;
								case System.Windows.Forms.CheckState.Unchecked:
									
									blnChecked = false;
									
									break;
							}
							
							// Once both flags are false, the result is already Indeterminate and
							// no later child can change it, so the scan stops early.
							if (!blnChecked & !blnNotChecked)
							{
								break;
							}
						}
					}
					finally
					{
						if (TempEnumerator is System.IDisposable)
						{
							(TempEnumerator as System.IDisposable).Dispose();
						}
					}
					
					// A parent with no children keeps both flags true, and the Checked branch
					// wins. An empty folder therefore becomes Checked whatever state it had
					// before.
					if (blnChecked)
					{
						SetTreeNodeState(objParentTreeNode, System.Windows.Forms.CheckState.Checked);
					}
					else if (blnNotChecked)
					{
						SetTreeNodeState(objParentTreeNode, System.Windows.Forms.CheckState.Unchecked);
					}
					else
					{
						SetTreeNodeState(objParentTreeNode, System.Windows.Forms.CheckState.Indeterminate);
					}
					
					// call recursive for parent's parent
					if (objParentTreeNode.Parent != null)
					{
						// The parent is recomputed before its own parent, so every level reads the
						// child states just written. Reversing the order would leave the higher
						// levels one step stale.
						SetParentTreeNodeStateRecursively((TriStateTreeNode) objParentTreeNode.Parent);
					}
				}
			}
		}
		#endregion
		#region Overrides
		/// <summary>
		/// get the tree node check box state
		/// </summary>
		
		public System.Windows.Forms.CheckState GetTreeNodeState(TriStateTreeNode objTreeNode)
		{
			if (!(objTreeNode == null) && objTreeNode.ShowCheckBox)
			{
				return objTreeNode.CheckState;
			}
			// A node with no checkbox reads as Unchecked. Toggling it therefore pushes Unchecked
			// to its children.
			return System.Windows.Forms.CheckState.Unchecked;
		}
		
		/// <summary>
		/// Set the tree node's state, it check or uncheked
		/// </summary>
		
		public void SetTreeNodeState(TriStateTreeNode objTreeNode, System.Windows.Forms.CheckState eCheckBoxState)
		{
			// A null node, or one without a checkbox, is silently ignored.
			if (!(objTreeNode == null) && objTreeNode.ShowCheckBox)
			{
				objTreeNode.CheckState = eCheckBoxState;
			}
		}
		#endregion
		#region Implements CustomStateTreeView
		/// <summary>
		/// stato da widdata
		/// </summary>
		
		public void ToggleTreeNodeState(TriStateTreeNode objTreeNode)
		{
			System.Windows.Forms.CheckState eTreeNodeState;
			
			// toggle tree node state
			
			eTreeNodeState = GetTreeNodeState(objTreeNode);
			
			//X evitare problemi in aggiornamento
			this.BeginUpdate();
			// The node's current state is pushed down as it stands; this method does not flip it.
			// Any flip is assumed to have happened earlier, for example in the base class or in
			// TriStateTreeNode.
			this.SetChildrenTreeNodeStateRecursively(objTreeNode, eTreeNodeState);
			// recursively set children checkbox state
			this.SetParentTreeNodeStateRecursively((TriStateTreeNode) objTreeNode.Parent);
			// recursively set parent tree nodes
			this.EndUpdate();
			// The event fires after EndUpdate, only once per toggle, and only with the clicked
			// node's name. Nodes changed by the upward or downward passes are not reported
			// individually.
			if (AfterToggleEvent != null)
			{
				// Name is distinct from Text. AddTreeNode sets only Text, so handlers receive
				// whatever Name the caller assigned, possibly an empty string.
				AfterToggleEvent(objTreeNode.Name);
			}
		}
		
		/// <summary>
		/// Toggle state of clicked node's checkbox 
		/// </summary>
		/// <remarks>This function is to Toggle state of clicked node's checkbox
		/// depending upon the clicked condition or position</remarks>
		
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			
			// The toggle runs only on a click on the checkbox image of a node.
			System.Windows.Forms.TreeViewHitTestInfo objHitTestInfo = this.HitTest(e.X, e.Y);
			
			if (objHitTestInfo.Node != null && objHitTestInfo.Location == System.Windows.Forms.TreeViewHitTestLocations.StateImage)
			{
				TriStateTreeNode objTreeNode = (TriStateTreeNode) objHitTestInfo.Node;
				
				this.ToggleTreeNodeState(objTreeNode);
			}
		}
		
		/// <summary>
		/// Toggle state of current node's checkbox 
		/// </summary>
		
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown(e);
			
			if (e.KeyCode == System.Windows.Forms.Keys.Space & this.SelectedNode != null)
			{
				TriStateTreeNode objTreeNode = (TriStateTreeNode) this.SelectedNode;
				
				this.ToggleTreeNodeState(objTreeNode);
			}
		}
		
		/// <summary>
		/// Check if the mouse is on a check box icon when click and to expand ans collapse tree node
		/// </summary>
		
		protected override void OnBeforeExpand(System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			//don't expand tree node if tree node clicked
			if (this.IsTreeNodeClicked())
			{
				// This cancels expansion when the mouse is over a checkbox image, so a click there
				// changes the state without opening the node.
				e.Cancel = true;
			}
			base.OnBeforeExpand(e);
		}
		
		/// <summary>
		/// Check if the mouse is on a check box icon when click and to expand ans collapse tree node
		/// </summary>
		
		protected override void OnBeforeCollapse(System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			//don't collapse tree node if tree node clicked
			if (this.IsTreeNodeClicked())
			{
				e.Cancel = true;
			}
		}
		
		/// <summary>
		/// Check is the user is clickng on the check image
		/// </summary>
		/// <remarks>If he is don't expand or collapse se node</remarks>
		
		private bool IsTreeNodeClicked()
		{
			bool isOnStateImage = false;
			
			try
			{
				System.Windows.Forms.TreeViewHitTestInfo objHitTestInfo = this.HitTest(this.PointToClient(System.Windows.Forms.Control.MousePosition).X, this.PointToClient(System.Windows.Forms.Control.MousePosition).Y);
				
				// Location is compared by its enum name as text, case-insensitively. Renaming or
				// comparing against TreeViewHitTestLocations.StateImage keeps the meaning only if
				// the name stays "StateImage".
				isOnStateImage = !(objHitTestInfo.Node == null) & Strings.StrComp(objHitTestInfo.Location.ToString(), "StateImage", Microsoft.VisualBasic.CompareMethod.Text) == 0;
			}
			catch (System.Exception ex)
			{
				// Any failure while hit-testing is treated as "not on the checkbox", so the expand
				// or collapse goes ahead.
				ProjectData.SetProjectError(ex);
				isOnStateImage = false;
				ProjectData.ClearProjectError();
			}
			
			return isOnStateImage;
		}
		
		/// <remarks>Aggiunge un  nodo all'Albero</remarks>
		
		public TriStateTreeNode AddTreeNode(System.Windows.Forms.TreeNodeCollection colNodes, string sNodeText, int iImageIndex, System.Windows.Forms.CheckState eCheckBoxState = System.Windows.Forms.CheckState.Unchecked)
		{
			TriStateTreeNode objNewTreeNode = new TriStateTreeNode(sNodeText);
			
			// add tree node
			
			objNewTreeNode.ImageIndex = iImageIndex;
			objNewTreeNode.SelectedImageIndex = iImageIndex;
			
			colNodes.Add(objNewTreeNode);
			
			// The node is added to the collection before its state is set. ShowCheckBox and
			// CheckState may depend on the node being attached to the tree. Parents are not
			// recomputed here.
			this.SetTreeNodeState(objNewTreeNode, eCheckBoxState);
			
			return objNewTreeNode;
		}
		#endregion
	}
}
