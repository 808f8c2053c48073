/*
 * Collects a named property of the files whose IDs are selected in the thumbnail list and returns
 * the values as a list of a caller-chosen type. When the thumbnail source is the database, it
 * opens an Entity Framework context from the current server's connection string and joins the
 * selected IDs against the file and embroidery tables. Otherwise it joins them against the
 * in-memory browser file list. Each branch picks its projection by comparing the property name
 * string, and any failure becomes a null result rather than an exception.
 */
using FileManagerUiModels;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO.Compression;
using System.Linq;
using System.Media;
using System.Security.Permissions;
using System.Windows;
using ArchiveWpf.SqlServer;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage
    {
        /// <summary>
        /// Picks the value by propName: "FileName", "FilePath", "RealFilePath", "IsLocked",
        /// "SizeXY", "StitchCount" or "ColorCount". Any other name, including a misspelt one, falls
        /// through to FilePath. T must be a type the converter can produce from that property, for
        /// example string for paths or a nullable int for the counts. Callers must handle null,
        /// which means no result could be produced, separately from an empty list, which means no
        /// selected ID matched a file.
        /// </summary>
        private List<T> GetSelectedSqlServerBrowserFiles<T>(string propName)
        {
            // Stays null unless a query runs to the end, because the list is only assigned after
            // ToList has finished, so a thrown query or conversion leaves it null.
            List<T> selectedSqlServerBrowserFilesValues = null;
            
            // Database mode reads the stored rows directly instead of the cached browser list used
            // in the other branch.
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                String databaseRealRootPath = string.Empty;
                
                // Without a current server the root path stays empty, so the check below fails and
                // the method returns null.
                if (!_SvrCredentialsList.IsNullCurrentServer())
                    databaseRealRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();

                // Both the thumbnail folder and the database root path must be set before any
                // database query is attempted.
                if (!String.IsNullOrEmpty(_ThumbsProps.FolderPath) &&
                    !String.IsNullOrEmpty(databaseRealRootPath))
                {
                    // The entity connection string of the current server is what the context below
                    // connects with.
                    String entityConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();
                    _SvrCredentialsList.GetCurrentServer();

                    try
                    {
                        // The context is disposed at the end of the using block, and ToList inside
                        // each branch materialises the results before that happens.
                        using (var dboArchiveDbContext = new dboSqlServerEntities(entityConnectionString))
                        {
                            // A missing database skips every query and leaves the result null
                            // instead of letting the first query throw. StitchCount and ColorCount
                            // use a group join with DefaultIfEmpty, a left outer join on
                            // EmbroideryID equal to the selected file ID. A selected ID without an
                            // embroidery row therefore still yields an entry, holding null.
                            if (dboArchiveDbContext.Database.Exists())
                            {
                                // The other properties use an inner join with SelriRaFiles, so a
                                // selected ID with no file row contributes nothing and the list
                                // can be shorter than the selection. RealFilePath is plain string
                                // concatenation with no separator added: a root of "D:\Archive"
                                // and a stored path of "\a.pes" give "D:\Archive\a.pes", so one of
                                // the two must supply the backslash. SizeXY packs the two size
                                // columns into a NullableSizeF before conversion.
                                if (propName == @"FileName")
                                    selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                            join selriRaFile in dboArchiveDbContext.SelriRaFiles on selectedFileID equals selriRaFile.FileID
                                                                                select TConverter.ChangeType<T>(selriRaFile.FileName)).ToList();
                                else
                                    if (propName == @"FilePath")
                                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                                join selriRaFile in dboArchiveDbContext.SelriRaFiles on selectedFileID equals selriRaFile.FileID
                                                                                    select TConverter.ChangeType<T>(selriRaFile.FilePath)).ToList();
                                else
                                        if (propName == @"RealFilePath")
                                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                                join selriRaFile in dboArchiveDbContext.SelriRaFiles on selectedFileID equals selriRaFile.FileID
                                                                                    select TConverter.ChangeType<T>(databaseRealRootPath + selriRaFile.FilePath)).ToList();
                                else
                                        if (propName == @"IsLocked")
                                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                                join selriRaFile in dboArchiveDbContext.SelriRaFiles on selectedFileID equals selriRaFile.FileID
                                                                                    select TConverter.ChangeType<T>(selriRaFile.IsLocked)).ToList();
                                else
                                            if (propName == @"SizeXY")
                                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                                join selriRaFile in dboArchiveDbContext.SelriRaFiles on selectedFileID equals selriRaFile.FileID
                                                                                select TConverterNullableSizeF.ChangeType<T>(new NullableSizeF(selriRaFile.SizeX, selriRaFile.SizeY))).ToList();
                                else
                                                if (propName == @"StitchCount")
                                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                                join fileEmbrJoin in dboArchiveDbContext.EmbroideryProperties on selectedFileID equals fileEmbrJoin.EmbroideryID into tmpFileEmbrJoin
                                                                                select new { selectedFileID, tmpFileEmbrJoin }
                                                                                into combinedResult
                                                                                from subEmbroideryProperty in combinedResult.tmpFileEmbrJoin.DefaultIfEmpty()
                                                                                select TConverter.ChangeType<T>(subEmbroideryProperty == null ? (Int32?)null : subEmbroideryProperty.StitchCount)).ToList();
                                else
                                                    if (propName == @"ColorCount")
                                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                                join fileEmbrJoin in dboArchiveDbContext.EmbroideryProperties on selectedFileID equals fileEmbrJoin.EmbroideryID into tmpFileEmbrJoin
                                                                                select new { selectedFileID, tmpFileEmbrJoin }
                                                                                into combinedResult
                                                                                from subEmbroideryProperty in combinedResult.tmpFileEmbrJoin.DefaultIfEmpty()
                                                                                select TConverter.ChangeType<T>(subEmbroideryProperty == null ? (Int32?)null : subEmbroideryProperty.ColorCount)).ToList();
                                    else
                                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                                join selriRaFile in dboArchiveDbContext.SelriRaFiles on selectedFileID equals selriRaFile.FileID
                                                                                    select TConverter.ChangeType<T>(selriRaFile.FilePath)).ToList();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from connecting, querying or converting is discarded here,
                        // so the caller sees only a null result.
                        ;
                    }
                }
            }
            else
            {
                try
                {
                    // This branch joins against _SqlServerBrowserFilesList in memory, so results
                    // follow the order of SelectedFileIDs, a duplicated ID yields duplicated
                    // values, and IDs missing from the list are dropped. For example, with IDs 3,
                    // 7 and 3 selected and only file 3 listed, FileName gives two entries, both
                    // for file 3. RealFilePath comes from each item's GetRealFilePath instead of
                    // concatenating a root. StitchCount and ColorCount yield null when an item has
                    // no EmbroideryProperties.
                    if (propName == @"FileName")
                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                join sqlServerBrowserFile in _SqlServerBrowserFilesList on selectedFileID equals sqlServerBrowserFile.FileID
                                                                    select TConverter.ChangeType<T>(sqlServerBrowserFile.FileName)).ToList();
                    else
                            if (propName == @"FilePath")
                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                join sqlServerBrowserFile in _SqlServerBrowserFilesList on selectedFileID equals sqlServerBrowserFile.FileID
                                                                    select TConverter.ChangeType<T>(sqlServerBrowserFile.FilePath)).ToList();
                    else
                                if (propName == @"RealFilePath")
                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                join sqlServerBrowserFile in _SqlServerBrowserFilesList on selectedFileID equals sqlServerBrowserFile.FileID
                                                                    select TConverter.ChangeType<T>(sqlServerBrowserFile.GetRealFilePath())).ToList();
                    else
                                    if (propName == @"IsLocked")
                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                join sqlServerBrowserFile in _SqlServerBrowserFilesList on selectedFileID equals sqlServerBrowserFile.FileID
                                                                    select TConverter.ChangeType<T>(sqlServerBrowserFile.IsLocked)).ToList();
                    else
                                        if (propName == @"SizeXY")
                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                join sqlServerBrowserFile in _SqlServerBrowserFilesList on selectedFileID equals sqlServerBrowserFile.FileID
                                                                    select TConverterNullableSizeF.ChangeType<T>(new NullableSizeF(sqlServerBrowserFile.SizeX, sqlServerBrowserFile.SizeY))).ToList();
                    else
                                            if (propName == @"StitchCount")
                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                join sqlServerBrowserFile in _SqlServerBrowserFilesList on selectedFileID equals sqlServerBrowserFile.FileID
                                                                    select TConverter.ChangeType<T>(sqlServerBrowserFile.EmbroideryProperties == null ? (Int32?)null : sqlServerBrowserFile.EmbroideryProperties.StitchCount)).ToList();
                    else
                                                if (propName == @"ColorCount")
                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                join sqlServerBrowserFile in _SqlServerBrowserFilesList on selectedFileID equals sqlServerBrowserFile.FileID
                                                                    select TConverter.ChangeType<T>(sqlServerBrowserFile.EmbroideryProperties == null ? (Int32?)null : sqlServerBrowserFile.EmbroideryProperties.ColorCount)).ToList();
                                    else
                        selectedSqlServerBrowserFilesValues = (from selectedFileID in _ThumbsListState.SelectedFileIDs
                                                                join sqlServerBrowserFile in _SqlServerBrowserFilesList on selectedFileID equals sqlServerBrowserFile.FileID
                                                                    select TConverter.ChangeType<T>(sqlServerBrowserFile.FilePath)).ToList();
                }
                catch (Exception)
                {
                    // As in database mode, an exception from any projection, including the
                    // conversion to T, is discarded and the result stays null.
                    ;
                }
            }

            // Null is returned in database mode when the server, folder path, root path or
            // database is missing, and in either mode after an exception. Otherwise the result is
            // a list, possibly empty.
            return selectedSqlServerBrowserFilesValues;
        }
    }
}
