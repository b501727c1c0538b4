// Stand-in for SoltaRia.Updater's AppInfo: a small working replacement written from its callers here.
namespace SoltaRia.Updater.Structs
{
    public class AppInfo
    {
        public AppInfo(string appCastUrl, int id)
        {
            AppCastUrl = appCastUrl;
        }

        /// <summary>
        /// The address of the update feed, a JSON document with a "version" field.
        /// </summary>
        public string AppCastUrl { get; }

        /// <summary>
        /// Where a newer version is got; named to the user when one is out.
        /// </summary>
        public string GetUpdateUrl { get; set; }

        public bool DisableMagpieBranding { get; set; }

        /// <summary>
        /// The stand-in's update messages are plain dialogs, which show no icon.
        /// </summary>
        public void SetAppIcon(string imageNamespace, string imagePath)
        {
        }
    }
}
