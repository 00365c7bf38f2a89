namespace TelsaRio.Properties
{
    /// <summary>
    ///   The program's images (Resources.resx), in the shape of a generated resource class.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("TelsaRio.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap LogViewer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("LogViewer", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Chart
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Chart", resourceCulture); }
        }

        internal static System.Drawing.Bitmap LineProperties
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("LineProperties", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Find
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Find", resourceCulture); }
        }

        internal static System.Drawing.Bitmap FolderWatcher
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FolderWatcher", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Help
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Help", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Bookmark
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Bookmark", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Blank
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Blank", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Question
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Question", resourceCulture); }
        }

        internal static System.Drawing.Bitmap LeftArrow
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("LeftArrow", resourceCulture); }
        }

        internal static System.Drawing.Bitmap RightArrow
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("RightArrow", resourceCulture); }
        }

        internal static System.Drawing.Bitmap BookmarkClear
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BookmarkClear", resourceCulture); }
        }

        internal static System.Drawing.Bitmap FileList
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FileList", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Font
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Font", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ZoomIn
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ZoomIn", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ZoomOut
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ZoomOut", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ZoomClear
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ZoomClear", resourceCulture); }
        }
    }
}
