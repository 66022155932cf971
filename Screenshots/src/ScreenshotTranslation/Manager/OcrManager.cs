// Stand-in for the OCR engine: the project holds none and none is served for it, so recognition
// reports that instead of text.
using System;
using System.Windows.Media;

namespace ScreenshotTranslation.Manager
{
    public static class OcrManager
    {
        /// <summary>
        /// Item1 tells whether text was recognised, Item2 holds it or the reason there is none.
        /// </summary>
        public static Tuple<bool, string> RecognizeAllPhoto(ImageSource image)
        {
            return Tuple.Create(false, "未安装文字识别引擎，无法识别图片中的文字");
        }
    }
}
