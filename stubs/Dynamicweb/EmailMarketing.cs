// Stand-in for the Dynamicweb platform's API: e-mail marketing (emails, their statistics and link clicks),
// recipients and recipient providers, kept in memory per site.
using System;
using System.Collections.Generic;
using System.Linq;
using Dynamicweb.Mailing;
using Dynamicweb.Mailing.Links;

namespace Dynamicweb.EmailMarketing
{
    public class Email
    {
        public int ID { get; private set; }
        public string Subject { get; set; }
        /// <summary>When sending started; null while the email is not sent.</summary>
        public DateTime? SentStartTime { get; set; }
        /// <summary>When sending finished, or when a scheduled email is due.</summary>
        public DateTime? SentCompletedTime { get; set; }
        public bool Scheduled { get; set; }
        public List<Statistics.EmailResponse> Responses { get; } = new List<Statistics.EmailResponse>();
        public List<Link> Links { get; } = new List<Link>();

        public bool IsEmailSent() => SentStartTime.HasValue;
        public bool IsEmailScheduled() => Scheduled;
        public DateTime GetEmailSentStartTime() => SentStartTime ?? DateTime.MinValue;
        public DateTime GetEmailSentCompletedTime() => SentCompletedTime ?? DateTime.MinValue;

        public void Save()
        {
            if (ID == 0) ID = Site.Add(this);
        }

        /// <summary>
        /// In this stub includeArchived is ignored and every stored email is returned; the platform
        /// leaves archived emails out when it is false.
        /// </summary>
        public static IEnumerable<Email> GetEmails(bool includeArchived) => Site.List<Email>().ToList();
    }

    /// <summary>The base of a recipient provider; the platform loads its parameters, then asks for recipients.</summary>
    public abstract class EmailRecipientProvider : Extensibility.AddIns.ConfigurableAddIn
    {
        public abstract RecipientCollection GetRecipients();
        public virtual Frontend.PageViewContext GetRecipientContentContext(Recipient recipient) => new Frontend.PageViewContext();
    }
}

namespace Dynamicweb.EmailMarketing.Statistics
{
    public class EmailResponse
    {
        public string AccessUserExternalID { get; set; }
    }

    public class EmailStatistics
    {
        private readonly Email email;

        public EmailStatistics(Email email) { this.email = email; }

        public IEnumerable<EmailResponse> GetResponses() => email.Responses;
    }

    public class ExportStatisticsHelper
    {
        private readonly Email email;

        public ExportStatisticsHelper(Email email) { this.email = email; }

        public IEnumerable<Link> GetLinksStatData() => email.Links;
    }
}

namespace Dynamicweb.EmailMarketing.RecipientProviders
{
    public static class AccessUserRecipientProvider
    {
        /// <summary>Adds the user's standard tags to the recipient.</summary>
        public static void SetTags(Recipient recipient, Security.UserManagement.User user)
        {
            recipient.Tags["UserManagement:User.ID"] = user.ID;
            recipient.Tags["UserManagement:User.Name"] = user.Name;
            recipient.Tags["UserManagement:User.Email"] = user.Email;
            recipient.Tags["UserManagement:User.UserName"] = user.UserName;
            foreach (var value in user.CustomFieldValues)
            {
                recipient.Tags["UserManagement:User." + value.CustomField.SystemName] = value.Value;
            }
        }
    }
}

namespace Dynamicweb.Mailing
{
    public class Recipient
    {
        public string EmailAddress { get; set; }
        public string Name { get; set; }
        public string RecipientKey { get; set; }
        public Dictionary<string, object> Tags { get; } = new Dictionary<string, object>();
    }

    public class RecipientCollection : List<Recipient> { }
}

namespace Dynamicweb.Mailing.Links
{
    public class Link
    {
        public string OriginalUrl { get; set; }
        public List<DateTime> Clicks { get; } = new List<DateTime>();
    }
}
