using Xunit;

namespace BRARENEX.Web.Tests
{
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
            Assert.Matches(@"\$\('#MailboxName\.auto-complete'\)\.autocomplete\(\{\s*source: ""/AutoCompleteExample/MailboxNames"",\s*minLength: 2,", page);
        }

        [Fact]
        public void SourceAnswersTheNamesThatContainTheTermInAnyCase()
        {
            Assert.Equal("[\"Chen Liang\"]", program.Get("AutoCompleteExample/MailboxNames?term=LIANG"));
            Assert.Equal("[]", program.Get("AutoCompleteExample/MailboxNames?term=zz"));
        }
    }
}
