using System.Drawing;

namespace CytaNia.Properties
{
    /// <summary>
    /// The menu icons, embedded as Resources\*.png.
    /// </summary>
    internal static class Resource
    {
        #region 属性
        internal static Bitmap easyicon => Load(nameof(easyicon));

        internal static Bitmap ic_word => Load(nameof(ic_word));

        internal static Bitmap ic_excel => Load(nameof(ic_excel));

        internal static Bitmap ic_ppt => Load(nameof(ic_ppt));

        internal static Bitmap ic_picture => Load(nameof(ic_picture));

        internal static Bitmap ic_word_convert => Load(nameof(ic_word_convert));

        internal static Bitmap ic_picture_convert => Load(nameof(ic_picture_convert));

        internal static Bitmap ic_editor => Load(nameof(ic_editor));
        #endregion

        #region 方法
        private static Bitmap Load(string name)
        {
            // A Bitmap made straight from a stream needs the stream kept open; a copy doesn't.
            using (var stream = typeof(Resource).Assembly.GetManifestResourceStream("CytaNia.Resources." + name + ".png"))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
        #endregion
    }
}
