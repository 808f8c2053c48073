/*
 * Wraps the managed embroidery libraries behind one request object that reads file information,
 * builds preview images, exports files and machine data, and drives two late-bound COM document
 * servers. Most metadata getters build a fresh InfoDataFileEmb_Managed per call and run
 * ExtractInfo. They copy a value out only when its matching IsAvailable flag is set, so the return
 * value tells whether the file could be read and the ref flag tells whether that datum exists.
 * Conversions and exports go through m_DataFlowManager.Transfer, with a source operation name that
 * is either the fixed CXM name, chosen from the extension, or looked up from the path. The two COM
 * objects are created on first use by CreateInstance, kept in fields across calls, and released by
 * CloseIstances. Methods that touch m_DataFlowManager need it supplied by the full constructor or
 * the DataFlowManager setter, since the parameterless constructor leaves it null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using Microsoft.Win32;
using System.Drawing;
using Thread_List;
using DocumentCXM;
using DocumentFCS;
using SerializedData;
using EmbOperation;
using DVLDataManaged;
using ReadMUEmbroidery;
using PmuEmb;
using FocusColours;
using BasicCommon;
using IconManager;
using FigureIcon;
using ImageWrapper;
using DataFlowManagerManaged;
using EmbDevice;
using FocusDevice;
using EmbroideryManaged;
using M3Family;
using M3ThreadTable;
using DataCxmManaged;
using DataPmuManaged;
using DataLmuManaged;
using DataFcsManaged;
using Pipe_Lmu_Embroidery;

namespace EmbroideryRequest
{
	public class EmbrRequest
	{
        #region GESTIONE APRI FILE DIVERSI FILTRI
        //Gestione apertura file con filtri diversi
        public const string MillenniumCxmFilter = "(*.cxm)";               //Originale
        public const string FocusFcsFilter = "Focus Files (*.fcs)";     //Originale
        public const string PmuFilter = "Embroideries Files (*.pmu)";   //Originale
        public const string LmuFilter = "Embroideries Files (*.lmu)";   //Originale
        public const string TglFilter = "Focus Files (*.tgl)";     //Originale
        //Fine aggiunta gestione filtri aperture file
        #endregion

        private string m_ApplicationDataPath;
		/// <summary>
		/// Late-bound COM objects, null until first use. Each field holds at most one instance,
		/// which the AddToDocList/OpenDocList methods reuse and CloseIstances shuts down and
		/// clears.
		/// </summary>
		private Object m_AES_Instance;
		private Object m_FOCUS_Instance;

        /// <summary>
        /// Engine used by every Transfer, file-format lookup, export and icon call here; it stays
        /// null after the parameterless constructor.
        /// </summary>
        private DataFlowManagerManaged.DataFlowManager_Managed m_DataFlowManager;
        private OptionManager_Managed m_OptionManager;
		/// <summary>
		/// Passed on only to the laser-machine export; null unless the full constructor supplied
		/// it.
		/// </summary>
		private DataPowersTable_Managed m_DataPowersTable;

        /// <summary>
        /// Forwarded to every Extract_Icon call so icon rendering can show its debug messages.
        /// </summary>
        private Boolean m_ShowDebugMessage;

        /// <summary>
        /// Leaves every reference null and does not configure database paths, language or
        /// resources, so methods that use the data-flow manager fail until DataFlowManager is set.
        /// </summary>
        public EmbrRequest()
        {
			m_AES_Instance = null;
			m_FOCUS_Instance = null;

            m_DataFlowManager = null;
            m_OptionManager = null;
			m_DataPowersTable = null;

            m_ShowDebugMessage = false;
        }

        /// <summary>
        /// Stores the shared engine and power table, configures the static database paths, language
        /// and resource handle of DataFlowManager_Managed, and records the user's application-data
        /// folder.
        /// </summary>
        public EmbrRequest(	DataFlowManagerManaged.DataFlowManager_Managed DataFlowManager, 
							OptionManager_Managed OptManager,
							DataPowersTable_Managed   DataPowersTable,
                            String PathDBConfiguration,
                            String PathDBDevices,
                            String PathDBThreads)
        {
			m_AES_Instance = null;
			m_FOCUS_Instance = null;

            m_DataFlowManager = DataFlowManager;
			m_OptionManager = OptManager;

            // These setters are static, so the paths apply to DataFlowManager_Managed as a whole;
            // building a second EmbrRequest with other paths replaces them for every instance.
            DataFlowManagerManaged.DataFlowManager_Managed.SetPathDBM3Configuration(PathDBConfiguration);
            DataFlowManagerManaged.DataFlowManager_Managed.SetPathDBM3Devices(PathDBDevices);
            DataFlowManagerManaged.DataFlowManager_Managed.SetPathDBM3Threads(PathDBThreads);
            // The third argument is returned when the value is missing under an existing key; if
            // the key itself is absent, Registry.GetValue returns null instead of the default.
            String Language = (String)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Bellario_UD", "Language", "English");

           
            DataFlowManagerManaged.DataFlowManager_Managed.SetLanguageM3Device(Language);
            DataFlowManagerManaged.DataFlowManager_Managed.SetResourceHandleM3Device();

            // The roaming application-data folder of the current user; the ApplicationDataPath
            // setter can replace it later.
            m_ApplicationDataPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			m_DataPowersTable = DataPowersTable;

			// Holding Ctrl while this object is built turns on the debug messages passed to
			// icon extraction.
			if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
			{
					m_ShowDebugMessage = true;
			}

        }

        public String ApplicationDataPath
        {
            get { return m_ApplicationDataPath; }
            set { m_ApplicationDataPath = value; }
        }

        /// <summary>
        /// Each method reads the field when it runs, so a manager assigned here is used by all
        /// later calls.
        /// </summary>
        public DataFlowManagerManaged.DataFlowManager_Managed DataFlowManager
        {
            get { return m_DataFlowManager; }
            set { m_DataFlowManager = value; }
        }

        public Boolean ShowDebugMessage
        {
            get { return m_ShowDebugMessage; }
            set { m_ShowDebugMessage = value; }
        }


		/// <summary>
		/// Creates a COM object from a ProgID through late binding. It returns false when the
		/// ProgID is not registered (GetTypeFromProgID yields null) without showing anything. If
		/// creation throws, it shows the exception message in a message box and returns false. When
		/// Instance is already non-null it does nothing and returns true, so an existing object is
		/// not replaced.
		/// </summary>
		private Boolean CreateInstance(String Name, ref Object Instance)
		{
			Boolean RetValue = true;

			try
			{
				if (Instance == null)
				{
					System.Type InstanceType = System.Type.GetTypeFromProgID(Name);
					if (InstanceType == null)
					{
						RetValue = false;
					}
					else
					{
						Instance = Activator.CreateInstance(InstanceType);
					}
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				RetValue = false;
			}

			return RetValue;
		}


		/// <summary>
		/// Static pass-through that needs no instance state; the string it returns is compared
		/// elsewhere with the DeviceFile_Managed.Get_FILE_* names to choose how a file is read.
		/// </summary>
		public static String RecognizeFileType(	String FileExt)
		{
			return InfoDataFileEmb_Managed.RecognizeFileType(FileExt);
		}

		/// <summary>
		/// Static pass-through that fills File_Info; its Ext field is what the CXM checks below
		/// compare, ignoring case.
		/// </summary>
		public static Boolean LoadFileInfo(	String FilePath, 
											ref InfoDataFileEmb_Managed.FileInfo File_Info)
		{
			Boolean RetValue = InfoDataFileEmb_Managed.LoadFileInfo(FilePath, ref File_Info);
			return RetValue;
		}
		
		//**
		public Boolean GetDimensions(	String FileName, 
										ref Boolean IsAvailable, 
										ref System.Drawing.SizeF  Dim)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}


			// The assignment inside the test copies the availability flag into the caller's
			// IsAvailable and branches on it in one step; the other getters use the same form.
			if ((IsAvailable = InfoDataFile.IsAvailableDimensions) == true)
			{
				Dim = InfoDataFile.Dimensions;
			}

			InfoDataFile.Dispose();

			return true;
		}
        //**

        public Boolean GetBeginCoordinate(	String FileName, 
											ref Boolean IsAvailable, 
											ref float BegX, 
											ref float BegY)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, true) == false)
			{
				return false;
			}
			if ((IsAvailable = InfoDataFile.IsAvailableBeginCoordinate) == true)
			{
				// BegX and BegY are written together, so they are both either left unchanged or
				// both set from the same point.
				PointF BegCoord = InfoDataFile.BeginCoordinate;
				BegX = BegCoord.X;
				BegY = BegCoord.Y;
			}

			return true;
		}

		//**
		public Boolean GetEndCoordinate(String FileName, ref Boolean IsAvailable, ref float EndX, ref float EndY)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, true) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableEndCoordinate) == true)
			{
				PointF BegCoord = InfoDataFile.EndCoordinate;
				EndX = BegCoord.X;
				EndY = BegCoord.Y;
			}

			return true;
		}
		//**
		public Boolean GetEmbroideryOffset(	String FileName, 
											ref Boolean IsAvailable, 
											ref float OffsetX, 
											ref float OffsetY)
		{
			InfoDataFileEmb_Managed.FileInfo FileInfo = new InfoDataFileEmb_Managed.FileInfo();
			Boolean bSts = false;

			// A failure to load file information returns false with IsAvailable left as the caller
			// passed it.
			if ((bSts = InfoDataFileEmb_Managed.LoadFileInfo(FileName, ref FileInfo)) == false)
			{
				return bSts;
			}

			// The comparison ignores case, so "cxm" and "Cxm" extensions take this branch too.
			if (String.Compare(FileInfo.Ext, "CXM", true) == 0)
			{
				DocumentCXM_Managed docCXM = new DocumentCXM_Managed();
				FileCXM_Managed Cxm = new FileCXM_Managed(FileName, docCXM, "English");
				
				if ((bSts = Cxm.ReadFileData()) == false)
				{
					IsAvailable = false;
					// A read failure clears IsAvailable and returns false.
					return bSts;
				}

				RectangleF Area = docCXM.Area;
				// If the document has no embroidery, the method still returns true (the read
				// status) while IsAvailable and the offsets keep the caller's values.
				if (docCXM.ExistEmbroidery == true)
				{
					RectangleF EmbArea = docCXM.EmbroideryArea;
					// Example: document area left 10, top 20 and embroidery area left 35, top 50
					// give OffsetX 25 and OffsetY 30.
					OffsetX = EmbArea.Left - Area.Left;
					OffsetY = EmbArea.Top - Area.Top;

					IsAvailable = true;
				}
			}
			else
			{
				return false;
			}

			return bSts;
		}

		//**
		public Boolean GetCreationDate(	String FileName, 
										ref Boolean IsAvailable, 
										ref DateTime CreationDate)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}
			if ((IsAvailable = InfoDataFile.IsAvailableCreationDate) == true)
			{
				CreationDate = InfoDataFile.CreationDate;
			}

			return true;
		}
		
		//**
		public Boolean GetLastWriteDate(	String FileName, 
											ref Boolean IsAvailable, 
											ref DateTime LastWriteDate)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}
			if ((IsAvailable = InfoDataFile.IsAvailableLastWriteDate) == true)
			{
				LastWriteDate = InfoDataFile.LastWriteDate;
			}

			return true;
		}

		//**
		public Boolean GetNote(	String FileName, 
								ref Boolean IsAvailable, 
								ref String Note)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}
			if ((IsAvailable = InfoDataFile.IsAvailableNote) == true)
			{
				Note = InfoDataFile.Note;
			}

			return true;
		}

		//**
		public Boolean GetUseApplique(	String FileName, 
										ref Boolean IsAvailable, 
										ref Boolean UseApplique)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableUseApplique) == true)
			{
				UseApplique = InfoDataFile.UseApplique;
			}

			return true;
		}
		//**
		public Boolean GetUseChenille(	String FileName, 
										ref Boolean IsAvailable, 
										ref Boolean UseChenille)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableUseChenille) == true)
			{
				UseChenille = InfoDataFile.UseChenille;
			}

			return true;
		}

		//**
		public Boolean GetUseBorers(	String FileName, 
										ref Boolean IsAvailable, 
										ref Boolean UseBorers)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableUseBorers) == true)
			{
				UseBorers = InfoDataFile.UseBorers; 
			}

			return true;
		}

		//**
		public Boolean GetUseKordel(	String FileName, 
										ref Boolean IsAvailable, 
										ref Boolean UseKordel)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableUseKordel) == true)
			{
				UseKordel = InfoDataFile.UseKordel;
			}

			return true;
		}

		//**
		public Boolean GetUsePaillettes(	String FileName, 
											ref Boolean IsAvailable, 
											ref Boolean UsePaillettes)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			
			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableUsePailette) == true)
			{
				UsePaillettes = InfoDataFile.UsePailette;
			}

			return true;
		}

		//**
		public Boolean GetFileType(	String FileName, 
									ref String FileType)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			

			if (InfoDataFile.IsFileInfoOK == false)
			{
				return false;
			}

			FileType = InfoDataFile.FileType;

			return true;
		}

		//**
		public Boolean GetRealName(	String FileName, 
									ref String RealName, 
									ref Boolean IsAvailable)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableRealName) == true)
			{
				RealName = InfoDataFile.RealName;
			}

			return true;
		}

		//**
		public Boolean GetDimensionsCXM(	String FileName, 
											Boolean OnlyNewFormat,
											ref Boolean IsAvailable, 
											ref System.Drawing.SizeF  Dim)
		{
			Boolean bSts = false;

			try
			{
				InfoDataFileEmb_Managed.FileInfo FileInfo = new InfoDataFileEmb_Managed.FileInfo();

				if ((bSts = InfoDataFileEmb_Managed.LoadFileInfo(FileName, ref FileInfo)) == true)
				{
					if (String.Compare(FileInfo.Ext, "CXM", true) == 0)
					{
						DocumentCXM_Managed docCXM = new DocumentCXM_Managed();
						FileCXM_Managed Cxm = new FileCXM_Managed(FileName, docCXM, "English");

						// Because of short-circuit evaluation, IsOldFormat is called only when
						// OnlyNewFormat is true.
						if ((OnlyNewFormat == false) ||
							(Cxm.IsOldFormat() == false))
						{
							if ((bSts = Cxm.ReadFileData()) == true)
							{
								Dim = docCXM.Dimensions;

								// SizeF.IsEmpty is true when both width and height are zero, so a
								// 0 x 0 result is reported as unavailable even though Dim has been
								// written.
								if (Dim.IsEmpty == false)
								{
									IsAvailable = true;
								}
								else
								{
									IsAvailable = false;
								}
							}
							else
							{
								IsAvailable = false;
							}
						}
						else
						{
							IsAvailable = false;
						}

						docCXM.Dispose();
						Cxm.Dispose();
					}
					else
					{
						// A non-CXM file is not an error here: the method returns true and leaves
						// IsAvailable and Dim unchanged.
						bSts = true;
					}
				}
			}
			catch (System.Threading.ThreadAbortException) { }
			catch (Exception e)
			{
                // Any other exception is shown and the method returns whatever bSts held when it
                // was thrown, which is true if it happened after a successful LoadFileInfo.
                System.Windows.Forms.MessageBox.Show("GetDimensionsCXM " + e.Message);
			}

			return bSts;
		}

		//**
		public Boolean GetStitchCount(	String FileName, 
										ref Boolean IsAvailable, 
    									ref Int64 StitchCount)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableStitchesCount) == true)
			{
				StitchCount = InfoDataFile.StitchesCount;
			}

			return true;
		}

		//**
		public Boolean GetRealStitchCount(	String FileName, 
											ref Boolean IsAvailable, 
											ref Int64 StitchCount,
											ref Int64 StitchLength)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableRealStitchCount) == true)
			{
				StitchCount = InfoDataFile.RealStitchCount;
				StitchLength = InfoDataFile.StitchLength;
			}

			return true;
		}


		//**
		public Boolean GetColorCount(	String FileName, 
										ref Boolean IsAvailable, 
    									ref Int16 ColorCount)
		{
			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);
			

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				return false;
			}

			if ((IsAvailable = InfoDataFile.IsAvailableColorCount) == true)
			{
				ColorCount = InfoDataFile.ColorCount;
			}

			return true;
		}

		//**
		public Boolean BuildIcon(Int16 Width, 
								Int16 Height, 
								Boolean TrueView, 
								String FileName, 
								String IconFileName)
		{
			IconManager_Managed icm = new IconManager_Managed();
			
			Boolean RetValue = icm.Extract_Icon(FileName, 
												Width, 
												Height, 
												TrueView, 
												IconFileName, 
												m_DataFlowManager, 
												Color.White,			/*BackgroundColor*/
												false,					/*bBeginEndCross*/
												false,					/*bFunctions*/
												true,					/*bPaillettes*/
												false,					/*bTransparentPaillettes*/
												false,					/*bConnections*/
												256,					/*EmbPartitionICON_LINE*/
												true,					/*bGenericShapes*/
												true,					/*bMaintainProportion*/
												m_ShowDebugMessage);	/*ShowDebugMessage*/

			return RetValue;
		}
		//**		
		public Boolean BuildJPGIcon(Int16 Width, 
									Int16 Height, 
									Int16 Quality, 
									Boolean TrueView, 
									String FileName, 
									String IconFileName,
									Boolean BackGround)
		{
			Color BackgroundColor = Color.White;

			/*******************************************************************************/
			if (BackGround == true)
			{
				// The extension test takes the last three characters of the name, so FileName must
				// be at least three characters long or Substring throws, and a name like "LOGOCXM"
				// without a dot also matches.
				String FileExt = FileName.Substring(FileName.Length - 3, 3);

				if (String.Compare(FileName.Substring(FileName.Length - 3, 3), "CXM", true) == 0)
				{
					FileCXM_Managed Cxm = new FileCXM_Managed(FileName);
					DataEmbroidery_Managed Embroidery = new DataEmbroidery_Managed();
					Boolean bSts = false;

					// ReadFileInfo reports through bSts; if it fails the white default is kept.
					Cxm.ReadFileInfo(Embroidery, ref bSts);
					if (bSts == true)
					{
						BackgroundColor = Embroidery.GetBackgroundColor();

					}
				}
			}
			/*******************************************************************************/

            Pipe_Lmu_Embroidery_Managed.DisableErrorWarningMessage();

			// GetTempFileName creates a unique empty file on disk, which Extract_Icon then fills
			// with the rendered image.
			String TempFileName = System.IO.Path.GetTempFileName();

			IconManager_Managed icm = new IconManager_Managed();
			
			Boolean RetValue = icm.Extract_Icon(FileName, 
												Width, 
												Height, 
												TrueView, 
												TempFileName, 
												m_DataFlowManager, 
												BackgroundColor,		/*BackgroundColor*/
												false,					/*bBeginEndCross*/
												false,					/*bFunctions*/
												true,					/*bPaillettes*/
												false,					/*bTransparentPaillettes*/
												false,					/*bConnections*/
												256,					/*EmbPartitionICON_LINE*/
												true,					/*bGenericShapes*/
												true,					/*bMaintainProportion*/
												m_ShowDebugMessage);	/*ShowDebugMessage*/

			if (RetValue == true)
			{

				ImageData_Managed imgManaged = new ImageData_Managed();
				
				if ((RetValue = imgManaged.LoadFromFile(TempFileName)) == true)
				{
					// Blocks until pending finalizers have run, so objects already collected
					// release what they hold before the temp file is deleted.
					System.GC.WaitForPendingFinalizers();
					
					File.Delete(TempFileName);
					// The JPEG result replaces RetValue, so a failed save returns false even
					// though rendering and loading succeeded.
					RetValue = imgManaged.SaveAsJPG(IconFileName, Quality);
				}

				imgManaged.Dispose();
			}

			icm.Dispose();

			return RetValue;
		}


        //Build Icon not CXM
        public Boolean BuildIcon_OtherFormat(Int16 Width,
                                Int16 Height,
                                Boolean TrueView,
                                String FileName,
                                String IconFileName)
        {
            IconManager_Managed icm = new IconManager_Managed();

            Boolean RetValue = icm.BuildIcon(FileName,
                                                Width,
                                                Height,
                                                TrueView,
                                                IconFileName,
                                                m_DataFlowManager);
            return RetValue;
        }


        //**
        public Boolean BuildRotIcon(Int16 Width, 
									Int16 Height,
									Int16 Rotation,
									Boolean TrueView, 
									String FileName, 
									String IconFileName,
									Boolean BackGround,
									Boolean BeginEndCross,
									Boolean Functions,
									Boolean Paillettes,
									Boolean TransparentPaillettes,
									Boolean Connections,
									Boolean GenericShapes,
									Boolean MantainProportion)
		{
			Color BackgroundColor = Color.White;

			/*******************************************************************************/
			if (BackGround == true)
			{
				String FileExt = FileName.Substring(FileName.Length - 3, 3);

				if (String.Compare(FileName.Substring(FileName.Length - 3, 3), "CXM", true) == 0)
				{
					FileCXM_Managed Cxm = new FileCXM_Managed(FileName);
					DataEmbroidery_Managed Embroidery = new DataEmbroidery_Managed();
					Boolean bSts = false;

					Cxm.ReadFileInfo(Embroidery, ref bSts);
					if (bSts == true)
					{
						BackgroundColor = Embroidery.GetBackgroundColor();

					}
				}
			}
			/*******************************************************************************/

            Pipe_Lmu_Embroidery_Managed.DisableErrorWarningMessage();

			String TempFileName = System.IO.Path.GetTempFileName();

			IconManager_Managed icm = new IconManager_Managed();
			
			Boolean RetValue = icm.Extract_Icon(FileName, 
												Width, 
												Height, 
												TrueView, 
												TempFileName, 
												m_DataFlowManager, 
												BackgroundColor,			/*BackgroundColor*/
												BeginEndCross,			/*bBeginEndCross*/
												Functions,				/*bFunctions*/
												Paillettes,				/*bPaillettes*/
												TransparentPaillettes,	/*bTransparentPaillettes*/
												Connections,			/*bConnections*/
												65535,					/*EmbPartitionICON_LINE*/
												GenericShapes,			/*bGenericShapes*/
												MantainProportion,		/*bMaintainProportion*/
												m_ShowDebugMessage);	/*ShowDebugMessage*/

			if (RetValue == true)
			{

				ImageWrapper_Managed imgWrapper = new ImageWrapper_Managed();
				ImageWrapper_Managed.ERROR_CODE ErrCode;    

				// ErrCode keeps the first failing step's code, because each later step runs only
				// after the one before it returns ER_OK.
				if ((ErrCode = imgWrapper.LoadFile(TempFileName)) == ImageWrapper_Managed.ERROR_CODE.ER_OK)
				{
					File.Delete(TempFileName);

					// Rotation is in degrees; the factor is pi/180, so 90 becomes about 1.5708
					// radians and -45 about -0.7854.
					Double RotationValue = (0.0174532925199433 * (Double)Rotation);

					if ((ErrCode = imgWrapper.Rotate(RotationValue)) == ImageWrapper_Managed.ERROR_CODE.ER_OK)
					{
						ErrCode = imgWrapper.SaveFile(IconFileName);
					}
				}

				// A failure in any of the load, rotate or save steps turns the result false.
				if (ErrCode != ImageWrapper_Managed.ERROR_CODE.ER_OK)
				{
					RetValue = false;                    
				}
			}

			return RetValue;

		}
		//**

		public Boolean AddToDocList(String FilePath)
		{
			Boolean RetValue = true;
			try
			{
				if (m_AES_Instance == null)
				{
					// The AES.Document instance is created on first use and kept in m_AES_Instance
					// for later calls, until CloseIstances.
					RetValue = CreateInstance("AES.Document", ref m_AES_Instance);
				}

				if (RetValue == true)
				{
					m_AES_Instance.GetType().InvokeMember("AddToDocList",
														System.Reflection.BindingFlags.InvokeMethod,
														null,
														m_AES_Instance,
														new Object[] { FilePath });
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				RetValue = false;
			}

			return RetValue;
		}

		/// <summary>
		/// Same lazy creation as AddToDocList, then invokes OpenDocList with the FromArchive flag.
		/// </summary>
		public Boolean OpenDocList(Boolean FromArchive)
		{
			Boolean RetValue = true;
			try
			{
				if (m_AES_Instance == null)
				{
					RetValue = CreateInstance("AES.Document", ref m_AES_Instance);
				}

				if (RetValue == true)
				{
					m_AES_Instance.GetType().InvokeMember("OpenDocList",
														System.Reflection.BindingFlags.InvokeMethod,
														null,
														m_AES_Instance,
														new Object[] { FromArchive });
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				RetValue = false;
			}

			return RetValue;
		}

		/// <summary>
		/// Same flow as AddToDocList, but it works on m_FOCUS_Instance and its own ProgID, so the
		/// two COM objects are created and kept independently.
		/// </summary>
		public Boolean AddToDocList_Focus(String FilePath)
		{
			Boolean RetValue = true;

			try
			{
				if (m_FOCUS_Instance == null)
				{
					RetValue = CreateInstance("Focus2000.Document", ref m_FOCUS_Instance);
				}

				if (RetValue == true)
				{
					m_FOCUS_Instance.GetType().InvokeMember("AddToDocList",
														System.Reflection.BindingFlags.InvokeMethod,
														null,
														m_FOCUS_Instance,
														new Object[] { FilePath });
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				RetValue = false;
			}

			return RetValue;
		}

		/// <summary>
		/// Counterpart of OpenDocList for m_FOCUS_Instance.
		/// </summary>
		public Boolean OpenDocList_Focus(Boolean FromArchive)
		{
			Boolean RetValue = true;

			try
			{
				if (m_FOCUS_Instance == null)
				{
					RetValue = CreateInstance("Focus2000.Document", ref m_FOCUS_Instance);
				}

				if (RetValue == true)
				{
					m_FOCUS_Instance.GetType().InvokeMember("OpenDocList",
														System.Reflection.BindingFlags.InvokeMethod,
														null,
														m_FOCUS_Instance,
														new Object[] { FromArchive });
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				RetValue = false;
			}

			return RetValue;
		}

		/// <summary>
		/// Calls Shutdown on each live COM object and clears the field, so the next Add/Open call
		/// creates a fresh instance. There is no try/catch here, so an exception from the first
		/// Shutdown reaches the caller and leaves the second object as it was.
		/// </summary>
		public void CloseIstances()
		{
			if (m_AES_Instance != null)
			{
				m_AES_Instance.GetType().InvokeMember("Shutdown",
													System.Reflection.BindingFlags.InvokeMethod,
													null,
													m_AES_Instance,
													null);

				m_AES_Instance = null;
			}

			if (m_FOCUS_Instance != null)
			{
				m_FOCUS_Instance.GetType().InvokeMember("Shutdown",
													System.Reflection.BindingFlags.InvokeMethod,
													null,
													m_FOCUS_Instance,
													null);

				m_FOCUS_Instance = null;
			}

		}


		/// <summary>
		/// Writes FilePath to NewFilePath in the format named by Format. It returns false when that
		/// format is unknown or cannot be written, or when the source format cannot be recognised.
		/// Otherwise the result of Transfer is returned.
		/// </summary>
		public Boolean ExportFileOnHD(	String FilePath, 
										String NewFilePath,
										String Format)
		{
			Boolean RetValue = true;
			String ObjSrc = null;

			DeviceFile_Managed DevFile = m_DataFlowManager.GetFileFormat(Format);
			if ((DevFile == null) ||
				(DevFile.CanWrite() == false))
			{
				RetValue = false;
			}
			else
			{
				// The CXM name is chosen from the last three characters of the path; every other
				// source is resolved by the manager from the path.
				if (String.Compare(FilePath.Substring(FilePath.Length - 3, 3), "CXM", true) == 0)
				{
					ObjSrc = DeviceFile_Managed.Get_FILE_CXM();
				}
				else
				{
					DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FilePath);

					if (DevFileSrc != null)
					{
						ObjSrc = DevFileSrc.GetOpName();
					}
				}

				// When the source format is not recognised, ObjSrc stays null and the method
				// returns false.
				if (ObjSrc != null)
				{
					RetValue = m_DataFlowManager.Transfer(ObjSrc, FilePath,
														  DevFile.GetOpName(), NewFilePath, true);
				}
				else
				{
					RetValue = false;
				}
			}

			return RetValue;
		}

		//**
		public Boolean SendFileToEmbroideryMachine(	String FilePath, 
													String Machine)

		{
			Boolean RetValue = true;
			String ObjSrc = null;

			DeviceEmbMachine_Managed EmbMachine = m_DataFlowManager.GetEmbMachine(Machine);
			if ((EmbMachine == null) ||
				(EmbMachine.CanWrite() == false))
			{
				RetValue = false;
			}
			else
			{
				// This branch is reached only when the machine exists and can be written to;
				// otherwise ObjSrc stays null and the check below returns false without touching
				// EmbMachine.
				if (String.Compare(FilePath.Substring(FilePath.Length - 3, 3), "CXM", true) == 0)
				{
					ObjSrc = DeviceFile_Managed.Get_FILE_CXM();
				}
				else
				{
					DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FilePath);

					if (DevFileSrc != null)
					{
						ObjSrc = DevFileSrc.GetOpName();
					}
				}
			}

			if (ObjSrc != null)
			{
				RetValue = m_DataFlowManager.Transfer(ObjSrc, FilePath,
													  DeviceFile_Managed.Get_DEVICE_MACHINE(), EmbMachine.GetOpName(), 
													  true);
			}
			else
			{
				RetValue = false;
			}

			return RetValue;
		}

		//**
		public Boolean ExportEmbroidery(String FileName)
		{
			return DeviceFile_Managed.ExporttoFile(	m_DataFlowManager, 
													FileName, 
													DeviceFile_Managed.Get_DEVICE_OBJ_EMBROIDERY(),
													String.Empty, 
													false);
		}

		//**
		public Boolean ExportShapesFile(	String FileName, 
											bool  OnlyCXM = false)
		{
			Boolean RetValue = false;

			DeviceDocumentFcs_Managed DevFCS = null;

			RetValue = GetDeviceDocumentFCS(FileName, false, ref DevFCS);
			if (RetValue == true)
			{
				if (OnlyCXM == false)
				{
					RetValue = DeviceFile_Managed.ExporttoShapesFile(	DevFCS, 
																		m_DataFlowManager, 
																		FileName);
				}
				else
				{
					RetValue = DeviceFile_Managed.ExporttoCXMFile(	DevFCS, 
																	m_DataFlowManager, 
																	FileName);
				}
			}


			return RetValue;
		}

		//**
		public Boolean ExportEmbMachine(String FileName)
		{
			return DeviceFile_Managed.ExporttoEmbMachine(	m_DataFlowManager, 
															FileName);
		}

		//**
		public Boolean ExportLaserMachine(	String FileName,
											String MachineType)
		{
			return DeviceFile_Managed.ExporttoLaserMachine(	m_DataFlowManager, 
															FileName,
                                                            m_DataPowersTable, 
															MachineType);
		}

		//**
		public String GetSequenceThreads(	String FileName, 
											ref Boolean IsAvailable)
		{
			String pSeqThreads = null;
			// IsAvailable starts false and is only ever set to true afterwards, so it reports
			// success of either stage.
			IsAvailable = false;

			InfoDataFileEmb_Managed.FileInfo FileInfo = new InfoDataFileEmb_Managed.FileInfo();

			if (InfoDataFileEmb_Managed.LoadFileInfo(FileName, ref FileInfo) == true)
			{
				String FileType = InfoDataFileEmb_Managed.RecognizeFileType(FileInfo.Ext);

				if (FileType == DeviceFile_Managed.Get_FILE_CXM())
				{
					FileCXM_Managed Cxm = new FileCXM_Managed(FileName);

					// Old-format CXM files skip the direct read and rely on the transfer below.
					if (Cxm.IsOldFormat() == false)
					{
						if (InfoDataFileEmb_Managed.GetSequenceThreads(FileName, ref pSeqThreads) == true)
						{
							IsAvailable = true;
						}
					}
				}

				String ObjSrc = null;
				if (FileType == DeviceFile_Managed.Get_FILE_CXM())
				{
					ObjSrc = DeviceFile_Managed.Get_FILE_CXM();
				}
				else
				{
					DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FileName);

					if (DevFileSrc != null)
					{
						ObjSrc = DevFileSrc.GetOpName();
					}
				}

				if (ObjSrc != null)
				{
					DeviceDocumentCXM_Managed DevCxm = new DeviceDocumentCXM_Managed();

					Boolean bSts = m_DataFlowManager.Transfer(	ObjSrc, 
																FileName, 
																DeviceFile_Managed.Get_DEVICE_DOCUMENT_CXM(), 
																DevCxm, 
																true);
					if (bSts == true)
					{
						// The call writes through the ref argument, so a string from the direct
						// read may be replaced here.
						DevCxm.GetSequenceThreads(ref pSeqThreads);
						if (pSeqThreads != null)
						{
							IsAvailable = true;
						}
					}
				}
			}

			return pSeqThreads;
		}

		//**
		public Boolean GetDeviceDocumentFCS(String FileName, Boolean ShapesSameLevel, 
											ref DeviceDocumentFcs_Managed DevFCS)
		{
			String ObjDst = null;
			String ObjSrc = null;
			String CodeMark = string.Empty;
			Boolean RetValue = false;

			// With no dot, LastIndexOf gives -1 and Substring(0) returns the whole name;
			// "Logo.FCS" gives "fcs" after ToLower.
			int IndexDot = FileName.LastIndexOf('.');
			String Extention = FileName.Substring(IndexDot + 1);
			Extention = Extention.ToLower();
			if (Extention == "fcs")
			{
				ObjSrc = DeviceFile_Managed.Get_FILE_FCS();
				ObjDst = DeviceFile_Managed.Get_ALL_OBJ();
			}
			else
			{
				DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FileName);

				if (DevFileSrc != null)
				{
					ObjSrc = DevFileSrc.GetOpName();
				}
				ObjDst = DeviceFile_Managed.Get_OBJ_SHAPES();
				CodeMark = DeviceFile_Managed.Get_CODEMARK_FOCUS_SHAPES();
			}

			if (ObjSrc != null)
			{
				// DevFCS is assigned before Transfer runs, so on a failed transfer the caller
				// still receives the new object alongside a false result.
				DevFCS = new DeviceDocumentFcs_Managed(ObjDst, CodeMark);

				RetValue = m_DataFlowManager.Transfer(ObjSrc, FileName, DeviceFile_Managed.Get_DEVICE_DOCUMENT_FCS(), DevFCS,
													  true);
				if (RetValue == true)
				{
					if (ShapesSameLevel == true)
					{
						// Runs only after a successful transfer, when the caller asked for shapes
						// on the same level.
						DevFCS.ExpandShapesToSameLevel();
					}
				}
			}

			return RetValue;
		}

		//**
		public String GetUsedThreads(	String FileName, 
										ref Boolean IsAvailable)
		{
			String pThreadInfo = null;
			IsAvailable = false;

			InfoDataFileEmb_Managed.FileInfo FileInfo = new InfoDataFileEmb_Managed.FileInfo();

			if (InfoDataFileEmb_Managed.LoadFileInfo(FileName, ref FileInfo) == true)
			{
				String FileType = InfoDataFileEmb_Managed.RecognizeFileType(FileInfo.Ext);

				if (FileType == DeviceFile_Managed.Get_FILE_CXM())
				{
					FileCXM_Managed Cxm = new FileCXM_Managed(FileName);

					if (Cxm.IsOldFormat() == false)
					{
						if (InfoDataFileEmb_Managed.GetUsedThreads(FileName, ref pThreadInfo) == true)
						{
							IsAvailable = true;
						}
					}
				}

				String ObjSrc = null;
				if (FileType == DeviceFile_Managed.Get_FILE_CXM())
				{
					ObjSrc = DeviceFile_Managed.Get_FILE_CXM();
				}
				else
				{
					DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FileName);

					if (DevFileSrc != null)
					{
						ObjSrc = DevFileSrc.GetOpName();
					}
				}

				if (ObjSrc != null)
				{
					DeviceDocumentCXM_Managed DevCxm = new DeviceDocumentCXM_Managed();

					Boolean bSts = m_DataFlowManager.Transfer(	ObjSrc, 
																FileName, 
																DeviceFile_Managed.Get_DEVICE_DOCUMENT_CXM(), 
																DevCxm, 
																true);

					if (bSts == true)
					{
						DevCxm.GetUsedThreads(ref pThreadInfo);
						if (pThreadInfo != null)
						{
							IsAvailable = true;
						}
					}
				}
			}

			return pThreadInfo;
		}


		//**
		public List<Thread_Managed> GetUsedThreads(String FileName)
		{
			List<Thread_Managed> pThreadInfo = null;

			InfoDataFileEmb_Managed.FileInfo FileInfo = new InfoDataFileEmb_Managed.FileInfo();

			if (InfoDataFileEmb_Managed.LoadFileInfo(FileName, ref FileInfo) == true)
			{
				String FileType = InfoDataFileEmb_Managed.RecognizeFileType(FileInfo.Ext);

				String ObjSrc = null;
				if (FileType == DeviceFile_Managed.Get_FILE_CXM())
				{
					ObjSrc = DeviceFile_Managed.Get_FILE_CXM();
				}
				else
				{
					DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FileName);

					if (DevFileSrc != null)
					{
						ObjSrc = DevFileSrc.GetOpName();
					}
				}


				if (ObjSrc != null)
				{
					DeviceDocumentCXM_Managed DevCxm = new DeviceDocumentCXM_Managed();

					Boolean bSts = m_DataFlowManager.Transfer(	ObjSrc, 
																FileName, 
																DeviceFile_Managed.Get_DEVICE_DOCUMENT_CXM(), 
																DevCxm, 
																true);
					if (bSts == true)
					{
						pThreadInfo = DevCxm.GetUsedThreads();
					}
				}
			}

			return pThreadInfo;
		}
		//**
		public Boolean GetStopCount(	String FileName, 
										ref Boolean IsAvailable, 
										ref Int16 StopCount)
		{
			Boolean RetValue = true;

			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				RetValue = false;
			}
			else
			{
				if ((IsAvailable = InfoDataFile.IsAvailableStopCount) == true)
				{
					StopCount = InfoDataFile.StopCount;
				}
			}

			return RetValue;
		}

		//**
		public Boolean GetColorChangeCount(	String FileName, 
											ref Boolean IsAvailable, 
											ref Int16 ChangeCount)
		{
			Boolean RetValue = true;

			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				RetValue = false;
			}
			else
			{
				if ((IsAvailable = InfoDataFile.IsAvailableColorChangeCount) == true)
				{
					ChangeCount = InfoDataFile.ColorChangeCount;
				}
			}

			return RetValue;
		}

		//**
		public Boolean GetTrimCount(	String FileName, 
										ref Boolean IsAvailable, 
										ref Int16 TrimCount)
		{
			Boolean RetValue = true;

			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				RetValue = false;
			}
			else
			{
				if ((IsAvailable = InfoDataFile.IsAvailableTrimCount) == true)
				{
					TrimCount = InfoDataFile.TrimCount;
				}
			}

			return RetValue;
		}

		//**
		public Boolean GetPaillettesCount(	String FileName, 
											ref Boolean IsAvailable, 
											ref Int32 PaillCount)
		{
			Boolean RetValue = true;

			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				RetValue = false;
			}
			else
			{
				if ((IsAvailable = InfoDataFile.IsAvailablePailetteCount) == true)
				{
					PaillCount = InfoDataFile.PailetteCount;
				}
			}

			return RetValue;
		}

		//**
		public Boolean GetClothType(	String FileName, 
										ref Boolean IsAvailable, 
										ref String ClothType)
		{
			Boolean RetValue = true;

			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				RetValue = false;
			}
			else
			{
				if ((IsAvailable = InfoDataFile.IsAvailableClothType) == true)
				{
					ClothType = InfoDataFile.ClothType;
				}
			}

			return RetValue;
		}

		//**
		public Boolean GetCustomer(	String FileName, 
									ref Boolean IsAvailable, 
									ref String Customer)
		{
			Boolean RetValue = true;

			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				RetValue = false;
			}
			else
			{
				if ((IsAvailable = InfoDataFile.IsAvailableCustomer) == true)
				{
					Customer = InfoDataFile.Customer;
				}
			}

			return RetValue;
		}

		//**
		public Boolean GetCopyright(	String FileName, 
										ref Boolean IsAvailable, 
										ref String Copyright)
		{
			Boolean RetValue = true;

			InfoDataFileEmb_Managed InfoDataFile = new InfoDataFileEmb_Managed(FileName, m_DataFlowManager);

			if (InfoDataFile.ExtractInfo(true, false, false) == false)
			{
				RetValue = false;
			}
			else
			{
				if ((IsAvailable = InfoDataFile.IsAvailableCopyright) == true)
				{
					Copyright = InfoDataFile.Copyright;
				}
			}

			return RetValue;
		}

		//**
		public List<EmbOperation_Managed> GetOperationsList(String FileName,
															ref Boolean IsAvailable)
		{
			List<EmbOperation_Managed> pList = null;
			InfoDataFileEmb_Managed.FileInfo FileInfo = new InfoDataFileEmb_Managed.FileInfo();

			if (InfoDataFileEmb_Managed.LoadFileInfo(FileName, ref FileInfo) == true)
			{
				String FileType = InfoDataFileEmb_Managed.RecognizeFileType(FileInfo.Ext);

				String ObjSrc = null;
				if (FileType == DeviceFile_Managed.Get_FILE_CXM())
				{
					ObjSrc = DeviceFile_Managed.Get_FILE_CXM();
				}
				else
				{
					DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FileName);

					if (DevFileSrc != null)
					{
						ObjSrc = DevFileSrc.GetOpName();
					}
				}

				if (ObjSrc != null)
				{
					DeviceDocumentCXM_Managed DevCxm = new DeviceDocumentCXM_Managed();

					Boolean bSts = m_DataFlowManager.Transfer(	ObjSrc, 
																FileName, 
																DeviceFile_Managed.Get_DEVICE_DOCUMENT_CXM(), 
																DevCxm, 
																true);
					if (bSts == true)
					{
						pList = DevCxm.GetOperationsList();
						if (pList != null)
						{
							IsAvailable = true;
						}
					}
					else
					{
						IsAvailable = false;
					}
				}
			}
			else
			{
				IsAvailable = false;
			}


			return pList;
		}

		//**
		public List<Thread_Managed> GetInfoThreadList(	String FileName, 
														ref Boolean IsAvailable)
		{
			List<Thread_Managed> pThreadInfo = null;

			InfoDataFileEmb_Managed.FileInfo FileInfo = new InfoDataFileEmb_Managed.FileInfo();

			if (InfoDataFileEmb_Managed.LoadFileInfo(FileName, ref FileInfo) == true)
			{
				String FileType = InfoDataFileEmb_Managed.RecognizeFileType(FileInfo.Ext);

				if ((FileType == DeviceFile_Managed.Get_FILE_CXM()) ||
					(FileType == DeviceFile_Managed.Get_FILE_PMU()) ||
					(FileType == DeviceFile_Managed.Get_FILE_LMU()))
				{
					String ObjSrc = null;
					if (FileType == DeviceFile_Managed.Get_FILE_CXM())
					{
						ObjSrc = DeviceFile_Managed.Get_FILE_CXM();
					}
					else
					{
						DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FileName);

						if (DevFileSrc != null)
						{
							ObjSrc = DevFileSrc.GetOpName();
						}
					}

					if (ObjSrc != null)
					{
						DeviceDocumentCXM_Managed DevCxm = new DeviceDocumentCXM_Managed();

						Boolean bSts = m_DataFlowManager.Transfer(ObjSrc, 
																	FileName, 
																	DeviceFile_Managed.Get_DEVICE_DOCUMENT_CXM(), 
																	DevCxm, 
																	true);
						if (bSts == true)
						{
							pThreadInfo = DevCxm.GetUsedThreads();
							if (pThreadInfo != null)
							{
								IsAvailable = true;
							}
						}
						else
						{
							IsAvailable = false;
						}
					}
				}
				else
				{
					IsAvailable = false;
				}
			}
			else
			{
				IsAvailable = false;
			}

			return pThreadInfo;
		}

		//**
		public ThreadConsume_Managed CalcThreadConsume(	String FileName, 
														float ThiknessCloth,
														ref Boolean IsAvailable)
		{
			IsAvailable = false;
			ThreadConsume_Managed pThreadConsume = null;

			InfoDataFileEmb_Managed.FileInfo FileInfo = new InfoDataFileEmb_Managed.FileInfo();

			if (InfoDataFileEmb_Managed.LoadFileInfo(FileName, ref FileInfo) == true)
			{
				String FileType = InfoDataFileEmb_Managed.RecognizeFileType(FileInfo.Ext);

				Boolean WithPmu = false;

				if (FileType == DeviceFile_Managed.Get_FILE_CXM())
				{
					FileCXM_Managed Cxm = new FileCXM_Managed(FileName);

					if (Cxm.IsOldFormat() == false)
					{
						if (InfoDataFileEmb_Managed.GetThreadsConsume(FileName, ThiknessCloth, ref pThreadConsume) == true)
						{
							IsAvailable = true;
						}
					}
					else
					{
						// Marks an old-format CXM for the transfer path below, since the direct
						// calculation is used only for the new format.
						WithPmu = true;
					}
				}

				if (	(WithPmu == true) || 
						(FileType == DeviceFile_Managed.Get_FILE_PMU()))
				{
					String ObjSrc = null;
					// The CXM branch is reached here only for old-format files, because new-format
					// ones never set WithPmu.
					if (FileType == DeviceFile_Managed.Get_FILE_CXM())
					{
						ObjSrc = DeviceFile_Managed.Get_FILE_CXM();
					}
					else
					{
						DeviceFile_Managed DevFileSrc = m_DataFlowManager.GetFileFormatFromPath(FileName);

						if (DevFileSrc != null)
						{
							ObjSrc = DevFileSrc.GetOpName();
						}
					}

					if (ObjSrc != null)
					{
						DeviceDocumentCXM_Managed DevCxm = new DeviceDocumentCXM_Managed();

						Boolean bSts = m_DataFlowManager.Transfer(	ObjSrc, 
																	FileName, 
																	DeviceFile_Managed.Get_DEVICE_DOCUMENT_CXM(), 
																	DevCxm, 
																	true);
						if (bSts == true)
						{
							pThreadConsume = DevCxm.CalcThreadConsume(ThiknessCloth);
							if (pThreadConsume != null)
							{
								IsAvailable = true;
							}
						}
					}
				}
			}

			return pThreadConsume;
		}

		/// <summary>
		/// Direct pass-through to the shared manager.
		/// </summary>
		public int GetMachineTypeEnabled()
		{
			return m_DataFlowManager.GetMachineTypeEnabled();
		}
	}
}
