/*
 * Builds and maintains the thumbnail browser's state: it refreshes the BrowserThumb controls in
 * wpBrowserThumbs, orders the SQL Server and MySQL file lists, sizes the thumbnail container from
 * the viewport, and loads the file list of a folder. Most methods share _ThumbsProps (source type,
 * sort field and direction, thumb size, filters, search options) and _ThumbsListState (file count,
 * selection, visible indexes, load counters). Every refresh method first works out the database
 * root path and then walks the panel's children, skipping any child that is not a BrowserThumb.
 * LoadFilesFromFolder fills _SqlServerBrowserFilesList from disk and then sorts it through the
 * List overload of ChangeSqlServerFileListOrder. The loops in that method poll
 * _IsStoppedBrowserThumbsListThread so a stop request can cut the load short.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using ArchiveWpf.MySql;
using ArchiveWpf.SqlServer;
using WpfControls.BrowserPage;
using UtilityCode;
using WpfControls;
using WpfControls.Editors.BrowserEditor;

namespace ArchiveWpf
{
  ///<summary><para>
  ///(Servizio) Fornisce i controlli grafici ed i dati necessari al funzionamento del
  ///           browser di sistema.
  ///</para><para>
  ///(Servis) Sisteme da gezinme pencesinin çalışması için gereken görüntü ve veri kontrolleri sağlar
  ///</para>
  ///</summary>
  public partial class ArchivePage: Page
  {
    ///<summary><para>
    ///(ENG) Updates All Thumbnails Actual Information
    ///</para><para>
    ///(Servis) Tüm küçük resimlerin gerçek bilgisini güncelleştirir
    ///</para>
    ///</summary>
    private void RefreshCreatedThumbs(THUMB_REFRESH_TYPE refreshType)
    {
      // The path stays empty unless the source is a database and a current server is set, so
      // folder-source thumbs receive an empty string in RefreshFileInfo and RefreshFull.
      String realDatabasePath = String.Empty;
      if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE && !_SvrCredentialsList.IsNullCurrentServer())
      {
        realDatabasePath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
      }

      // Children are visited in panel order, and any child that is not a BrowserThumb is ignored.
      foreach (var ctrlThumb in wpBrowserThumbs.Children)
      {
        if (ctrlThumb is BrowserThumb)
        {
          var bt = (BrowserThumb) ctrlThumb;
          switch (refreshType)
          {
            case THUMB_REFRESH_TYPE.PROPERTIES:
              // _ThumbsProps is passed by ref, so the call may reassign the page's shared
              // settings, and later thumbs in the same loop would then see the new value.
              bt.RefreshProperties(ref _ThumbsProps);
              break;
            case THUMB_REFRESH_TYPE.FILEINFO:
              bt.RefreshFileInfo(realDatabasePath);
              break;
            case THUMB_REFRESH_TYPE.INFOCONTROLS:
              bt.RefreshInfoControls();
              break;
            case THUMB_REFRESH_TYPE.IMAGE:
              // The final argument is true here, while RefreshThumbs passes false for the same
              // calls; that and the two extra selective cases below are what set the two methods
              // apart.
              bt.RefreshImage(_ThumbsProps.IsGenericThumbnail, true);
              break;
            case THUMB_REFRESH_TYPE.INFOCONTROLS_IMAGE:
              bt.RefreshInfoControls_Image(_ThumbsProps.IsGenericThumbnail);
              break;
            // All three info refreshes always run, but the image is reloaded only when the thumb
            // still has no image icon, so images that are already loaded are kept.
            case THUMB_REFRESH_TYPE.FULLIFNULLIMAGE:
              bt.RefreshProperties(ref _ThumbsProps);
              bt.RefreshFileInfo(realDatabasePath);
              bt.RefreshInfoControls();
              if (bt.IsNullImageIcon()) bt.RefreshImage(_ThumbsProps.IsGenericThumbnail, true);

              break;
            // Properties are always refreshed, file info and info controls only when the thumb has
            // no info yet, and the image only when its icon is null; a thumb that already has both
            // gets just a property refresh.
            case THUMB_REFRESH_TYPE.FULLSELECTIVE:

              bt.RefreshProperties(ref _ThumbsProps);

              if (bt.IsNullInfo())
              {
                bt.RefreshFileInfo(realDatabasePath);
                bt.RefreshInfoControls();
              }

              if (bt.IsNullImageIcon()) bt.RefreshImage(_ThumbsProps.IsGenericThumbnail, true);

              break;
            case THUMB_REFRESH_TYPE.FULL:
              // Properties are refreshed before RefreshFull, so the full refresh works with the
              // current settings.
              bt.RefreshProperties(ref _ThumbsProps);
              bt.RefreshFull(realDatabasePath, _ThumbsProps.IsGenericThumbnail, true);
              break;
          }
        }
      }
    }


    ///<summary><para>
    ///(ENG) Updates All Thumbnails Actual Information
    ///</para><para>
    ///(Servis) Tüm küçük resimlerin gerçek bilgisini güncelleştirir
    ///</para>
    ///</summary>
    private void RefreshThumbs(THUMB_REFRESH_TYPE refreshType)
    {
      String realDatabasePath = String.Empty;
      if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE && !_SvrCredentialsList.IsNullCurrentServer())
      {
        realDatabasePath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
      }

      foreach (var ctrlThumb in wpBrowserThumbs.Children)
      {
        if (ctrlThumb is BrowserThumb)
        {
          var bt = (BrowserThumb) ctrlThumb;

          // This switch has no FULLIFNULLIMAGE or FULLSELECTIVE case, so passing either of those
          // values does nothing to any thumb here.
          switch (refreshType)
          {
            case THUMB_REFRESH_TYPE.PROPERTIES:
              bt.RefreshProperties(ref _ThumbsProps);
              break;
            case THUMB_REFRESH_TYPE.FILEINFO:
              bt.RefreshFileInfo(realDatabasePath);
              break;
            case THUMB_REFRESH_TYPE.INFOCONTROLS:
              bt.RefreshInfoControls();
              break;
            case THUMB_REFRESH_TYPE.IMAGE:
              bt.RefreshImage(_ThumbsProps.IsGenericThumbnail, false);
              break;
            case THUMB_REFRESH_TYPE.INFOCONTROLS_IMAGE:
              bt.RefreshInfoControls_Image(_ThumbsProps.IsGenericThumbnail);
              break;
            // Unlike the FULL case in RefreshCreatedThumbs, properties are not refreshed before
            // RefreshFull, and false is passed as the last argument.
            case THUMB_REFRESH_TYPE.FULL:
              bt.RefreshFull(realDatabasePath, _ThumbsProps.IsGenericThumbnail, false);
              break;
          }
        }
      }
    }

    ///<summary><para>
    ///(ENG) Updates All Thumbnails Data
    ///</para><para>
    ///(Servis) Tüm küçük resimlerin Verisini günceller
    ///<para></para>
    ///(servis) Tutti i Thumbs Data
    ///</para>
    ///</summary>
    private void RefreshThumbsData()
    {
      String realDatabasePath = String.Empty;
      if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE && !_SvrCredentialsList.IsNullCurrentServer())
      {
        realDatabasePath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
      }

      foreach (var ctrlThumb in wpBrowserThumbs.Children)
      {
        if (ctrlThumb is BrowserThumb)
        {
          var bt = (BrowserThumb) ctrlThumb;

          // Behaves like RefreshThumbsFull(false): no property refresh, only RefreshFull with the
          // current database path and generic-thumbnail flag.
          bt.RefreshFull(realDatabasePath, _ThumbsProps.IsGenericThumbnail, false);
        }
      }
    }

    ///<summary><para>
    ///(ENG) Updates All Thumbnails 
    ///</para><para>
    ///(Servis) Tüm küçük resimlerin gerçek bilgisini ve verisini günceller
    ///</para>
    ///</summary>
    private void RefreshThumbsFull(bool isLoadingImage)
    {
      String realDatabasePath = String.Empty;
      if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE && !_SvrCredentialsList.IsNullCurrentServer())
      {
        realDatabasePath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
      }

      foreach (var ctrlThumb in wpBrowserThumbs.Children)
      {
        if (ctrlThumb is BrowserThumb)
        {
          var bt = (BrowserThumb) ctrlThumb;

          // isLoadingImage is passed straight through as RefreshFull's last argument, so the
          // caller chooses the value that the other methods fix as true or false.
          bt.RefreshFull(realDatabasePath, _ThumbsProps.IsGenericThumbnail, isLoadingImage);
        }
      }
    }

    ///<summary><para>
    ///(ENG) Updates the list of the order Display Thmubnails
    ///</para><para>
    ///(Servis) Ekran Thmubnails düzeninin listesini günceller
    ///</para>
    ///</summary>
    private void RefreshBrowserFileListOrder()
    {
      //Sets the stop for thumbnails and they enter into reordering mode
      StopThumbsThreads();
      // Threads are stopped and the reordering flag is set before the counters are compared, so no
      // further thumbs are started while the order changes.
      _ThumbsListState.IsReordering = true;

      // The list is reloaded only when every thumb whose load was invoked has completed; otherwise
      // nothing is reloaded here and IsReordering stays true.
      if (_ThumbsListState.LoadCompletedThumbsCount == _ThumbsListState.LoadInvokedThumbsCount)
      {
        // A database source reloads with FULL_OPTIMIZED, while a folder source reloads with
        // ORDERCHANGED.
        if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE) LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
        else LoadThumbsList(THUMBSLIST_SHOW_TYPE.ORDERCHANGED);
      }
    }

    ///<summary><para>
    ///(ENG) Changes the order of Sort for Sql Server files
    ///</para><para>
    ///(Servis) SQL Server dosyaları için Sıralama düzeni değiştirir
    ///</para>
    ///</summary>
    private void ChangeSqlServerFileListOrder(ref IQueryable<SqlServerBrowserFile> sqlServerFilesList)
    {
      // SortField is matched as an exact string, and any other value, including null, falls to the
      // default case, which orders by FileName just like the "FileName" case.
      switch (_ThumbsProps.SortField)
      {
        case "FileName":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            // Each branch wraps the caller's query in a new ordered query and writes it back
            // through ref; nothing runs until the query is enumerated, and the provider then
            // translates the ordering.
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.FileName ascending select s);
          }
          else
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.FileName descending select s);
          }
          break;
        case "LastWriteTime":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.LastWriteTime ascending select s);
          }
          else
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.LastWriteTime descending select s);
          }
          break;
        case "Size":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            // Size orders by pixel area SizeX * SizeY, so a 100 x 50 file (5000) sorts before an
            // 80 x 80 file (6400) in ascending order, even though it is wider.
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.SizeX * s.SizeY ascending select s);
          }
          else
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.SizeX * s.SizeY descending select s);
          }
          break;
        case "ColorCount":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            // Colour and stitch ordering reach through the EmbroideryProperties navigation
            // property, so the query provider must be able to follow that relation.
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.EmbroideryProperties.ColorCount ascending select s);
          }
          else
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.EmbroideryProperties.ColorCount descending select s);
          }
          break;
        case "StitchCount":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.EmbroideryProperties.StitchCount ascending select s);
          }
          else
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.EmbroideryProperties.StitchCount descending select s);
          }
          break;
        default:
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.FileName ascending select s);
          }
          else
          {
            sqlServerFilesList = (from s in sqlServerFilesList orderby s.FileName descending select s);
          }
          break;
      }
    }

    ///<summary><para>
    ///(ENG) Changes the order of Sort for Sql Server files
    ///</para><para>
    ///(Servis) SQL Server dosyaları için Sıralama düzeni değiştirir
    ///</para>
    ///</summary>
    private void ChangeSqlServerFileListOrder(ref List<SqlServerBrowserFile> sqlServerFilesList)
    {
      // This overload sorts the in-memory list in place with List.Sort, using the same field
      // switch and the same FileName default as the query overload.
      switch (_ThumbsProps.SortField)
      {
        case "FileName":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            // String.Compare gives a culture-sensitive comparison, and descending order is made by
            // swapping the arguments rather than negating the result.
            sqlServerFilesList.Sort(delegate(SqlServerBrowserFile x, SqlServerBrowserFile y) { return String.Compare(x.FileName, y.FileName); });
          }
          else
          {
            sqlServerFilesList.Sort(delegate(SqlServerBrowserFile x, SqlServerBrowserFile y) { return String.Compare(y.FileName, x.FileName); });
          }
          break;
        case "LastWriteTime":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            // Every non-name field uses a separate ascending or descending comparer instance with
            // SqlServer.SelriRaFiles as its type argument, chosen by SortDirection.
            sqlServerFilesList.Sort(new LastWriteTimeAscendingComparer<SqlServer.SelriRaFiles>());
          }
          else
          {
            sqlServerFilesList.Sort(new LastWriteTimeDescendingComparer<SqlServer.SelriRaFiles>());
          }
          break;
        case "Size":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            sqlServerFilesList.Sort(new SizeAscendingComparer<SqlServer.SelriRaFiles>());
          }
          else
          {
            sqlServerFilesList.Sort(new SizeDescendingComparer<SqlServer.SelriRaFiles>());
          }
          break;
        case "ColorCount":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            sqlServerFilesList.Sort(new ColorAscendingComparer<SqlServer.SelriRaFiles>());
          }
          else
          {
            sqlServerFilesList.Sort(new ColorDescendingComparer<SqlServer.SelriRaFiles>());
          }
          break;
        case "StitchCount":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            sqlServerFilesList.Sort(new StitchAscendingComparer<SqlServer.SelriRaFiles>());
          }
          else
          {
            sqlServerFilesList.Sort(new StitchDescendingComparer<SqlServer.SelriRaFiles>());
          }
          break;
        default:
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            sqlServerFilesList.Sort(delegate(SqlServerBrowserFile x, SqlServerBrowserFile y) { return String.Compare(x.FileName, y.FileName); });
          }
          else
          {
            sqlServerFilesList.Sort(delegate(SqlServerBrowserFile x, SqlServerBrowserFile y) { return String.Compare(y.FileName, x.FileName); });
          }
          break;
      }
    }

    ///<summary><para>
    ///(ENG) Changes the order of Sort for My Sql files
    ///</para><para>
    ///(Servis) MY SQL dosyaları için Sıralama düzeni değiştirir
    ///</para>
    ///</summary>
    private void ChangeMySqlFileListOrder(ref IQueryable<MySqlBrowserFile> mySqlFilesList)
    {
      // Mirrors the SQL Server query overload for MySQL entities, where the related properties are
      // reached through the lowercase embroideryproperties member.
      switch (_ThumbsProps.SortField)
      {
        case "FileName":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.FileName ascending select s);
          }
          else
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.FileName descending select s);
          }
          break;
        case "LastWriteTime":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.LastWriteTime ascending select s);
          }
          else
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.LastWriteTime descending select s);
          }
          break;
        case "Size":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            // Same area ordering as for SQL Server: SizeX times SizeY, ascending or descending.
            mySqlFilesList = (from s in mySqlFilesList orderby s.SizeX * s.SizeY ascending select s);
          }
          else
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.SizeX * s.SizeY descending select s);
          }
          break;
        case "ColorCount":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.embroideryproperties.ColorCount ascending select s);
          }
          else
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.embroideryproperties.ColorCount descending select s);
          }
          break;
        case "StitchCount":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.embroideryproperties.StitchCount ascending select s);
          }
          else
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.embroideryproperties.StitchCount descending select s);
          }
          break;
        default:
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.FileName ascending select s);
          }
          else
          {
            mySqlFilesList = (from s in mySqlFilesList orderby s.FileName descending select s);
          }
          break;
      }
    }

    ///<summary><para>
    ///(ENG) Changes the order of Sort for My Sql files
    ///</para><para>
    ///(Servis) MY SQL dosyaları için Sıralama düzeni değiştirir
    ///</para>
    ///</summary>
    private void ChangeMySqlFileListOrder(ref List<MySqlBrowserFile> mySqlFilesList)
    {
      // Mirrors the SQL Server List overload, sorting in place, with comparers typed on
      // MySql.selrirafiles and a culture-sensitive FileName default.
      switch (_ThumbsProps.SortField)
      {
        case "FileName":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList.Sort(delegate(MySqlBrowserFile x, MySqlBrowserFile y) { return String.Compare(x.FileName, y.FileName); });
          }
          else
          {
            mySqlFilesList.Sort(delegate(MySqlBrowserFile x, MySqlBrowserFile y) { return String.Compare(y.FileName, x.FileName); });
          }
          break;
        case "LastWriteTime":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList.Sort(new LastWriteTimeAscendingComparer<MySql.selrirafiles>());
          }
          else
          {
            mySqlFilesList.Sort(new LastWriteTimeDescendingComparer<MySql.selrirafiles>());
          }
          break;
        case "Size":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList.Sort(new SizeAscendingComparer<MySql.selrirafiles>());
          }
          else
          {
            mySqlFilesList.Sort(new SizeDescendingComparer<MySql.selrirafiles>());
          }
          break;
        case "ColorCount":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList.Sort(new ColorAscendingComparer<MySql.selrirafiles>());
          }
          else
          {
            mySqlFilesList.Sort(new ColorDescendingComparer<MySql.selrirafiles>());
          }
          break;
        case "StitchCount":
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList.Sort(new StitchAscendingComparer<MySql.selrirafiles>());
          }
          else
          {
            mySqlFilesList.Sort(new StitchDescendingComparer<MySql.selrirafiles>());
          }
          break;
        default:
          if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
          {
            mySqlFilesList.Sort(delegate(MySqlBrowserFile x, MySqlBrowserFile y) { return String.Compare(x.FileName, y.FileName); });
          }
          else
          {
            mySqlFilesList.Sort(delegate(MySqlBrowserFile x, MySqlBrowserFile y) { return String.Compare(y.FileName, x.FileName); });
          }
          break;
      }
    }

    ///<summary><para>
    ///(ENG) Search for the first visible Thumb and fill the ThumbsListState data
    ///</para><para>
    ///(Servis) İlk görünür Thumb için ara ve ThumbsListState verilen teslim
    ///</para>
    ///</summary>
    private void SearchVisibleThumbs()
    {
      // Reset first, so -1 remains when there is no list or no visible thumb is found among the
      // first FilesCount thumbs.
      _ThumbsListState.FirstVisibleIndex = -1;

      // Only the list belonging to the active backend is checked; if it is null the method returns
      // with FirstVisibleIndex still -1.
      if (_IsUsingMySql)
      {
        if (_MySqlBrowserFilesList == null) return;
      }
      else
      {
        if (_SqlServerBrowserFilesList == null) return;
      }

      // currentID counts only BrowserThumb children, so it is the thumb's index among thumbs and
      // not among all children of the panel.
      int currentID = 0;

      foreach (var ctrlThumb in wpBrowserThumbs.Children)
      {
        if (ctrlThumb is BrowserThumb)
        {
          var bt = (BrowserThumb) ctrlThumb;

          // The first thumb that is fully or partially inside svBrowserThumbs' viewport wins, and
          // the search stops there.
          if (IsFullyOrPartiallyVisible(bt, svBrowserThumbs))
          {
            _ThumbsListState.FirstVisibleIndex = currentID;
            break;
          }

          currentID++;
          // The scan stops after FilesCount thumbs; for example, with FilesCount 3 and none of the
          // first three visible, the loop ends and the index stays -1.
          if (currentID >= _ThumbsListState.FilesCount)
          {
            break;
          }
        }
      }
    }

    ///<summary><para>
    ///(ENG) Calculates the maximum number of visible thumbs
    ///</para><para>
    ///(Servis) Maksimum görünür küçük resimleri sayısını hesaplar
    ///</para>
    ///</summary>
    private void CalculateMaxVisibleThumbsCount()
    {
      try
      {
        // Rows are rounded up and one more is added, so rows cut at the top and bottom edges while
        // scrolling are counted. Columns are rounded down because only whole columns fit: with a
        // 500 x 650 viewport and 120 x 150 thumbs, that gives 6 rows times 4 columns = 24.
        var visibleRows    = (int) Math.Ceiling(svBrowserThumbs.ActualHeight / _ThumbsProps.ThumbHeight) + 1;
        var visibleColumns = (int) Math.Floor(svBrowserThumbs.ActualWidth  / _ThumbsProps.ThumbWidth);

        _ThumbsListState.MaxVisibleCount = (visibleRows * visibleColumns);
      }
      catch (Exception)
      {
        // Any exception during the calculation leaves MaxVisibleCount at 0 instead of a partial
        // value.
        _ThumbsListState.MaxVisibleCount = 0;
      }
    }

    ///<summary><para>
    ///(ENG) Resizes the height of the total thumbs container
    ///</para><para>
    ///(Servis) Toplam küçük resim container'ı yüksekliğini yeniden boyutlandırır
    ///</para>
    ///</summary>
    private void ResizeThumbsContainerHeight()
    {
      double refHeight = 0;
      try
      {
        // Columns are truncated to whole thumbs, while rows stay fractional so the ratio below
        // keeps its precision.
        var visibleColumns = (int) (svBrowserThumbs.ActualWidth / _ThumbsProps.ThumbWidth);
        var visibleRows    =      (svBrowserThumbs.ActualHeight / _ThumbsProps.ThumbHeight);

        // Fractional row count needed for all files; for example, 10 files in 4 columns gives 2.5
        // rows.
        var currentRows = (double) _ThumbsListState.FilesCount / visibleColumns;

        // ActualHeight / visibleRows equals ThumbHeight, so this is currentRows * ThumbHeight plus
        // one spare thumb row; with ThumbHeight 100 and 2.5 rows that gives 250 + 100 = 350.
        refHeight = (svBrowserThumbs.ActualHeight * currentRows / visibleRows) + _ThumbsProps.ThumbHeight;
      }
      catch (Exception)
      {
        refHeight = 0;
      }

      // When the viewport is narrower than one thumb, visibleColumns is 0 and dividing a positive
      // double by it gives infinity rather than throwing, so the height falls back to 0.
      if (double.IsInfinity(refHeight)) refHeight = 0;

      wpBrowserThumbs.Height = refHeight;
    }

    ///<summary><para>
    ///(ENG) Checks if on the current you can create a cluster of thumbs (bunch)
    ///</para><para>
    ///(Servis) Şimdiki zamanda bir küçük resim demeti (topluluFunk) oluşturmak mümkün mü diye kontrol eder
    ///</para>
    ///</summary>
    private bool IsCreatableThumbsCluster(int currentIndex, int newThumbsCount)
    {
      // Returns true only for an index inside the new range that ends a full cycle or is the last
      // new thumb; with a cycle size of 10 and 25 new thumbs, indices 9, 19 and 24 return true.
      bool isCreatable = currentIndex < newThumbsCount;

      if (isCreatable)
      {
        isCreatable = (((currentIndex + 1) % THUMBS_COUNT_PER_CYCLE) == 0 || ((currentIndex + 1) == newThumbsCount));
      }

      return isCreatable;
    }

    ///<summary><para>
    ///(ENG) Return all the files present in the specific folder
    ///</para><para>
    ///(Servis) Belirli klasöründe mevcut tüm dosyaları dönüşü
    ///</para>
    ///</summary>
    private string[] GetFilesFromFolder(string realFolderPath, string strPrefix, string strExtensions, System.IO.SearchOption searchOption)
    {
      // Each ';'-separated extension is joined to the prefix to form one search pattern; for
      // example, prefix "abc" with "*.txt;*.png" gives "abc*.txt" and "abc*.png".
      string[] arrExtensions = strExtensions.Split(';');
      var      arrFiles      = new List<string>();

      foreach (string strExt in arrExtensions)
      {
        string searchFilter = strPrefix + strExt;
        try
        {
          // A pattern that throws is skipped, so the other patterns still contribute; overlapping
          // patterns can add the same path twice, because AddRange does not remove duplicates.
          arrFiles.AddRange(System.IO.Directory.GetFiles(realFolderPath, searchFilter, searchOption));
        }
        catch (Exception)
        {
          continue;
        }
      }

      // Paths from all patterns are merged into one list and sorted with the default string
      // comparer on the full path.
      arrFiles.Sort();
      return arrFiles.ToArray();
    }

    ///<summary><para>
    ///(ENG) Loads all the files of the specified directory (displays the name of each file)
    ///</para><para>
    ///(Servis) Belirlenen dizinin tüm dosyalarını (her dosyanın adını görüntüler) yükler
    ///</para>
    ///</summary>
    private void LoadFilesFromFolder()
    {
      var   result     = true;
      long  caselCount;

      // Both backend lists and all selection state are cleared before any disk access, so callers
      // see an empty list while the load runs or after it fails.
      _SqlServerBrowserFilesList = null;
      _SqlServerBrowserFilesList = new List<SqlServerBrowserFile>();
      _MySqlBrowserFilesList = null;
      _MySqlBrowserFilesList = new List<MySqlBrowserFile>();
      _ThumbsListState.FilesCount = 0;
      _ThumbsListState.SelectedFileIDs = new List<long>();
      _ThumbsListState.SelectedFilesCount = 0;
      _ThumbsListState.LastSelectedFileID = -1;

      // A filter string that contains "*.*" anywhere collapses to just "*.*", so every file is
      // matched once instead of once per pattern.
      String currentPrefix = _ThumbsProps.Filters;
      if (currentPrefix.Contains("*.*"))
      {
        currentPrefix = "*.*";
      }

      var arrDirToSearch = currentPrefix.Split(';');
      result = arrDirToSearch.Length > 0;
      if (result)
      {
        var filesPath = new List<string>();

        //Check connectivity, in some cases we hanged
        result = System.IO.Directory.Exists(_ThumbsProps.FolderPath);
        //Directory.Exists does not work for remote path with an existing folder
        if (result && _ThumbsProps.FolderPath.StartsWith(@"\\"))
        {
          // For a UNC path, there must be a backslash after the server name with at least one
          // character after it; "\\server" and "\\server\" fail, while "\\server\share" passes.
          int i = _ThumbsProps.FolderPath.IndexOf(@"\", 2);
          result = i != -1 && _ThumbsProps.FolderPath.Length > i + 1;
        }
        if (result)
        {
          try
          {
            var currentDir = new System.IO.DirectoryInfo(_ThumbsProps.FolderPath);
            foreach (string filter in arrDirToSearch)
            {
              // A stop request ends the scan and marks the load as failed, so the reset below
              // discards any files already collected.
              if (_IsStoppedBrowserThumbsListThread)
              {
                result = false;
                break;
              }

              try
              {
                // A search string starting with '*' means a case-insensitive "contains" match on
                // the file name after the leading stars are trimmed, so "*rose" matches "redrose";
                // otherwise it is a case-insensitive prefix match. An exception here, including a
                // null SearchString, fails the whole load.
                if (_ThumbsProps.SearchString.StartsWith("*"))
                {
                  var searchString = _ThumbsProps.SearchString.TrimStart('*');
                  filesPath.AddRange(currentDir.GetFiles(filter, _ThumbsProps.SearchDirOption).Where(p => p.Name.IndexOf(searchString,StringComparison.OrdinalIgnoreCase)>=0 ).Select(q => q.FullName));
                }
                else
                {
                  filesPath.AddRange(currentDir.GetFiles(filter, _ThumbsProps.SearchDirOption).Where(p => p.Name.StartsWith(_ThumbsProps.SearchString, StringComparison.OrdinalIgnoreCase)).Select(q => q.FullName));
                }

              }
              catch (Exception)
              {
                result = false;
                break;
              }
            }
            currentDir = null;
          }
          catch (Exception)
          {
            result = false;
          }
        }

        if (result)
        {
          // Selection state is cleared again just before the list is filled, so the file IDs built
          // below start from a clean selection.
          _ThumbsListState.FilesCount = 0;
          _ThumbsListState.SelectedFileIDs = new List<long>();
          _ThumbsListState.SelectedFilesCount = 0;
          _ThumbsListState.LastSelectedFileID = -1;

          caselCount = 0;
          foreach (string fp in filesPath)
          {
            if (_IsStoppedBrowserThumbsListThread)
            {
              result = false;
              break;
            }

            // Folder files are always stored as SqlServerBrowserFile, whatever backend is in use,
            // and FileID is the discovery index (0, 1, 2, …) assigned before sorting, so after
            // sorting the IDs no longer match list positions.
            var bf = new SqlServerBrowserFile();
            bf.FileID = caselCount;
            bf.FilePath = fp;
            bf.FileName = System.IO.Path.GetFileName(fp);

            //Manages files If in Only Online
            System.IO.FileInfo fi = new System.IO.FileInfo(fp);
            System.IO.FileAttributes attr = fi.Attributes;

            // Files that carry the Offline attribute are marked Online_only.
            if ((attr & System.IO.FileAttributes.Offline) != 0)
            {
              bf.Online_only = true;
            }

            var sortField = _ThumbsProps.SortField;
            bf.LoadFieldInfoFromFile(sortField); //Additional information necessary only for sorting

            _SqlServerBrowserFilesList.Add(bf);
            // FilesCount grows with the list, so after a complete loop it equals the number of
            // files added.
            _ThumbsListState.FilesCount++;
            caselCount++;
          }

          // The finished list is sorted in place by the current SortField and SortDirection before
          // it is used.
          ChangeSqlServerFileListOrder(ref _SqlServerBrowserFilesList);
        }

        // On any failure or stop, both lists and the selection state are reset to empty, so a
        // partial result is never kept.
        if (!result)
        {
          _SqlServerBrowserFilesList = null;
          _SqlServerBrowserFilesList = new List<SqlServerBrowserFile>();
          _MySqlBrowserFilesList = null;
          _MySqlBrowserFilesList = new List<MySqlBrowserFile>();
          _ThumbsListState.FilesCount = 0;
          _ThumbsListState.SelectedFileIDs = new List<long>();
          _ThumbsListState.SelectedFilesCount = 0;
          _ThumbsListState.LastSelectedFileID = -1;
        }
      }
    }
  }
}
