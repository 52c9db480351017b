/*
 * Holds the data that the mailbox dashboard view renders: the mailbox id, its details and its
 * photo. ExchangeMailboxDetails is also the shape of each mailbox's Details in the Exchange data
 * file, which JavaScriptSerializer reads. So its property names must match that file's keys.
 */
using System.Collections.Generic;

namespace HC.Web.Models.Exchange
{
    public class ExchangeMailboxDashboardModel
    {
        public int MailboxId { get; set; }
        public string Title { get; set; }
        public List<string> BredCrums { get; set; }
        public ExchangeMailboxDetails MailboxDetails { get; set; }
        public ExchangeUserPhotoModel PhotoModel { get; set; }
    }

    public class ExchangeMailboxDetails
    {
        public string OrganizationMSOLId { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public bool ActiveSync { get; set; }
        public bool MailboxLitigationHoldEnabled { get; set; }
        /// <summary>
        /// The AutoComplete example's suggestion source searches this name.
        /// </summary>
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string SubOU { get; set; }
        public string MailboxType { get; set; }
        public string SAMAccount { get; set; }
        public string LinkedMasterAccount { get; set; }
        /// <summary>HTML, written raw by the dashboard.</summary>
        public string MailboxTypeDisplay { get; set; }
        public int ServerRoleId { get; set; }
        public string MailboxDatabase { get; set; }
    }

    public class ExchangeUserPhotoModel
    {
        /// <summary>
        /// Raw image bytes, decoded by the controller from the mailbox's base64 photo; the
        /// dashboard shows them as a base64 data: image source.
        /// </summary>
        public byte[] PictuureBytes { get; set; }
    }
}
