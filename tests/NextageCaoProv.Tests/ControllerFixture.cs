using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace NextageCaoProv.Tests
{
    /// <summary>
    /// Runs the stand-in Nextage controller in its own process on a free loopback port.
    /// </summary>
    public sealed class ControllerFixture : IDisposable
    {
        private readonly Process _process;

        public ControllerFixture()
        {
            // Binding port 0 makes the system pick a free port, which is read back and released
            // for the controller to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ProcessStartInfo start = new ProcessStartInfo("mono", "NextageController.exe " + Port);
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            _process = Process.Start(start);
            // The controller prints one line after registering its channel, so reading that line
            // keeps tests from connecting too early.
            _process.StandardOutput.ReadLine();
        }

        public int Port { get; private set; }

        public void Dispose()
        {
            _process.Kill();
        }
    }
}
