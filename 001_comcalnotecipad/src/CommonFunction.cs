using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CommonLibrary
{
    /// <summary>
    /// 共通関数
    /// </summary>
    public class CommonFunction
    {
        /// <summary>
        /// The image as base64 text of a PNG, the form that ExcelDocumentWriter writes back to a file.
        /// No image gives no text: Mono's clipboard under X11 says it holds an image but hands none back.
        /// </summary>
        public static string ConvertImageToString(Image image)
        {
            if (image == null)
            {
                return "";
            }
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
