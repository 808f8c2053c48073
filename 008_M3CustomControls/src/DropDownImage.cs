using System;
using System.Linq;
using System.IO;
using System.Drawing;
using M3XmlDataManager;
using System.Runtime.InteropServices;


namespace M3CustomControls
{
	/// <summary>
	/// Holds a picture for a drop-down entry, either passed in directly or loaded from FilePath by
	/// LoadImage.
	/// </summary>
	public class DropDownImage
	{

		private string m_FilePath;
		private string m_FileName;
		private string m_FileExtension;
		private Image m_FileImage;

		[DllImport("filecxmr", EntryPoint = "BuildIcon")]
		public static extern Int16 BuildIcon(string FileName, string IconFileName, Int16 Width, Int16 Height);

		public string FilePath
		{
			get
			{
				return m_FilePath;
			}
		}

		public string FileName
		{
			get
			{
				return m_FileName;
			}
			set
			{
				m_FileName = value;
			}
		}

		public string FileExtension
		{
			get
			{
				return m_FileExtension;
			}
			set
			{
				m_FileExtension = value;
			}
		}

		public Image FileImage
		{
			get
			{
				return m_FileImage;
			}
			set
			{
				m_FileImage = value;
			}
		}

		/// <summary>
		/// An empty path gives empty names, and LoadImage then returns false because no such file
		/// exists.
		/// </summary>
		public DropDownImage() : this("")
		{ }
		//this constructor stores the path and names; the image is loaded later by LoadImage.
		public DropDownImage(string filePath)
		{
			m_FilePath = filePath;
			m_FileName = Path.GetFileNameWithoutExtension(filePath);
			// Lowercased so the extension switch matches regardless of case.
			m_FileExtension = Path.GetExtension(filePath).ToLower();
			m_FileImage = null;
		}

		//this constructor accepts an image which is optionally resized.
		public DropDownImage(Image fileImage) : this(fileImage, new Size(0,0))
		{}
		//this constructor resizes the image unless the requested size is zero.
		public DropDownImage(Image fileImage, Size newSize)
		{
			m_FilePath = "";
			m_FileName = "";
			m_FileExtension = "";
			// A zero size keeps the image as given, storing the same reference.
			if (newSize.Equals(new Size(0,0)))
			{
				m_FileImage = fileImage;
			}
			else
			{
				m_FileImage = this.GetResizedImage(fileImage, newSize);
			}
		}

		//this method loads the image with unchanged dimensions.
		public bool LoadImage()
		{
			return this.LoadImage(new Size(0, 0));
		}
		//this method loads the image and resizes it to the specific dimensions.
		public bool LoadImage(Size newSize)
		{
			bool enResult = true;
			// Cleared first so a failed or unsupported load never leaves the previous image in
			// place.
			m_FileImage = null;
			try
			{
				// The return value reflects only whether the file exists and whether an exception
				// occurred, so an unsupported extension also returns true with a null image.
				enResult = File.Exists(m_FilePath);
				//if location exists the object stores the image and names accordingly.
				if (enResult)
				{
					FileStream enFileStream = null;
					Image enFileImage;
					switch (m_FileExtension)
					{
						//Windows image support
						case ".bmp":
						case ".jpg":
						case ".gif":
							enFileStream = new FileStream(m_FilePath, FileMode.Open);
							using (Image enStreamImage = Image.FromStream(enFileStream))
								enFileImage = new Bitmap(enStreamImage);
							enFileStream.Close();
							if (newSize.Equals(new Size(0, 0)))
							{
								m_FileImage = enFileImage;
							}
							else
							{
								m_FileImage = this.GetResizedImage(enFileImage, newSize);
							}
							break;
						case ".cxm":
							RegistryManager enRegMgr = new RegistryManager();
							string enFinalString = enRegMgr.GetAppPath();
							// The helper writes its icon to a fixed icon.bmp in the application
							// folder, which is read back and then deleted.
							enFinalString += (@"\icon.bmp");
							Int16 enMethodResult =
								BuildIcon(m_FilePath, enFinalString, (short)newSize.Width, (short)newSize.Height);
							// Only a helper result of 2 leads on to reading the icon; any other
							// result leaves the image null while the method still returns true.
							if (enMethodResult != 2)
								break;
							enFileStream = new FileStream(enFinalString, FileMode.Open);
							using (Image enStreamImage = Image.FromStream(enFileStream))
								m_FileImage = new Bitmap(enStreamImage);
							enFileStream.Close();
							File.Delete(enFinalString);
							break;
						default:
							m_FileImage = null;
							break;
					}
				}
			}
			catch (Exception)
			{
				enResult = false;
				m_FileImage = null;
			}
			return enResult;
		}

