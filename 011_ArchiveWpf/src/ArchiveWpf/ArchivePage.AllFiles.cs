using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Ink;

using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Xps;
using System.Windows.Threading;

using System.Data.Entity;
using System.Data.SqlClient;
using MySql.Data.Entity;
using MySql.Data.MySqlClient;
using ArchiveWpf.SqlServer;
using ArchiveWpf.MySql;
using Timers = System.Timers;
using System.Net.NetworkInformation;
using System.Management;

using System.Collections;
using Me = System.Windows;
using Microsoft.VisualBasic;
using System.IO.Compression;
using System.Drawing;
using Forms = System.Windows.Forms;

using Tsi = SelriRa_Decoder;
using Util = UtilityCode;
using Xml = XmlTools;
using Smod = StandardModules;
using Emr = EmbroideryRequest;
using PrntData = SerializedDataClasses.PrintData;

using BasicCommonR;
using DvlDataR;
using ArchiveWpf.SqlServer;
using ArchiveWpf.MySql;
using System.Runtime.InteropServices.ComTypes;
using CataloguePrint;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage : Page
    {
        // Methods for selecting all and unselecting all BrowserFiles
        //----------------------------------------------------------------
        private void SelectAllBrowserFiles()
        {
            int tSelectedFilesCount = 0;
            long tLastSelectedFileID = -1;

            if (_IsUsingMySql)
            {
                this._MySqlBrowserFilesList.All(x =>
                {
                    x.IsSelected = true;
                    return true;
                });

                if (this._ThumbsProps.SourceType == Util.SOURCE_TYPE.DATABASE)
                {
                    this._ThumbsListState.SelectedFileIDs = GetAllMySqlFiles();
                }
                else
                {
                    this._ThumbsListState.SelectedFileIDs = this._MySqlBrowserFilesList
                                .Select(p => p.FileID)
                                .ToList();
                }
            }
            else
            {
                this._SqlServerBrowserFilesList.All(x =>
                {
                    x.IsSelected = true;
                    return true;
                });

                if (this._ThumbsProps.SourceType == Util.SOURCE_TYPE.DATABASE)
                {
                    this._ThumbsListState.SelectedFileIDs = GetAllSqlServerFiles();
                }
                else
                {
                    this._ThumbsListState.SelectedFileIDs = this._SqlServerBrowserFilesList
                                .Select(p => p.FileID)
                                .ToList();
                }
            }

            tSelectedFilesCount = this._ThumbsListState.SelectedFileIDs.Count();
            if (tSelectedFilesCount > 0)
            {
                tLastSelectedFileID = this._ThumbsListState.SelectedFileIDs.Last();
            }
            
            this._ThumbsListState.SelectedFilesCount = tSelectedFilesCount;
            this._ThumbsListState.LastSelectedFileID = tLastSelectedFileID;
        }

        private void UnselectAllBrowserFiles()
        {
            if (_IsUsingMySql)
            {
                this._MySqlBrowserFilesList.All(x =>
                {
                    x.IsSelected = false;
                    return true;
                });
            }
            else
            {
                this._SqlServerBrowserFilesList.All(x =>
                {
                    x.IsSelected = false;
                    return true;
                });
            }

            this._ThumbsListState.SelectedFileIDs = new List<long>();
            this._ThumbsListState.SelectedFilesCount = 0;
            this._ThumbsListState.LastSelectedFileID = -1;
        }

        /// <summary>
        /// If Source is SQL Database: find all the SqlServer files that satisfy the current filters.
        /// </summary>
        private List<long> GetAllSqlServerFiles()
        {
            List<long> tFileIDlist = new List<long>();
            string[] tFilters = this._ThumbsProps.Filters.Split(';');
            List<string> tFiltersList = tFilters.Select(x => x.Replace("*","").ToLower()).ToList();
            bool tResult = tFiltersList.Count > 0;

            if (tResult)
            {
                try
                {
                    string tServerPath = string.Empty;
                    if (!this._SvrCredentialsList.IsNullCurrentServer())
                    {
                        tServerPath = this._SvrCredentialsList.GetCurrentDatabaseRealRootPath();
                    }

                    // Short circuit evaluation to avoid a possible null reference exception
                    tResult = (!string.IsNullOrEmpty(this._ThumbsProps.FolderPath) && !string.IsNullOrEmpty(tServerPath));

                    if (tResult)
                    {

                        string tConnectionString = this._SvrCredentialsList.GetCurrentModelConnectionString();
                        Archive_SelriRa.ServerCredentials tServer = this._SvrCredentialsList.GetCurrentServer();

                        try
                        {
                            using (dboSqlServerEntities db = new dboSqlServerEntities(tConnectionString))
                            {
                                tResult = db.Database.Exists();

                                if (tResult)
                                {
                                    // Check if a category filter exists
                                    IEnumerable<long> tCategoryIdentifier = Enumerable.Empty<long>();

                                    int tCategoryCount = 0;

                                    int tCategoriesListCount = this.tvCategories.SearchCategoriesIDList.Count;

                                    bool tCategoryResult;
                                    tCategoryResult = (tCategoriesListCount > 0) &&
                                                        (this.tvCategories.FileID == -1);
                                    if (tCategoryResult)
                                    {
                                        tCategoryIdentifier = db.FilesInCategory
                                                .Where(filesInCategory => this.tvCategories.SearchCategoriesIDList.Contains(filesInCategory.CategoryID))
                                                // We can group by keys of any discrete type:
                                                .GroupBy(filesInCategory => filesInCategory.FileID)
                                                .Select(g => new { FileID = g.Key, Count = g.Count() })
                                                .Where(o => o.Count == tCategoriesListCount)
                                                .Select(p => p.FileID);

                                        tCategoryCount = tCategoryIdentifier.Count();
                                    }

                                    string tCategoryIdentifierList = string.Empty;
                                    if (tCategoryResult)
                                    {
                                        if (tCategoryCount > 0)
                                        {
                                            int tCounter = 0;
                                            int tLimit = tCategoryCount - 1;

                                            foreach (long tId in tCategoryIdentifier)
                                            {
                                                tCategoryIdentifierList += string.Format("{0}", tId);
                                                if (tCounter != tLimit)
                                                    tCategoryIdentifierList += ",";

                                                tCounter += 1;
                                            }

                                        }
                                        else
                                        {
                                            tCategoryIdentifierList = "-1";
                                        }
                                    }

                                    string tSelectFrom = "SELECT SelriRaFiles.FileID ";
                                    string tTableNames =
                                        "FROM SelriRaFiles LEFT JOIN EmbroideryProperties ON SelriRaFiles.FileID=EmbroideryProperties.EmbroideryID ";

                                    List<string> tWherePredicates = new List<string>();
                                    List<SqlParameter> tParamsList = new List<SqlParameter>();

                                    if (tCategoryResult)
                                    {
                                        string tCategoryPredicate = "(SelriRaFiles.FileID IN (" + tCategoryIdentifierList + ")) ";
                                        tWherePredicates.Add(tCategoryPredicate);
                                    }

                                    string tPathPredicate = string.Empty;
                                    if (this._ThumbsProps.SearchDirOption == System.IO.SearchOption.AllDirectories)
                                    {
                                        string tPath = this._ThumbsProps.FolderPath.Substring(tServerPath.Length);
                                        if (!string.IsNullOrEmpty(tPath))
                                        {
                                            tPath = tPath + "\\";
                                            tPathPredicate = "(LOWER(SelriRaFiles.FilePath) LIKE @PathPredicate) ";
                                            tParamsList.Add(new SqlParameter("@PathPredicate", tPath.ToLower() + "%"));
                                        }
                                    }
                                    else if (this._ThumbsProps.SearchDirOption == System.IO.SearchOption.TopDirectoryOnly)
                                    {
                                        string tPath = this._ThumbsProps.FolderPath.Substring(tServerPath.Length);
                                        if (!string.IsNullOrEmpty(tPath))
                                        {
                                            tPath = tPath + "\\";
                                            tPathPredicate = "(LOWER(SelriRaFiles.FilePath) = @PathPredicate + LOWER(SelriRaFiles.FileName)) ";
                                            tParamsList.Add(new SqlParameter("@PathPredicate", tPath.ToLower()));
                                        }
                                        else
                                        {
                                            // Prohibit Root path if we are only searching top directory!
                                            tPathPredicate = "(1 = 0) ";
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(tPathPredicate))
                                    {
                                        tWherePredicates.Add(tPathPredicate);
                                    }

                                    // Filter based on search string
                                    string tFileNamePredicate = this._ThumbsProps.SearchString.ToLower();
                                    if (tFileNamePredicate.StartsWith("*"))
                                    {
                                        tFileNamePredicate = "%" + tFileNamePredicate.TrimStart('*');
                                    }

                                    string tFiltersPredicate = string.Empty;
                                    int tInner = 0;
                                    int tUpLimit = tFiltersList.Count() - 1;
                                    if (tUpLimit >= 0)
                                    {
                                        foreach (var tFilter in tFiltersList)
                                        {
                                            if (tInner == 0)
                                            {
                                                tFiltersPredicate = "(";
                                            }
                                            else
                                            {
                                                tFiltersPredicate = tFiltersPredicate + " OR ";
                                            }

                                            tFiltersPredicate = tFiltersPredicate + "(LOWER(SelriRaFiles.FileName) LIKE @Filter" + tInner + ")";
                                            tParamsList.Add(new SqlParameter("@Filter" + tInner, tFileNamePredicate + "%" + tFilter.ToLower()));

                                            if (tInner == tUpLimit)
                                            {
                                                tFiltersPredicate = tFiltersPredicate + ") ";
                                            }

                                            tInner += 1;
                                        }
                                    }
                                    else
                                    {
                                        // search string provided
                                        if (!string.IsNullOrEmpty(tFileNamePredicate))
                                        {
                                            tFiltersPredicate = "(LOWER(SelriRaFiles.FileName) LIKE @FileName) ";
                                            tParamsList.Add(new SqlParameter("@FileName", tFileNamePredicate + "%"));
                                        }
                                    }

                                    // predicates are not verified for their validity (e.g. both "*" and ".jef" present)
                                    if (!string.IsNullOrEmpty(tFiltersPredicate))
                                    {
                                        tWherePredicates.Add(tFiltersPredicate);
                                    }


                                    // This is identical to Join (AND) the predicates,
                                    // but leaves the door open to predicates using "Or".
                                    string tWherePredicate = string.Empty;
                                    for (int i = 0; i < tWherePredicates.Count(); i++)
                                    {
                                        if (i == 0)
                                        {
                                            tWherePredicate = "WHERE ";
                                        }
                                        else
                                        {
                                            tWherePredicate = tWherePredicate + "AND ";
                                        }

                                        tWherePredicate = tWherePredicate + tWherePredicates[i];
                                    }
                                    tWherePredicates = null;


                                    string tOrderDirection = "ASC ";
                                    if (this._ThumbsProps.SortDirection == System.ComponentModel.ListSortDirection.Descending)
                                    {
                                        tOrderDirection = "DESC ";
                                    }

                                    string tOrderOption = "ORDER BY ";
                                    switch (_ThumbsProps.SortField)
                                    {
                                        case "FileName":
                                        case "LastWriteTime":
                                            tOrderOption = tOrderOption + "SelriRaFiles." + _ThumbsProps.SortField + " " + tOrderDirection;
                                            break;
                                        case "Size":
                                            tOrderOption = tOrderOption + "SelriRaFiles.SizeX " + tOrderDirection + ", " + "SelriRaFiles.SizeY " + tOrderDirection;
                                            break;
                                        case "ColorCount":
                                        case "StitchCount":
                                            tOrderOption = tOrderOption + "EmbroideryProperties." + _ThumbsProps.SortField + " " + tOrderDirection;
                                            break;
                                        default:
                                            tOrderOption = tOrderOption + "SelriRaFiles.FileName " + tOrderDirection;
                                            break;
                                    }

                                    SqlParameter[] tParams = tParamsList.ToArray();
                                    string tSql = tSelectFrom + tTableNames + tWherePredicate + tOrderOption;

                                    tFileIDlist = new List<long>(db.Database.SqlQuery<long>(tSql, tParams));
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }

            return tFileIDlist;
        }

        /// <summary>
        /// If Source is SQL Database: find all the MySql files that satisfy the current filters.
        /// </summary>
        private List<long> GetAllMySqlFiles()
        {
            List<long> tFileIDlist = new List<long>();
            string[] tFilters = this._ThumbsProps.Filters.Split(';');
            List<string> tFiltersList = tFilters.Select(x => x.Replace("*", "").ToLower()).ToList();
            bool tResult = tFiltersList.Count > 0;

            if (tResult)
            {
                try
                {
                    string tServerPath = string.Empty;
                    if (!this._SvrCredentialsList.IsNullCurrentServer())
                    {
                        tServerPath = this._SvrCredentialsList.GetCurrentDatabaseRealRootPath();
                    }

                    // Short circuit evaluation to avoid a possible null reference exception
                    tResult = (!string.IsNullOrEmpty(this._ThumbsProps.FolderPath) && !string.IsNullOrEmpty(tServerPath));

                    if (tResult)
                    {
                        string tConnectionString = this._SvrCredentialsList.GetCurrentModelConnectionString();
                        Archive_SelriRa.ServerCredentials tServer = this._SvrCredentialsList.GetCurrentServer();

                        try
                        {
                            using (dboMySqlEntities db = new dboMySqlEntities(tConnectionString))
                            {
                                tResult = db.Database.Exists();

                                if (tResult)
                                {
                                    // Check if a category filter exists
                                    IEnumerable<long> tCategoryIdentifier = Enumerable.Empty<long>();

                                    int tCategoryCount = 0;

                                    int tCategoriesListCount = this.tvCategories.SearchCategoriesIDList.Count;

                                    bool tCategoryResult;
                                    tCategoryResult = (tCategoriesListCount > 0) &&
                                                        (this.tvCategories.FileID == -1);
                                    if (tCategoryResult)
                                    {
                                        tCategoryIdentifier = db.filesincategory
                                                .Where(filesInCategory => this.tvCategories.SearchCategoriesIDList.Contains(filesInCategory.CategoryID))
                                                // We can group by keys of any discrete type:
                                                .GroupBy(filesInCategory => filesInCategory.FileID)
                                                .Select(g => new { FileID = g.Key, Count = g.Count() })
                                                .Where(o => o.Count == tCategoriesListCount)
                                                .Select(p => p.FileID);

                                        tCategoryCount = tCategoryIdentifier.Count();
                                    }

                                    string tCategoryIdentifierList = string.Empty;
                                    if (tCategoryResult)
                                    {
                                        if (tCategoryCount > 0)
                                        {
                                            int tCounter = 0;
                                            int tLimit = tCategoryCount - 1;

                                            foreach (long tId in tCategoryIdentifier)
                                            {
                                                tCategoryIdentifierList += string.Format("{0}", tId);
                                                if (tCounter != tLimit)
                                                    tCategoryIdentifierList += ",";

                                                tCounter += 1;
                                            }
                                        }
                                        else
                                        {
                                            tCategoryIdentifierList = "-1";
                                        }
                                    }

                                    string tSelectFrom = "SELECT selrirafiles.FileID ";

                                    string tDatabaseName = tServer.GetCurrentDatabaseInfo().DatabaseName;
                                    string tTableNames = "FROM `" + tDatabaseName + "`.selrirafiles "
                                            + "LEFT JOIN `" + tDatabaseName + "`.embroideryproperties "
                                            + "ON selrirafiles.FileID=embroideryproperties.EmbroideryID " ;

                                    List<string> tWherePredicates = new List<string>();
                                    List<MySqlParameter> tParamsList = new List<MySqlParameter>();

                                    if (tCategoryResult)
                                    {
                                        string tCategoryPredicate = "(selrirafiles.FileID IN (" + tCategoryIdentifierList + ")) ";
                                        tWherePredicates.Add(tCategoryPredicate);
                                    }

                                    string tPathPredicate = string.Empty;
                                    if (this._ThumbsProps.SearchDirOption == System.IO.SearchOption.AllDirectories)
                                    {
                                        string tPath = this._ThumbsProps.FolderPath.Substring(tServerPath.Length);
                                        if (!string.IsNullOrEmpty(tPath))
                                        {
                                            tPath = tPath.Replace("\\", @"\\") + @"\\";
                                            tPathPredicate = "(LOWER(selrirafiles.FilePath) LIKE @PathPredicate) ";
                                            tParamsList.Add(new MySqlParameter("@PathPredicate", tPath.ToLower() + "%"));
                                        }
                                    }
                                    else if (this._ThumbsProps.SearchDirOption == System.IO.SearchOption.TopDirectoryOnly)
                                    {
                                        string tPath = this._ThumbsProps.FolderPath.Substring(tServerPath.Length);
                                        if (!string.IsNullOrEmpty(tPath))
                                        {
                                            tPath = tPath + "\\";
                                            tPathPredicate = "(LOWER(selrirafiles.FilePath) = CONCAT(@PathPredicate, LOWER(selrirafiles.FileName))) ";
                                            tParamsList.Add(new MySqlParameter("@PathPredicate", tPath.ToLower()));
                                        }
                                        else
                                        {
                                            // Prohibit Root path if we are only searching top directory!
                                            tPathPredicate = "(1 = 0) ";
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(tPathPredicate))
                                    {
                                        tWherePredicates.Add(tPathPredicate);
                                    }

                                    // Filter based on search string
                                    string tFileNamePredicate = this._ThumbsProps.SearchString.ToLower();
                                    if (tFileNamePredicate.StartsWith("*"))
                                    {
                                        tFileNamePredicate = "%" + tFileNamePredicate.TrimStart('*');
                                    }

                                    string tFiltersPredicate = string.Empty;
                                    int tInner = 0;
                                    int tUpLimit = tFiltersList.Count() - 1;
                                    if (tUpLimit >= 0)
                                    {
                                        foreach (var tFilter in tFiltersList)
                                        {
                                            if (tInner == 0)
                                            {
                                                tFiltersPredicate = "(";
                                            }
                                            else
                                            {
                                                tFiltersPredicate = tFiltersPredicate + " OR ";
                                            }

                                            tFiltersPredicate = tFiltersPredicate + "(LOWER(selrirafiles.FileName) LIKE @Filter" + tInner + ")";
                                            tParamsList.Add(new MySqlParameter("@Filter" + tInner, tFileNamePredicate + "%" + tFilter.ToLower()));

                                            if (tInner == tUpLimit)
                                            {
                                                tFiltersPredicate = tFiltersPredicate + ") ";
                                            }

                                            tInner += 1;
                                        }
                                    }
                                    else
                                    {
                                        // search string provided
                                        if (!string.IsNullOrEmpty(tFileNamePredicate))
                                        {
                                            tFiltersPredicate = "(LOWER(selrirafiles.FileName) LIKE @FileName) ";
                                            tParamsList.Add(new MySqlParameter("@FileName", tFileNamePredicate + "%"));
                                        }
                                    }

                                    // predicates are not verified for their validity (e.g. both "*" and ".jef" present)
                                    if (!string.IsNullOrEmpty(tFiltersPredicate))
                                    {
                                        tWherePredicates.Add(tFiltersPredicate);
                                    }


                                    // This is identical to Join (AND) the predicates,
                                    // but leaves the door open to predicates using "Or".
                                    string tWherePredicate = string.Empty;
                                    for (int i = 0; i < tWherePredicates.Count(); i++)
                                    {
                                        if (i == 0)
                                        {
                                            tWherePredicate = "WHERE ";
                                        }
                                        else
                                        {
                                            tWherePredicate = tWherePredicate + "AND ";
                                        }
                                        
                                        tWherePredicate = tWherePredicate + tWherePredicates[i];
                                    }
                                    tWherePredicates = null;
                                    

                                    string tOrderDirection = "ASC ";
                                    if (this._ThumbsProps.SortDirection == System.ComponentModel.ListSortDirection.Descending)
                                    {
                                        tOrderDirection = "DESC ";
                                    }

                                    string tOrderOption = "ORDER BY ";
                                    switch (_ThumbsProps.SortField)
                                    {
                                        case "FileName":
                                        case "LastWriteTime":
                                            tOrderOption = tOrderOption + "selrirafiles." + _ThumbsProps.SortField + " " + tOrderDirection;
                                            break;
                                        case "Size":
                                            tOrderOption = tOrderOption + "selrirafiles.SizeX " + tOrderDirection + ", " + "selrirafiles.SizeY " + tOrderDirection;
                                            break;
                                        case "ColorCount":
                                        case "StitchCount":
                                            tOrderOption = tOrderOption + "embroideryproperties." + _ThumbsProps.SortField + " " + tOrderDirection;
                                            break;
                                        default:
                                            tOrderOption = tOrderOption + "selrirafiles.FileName " + tOrderDirection;
                                            break;
                                    }

                                    MySqlParameter[] tParams = tParamsList.ToArray();
                                    string tSql =
                                        tSelectFrom + tTableNames + tWherePredicate + tOrderOption;

                                    tFileIDlist = new List<long>(db.Database.SqlQuery<long>(tSql, tParams));
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }

            return tFileIDlist;
        }


        // Generic function retrieve a property of the first BrowserFile that has a status of selected
        //------------------------------------------------
        private T GetFirstSelectedBrowserFile<T>(string propName)
        {
            T tValue = default(T);

            if (_IsUsingMySql)
            {
                tValue = GetFirstSelectedMySqlBrowserFile<T>(propName);
            }
            else
            {
                tValue = GetFirstSelectedSqlServerBrowserFile<T>(propName);
            }

            return tValue;
        }
    }
}
