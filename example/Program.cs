/*
 * Initializes the OCR engine once, then reads each command-line path as bytes, runs one prediction
 * per image and prints the text and its number-only form, separated by a tab. A failed
 * initialization is logged and ends the program before any output; an unreadable file is logged
 * and skipped while later paths continue.
 */
namespace OCR340Example
{
    using System;
    using System.IO;
    using System.Text;

    using CommonHelper.SingleClass;
    using OCR340Library;
    using OcrInterop;

    /// <summary>
    /// 识别命令行所给图片中的单行文字并打印其中的数字
    /// </summary>
    public class Program
    {
        /// <summary>
        /// 程序入口
        /// </summary>
        /// <param name="args">图片路径</param>
        public static void Main(string[] args)
        {
            if (!OcrEngine.InitializeOcr())
            {
                LogFile.WriteLog("InitializeOcr failed");
                return;
            }

            foreach (string path in args)
            {
                byte[] image;
                try
                {
                    image = File.ReadAllBytes(path);
                }
                catch (Exception ex)
                {
                    LogFile.WriteLog("Cannot read " + path, ex);
                    continue;
                }

                // Predict fills this 1024-byte buffer, and its return value is used as the byte
                // count for the UTF-8 decode.
                byte[] result = new byte[1024];
                string text = Encoding.UTF8.GetString(result, 0, OcrEngine.Predict(image, image.Length, result, result.Length));
                Console.WriteLine(text + "\t" + CharDeal.OnlyNumber(text));
            }
        }
    }
}
