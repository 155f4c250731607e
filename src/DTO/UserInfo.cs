/*
 * Carries profile values read from the user management form and keeps a member contact in the
 * session across requests.
 */
using SeldaBex.EcommerceService;
using Dynamicweb.Core;
using System;
using System.Web;

namespace SeldaBex.DTO
{
    public class UserInfo
    {
        public DateTime? BirthDay;

        public Gender Gender;

        /// <summary>
        /// Always returns an object. An empty or missing field leaves BirthDay null or Gender at
        /// its default, and unrecognised gender text also leaves the default because TryParse
        /// fails.
        /// </summary>
        public static UserInfo GetUserInfoFromRequest()
        {
            UserInfo userInfo = new UserInfo();
            if (HttpContext.Current?.Request != null)
            {
                string sValue = HttpContext.Current.Request["UserManagement_Form_BirthDay"];
                if (!string.IsNullOrEmpty(sValue))
                {
                    userInfo.BirthDay = Converter.ToDateTime(sValue);
                }
                sValue = HttpContext.Current.Request["UserManagement_Form_Gender"];
                if (!string.IsNullOrEmpty(sValue))
                {
                    Enum.TryParse<Gender>(sValue, out userInfo.Gender);
                }
            }
            return userInfo;
        }

        /// <summary>
        /// The getter yields null when there is no context, session or stored contact. The setter
        /// does nothing without a session, so assigning null clears the entry.
        /// </summary>
        internal static MemberContact CurrentMemberContact
        {
            get
            {
                if (HttpContext.Current?.Session?["MelriVikUser"] != null)
                {
                    return (MemberContact)HttpContext.Current.Session["MelriVikUser"];
                }

                return null;
            }
            set
            {
                if (HttpContext.Current?.Session != null)
                {
                    HttpContext.Current.Session["MelriVikUser"] = value;
                }
            }
        }
    }

}
