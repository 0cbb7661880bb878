/*
 * Stand-in for opencv_lite340.dll, the native 340ocr engine that OcrInterop.OcrEngine
 * calls. It exports ocrInit and ocrPredict as OcrEngine declares them and hands the
 * recognition to Tesseract through its C API.
 */
#include <string.h>
#include <leptonica/allheaders.h>
#include <tesseract/capi.h>

static TessBaseAPI *api;
static int initialized;

/* Loads the trained data and the variables, set to read a single line; 1 when loaded. */
int ocrInit(const char *trainData, const char *varlData)
{
    char *configs[] = { (char *)varlData };

    if (api == NULL)
    {
        api = TessBaseAPICreate();
    }

    initialized = TessBaseAPIInit1(api, NULL, trainData, OEM_DEFAULT, configs, 1) == 0;
    TessBaseAPISetPageSegMode(api, PSM_SINGLE_LINE);
    return initialized;
}

/* Recognises the line of text in the image bytes; returns the UTF-8 bytes written. */
int ocrPredict(const unsigned char *args, int len, char *result, int resultLen)
{
    PIX *pix;
    char *text;
    int n;

    if (!initialized || (pix = pixReadMem(args, len)) == NULL)
    {
        return 0;
    }

    TessBaseAPISetImage2(api, pix);
    text = TessBaseAPIGetUTF8Text(api);
    pixDestroy(&pix);
    n = text == NULL ? 0 : (int)strlen(text);
    while (n > 0 && (text[n - 1] == '\n' || text[n - 1] == ' '))
    {
        n--;
    }

    n = n < resultLen ? n : resultLen;
    memcpy(result, text, n);
    TessDeleteText(text);
    return n;
}
