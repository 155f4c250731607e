using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace SeldaBex.Tests.Host
{
    /// <summary>
    /// Plays the back office's part for a test: both services of stubs/LsServices in-process on free loopback
    /// ports, working on a fresh copy of their data file.
    /// </summary>
    public sealed class LsServicesHost : IDisposable
    {
        private readonly IDisposable services;

        /// <param name="edit">Changes the test makes to its copy of the data before the services load it.</param>
        public LsServicesHost(Action<XDocument> edit = null)
        {
            DataFile = Path.GetTempFileName();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LsServices.xml"), DataFile, true);
            if (edit != null)
            {
                var data = XDocument.Load(DataFile);
                edit(data);
                data.Save(DataFile);
            }
            RetailUrl = $"http://127.0.0.1:{FreePort()}/UCService.svc";
            ActivityUrl = $"http://127.0.0.1:{FreePort()}/Activity";
            // Opening a ServiceHost on Mono leaves an ambient transaction on the thread, which the site's
            // database connections would then enlist in: open them on a thread of their own.
            services = Task.Factory.StartNew(() => LsServices.Program.Start(DataFile, RetailUrl, ActivityUrl), TaskCreationOptions.LongRunning).Result;
        }

        public string DataFile { get; }
        public string RetailUrl { get; }
        public string ActivityUrl { get; }

        /// <summary>A loopback port nothing listens on.</summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            services.Dispose();
            File.Delete(DataFile);
        }
    }
}
