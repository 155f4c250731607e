/*
 * Builds a client for the UC web service. GetClient pairs a binding from GetBinding with an
 * endpoint at the given URL. It then fills in user-name credentials read through Helpers, which
 * caches them in application state.
 */
using System;
using System.ServiceModel;
using System.IO;
using System.Reflection;
using SeldaBex.EcommerceService;

namespace SeldaBex
{
    class Config
    {
        /// <summary>
        /// The one URL is used twice: as the endpoint address, and through its scheme to choose the
        /// binding's security mode.
        /// </summary>
        public static UCServiceClient GetClient(string ServiceUrl)
        {
            UCServiceClient client = new UCServiceClient(GetBinding(ServiceUrl), new EndpointAddress(ServiceUrl));
            client.ClientCredentials.UserName.UserName = Helpers.GetServiceClientUserName();
            client.ClientCredentials.UserName.Password = Helpers.GetServiceClientPassword();

            return client;
        }
        static BasicHttpBinding GetBinding(string ServiceUrl)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            // The message-size, buffer and string-content limits are all raised to Int32.MaxValue,
            // so large responses are not refused by the default quotas.
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;

            // The Basic credentials are sent only over https; a plain http URL gets no credentials.
            bool https = new Uri(ServiceUrl).Scheme == Uri.UriSchemeHttps;
            binding.Security.Transport.ClientCredentialType = https ? HttpClientCredentialType.Basic : HttpClientCredentialType.None;
            binding.Security.Mode = https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;

            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferSize = Int32.MaxValue;
            // The send, open, close and receive timeouts are all set to the same 30 minutes.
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
                // CodeBase is a file URI. UnescapeDataString turns sequences such as %20 back into
                // spaces before the path is normalized.
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetFullPath(Uri.UnescapeDataString(uri.Path));
            }
        }



    }
}
