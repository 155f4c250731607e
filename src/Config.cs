using System;
using System.ServiceModel;
using System.IO;
using System.Reflection;
using SeldaBex.EcommerceService;

namespace SeldaBex
{
    class Config
    {
        public static UCServiceClient GetClient(string ServiceUrl)
        {
            UCServiceClient client = new UCServiceClient(GetBinding(), new EndpointAddress(ServiceUrl));
            client.ClientCredentials.UserName.UserName = Helpers.GetServiceClientUserName();
            client.ClientCredentials.UserName.Password = Helpers.GetServiceClientPassword();

            return client;
        }
        static BasicHttpBinding GetBinding()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;

            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            binding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;

            binding.MaxReceivedMessageSize = 2147483647;
            binding.MaxBufferSize = Int32.MaxValue;
            binding.SendTimeout = TimeSpan.FromMinutes(30.0);
            binding.OpenTimeout = TimeSpan.FromMinutes(30.0);
            binding.CloseTimeout = TimeSpan.FromMinutes(30.0);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(30.0);

            return binding;
        }
        static string ExePath
        {
            get
            {
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetFullPath(Uri.UnescapeDataString(uri.Path));
            }
        }



    }
}
