/*
 * Wraps two native OCR functions behind static methods that share a single initialization flag.
 * InitializeOcr passes two fixed strings from StringTable, encoded as UTF-8, to the native init
 * and records whether it succeeded. Predict runs that same init first if the flag is false, then
 * passes the caller's buffers to native prediction. Reset only clears the flag, so the next
 * Predict initializes again.
 */
namespace OcrInterop
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    using OCR340Library;

    /// <summary>
    /// 340ocr专业版单行的句柄对象
    /// </summary>
    public class OcrEngine
    {
        /// <summary>
        /// 接口句柄对象
        /// </summary>
        private static IntPtr handle;

        /// <summary>
        /// 标识符
        /// </summary>
        private static bool isInitialized;

        /// <summary>
        /// Cdecl must match the native export; both inputs reach native code as byte arrays holding
        /// encoded paths or settings.
        /// </summary>
        [DllImport("opencv_lite340.dll", EntryPoint = "ocrInit", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool OcrInit(byte[] trainData, byte[] varlData);

        [DllImport("opencv_lite340.dll", EntryPoint = "ocrPredict", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int OcrPredict(byte[] args, int len, byte[] result, int resultLen);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static OcrEngine()
        {
            handle = IntPtr.Zero;
            isInitialized = false;
        }

        /// <summary>
        /// 对象初始化
        /// </summary>
        /// <returns>初始化是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InitializeOcr()
        {
            byte[] datTrain = null;
            byte[] datVarl = null;

            // StringTable supplies both init arguments; their encoded bytes are passed with no
            // explicit terminator or length.
            datTrain = Encoding.UTF8.GetBytes(StringTable.GetString(164));
            datVarl = Encoding.UTF8.GetBytes(StringTable.GetString(208));

            isInitialized = OcrInit(datTrain, datVarl);

            return isInitialized;
        }

        /// <summary>
        /// 图片识别服务接口
        /// </summary>
        /// <param name="args">图片数据</param>
        /// <param name="len">图片数据长度</param>
        /// <param name="result">识别结果</param>
        /// <param name="resultLen">识别结果长度</param>
        /// <returns>string length</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Predict(object args, int len, object result, int resultLen)
        {
            byte[] datTrain;
            byte[] datVarl;

            // Lazy initialization lets callers skip InitializeOcr, and it runs again after Reset.
            if (!isInitialized)
            {
                datTrain = Encoding.UTF8.GetBytes(StringTable.GetString(164));
                datVarl = Encoding.UTF8.GetBytes(StringTable.GetString(208));
                isInitialized = OcrInit(datTrain, datVarl);
            }

            // Both objects must really be byte arrays or the casts throw InvalidCastException; len
            // and resultLen tell native code how much of each buffer to use.
            return OcrPredict((byte[])args, len, (byte[])result, resultLen);
        }

        /// <summary>
        /// 清除接口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Reset()
        {
            // Only the managed flag changes here; no native call is made.
            isInitialized = false;
        }
    }
}