		//this method returns a resized copy of the FileImage held by an object
		public Image GetResizedImage(Size newSize)
		{
			return ResizeImage(m_FileImage, newSize);
		}
		//this method returns a resized copy of an input image
		public Image GetResizedImage(Image fileImage, Size newSize)
		{
			return ResizeImage(fileImage, newSize);
		}

		//this method scales an image to fit the given size, keeping its proportions
		public static Image ResizeImage(Image imgToResize, Size newSize)
		{
			Image lcReturn = null;
			try
			{
				if (imgToResize != null)
				{
					int originalW = imgToResize.Width;
					int originalH = imgToResize.Height;

					float percentage = 0;
					float percentWidth = 0;
					float percentHeight = 0;

					percentWidth = ((float)newSize.Width / (float) originalW);
					percentHeight = ((float)newSize.Height / (float) originalH);
					// The smaller ratio is used so both sides fit inside newSize; for example
					// 200x100 into 50x50 gives 0.25 and 0.5, so 0.25 and a 50x25 result.
					if (percentHeight < percentWidth)
						percentage = percentHeight;
					else
						percentage = percentWidth;

					// Casting truncates, so a very small ratio can give a zero side; Bitmap
					// rejects a zero size, and the caught exception makes the result null.
					int newWidth = (int)(originalW * percentage);
					int newHeight = (int)(originalH * percentage);

					System.Drawing.Bitmap newImage = new System.Drawing.Bitmap(newWidth, newHeight);
					System.Drawing.Graphics graphicsHandle = System.Drawing.Graphics.FromImage(newImage);
					graphicsHandle.InterpolationMode =
						System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					graphicsHandle.DrawImage(imgToResize, 0, 0, newWidth, newHeight);
					graphicsHandle.Dispose();

					lcReturn = newImage;
				}
			}
			catch (Exception)
			{
				lcReturn = null;
			}
			return lcReturn;
		}

		//this method accepts a filepath and a size and loads a resized image from the path.
		public static Image LoadImage(string filePath, Size imageSize)
		{
			Image lcReturn = null;
			try
			{
				string lcTempString;
				FileStream lcStream;
				if (File.Exists(filePath))
				{
					lcStream = null;
					lcTempString = Path.GetExtension(filePath).ToLower();
					switch (lcTempString)
					{
							//Windows Image Support
						case ".bmp":
						case ".jpg":
						case ".gif":
							lcStream = new FileStream(filePath, FileMode.Open);
							using (Image lcStreamImage = Image.FromStream(lcStream))
								lcReturn = new Bitmap(lcStreamImage);
							lcStream.Close();
							// A zero size keeps the original dimensions.
							if (!imageSize.Equals(new Size(0, 0)))
							{
								lcReturn = ResizeImage(lcReturn, imageSize);
							}
							break;
						case ".cxm":
							RegistryManager enRegMgr = new RegistryManager();
							string enFinalString = enRegMgr.GetAppPath();
							enFinalString += (@"\icon.bmp");
							Int16 enMethodResult =
								BuildIcon(filePath, enFinalString, (short) imageSize.Width, (short) imageSize.Height);
							// Any helper result other than 2 returns null.
							if (enMethodResult != 2)
								break;
							lcStream = new FileStream(enFinalString, FileMode.Open);
							using (Image lcStreamImage = Image.FromStream(lcStream))
								lcReturn = new Bitmap(lcStreamImage);
							lcStream.Close();
							File.Delete(enFinalString);
							break;
						default:
							lcReturn = null;
							break;
					}
				}
			}
			catch (Exception)
			{
				lcReturn = null;
			}
			return lcReturn;
		}
	}
}
