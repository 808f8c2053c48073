/*
 * A tree node whose header is a horizontal panel holding an icon image followed by a text block,
 * reached through IconSource and HeaderText. It adds bubbling Expanding and Collapsing routed
 * events, raised from the OnExpanded and OnCollapsed overrides just before the base handling.
 * Selection changes reapply the stored icon source. Helper checks look for a single placeholder
 * child and test whether the Tag string is a UNC-style path with exactly two backslashes or with
 * at least two leading ones.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace WpfControls
{
    public class TreeViewItemWithIcon : TreeViewItem
    {
        private Image _Icon;
        private ImageSource _IconSource;
        /// <summary>
        /// The setter updates the displayed image immediately; _Icon is created in the constructor,
        /// so setting this is valid at any time after construction.
        /// </summary>
        public ImageSource IconSource
        {
            get { return _IconSource;}
            set{
                _IconSource = value;
                _Icon.Source = _IconSource;
            }
        }
        private TextBlock _TextBlock;

        /// <summary>
        /// No separate field holds the header text; it reads and writes the text block directly.
        /// </summary>
        public string HeaderText
        {
            get { return _TextBlock.Text;}
            set{
                _TextBlock.Text = value;
            }
        }


        private string _FolderPathWithIpAddress = String.Empty;

        public string FolderPathWithIpAddress
        {
            get { return _FolderPathWithIpAddress; }
            set { _FolderPathWithIpAddress = value; }
        }

        public TreeViewItemWithIcon() : base()
        {
            //valore default corretto per il confronto di gestioen del click/doubleclick
            Setter setter = new Setter();
            setter.Property = Control.HorizontalContentAlignmentProperty;
            setter.Value = HorizontalAlignment.Stretch;
            Setter setter2 = new Setter();
            setter2.Property = Control.VerticalContentAlignmentProperty;
            setter2.Value = VerticalAlignment.Stretch;
            // Assigning Style directly means an implicit TreeViewItem style from resources no
            // longer applies to this item.
            Style stile = new Style(typeof(TreeViewItem));
            stile.Setters.Add(setter);
            stile.Setters.Add(setter2);
            this.Style = stile;
            

            StackPanel _Header = new StackPanel();
            _Header.Orientation = Orientation.Horizontal;
            this.Header = _Header;

            _Icon = new Image();
            _Icon.VerticalAlignment = VerticalAlignment.Center;
            _Icon.Margin = new Thickness(0,0,4,0);
            // _IconSource is still null at this point, so the image stays blank until IconSource
            // is set.
            _Icon.Source = _IconSource;

            _Header.Children.Add(_Icon);

            _TextBlock = new TextBlock();
            _TextBlock.VerticalAlignment = VerticalAlignment.Center;
            _Header.Children.Add(_TextBlock);

            _FolderPathWithIpAddress = String.Empty;
        }


        /// <summary>
        /// Bubble routing lets handlers attached to a parent item or the TreeView receive these
        /// events from any descendant node.
        /// </summary>
        public static readonly RoutedEvent CollapsingEvent = EventManager.RegisterRoutedEvent("Collapsing",RoutingStrategy.Bubble,typeof(RoutedEventHandler),typeof(TreeViewItemWithIcon));

        public event RoutedEventHandler Collapsing
        {
            add
            {
                AddHandler(CollapsingEvent,value);
            }
            remove
            {
                RemoveHandler(CollapsingEvent,value);
            }
        }

        public static readonly RoutedEvent ExpandingEvent = EventManager.RegisterRoutedEvent("Expanding",RoutingStrategy.Bubble,typeof(RoutedEventHandler),typeof(TreeViewItemWithIcon));

        public event RoutedEventHandler Expanding
        {
            add
            {
                AddHandler(ExpandingEvent,value);
            }
            remove
            {
                RemoveHandler(ExpandingEvent,value);
            }
        }
        /// <summary>
        /// Expanding is raised before base.OnExpanded, so its handlers run before the standard
        /// Expanded event; collapsing follows the same order.
        /// </summary>
        protected override void OnExpanded(RoutedEventArgs e)
        {
            OnExpanding(new RoutedEventArgs(TreeViewItemWithIcon.ExpandingEvent, this));
            base.OnExpanded(e);
        }

        protected override void OnCollapsed(RoutedEventArgs e)
        {
            OnCollapsing(new RoutedEventArgs(TreeViewItemWithIcon.CollapsingEvent, this));
            base.OnCollapsed(e);
        }

        protected virtual void OnCollapsing(RoutedEventArgs e)
        {
            this.RaiseEvent(e); 
        }

        protected virtual void OnExpanding(RoutedEventArgs e)
        {
            this.RaiseEvent(e); 
        }

        /// <summary>
        /// Both selection overrides reapply the same _IconSource after the base call, so the image
        /// doesn't change with selection.
        /// </summary>
        protected override void OnUnselected(RoutedEventArgs args)
        {
            base.OnUnselected(args);
            _Icon.Source = _IconSource;

        }

        protected override void OnSelected(RoutedEventArgs args)
        {
            base.OnSelected(args);
            _Icon.Source = _IconSource;
        }

        /// <summary>
        /// True only when there is exactly one child that is either not a TreeViewItemWithIcon or
        /// has empty header text. For example, a single node with HeaderText "" gives true, and two
        /// children give false.
        /// </summary>
        public bool HasDummyChildNode()
        {
            bool res = Items.Count == 1;
            if (res)
            {
                TreeViewItemWithIcon firstItem = Items[0] as TreeViewItemWithIcon;
                res = firstItem == null || String.IsNullOrEmpty(firstItem.HeaderText);
            }
            return res;
        }


        /// <summary>
        /// Tag must be non-null because ToString is called on it. For example, \\server has two
        /// backslashes at positions 0 and 1, so it gives true; \\server\share has three, so it
        /// gives false.
        /// </summary>
        public bool IsRootUnc()
        {
            bool res = !String.IsNullOrEmpty(Tag.ToString());
            if (res)
            {
                string nodeName = Tag.ToString();
                res = nodeName.Count(c => c == '\\') == 2 && nodeName[0] == '\\' && nodeName[1] == '\\';
            }
            return res;
        }

        /// <summary>
        /// Same test with at least two backslashes: \\server\share has three and gives true, while
        /// C:\data gives false because it doesn't start with two backslashes.
        /// </summary>
        public bool IsNetworkNode()
        {
            bool res = !String.IsNullOrEmpty(Tag.ToString());
            if (res)
            {
                string nodeName = Tag.ToString();
                res = nodeName.Count(c => c == '\\') >= 2 && nodeName[0] == '\\' && nodeName[1] == '\\';
            }
            return res;
        }
        
        
    }
}
