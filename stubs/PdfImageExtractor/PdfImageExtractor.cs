// Stand-in for the outside PDF library whose PdfImageExtractor the background dialog
// (ItiOpenBackImage) uses to show one page of a PDF file; that library cannot be had here.
// It hands on to poppler-utils: pdfinfo gives the page count, pdftoppm renders the page, and
// the page is written as the BMP file that ItiOpenBackImage reads back.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;

public class PdfImageExtractor
{
	private string m_strPdfPath;

	public PdfImageExtractor(string strPdfPath)
	{
		m_strPdfPath = strPdfPath;
		OutputPath = ".";
		Zoom = 100;
		UserPassword = OwnerPassword = "";
		FirstPage = 1;
	}

	/// <summary>Folder that Extract writes "&lt;pdf name without extension&gt;.bmp" into.</summary>
	public string OutputPath { get; set; }
	/// <summary>Percent; 100 renders at 96 dpi.</summary>
	public int Zoom { get; set; }
	public string UserPassword { get; set; }
	public string OwnerPassword { get; set; }
	/// <summary>The page (1-based) that Extract renders.</summary>
	public int FirstPage { get; set; }

	/// <summary>Number of pages; -1 when the PDF needs a password, 0 when it cannot be read.</summary>
	public int TotalPageCount
	{
		get
		{
			string strOut, strErr;
			if (Run("pdfinfo", PasswordArguments() + Quote(m_strPdfPath), out strOut, out strErr) != 0)
				return strErr.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0 ? -1 : 0;
			Match match = Regex.Match(strOut, @"^Pages:\s*(\d+)", RegexOptions.Multiline);
			return match.Success ? Convert.ToInt32(match.Groups[1].Value) : 0;
		}
	}

	/// <summary>
	/// Renders page FirstPage at Zoom and writes it as BMP into OutputPath. Throws when the page
	/// cannot be rendered.
	/// </summary>
	public void Extract()
	{
		int nDpi = 96 * Zoom / 100;
		string strPrefix = Path.Combine(Path.GetTempPath(), "PdfImageExtractor" + Process.GetCurrentProcess().Id);
		string strOut, strErr;
		if (Run("pdftoppm", "-f " + FirstPage + " -l " + FirstPage + " -r " + nDpi + " -png -singlefile " +
			PasswordArguments() + Quote(m_strPdfPath) + " " + Quote(strPrefix), out strOut, out strErr) != 0)
			throw new IOException(strErr.Trim());

		// The name is made as ItiOpenBackImage makes it (joined with '\\', cut at the last '.'),
		// so both name the same file with or without MONO_IOMAP.
		string strBmpPath = OutputPath + "\\" + new FileInfo(m_strPdfPath).Name;
		int nPos = strBmpPath.LastIndexOf(".");
		if (nPos != -1) strBmpPath = strBmpPath.Remove(nPos);
		strBmpPath += ".bmp";
		// Written through a FileStream: libgdiplus would take the path literally.
		using (Bitmap bmp = new Bitmap(strPrefix + ".png"))
		using (FileStream stream = File.Create(strBmpPath))
		{
			bmp.SetResolution(nDpi, nDpi);
			bmp.Save(stream, ImageFormat.Bmp);
		}
		File.Delete(strPrefix + ".png");
	}

	private string PasswordArguments()
	{
		string strArgs = "";
		if (!string.IsNullOrEmpty(UserPassword)) strArgs += "-upw " + Quote(UserPassword) + " ";
		if (!string.IsNullOrEmpty(OwnerPassword)) strArgs += "-opw " + Quote(OwnerPassword) + " ";
		return strArgs;
	}

	private static string Quote(string str)
	{
		return "\"" + str.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
	}

	private static int Run(string strProgram, string strArguments, out string strOut, out string strErr)
	{
		ProcessStartInfo info = new ProcessStartInfo(strProgram, strArguments);
		info.UseShellExecute = false;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		info.CreateNoWindow = true;
		using (Process process = Process.Start(info))
		{
			// stderr is read on its own thread so neither pipe can fill up and stall the program.
			System.Threading.Tasks.Task<string> taskErr = process.StandardError.ReadToEndAsync();
			strOut = process.StandardOutput.ReadToEnd();
			strErr = taskErr.Result;
			process.WaitForExit();
			return process.ExitCode;
		}
	}
}
