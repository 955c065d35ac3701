/*
 * Sets up one test's world and tears it down: the constructor fixes the port,
 * ClassSelectorViewModel.ApiAddress and BlobCache.Folder before anything loads, and Start may run
 * later, so a test can begin with the API down. Because the address and folder are static, a new
 * ApiServer repoints every view model and cache made after it, and tests using it cannot run side
 * by side.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Akavache;
using HSMetaDetector.ViewModels;

namespace HSMetaDetector.Tests
{
    /// <summary>
    /// Serves stubs/api, the API's stand-in, with python3's http.server on a free loopback port,
    /// points the app at it and gives both caches a fresh folder.
    /// </summary>
    public sealed class ApiServer : IDisposable
    {
        private Process server;
        public int Port { get; }

        public ApiServer(bool start = true)
        {
            // Port 0 makes the OS pick a free port; the listener is stopped at once so python3 can
            // bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ClassSelectorViewModel.ApiAddress = $"http://127.0.0.1:{Port}";
            BlobCache.Folder = Path.Combine(Path.GetTempPath(), "HSMetaDetector.Tests", Guid.NewGuid().ToString());
            if (start)
                Start();
        }

        public void Start()
        {
            var directory = AppContext.BaseDirectory;
            // Walks up from the test binary's folder until a parent holds stubs/api.
            while (!Directory.Exists(Path.Combine(directory, "stubs", "api")))
                directory = Path.GetDirectoryName(directory);
            server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {Port} --bind 127.0.0.1 --directory {Path.Combine(directory, "stubs", "api")}")
            {
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            });
            // Both redirected streams are drained asynchronously so the server never stalls on a
            // full pipe.
            server.BeginErrorReadLine();
            server.BeginOutputReadLine();
            // Polls up to 100 times, 100 ms apart (about ten seconds), until a TCP connection
            // succeeds.
            for (var tries = 0; tries < 100; tries++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The API stand-in did not start.");
        }

        public void Stop()
        {
            // The null and HasExited checks let Stop run when Start never ran or after an earlier
            // Stop, as LoadTests does before Dispose.
            if (server != null && !server.HasExited)
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        public void Dispose() => Stop();
    }
}
