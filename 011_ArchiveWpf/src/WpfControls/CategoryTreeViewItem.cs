/*
 * Builds a tree node whose header is one horizontal row: an optional three-state checkbox, an
 * optional round "..." button and a borderless text box that holds the category name. The text box
 * stays read-only until RenameItem unlocks it. Enter or losing focus then offers the new name to
 * CategoryTreeViewItemRenamed, Escape restores the saved name, and each way out of editing goes
 * through UnfocusTextBox. Checkbox presses are first put to CategoryTreeViewItemCheckChanging,
 * which can block them, and finished toggles are reported through
 * CategoryTreeViewItemCheckChanged. Expanding and collapsing are also re-raised as bubbling routed
 * events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace WpfControls {
    public class CategoryTreeViewItem : System.Windows.Controls.TreeViewItem {
        /// <summary>
        /// Registered in the static constructor and raised through OnCollapsing and OnExpanding,
        /// just before the base Collapsed or Expanded handling runs.
        /// </summary>
        public static readonly System.Windows.RoutedEvent CollapsingEvent;
        public static readonly System.Windows.RoutedEvent ExpandingEvent;
        /// <summary>
        /// Selected fires on a press on the text box or a "..." click, and CheckChanged fires after
        /// the checkbox has toggled; Renamed and CheckChanging return a bool that this item acts
        /// on.
        /// </summary>
        public event CategoryTreeViewItem.NotifySelectedItemHandler CategoryTreeViewItemSelected;
        public event CategoryTreeViewItem.NotifySelectedItemHandler CategoryTreeViewItemCheckChanged;
        public event CategoryTreeViewItem.NotifyRenamedItemHandler CategoryTreeViewItemRenamed;
        public event CategoryTreeViewItem.NotifyCheckChangingItemHandler CategoryTreeViewItemCheckChanging;
        public long? CategoryID {
            get;
            set;
        }
        public long? ParentCategoryID {
            get;
            set;
        }
        /// <summary>
        /// Reads and writes the text box directly, so a value set while editing replaces what the
        /// user typed; it never updates the saved name that Escape restores.
        /// </summary>
        public string CategoryName {
            get {
                return this._TextBox.Text;
            }
            set {
                this._TextBox.Text = value;
            }
        }
        /// <summary>
        /// Null both when the checkbox reports no state and when the item was built without a
        /// checkbox; in the second case setting it has no effect.
        /// </summary>
        public bool? IsCheckedCategory {
            get {
                if (this._CheckBox != null) {
                    return this._CheckBox.IsCustomChecked;
                }
                return null;
            }
            set {
                if (this._CheckBox != null) {
                    this._CheckBox.IsCustomChecked = value;
                }
            }
        }
        public bool IsEditing {
            get {
                return !this._TextBox.IsReadOnly;
            }
        }
        private ButtonExtended _MoreButton;
        private System.Windows.Controls.TextBox _TextBox;
        private CustomThreeStateCheckBox _CheckBox;
        private System.Windows.ResourceDictionary _ResourceDictionary;
        /// <summary>
        /// Name to fall back on after Escape, an empty name or a refused rename; set by the
        /// constructor and again by each RenameItem call.
        /// </summary>
        private string _OldCategoryName = string.Empty;
        public CategoryTreeViewItem(long? categoryID, long? parentCategoryID, string categoryName, bool isCheckBoxVisible = true, bool isMoreButtonVisible = true) {
            // The shared dictionary is merged into this item's resources first so that the
            // RoundButtonTemplate lookup below can find it; if the key is absent, the "as" cast
            // leaves the button with no template.
            this._ResourceDictionary = new ResourceDictionary();
            this._ResourceDictionary.Source = new Uri("pack://application:,,,/ArchiveWpf;component/SharedResources.xaml", UriKind.Absolute);
            this.Resources.MergedDictionaries.Add(this._ResourceDictionary);
            ControlTemplate roundButtonTemplate = this.Resources["RoundButtonTemplate"] as ControlTemplate;
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            this.Header = sp;
            // Children are added as checkbox, button, then text box, which fixes their
            // left-to-right order; without a checkbox the field stays null, which
            // IsCheckedCategory and UnfocusTextBox allow for.
            if (isCheckBoxVisible) {
                this._CheckBox = new CustomThreeStateCheckBox();
                this._CheckBox.Margin = new Thickness(0, 3, 4, 0);
                this._CheckBox.PreviewMouseDown += CheckBox_PreviewMouseDown;
                this._CheckBox.StateChangedAfterToggle += CheckBox_StateChangedAfterToggle;
                sp.Children.Add(this._CheckBox);
            }
            if (isMoreButtonVisible) {
                this._MoreButton = new ButtonExtended();
                this._MoreButton.Background = Brushes.Black;
                this._MoreButton.Width = 16;
                this._MoreButton.Height = 16;
                this._MoreButton.HorizontalAlignment = HorizontalAlignment.Left;
                this._MoreButton.VerticalAlignment = VerticalAlignment.Center;
                this._MoreButton.Template = roundButtonTemplate;
                this._MoreButton.Content = "...";
                this._MoreButton.Click += MoreButton_Click;
                sp.Children.Add(this._MoreButton);
            }
            this._TextBox = new System.Windows.Controls.TextBox();
            this._TextBox.VerticalAlignment = VerticalAlignment.Center;
            this._TextBox.IsReadOnly = true;
            this._TextBox.PreviewMouseDown += TextBox_PreviewMouseDown;
            this._TextBox.KeyDown += TextBox_KeyDown;
            this._TextBox.LostFocus += TextBox_LostFocus;
            this._TextBox.BorderThickness = new Thickness(0);
            this._TextBox.Text = categoryName;
            sp.Children.Add(this._TextBox);
            this.CategoryID = categoryID;
            this.ParentCategoryID = parentCategoryID;
            // Taken after the text is assigned, so Escape before any rename restores the starting
            // name.
            this._OldCategoryName = this.CategoryName;
        }
        public CategoryTreeViewItem(bool isCheckBoxVisible = true) : this(default(long?), default(long?), string.Empty, isCheckBoxVisible, true) {
        }

        static CategoryTreeViewItem() {
            CategoryTreeViewItem.CollapsingEvent = System.Windows.EventManager.RegisterRoutedEvent("Collapsing", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CategoryTreeViewItem));
            CategoryTreeViewItem.ExpandingEvent = System.Windows.EventManager.RegisterRoutedEvent("Expanding", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CategoryTreeViewItem));
        }
        public event RoutedEventHandler Collapsing {
            add {
                this.AddHandler(CategoryTreeViewItem.CollapsingEvent, value);
            }
            remove {
                this.RemoveHandler(CategoryTreeViewItem.CollapsingEvent, value);
            }
        }
        public event RoutedEventHandler Expanding {
            add {
                this.AddHandler(CategoryTreeViewItem.ExpandingEvent, value);
            }
            remove {
                this.RemoveHandler(CategoryTreeViewItem.ExpandingEvent, value);
            }
        }
        /// <summary>
        /// RaiseEvent sends Expanding up through the ancestors before the base handling runs.
        /// </summary>
        protected override void OnExpanded(RoutedEventArgs e) {
            this.OnExpanding(new RoutedEventArgs(CategoryTreeViewItem.ExpandingEvent, this));
            base.OnExpanded(e);
        }
        protected override void OnCollapsed(RoutedEventArgs e) {
            this.OnCollapsing(new RoutedEventArgs(CategoryTreeViewItem.CollapsingEvent, this));
            base.OnCollapsed(e);
        }
        protected virtual void OnCollapsing(RoutedEventArgs e) {
            this.RaiseEvent(e);
        }
        protected virtual void OnExpanding(RoutedEventArgs e) {
            this.RaiseEvent(e);
        }
        protected override void OnUnselected(RoutedEventArgs args) {
            base.OnUnselected(args);
        }
        protected override void OnSelected(RoutedEventArgs args) {
            base.OnSelected(args);
        }
        /// <summary>
        /// When a CheckChanging handler returns false, the press is marked handled here in the
        /// tunnelling phase, so it does not go on as an ordinary press on the checkbox; with no
        /// handler attached, every press goes through.
        /// </summary>
        private void CheckBox_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            if (this.CategoryTreeViewItemCheckChanging != null) {
                bool isCancelTheChanging = this.CategoryTreeViewItemCheckChanging(this);
                if (isCancelTheChanging == false) {
                    e.Handled = true;
                }
            }
        }
        private void CheckBox_StateChangedAfterToggle() {
            if (this.CategoryTreeViewItemCheckChanged != null) {
                this.CategoryTreeViewItemCheckChanged(this);
            }
        }
        /// <summary>
        /// Selection is set and reported only when a Selected listener is attached; a press on the
        /// text box follows the same rule.
        /// </summary>
        private void MoreButton_Click(object sender, RoutedEventArgs e) {
            if (this.CategoryTreeViewItemSelected != null) {
                this.IsSelected = true;
                this.CategoryTreeViewItemSelected(this);
            }
        }
        private void TextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            if (this.CategoryTreeViewItemSelected != null) {
                this.IsSelected = true;
                this.CategoryTreeViewItemSelected(this);
            }
        }
        /// <summary>
        /// Keys are ignored while read-only. Enter with an empty name does nothing, so editing goes
        /// on until a name is typed or Escape is pressed; Enter with an unchanged name leaves edit
        /// mode without notifying.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e) {
            if (this._TextBox.IsReadOnly) {
                return;
            }
            if (e.Key == Key.Return) {
                string newCategoryName = this.CategoryName;
                if (!string.IsNullOrEmpty(newCategoryName)) {
                    if (this.CategoryTreeViewItemRenamed != null && string.Compare(newCategoryName, this._OldCategoryName) != 0) {
                        this.CategoryTreeViewItemRenamed(this, newCategoryName);
                    }
                    this.UnfocusTextBox();
                }
            }
            else {
                if (e.Key == Key.Escape) {
                    this.CategoryName = this._OldCategoryName;
                    this.UnfocusTextBox();
                }
            }
        }
        /// <summary>
        /// UnfocusTextBox makes the box read-only before it moves focus, so after Enter or Escape
        /// this handler finds it read-only and does not notify a second time. Here a false answer
        /// from the Renamed handler puts the old name back, and an empty name is always reverted.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e) {
            if (this._TextBox.IsReadOnly == false) {
                string newCategoryName = this.CategoryName;
                if (!string.IsNullOrEmpty(newCategoryName)) {
                    if (this.CategoryTreeViewItemRenamed != null && string.Compare(newCategoryName, this._OldCategoryName) != 0) {
                        bool isChangeAllow = this.CategoryTreeViewItemRenamed(this, newCategoryName);
                        if (isChangeAllow == false) {
                            this.CategoryName = this._OldCategoryName;
                        }
                    }
                    this.UnfocusTextBox();
                }
                else {
                    this.CategoryName = this._OldCategoryName;
                    this.UnfocusTextBox();
                }
            }
        }
        public void HighlightTextBox(Brush brushColor) {
            this._TextBox.Background = brushColor;
        }
        /// <summary>
        /// Acts only when not already editing, so a repeated call mid-edit does not overwrite the
        /// saved name with half-typed text; SelectAll lets the first keystroke replace the whole
        /// name.
        /// </summary>
        public void RenameItem() {
            if (this._TextBox.IsReadOnly == true) {
                this._OldCategoryName = this.CategoryName;
                this._TextBox.IsReadOnly = false;
                this._TextBox.Focus();
                this._TextBox.SelectAll();
            }
        }
        /// <summary>
        /// Depth-first: returns true when no node at any depth below reads true, with null and
        /// false both counting as clear, and stops at the first checked node. An item with no
        /// children returns true. Every entry in Items must be a CategoryTreeViewItem, or the
        /// foreach cast throws.
        /// </summary>
        public bool IsUnselectedAllItems() {
            bool isAllUnchecked = true;
            foreach (CategoryTreeViewItem item in this.Items) {
                isAllUnchecked = (item.IsCheckedCategory == false || item.IsCheckedCategory == null);
                if (isAllUnchecked == true) {
                    isAllUnchecked = item.IsUnselectedAllItems();
                }
                if (isAllUnchecked == false) {
                    break;
                }
            }
            return isAllUnchecked;
        }
        /// <summary>
        /// Same walk, but previewCategoryItem is read the other way: it counts as clear only when
        /// it reads true, while every other node counts as clear when false or null. Example:
        /// children A (true, the preview) and B (false) with no grandchildren give true; if A were
        /// false, the result would be false.
        /// </summary>
        public bool IsUnselectedAllItems(CategoryTreeViewItem previewCategoryItem) {
            bool isAllUnchecked = true;
            foreach (CategoryTreeViewItem item in this.Items) {
                if (item == previewCategoryItem) {
                    isAllUnchecked = item.IsCheckedCategory == true;
                }
                else {
                    isAllUnchecked = (item.IsCheckedCategory == null || item.IsCheckedCategory == false);
                }
                if (isAllUnchecked == true) {
                    isAllUnchecked = item.IsUnselectedAllItems(previewCategoryItem);
                }
                if (isAllUnchecked == false) {
                    break;
                }
            }
            return isAllUnchecked;
        }
        /// <summary>
        /// Read-only is set first so that LostFocus ignores the focus moves below; focus goes to
        /// the checkbox, if there is one, and back to the text box.
        /// </summary>
        private void UnfocusTextBox() {
            this._TextBox.IsReadOnly = true;
            if (this._CheckBox != null) {
                this._CheckBox.Focus();
            }
            this._TextBox.Focus();
        }
        public delegate void NotifySelectedItemHandler(CategoryTreeViewItem categoryItem);
        /// <summary>
        /// TextBox_LostFocus acts on the result: false puts the old name back.
        /// </summary>
        public delegate bool NotifyRenamedItemHandler(CategoryTreeViewItem categoryItem, string newCategoryName);
        /// <summary>
        /// Returning false blocks the checkbox press in CheckBox_PreviewMouseDown.
        /// </summary>
        public delegate bool NotifyCheckChangingItemHandler(CategoryTreeViewItem previewCategoryItem);
    }
}
