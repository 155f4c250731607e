// Small working replacement of the two back-office services (the retail eCommerce service and the
// activity booking service), hosted with WCF on the loopback address. Their data comes from one XML file.
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;

namespace LsServices
{
    public static class Program
    {
        public const string DefaultRetailUrl = "http://127.0.0.1:8731/UCService.svc";
        public const string DefaultActivityUrl = "http://127.0.0.1:8732/Activity";

        /// <summary>LsServices.exe [data file] [retail service URL] [activity service URL]</summary>
        public static void Main(string[] args)
        {
            var dataFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LsServices.xml");
            var retailUrl = args.Length > 1 ? args[1] : DefaultRetailUrl;
            var activityUrl = args.Length > 2 ? args[2] : DefaultActivityUrl;
            using (Start(dataFile, retailUrl, activityUrl))
            {
                Console.WriteLine("Retail eCommerce service: " + retailUrl);
                Console.WriteLine("Activity booking service: " + activityUrl);
                Console.WriteLine("Data: " + dataFile + ". Stop with Ctrl+C.");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }

        /// <summary>Starts both services on the data file's contents; disposing the result stops them.</summary>
        public static IDisposable Start(string dataFile, string retailUrl, string activityUrl)
        {
            // Mono's WCF blocks pool threads while it serves and calls; with few of them a call waits seconds for a new one.
            ThreadPool.GetMinThreads(out var workers, out var ports);
            ThreadPool.SetMinThreads(Math.Max(workers, 16), Math.Max(ports, 16));
            var data = new ServiceData(dataFile);
            var retail = Open(new RetailService(data), typeof(IRetailService), retailUrl);
            var activity = Open(new ActivityService(data), typeof(IActivityService), activityUrl);
            return new Hosts(retail, activity);
        }

        private static ServiceHost Open(object service, Type contract, string url)
        {
            var host = new ServiceHost(service, new Uri(url));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            host.AddServiceEndpoint(contract, binding, "");
            host.Open();
            return host;
        }

        private sealed class Hosts : IDisposable
        {
            private readonly ServiceHost[] hosts;

            public Hosts(params ServiceHost[] hosts) { this.hosts = hosts; }

            public void Dispose()
            {
                foreach (var host in hosts)
                {
                    // Abort on Mono sometimes fails to unregister the listener and prints an error; Close does not.
                    host.Close();
                }
            }
        }
    }
}
