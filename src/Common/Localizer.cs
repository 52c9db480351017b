using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace HC.Web.Common
{
    /// <summary>
    /// Gives the program's visible strings by page and key, from the English strings file in the web
    /// root's App_Data, read once.
    /// </summary>
    public static class Localizer
    {
        private static readonly Dictionary<string, Dictionary<string, string>> Strings =
            new JavaScriptSerializer().Deserialize<Dictionary<string, Dictionary<string, string>>>(
                File.ReadAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "Strings.en.json")));

        public static string T(HtmlHelper html, string page, string key)
        {
            return Strings[page][key];
        }
    }
}
