/*
 * Adds birthday and gender tags to user templates from a member contact held in the session under
 * "MelriVikUser"; without a session or that entry, no tags are set.
 */
using Dynamicweb.Rendering;
using Dynamicweb.UserManagement.Frontend;
using System.Web;

namespace SeldaBex.Templates
{
    public class MelriVikUserTemplateExtender : UserTemplateExtender
    {
        public override void ExtendTemplate(Template template)
        {
            if (HttpContext.Current != null && HttpContext.Current.Session["MelriVikUser"] != null)
            {
                // The entry must be a MemberContact; any other type makes this cast throw.
                var currentMelriVikUser = (EcommerceService.MemberContact)HttpContext.Current.Session["MelriVikUser"];
                if (currentMelriVikUser != null)
                {
                    template.SetTag("UserManagement:User.BirthDay", currentMelriVikUser.BirthDay);
                    template.SetTag("UserManagement:User.Gender", currentMelriVikUser.Gender.ToString());
                }
            }
        }
    }
}
