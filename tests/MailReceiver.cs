using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    /// <summary>
    /// The SMTP receiver of stubs/SmtpReceiver, started on a free port of this machine, with the game's mail pointed at
    /// it (GAME_SMTP_HOST, GAME_SMTP_PORT) and Mono at the store where .ci/run made it trust the receiver's certificate.
    /// </summary>
    sealed class MailReceiver : IDisposable
    {
        public readonly string Folder;
        readonly Process node;

        public MailReceiver(string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            string dir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SmtpReceiver"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, ".config"));
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            node = Process.Start(new ProcessStartInfo("node", "receiver.js " + port + " \"" + folder + "\"")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            if (node.StandardOutput.ReadLine() != "listening")
                throw new InvalidOperationException("The SMTP receiver in " + dir + " did not start (.ci/run sets it up): " + node.StandardError.ReadToEnd());
            Environment.SetEnvironmentVariable("GAME_SMTP_HOST", "localhost");
            Environment.SetEnvironmentVariable("GAME_SMTP_PORT", port.ToString());
        }

        public void Dispose()
        {
            node.Kill();
            node.WaitForExit();
        }
    }
}
