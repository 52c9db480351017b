/*
 * Checks the AutoComplete editor template in the running program. It covers the example page's
 * text box and the script call bound to it, then the same with a dotted field name and a source
 * URL that carries query values. Last, it checks that the suggestion source matches terms in any
 * case.
 */
using Xunit;

namespace BRARENEX.Web.Tests
{
    /// <summary>
    /// Shares the single StartedProgram of the "program" collection with the other test classes;
    /// xUnit runs tests in one collection one after another.
    /// </summary>
    [Collection("program")]
    public class AutoCompleteExampleTests
    {
        private readonly StartedProgram program;

        public AutoCompleteExampleTests(StartedProgram program)
        {
            this.program = program;
        }

        [Fact]
        public void ExamplePageBindsTheTextBoxToItsSource()
        {
            string page = program.Get("AutoCompleteExample/Index");
            Assert.Contains("<input class=\"form-control auto-complete\" id=\"MailboxName\" name=\"MailboxName\" type=\"text\" value=\"\" />", page);
            // The selector joins the id and the auto-complete class, so the call binds to that box
            // alone.
            Assert.Matches(@"\$\('#MailboxName\.auto-complete'\)\.autocomplete\(\{\s*source: ""/AutoCompleteExample/MailboxNames"",\s*minLength: 2,", page);
        }

        [Fact]
        public void ScriptFindsATextBoxUnderADottedPrefixAndKeepsTheSourcesParameters()
        {
            string page;
            // Starts a second program from a copy in which the view passes "Owner.MailboxName" and
            // a source with two query values; disposing it stops that program and deletes the
            // copy.
            using (var program = StartedProgram.WithChangedFile("src/Views/AutoCompleteExample/Index.cshtml",
                view => view.Replace("\"AutoComplete\", new { source = Url.Action(\"MailboxNames\") }",
                    "\"AutoComplete\", \"Owner.MailboxName\", new { source = Url.Action(\"MailboxNames\", new { organizationId = 10, type = \"user\" }) }")))
                page = program.Get("AutoCompleteExample/Index");
            // The dot in the name becomes an underscore in the id, and the script selects by that
            // id.
            Assert.Contains("id=\"Owner_MailboxName\" name=\"Owner.MailboxName\"", page);
            Assert.Contains("$('#Owner_MailboxName.auto-complete').autocomplete(", page);
            Assert.Contains("source: \"/AutoCompleteExample/MailboxNames?organizationId=10&type=user\",", page);
        }

        [Fact]
        public void SourceAnswersTheNamesThatContainTheTermInAnyCase()
        {
            // Only "Chen Liang" contains "liang" in any case.
            Assert.Equal("[\"Chen Liang\"]", program.Get("AutoCompleteExample/MailboxNames?term=LIANG"));
            Assert.Equal("[]", program.Get("AutoCompleteExample/MailboxNames?term=zz"));
        }
    }
}
