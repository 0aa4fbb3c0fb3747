using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Alvelio.Extension
{
    /// <summary>
    /// Reads and writes the image files of backgrounds and image objects through GDI+
    /// (System.Drawing): BMP, JPEG, PNG, GIF and TIFF. PDF appears in the filter string only;
    /// its pages are turned into images by PdfImageExtractor in ItiOpenBackImage.
    /// </summary>
    public static class ImageCodec
    {
        /// <summary>
        /// File filter in OpenFileDialog form: the group of all images first (the file explorer
        /// and ItiDocument take the first group), then one entry per extension, then all files.
        /// ItiPrpImage edits this text by its exact pieces ("*.gif;" twice,
        /// "GIF Files(*.gif)|*.gif|", the JPG/JPEG and TIF/TIFF pairs), so keep their spelling.
        /// </summary>
        public static string DecodeFilterString
        {
            get
            {
                string strPatterns = "";
                string strEach = "";
                foreach (string strExt in m_arrayFilterExt)
                {
                    strPatterns += "*." + strExt + ";";
                    strEach += strExt.ToUpper() + " Files(*." + strExt + ")|*." + strExt + "|";
                }
                return "すべての画像ﾌｧｲﾙ(" + strPatterns + ")|" + strPatterns + "|" +
                    strEach + "すべてのﾌｧｲﾙ (*.*)|*.*";
            }
        }

        //フィルタに載せる拡張子 (pdf は PdfImageExtractor が画像にする)
        private static readonly string[] m_arrayFilterExt =
            { "bmp", "jpg", "jpeg", "png", "gif", "tif", "tiff", "pdf" };

        /// <summary>
        /// Loads the extension filters (plug-in codecs) from the given folder. None ship with
        /// Alvelio, so the built-in GDI+ formats above stay the whole list.
        /// </summary>
        public static void LoadAllExtensionFilters(string strDirectory)
        {
        }

        /// <summary>
        /// Decodes an image file into a Bitmap that holds no lock on the file, so callers may
        /// delete it at once. Returns null for an extension no codec handles (e.g. .pdf); a file
        /// that cannot be read or decoded throws.
        /// </summary>
        public static Bitmap Decode(string strPath)
        {
            if (GetImageFormat(strPath) == null) return null;

            byte[] bufImage = File.ReadAllBytes(strPath);
            // The MemoryStream stays open because a GDI+ Bitmap needs its source stream for as
            // long as it lives.
            Bitmap bmp = new Bitmap(new MemoryStream(bufImage));
            // libgdiplus reports 0 dpi for BMP files and for files without a resolution, where
            // GDI+ on Windows reads the BMP header and otherwise reports 96.
            if (bmp.HorizontalResolution <= 0 || bmp.VerticalResolution <= 0)
            {
                float fDpiX = 96, fDpiY = 96;
                if (bufImage.Length >= 46 && bufImage[0] == 'B' && bufImage[1] == 'M' &&
                    BitConverter.ToInt32(bufImage, 14) >= 40)
                {
                    //BITMAPINFOHEADER の biXPelsPerMeter, biYPelsPerMeter
                    int nPelsX = BitConverter.ToInt32(bufImage, 38);
                    int nPelsY = BitConverter.ToInt32(bufImage, 42);
                    if (nPelsX > 0) fDpiX = (float)Math.Round(nPelsX * 0.0254);
                    if (nPelsY > 0) fDpiY = (float)Math.Round(nPelsY * 0.0254);
                }
                bmp.SetResolution(fDpiX, fDpiY);
            }
            // libgdiplus draws a 24-bit or indexed bitmap at 1:1 onto a double-buffered control as
            // nothing (the canvas stays blank at zoom 100%), and GDI+ cannot draw into an indexed
            // one (eraser), so such images are handed back as 32-bit ARGB.
            if (Image.GetPixelFormatSize(bmp.PixelFormat) != 32)
            {
                Bitmap bmpArgb = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);
                bmpArgb.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
                using (Graphics graphics = Graphics.FromImage(bmpArgb))
                    graphics.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                bmp.Dispose();
                bmp = bmpArgb;
            }
            return bmp;
        }

        /// <summary>
        /// Writes the bitmap in the format its file name's extension names. It is written
        /// through a FileStream so the path is mapped as for File.* (MONO_IOMAP); libgdiplus
        /// would take a path literally.
        /// </summary>
        public static void Encode(Bitmap bmp, string strPath)
        {
            ImageFormat format = GetImageFormat(strPath);
            if (format == null)
                throw new NotSupportedException("対応していない画像形式です。 : " + strPath);
            using (FileStream stream = File.Create(strPath))
            {
                bmp.Save(stream, format);
            }
        }

        private static ImageFormat GetImageFormat(string strPath)
        {
            switch (Path.GetExtension(strPath).ToLower())
            {
                case ".bmp": return ImageFormat.Bmp;
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".png": return ImageFormat.Png;
                case ".gif": return ImageFormat.Gif;
                case ".tif":
                case ".tiff": return ImageFormat.Tiff;
                default: return null;
            }
        }
    }
}
