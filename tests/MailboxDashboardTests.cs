using System.Net;
using Xunit;

namespace BRARENEX.Web.Tests
{
    [Collection("program")]
    public class MailboxDashboardTests
    {
        private readonly StartedProgram program;

        public MailboxDashboardTests(StartedProgram program)
        {
            this.program = program;
        }

        private string Dashboard(int mailboxId)
        {
            return program.Get("ExgMailbox/MailboxDashboard?mailboxId=" + mailboxId);
        }

        [Fact]
        public void OnPremisesMailboxShowsItsDetails()
        {
            string page = Dashboard(1);
            Assert.Contains("Alice Walker", page);
            Assert.Contains("alice.walker@contoso.example", page);
            Assert.Contains("<th>Organizational Unit</th>", page);
            Assert.Contains("<td>Sales</td>", page);
            Assert.Contains("<th>Login</th>", page);
            Assert.Contains(@"<td>CONTOSO\awalker</td>", page);
            Assert.Contains("<td colspan=\"6\"", page);
            Assert.Contains("<span class=\"mbstats\">MBX-DB01</span>", page);
            Assert.Contains("<th>Mailbox Type</th>", page);
            Assert.DoesNotContain("<th>MailboxType</th>", page);
        }

        [Fact]
        public void Office365MailboxHasNoDatabaseRowNorAutoReplyTab()
        {
            string page = Dashboard(2);
            Assert.Contains("Bruno Costa", page);
            Assert.DoesNotContain("colspan=", page);
            Assert.DoesNotContain("#OutOfOffice", page);
        }

        [Fact]
        public void LinkedMailboxShowsItsMasterAccountAndNoChangeLink()
        {
            string page = Dashboard(3);
            Assert.Contains(@"<td>PARTNER\chen.liang</td>", page);
            Assert.DoesNotContain(@"CONTOSO\cliang", page);
            Assert.DoesNotContain("changeMailboxType(3)", page);
            Assert.Contains("<td colspan=\"5\"", page);
        }

        [Fact]
        public void UnknownMailboxIsNotFound()
        {
            Assert.Equal(HttpStatusCode.NotFound, program.Client.GetAsync("ExgMailbox/MailboxDashboard?mailboxId=99").Result.StatusCode);
        }
    }
}
