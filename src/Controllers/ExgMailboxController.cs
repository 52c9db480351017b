/*
 * Serves the Exchange mailbox dashboard and its two posted actions, all through the shared
 * ExchangeServer.Current. MailboxDashboard looks the mailbox up by id, copies the tab flags and
 * the AD sync flag from appSettings into ViewData, and builds the model from the mailbox's details
 * and photo. ChangeUserMailboxPassword and RemoveUserPhoto change that in-memory mailbox and
 * answer with JSON, and a later dashboard request shows the change. PhotoBytes supplies the
 * placeholder image for a mailbox with no photo.
 */
using System;
using System.Configuration;
using System.Web.Mvc;
using HC.Exchange;
using HC.Web.Common;
using HC.Web.Models.Exchange;

namespace HC.Web.Controllers
{
    public class ExgMailboxController : Controller
    {
        /// <summary>
        /// The dashboard's tab flags; each is read from the appSetting of the same name.
        /// </summary>
        private static readonly string[] TabFlags =
        {
            "ShowGeneralPropertiesTab", "ShowAdvancedPropertiesTab", "ShowEmailSignatureTab",
            "ShowExgMailboxDetailsTab", "ShowSendOnBehalfUsersTab", "ShowFullAccessPermissionTab",
            "ShowSendAsPermissionTab", "ShowAcceptedSendersTab", "ShowRejectedSendersTab",
            "ShowForwardingAddressTab", "ShowAutoReplyConfigurationTab", "ShowArchiveMailboxSettingsTab",
            "ShowPstQueuedOpTab", "ShowAccountExpiryDateTab"
        };

        public ActionResult MailboxDashboard(int mailboxId)
        {
            var mailbox = ExchangeServer.Current.GetMailbox(mailboxId);
            // An unknown id returns 404 before any setting is read, so the view never gets a null
            // mailbox.
            if (mailbox == null)
                return HttpNotFound();

            // Each ViewData key is the flag's own name, for example
            // ViewData["ShowEmailSignatureTab"].
            foreach (string flag in TabFlags)
                ViewData[flag] = Setting(flag);
            ViewData["IsOrgAdSyncEnabled"] = Setting("IsOrgAdSyncEnabled");

            return View(new ExchangeMailboxDashboardModel
            {
                MailboxId = mailboxId,
                MailboxDetails = mailbox.Details,
                PhotoModel = new ExchangeUserPhotoModel { PictuureBytes = PhotoBytes(mailbox) }
            });
        }

        [HttpPost]
        public ActionResult ChangeUserMailboxPassword(int mailboxId, string newPassword)
        {
            bool isSuccess = ExchangeServer.Current.SetPassword(mailboxId, newPassword);
            // ErrorDesc carries a message in both cases: the "PasswordChanged" string on success
            // and "MailboxNotFound" otherwise, both from the "mailbox-dashboard" page of the
            // strings file. Localizer.T does not use its HtmlHelper, so null is passed.
            return Json(new
            {
                IsSuccess = isSuccess,
                ErrorDesc = Localizer.T(null, "mailbox-dashboard", isSuccess ? "PasswordChanged" : "MailboxNotFound")
            });
        }

        [HttpPost]
        public ActionResult RemoveUserPhoto(int mailboxId)
        {
            // RemovePhoto returns false only for an unknown id, so the GetMailbox call below finds
            // the mailbox.
            if (!ExchangeServer.Current.RemovePhoto(mailboxId))
                return HttpNotFound();
            // As base64 text: Json() would write the byte[] as a list of numbers.
            return Json(new { PictuureBytes = Convert.ToBase64String(PhotoBytes(ExchangeServer.Current.GetMailbox(mailboxId))) });
        }

        /// <summary>
        /// The mailbox's photo, or the blank placeholder for a mailbox without one.
        /// </summary>
        private byte[] PhotoBytes(ExchangeMailbox mailbox)
        {
            // The stored photo is base64 text and is decoded to bytes here; the placeholder is
            // read from disk on every call.
            return mailbox.Photo != null
                ? Convert.FromBase64String(mailbox.Photo)
                : System.IO.File.ReadAllBytes(Server.MapPath("~/Content/blank-photo.png"));
        }

        private static bool Setting(string name)
        {
            // "true" and "True" both parse. A missing key gives null, and bool.Parse then throws,
            // which fails the request.
            return bool.Parse(ConfigurationManager.AppSettings[name]);
        }
    }
}
