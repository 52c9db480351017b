using System;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Models;
using HC.Exchange;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// The example of the AutoComplete editor template: a page that edits one field with it, and the
    /// source of its suggestions.
    /// </summary>
    public class AutoCompleteExampleController : Controller
    {
        public ActionResult Index()
        {
            return View(new AutoCompleteExampleModel());
        }

        /// <summary>
        /// The display names of the mailboxes that contain the typed term, whatever its case.
        /// </summary>
        public ActionResult MailboxNames(string term)
        {
            var names = ExchangeServer.Current.Mailboxes
                .Select(m => m.Details.DisplayName)
                .Where(name => name.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0);
            return Json(names.ToList(), JsonRequestBehavior.AllowGet);
        }
    }
}
