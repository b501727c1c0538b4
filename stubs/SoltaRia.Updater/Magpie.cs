// Stand-in for SoltaRia.Updater's Magpie: a small working replacement written from its callers here (reads the feed's version and compares it with the program's).
using System;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SoltaRia.BookService.View.Helpers;
using SoltaRia.Updater.Structs;

namespace SoltaRia.Updater.Services
{
    public class Magpie
    {
        private const string Title = "Update";
        private readonly AppInfo appInfo;

        public Magpie(AppInfo appInfo)
        {
            this.appInfo = appInfo;
        }

        /// <summary>
        /// Downloads the feed on a background task and tells whether a newer version than the
        /// program's is out, or why it could not tell.
        /// </summary>
        public void ForceCheckInBackground()
        {
            Task.Run(CheckAsync);
        }

        private async Task CheckAsync()
        {
            string message;
            try
            {
                string feed;
                using (var client = new WebClient())
                {
                    feed = await client.DownloadStringTaskAsync(appInfo.AppCastUrl);
                }
                Match match = Regex.Match(feed, "\"version\"\\s*:\\s*\"([^\"]+)\"");
                if (!match.Success)
                {
                    throw new FormatException("The update feed names no version.");
                }
                Version latest = Version.Parse(match.Groups[1].Value);
                Version current = Assembly.GetEntryAssembly().GetName().Version;
                message = latest > current
                    ? "Version " + latest + " is out (this is " + current + "). Get it at " + appInfo.GetUpdateUrl
                    : "This version (" + current + ") is the latest.";
            }
            catch (Exception ex)
            {
                message = "Could not check for updates: " + ex.Message;
            }
            await MessageDialogHelper.ShowMessageAsync(Title, message);
        }
    }
}
