/*
 * Posts to the dashboard's JSON actions and checks their answers. It changes the password of a
 * known and an unknown mailbox, then removes a photo and checks that the dashboard shows the
 * placeholder. These changes stay in the shared program's memory, so mailbox 4 has no photo for
 * any test that runs later in the collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Web.Script.Serialization;
using Xunit;

namespace BRARENEX.Web.Tests
{
    [Collection("program")]
    public class MailboxActionsTests
    {
        private readonly StartedProgram program;

        public MailboxActionsTests(StartedProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// Sends the fields URL-encoded, as a form post does, and reads the JSON answer into a
        /// dictionary in which a JSON boolean becomes a boxed bool. The status code is not checked
        /// here.
        /// </summary>
        private Dictionary<string, object> Post(string path, Dictionary<string, string> form)
        {
            var response = program.Client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ChangingThePasswordSucceeds()
        {
            var answer = Post("ExgMailbox/ChangeUserMailboxPassword",
                new Dictionary<string, string> { { "mailboxId", "1" }, { "newPassword", "N3w-Secret" } });
            // Comparing with true needs a JSON boolean in the answer; the text "true" would fail.
            Assert.Equal(true, answer["IsSuccess"]);
            // The success message also travels in ErrorDesc.
            Assert.Equal("The mailbox password has been changed.", answer["ErrorDesc"]);
        }

        [Fact]
        public void ChangingThePasswordOfAnUnknownMailboxFails()
        {
            var answer = Post("ExgMailbox/ChangeUserMailboxPassword",
                new Dictionary<string, string> { { "mailboxId", "99" }, { "newPassword", "N3w-Secret" } });
            Assert.Equal(false, answer["IsSuccess"]);
            Assert.Equal("The mailbox was not found.", answer["ErrorDesc"]);
        }

        [Fact]
        public void RemovingThePhotoShowsThePlaceholder()
        {
            // This is the same file that the controller reads for a mailbox without a photo.
            string placeholder = Convert.ToBase64String(File.ReadAllBytes(
                Path.Combine(StartedProgram.Root, "src", "Content", "blank-photo.png")));
            // Mailbox 4 starts with a photo of its own, so the placeholder can only appear after
            // the removal.
            Assert.DoesNotContain(placeholder, program.Get("ExgMailbox/MailboxDashboard?mailboxId=4"));

            var answer = Post("ExgMailbox/RemoveUserPhoto", new Dictionary<string, string> { { "mailboxId", "4" } });

            // The post's answer already carries the placeholder as base64, before the dashboard is
            // requested again.
            Assert.Equal(placeholder, answer["PictuureBytes"]);
            Assert.Contains("src=\"data:image;base64, " + placeholder + "\"", program.Get("ExgMailbox/MailboxDashboard?mailboxId=4"));
        }
    }
}
