/*
 * Looks up the FileTypeID for a file extension in the FileTypes table of the currently selected
 * database server. It uses a SQL Server or a MySQL entity context, chosen by the server type from
 * _SvrCredentialsList, and runs the same three rules in each. An extension made only of digits is
 * matched against numeric ranges. An extension ending in two digits is matched by its prefix plus
 * a two-digit range. Any other extension is matched exactly against ExtensionFrom. The method
 * reports success through its return value, and a missing database, no match, an unknown server
 * type or a caught exception all give false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.IO;
using Microsoft.Win32;
using System.Data.SqlClient;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage : Page
    {
		/// <summary>
		/// Returns true only when a matching row was found, and then sets fileTypeID to that row's
		/// FileTypeID. Every false result leaves fileTypeID at 0.
		/// </summary>
		private bool GetFileTypeID(string fileExtension, out int fileTypeID)
        {
            // done is reused throughout as the running result: database present, range entries
            // present, then match found.
            bool done = true; // Assume done, then set to false if an exception occurs:
            // Lowercases the extension and strips every dot, not just the leading one. For example
            // ".3D12" becomes "3d12".
            fileExtension = fileExtension.ToLower().Replace(".", "");
            // The default of 0 is what callers see on every path that returns false.
            fileTypeID = 0;
            string connectString = _SvrCredentialsList.GetCurrentModelConnectionString();
            Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
            try
            {
                // The two branches repeat the same logic and differ only in the context type and
                // the set name (FileTypes versus filetypes). A change to one branch has to be
                // mirrored in the other.
                if (currentServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                {
                    // SQL Server:
                    using (ArchiveWpf.SqlServer.dboSqlServerEntities dc =
                        new ArchiveWpf.SqlServer.dboSqlServerEntities(connectString))
                    {
                        // If the database does not exist, the method returns false without
                        // querying.
                        done = dc.Database.Exists();
                        if (done)
                        {
                            int numericExtension = 0;
                            // Extensions such as "001" parse here as 1 and take the purely numeric
                            // path.
                            bool isNumeric = int.TryParse(fileExtension, out numericExtension);
                            // File extensions: Some are up to a maximum of 99 like .3d1-.3d99. These all start with the same characters,
                            // so get the last two numeric digits as a number from 0 to 99.
                            bool is2DigitNumericExtension = false;
                            // Only extensions longer than two characters are tested for a
                            // two-digit ending. "3d12" yields "12", so numericExtension becomes
                            // 12. "3d1" yields "d1", which fails to parse, so it falls through to
                            // the exact-match lookup.
                            if (!isNumeric && fileExtension.Length > 2) // uncharacteristic for 2-character extensions to be dual:
                            {
                                string twoDigitExtension = fileExtension.Substring(fileExtension.Length - 2);
                                is2DigitNumericExtension = int.TryParse(twoDigitExtension, out numericExtension);
                            }
                            // Both numeric paths consider only range entries, meaning rows whose
                            // ExtensionTo is non-empty.
                            if (isNumeric || is2DigitNumericExtension)
                            {
                                // look for dual extensions:
                                var q = from type in dc.FileTypes
                                        where !string.IsNullOrEmpty(type.ExtensionTo)
                                        select type;
                                // If the table has no range entries, neither branch below runs and
                                // the else sets the result to false.
                                done = q.Count() > 0;
                                if (done && isNumeric != false)
                                {
                                    // Purely numeric extensions: the number must lie between the numeric
                                    // ExtensionFrom and ExtensionTo values of a dual entry.
                                    int minValue = 0;
                                    int maxValue = 0;
                                    // AsEnumerable moves filtering into memory because
                                    // Int32.TryParse cannot be translated to SQL. minValue and
                                    // maxValue are shared by every row test. The && chain makes
                                    // sure the comparison uses the values just parsed from the
                                    // current row. Example: a row "1"–"99" with extension "42"
                                    // matches because 1 <= 42 <= 99.
                                    var query = q.AsEnumerable().Where(x => Int32.TryParse(x.ExtensionFrom, out minValue) &&
                                                                     Int32.TryParse(x.ExtensionTo, out maxValue) &&
                                                                     minValue <= numericExtension && numericExtension <= maxValue);
                                    // No ordering is applied, so when ranges overlap, the row
                                    // First returns depends on the order the database yields them
                                    // in.
                                    done = query.Count() > 0;
                                    if (done)
                                    {
                                        fileTypeID = query.First().FileTypeID;
                                    }
                                }
                                else if (done && is2DigitNumericExtension != false)
                                {
                                    // Extensions ending in two digits: all but the last two characters must match the
                                    // entry's prefix, and the last two digits must lie between the last two digits
                                    // of ExtensionFrom and ExtensionTo.
                                    int minValue = 0;
                                    int maxValue = 0;
                                    // A row must have a non-null ExtensionFrom, and both bounds
                                    // must be at least two characters long. The row's
                                    // ExtensionFrom minus its last two characters must equal the
                                    // extension minus its last two characters. Only
                                    // ExtensionFrom's prefix is compared, not ExtensionTo's.
                                    // Example: row "3D01"–"3D99" with extension "3d12" gives
                                    // prefix "3d" == "3d", minValue 1 and maxValue 99, and 12 lies
                                    // in range, so the row matches.
                                    var query = q.AsEnumerable().Where(x => x.ExtensionFrom != null &&
                                                                     x.ExtensionFrom.Length >= 2 && x.ExtensionTo.Length >= 2 &&
                                                                     x.ExtensionFrom.Substring(0, x.ExtensionFrom.Length - 2).ToLower() == fileExtension.Substring(0, fileExtension.Length - 2) &&
                                                                     Int32.TryParse(x.ExtensionFrom.Substring(x.ExtensionFrom.Length - 2), out minValue) &&
                                                                     Int32.TryParse(x.ExtensionTo.Substring(x.ExtensionTo.Length - 2), out maxValue) &&
                                                                     minValue <= numericExtension && numericExtension <= maxValue);
                                    done = query.Count() > 0;
                                    if (done)
                                    {
                                        fileTypeID = query.First().FileTypeID;
                                    }
                                }
                                else
                                {
                                    // Reached when no range entries exist, so the result stays
                                    // false.
                                    done = false;
                                }
                            }
                            else
                            {
                                // Non-numeric extensions need an exact, case-insensitive match on
                                // ExtensionFrom. ExtensionTo is not checked, so a range row whose
                                // ExtensionFrom equals the extension also matches here.
                                var q = from type in dc.FileTypes
                                        where type.ExtensionFrom.ToLower() == fileExtension
                                        select type;
                                done = q.Count() > 0;
                                if (done)
                                {
                                    fileTypeID = q.First().FileTypeID;
                                }
                            }
                        }
                    }
                }
                else if (currentServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                {
                    // MySQL:
                    using (ArchiveWpf.MySql.dboMySqlEntities dc = new ArchiveWpf.MySql.dboMySqlEntities(connectString))
                    {
                        // The MySQL branch follows the same steps as the SQL Server branch above,
                        // using the filetypes set of the MySQL context.
                        done = dc.Database.Exists();
                        if (done)
                        {
                            int numericExtension = 0;
                            bool isNumeric = int.TryParse(fileExtension, out numericExtension);
                            // File extensions: Some are up to a maximum of 99 like .3d1-.3d99. These all start with the same characters,
                            // so get the last two numeric digits as a number from 0 to 99.
                            bool is2DigitNumericExtension = false;
                            // Same two-digit-ending test as the SQL Server branch: "3d12" gives
                            // 12, and "3d1" falls through to the exact match.
                            if (!isNumeric && fileExtension.Length > 2) // uncharacteristic for 2-character extensions to be dual:
                            {
                                string twoDigitExtension = fileExtension.Substring(fileExtension.Length - 2);
                                is2DigitNumericExtension = int.TryParse(twoDigitExtension, out numericExtension);
                            }
                            if (isNumeric || is2DigitNumericExtension)
                            {
                                // look for dual extensions:
                                var q = from type in dc.filetypes
                                        where !string.IsNullOrEmpty(type.ExtensionTo)
                                        select type;
                                done = q.Count() > 0;
                                if (done && isNumeric != false)
                                {
                                    // Purely numeric extensions: the number must lie between the numeric
                                    // ExtensionFrom and ExtensionTo values of a dual entry.
                                    int minValue = 0;
                                    int maxValue = 0;
                                    // Parsing happens in memory, as in the SQL Server branch. The
                                    // short-circuiting && keeps minValue and maxValue tied to the
                                    // row being tested.
                                    var query = q.AsEnumerable().Where(x => Int32.TryParse(x.ExtensionFrom, out minValue) &&
                                                                     Int32.TryParse(x.ExtensionTo, out maxValue) &&
                                                                     minValue <= numericExtension && numericExtension <= maxValue);
                                    done = query.Count() > 0;
                                    if (done)
                                    {
                                        fileTypeID = query.First().FileTypeID;
                                    }
                                }
                                else if (done && is2DigitNumericExtension != false)
                                {
                                    // Extensions ending in two digits: all but the last two characters must match the
                                    // entry's prefix, and the last two digits must lie between the last two digits
                                    // of ExtensionFrom and ExtensionTo.
                                    int minValue = 0;
                                    int maxValue = 0;
                                    // Prefix plus two-digit range match, identical to the SQL
                                    // Server rule. For example, "3d12" matches a row
                                    // "3d01"–"3d99".
                                    var query = q.AsEnumerable().Where(x => x.ExtensionFrom != null &&
                                                                     x.ExtensionFrom.Length >= 2 && x.ExtensionTo.Length >= 2 &&
                                                                     x.ExtensionFrom.Substring(0, x.ExtensionFrom.Length - 2).ToLower() == fileExtension.Substring(0, fileExtension.Length - 2) &&
                                                                     Int32.TryParse(x.ExtensionFrom.Substring(x.ExtensionFrom.Length - 2), out minValue) &&
                                                                     Int32.TryParse(x.ExtensionTo.Substring(x.ExtensionTo.Length - 2), out maxValue) &&
                                                                     minValue <= numericExtension && numericExtension <= maxValue);
                                    done = query.Count() > 0;
                                    if (done)
                                    {
                                        fileTypeID = query.First().FileTypeID;
                                    }
                                }
                                else
                                {
                                    done = false;
                                }
                            }
                            else
                            {
                                // Exact, case-insensitive match on ExtensionFrom for extensions
                                // that do not end in digits.
                                var q = from type in dc.filetypes
                                        where type.ExtensionFrom.ToLower() == fileExtension
                                        select type;
                                done = q.Count() > 0;
                                if (done)
                                {
                                    fileTypeID = q.First().FileTypeID;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No Server Type selected:
                    done = false;
                }
            }
            catch (Exception)
            {
                // Any exception from connecting or querying is swallowed and reported only as
                // false. fileTypeID stays 0 because in each path the assignment is the last step.
                done = false;
            }
            // Single exit point, so every path above returns through done.
            return done;
        }
	}
}
