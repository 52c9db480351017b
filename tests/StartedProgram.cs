using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace BRARENEX.Web.Tests
{
    /// <summary>
    /// The program started as the README starts it, on a free port; stopped by its process id.
    /// </summary>
    public sealed class StartedProgram : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        private readonly Process process;
        private string copy;

        public HttpClient Client { get; }

        public StartedProgram() : this(Root)
        {
        }

        /// <param name="root">A folder laid out as the project: start, src and stubs.</param>
        internal StartedProgram(string root)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var info = new ProcessStartInfo("bash", "start") { WorkingDirectory = root, UseShellExecute = false };
            info.EnvironmentVariables["PORT"] = port.ToString();
            process = Process.Start(info);
            Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + port + "/"), Timeout = TimeSpan.FromMinutes(2) };

            // Until the FastCGI server answers, nginx refuses the connection or answers 502.
            var deadline = DateTime.UtcNow.AddMinutes(2);
            while (true)
            {
                try
                {
                    if (Client.GetAsync("ExgMailbox/MailboxDashboard?mailboxId=1").Result.StatusCode != HttpStatusCode.BadGateway)
                        return;
                }
                catch (AggregateException) when (DateTime.UtcNow < deadline)
                {
                }
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("The program did not answer.");
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// The program started from the project laid out again in a temporary folder, all but one
        /// changed file as links.
        /// </summary>
        /// <param name="file">The file to change, from the project's folder.</param>
        public static StartedProgram WithChangedFile(string file, Func<string, string> change)
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            Process.Start("cp", $"-rs \"{Root}/src\" \"{Root}/stubs\" \"{Root}/start\" \"{root}/\"").WaitForExit();
            File.Delete(Path.Combine(root, file));
            File.WriteAllText(Path.Combine(root, file), change(File.ReadAllText(Path.Combine(Root, file))));
            try
            {
                return new StartedProgram(root) { copy = root };
            }
            catch
            {
                Directory.Delete(root, true);
                throw;
            }
        }

        public string Get(string path)
        {
            var response = Client.GetAsync(path).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            Process.Start("kill", process.Id.ToString()).WaitForExit();
            process.WaitForExit();
            if (copy != null)
                Directory.Delete(copy, true);
        }
    }

    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<StartedProgram>
    {
    }
}
