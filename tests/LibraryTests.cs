/*
 * Tests the library from end to end: the exact layout of the log file, identical OCR output before
 * and after a reset, the example program printing nothing when initialization fails, and number
 * filtering. The logging test changes the shared static start path.
 */
namespace OCR340Library.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    using CommonHelper.SingleClass;
    using OCR340Library;
    using OcrInterop;
    using Xunit;

    /// <summary>
    /// 类库各功能的测试
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void WriteLogAppendsEntriesToTheDatedLogFile()
        {
            Exception error;
            try
            {
                // Throwing the exception gives it a real stack trace, which the log must
                // reproduce.
                throw new InvalidOperationException("broken");
            }
            catch (Exception ex)
            {
                error = ex;
            }

            // A fresh folder keeps entries appended by earlier runs out of the exact comparison.
            LogFile.ApplicationStartPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            LogFile.WriteLog("first", error);
            LogFile.WriteLog("second");

            string logFile = Path.Combine(LogFile.ApplicationStartPath, "Log", DateTime.Now.ToString("yyyyMMdd") + "_log.txt");
            // Timestamps vary from run to run, so each one is replaced with T before comparing.
            string log = Regex.Replace(File.ReadAllText(logFile), @"\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3} : ", "T : ");
            string nl = Environment.NewLine;
            // Every entry ends with a blank line, and an exception adds its message line and its
            // stack trace lines.
            Assert.Equal("T : first" + nl + "Exception: broken" + nl + "StackTrace:" + nl + error.StackTrace + nl + nl + "T : second" + nl + nl, log);
        }

        [Fact]
        public void PredictReadsTheLineBeforeAndAfterReset()
        {
            byte[] image = File.ReadAllBytes("line.png");
            byte[] result = new byte[256];

            Assert.True(OcrEngine.InitializeOcr());
            Assert.Equal("Total 12.50 USD", Encoding.UTF8.GetString(result, 0, OcrEngine.Predict(image, image.Length, result, result.Length)));
            OcrEngine.Reset();
            Assert.Equal("Total 12.50 USD", Encoding.UTF8.GetString(result, 0, OcrEngine.Predict(image, image.Length, result, result.Length)));
        }

        [Fact]
        public void ExamplePrintsNothingWhenTheEngineFailsToInitialize()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", new[] { "OCR340Example.dll", "line.png" }) { RedirectStandardOutput = true };
            // Pointing the data prefix at a folder that does not exist is expected to make
            // initialization fail in the child process.
            start.Environment["TESSDATA_PREFIX"] = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            using (Process example = Process.Start(start))
            {
                Assert.Equal(string.Empty, example.StandardOutput.ReadToEnd());
            }
        }

        [Fact]
        public void OnlyNumberKeepsDigitsAndDots()
        {
            // Letters and spaces are dropped and the rest is joined, so 1, 2, the dot, 5 and 3
            // give 12.53.
            Assert.Equal("12.53", CharDeal.OnlyNumber(" ab12.5x3 "));
            Assert.Equal(string.Empty, CharDeal.OnlyNumber("abc"));
        }
    }
}
