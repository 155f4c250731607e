/*
 * Connects Dynamicweb notifications to the service at Helpers.GetUrl(), reached through ApiHandler
 * and OrderHandler. Log-off clears the shop selection and the session member contact. Login clears
 * the selection and recalculates the cart, and each cart line change or first cart load runs the
 * inherited CalculateOrder. Front-end user saves create or update the member contact, in step with
 * login code through a LoginInProgress flag in HttpContext.Items. Completed checkouts export and
 * save the order, clear its discount cache and refresh the user's point balance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart;
using Dynamicweb.Extensibility.Notifications;
using Dynamicweb.Security.UserManagement;
using Dynamicweb.Security.UserManagement.Notifications;
using Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart.Line;
using SeldaBex.EcommerceService;
using Dynamicweb.Ecommerce.Orders;
using SeldaBex.Logging;
using System.Web;
using Dynamicweb.Ecommerce.Prices;
using Dynamicweb.Core;
using Dynamicweb.Environment;
using Dynamicweb.Ecommerce.Discounts;

namespace SeldaBex.NotificationSubscribers
{
    [Subscribe("DWN_STANDARD_USER_OnBeforeExtranetLogOff")]
    public class ExtranetLogOff : BaseNotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            Helpers.ClearShopSelection();
        }
    }

    [Subscribe("DWN_STANDARD_USER_OnBeforeExtranetLogOff")]
    public class BeforeExtranetLogOff : NotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            SeldaBex.DTO.UserInfo.CurrentMemberContact = null;
        }
    }

    [Subscribe("DWN_UM_USER_ONBEFORE_SAVE")]
    public class UserOnBeforeSave : NotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            var sUrl = Helpers.GetUrl();

            // Nothing happens unless a service URL is configured and the save runs on the front
            // end.
            if (!string.IsNullOrEmpty(sUrl))
            {
                User user = ((UserNotificationArgs)args).Subject;

                if (Dynamicweb.Environment.ExecutingContext.IsFrontEnd())
                {
                    // An account that a login creates for its member is not a new contact.
                    if (user.IsNew && !Converter.ToBoolean(HttpContext.Current.Items["LoginInProgress"]))
                    {
                        // A new user saved outside a login gets a new member contact. A null
                        // result throws rather than leave the user without an external id.
                        MemberContact member = ApiHandler.CreateContact(user, sUrl);

                        if (member == null)
                        {
                            throw new Exception("unable to create user");
                        }

                        // Links the user to the contact by id and stores the first card's id, or
                        // an empty string when the contact has no cards. The password is then
                        // blanked.
                        user.ExternalID = member.Id;
                        user.CustomFieldValues.FirstOrDefault(x => x.CustomField.Name == "CardID").Value = (member.Cards.Length > 0) ? member.Cards[0].Id : string.Empty;
                        user.Password = "";
                    }
                    else
                    {
                        // Updates go ahead unless the flag is present and true. A new user saved
                        // while the flag is set also ends up in this branch.
                        if (HttpContext.Current.Items.Contains("LoginInProgress") == false || (HttpContext.Current.Items.Contains("LoginInProgress") && Converter.ToBoolean(HttpContext.Current.Items["LoginInProgress"]) == false))
                        {
                            // Only a contact already cached in the session is updated. With none
                            // cached, the save makes no service call.
                            MemberContact member = SeldaBex.DTO.UserInfo.CurrentMemberContact;

                            if (member != null)
                            {
                                member = ApiHandler.UpdateContact(member, user, sUrl);
                                // The returned contact replaces the cached one even when it is
                                // null, which empties the session entry. The id and card are
                                // copied only from a non-null result.
                                SeldaBex.DTO.UserInfo.CurrentMemberContact = member;

                                if (member != null)
                                {
                                    user.ExternalID = member.Id;
                                    user.CustomFieldValues.FirstOrDefault(x => x.CustomField.Name == "CardID").Value = (member.Cards.Length > 0) ? member.Cards[0].Id : string.Empty;
                                }
                                user.Password = "";
                            }
                        }
                        else
                        {
                            // Resets the flag, so only the first save during a login skips the
                            // service. A later save in the same request updates again.
                            HttpContext.Current.Items["LoginInProgress"] = null;
                        }
                    }
                }
            }
        }
    }

    [Subscribe("DWN_STANDARD_USER_OnExtranetLogin")]
    public class ExtranetLogin : BaseNotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            // Clears the shop selection and then recalculates the cart held in the ecommerce
            // context.
            Helpers.ClearShopSelection();
            CalculateOrder(Dynamicweb.Ecommerce.Common.Context.Cart);

        }
    }

    [Subscribe("DWN_ECOM_CART_LINE_REMOVED")]
    public class OrderLineRemoved : BaseNotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {

            var Args = (RemovedArgs)args;
            if ((Args?.Cart != null) && (!IsEmptyCartCalled() && Args.Cart.OrderLines.Count > 0))    // when order is emptied the calculation is already done
            {
                CalculateOrder(Args.Cart);
            }
        }

        private bool IsEmptyCartCalled()
        {
            // Lower-casing makes the check case-insensitive, so "EmptyCart" also counts.
            string CartOrderCmd = Dynamicweb.Context.Current.Request.GetString("CartCmd").ToLower();

            return (!string.IsNullOrEmpty(CartOrderCmd) && CartOrderCmd == "emptycart");
        }
    }

    [Subscribe("DWN_ECOM_CART_LINE_DECREASED")]
    public class OrderLineDecreased : BaseNotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            var Args = (DecreasedArgs)args;

            // A null args object passes a null cart to CalculateOrder instead of failing here. The
            // added, increased and initially-loaded subscribers work the same way.
            CalculateOrder(Args?.Cart);
        }

    }

    [Subscribe("DWN_ECOM_CART_LINE_INCREASED")]
    public class OrderLineIncreased : BaseNotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            var Args = (IncreasedArgs)args;

            CalculateOrder(Args?.Cart);
        }

    }

    [Subscribe("DWN_ECOM_CART_INITIALLY_LOADED")]
    public class CartInitiallyLoaded : BaseNotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            var Args = (InitiallyLoadedArgs)args;

            CalculateOrder(Args?.Cart);
        }
    }

    [Subscribe("DWN_ECOM_CART_LINE_ADDED")]
    public class OrderLineAdded : BaseNotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            var Args = (AddedArgs)args;

            CalculateOrder(Args?.Cart);
        }
    }

    [Subscribe("Ecom7CartCheckoutDoneOrderIsComplete")]
    public class CheckoutDoneOrderIsComplete : NotificationSubscriber
    {
        public override void OnNotify(string notification, NotificationArgs args)
        {
            Logger.Instance.Log(ErrorLevel.DebugInfo, "Checkout done starting");
            // Without a service URL nothing is exported, and only a debug entry is written.
            string sUrl = Helpers.GetUrl();

            if (!string.IsNullOrEmpty(sUrl))
            {
                var Args = (Dynamicweb.Ecommerce.Notifications.Ecommerce.Cart.CheckoutDoneOrderIsCompleteArgs)args;
                Logger.Instance.Log(ErrorLevel.DebugInfo, "CheckoutDone: " + Args.Order.Id);

                string exportError = "";

                try
                {
                    // The export runs first. Any exception from the export, the save or the cache
                    // clearing is logged with its stack trace and rethrown to the caller, which
                    // also skips the points refresh below.
                    bool processOrderState = OrderHandler.ExportLSOrder(Args.Order, out exportError, Helpers.CurrentShop, sUrl);

                    // to be able to update order
                    Dynamicweb.Ecommerce.Services.Orders.Save(Args.Order);
                    MelriVikDiscountExtender.ClearCache(Args.Order);
                }
                catch (Exception exc)
                {
                    Logger.Instance.Log(ErrorLevel.Error, "Error saving order to LS:" + exc?.Message + ". Stack:" + exc?.StackTrace);
                    throw;
                }

                if (Dynamicweb.Security.UserManagement.User.GetCurrentExtranetUser() != null)
                {
                    User user = Dynamicweb.Security.UserManagement.User.GetCurrentExtranetUser();
                    // The card id comes from the user's CardID custom field, or null when that
                    // field is absent. The fetched total is written to the user, and the user is
                    // saved.
                    long currentPoints = ApiHandler.GetPointsTotal((string)user.CustomFieldValues.FirstOrDefault(x => x.CustomField.Name == "CardID")?.Value, sUrl);
                    Helpers.SetPointBalance(user, currentPoints);
                    user.Save();
                }
            }
            else
            {
                Logger.Instance.Log(ErrorLevel.DebugInfo, "Checkout done: No URL found");
            }
        }
    }

}
