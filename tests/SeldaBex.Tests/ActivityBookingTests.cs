/*
 * Drives the activity booking integration against an in-process back office. Each test runs inside
 * WithBooking, which starts a SiteHost and an LsServicesHost and saves activity settings that
 * point at that host. The static Helpers calls and the import task then read their endpoint and
 * credentials from those saved settings. The tests check the connection probe, the activity type
 * import through an integration job file, and the booking round trip: listing, availability,
 * reservation and cancellation. Results are read back through further Helpers calls or through the
 * site's database and log files.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dynamicweb.Data;
using SeldaBex.LiveIntegrationAddin;
using SeldaBex.ScheduledTaskAddIn;
using SeldaBex.Tests.Host;
using Xunit;

namespace SeldaBex.Tests
{
    /// <summary>Jobs 2, 14 and 19: the activity add-in's connection check, the activity type import and the booking calls.</summary>
    public class ActivityBookingTests
    {
        /// <summary>
        /// Every booking and availability call uses this one day, and At adds whole hours to it to
        /// give slot start times.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2025, 6, 2);

        /// <summary>A site whose activity settings an admin saved, pointing at a running back office.</summary>
        private static void WithBooking(Action<SiteHost, LsServicesHost> test)
        {
            // Each test gets fresh hosts, and both are disposed in reverse order of creation when
            // the delegate returns or throws.
            using (var site = new SiteHost())
            using (var services = new LsServicesHost())
            {
                // The settings are saved before the delegate runs because the Helpers booking
                // calls take the service URL and credentials from saved settings, not from an
                // instance.
                Settings(services.ActivityUrl).SaveSettings();
                test(site, services);
            }
        }

        /// <summary>
        /// The credentials are fixed test values and only the URL varies, so this builder can point
        /// at the main host, a second host or a port with nothing behind it.
        /// </summary>
        private static LsActivityLiveIntegrationAddIn Settings(string url) =>
            new LsActivityLiveIntegrationAddIn { WebServiceURI = url, LSActivityUsername = "booker", LSActivityPassword = "pw", LSActivityDomain = "SHOP" };

        private static DateTime At(int hour) => Day.AddHours(hour);

        [Fact]
        public void ConnectionCheckReachesTheServiceButNotAClosedPort()
        {
            WithBooking((site, services) =>
            {
                Assert.True(Settings(services.ActivityUrl).IsWebServiceConnectionAvailable());
                // No LsServicesHost listens on the port FreePort returns, so the probe must report
                // false rather than throw.
                Assert.False(Settings($"http://127.0.0.1:{LsServicesHost.FreePort()}/Activity").IsWebServiceConnectionAvailable());
            });
        }

        private static LsActivityImportDataAddIn ImportTask(string url, string job) =>
            new LsActivityImportDataAddIn { WebServiceURI = url, ActivityTypeImportActivity = job, LsActivityUsername = "booker", LsActivityPassword = "pw", LsActicityDomain = "SHOP" };

        /// <summary>
        /// Writes a minimal job whose source reads ActivityTypes.xml into the Dynamicweb provider;
        /// sourceType picks the source provider, so a test can hand the task a non-XML source.
        /// </summary>
        private static void WriteJob(SiteHost site, string name, string sourceType)
        {
            var path = site.MapPath("/Files/Files/Integration/jobs/" + name + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, $"<job><source type=\"{sourceType}\" file=\"/Files/Files/Integration/ActivityTypes.xml\"/><destination type=\"DynamicwebProvider\"/></job>");
        }

        [Fact]
        public void TypeImportFillsTheActivityTypesTableThroughTheSelectedJob()
        {
            WithBooking((site, services) =>
            {
                WriteJob(site, "ActivityTypes", "XmlProvider");
                var task = ImportTask(services.ActivityUrl, "ActivityTypes");

                // GetOptions lists the job files by name, so the job written above appears as an
                // option whose value is its own name.
                Assert.Equal("ActivityTypes", task.GetOptions("Activity type import activity")["ActivityTypes"]);
                Assert.True(task.Run());
                // The rows are read ordered by code, so RAFT comes before WHALE even though the
                // service lists WHALE first (see GetActivityTypes below).
                var rows = Database.CreateDataSet(CommandBuilder.Create("SELECT ActivityCode, ActivityDescription FROM ActivityTypes ORDER BY ActivityCode")).Tables[0].Rows.Cast<DataRow>();
                Assert.Equal(new[] { "RAFT=River rafting", "WHALE=Whale watching" }, rows.Select(r => r[0] + "=" + r[1]));
            });
        }

        [Fact]
        public void TypeImportFailsWithoutASelectedJobWithANonXmlSourceOrWhenTheJobFails()
        {
            WithBooking((site, services) =>
            {
                WriteJob(site, "FromSql", "SqlProvider");

                // Neither an empty job name nor a job with an SqlProvider source gets as far as
                // writing the types file, as the next assertions show.
                Assert.False(ImportTask(services.ActivityUrl, "").Run());
                Assert.False(ImportTask(services.ActivityUrl, "FromSql").Run());
                Assert.False(File.Exists(site.MapPath("/Files/Files/Integration/ActivityTypes.xml")));
                // A job that fails while it runs: the table wants a column the types do not have.
                WriteJob(site, "ActivityTypes", "XmlProvider");
                // Season is NOT NULL and the imported types carry no season, so the job's insert
                // fails and Run must return false.
                Database.ExecuteNonQuery(CommandBuilder.Create("CREATE TABLE ActivityTypes (ActivityCode TEXT, ActivityDescription TEXT, Season TEXT NOT NULL)"));
                Assert.False(ImportTask(services.ActivityUrl, "ActivityTypes").Run());
                // Each run mails and logs its failure.
                var log = File.ReadAllText(site.MapPath("/Files/System/Log/ScheduledTasks/LsActivityImportDataAddIn.log"));
                // Counts the lines that end in the failure marker: the empty job, the SqlProvider
                // job and the failing insert give exactly three.
                Assert.Equal(3, log.Split('\n').Count(l => l.EndsWith("Task result: failure")));
                Assert.DoesNotContain("success", log);
            });
        }

        [Fact]
        public void BookingCallsListTheOfferAndBookAPlace()
        {
            WithBooking((site, services) =>
            {
                // Each location code is paired with the retail store it maps to.
                Assert.Equal(new[] { "REK:S0001", "AKU:S0002" }, Helpers.GetActivityLocations().Select(l => l.Code + ":" + l.RetailStore));
                // The delegate edits the service's data before it serves and removes every
                // location element, so the call must return an empty list.
                using (var none = new LsServicesHost(d => d.Descendants("location").Remove()))
                {
                    Settings(none.ActivityUrl).SaveSettings();
                    Assert.Empty(Helpers.GetActivityLocations());
                    // The settings go back to the main host before the second host is disposed;
                    // without this, every later Helpers call here would target a stopped service.
                    Settings(services.ActivityUrl).SaveSettings();
                }
                Assert.Equal(new[] { "WHALE", "RAFT" }, Helpers.GetActivityTypes().Select(t => t.ActivityCode));
                Assert.Equal(3, Helpers.GetActivityProducts().Length);
                // Of the three products, only the two of type WHALE are returned.
                Assert.Equal(new[] { "ACT-WHALE", "ACT-WHALE-N" }, Helpers.GetActivityProductsByType("WHALE").Select(p => p.ProductNo));

                // 13:00 already has 4 of its 20 places booked by another client.
                Assert.Equal(new[] { "09:00=20", "13:00=16" }, Helpers.GetActivityAvailability("REK", "ACT-WHALE", Day, "AC0001", "").Select(a => a.TimeCaption + "=" + a.Availability));

                var reservation = Helpers.MakeReservation("REK", "ACT-WHALE", Day, At(13), "AC0001", "", "Window seats", 3, 3, true);

                // An empty errorString means the booking went through.
                Assert.Equal("", reservation.errorString);
                // The total is the unit price times the places: 11990 × 3 = 35970, in ISK.
                Assert.Equal(("ACT00002", "BK00002", 11990m, 35970m, "ISK"), (reservation.activityNo, reservation.bookingRef, reservation.UnitPrice, reservation.TotalAmount, reservation.Currency));
                // Booking 3 of the 16 free places at 13:00 leaves 16 − 3 = 13, read from the
                // second slot.
                Assert.Equal(13, Helpers.GetActivityAvailability("REK", "ACT-WHALE", Day, "AC0001", "")[1].Availability);
                // The client's reservation list holds exactly this one booking, on Day at 13:00.
                Assert.Equal((Day, 13), Helpers.GetReservations("AC0001").Select(a => (a.DateFrom, a.TimeFrom.Hour)).Single());
            });
        }

        [Fact]
        public void AFullSlotOrAnUnknownProductGivesAnErrorStringNotAnException()
        {
            WithBooking((site, services) =>
            {
                // Two places take every place at 11:00, so the next request finds the slot full.
                Assert.Equal("", Helpers.MakeReservation("REK", "ACT-RAFT", Day, At(11), "AC0001", "", "", 2, 2, false).errorString);

                var full = Helpers.MakeReservation("REK", "ACT-RAFT", Day, At(11), "AC0001", "", "", 1, 1, false);
                var unknown = Helpers.MakeReservation("REK", "ACT-NONE", Day, At(11), "AC0001", "", "", 1, 1, false);

                // A refused booking returns an empty activity number and the service's message in
                // errorString.
                Assert.Equal(("", "Only 0 places are left at 2025-06-02 11:00"), (full.activityNo, full.errorString));
                Assert.Equal("Activity product ACT-NONE does not exist", unknown.errorString);
                // Only the first booking is listed, because the refused call and the
                // unknown-product call booked nothing.
                Assert.Single(Helpers.GetReservations("AC0001"));
            });
        }

        [Fact]
        public void AvailabilityOfSeveralProductsIsMergedAndSortedByTimeAndNoProductsMeansAll()
        {
            WithBooking((site, services) =>
            {
                // The slots of both products are merged into one list ordered by start time,
                // interleaving WHALE 09:00, RAFT 11:00 and WHALE 13:00.
                Assert.Equal(new[] { "ACT-WHALE 09:00", "ACT-RAFT 11:00", "ACT-WHALE 13:00" },
                    Helpers.GetActivityAvailability("REK", new[] { "ACT-WHALE", "ACT-RAFT" }, Day, "AC0001", "").Select(a => a.ProductNo + " " + a.TimeCaption));
                // An empty location and an empty product array return every product's slots, which
                // adds ACT-WHALE-N at 10:00.
                Assert.Equal(new[] { "ACT-WHALE 09:00", "ACT-WHALE-N 10:00", "ACT-RAFT 11:00", "ACT-WHALE 13:00" },
                    Helpers.GetActivityAvailability("", new string[0], Day, "AC0001", "").Select(a => a.ProductNo + " " + a.TimeCaption));
            });
        }

        [Fact]
        public void ReservationsAreSortedByStartAndACancelledOneLeavesTheListAndFreesItsPlaces()
        {
            WithBooking((site, services) =>
            {
                Helpers.MakeReservation("REK", "ACT-WHALE", Day, At(13), "AC0001", "", "", 2, 2, true);
                var early = Helpers.MakeReservation("REK", "ACT-RAFT", Day, At(11), "AC0001", "", "", 2, 2, true);
                // The 13:00 booking was made first, yet the list comes back ordered by start time.
                Assert.Equal(new[] { 11, 13 }, Helpers.GetReservations("AC0001").Select(a => a.TimeFrom.Hour));

                var cancellation = Helpers.CancelReservation("AC0001", early.activityNo);

                // The cancellation echoes the booking: 2 places of ACT-RAFT totalling 29000 (14500
                // each), under the same booking reference.
                Assert.Equal(("", "ACT-RAFT", 2m, 29000m, early.bookingRef), (cancellation.errorString, cancellation.productNo, cancellation.qty, cancellation.totalAmount, cancellation.bookingRef));
                Assert.Equal(new[] { 13 }, Helpers.GetReservations("AC0001").Select(a => a.TimeFrom.Hour));
                // The RAFT slot returns to its 2 places once the cancellation frees them.
                Assert.Equal(2, Helpers.GetActivityAvailability("REK", "ACT-RAFT", Day, "AC0001", "").Single().Availability);
                // Cancelling an activity number that is already cancelled gives a non-empty error
                // string rather than an exception.
                Assert.NotEqual("", Helpers.CancelReservation("AC0001", early.activityNo).errorString);
            });
        }
    }
}
