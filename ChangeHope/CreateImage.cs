/*
 * Builds a numeric captcha. It picks a four-digit code and keeps it in session for a later
 * comparison. It then draws the code on a 60 by 22 image with noise lines and a border, and writes
 * the image as PNG to the current response in place of anything already buffered.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace ChangeHope
{
    /// <summary>验证码图片</summary>
    public class CreateImage
    {
        /// <summary>生成四位数字验证码，存入 Session["CheckCode"]，并输出 PNG 图片</summary>
        public static void DrawImage()
        {
            HttpContext context = HttpContext.Current;
            Random rnd = new Random();
            // The upper bound of Next is exclusive, so the code runs from 1000 to 9999 and always
            // has four digits.
            string code = rnd.Next(1000, 10000).ToString();
            context.Session["CheckCode"] = code;
            using (Bitmap image = new Bitmap(60, 22))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
            {
                g.Clear(Color.White);
                // Ten random silver lines across the canvas add noise behind the digits.
                for (int i = 0; i < 10; i++)
                    g.DrawLine(Pens.Silver, rnd.Next(60), rnd.Next(22), rnd.Next(60), rnd.Next(22));
                g.DrawString(code, font, Brushes.DarkBlue, 4, 2);
                g.DrawRectangle(Pens.Gray, 0, 0, 59, 21);
                // The PNG is saved to a memory buffer first, because saving a Bitmap as PNG needs
                // a seekable stream.
                MemoryStream ms = new MemoryStream();
                image.Save(ms, ImageFormat.Png);
                // ClearContent drops any page output already buffered, so the response body holds
                // only the image bytes.
                context.Response.ClearContent();
                context.Response.ContentType = "image/png";
                context.Response.BinaryWrite(ms.ToArray());
            }
        }
    }
}
