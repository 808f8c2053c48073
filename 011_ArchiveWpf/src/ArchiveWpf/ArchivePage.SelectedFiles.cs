/*
 * Looks up one property of the first selected file on the archive page and converts it to the
 * caller's type T. The file ID comes from _ThumbsListState, and the propName string picks which
 * column or member is read. The value is then converted with TConverter, or with
 * TConverterNullableSizeF for sizes. For SQL Server, a DATABASE source type is queried through an
 * Entity Framework context, while any other source type is searched in the in-memory
 * _SqlServerBrowserFilesList; the MySQL variant always queries its database. Every failure path
 * returns default(T) instead of throwing, and GetSelectedBrowserFiles picks the MySQL or SQL
 * Server multi-file helper from the _IsUsingMySql flag.
 */
using AppResources;
using ArchiveWpf.MySql;
using ArchiveWpf.SqlServer;
using Archive_SelriRa;
using BrowserCommon;
using BrowserIO;
using CatalogueEmbroidery;
using DataVirtualization;
using EmbroideryRequest;
using ExifLib;
using FocusCanvas;
using FocusCommon;
using M3Clr;
using M3ComCommon;
using M3Device;
using M3DeviceCategories;
using M3DeviceStringsCode;
using M3PrintForms;
using M3PrintFormsPages;
using M3ProgressBar;
using M3ThreadCharts;
using M3XmlDataManager;
using MarqueeControl;
using MarqueeSelection;
using Microsoft.Win32;
using MySql.Data.Entity;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using SerializedCollections;
using StatusMessageViewModelForms;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Linq;
using System.Data.Odbc;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Microsoft.VisualBasic.FileIO;
using ThumbListServerWpf;
using ThumbListData;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage : Page
    {
        /// <summary>
        /// Returns the named property of the first selected file as T. The recognised names are
        /// FileName, FilePath, RealFilePath, IsLocked, SizeXY, StitchCount and ColorCount, and any
        /// other name yields FilePath. For a DATABASE source the value is read from SQL Server; for
        /// any other source it is read from _SqlServerBrowserFilesList.
        /// </summary>
        private T GetFirstSelectedSqlServerBrowserFile<T>(string propName)
        {
            // default(T) is the result of every early exit: null for reference types, or
            // zero/false for value types. Callers therefore cannot tell "not found" from a genuine
            // default value.
            T firstSelectedBrowserFile = default(T);

            // With nothing selected, no query runs and default(T) is returned at the end of the
            // method.
            if (_ThumbsListState.SelectedFilesCount > 0)
            {
                // Only this one ID is used; any other selected files are ignored by this method.
                Int64 firstSelectedFileID = _ThumbsListState.SelectedFileIDs.First();

                if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    // The root path stays empty when there is no current server, which makes the
                    // check below fail, so no connection is attempted.
                    string databaseRealRootPath = String.Empty;
                    if (!_SvrCredentialsList.IsNullCurrentServer())
                    {
                        databaseRealRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
                    }

                    // Both the page's folder path and the database root path must be non-empty
                    // before a context is created; otherwise default(T) is returned.
                    if ((!String.IsNullOrEmpty(_ThumbsProps.FolderPath)) && (!String.IsNullOrEmpty(databaseRealRootPath)))
                    {
                        string conStr = _SvrCredentialsList.GetCurrentModelConnectionString();
                        string _serverName = _SvrCredentialsList.GetCurrentServerName();

                        try
                        {
                            // The context is disposed when the using block ends, so each query
                            // below is fully materialised with First inside the block.
                            using (var sqlServerRequestArchive = new dboSqlServerEntities(conStr))
                            {
                                // When the database does not exist, no query is sent and
                                // default(T) is returned.
                                if (sqlServerRequestArchive.Database.Exists())
                                {
                                    if (propName == "FileName")
                                    {
                                        // The where/select part is translated to SQL and fetches
                                        // only the FileName column. AsEnumerable moves the
                                        // conversion through TConverter.ChangeType to the client,
                                        // because it is not a translatable expression. When no row
                                        // has this FileID, First throws, and the catch below turns
                                        // that into default(T).
                                        firstSelectedBrowserFile = (from selriRaFile in sqlServerRequestArchive.SelriRaFiles
                                                                    where selriRaFile.FileID == firstSelectedFileID
                                                                    select selriRaFile.FileName).AsEnumerable().Select(v => TConverter.ChangeType<T>(v)).First<T>();
                                    }
                                    else if (propName == "FilePath")
                                    {
                                        firstSelectedBrowserFile = (from selriRaFile in sqlServerRequestArchive.SelriRaFiles
                                                                    where selriRaFile.FileID == firstSelectedFileID
                                                                    select selriRaFile.FilePath).AsEnumerable().Select(v => TConverter.ChangeType<T>(v)).First<T>();
                                    }
                                    else if (propName == "RealFilePath")
                                    {
                                        // The real path is plain string concatenation of the root
                                        // path and the stored relative FilePath, with no separator
                                        // inserted. For example, root "D:\Arc" and FilePath
                                        // "\x\a.dst" give "D:\Arc\x\a.dst", so the stored path
                                        // must carry its own leading separator.
                                        firstSelectedBrowserFile = (from selriRaFile in sqlServerRequestArchive.SelriRaFiles
                                                                    where selriRaFile.FileID == firstSelectedFileID
                                                                    select selriRaFile.FilePath).AsEnumerable().Select(v => TConverter.ChangeType<T>(databaseRealRootPath + v)).First<T>();

                                    }
                                    else if (propName == "IsLocked")
                                    {
                                        // IsLocked is converted from its database type to T by
                                        // TConverter, so a caller asking for T = bool relies on
                                        // that conversion succeeding.
                                        firstSelectedBrowserFile = (from selriRaFile in sqlServerRequestArchive.SelriRaFiles
                                                                    where selriRaFile.FileID == firstSelectedFileID
                                                                    select selriRaFile.IsLocked).AsEnumerable().Select(v => TConverter.ChangeType<T>(v)).First<T>();
                                    }
                                    else if (propName == "SizeXY")
                                    {
                                        // Only SizeX and SizeY are fetched, through an anonymous
                                        // projection. They are then combined into a NullableSizeF
                                        // and converted with TConverterNullableSizeF rather than
                                        // TConverter.
                                        firstSelectedBrowserFile = (from selriRaFile in sqlServerRequestArchive.SelriRaFiles
                                                                    where selriRaFile.FileID == firstSelectedFileID
                                                                    select new { selriRaFile.SizeX, selriRaFile.SizeY }).AsEnumerable().Select(s => TConverterNullableSizeF.ChangeType<T>(new NullableSizeF(s.SizeX, s.SizeY))).First<T>();
                                    }
                                    else if (propName == "StitchCount")
                                    {
                                        // Stitch count is read from the EmbroideryProperties set,
                                        // matched on EmbroideryID equal to the file ID, not from
                                        // SelriRaFiles. If the file has no properties row, First
                                        // throws and the result is default(T).
                                        firstSelectedBrowserFile = (from embroideryProperty in sqlServerRequestArchive.EmbroideryProperties
                                                                    where embroideryProperty.EmbroideryID == firstSelectedFileID
                                                                    select embroideryProperty).AsEnumerable().Select(p => TConverter.ChangeType<T>(p == null ? null : p.StitchCount)).First<T>();
                                    }
                                    else if (propName == "ColorCount")
                                    {
                                        // Same lookup as StitchCount, reading ColorCount from the
                                        // EmbroideryProperties row whose EmbroideryID equals the
                                        // file ID.
                                        firstSelectedBrowserFile = (from embroideryProperty in sqlServerRequestArchive.EmbroideryProperties
                                                                    where embroideryProperty.EmbroideryID == firstSelectedFileID
                                                                    select embroideryProperty).AsEnumerable().Select(p => TConverter.ChangeType<T>(p == null ? null : p.ColorCount)).First<T>();
                                    }
                                    else
                                    {
                                        // Fallback for any unrecognised propName: it returns the
                                        // stored FilePath, exactly as the "FilePath" branch does.
                                        firstSelectedBrowserFile = (from selriRaFile in sqlServerRequestArchive.SelriRaFiles
                                                                    where selriRaFile.FileID == firstSelectedFileID
                                                                    select selriRaFile.FilePath).AsEnumerable().Select(v => TConverter.ChangeType<T>(v)).First<T>();
                                    }
                                }
                                else
                                {
                                    return firstSelectedBrowserFile;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Every exception ends up here: connection or query failures, First
                            // finding no match, or a failed ChangeType conversion. Each is
                            // swallowed, and default(T) is returned.
                            return firstSelectedBrowserFile;
                        }
                    }
                    else
                    {
                        // Reached when the folder path or the database root path is empty.
                        return firstSelectedBrowserFile;
                    }
                }
                else
                {
                    // Non-database source: the same property names are resolved against the
                    // in-memory list, with no connection or context involved.
                    try
                    {
                        if (propName == "FileName")
                        {
                            // This is a LINQ to Objects scan, so the conversion can run inside the
                            // select. First throws when the ID is missing from the list, and the
                            // catch returns default(T).
                            firstSelectedBrowserFile = (from sqlServerBrowserFile in _SqlServerBrowserFilesList
                                                        where sqlServerBrowserFile.FileID == firstSelectedFileID
                                                        select TConverter.ChangeType<T>(sqlServerBrowserFile.FileName)).First<T>();

                        }
                        else if (propName == "FilePath")
                        {
                            firstSelectedBrowserFile = (from sqlServerBrowserFile in _SqlServerBrowserFilesList
                                                        where sqlServerBrowserFile.FileID == firstSelectedFileID
                                                        select TConverter.ChangeType<T>(sqlServerBrowserFile.FilePath)).First<T>();
                        }
                        else if (propName == "RealFilePath")
                        {
                            // Here the real path comes from each list item's GetRealFilePath, not
                            // from concatenating the database root path as the database branch
                            // does.
                            firstSelectedBrowserFile = (from sqlServerBrowserFile in _SqlServerBrowserFilesList
                                                        where sqlServerBrowserFile.FileID == firstSelectedFileID
                                                        select TConverter.ChangeType<T>(sqlServerBrowserFile.GetRealFilePath())).First<T>();
                        }
                        else if (propName == "IsLocked")
                        {

                            firstSelectedBrowserFile = (from sqlServerBrowserFile in _SqlServerBrowserFilesList
                                                        where sqlServerBrowserFile.FileID == firstSelectedFileID
                                                        select TConverter.ChangeType<T>(sqlServerBrowserFile.IsLocked)).First<T>();

                        }
                        else if (propName == "SizeXY")
                        {
                            // Builds the NullableSizeF directly from the item's SizeX and SizeY
                            // and converts it with TConverterNullableSizeF, mirroring the database
                            // SizeXY branch.
                            firstSelectedBrowserFile = (from sqlServerBrowserFile in _SqlServerBrowserFilesList
                                                        where sqlServerBrowserFile.FileID == firstSelectedFileID
                                                        select TConverterNullableSizeF.ChangeType<T>(new NullableSizeF(sqlServerBrowserFile.SizeX, sqlServerBrowserFile.SizeY))).First<T>();
                        }
                        else if (propName == "StitchCount")
                        {
                            // The ?. operator passes null to ChangeType when the item has no
                            // EmbroideryProperties, instead of throwing a NullReferenceException.
                            firstSelectedBrowserFile = (from sqlServerBrowserFile in _SqlServerBrowserFilesList
                                                        where sqlServerBrowserFile.FileID == firstSelectedFileID
                                                        select TConverter.ChangeType<T>(sqlServerBrowserFile.EmbroideryProperties?.StitchCount)).First<T>();
                        }
                        else if (propName == "ColorCount")
                        {
                            firstSelectedBrowserFile = (from sqlServerBrowserFile in _SqlServerBrowserFilesList
                                                        where sqlServerBrowserFile.FileID == firstSelectedFileID
                                                        select TConverter.ChangeType<T>(sqlServerBrowserFile.EmbroideryProperties?.ColorCount)).First<T>();
                        }
                        else
                        {
                            // Unknown property names fall back to FilePath, matching the database
                            // branch.
                            firstSelectedBrowserFile = (from sqlServerBrowserFile in _SqlServerBrowserFilesList
                                                        where sqlServerBrowserFile.FileID == firstSelectedFileID
                                                        select TConverter.ChangeType<T>(sqlServerBrowserFile.FilePath)).First<T>();
                        }
                    }
                    catch (Exception)
                    {
                        // A missing ID or a failed conversion ends here and yields default(T).
                        return firstSelectedBrowserFile;
                    }
                }
            }

            // Reached after a successful lookup, or directly when nothing is selected.
            return firstSelectedBrowserFile;
        }

        /// <summary>
        /// MySQL counterpart of the SQL Server lookup, with the same property names, fallback and
        /// default(T) behaviour. It has no source-type check and no in-memory path, so it always
        /// needs a current server, a folder path and a database root path.
        /// </summary>
        private T GetFirstSelectedMySqlBrowserFile<T>(string propName)
        {
            T firstSelectedBrowserFile = default(T);

            // With no selection, default(T) is returned without touching the database.
            if (_ThumbsListState.SelectedFilesCount > 0)
            {
                long firstSelectedFileID = _ThumbsListState.SelectedFileIDs.First();

                string databaseRealRootPath = String.Empty;
                if (!_SvrCredentialsList.IsNullCurrentServer())
                {
                    databaseRealRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
                }

                // The same precondition as the SQL Server path: both the folder path and the
                // database root path must be non-empty, or no context is created.
                if ((!String.IsNullOrEmpty(_ThumbsProps.FolderPath)) && (!String.IsNullOrEmpty(databaseRealRootPath)))
                {
                    string conStr = _SvrCredentialsList.GetCurrentModelConnectionString();
                    string _serverName = _SvrCredentialsList.GetCurrentServerName();

                    try
                    {
                        // The MySQL context uses the lower-case entity sets selrirafiles and
                        // embroideryproperties. It is disposed at the end of the block, so every
                        // query completes inside it.
                        using (var mySqlRequestArchive = new dboMySqlEntities(conStr))
                        {
                            // When the database does not exist, no query is sent and default(T) is
                            // returned.
                            if (mySqlRequestArchive.Database.Exists())
                            {
                                if (propName == "FileName")
                                {
                                    // SQL fetches only FileName; the conversion to T runs
                                    // client-side after AsEnumerable. When no row matches, First
                                    // throws and the catch returns default(T).
                                    firstSelectedBrowserFile = (from selriRaFile in mySqlRequestArchive.selrirafiles
                                                                where selriRaFile.FileID == firstSelectedFileID
                                                                select selriRaFile.FileName).AsEnumerable().Select(v => TConverter.ChangeType<T>(v)).First<T>();
                                }
                                else if (propName == "FilePath")
                                {
                                    firstSelectedBrowserFile = (from selriRaFile in mySqlRequestArchive.selrirafiles
                                                                where selriRaFile.FileID == firstSelectedFileID
                                                                select selriRaFile.FilePath).AsEnumerable().Select(v => TConverter.ChangeType<T>(v)).First<T>();
                                }
                                else if (propName == "RealFilePath")
                                {
                                    // As in the SQL Server path, the root path and the stored
                                    // FilePath are concatenated with no separator added.
                                    firstSelectedBrowserFile = (from selriRaFile in mySqlRequestArchive.selrirafiles
                                                                where selriRaFile.FileID == firstSelectedFileID
                                                                select selriRaFile.FilePath).AsEnumerable().Select(v => TConverter.ChangeType<T>(databaseRealRootPath + v)).First<T>();
                                }
                                else if (propName == "IsLocked")
                                {
                                    firstSelectedBrowserFile = (from selriRaFile in mySqlRequestArchive.selrirafiles
                                                                where selriRaFile.FileID == firstSelectedFileID
                                                                select selriRaFile.IsLocked).AsEnumerable().Select(v => TConverter.ChangeType<T>(v)).First<T>();
                                }
                                else if (propName == "SizeXY")
                                {
                                    // Fetches only the two size columns and combines them into a
                                    // NullableSizeF before converting to T.
                                    firstSelectedBrowserFile = (from selriRaFile in mySqlRequestArchive.selrirafiles
                                                                where selriRaFile.FileID == firstSelectedFileID
                                                                select new { selriRaFile.SizeX, selriRaFile.SizeY }).AsEnumerable().Select(s => TConverterNullableSizeF.ChangeType<T>(new NullableSizeF(s.SizeX, s.SizeY))).First<T>();
                                }
                                else if (propName == "StitchCount")
                                {
                                    // Stitch count comes from the embroideryproperties set keyed
                                    // by EmbroideryID; when no row exists, First throws and
                                    // default(T) is returned.
                                    firstSelectedBrowserFile = (from embroideryProperty in mySqlRequestArchive.embroideryproperties
                                                                where embroideryProperty.EmbroideryID == firstSelectedFileID
                                                                select embroideryProperty).AsEnumerable().Select(p => TConverter.ChangeType<T>(p == null ? null : p.StitchCount)).First<T>();
                                }
                                else if (propName == "ColorCount")
                                {
                                    // ColorCount is read from the same embroideryproperties row,
                                    // keyed by EmbroideryID.
                                    firstSelectedBrowserFile = (from embroideryProperty in mySqlRequestArchive.embroideryproperties
                                                                where embroideryProperty.EmbroideryID == firstSelectedFileID
                                                                select embroideryProperty).AsEnumerable().Select(p => TConverter.ChangeType<T>(p == null ? null : p.ColorCount)).First<T>();
                                }
                                else
                                {
                                    // Unrecognised property names return the stored FilePath.
                                    firstSelectedBrowserFile = (from selriRaFile in mySqlRequestArchive.selrirafiles
                                                                where selriRaFile.FileID == firstSelectedFileID
                                                                select selriRaFile.FilePath).AsEnumerable().Select(v => TConverter.ChangeType<T>(v)).First<T>();
                                }
                            }
                            else
                            {
                                return firstSelectedBrowserFile;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Connection errors, missing rows and conversion failures are all
                        // swallowed here, and default(T) is returned.
                        return firstSelectedBrowserFile;
                    }
                }
                else
                {
                    // Reached when the folder path or the database root path is empty.
                    return firstSelectedBrowserFile;
                }
            }

            return firstSelectedBrowserFile;
        }

        /// <summary>
        /// Returns the named property for all selected files by delegating to the MySQL or SQL
        /// Server multi-file helper. Both branches assign the list, so the result is exactly what
        /// the chosen helper returns.
        /// </summary>
        private List<T> GetSelectedBrowserFiles<T>(string propName)
        {
            List<T> selectedBrowserFilesList = null;

            // _IsUsingMySql alone chooses the backend; when it is false, the SQL Server helper
            // handles the request.
            if(_IsUsingMySql)
            {
                selectedBrowserFilesList = GetSelectedMySqlBrowserFiles<T>(propName);
            }
            else
            {
                selectedBrowserFilesList = GetSelectedSqlServerBrowserFiles<T>(propName);
            }

            return selectedBrowserFilesList;
        }


    }
}
