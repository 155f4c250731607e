/*
 * Two live-integration add-ins expose connection settings for the LSActivity and MelriVik services
 * to the platform's add-in editor. Each LoadSettings first refreshes its properties from Helpers,
 * then serializes them through CreateParameterNode into a Parameters XML document. Each node is
 * labelled with the matching AddInParameter name. SaveSettings does the reverse: it writes the
 * properties into a named config section through ConfigurationHandler. Both add-ins pass
 * customer-center calls for open orders, invoices and credits unchanged to
 * IntegrationCustomerCenterHandler. The MelriVik add-in also fills its two drop-down editors
 * through GetOptions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Linq;
using Dynamicweb.Extensibility.AddIns;
using Dynamicweb.Ecommerce.Integration;
using Dynamicweb.Extensibility.Editors;
using Dynamicweb.Ecommerce.Shops;
using Dynamicweb.Rendering;
using Dynamicweb.Security.UserManagement;

namespace SeldaBex.LiveIntegrationAddin
{
	/// <summary>
	/// Its settings live in the "LsActivity" config section. Unlike the MelriVik add-in, its
	/// connection check needs username, password and domain rather than the URL alone.
	/// </summary>
	[AddInName("LsActivityLiveIntegration"), AddInLabel("LSActivity Live Integration"), AddInIgnore(false)]
	public class LsActivityLiveIntegrationAddIn : BaseLiveIntegrationAddIn
	{

		/// <summary>
		/// Has no AddInParameter attribute, so it is not shown in the editor, and neither
		/// LoadSettings nor SaveSettings here touches it.
		/// </summary>
		public string Store { get; set; }

		/// <summary>
		/// Placed in the "Hidden" group and not read or written by this class's LoadSettings or
		/// SaveSettings.
		/// </summary>
		[AddInParameter("Security key"), AddInParameterGroup("Hidden")]
		public override string SecurityKey { get; set; }

		[AddInParameter("Web service URL"), AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;TextArea=True;style=height:60px;")]
		public override string WebServiceURI { get; set; }

		[AddInParameter("LSActivity Username"), AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;TextArea=True;style=height:60px;")]
		public string LSActivityUsername { get; set; }

		[AddInParameter("LSActivity Password"), AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;TextArea=True;style=height:60px;")]
		public string LSActivityPassword { get; set; }

		[AddInParameter("LSActivity Domain"), AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;TextArea=True;style=height:60px;")]
		public string LSActivityDomain { get; set; }
		public LsActivityLiveIntegrationAddIn()
		{

		}

		/// <summary>
		/// The properties are overwritten from Helpers before serializing, so the XML reflects
		/// stored configuration rather than whatever was last assigned on this instance.
		/// </summary>
		public override string LoadSettings()
		{
			WebServiceURI = Helpers.GetLSActivityUrl();
			LSActivityDomain = Helpers.GetLSActivityDomain();
			LSActivityPassword = Helpers.GetLSActivityPassword();
			LSActivityUsername = Helpers.GetLSActivityUsername();
			
			var doc = new XDocument(new XDeclaration("1.0", "utf-8", String.Empty));
			var parametersNode = new XElement("Parameters");
			doc.Add(parametersNode);
			parametersNode.Add(CreateParameterNode(this.GetType(), "Web service URL", WebServiceURI));
			parametersNode.Add(CreateParameterNode(this.GetType(), "LSActivity Username", LSActivityUsername));
			parametersNode.Add(CreateParameterNode(this.GetType(), "LSActivity Password", LSActivityPassword));
			parametersNode.Add(CreateParameterNode(this.GetType(), "LSActivity Domain", LSActivityDomain));
			return doc.ToString();
		}

		/// <summary>
		/// Stores the four values under keys that differ from the editor labels, e.g. WebServiceURI
		/// is saved as "LsActivityUrl". The key is not "Web service URL".
		/// </summary>
		public override void SaveSettings()
		{
			Dictionary<string, string> settings = new Dictionary<string, string>();
			settings.Add("LsActivityUrl", WebServiceURI);
			settings.Add("LsActivityUsername", LSActivityUsername);
			settings.Add("LsActivityPassword", LSActivityPassword);
			settings.Add("LsActivityDomain", LSActivityDomain);
			SeldaBex.ConfigurationHandler.SetConfig("LsActivity", settings);
		}

		
		/// <summary>
		/// Any exception from fetching activity types with the current credentials counts as
		/// unavailable. The returned data is discarded, so any call that returns normally counts as
		/// connected.
		/// </summary>
		public override bool IsWebServiceConnectionAvailable()
		{
			try
			{
				ApiHandler.GetActivityTypes(WebServiceURI, LSActivityUsername, LSActivityPassword, LSActivityDomain);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		public override List<string> GetSupportedCustomerCenterIntegrationCalls()
		{
			return new List<string>() { "OpenOrder", "Invoice", "Credit" };
		}

		public override Template RetrieveItemDetailsFromRemoteSystem(Template template, string callType, User user, string itemID)
		{
			return IntegrationCustomerCenterHandler.RetrieveItemDetailsFromRemoteSystem(template, callType, user, itemID);
		}

		/// <summary>
		/// The base signature uses ref but the handler takes out, so the incoming totalItemsCount
		/// is ignored and is always replaced by the handler's value.
		/// </summary>
		public override Template RetrieveItemsListFromRemoteSystem(Template template, string callType, User user, int pageSize, int pageIndex, ref int totalItemsCount)
		{
			return IntegrationCustomerCenterHandler.RetrieveItemsListFromRemoteSystem(template, callType, user, pageSize, pageIndex, out totalItemsCount);
		}
	}

	/// <summary>
	/// Live integration for the retail service. Its settings live in the "MelriVik" config section.
	/// </summary>
	[AddInName("MelriVikLiveIntegration"), AddInLabel("MelriVik Live Integration"), AddInIgnore(false)]
	public class LiveIntegrationAddIn : BaseLiveIntegrationAddIn, IDropDownOptions
	{
		[AddInParameter("Web service URL"), AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;TextArea=True;style=height:60px;")]
		public override string WebServiceURI { get; set; }

		[AddInParameter("Service caller user name"), AddInParameterEditor(typeof(TextParameterEditor), "NewGUI=true;")]
		public string MelriVikServiceClientUserName { get; set; }

		[AddInParameter("Service caller user password"), AddInParameterEditor(typeof(TextParameterEditor), "NewGUI=true;password=true;")]
		public string MelriVikServiceClientPassword { get; set; }


		[AddInParameter("Store")]
		[AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
		public string Store { get; set; }

		[AddInParameter("Destination Shop")]
		[AddInParameterEditor(typeof(DropDownParameterEditor), "NewGUI=true;")]
		[AddInParameterGroup("Destination")]
		[AddInParameterOrder(10)]
		public string DestinationShop { get; set; }

        [AddInParameter("LS Loyalty Club User Group")]
        [AddInParameterEditor(typeof(UserGroupParameterEditor), "")]
        public string LoyaltyClubGroup { get; set; }

		[AddInParameter("Security key"), AddInParameterGroup("Hidden")]
		public override string SecurityKey { get; set; }

		[AddInParameter("Capture order payment from MelriVik")]
		[AddInParameterEditor(typeof(YesNoParameterEditor), "")]
		public bool UseCaptureFromMelriVik { get; set; }

		[AddInParameter("No. of days to extend preapproved valid date")]
		[AddInParameterEditor(typeof(IntegerNumberParameterEditor), "NewGUI=true;allowNegativeValues=false;")]
		public int PreArrovedValidDaysNumber { get; set; }

		[AddInParameter("Anonymous customer name")]
		[AddInParameterEditor(typeof(TextParameterEditor), "inputClass=NewUIinput;")]
		public string AnonymousCustomerName { get; set; }
		public LiveIntegrationAddIn()
		{
		}

		/// <summary>
		/// Reads nine values from Helpers. The boolean and integer are written with ToString, so
		/// the flag appears as "True" or "False" and the day count as its decimal text.
		/// </summary>
		public override string LoadSettings()
		{
			WebServiceURI = Helpers.GetUrl();
			Store = Helpers.GetStore();
			MelriVikServiceClientUserName = Helpers.GetServiceClientUserName();
			MelriVikServiceClientPassword = Helpers.GetServiceClientPassword();

			DestinationShop = Helpers.GetDestinationShop();
			LoyaltyClubGroup = Helpers.GetLoyaltyClubGroup();

			UseCaptureFromMelriVik = Helpers.UseCaptureFromMelriVik;
			PreArrovedValidDaysNumber = Helpers.PreArrovedValidDaysNumber;

			AnonymousCustomerName = Helpers.AnonymousCustomerName;

			var doc = new XDocument(new XDeclaration("1.0", "utf-8", String.Empty));
			var parametersNode = new XElement("Parameters");
			doc.Add(parametersNode);
			parametersNode.Add(CreateParameterNode(this.GetType(), "Web service URL", WebServiceURI));
			parametersNode.Add(CreateParameterNode(this.GetType(), "Store", Store));
			parametersNode.Add(CreateParameterNode(this.GetType(), "LS Loyalty Club User Group", LoyaltyClubGroup));
			parametersNode.Add(CreateParameterNode(this.GetType(), "Capture order payment from MelriVik", UseCaptureFromMelriVik.ToString()));
			parametersNode.Add(CreateParameterNode(this.GetType(), "No. of days to extend preapproved valid date", PreArrovedValidDaysNumber.ToString()));
			parametersNode.Add(CreateParameterNode(this.GetType(), "Destination Shop", DestinationShop));
			parametersNode.Add(CreateParameterNode(this.GetType(), "Anonymous customer name", AnonymousCustomerName));
			parametersNode.Add(CreateParameterNode(this.GetType(), "Service caller user name", MelriVikServiceClientUserName));
			parametersNode.Add(CreateParameterNode(this.GetType(), "Service caller user password", MelriVikServiceClientPassword));
			return doc.ToString();
		}

		/// <summary>
		/// Numbers and flags are stored as their ToString text, e.g. 7 becomes "7" and true becomes
		/// "True". Helpers.ResetSettings is called after writing the "MelriVik" section, which the
		/// LsActivity add-in does not do.
		/// </summary>
		public override void SaveSettings()
		{
			Dictionary<string, string> settings = new Dictionary<string, string>();
			settings.Add("MelriVikUrl", WebServiceURI);
			settings.Add("MelriVikStore", Store);
			settings.Add("MelriVikDestinationShop", DestinationShop);
            settings.Add("LoyaltyClubGroup", LoyaltyClubGroup);
			settings.Add("UseCaptureFromMelriVik", UseCaptureFromMelriVik.ToString());
			settings.Add("PreArrovedValidDaysNumber", PreArrovedValidDaysNumber.ToString());
			settings.Add("AnonymousCustomerName", AnonymousCustomerName);
			settings.Add("MelriVikServiceClientUserName", MelriVikServiceClientUserName);
			settings.Add("MelriVikServiceClientPassword", MelriVikServiceClientPassword);
			SeldaBex.ConfigurationHandler.SetConfig("MelriVik", settings);
			Helpers.ResetSettings();
		}

		public override bool IsWebServiceConnectionAvailable()
		{
			// Only the URL is checked here; the service caller credentials are not passed to Ping.
			return ApiHandler.Ping(WebServiceURI);
		}

		public override List<string> GetSupportedCustomerCenterIntegrationCalls()
		{
			return new List<string>() { "OpenOrder", "Invoice", "Credit" };
		}

		public override Template RetrieveItemDetailsFromRemoteSystem(Template template, string callType, User user, string itemID)
		{
			return IntegrationCustomerCenterHandler.RetrieveItemDetailsFromRemoteSystem(template, callType, user, itemID);
		}

		public override Template RetrieveItemsListFromRemoteSystem(Template template, string callType, User user, int pageSize, int pageIndex, ref int totalItemsCount)
		{
			return IntegrationCustomerCenterHandler.RetrieveItemsListFromRemoteSystem(template, callType, user, pageSize, pageIndex, out totalItemsCount);
		}

		/// <summary>
		/// Fills the two DropDownParameterEditor properties, keyed by their parameter label. Each
		/// entry maps an id to its display text, and any other name returns an empty table.
		/// </summary>
		public Hashtable GetOptions(string name)
		{
			Hashtable options = new Hashtable();
			switch (name)
			{
				case "Store":
					options = new Hashtable();
					if (String.IsNullOrEmpty(WebServiceURI))
					{
						// An empty key carries the placeholder, so the drop-down shows this
						// message instead of an empty list.
						options.Add("", "No options available until a URL is entered, and settings have been saved.");
					}
					else
					{
						// Queries the URL from Helpers, that is the saved configuration, not the
						// property. So a URL typed but not yet saved lists no stores, as the
						// placeholder says.
						EcommerceService.Store[] stores = ApiHandler.GetStores(Helpers.GetUrl()).ToArray();
						foreach (EcommerceService.Store s in stores)
						{
							// Hashtable.Add throws on a repeated key, so two stores with the same
							// Id make the whole call fail.
							options.Add(s.Id, s.Description);
						}	
					}
					break;
                case "Destination Shop":
                    options = new Hashtable();
					// Lists every shop known to the platform, independent of the web service URL.
					Dynamicweb.Ecommerce.Shops.ShopService shopService = new Dynamicweb.Ecommerce.Shops.ShopService();
					foreach (Shop shop in shopService.GetShops())
					{
						options.Add(shop.Id, shop.Name);
					}
					

                    break;
            }

			return options;
		}
	}
}
