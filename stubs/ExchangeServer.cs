// Stand-in for the Exchange server that the panel manages (a server that commands other machines, so
// it is not rebuilt). It keeps mailboxes by id in memory, loaded once from the data file that the
// ExchangeDataFile appSetting names (a path from the web root), and has only the members that the
// controllers call. Changes last until the application stops.
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using HC.Web.Models.Exchange;

namespace HC.Exchange
{
    public class ExchangeMailbox
    {
        public int Id { get; set; }
        public string Password { get; set; }
        /// <summary>The photo as base64 text; null for a mailbox without one.</summary>
        public string Photo { get; set; }
        public ExchangeMailboxDetails Details { get; set; }
    }

    public class ExchangeServer
    {
        public static readonly ExchangeServer Current = new ExchangeServer(Path.Combine(
            HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["ExchangeDataFile"]));

        private readonly Dictionary<int, ExchangeMailbox> mailboxes;

        public ExchangeServer(string dataFile)
        {
            mailboxes = new JavaScriptSerializer().Deserialize<List<ExchangeMailbox>>(File.ReadAllText(dataFile))
                .ToDictionary(m => m.Id);
        }

        public IEnumerable<ExchangeMailbox> Mailboxes
        {
            get { return mailboxes.Values; }
        }

        /// <summary>Null for an unknown id.</summary>
        public ExchangeMailbox GetMailbox(int id)
        {
            ExchangeMailbox mailbox;
            mailboxes.TryGetValue(id, out mailbox);
            return mailbox;
        }

        public bool SetPassword(int id, string password)
        {
            var mailbox = GetMailbox(id);
            if (mailbox == null)
                return false;
            mailbox.Password = password;
            return true;
        }

        public bool RemovePhoto(int id)
        {
            var mailbox = GetMailbox(id);
            if (mailbox == null)
                return false;
            mailbox.Photo = null;
            return true;
        }
    }
}
