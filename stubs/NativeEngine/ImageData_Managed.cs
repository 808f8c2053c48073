// Stand-in for the engine's image helpers ImageData_Managed and ImageWrapper_Managed (native image library,
// not here): load a picture, save it as JPEG at a quality, rotate it by an angle in radians, save it.
// The work is done with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

public class ImageData_Managed : IDisposable
{
	Bitmap m_Image;

	/// <summary>Loads a copy, so the file is not kept open.</summary>
	public bool LoadFromFile(string FileName)
	{
		try
		{
			using (Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(FileName))))
				m_Image = new Bitmap(img);
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	public bool SaveAsJPG(string FileName, short Quality)
	{
		if (m_Image == null)
			return false;
		try
		{
			ImageCodecInfo Jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
			EncoderParameters Params = new EncoderParameters(1);
			Params.Param[0] = new EncoderParameter(Encoder.Quality, (long)Quality);
			// Through a FileStream, so a path joined with backslashes is mapped under Mono (MONO_IOMAP).
			using (FileStream Stream = File.Create(FileName))
				m_Image.Save(Stream, Jpeg, Params);
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	public void Dispose()
	{
		if (m_Image != null)
			m_Image.Dispose();
		m_Image = null;
	}
}

public class ImageWrapper_Managed
{
	public enum ERROR_CODE { ER_OK, ER_LOAD, ER_ROTATE, ER_SAVE }

	Bitmap m_Image;

	public ERROR_CODE LoadFile(string FileName)
	{
		try
		{
			using (Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(FileName))))
				m_Image = new Bitmap(img);
			return ERROR_CODE.ER_OK;
		}
		catch (Exception)
		{
			return ERROR_CODE.ER_LOAD;
		}
	}

	/// <summary>Rotates about the centre into a picture large enough to hold the turned one.</summary>
	public ERROR_CODE Rotate(double Radians)
	{
		if (m_Image == null)
			return ERROR_CODE.ER_ROTATE;
		double Cos = Math.Abs(Math.Cos(Radians)), Sin = Math.Abs(Math.Sin(Radians));
		int Width = (int)Math.Round(m_Image.Width * Cos + m_Image.Height * Sin);
		int Height = (int)Math.Round(m_Image.Width * Sin + m_Image.Height * Cos);
		Bitmap Rotated = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1));
		using (Graphics g = Graphics.FromImage(Rotated))
		{
			g.Clear(Color.White);
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.TranslateTransform(Rotated.Width / 2f, Rotated.Height / 2f);
			g.RotateTransform((float)(Radians * 180.0 / Math.PI));
			g.DrawImage(m_Image, -m_Image.Width / 2f, -m_Image.Height / 2f, m_Image.Width, m_Image.Height);
		}
		m_Image.Dispose();
		m_Image = Rotated;
		return ERROR_CODE.ER_OK;
	}

	public ERROR_CODE SaveFile(string FileName)
	{
		try
		{
			m_Image.Save(FileName);
			return ERROR_CODE.ER_OK;
		}
		catch (Exception)
		{
			return ERROR_CODE.ER_SAVE;
		}
	}
}
