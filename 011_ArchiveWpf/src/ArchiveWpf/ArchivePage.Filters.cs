/*
 * Builds file-type filter text for the archive page's browser and keeps the database file count in
 * step between stored state and the screen. One method reads the check boxes in two filter list
 * boxes and joins the checked extension texts into one semicolon-separated pattern, treating the
 * last row of the first list as a catch-all. Another picks filter strings for the current
 * _OpenOperation, mixing fixed entries with ones from m_EmbReq's DataFlowManager when m_EmbReq is
 * set. It uses a helper that skips an entry whose pattern is already listed. The two count
 * updaters change _ThumbsListState first and then pass the new total to the UI thread through the
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ArchiveWpf
{
    public partial class ArchivePage : Page
    {
        #region Methods
        /// <summary>
        /// Joins the extension text of each checked row into one pattern, in a fixed order: the
        /// lstFilters rows except the last, then every lstMoreFilters row, then "*.*" if the last
        /// lstFilters row is checked. For example, checked rows "*.cxm" in lstFilters and "*.dst"
        /// in lstMoreFilters, with the catch-all checked, give "*.cxm;*.dst;*.*".
        /// </summary>
        private string GetSelectedFiltersString()
        {
            // Starts empty so that the first piece goes in without a leading separator.
            string pattern = "";
            {
                // The bound stops one short of the end because the last lstFilters row is the
                // catch-all, handled after both loops.
                for (int i = 0; i < lstFilters.Items.Count - 1; i++)
                {
                    var filterCheckBox = GetFilterCheckBoxInFiltersListBox(lstFilters, i);
                    // A check box whose IsChecked is null counts as unchecked.
                    if (filterCheckBox.IsChecked.HasValue && filterCheckBox.IsChecked.Value)
                    {
                        var extensionTextBox = GetExtensionTextBoxInFiltersListBox(lstFilters, i);
                        if (pattern == "")
                        {
                            pattern = extensionTextBox.Text;
                        }
                        else
                        {
                            pattern = pattern + ";" + extensionTextBox.Text;
                        }
                    }
                }

                // Unlike the first loop, this one covers every row and skips rows where no check
                // box is found.
                for (int i = 0; i <= lstMoreFilters.Items.Count - 1; i++)
                {
                    System.Windows.Controls.CheckBox chk = GetFilterCheckBoxInFiltersListBox(lstMoreFilters, i);
                    if (chk != null)
                    {
                        if (chk.IsChecked.HasValue && chk.IsChecked.Value)
                        {
                            var extensionTextBox = GetExtensionTextBoxInFiltersListBox(lstMoreFilters, i);
                            if (pattern == "")
                            {
                                pattern = extensionTextBox.Text;
                            }
                            else
                            {
                                pattern = pattern + ";" + extensionTextBox.Text;
                            }
                        }
                    }
                }

                // The catch-all is read last, so "*.*" always ends the pattern when present; it
                // adds no extension text of its own.
                var catchAllCheckBox = GetFilterCheckBoxInFiltersListBox(lstFilters, lstFilters.Items.Count - 1);
                if (catchAllCheckBox != null)
                {
                    if (catchAllCheckBox.IsChecked.HasValue)
                    {
                        if (catchAllCheckBox.IsChecked.Value)
                        {
                            if (pattern == "")
                            {
                                pattern = "*.*";
                            }
                            else
                            {
                                pattern = pattern + ";*.*";
                            }
                        }
                    }
                }
            }
            // Returns "" when no box is checked.
            return pattern;
        }

        /// <summary>
        /// Returns the filter strings for the browse dialog for the current _OpenOperation. Fixed
        /// entries and plugin entries are added in a per-case order, and "*.*" is appended last
        /// unless the case clears addLmu. An operation with no case here yields only "*.*".
        /// </summary>
        private List<string> CreateFiltersOpenWindow()
        {
            List<string> Filters = new List<string>();
            // Stays null when m_EmbReq is unset, and the import filters are then left out.
            List<string> pluginImportFilters = null;
            if ((m_EmbReq != null))
            {
                pluginImportFilters = m_EmbReq.DataFlowManager.GetFilters();
            }
            // Despite its name, this flag only decides whether "*.*" is appended after the switch;
            // the cases that clear it end without a catch-all.
            bool addLmu = true;
            switch (_OpenOperation)
            {
                case BrowserOperation.OpenEmbroidery:
                    Filters.Add("(*.cxm)");
                    if ((pluginImportFilters != null))
                    {
                        foreach (string plugFilter in pluginImportFilters)
                        {
                            Filters.Add(plugFilter);
                        }
                    }
                    // The .pmu and .lmu entries go through AddFilter after the plugin filters, so
                    // they are skipped when a plugin entry already carries the same pattern.
                    AddFilter(Filters, "Embroideries Files (*.pmu)");
                    AddFilter(Filters, "Embroideries Files (*.lmu)");
                    break;
                case BrowserOperation.OpenDocuments:
                    if ((pluginImportFilters != null))
                    {
                        foreach (string plugFilter in pluginImportFilters)
                        {
                            Filters.Add(plugFilter);
                        }
                    }
                    // Added directly, so it is not checked for duplicates, while the .tgl entry
                    // below is.
                    Filters.Add("Focus Files (*.fcs)");
                    AddFilter(Filters, "Focus Files (*.tgl)");
                    Filters.Add("(*.cxm)");
                    AddFilter(Filters, "Embroideries Files (*.pmu)");
                    AddFilter(Filters, "Embroideries Files (*.lmu)");
                    break;
                case BrowserOperation.EditDocument:
                case BrowserOperation.EditDocumentInArchive:
                case BrowserOperation.OpenPieceDocument:
                case BrowserOperation.PreviewDocumentInArchive:
                case BrowserOperation.OpenDocument:
                    Filters.Add("(*.cxm)");
                    // Stays true only for EditDocument and EditDocumentInArchive. It is passed to
                    // GetEmbroideryFilters and also decides whether the .lmu entry is offered.
                    bool withDocumentImport = true;
                    if (_OpenOperation == BrowserOperation.OpenPieceDocument || _OpenOperation == BrowserOperation.PreviewDocumentInArchive || _OpenOperation == BrowserOperation.OpenDocument)
                    {
                        withDocumentImport = false;
                    }
                    List<string> pluginFilters = null;
                    if ((m_EmbReq != null))
                    {
                        // The returned list is walked without a null check, so
                        // GetEmbroideryFilters must return a list when m_EmbReq is set.
                        pluginFilters = m_EmbReq.DataFlowManager.GetEmbroideryFilters(withDocumentImport);
                        foreach (string plugFilter in pluginFilters)
                        {
                            Filters.Add(plugFilter);
                        }
                    }
                    AddFilter(Filters, "Embroideries Files (*.pmu)");
                    if (withDocumentImport)
                    {
                        AddFilter(Filters, "Embroideries Files (*.lmu)");

                    }
                    break;
                case BrowserOperation.OpenBitmapDocument:
                    Filters.Add("Focus Files (*.fcs)");
                    Filters.Add("Focus Files (*.tgl)");
                    break;
                case BrowserOperation.OpenProject:
                case BrowserOperation.SaveProject:
                case BrowserOperation.ReopenProject:
                case BrowserOperation.SaveProjectArchive:
                    Filters.Add("(*.cxm)");
                    // SaveProjectArchive shares this case but is the only one of its four
                    // operations that gets no "*.*".
                    if (_OpenOperation == BrowserOperation.SaveProjectArchive)
                    {
                        addLmu = false;
                    }
                    break;
                case BrowserOperation.ArchiveMachineProject:
                    Filters.Add("MOT  (*.cxm)");
                    addLmu = false;
                    break;
                case BrowserOperation.ArchiveExportImage:
                    // The first entry groups the common raster formats into one pattern; the
                    // entries after it each name one format.
                    Filters.Add("(*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff;*.pcx)");
                    Filters.Add("AFX  (*.afx)");
                    Filters.Add("AT&T Group 4 (*.att)");
                    Filters.Add("Brook Trout (*.301)");
                    Filters.Add("CALS (*.cal)");
                    Filters.Add("CIF (*.cif)");
                    Filters.Add("Clip Board (*.clp)");
                    Filters.Add("DICOM (*.dcm)");
                    Filters.Add("FlashPix (*.fpx)");
                    Filters.Add("Gem IMG (*.img)");
                    Filters.Add("Halo CUT (*.cut)");
                    Filters.Add("IBM IOCA (*.ica)");
                    Filters.Add("IBM MO:DCA (*.mod)");
                    Filters.Add("IFF ILBM (*.iff)");
                    Filters.Add("Imnet (*.imt)");
                    Filters.Add("Kofax (*.kfx)");
                    Filters.Add("Laser View (*.lv)");
                    Filters.Add("Mac Paint (*.mac)");
                    Filters.Add("Mac Pict (*.pct)");
                    Filters.Add("Meta File (*.wmf)");
                    Filters.Add("MS Paint (*.msp)");
                    Filters.Add("Multipage PCX (*.dcx)");
                    Filters.Add("NCR (*.ncr)");
                    Filters.Add("PBM (*.pbm)");
                    Filters.Add("PCT (*.pct)");
                    Filters.Add("PCX (*.pcx)");
                    Filters.Add("PGM (*.pgm)");
                    Filters.Add("Photo CD (*.pcd)");
                    Filters.Add("Photo Shop (*.psd)");
                    Filters.Add("Postscript (*.eps)");
                    Filters.Add("PPM (*.ppm)");
                    Filters.Add("Silicon Graphics (*.sgi)");
                    Filters.Add("Story Board (*.gx2)");
                    Filters.Add("Sun Raster (*.ras)");
                    Filters.Add("Targa (*.tga)");
                    Filters.Add("Windows DIB (*.dib)");
                    Filters.Add("Windows RLE (*.rle)");
                    Filters.Add("Windows ICON (*.ico)");
                    Filters.Add("Word Perfect (*.wpg)");
                    Filters.Add("X Bitmap (*.xbm)");
                    Filters.Add("X Pixmap (*.xpm)");
                    Filters.Add("X Window Dump (*.xwd)");
                    break;
                case BrowserOperation.ArchiveBkg:
                    Filters.Add("BKG  (*.bkg)");
                    Filters.Add("STF  (*.stf)");
                    addLmu = false;
                    break;
                case BrowserOperation.OpenBkg:
                case BrowserOperation.SaveBkg:
                    Filters.Add("STF  (*.stf)");
                    addLmu = false;
                    break;
                case BrowserOperation.OpenPlt:
                    Filters.Add("HPGL  (*.plt)");
                    break;
                case BrowserOperation.OpenMetafile:
                    Filters.Add("Windows MetaFile  (*.wmf)");
                    Filters.Add("Windows Enhanched MetaFile  (*.emf)");
                    break;
                case BrowserOperation.OpenWmf:
                    Filters.Add("Windows MetaFile  (*.wmf)");
                    break;
                case BrowserOperation.OpenEmf:
                    Filters.Add("Windows Enhanched MetaFile  (*.emf)");
                    break;
                case BrowserOperation.OpenSingleVector:
                    if ((m_EmbReq != null))
                    {
                        List<string> filt = m_EmbReq.DataFlowManager.GetShapeFilters(false);
                        foreach (string f in filt)
                        {
                            // Matching is by substring on the whole filter string, description
                            // included, so any entry whose text contains "ai" anywhere is kept as
                            // well.
                            if (f.Contains("dxf") || f.Contains("dwg") || f.Contains("ai") || f.Contains("eps"))
                            {
                                Filters.Add(f);
                            }
                        }
                    }
                    break;
                case BrowserOperation.ImportAutoDetect:
                    Filters.Add("(*.cxm)");
                    if ((m_EmbReq != null))
                    {
                        // Passes true here, where OpenSingleVector passes false, and adds every
                        // returned entry without filtering.
                        List<string> filt = m_EmbReq.DataFlowManager.GetShapeFilters(true);
                        foreach (string f in filt)
                        {
                            Filters.Add(f);
                        }
                    }
                    break;
                case BrowserOperation.OpenPatternDocument:
                    Filters.Add("Focus Files (*.fcs)");
                    addLmu = false;
                    break;
                case BrowserOperation.OpenDocumentExceptOpenPiece:
                    Filters.Add("Focus Files (*.fcs)");
                    Filters.Add("(*.cxm)");
                    if ((m_EmbReq != null))
                    {
                        List<string> filt = m_EmbReq.DataFlowManager.GetShapeFilters(true);
                        foreach (string f in filt)
                        {
                            Filters.Add(f);
                        }
                    }
                    // Goes through AddFilter after the shape filters, so a plugin entry that
                    // already contains "*.tgl)" suppresses this one.
                    AddFilter(Filters, "Focus Files (*.tgl)");
                    break;
                case BrowserOperation.OpenDocumentExceptEdit:
                    Filters.Add("Focus Files (*.fcs)");
                    Filters.Add("(*.cxm)");
                    if ((m_EmbReq != null))
                    {
                        List<string> filt = m_EmbReq.DataFlowManager.GetShapeFilters(true);
                        foreach (string f in filt)
                        {
                            Filters.Add(f);
                        }
                    }
                    break;
            }

            // Appended after every case so the catch-all is always the last entry.
            if (addLmu)
            {
                Filters.Add("*.*");
            }

            return Filters;
        }

        /// <summary>
        /// Adds Filter to Filters unless an existing entry already contains Filter's text from its
        /// first '*' onward. Filter must contain '*'; otherwise IndexOf gives -1 and Substring
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void AddFilter(List<string> Filters, string Filter)
        {
            int pos = Filter.IndexOf('*');
            // The tail keeps everything after the star, closing parenthesis included. For example,
            // "Embroideries Files (*.pmu)" gives "*.pmu)", which matches an existing "(*.pmu)" or
            // "Other (*.pmu)" whatever the description.
            string str = Filter.Substring(pos, Filter.Length - pos);
            {
                bool ItemAlreadyExist = false;
                {
                    foreach (string s in Filters)
                    {
                        // The first match is enough to reject the new entry, so the scan stops
                        // there.
                        if (s.Contains(str))
                        {
                            ItemAlreadyExist = true;
                            break;
                        }
                    }
                }

                if (!ItemAlreadyExist)
                {
                    Filters.Add(Filter);
                }
            }
        }

        /// <summary>
        /// Replaces the stored total with a fresh count from the database, then has the UI thread
        /// show it.
        /// </summary>
        private void UpdateDatabaseTotalFilesCount()
        {
            _ThumbsListState.DatabaseTotalFilesCount = GetFilesCountInDatabase();
            // Dispatcher.Invoke is synchronous, so the caller waits until UpdateDbTotalFilesCount
            // has run on the UI thread at SystemIdle priority. It receives the value just stored.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateDbTotalFilesCount), _ThumbsListState.DatabaseTotalFilesCount);
        }

        /// <summary>
        /// Adjusts the stored total by addCount instead of recounting the database; a negative
        /// addCount lowers it. For example, 120 stored with addCount 3 stores and shows 123.
        /// </summary>
        private void UpdateDatabaseTotalFilesCount(int addCount)
        {
            _ThumbsListState.DatabaseTotalFilesCount =
                _ThumbsListState.DatabaseTotalFilesCount + addCount;
            // The update runs after the stored total changes, so the screen gets the adjusted
            // value.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateDbTotalFilesCount), _ThumbsListState.DatabaseTotalFilesCount);
        }
        #endregion
    }
}
