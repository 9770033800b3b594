/*
 * Reads the app's installed version and the version shown on its public store page, and reduces
 * each to a major and a minor number so callers can compare them. Both methods do their work
 * inside a thread-pool task, so the package lookup and the blocking HTTP read stay off the calling
 * thread. The store check yields null when the page can't be read or the version marker isn't
 * found.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Beacons.Core.Servicies;
using Java.IO;
using System;
using System.Threading.Tasks;
using Android.Content;
using Java.Lang;
using Java.Net;

namespace Beacons.Droid.Services
{
    public class AppVersionService : IAppVersionService
    {
        /// <summary>
        /// Takes VersionName from the package info and splits it on dots, so "2.5.1" gives Major 2
        /// and Minor 5, and any part after the second is ignored. A name with fewer than two
        /// numeric parts makes the index or Convert throw, which faults the returned task.
        /// </summary>
        public Task<AppVersion> GetInstalledAppVersion()
        {
            return Task.Run(() =>
            {
                Context context = Application.Context;
                string appVersionName = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
                short major = Convert.ToInt16(appVersionName.Split(Char.Parse("."))[0]);
                short minor = Convert.ToInt16(appVersionName.Split(Char.Parse("."))[1]);

                return new AppVersion
                {
                    Major = major,
                    Minor = minor
                };
            });
        }

        public Task<AppVersion> GetMarketAppVersion()
        {
            return Task.Run(() =>
            {
                AppVersion appVersion = null;
                string htmlText = string.Empty;
                // The result stays null unless the response status is 200 and both version markers
                // are found in the page.
                HttpURLConnection con = (HttpURLConnection)new URL("https://play.google.com/store/apps/details?id=com.example.beacons").OpenConnection();
                if (con.ResponseCode == HttpStatus.Ok)
                {
                    string inputLine = string.Empty;
                    BufferedReader inReader = new BufferedReader(new InputStreamReader(con.InputStream));
                    // Lines are joined without separators, so the marker search below runs over
                    // one long string.
                    while ((inputLine = inReader.ReadLine()) != null)
                        htmlText += inputLine;

                    const string startVersionSing = "<div class=\"content\" itemprop=\"softwareVersion\">";
                    const string endVersionSing = "</div>";
                    int startSingIndex = htmlText.IndexOf(startVersionSing);
                    int startVersionIndex = startSingIndex + startVersionSing.Length;
                    // When the opening marker is absent, endVersionIndex is forced to -1, so the
                    // early return fires before Substring can use the meaningless start index.
                    int endVersionIndex = startSingIndex < 0 ? -1 : htmlText.IndexOf(endVersionSing, startVersionIndex);
                    if (endVersionIndex < 0)
                        return appVersion;

                    // Spaces are removed from the text between the markers, so " 3.12.0 " becomes
                    // "3.12.0" and parses as Major 3, Minor 12.
                    string appVersionName = htmlText.Substring(startVersionIndex, endVersionIndex - startVersionIndex).Replace(" ", string.Empty);

                    short major = Convert.ToInt16(appVersionName.Split(Char.Parse("."))[0]);
                    short minor = Convert.ToInt16(appVersionName.Split(Char.Parse("."))[1]);

                    appVersion = new AppVersion
                    {
                        Major = major,
                        Minor = minor
                    };
                }

                return appVersion;
            });
        }
    }
}
