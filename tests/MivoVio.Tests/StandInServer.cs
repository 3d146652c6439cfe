/*
 * Starts the NotifyService stub from the repository as a dotnet child process on a loopback port.
 * The server serves the reminders written to a temporary XML file and is killed on Dispose. The
 * constructor picks the port and writes that file before calling Start. StartedProfile saves an
 * external-provider profile aimed at the server's URL and starts its connection. Tests read
 * ReminderIds from the same file to see what the server still holds after dismissals.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using MivoVio.Data;
using MivoVio.DataHandlers;

namespace MivoVio.Tests
{
    /// <summary>
    /// Runs stubs/NotifyService on a free loopback port with the login agent / secret.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        public readonly string RemindersFile = TestEnvironment.TempPath(".xml");
        public readonly string Url;
        private readonly int Port;
        private Process Server;

        public StandInServer(params XElement[] reminders)
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped straight
            // away so the server process can bind that port itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + Port + "/NotifyService.asmx";
            new XDocument(new XElement("Reminders", reminders)).Save(RemindersFile);
            Start();
        }

        public static XElement Reminder(string id, string user, string subject, DateTime occurredUtc, string body = "Body")
        {
            // The occurred time is written in round-trip "o" format and the snooze is left empty,
            // so every reminder starts unsnoozed. The body becomes the element's text.
            return new XElement("Reminder", new XAttribute("id", id), new XAttribute("user", user), new XAttribute("subject", subject),
                new XAttribute("occurred", occurredUtc.ToString("o")), new XAttribute("snooze", ""), body);
        }

        public string[] ReminderIds()
        {
            return XDocument.Load(RemindersFile).Root.Elements("Reminder").Select(r => (string)r.Attribute("id")).ToArray();
        }

        public ConnectionProfile StartedProfile(string password = "secret")
        {
            // AuthUsername matches the user name Start passes to the server, so only the password
            // argument decides whether the login succeeds. DataUsername selects whose reminders
            // are fetched.
            ConnectionProfile profile = new ConnectionProfile { ProfileName = "Desk", ConnectionType = ConnectionProfile.ConnectionProfileType.ExternalProvider, ConnectionURL = Url, AuthUsername = "agent", AuthPassword = password, DataUsername = "alice" };
            ConnectionProfileHandler.SaveProfile(profile, true);
            profile.StartConnections(false);
            return profile;
        }

        public void Start()
        {
            string dll = Path.Combine(TestEnvironment.RepoRoot, "stubs", "NotifyService", "bin", "Debug", "net10.0", "NotifyService.dll");
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls http://127.0.0.1:" + Port + " --user agent --password secret --reminders \"" + RemindersFile + "\" --Logging:LogLevel:Default=Warning");
            info.UseShellExecute = false;
            Server = Process.Start(info);

            // Polls up to 150 times at 200 ms intervals, about 30 seconds in all, and returns on
            // the first TCP connect that succeeds. Start can also be called again after Stop,
            // because the port stays the same.
            for (int i = 0; i < 150; i++)
            {
                try
                {
                    using (TcpClient client = new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new TimeoutException("The stand-in server did not start");
        }

        public void Stop()
        {
            // A process that has already exited is skipped, so Stop followed by Dispose kills the
            // server only once.
            if (!Server.HasExited)
            {
                Server.Kill();
                Server.WaitForExit();
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
