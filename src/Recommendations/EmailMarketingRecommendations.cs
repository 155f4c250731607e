/*
 * Collects email marketing activity per card holder. GetRecommendations selects emails that were
 * sent or scheduled within the last days days and sorts them newest first. It then walks each
 * email's recipient responses and looks up the user with a card id for each one. One
 * recommendation is built per user, holding the email id, subject and the email's clicked links. A
 * user is added only once, so each user gets the first email in that order that they responded to.
 */
using Dynamicweb.EmailMarketing;
using Dynamicweb.EmailMarketing.Statistics;
using Dynamicweb.Mailing.Links;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Common.CustomFields;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaBex.Recommendations
{
    public class EmailMarketingRecommendations
    {
        public List<EmailMarketingRecommendation> GetRecommendations(int days)
        {
            // Example: days = 30 gives a cutoff 30 days before now; days = 0 gives the current
            // time, not DateTime.MinValue.
            var emails = GetEmails(DateTime.Now.AddDays(-1 * days));

            var recommendations = GetRecipientResponses(emails);

            return recommendations;
        }

        private IEnumerable<Email> GetEmails(DateTime emailsSentFromTime)
        {
            // Sent emails sort by their start time and all others by their completed time, in
            // descending order.
            IEnumerable<Email> emails = Email.GetEmails(true).Where(e => CheckEmailPredicate(e, emailsSentFromTime)).OrderByDescending(e => e.IsEmailSent() ? e.GetEmailSentStartTime() : e.GetEmailSentCompletedTime());
            
            return emails;
        }

        private static bool CheckEmailPredicate(Email e, DateTime emailsSentFromTime)
        {
            // A cutoff of DateTime.MinValue lets any sent or scheduled email pass. Otherwise a
            // sent email is judged by its start time and a scheduled one by its completed time,
            // and both must be strictly after the cutoff.
            if (emailsSentFromTime > DateTime.MinValue)
            {
                bool isScheduled = false;
                bool isSent = false;

                // An email that reports as both sent and scheduled is treated as sent.
                if (e.IsEmailSent())
                {
                    isSent = true;
                }
                else if (e.IsEmailScheduled())
                {
                    isScheduled = true;
                }

                if (isScheduled)
                {
                    return e.GetEmailSentCompletedTime() > emailsSentFromTime;
                }
                if (isSent)
                {
                    return e.GetEmailSentStartTime() > emailsSentFromTime;
                }

                // Emails that are neither sent nor scheduled are excluded.
                return false;
            }
            else
            {
                return e.IsEmailSent() || e.IsEmailScheduled();
            }
        }

        private List<EmailMarketingRecommendation> GetRecipientResponses(IEnumerable<Email> emails)
        {
            Dictionary<int, EmailMarketingRecommendation> result = new Dictionary<int, EmailMarketingRecommendation>();
            EmailStatistics emailStatistics = null;
            string cardId = null;
            User user = null;

            foreach (var email in emails)
            {
                if (email != null)
                {
                    emailStatistics = new EmailStatistics(email);

                    if (emailStatistics != null)
                    {
                        foreach (var response in emailStatistics.GetResponses())
                        {
                            if (response != null && !string.IsNullOrEmpty(response.AccessUserExternalID))
                            {
                                // Single quotes are doubled because the external id is placed
                                // inside a SQL string literal.
                                var externalId = response.AccessUserExternalID.Replace("'", "''");
                                // The lookup only returns users whose AccessUser_CardId is not
                                // empty.
                                user = User.GetUserBySql($"SELECT * FROM AccessUser WHERE AccessUserExternalID = '{externalId}' AND IsNull(AccessUser_CardId, '') <> ''");
                                // A user already in the result keeps their earlier recommendation,
                                // so later emails and repeated responses by that user add nothing.
                                if (user != null && !result.ContainsKey(user.ID))
                                {
                                    var cardIdField = user.CustomFieldValues?.FirstOrDefault(x => x.CustomField.SystemName == "AccessUser_CardID");
                                    if (cardIdField != null)
                                    {
                                        var cardIdObj = cardIdField.Value;
                                        if (cardIdObj != null)
                                        {
                                            cardId = cardIdObj.ToString();
                                            if (!String.IsNullOrEmpty(cardId))
                                            {
                                                var recommendation = new EmailMarketingRecommendation();
                                                recommendation.CardId = cardId;
                                                recommendation.EmailId = email.ID;
                                                recommendation.EmailSubject = email.Subject;
                                                // The link statistics come from the email as a
                                                // whole, not from this recipient, so every user
                                                // credited with the same email gets the same link
                                                // list.
                                                var exporter = new ExportStatisticsHelper(email);
                                                recommendation.ClickedLinks = new List<KeyValuePair<string, int>>();
                                                foreach (Link link in exporter.GetLinksStatData())
                                                {
                                                    // Links with no clicks are skipped. Example: a link
                                                    // clicked 4 times adds the pair (its original url,
                                                    // 4).
                                                    if (link.Clicks.Count > 0)
                                                    {
                                                        recommendation.ClickedLinks.Add(new KeyValuePair<string, int>(link.OriginalUrl, link.Clicks.Count));
                                                    }
                                                }
                                                result.Add(user.ID, recommendation);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The values come back in the dictionary's enumeration order; no ordering is applied
            // here.
            return result.Values.ToList();
        }
    }

}
