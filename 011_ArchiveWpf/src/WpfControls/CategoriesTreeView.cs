/*
 * Shows a category hierarchy from a SQL Server or MySQL database as a WPF tree with three-state
 * checkboxes. It is used to pick search categories when _FileID is -1, or to show one file's
 * categories otherwise. LoadCategoriesFromSource must run first: it records the source, builds
 * fixed roots with IDs -1 and 0, and nests database rows under the second. LoadSearchCategories
 * and LoadFileCategories then only reset check states, and the check handlers push states to
 * descendants and ancestors while updating _SearchCategoriesIDList. A shared context menu adds,
 * renames, removes and expands categories; each database call exists once per server type and
 * reports failure as false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

using Archive_SelriRa;
using MySql.Data.MySqlClient;

namespace WpfControls
{
    /// <summary>
    /// CategoriesTreeView: Display the categories tree
    /// </summary>
    public class CategoriesTreeView : TreeView
    {
        #region Delegates

        /// <summary>
        /// Signature of CategoryCheckChanged: the category ID and its new definite check state.
        /// CategoryTreeViewItemCheckChanged invokes it and does not read the bool that subscribers
        /// return.
        /// </summary>
        public delegate bool NotifyCategoryCheckChangedHandler(long categoryID, bool isChecked);

        #endregion

        #region Constants

        /// <summary>
        /// A category cannot be renamed to this text: CategoryTreeViewItemRenamed compares with
        /// case ignored, so any differently cased spelling of it is refused as well.
        /// </summary>
        public const string MAINKEYS_NAME = "_ArchiveKeys_";

        #endregion

        #region Fields

        /// <summary>
        /// Credentials of the loaded source, assigned only in LoadCategoriesFromSource when a
        /// non-null server is passed and the source differs from the current one. Every database
        /// method reads its ServerType and connection string; while it is still null those reads
        /// throw, and the calling code's catch blocks (or the explicit null check in
        /// addMenuItem_Click and LoadFileCategories) turn that into failure.
        /// </summary>
        private ServerCredentials _Server;
        /// <summary>
        /// Database description taken from _Server when the source was loaded. Comparing it with ==
        /// decides whether a later load counts as the same source, and its DatabaseName is passed
        /// to GetConnectionString by every query in this class.
        /// </summary>
        private DatabaseInfo _DatabaseInfo;
        /// <summary>
        /// Built over this control's Resources; it supplies the menu headers, both root labels and
        /// the remove-error text, each looked up by resource key.
        /// </summary>
        private BellarioMultiLanguages.LanguageManager _LanguageManager;
        /// <summary>
        /// First root, category ID -1. Its label is swapped between the all-files text in search
        /// mode and the no-categories text in file mode. Checked means that no category is selected
        /// for search, or that the loaded file has no category rows.
        /// </summary>
        private CategoryTreeViewItem tvwAllFiles_NoCategories;
        /// <summary>
        /// Second root, category ID 0, holding every database category. Only the selection handler
        /// is attached to it, so no check-changing or check-changed handler of this class runs for
        /// it; its check state is otherwise set by the walks that update ancestors.
        /// </summary>
        private CategoryTreeViewItem tvwAllCategories;
        /// <summary>
        /// One context menu shared by every item; CategoryTreeViewItemSelected re-targets it at the
        /// selected item and shows or collapses entries before opening it.
        /// </summary>
        private ContextMenu _EditItemMenu;
        private MenuItem _AddMenuItem;
        private MenuItem _RenameMenuItem;
        private MenuItem _RemoveMenuItem;
        private MenuItem _ExpandAllMenuItem;
        /// <summary>
        /// Category IDs chosen for search. Every add path in this class checks FindIndex first, so
        /// it never adds an ID already present, and each removal takes out that single entry. The
        /// list is cleared when a different source is loaded and otherwise survives reloads.
        /// </summary>
        private List<long> _SearchCategoriesIDList;
        /// <summary>
        /// -1 puts the control in search mode, where check changes also maintain
        /// _SearchCategoriesIDList; any other value is the file whose links the add and delete
        /// methods write. LoadFileCategories sets it; LoadCategoriesFromSource and
        /// LoadSearchCategories reset it to -1.
        /// </summary>
        private long _FileID = -1;

        #endregion

        #region CategoriesTreeView_Events

        /// <summary>
        /// Raised after an item's check state changes, with its ID and new state. Indeterminate
        /// states are not reported, and the propagation walks detach the handlers before assigning,
        /// so states they set are not reported either.
        /// </summary>
        public event NotifyCategoryCheckChangedHandler CategoryCheckChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Setting this directly changes the mode and the file written by AddFileCategory and the
        /// delete methods, without reloading any check state.
        /// </summary>
        public long FileID
        {
            get { return _FileID; }
            set { _FileID = value; }
        }

        /// <summary>
        /// The setter swaps the list object itself; the checkboxes follow it after the next
        /// LoadSearchCategories, or after LoadCategoriesFromSource when the source is unchanged (a
        /// changed source clears the new list).
        /// </summary>
        public List<long> SearchCategoriesIDList
        {
            get { return _SearchCategoriesIDList; }
            set { _SearchCategoriesIDList = value; }
        }

        #endregion

        #region CategoriesTreeView_Constructors

        /// <summary>
        /// CategoriesTreeView Constructor
        /// </summary>
        public CategoriesTreeView()
        {
            // No source yet: database work attempted before LoadCategoriesFromSource reports
            // failure rather than querying.
            _Server = null;
            _DatabaseInfo = null;

            // Created before the menu items because their headers are looked up through it.
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);
            _FileID = -1;

            _SearchCategoriesIDList = new List<long>();

            // Generate the ContextMenu
            _EditItemMenu = new ContextMenu();
            // The four entries are built once; afterwards only their visibility changes with the
            // selected item, never the menu's membership.
            _AddMenuItem = new MenuItem();
            _AddMenuItem.Header = _LanguageManager.GetStringResource("CategoriesTreeView_AddCategory");
            _AddMenuItem.Click += new System.Windows.RoutedEventHandler(addMenuItem_Click);
            _EditItemMenu.Items.Add(_AddMenuItem);

            _RenameMenuItem = new MenuItem();
            _RenameMenuItem.Header = _LanguageManager.GetStringResource("CategoriesTreeView_RenameCategory");
            _RenameMenuItem.Click += new System.Windows.RoutedEventHandler(renameMenuItem_Click);
            _EditItemMenu.Items.Add(_RenameMenuItem);

            _RemoveMenuItem = new MenuItem();
            _RemoveMenuItem.Header = _LanguageManager.GetStringResource("CategoriesTreeView_DeleteCategory");
            _RemoveMenuItem.Click += new System.Windows.RoutedEventHandler(removeMenuItem_Click);
            _EditItemMenu.Items.Add(_RemoveMenuItem);

            _ExpandAllMenuItem = new MenuItem();
            _ExpandAllMenuItem.Header = _LanguageManager.GetStringResource("CategoriesTreeView_ExpandAll");
            _ExpandAllMenuItem.Click += new System.Windows.RoutedEventHandler(expandAllMenuItem_Click);
            _EditItemMenu.Items.Add(_ExpandAllMenuItem);
        }

        #endregion

        #region Load_CategoriesTreeView_Methods

        /// <summary>
        /// LoadCategoriesFromSource: Get the categories from the source db
        /// </summary>
        /// <param name="svr">Server connection and credentials</param>
        /// <returns>
        /// Return true if categories are successfully loaded at the end of this load,
        /// otherwise return false
        /// </returns>
        public bool LoadCategoriesFromSource(ServerCredentials svr)
        {
            // The source counts as unchanged only when the same credentials are passed again and
            // GetCurrentDatabaseInfo returns a value equal (by ==) to the one stored earlier. A
            // null svr never counts as the same source.
            bool isSameSource = svr == _Server && svr != null;
            if (isSameSource)
            {
                DatabaseInfo databaseInfo = svr.GetCurrentDatabaseInfo();
                isSameSource = databaseInfo == _DatabaseInfo && databaseInfo != null;
            }

            // Search selections are kept only across a reload of the same source; switching
            // sources empties the list before any item reads it below.
            if (!isSameSource)
                _SearchCategoriesIDList.Clear();

            // For the same source, the stored server and database info are reused without asking
            // the server again. A null svr leaves the previous _Server in place but skips the
            // database read, so only the two roots are built and false is returned.
            bool isValidToAddDB = svr != null;
            if (isValidToAddDB && !isSameSource)
            {
                _Server = svr;
                _DatabaseInfo = _Server.GetCurrentDatabaseInfo();
                isValidToAddDB = _DatabaseInfo != null;
            }

            // Every reload rebuilds the tree from scratch, dropping the previous items with their
            // handlers, and returns to search mode.
            this.Items.Clear();
            _FileID = -1;

            // -1 marks the all-files root; AddFileCategory treats this ID as the request to delete
            // all of the current file's category links.
            long? categoryID = -1;
            long? parentID = null;
            string categoryName = _LanguageManager.GetStringResource("CategoriesTreeView_AllFiles");
            tvwAllFiles_NoCategories = new CategoryTreeViewItem(categoryID, parentID, categoryName, true, false);
            // Checked exactly when no search category is selected, for example after a source
            // change emptied the list.
            tvwAllFiles_NoCategories.IsCheckedCategory = _SearchCategoriesIDList.Count == 0;
            // This root receives selection and both check handlers, but no rename handler, so it
            // cannot be renamed through CategoryTreeViewItemRenamed.
            tvwAllFiles_NoCategories.CategoryTreeViewItemSelected += new CategoryTreeViewItem.NotifySelectedItemHandler(CategoryTreeViewItemSelected);
            tvwAllFiles_NoCategories.CategoryTreeViewItemCheckChanging += new CategoryTreeViewItem.NotifyCheckChangingItemHandler(CategoryTreeViewItemCheckChanging);
            tvwAllFiles_NoCategories.CategoryTreeViewItemCheckChanged += new CategoryTreeViewItem.NotifySelectedItemHandler(CategoryTreeViewItemCheckChanged);
            tvwAllFiles_NoCategories.IsExpanded = true;
            this.Items.Add(tvwAllFiles_NoCategories);

            // 0 marks the all-categories root; a category added under it through the menu is
            // stored with ParentID 0.
            categoryID = 0;
            parentID = null;
            categoryName = _LanguageManager.GetStringResource("CategoriesTreeView_AllCategories");
            tvwAllCategories = new CategoryTreeViewItem(categoryID, parentID, categoryName, false, true);
            // Starts unchecked whatever _SearchCategoriesIDList holds; LoadSearchCategories later
            // sets it indeterminate when a category beneath it is selected.
            tvwAllCategories.IsCheckedCategory = false;
            tvwAllCategories.CategoryTreeViewItemSelected += new CategoryTreeViewItem.NotifySelectedItemHandler(CategoryTreeViewItemSelected);
            tvwAllCategories.IsExpanded = true;
            this.Items.Add(tvwAllCategories);

            // Starts as an empty table so the path without a database still reaches the row loop,
            // which then runs zero times.
            DataTable dataTable = new System.Data.DataTable();
            if(isValidToAddDB)
            {
                // Sql Server or MySql
                try
                {
                    // An unknown server type is not an exception here; it only marks the load as
                    // failed, leaving the two roots.
                    if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                    {
                        dataTable = LoadSqlServerCategoriesFromSource();
                        // The loader returns null on any failure, which becomes a false result
                        // here while the tree still gets its roots.
                        isValidToAddDB = dataTable != null;
                    }
                    else if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    {
                        dataTable = LoadMySqlCategoriesFromSource();
                        isValidToAddDB = dataTable != null;
                    }
                    else
                    {
                        isValidToAddDB = false;
                    }
                }
                // Catch ALL exceptions
                catch (Exception ex)
                {
                    // No database
                    isValidToAddDB = false;
                }
            }

            if (dataTable == null)
                dataTable = new System.Data.DataTable();

            // Maps each created item by ID so later rows can find their parent. A parent is found
            // only if its row was read earlier. A repeated CategoryID makes Dictionary.Add throw
            // ArgumentException, which no catch in this method handles, so it reaches the caller.
            Dictionary<long, CategoryTreeViewItem> categoryItemsDictionary = new Dictionary<long, CategoryTreeViewItem>();
            // When the loads fail, dataTable is an empty table, so the loop
            // runs zero times and only the two fixed roots remain.
            foreach (DataRow row in dataTable.Rows)
            {
                long newID = -1;
                // Rows whose CategoryID text does not parse as a long are skipped entirely, with
                // no item created.
                if (long.TryParse(row["CategoryID"].ToString(), out newID))
                {
                    categoryID = newID;

                    newID = -1;
                    // A NULL ParentID reads back as DBNull, whose text is empty, so parsing fails
                    // and the parent becomes null. A ParentID of 0 parses, but 0 is never a
                    // dictionary key, so both cases end up under tvwAllCategories.
                    if (long.TryParse(row["ParentID"].ToString(), out newID))
                        parentID = newID;
                    else
                        parentID = null;

                    // A NULL name becomes an empty string through DBNull's ToString.
                    categoryName = row["CategoryName"].ToString();
                    // Database categories get all four handlers, including rename, unlike the two
                    // roots.
                    CategoryTreeViewItem currentItem = new CategoryTreeViewItem(categoryID, parentID, categoryName, true, true);
                    // Checked when the ID is in the search list; this pass sets each item from the
                    // list alone, and ancestor states are not adjusted until
                    // SetChildCategoryItemsCheckState runs in LoadSearchCategories.
                    currentItem.IsCheckedCategory = _SearchCategoriesIDList.FindIndex(item => item == categoryID.Value) != -1;
                    currentItem.CategoryTreeViewItemSelected += new CategoryTreeViewItem.NotifySelectedItemHandler(CategoryTreeViewItemSelected);
                    currentItem.CategoryTreeViewItemRenamed += new CategoryTreeViewItem.NotifyRenamedItemHandler(CategoryTreeViewItemRenamed);
                    currentItem.CategoryTreeViewItemCheckChanging += new CategoryTreeViewItem.NotifyCheckChangingItemHandler(CategoryTreeViewItemCheckChanging);
                    currentItem.CategoryTreeViewItemCheckChanged += new CategoryTreeViewItem.NotifySelectedItemHandler(CategoryTreeViewItemCheckChanged);
                    // Loaded categories start collapsed; only the two roots open.
                    currentItem.IsExpanded = false;
                    categoryItemsDictionary.Add(categoryID.Value, currentItem);

                    // Example: rows (5, parent null) then (7, parent 5) nest 7 under 5. In the
                    // order (7, 5), item 7 finds no key 5 yet and goes under tvwAllCategories, and
                    // 5 joins it there as a sibling.
                    if (parentID.HasValue && categoryItemsDictionary.ContainsKey(parentID.Value))
                    {
                        categoryItemsDictionary[parentID.Value].Items.Add(currentItem);
                    }
                    else
                    {
                        tvwAllCategories.Items.Add(currentItem);
                    }
                }
            }

            // sorting category by categoryName
            tvwAllCategories.Items.SortDescriptions.Clear();
            // The SortDescription orders only this root's own item view by each item's
            // CategoryName, so top-level categories appear alphabetically while deeper levels keep
            // table order; addMenuItem_Click picks an alphabetical slot itself when inserting.
            tvwAllCategories.Items.SortDescriptions.Add(new SortDescription("CategoryName", ListSortDirection.Ascending));

            // False still leaves a usable tree holding the two roots; true requires a non-null
            // table from a known server type.
            return isValidToAddDB;
        }

        /// <summary>
        /// LoadSearchCategories: Set the categories items checked state
        /// </summary>
        /// <returns>
        /// Return true
        /// </returns>
        public bool LoadSearchCategories()
        {
            // Always returns true; the value carries no information about the checkboxes.
            bool isValidCategories = true;

            // Back to search mode, so later check changes update _SearchCategoriesIDList again.
            _FileID = -1;

            string categoryName = _LanguageManager.GetStringResource("CategoriesTreeView_AllFiles");
            // The label is reset because LoadFileCategories swaps it for the no-categories text.
            tvwAllFiles_NoCategories.CategoryName = categoryName;
            // Checked exactly when the search list is empty.
            tvwAllFiles_NoCategories.IsCheckedCategory = _SearchCategoriesIDList.Count == 0;
            // Re-derives every category's state from the list, including the indeterminate state
            // of ancestors above selected categories.
            SetChildCategoryItemsCheckState(tvwAllCategories);

            return isValidCategories;
        }

        /// <summary>
        /// LoadFileCategories: Get the file categories from source db
        /// </summary>
        /// <param name="fileID">the id of file</param>
        /// <returns>
        /// Return true if file categories are successfully created at the end of this load,
        /// otherwise return false
        /// </returns>
        public bool LoadFileCategories(long fileID)
        {
            bool isValidCategories = true;
            // The file ID is stored before any query, so later add and delete calls target this
            // file even when loading fails.
            _FileID = fileID;

            DataTable dataTable = new System.Data.DataTable();
            // Without a loaded source no query is tried and false is returned, with the checkboxes
            // still reset below.
            isValidCategories = _Server != null && _DatabaseInfo != null;
            if (isValidCategories)
            {
                // Sql Server
                try
                {
                    // Same dispatch as the source load; the file's link rows are read from the
                    // stored database.
                    if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                    {
                        dataTable = LoadSqlServerFileCategories(fileID);
                        isValidCategories = dataTable != null;
                    }
                    // Mysql
                    else if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    {
                        dataTable = LoadMySqlFileCategories(fileID);
                        isValidCategories = dataTable != null;
                    }
                    else
                    {
                        isValidCategories = false;
                    }
                }
                // Catch ALL exceptions
                catch (Exception ex)
                {
                    isValidCategories = false;
                }
            }

            // The empty table needs the CategoryID column that SetChildCategoryItemsCheckState
            // selects on, or Select throws for every category in the tree.
            if (dataTable == null)
            {
                dataTable = new System.Data.DataTable();
                dataTable.Columns.Add("CategoryID", typeof(long));
            }

            // Switches the first root to its file-mode label.
            string categoryName = _LanguageManager.GetStringResource("CategoriesTreeView_NoCategories");
            tvwAllFiles_NoCategories.CategoryName = categoryName;
            // Checked exactly when the file has no category rows; after a failed load the table is
            // empty, so this root shows as checked.
            tvwAllFiles_NoCategories.IsCheckedCategory = dataTable.Rows.Count == 0;
            // Each category is checked when a row with its ID exists; ancestors of checked
            // categories end up indeterminate, even ancestors that are linked themselves.
            SetChildCategoryItemsCheckState(dataTable, tvwAllCategories);

            return isValidCategories;
        }

        /// <summary>
        /// AddFileCategory: Set the database category information for file when the file category checked changed
        /// </summary>
        /// <param name="categoryID">The id of checked or unchecked category</param>
        /// <returns>
        /// Return true if the file category is changed successfully,
        /// otherwise return false
        /// </returns>
        public bool AddFileCategory(long categoryID)
        {
            bool isValidCategories = true;

            // -1, the first root's ID, deletes every category link of the current file instead of
            // inserting one.
            if (categoryID == -1)
            {
                isValidCategories = DeleteAllFileCategories();
            }
            else
            {
                // Sql Server or MySql
                try
                {
                    // A missing source makes this ServerType read throw, and the catch below turns
                    // that into false.
                    if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                    {
                        // The provider method reads _FileID, so the link is written for whichever
                        // file ID was stored last.
                        isValidCategories = AddSqlServerFileCategory(categoryID);
                    }
                    else if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    {
                        isValidCategories = AddMySqlFileCategory(categoryID);
                    }
                    else
                    {
                        isValidCategories = false;
                    }
                }
                // Catch ALL exceptions
                catch (Exception ex)
                {
                    isValidCategories = false;
                }
            }

            return isValidCategories;
        }

        /// <summary>
        /// DeleteFileCategory: Delete the file category
        /// </summary>
        /// <param name="categoryID">The id of checked or unchecked category</param>
        /// <returns>
        /// Return true if the file category is deleted successfully,
        /// otherwise return false
        /// </returns>
        public bool DeleteFileCategory(long categoryID)
        {
            // Removes only the link between _FileID and categoryID; with no source loaded the
            // ServerType read throws and false is returned.
            bool isValidCategories = true;

            // Sql Server or MySql
            try
            {
                if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                {
                    isValidCategories = DeleteSqlServerFileCategory(categoryID);
                }
                else if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                {
                    isValidCategories = DeleteMySqlFileCategory(categoryID);
                }
                else
                {
                    isValidCategories = false;
                }
            }
            // Catch ALL exceptions
            catch (Exception ex)
            {
                isValidCategories = false;
            }

            return isValidCategories;
        }

        /// <summary>
        /// DeleteAllFileCategories: Delete all file categories
        /// </summary>
        /// <returns>
        /// Return true if the all categories of file are deleted successfully,
        /// otherwise return false
        /// </returns>
        public bool DeleteAllFileCategories()
        {
            // Removes every link row of _FileID, the same action AddFileCategory takes for ID -1.
            bool isValidCategories = true;

            // Sql Server or MySql
            try
            {
                if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                {
                    isValidCategories = DeleteSqlServerAllFileCategories();
                }
                else if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                {
                    isValidCategories = DeleteMySqlAllFileCategories();
                }
                else
                {
                    isValidCategories = false;
                }
            }
            // Catch ALL exceptions
            catch (Exception ex)
            {
                isValidCategories = false;
            }

            return isValidCategories;
        }

        #endregion

        #region Set_CategoriesTreeView_Item_Methods

        /// <summary>
        /// SetStateAllParentItems: Recursive setting checked state for all parent items
        /// </summary>
        /// <param name="categoryItem">Current category tree view item</param>
        /// <param name="newState">New checked state</param>
        /// <param name="isComparingCurrentCategoryItem">true, if compare checked state between parent item and current childcategory item, otherwise false</param>
        private void SetStateAllParentItems(CategoryTreeViewItem categoryItem, bool? newState, bool isComparingCurrentCategoryItem)
        {
            // Roots have the TreeView as Parent, so the climb ends after updating
            // tvwAllCategories.
            if (!(categoryItem.Parent is CategoryTreeViewItem))
                return;

            CategoryTreeViewItem currentItem = (CategoryTreeViewItem)categoryItem.Parent;
            if (currentItem != null)
            {
                // Handlers are detached around the assignment so this programmatic change does not
                // re-enter the check handlers or raise CategoryCheckChanged for the ancestor.
                currentItem.CategoryTreeViewItemCheckChanging -= CategoryTreeViewItemCheckChanging;
                currentItem.CategoryTreeViewItemCheckChanged -= CategoryTreeViewItemCheckChanged;

                // Unchecking: the parent becomes false only if none of its other children is
                // checked or indeterminate, else null. On the first level
                // isComparingCurrentCategoryItem is false, so the clicked item is skipped, because
                // this runs from the check-changing handler while that item still holds its old
                // state.
                bool isUncheckedCategoryItem = newState.HasValue && !newState.Value;
                if (isUncheckedCategoryItem)
                {
                    bool isValidate = true;
                    foreach (CategoryTreeViewItem currentSubItem in currentItem.Items)
                    {
                        // Example: unchecking C under P whose sibling D is checked leaves P null;
                        // one level up P itself is compared and, being null, keeps the grandparent
                        // null too.
                        if ((currentSubItem != categoryItem || isComparingCurrentCategoryItem) && (currentSubItem.IsCheckedCategory == null || currentSubItem.IsCheckedCategory.Value))
                        {
                            isValidate = false;
                            break;
                        }
                    }
                    
                    if (isValidate)
                    {
                        currentItem.IsCheckedCategory = false;
                    }
                    else
                    {
                        currentItem.IsCheckedCategory = null;
                    }
                }
                else
                {
                    // Checking passes null, so every ancestor turns indeterminate rather than
                    // checked: checking C under P under tvwAllCategories makes both P and
                    // tvwAllCategories null.
                    currentItem.IsCheckedCategory = newState;
                }

                currentItem.CategoryTreeViewItemCheckChanging += CategoryTreeViewItemCheckChanging;
                currentItem.CategoryTreeViewItemCheckChanged += CategoryTreeViewItemCheckChanged;

                // An ancestor stays in the search list only when fully checked. Every caller
                // passes null or false, so this walk always sets ancestors to null or false, and
                // each ancestor's ID leaves the list whenever a descendant is toggled.
                long parentCategoryID = (long)currentItem.CategoryID;
                int indexParenCategorytItem = _SearchCategoriesIDList.FindIndex(item => item == parentCategoryID);
                bool isValidSearchCategory = currentItem.IsCheckedCategory.HasValue && currentItem.IsCheckedCategory.Value;
                if (isValidSearchCategory)
                {
                    if (indexParenCategorytItem == -1)
                        _SearchCategoriesIDList.Add(parentCategoryID);
                }
                else
                {
                    if (indexParenCategorytItem != -1)
                        _SearchCategoriesIDList.RemoveAt(indexParenCategorytItem);
                }

                // Higher levels compare every child, because the child just updated already holds
                // its new state; the original newState, not the parent's computed state, is passed
                // on.
                SetStateAllParentItems(currentItem, newState, true);
            }
        }

        /// <summary>
        /// SetStateAllSubItems: Recursive setting checked state for all sub items
        /// </summary>
        /// <param name="categoryItem">Current category tree view item</param>
        /// <param name="newState">New checked state</param>
        private void SetStateAllSubItems(CategoryTreeViewItem categoryItem, bool? newState)
        {
            // Forces every descendant to newState and mirrors it in the search list. The check
            // handler passes false, so toggling an item clears all of its descendants and keeps an
            // item and its descendants from being selected together for search.
            foreach (CategoryTreeViewItem currentSubItem in categoryItem.Items)
            {
                currentSubItem.CategoryTreeViewItemCheckChanging -= CategoryTreeViewItemCheckChanging;
                currentSubItem.CategoryTreeViewItemCheckChanged -= CategoryTreeViewItemCheckChanged;
                currentSubItem.IsCheckedCategory = newState;
                currentSubItem.CategoryTreeViewItemCheckChanging += CategoryTreeViewItemCheckChanging;
                currentSubItem.CategoryTreeViewItemCheckChanged += CategoryTreeViewItemCheckChanged;

                // The (long) cast needs every descendant to carry a CategoryID, as loaded and
                // menu-added categories do.
                long childCategoryID = (long)currentSubItem.CategoryID;
                int indexChildCategorytItem = _SearchCategoriesIDList.FindIndex(item => item == childCategoryID);
                bool isValidSearchCategory = newState.HasValue && newState.Value;
                if (isValidSearchCategory)
                {
                    if (indexChildCategorytItem == -1)
                        _SearchCategoriesIDList.Add(childCategoryID);
                }
                else
                {
                    if (indexChildCategorytItem != -1)
                        _SearchCategoriesIDList.RemoveAt(indexChildCategorytItem);
                }

                // Depth-first: each child's whole subtree is finished before its next sibling.
                SetStateAllSubItems(currentSubItem, newState);
            }
        }

        /// <summary>
        /// SetChildCategoryItemsCheckState: Recursive setting checked state for all sub items
        /// </summary>
        /// <param name="categoryItem">Category tree view item</param>
        private void SetChildCategoryItemsCheckState(CategoryTreeViewItem categoryItem)
        {
            // Pre-order walk: a parent is set from the list before its children, then each checked
            // child makes the parent and its ancestors indeterminate through
            // SetCategoryItemCheckState. Example: list {3, 8} with 8 under 3 sets 3 checked, then
            // 8 checked, turning 3 back to null and removing 3 from the list.
            foreach (CategoryTreeViewItem childCategoryItem in categoryItem.Items)
            {
                // Membership test against the current list, which SetCategoryItemCheckState may
                // already have shortened for ancestors visited earlier.
                bool isValidSearchCategory = _SearchCategoriesIDList.FindIndex(item => item == childCategoryItem.CategoryID.Value) != -1;
                childCategoryItem.CategoryTreeViewItemCheckChanging -= CategoryTreeViewItemCheckChanging;
                childCategoryItem.CategoryTreeViewItemCheckChanged -= CategoryTreeViewItemCheckChanged;
                childCategoryItem.IsCheckedCategory = isValidSearchCategory;
                childCategoryItem.CategoryTreeViewItemCheckChanging += CategoryTreeViewItemCheckChanging;
                childCategoryItem.CategoryTreeViewItemCheckChanged += CategoryTreeViewItemCheckChanged;

                // The parent can be tvwAllCategories itself, which turns null here when a
                // top-level category is checked.
                SetCategoryItemCheckState(childCategoryItem.Parent, isValidSearchCategory);

                SetChildCategoryItemsCheckState(childCategoryItem);
            }
        }

        /// <summary>
        /// SetChildCategoryItemsCheckState: Recursive setting checked state for all sub items
        /// </summary>
        /// <param name="dtFileCategories">Datatable of file categories</param>
        /// <param name="categoryItem">Category tree view item</param>
        private void SetChildCategoryItemsCheckState(DataTable dtFileCategories, CategoryTreeViewItem categoryItem)
        {
            foreach (CategoryTreeViewItem childCategoryItem in categoryItem.Items)
            {
                // The filter text is built from the numeric ID, for example "CategoryID = 42".
                DataRow[] rows = dtFileCategories.Select("CategoryID = " + childCategoryItem.CategoryID.ToString());
                // Any matching row checks the item; duplicate rows change nothing.
                bool isCheckedChildCategoryItem = rows.Count() > 0;
                childCategoryItem.CategoryTreeViewItemCheckChanging -= CategoryTreeViewItemCheckChanging;
                childCategoryItem.CategoryTreeViewItemCheckChanged -= CategoryTreeViewItemCheckChanged;
                childCategoryItem.IsCheckedCategory = isCheckedChildCategoryItem;
                childCategoryItem.CategoryTreeViewItemCheckChanging += CategoryTreeViewItemCheckChanging;
                childCategoryItem.CategoryTreeViewItemCheckChanged += CategoryTreeViewItemCheckChanged;

                // Same upward adjustment as the search overload, driven by the file's link rows
                // instead of the search list.
                SetCategoryItemCheckState(childCategoryItem.Parent, isCheckedChildCategoryItem);

                SetChildCategoryItemsCheckState(dtFileCategories, childCategoryItem);
            }
        }

        /// <summary>
        /// SetCategoryItemCheckState: Setting checked state for category item
        /// </summary>
        /// <param name="categoryItemObject">Category Tree View Item</param>
        /// <param name="isCheckedChildCategoryAfterClick">true, if checked child category item, otherwise false</param>
        private void SetCategoryItemCheckState(DependencyObject categoryItemObject, bool isCheckedChildCategoryAfterClick)
        {
            // Climbing stops at the first non-item, which is the TreeView above a root.
            if (!(categoryItemObject is CategoryTreeViewItem))
                return;

            CategoryTreeViewItem categoryItem = (CategoryTreeViewItem)categoryItemObject;
            if (categoryItem != null)
            {
                bool isValidSubCategoryItem = false;
                // A checked child makes the parent indeterminate; the climb continues only while
                // ancestors change, so it stops at the first ancestor that is already null.
                if (isCheckedChildCategoryAfterClick)
                {
                    isValidSubCategoryItem = categoryItem.IsCheckedCategory != null;
                    if (isValidSubCategoryItem)
                    {
                        categoryItem.CategoryTreeViewItemCheckChanging -= CategoryTreeViewItemCheckChanging;
                        categoryItem.CategoryTreeViewItemCheckChanged -= CategoryTreeViewItemCheckChanged;
                        categoryItem.IsCheckedCategory = null;
                        categoryItem.CategoryTreeViewItemCheckChanging += CategoryTreeViewItemCheckChanging;
                        categoryItem.CategoryTreeViewItemCheckChanged += CategoryTreeViewItemCheckChanged;

                        SetCategoryItemCheckState(categoryItem.Parent, isCheckedChildCategoryAfterClick);
                    }
                }
                else
                {
                    // An unchecked child clears the parent only if the parent is indeterminate and
                    // every child is now explicitly false; a fully checked parent is left checked.
                    // Example: P null with children false and false becomes false, and the same
                    // test repeats for P's parent.
                    isValidSubCategoryItem = categoryItem.IsCheckedCategory == null && IsUncheckedAllChildCategoryItems(categoryItem);
                    if (isValidSubCategoryItem)
                    {
                        categoryItem.CategoryTreeViewItemCheckChanging -= CategoryTreeViewItemCheckChanging;
                        categoryItem.CategoryTreeViewItemCheckChanged -= CategoryTreeViewItemCheckChanged;
                        categoryItem.IsCheckedCategory = false;
                        categoryItem.CategoryTreeViewItemCheckChanging += CategoryTreeViewItemCheckChanging;
                        categoryItem.CategoryTreeViewItemCheckChanged += CategoryTreeViewItemCheckChanged;

                        SetCategoryItemCheckState(categoryItem.Parent, isCheckedChildCategoryAfterClick);
                    }
                }

                // Any ancestor changed here is removed from the search list, since null and false
                // are both unselected states.
                if (isValidSubCategoryItem)
                {
                    long categoryID = (long)categoryItem.CategoryID;
                    int indexSearchCategory = _SearchCategoriesIDList.FindIndex(item => item == categoryID);
                    if (indexSearchCategory != -1)
                        _SearchCategoriesIDList.RemoveAt(indexSearchCategory);
                }
            }
        }

        /// <summary>
        /// IsUncheckedAllChildCategoryItems: Are all child category items unchecked?
        /// </summary>
        /// <param name="categoryItem">Current category tree view item</param>
        /// <returns>
        /// Return true, if all child category items are in unchecked state </br>
        /// otherwise return false
        /// </returns>
        private bool IsUncheckedAllChildCategoryItems(CategoryTreeViewItem categoryItem)
        {
            // Starts true, so an item without children counts as all unchecked: after
            // removeMenuItem_Click takes away an indeterminate parent's last child, that parent
            // turns false.
            bool isValid = true;
            foreach (CategoryTreeViewItem currentSubItem in categoryItem.Items)
            {
                // Only an explicit false passes: GetValueOrDefault maps null to false, so the
                // HasValue test is what rejects indeterminate children.
                isValid = !currentSubItem.IsCheckedCategory.GetValueOrDefault() && currentSubItem.IsCheckedCategory.HasValue;
                if (!isValid)
                {
                    break;
                }
            }

            return isValid;
        }

        /// <summary>
        /// ExpandCollapseAllItems: Recursive set the expand state for all sub tree items
        /// </summary>
        /// <param name="categoryItem">Current category tree view item</param>
        /// <param name="isExpanded">New state</param>
        private void ExpandCollapseAllItems(CategoryTreeViewItem categoryItem, bool isExpanded)
        {
            // Sets the item itself as well as every descendant; the context menu calls it only
            // with true.
            categoryItem.IsExpanded = isExpanded;
            foreach (CategoryTreeViewItem currentSubItem in categoryItem.Items)
            {
                ExpandCollapseAllItems(currentSubItem, isExpanded);
            }
        }

        /// <summary>
        /// SelectItem: Set the selected state for category item and set the background color
        /// </summary>
        /// <param name="item">New item</param>
        private void SelectItem(CategoryTreeViewItem item)
        {
            // Load the LayoutUpdated eventhandler
            this.LayoutUpdated += new EventHandler(CategoryTreeView_LayoutUpdated);

            // The layout handler is hooked first so that, once WPF lays out the newly selected
            // item, CategoryTreeView_LayoutUpdated can scroll it into view.
            item.IsSelected = true;
            // Paints the item's text box LightGray as an extra highlight alongside the selection.
            item.HighlightTextBox(Brushes.LightGray);
        }

        /// <summary>
        /// CategoryTreeView_LayoutUpdated: Bring the selected item into view
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs e</param>
        private void CategoryTreeView_LayoutUpdated(object sender, EventArgs e)
        {
            // The handler stays attached and runs on every layout pass until an item is selected,
            // then removes one subscription of itself.
            if (SelectedItem != null)
            {
                ((CategoryTreeViewItem)SelectedItem).BringIntoView();

                // Delete the LayoutUpdated eventhandler
                this.LayoutUpdated -= CategoryTreeView_LayoutUpdated;
            }
        }

        /// <summary>
        /// CategoryTreeViewItemSelected: Event handling for current category selection changed
        /// </summary>
        /// <param name="categoryItem">Current category tree view item</param>
        private void CategoryTreeViewItemSelected(CategoryTreeViewItem categoryItem)
        {
            // No menu change while the item is being edited.
            if (categoryItem.IsEditing)
                return;

            // All File Items contextmenu settings
            if (categoryItem == tvwAllFiles_NoCategories)
            {
                // Selecting the first root closes any open menu instead of opening it there.
                _EditItemMenu.IsOpen = false;
            }
            // All Categories Item contextmenu settings
            else if (categoryItem == tvwAllCategories)
            {
                // The all-categories root offers only Add and Expand All; it cannot be renamed or
                // removed from the menu.
                _EditItemMenu.PlacementTarget = categoryItem;
                _RenameMenuItem.Visibility = Visibility.Collapsed;
                _RemoveMenuItem.Visibility = Visibility.Collapsed;
                _EditItemMenu.IsOpen = true;
            }
            // Other current Category Items contextmenu settings
            else
            {
                // Ordinary categories get every entry; rename and remove still refuse items that
                // have sub-categories.
                _EditItemMenu.PlacementTarget = categoryItem;
                _RenameMenuItem.Visibility = Visibility.Visible;
                _RemoveMenuItem.Visibility = Visibility.Visible;
                _EditItemMenu.IsOpen = true;
            }

            // Expand All appears only when the selected item has children.
            if (categoryItem.Items.Count > 0)
            {
                _ExpandAllMenuItem.Visibility = Visibility.Visible;
            }
            else
            {
                _ExpandAllMenuItem.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// CategoryTreeViewItemCheckChanging: Event handling for checked state before changing for category item
        /// </summary>
        /// <param name="previewCategoryItem">Previewing category tree view item</param>
        /// <returns>
        /// Returns true if can change check state for current category item,
        /// otherwise return false
        /// </returns>
        private bool CategoryTreeViewItemCheckChanging(CategoryTreeViewItem previewCategoryItem)
        {
            // Runs while the item still holds its old state; returning false refuses the change.
            bool isValid = true;

            // True when the item is currently unchecked or indeterminate, which this handler
            // treats as a request to check it.
            bool isValidSearchCategories = previewCategoryItem.IsCheckedCategory == null || !previewCategoryItem.IsCheckedCategory.Value;

            // All Files Item checked state
            if (previewCategoryItem == tvwAllFiles_NoCategories)
            {
                isValid = isValidSearchCategories;
                if (isValid)
                {
                    SetStateAllSubItems(tvwAllCategories, false);
                }

            }
            // Other current Category Item checked state
            else if (isValidSearchCategories)
            {
                // Checking any category clears the first root.
                tvwAllFiles_NoCategories.IsCheckedCategory = false;
            }
            // Unchecked all category items
            else if (tvwAllCategories.IsUnselectedAllItems(previewCategoryItem))
            {
                tvwAllFiles_NoCategories.IsCheckedCategory = true;
            }

            // List upkeep and propagation run only in search mode. In file mode only the
            // first-root rules above apply, and database links change only when a caller uses
            // AddFileCategory or DeleteFileCategory.
            if (isValid && _FileID == -1 && previewCategoryItem != tvwAllFiles_NoCategories)
            {
                long categoryID = (long)previewCategoryItem.CategoryID;
                int indexSearchCategory = _SearchCategoriesIDList.FindIndex(item => item == categoryID);
                // Example of checking item 8 under 3: 8 is added, 8's descendants are unchecked
                // and removed, and 3 with every ancestor up to tvwAllCategories goes null and
                // leaves the list.
                if (isValidSearchCategories)
                {
                    if (indexSearchCategory == -1)
                        _SearchCategoriesIDList.Add(categoryID);

                    SetStateAllSubItems(previewCategoryItem, false);
                    SetStateAllParentItems(previewCategoryItem, null, false);
                }
                else
                {
                    // Unchecking removes the ID, clears all descendants and re-derives each
                    // ancestor as false or null from its other children.
                    if (indexSearchCategory != -1)
                        _SearchCategoriesIDList.RemoveAt(indexSearchCategory);

                    SetStateAllSubItems(previewCategoryItem, false);
                    SetStateAllParentItems(previewCategoryItem, false, false);
                }
            }

            return isValid;
        }

        /// <summary>
        /// CategoryTreeViewItemCheckChanged: Event handling for checked state changing for category item
        /// </summary>
        /// <param name="categoryItem">Previewing category tree view item</param>
        private void CategoryTreeViewItemCheckChanged(CategoryTreeViewItem categoryItem)
        {
            // Forwards only definite states, so an item set indeterminate is never reported. For
            // the first root the ID is -1, which AddFileCategory treats as delete-all.
            if (CategoryCheckChanged != null)
            {
                if (categoryItem.IsCheckedCategory != null)
                    CategoryCheckChanged((long)categoryItem.CategoryID, (bool)categoryItem.IsCheckedCategory);
            }
        }

        /// <summary>
        /// CategoryTreeViewItemRenamed: Event handling for category rename
        /// </summary>
        /// <param name="selectedCategoryItem">Selected category</param>
        /// <param name="newCategoryName">New category name</param>
        /// <returns>
        /// Return true if validated selected category has renamed successfully,
        /// otherwise return false
        /// </returns>
        private bool CategoryTreeViewItemRenamed(CategoryTreeViewItem selectedCategoryItem, string newCategoryName)
        {
            // The bool result goes back to the item that raised the rename.
            bool isValid = selectedCategoryItem != null;
            if (isValid)
            {
                // Case-insensitive, so "_archivekeys_" is refused just like MAINKEYS_NAME itself.
                isValid = string.Compare(newCategoryName, MAINKEYS_NAME, true) != 0;
            }

            if (isValid)
            {
                // Direct cast: the rename handler is attached only to database and menu-added
                // categories, whose Parent is always an item.
                CategoryTreeViewItem categoryParentItem = (CategoryTreeViewItem)selectedCategoryItem.Parent;
                long categoryID;
                // Only leaf categories with an ID can be renamed; a category holding one
                // sub-category returns false without touching the database.
                isValid = selectedCategoryItem.CategoryID != null && selectedCategoryItem.Items.Count == 0 && categoryParentItem != null;
                if (isValid)
                {
                    categoryID = (long)selectedCategoryItem.CategoryID;

                    // Sql Server or MySql
                    try
                    {
                        // Which provider runs depends on ServerType; any exception, including one
                        // from a missing source, yields false.
                        if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                        {
                            isValid = RenameSqlServerCategory(categoryID, newCategoryName);
                        }
                        else if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                        {
                            isValid = RenameMySqlCategory(categoryID, newCategoryName);
                        }
                        else
                        {
                            isValid = false;
                        }
                    }
                    // Catch ALL exceptions
                    catch (Exception ex)
                    {
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        #endregion

        #region Category_ContextMenu_Click_Events

        private void addMenuItem_Click(object sender, RoutedEventArgs e)
        {
            string categoryName = string.Empty;
            // The new category becomes a child of the selected item, the one the context menu was
            // targeted at.
            bool isValid = SelectedItem != null;
            if (isValid)
            {
                CategoryTreeViewItem categoryParentItem = (CategoryTreeViewItem)SelectedItem;
                // A selection without an ID cannot serve as parent.
                isValid = categoryParentItem != null && categoryParentItem.CategoryID != null;
                if (isValid)
                {
                    // Call UI IputBox
                    InputBox inputBox = new InputBox();
                    // Modal dialog centred on the main window; its ReturnValue is read after it
                    // closes.
                    inputBox.Owner = Application.Current.MainWindow;
                    inputBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    inputBox.WindowTitle = _LanguageManager.GetStringResource("CategoriesTreeView_AddCategoryTitleLine");
                    inputBox.ShowDialog();
                    categoryName = inputBox.ReturnValue;

                    // A null or empty result adds nothing and makes no database call.
                    isValid = !String.IsNullOrEmpty(categoryName);
                }

                if (isValid)
                {
                    // Selecting the all-categories root gives parent ID 0.
                    long parentCategoryID = (long)categoryParentItem.CategoryID;
                    // Stays -1 unless the insert returns the new identity.
                    long newCategoryID = -1;

                    // Sql Server or MySql
                    isValid = _Server != null && _DatabaseInfo != null;
                    if (isValid)
                    {
                        // Sql Server or MySql
                        try
                        {
                            // Both provider methods report the generated ID back through the ref
                            // parameter.
                            if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                            {
                                isValid = AddSqlServerCategory(parentCategoryID, ref newCategoryID, categoryName);
                            }
                            else if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                            {
                                isValid = AddMySqlCategory(parentCategoryID, ref newCategoryID, categoryName);
                            }
                            else
                            {
                                isValid = false;
                            }
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                    }

                    if (isValid)
                    {
                        // The item is built locally instead of reloading the tree, with the same
                        // four handlers as loaded categories, and starts unchecked; the parent's
                        // check state is not adjusted.
                        CategoryTreeViewItem newCategoryItem = new CategoryTreeViewItem(newCategoryID, parentCategoryID, categoryName, true, true);
                        newCategoryItem.IsCheckedCategory = false;
                        newCategoryItem.CategoryTreeViewItemSelected += new CategoryTreeViewItem.NotifySelectedItemHandler(CategoryTreeViewItemSelected);
                        newCategoryItem.CategoryTreeViewItemRenamed += new CategoryTreeViewItem.NotifyRenamedItemHandler(CategoryTreeViewItemRenamed);
                        newCategoryItem.CategoryTreeViewItemCheckChanging += new CategoryTreeViewItem.NotifyCheckChangingItemHandler(CategoryTreeViewItemCheckChanging);
                        newCategoryItem.CategoryTreeViewItemCheckChanged += new CategoryTreeViewItem.NotifySelectedItemHandler(CategoryTreeViewItemCheckChanged);

                        // Finds the first sibling whose name compares greater or equal with case
                        // ignored. Example: siblings Apple and Cherry with new name banana give
                        // index 1, so it lands between them.
                        int index = 0;
                        foreach (CategoryTreeViewItem item in categoryParentItem.Items)
                        {
                            string itemCategoryName = item.CategoryName;
                            int comparerValue = string.Compare(itemCategoryName, categoryName, true);
                            if(comparerValue >= 0)
                            {
                                break;
                            }
                            index ++;
                        }
                        categoryParentItem.Items.Insert(index, newCategoryItem);
                        // The parent is expanded so the new item exists on screen; SelectItem then
                        // scrolls to it and highlights it.
                        categoryParentItem.IsExpanded = true;
                        SelectItem(newCategoryItem);
                    }
                }
            }
        }

        private void renameMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Is selected category
            bool isValid = SelectedItem != null;
            if (isValid)
            {
                CategoryTreeViewItem selectedCategoryItem = (CategoryTreeViewItem)SelectedItem;
                // Renaming is handed to the selected item's own RenameItem.
                selectedCategoryItem.RenameItem();
            }
        }

        private void removeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Is selected category
            bool isValid = SelectedItem != null;
            if (isValid)
            {
                CategoryTreeViewItem selectedCategoryItem = (CategoryTreeViewItem)SelectedItem;
                // Direct cast of Parent; the Remove entry is collapsed for the all-categories root
                // and the menu closes for the first root, so roots do not reach this line through
                // the menu.
                CategoryTreeViewItem categoryParentItem = (CategoryTreeViewItem)selectedCategoryItem.Parent;
                // Same leaf-only rule as renaming; a category with sub-categories is kept and no
                // message is shown.
                isValid = selectedCategoryItem.CategoryID != null && selectedCategoryItem.Items.Count == 0 && categoryParentItem != null;
                if (isValid)
                {
                    long categoryID = (long)selectedCategoryItem.CategoryID;

                    // Sql Server or MySql
                    try
                    {
                        if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                        {
                            // Only the category row is deleted; this class does not touch file
                            // links here.
                            isValid = DeleteSqlServerCategory(categoryID);
                        }
                        else if (_Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                        {
                            isValid = DeleteMySqlCategory(categoryID);
                        }
                        else
                        {
                            isValid = false;
                        }
                    }
                    // Catch ALL exceptions
                    catch (Exception ex)
                    {
                        isValid = false;
                    }


                    if (isValid)
                    {
                        // The tree changes only after the database delete succeeds.
                        categoryParentItem.Items.Remove(selectedCategoryItem);
                        // Re-derives the parent: an indeterminate parent whose remaining children
                        // are all false, or which now has none, becomes false.
                        SetCategoryItemCheckState(categoryParentItem, false);
                    }
                    else
                    {
                        // On failure the item stays and a localized message names it.
                        MessageBox.Show(_LanguageManager.GetStringResource("CategoriesTreeView_ErrorRemovingFilesForCategory") + " '"
                            + selectedCategoryItem.CategoryName + "'." + Environment.NewLine
                            + _LanguageManager.GetStringResource("CategoriesTreeView_ExcludeFilesFromCategory"),
                            _LanguageManager.GetStringResource("ArchivePage_Error"),
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        private void expandAllMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Is selected category
            bool isValid = SelectedItem != null;
            if (isValid)
            {
                CategoryTreeViewItem selectedCategoryItem = (CategoryTreeViewItem)SelectedItem;
                // Expands the selected item and its whole subtree.
                ExpandCollapseAllItems(selectedCategoryItem, true);
            }
        }

        #endregion

        #region Load_Categories_DB_Methods

        /// <summary>
        /// LoadSqlServerCategoriesFromSource: Get the categories from Sql Server source db
        /// </summary>
        /// <returns>
        /// Return datatable if categories loaded successfully,
        /// otherwise return null
        /// </returns>
        private DataTable LoadSqlServerCategoriesFromSource()
        {
            // Returns all category rows, possibly none, or null after any failure;
            // LoadCategoriesFromSource reads the CategoryID, ParentID and CategoryName columns by
            // name.
            DataTable dtResults = new DataTable();
            // The server type is read outside the try blocks, so a null _Server throws to the
            // caller, whose own catch reports failure.
            bool isValidDatabase = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isValidDatabase)
            {
                try
                {
                    // Each call opens a fresh connection to the stored database; the finally block
                    // closes it and the using block then disposes it.
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            // SELECT * returns every column; only the three columns named above
                            // are read.
                            string query = "SELECT * FROM Categories";
                            using (SqlDataAdapter da = new SqlDataAdapter(query, conn))
                            {
                                da.Fill(dtResults);
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            // SqlException and any other exception are handled alike: the flag
                            // turns false and null is returned.
                            isValidDatabase = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValidDatabase = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    // Covers failures outside the connection block, such as GetConnectionString
                    // throwing.
                    isValidDatabase = false;
                }
            }

            // Callers treat null as failure; an empty table means the query ran and found nothing.
            if (isValidDatabase)
                return dtResults;
            else
                return null;
        }

        /// <summary>
        /// LoadMySqlCategoriesFromSource: Get the categories from MySql source db
        /// </summary>
        /// <returns>
        /// Return datatable if categories loaded successfully,
        /// otherwise return null
        /// </returns>
        private DataTable LoadMySqlCategoriesFromSource()
        {
            // MySQL counterpart of LoadSqlServerCategoriesFromSource, reading the lowercase
            // categories table with the same null-on-failure contract.
            DataTable dtResults = new DataTable();
            bool isValidDatabase = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isValidDatabase)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            // The same three columns are read by name from this row set.
                            string query = "SELECT * FROM categories";
                            using (MySqlDataAdapter da = new MySqlDataAdapter(query, conn))
                            {
                                da.Fill(dtResults);
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            isValidDatabase = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValidDatabase = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValidDatabase = false;
                }
            }

            if (isValidDatabase)
                return dtResults;
            else
                return null;
        }

        /// <summary>
        /// LoadSqlServerFileCategories: Get the file categories from db
        /// </summary>
        /// <param name="fileID">The file id</param>
        /// <returns>
        /// Return datatable of file categories if file categories loaded successfully,
        /// otherwise return null
        /// </returns>
        private DataTable LoadSqlServerFileCategories(long fileID)
        {
            // Returns one CategoryID column holding the file's category links, possibly with no
            // rows, or null on failure.
            DataTable dtResults = new DataTable();
            bool isValidDatabase = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isValidDatabase)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            // Only CategoryID is fetched, which is all the check-state walk
                            // filters on.
                            string query = "SELECT CategoryID FROM FilesInCategory WHERE FileID = @FileID";
                            using (SqlDataAdapter da = new SqlDataAdapter(query, conn))
                            {
                                // fileID goes in as a typed BigInt parameter, not as query text.
                                da.SelectCommand.Parameters.Add("@FileID", SqlDbType.BigInt).Value = fileID;
                                da.Fill(dtResults);
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            isValidDatabase = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValidDatabase = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValidDatabase = false;
                }
            }

            if (isValidDatabase)
                return dtResults;
            else
                return null;
        }

        /// <summary>
        /// LoadMySqlFileCategories: Get the file categories from db
        /// </summary>
        /// <param name="fileID">The file id</param>
        /// <returns>
        /// Return datatable of file categories if file categories loaded successfully,
        /// otherwise return null
        /// </returns>
        private DataTable LoadMySqlFileCategories(long fileID)
        {
            // MySQL counterpart of LoadSqlServerFileCategories, reading the lowercase
            // filesincategory table.
            DataTable dtResults = new DataTable();
            bool isValidDatabase = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isValidDatabase)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            string query = "SELECT CategoryID FROM filesincategory WHERE FileID = @FileID";
                            using (MySqlDataAdapter da = new MySqlDataAdapter(query, conn))
                            {
                                // AddWithValue infers the parameter type from the long value.
                                da.SelectCommand.Parameters.AddWithValue("@FileID", fileID);
                                da.Fill(dtResults);
                            }
                        }
                        // Catch MySqlException, if it is the case
                        catch (MySqlException mex)
                        {
                            isValidDatabase = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValidDatabase = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValidDatabase = false;
                }
            }

            if (isValidDatabase)
                return dtResults;
            else
                return null;
        }

        /// <summary>
        /// AddSqlServerFileCategory: Add file category to the Sql Server database
        /// </summary>
        /// <param name="categoryID">The ID of part category. Possible values:</br>
        /// 0: All Categories Item</br>
        /// Other: Custom category ID</param>
        /// <returns>
        /// Return true if file category has added successfully,
        /// otherwise return false
        /// </returns>
        private bool AddSqlServerFileCategory(long categoryID)
        {
            // Inserts one link row for _FileID and categoryID. Success means no exception was
            // thrown; the affected-row count is not checked.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    // FileID comes from the stored _FileID rather than an argument, so it names
                    // the file last loaded.
                    string query = "INSERT INTO FilesInCategory (FileID, CategoryID) VALUES (@FileID, @CategoryID)";
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(query, conn))
                            {
                                cmd.Parameters.Add("@FileID", SqlDbType.BigInt);
                                cmd.Parameters["@FileID"].Value = _FileID;
                                cmd.Parameters.Add("@CategoryID", SqlDbType.BigInt);
                                cmd.Parameters["@CategoryID"].Value = categoryID;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// AddMySqlFileCategory: Add file category to the MySql database
        /// </summary>
        /// <param name="categoryID">The ID of part category. Possible values:</br>
        /// 0: All Categories Item</br>
        /// Other: Custom category ID</param>
        /// <returns>
        /// Return true if file category has added successfully,
        /// otherwise return false
        /// </returns>
        private bool AddMySqlFileCategory(long categoryID)
        {
            // MySQL counterpart of AddSqlServerFileCategory; both parameters are typed Int64.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "INSERT INTO filesincategory (FileID, CategoryID) VALUES (@FileID, @CategoryID)";
                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (MySqlCommand cmd = new MySqlCommand(query, conn))
                            {
                                cmd.Parameters.Add("@FileID", MySqlDbType.Int64);
                                cmd.Parameters["@FileID"].Value = _FileID;
                                cmd.Parameters.Add("@CategoryID", MySqlDbType.Int64);
                                cmd.Parameters["@CategoryID"].Value = categoryID;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch MySqlException, if it is the case
                        catch (MySqlException mex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// DeleteSqlServerFileCategory: Delete file category to the Sql Server database
        /// </summary>
        /// <param name="categoryID">The ID of part category. Possible values:</br>
        /// 0: All Categories Item</br>
        /// Other: Custom category ID</param>
        /// <returns>
        /// Return true if file category has deleted successfully,
        /// otherwise return false
        /// </returns>
        private bool DeleteSqlServerFileCategory(long categoryID)
        {
            // Deletes the link for _FileID and categoryID; affecting zero rows still returns true.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "DELETE FROM FilesInCategory"
                        + " WHERE (FileID = @FileID)"
                        + " AND (CategoryID = @CategoryID)";
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(query, conn))
                            {
                                cmd.Parameters.Add("@FileID", SqlDbType.BigInt);
                                cmd.Parameters["@FileID"].Value = _FileID;
                                cmd.Parameters.Add("@CategoryID", SqlDbType.BigInt);
                                cmd.Parameters["@CategoryID"].Value = categoryID;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// DeleteMySqlFileCategory: Delete file category to the MySql database
        /// </summary>
        /// <param name="categoryID">The ID of part category. Possible values:</br>
        /// 0: All Categories Item</br>
        /// Other: Custom category ID</param>
        /// <returns>
        /// Return true if file category has deleted successfully,
        /// otherwise return false
        /// </returns>
        private bool DeleteMySqlFileCategory(long categoryID)
        {
            // MySQL counterpart of DeleteSqlServerFileCategory, with the same zero-rows-is-success
            // rule.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "DELETE FROM filesincategory"
                        + " WHERE (FileID = @FileID)"
                        + " AND (CategoryID = @CategoryID)";
                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (MySqlCommand cmd = new MySqlCommand(query, conn))
                            {
                                cmd.Parameters.Add("@FileID", MySqlDbType.Int64);
                                cmd.Parameters["@FileID"].Value = _FileID;
                                cmd.Parameters.Add("@CategoryID", MySqlDbType.Int64);
                                cmd.Parameters["@CategoryID"].Value = categoryID;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch MySqlException, if it is the case
                        catch (MySqlException mex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// DeleteSqlServerAllFileCategories: Delete all categories of file from Sql Server database
        /// </summary>
        /// <returns>
        /// Return true if all file categories have deleted successfully,
        /// otherwise return false
        /// </returns>
        private bool DeleteSqlServerAllFileCategories()
        {
            // Deletes every link row of _FileID; a file with no links still returns true.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "DELETE FROM FilesInCategory"
                        + " WHERE (FileID = @FileID)";
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(query, conn))
                            {
                                cmd.Parameters.Add("@FileID", SqlDbType.BigInt);
                                cmd.Parameters["@FileID"].Value = _FileID;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// DeleteMySqlAllFileCategories: Delete all categories of file from MySql database
        /// </summary>
        /// <returns>
        /// Return true if all file categories have deleted successfully,
        /// otherwise return false
        /// </returns>
        private bool DeleteMySqlAllFileCategories()
        {
            // MySQL counterpart of DeleteSqlServerAllFileCategories, with FileID bound through
            // AddWithValue.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "DELETE FROM filesincategory"
                        + " WHERE (FileID = @FileID)";
                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (MySqlCommand cmd = new MySqlCommand(query, conn))
                            {
                                cmd.Parameters.AddWithValue("@FileID", _FileID);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch MySqlException, if it is the case
                        catch (MySqlException mex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// RenameSqlServerCategory: Rename current category name to the Sql Server database
        /// </summary>
        /// <param name="categoryID">The ID of current category</param>
        /// <param name="newCategoryName">The new category name</param>
        /// <returns>
        /// Return true if category has renamed successfully,
        /// otherwise return false
        /// </returns>
        private bool RenameSqlServerCategory(long categoryID, string newCategoryName)
        {
            // Updates one category's name by ID; an unknown ID changes nothing and still returns
            // true.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "UPDATE Categories"
                        + " SET CategoryName = @CategoryName"
                        + " WHERE CategoryID = @CategoryID";
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(query, conn))
                            {
                                // NVarChar keeps non-ASCII names intact.
                                cmd.Parameters.Add("@CategoryName", SqlDbType.NVarChar);
                                cmd.Parameters["@CategoryName"].Value = newCategoryName;
                                cmd.Parameters.Add("@CategoryID", SqlDbType.BigInt);
                                cmd.Parameters["@CategoryID"].Value = categoryID;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// RenameMySqlCategory: Rename current category name to the MySql database
        /// </summary>
        /// <param name="categoryID">The ID of current category</param>
        /// <param name="newCategoryName">The new category name</param>
        /// <returns>
        /// Return true if category has renamed successfully,
        /// otherwise return false
        /// </returns>
        private bool RenameMySqlCategory(long categoryID, string newCategoryName)
        {
            // MySQL counterpart of RenameSqlServerCategory, with both values bound through
            // AddWithValue.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "UPDATE categories"
                        + " SET CategoryName = @CategoryName"
                        + " WHERE CategoryID = @CategoryID";
                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (MySqlCommand cmd = new MySqlCommand(query, conn))
                            {
                                cmd.Parameters.AddWithValue("@CategoryName", newCategoryName);
                                cmd.Parameters.AddWithValue("@CategoryID", categoryID);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch MySqlException, if it is the case
                        catch (MySqlException mex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// AddSqlServerCategory: Add new category to the Sql Server database
        /// </summary>
        /// <param name="parentCategoryID">The ID of parent category. Possible values:</br>
        /// 0: All Categories Item</br>
        /// Other: Custom category ID</param>
        /// <param name="newCategoryID">The ID of new category</param>
        /// <param name="newCategoryName">The new category name</param>
        /// <returns>
        /// Return true if category has added successfully,
        /// otherwise return false
        /// </returns>
        private bool AddSqlServerCategory(long parentCategoryID, ref long newCategoryID, string newCategoryName)
        {
            // Inserts the category and returns its new identity through newCategoryID, which keeps
            // its incoming value when anything fails before the scalar is read.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    // The insert and the identity read run as one batch, so the new ID comes back
                    // from the same command.
                    string query = "INSERT INTO Categories"
                        + " (CategoryName"
                        + ", ParentID)";
                    query += " VALUES (@CategoryName, @ParentID); ";
                    // SCOPE_IDENTITY returns a numeric value; casting it to bigint in SQL makes
                    // ExecuteScalar box a long, which the (long) unbox below needs.
                    query += "SELECT CAST(scope_identity() AS bigint)";
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(query, conn))
                            {
                                cmd.Parameters.Add("@CategoryName", SqlDbType.NVarChar);
                                cmd.Parameters["@CategoryName"].Value = newCategoryName;
                                cmd.Parameters.Add("@ParentID", SqlDbType.BigInt);
                                cmd.Parameters["@ParentID"].Value = parentCategoryID;
                                newCategoryID = (long)cmd.ExecuteScalar();
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// AddMySqlCategory: Add new category to the MySql database
        /// </summary>
        /// <param name="parentCategoryID">The ID of parent category. Possible values:</br>
        /// 0: All Categories Item</br>
        /// Other: Custom category ID</param>
        /// <param name="newCategoryID">The ID of new category</param>
        /// <param name="newCategoryName">The new category name</param>
        /// <returns>
        /// Return true if new category has added successfully,
        /// otherwise return false
        /// </returns>
        private bool AddMySqlCategory(long parentCategoryID, ref long newCategoryID, string newCategoryName)
        {
            // MySQL counterpart of AddSqlServerCategory: the insert and the identity query run as
            // one batch on the same connection.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "INSERT INTO categories"
                        + " (CategoryName"
                        + ", ParentID)";
                    query += " VALUES (@CategoryName, @ParentID); ";
                    // LAST_INSERT_ID reports the ID generated on this connection, which is why it
                    // shares the batch with the insert.
                    query += "SELECT LAST_INSERT_ID();";
                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (MySqlCommand cmd = new MySqlCommand(query, conn))
                            {
                                cmd.Parameters.AddWithValue("@CategoryName", newCategoryName);
                                cmd.Parameters.AddWithValue("@ParentID", parentCategoryID);
                                object sqlNewCategoryID = cmd.ExecuteScalar();
                                // Convert.ToInt64 accepts whatever numeric type the provider
                                // boxes, where a direct (long) unbox would require exactly a long.
                                newCategoryID = Convert.ToInt64(sqlNewCategoryID);
                            }
                        }
                        // Catch MySqlException, if it is the case
                        catch (MySqlException mex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// DeleteSqlServerCategory: Delete category on the Sql Server database
        /// </summary>
        /// <param name="categoryID">The ID of current category</param>
        /// <returns>
        /// Return true if category has removed successfully,
        /// otherwise return false
        /// </returns>
        private bool DeleteSqlServerCategory(long categoryID)
        {
            // Deletes the category row by ID; children and file links are not touched here, and
            // removeMenuItem_Click calls it only for leaves.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "DELETE FROM Categories"
                        + " WHERE CategoryID = @CategoryID";
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (SqlCommand cmd = new SqlCommand(query, conn))
                            {
                                cmd.Parameters.Add("@CategoryID", SqlDbType.BigInt);
                                cmd.Parameters["@CategoryID"].Value = categoryID;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch SqlException, if it is the case
                        catch (SqlException ex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// DeleteMySqlCategory: Delete category on the MySql database
        /// </summary>
        /// <param name="categoryID">The ID of current category</param>
        /// <returns>
        /// Return true if category has removed successfully,
        /// otherwise return false
        /// </returns>
        private bool DeleteMySqlCategory(long categoryID)
        {
            // MySQL counterpart of DeleteSqlServerCategory, binding the ID through AddWithValue.
            bool isValid = _Server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isValid)
            {
                try
                {
                    string connectionString = _Server.GetConnectionString(_DatabaseInfo.DatabaseName);
                    string query = "DELETE FROM categories"
                        + " WHERE CategoryID = @CategoryID";
                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();
                            using (MySqlCommand cmd = new MySqlCommand(query, conn))
                            {
                                cmd.Parameters.AddWithValue("@CategoryID", categoryID);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // Catch MySqlException, if it is the case
                        catch (MySqlException mex)
                        {
                            isValid = false;
                        }
                        // Catch ALL exceptions
                        catch (Exception ex)
                        {
                            isValid = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                // Catch ALL exceptions 
                catch (Exception ex)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        #endregion
    }
}
