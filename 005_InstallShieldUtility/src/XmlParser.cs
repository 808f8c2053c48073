using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Runtime.InteropServices;

namespace InstallShieldUtility
{	
	[ComVisible(true)]
	public class XmlParser
	{
		#region Member Variables

		// Error codes.
		private const int ERROR_SUCCESS			= 0;	
		private const int ERROR_GENERIC			= 1;
		private const int ERROR_FILE_NOT_FOUND	= 2;
		private const int ERROR_FILE_CORRUPTED	= 3;

		#endregion

		#region Public Methods

		// Checks to see if the specified file is a well-formed XML file or is corrupt.
		[ComVisible(true)]
		public int IsCorrectXmlFile(string filePath)
		{
			int errorCode = ERROR_SUCCESS;

			try
			{
				// Make sure the file exists.
				if(File.Exists(filePath))
				{
					// Load the XML file.
					XmlDocument xmlDoc = new XmlDocument();
					// With no resolver, external DTDs and entities are not fetched, so only the
					// file itself is checked for well-formedness.
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(filePath);
				}
				else
				{
					// File.Exists returns false for null, empty or unreadable paths too.
					errorCode = ERROR_FILE_NOT_FOUND;
				}
			}
			catch(XmlException)
			{
				// The XmlDocument.Load call failed - the file is corrupted.
				errorCode = ERROR_FILE_CORRUPTED;
			}
			catch(Exception)
			{
				// Any other failure, such as access denied or an invalid path, maps to 1, keeping
				// the result a status code rather than an exception crossing COM.
				errorCode = ERROR_GENERIC;
			}

			return errorCode;
		}

		#endregion
	}
}
