/*
 * Renders the mailbox dashboard for mailboxes 1 to 3 of the data file and checks what each kind of
 * mailbox shows. The on-premises mailbox shows its detail rows and database, the Office 365
 * mailbox has its own breadcrumbs and fewer rows, and the linked mailbox shows its master account.
 * It also checks the 404 for an unknown id. In a separately started program, it checks how the
 * tabs follow the Show…Tab appSettings.
 */
using System.Net;
using System.Text.RegularExpressions;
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
            // For this mailbox, the row that holds the mailbox database spans six columns; for the
            // linked mailbox it spans five.
            Assert.Contains("<td colspan=\"6\"", page);
            Assert.Contains("<span class=\"mbstats\">MBX-DB01</span>", page);
            // The header shows the spaced label, not the property name.
            Assert.Contains("<th>Mailbox Type</th>", page);
            Assert.DoesNotContain("<th>MailboxType</th>", page);
        }

        [Fact]
        public void PageTitleIsTheDashboardsTitle()
        {
            Assert.Contains("<title>Mailbox Dashboard</title>", Dashboard(1));
        }

        [Fact]
        public void OnPremisesBreadcrumbsLinkOrganizationsAndMailboxes()
        {
            string page = Dashboard(1);
            Assert.Contains("<li><a href=\"/Organizations/index\" class=\"right-pan font\">Organizations</a></li>", page);
            Assert.Contains("<li><a href=\"/ExgMailbox/index?organizationId=10\" class=\"right-pan font\">Mailboxes</a></li>", page);
            // No Office 365 link or label appears for an on-premises mailbox.
            Assert.DoesNotContain("Office365", page);
        }

        [Fact]
        public void Office365MailboxHasNoDatabaseRowNorAutoReplyAndOffice365Breadcrumbs()
        {
            string page = Dashboard(2);
            Assert.Contains("Bruno Costa", page);
            // No colspan at all, because this mailbox's page has no database row.
            Assert.DoesNotContain("colspan=", page);
            Assert.DoesNotContain("OutOfOffice", page);
            Assert.Contains("<li><a href=\"/Office365Organization/index\" class=\"right-pan font\">Office 365 Customers</a></li>", page);
            // The organization name goes into the query URL-encoded, with its space written as
            // %20.
            Assert.Contains("<li><a href=\"/Office365User/index?organizationId=20&organizationName=Fabrikam%20Online\" class=\"right-pan font\">Users</a></li>", page);
        }

        [Fact]
        public void LinkedMailboxShowsItsMasterAccountAndNoChangeLink()
        {
            string page = Dashboard(3);
            Assert.Contains(@"<td>PARTNER\chen.liang</td>", page);
            // The Login cell shows the linked master account, not the mailbox's own account.
            Assert.DoesNotContain(@"CONTOSO\cliang", page);
            // No link to change the mailbox type is rendered for this mailbox.
            Assert.DoesNotContain("changeMailboxType(3)", page);
            Assert.Contains("<td colspan=\"5\"", page);
        }

        [Fact]
        public void UnknownMailboxIsNotFound()
        {
            // Uses Client directly because Get asserts a 200 answer.
            Assert.Equal(HttpStatusCode.NotFound, program.Client.GetAsync("ExgMailbox/MailboxDashboard?mailboxId=99").Result.StatusCode);
        }
    
        [Fact]
        public void WithOnlySignatureAndArchiveTabsTheSignatureTabAndPaneAreActive()
        {
            string page;
            // The regex sets every Show…Tab setting that is true to false except
            // ShowEmailSignatureTab and ShowArchiveMailboxSettingsTab, which the negative
            // lookahead skips. For example, key="ShowGeneralPropertiesTab" value="true" becomes
            // value="false".
            using (var program = StartedProgram.WithChangedFile("src/Web.config", config => Regex.Replace(config,
                "key=\"(Show(?!EmailSignature|ArchiveMailboxSettings)\\w+Tab)\" value=\"true\"", "key=\"$1\" value=\"false\"")))
                page = program.Get("ExgMailbox/MailboxDashboard?mailboxId=1");
            // With every earlier tab switched off, the signature tab comes first, and it is the
            // active entry in the tab list.
            Assert.Matches("<li class=\"active\">\\s*<a data-toggle=\"tab\" href=\"#MailboxSignature\"", page);
            Assert.Contains("<div id=\"MailboxSignature\" class=\"tab-pane active\">", page);
            // The archive pane is rendered but not active.
            Assert.Contains("<div id=\"ArchiveMailbox\" class=\"tab-pane\">", page);
            // A tab that is switched off gets no pane at all.
            Assert.DoesNotContain("id=\"GeneralProperties\"", page);
        }
    }
}
