// Three controls of Mono's System.Web read a post back unlike .NET's; site/Web.config's <tagMapping>
// puts these in their place on every page:
// - DropDownList.LoadPostData keeps a posted choice as if the code had set SelectedIndex, so a
//   SelectedValue and DataBind later in the same request throw "SelectedIndex and SelectedValue are
//   mutually exclusive"; here the posted item is selected as .NET selects it.
// - HtmlInputRadioButton renders an empty name when the markup gives none and never reads a posted
//   check; here its name is its UniqueID and the posted value checks it.
// - RadioButton.LoadPostData validates its group's posted value even when none of the group is checked,
//   so any post back with such a group fails event validation; here only a posted check is validated.
using System.Collections.Specialized;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MonoControls
{
    public class PostedDropDownList : DropDownList
    {
        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string lValue = postCollection[postDataKey];
            EnsureDataBound();
            if (lValue == null)
                return false;
            Page.ClientScript.ValidateEvent(postDataKey, lValue);
            int lIndex = Items.IndexOf(Items.FindByValue(lValue));
            if (lIndex == SelectedIndex)
                return false;
            ClearSelection();
            if (lIndex >= 0)
                Items[lIndex].Selected = true;
            return true;
        }
    }

    public class PostedHtmlInputRadioButton : HtmlInputRadioButton
    {
        public override string Name
        {
            get { return string.IsNullOrEmpty(base.Name) ? UniqueID : base.Name; }
            set { base.Name = value; }
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            bool lChecked = postCollection[Name] == Value;
            bool lChanged = lChecked != Checked;
            Checked = lChecked;
            return lChanged;
        }
    }

    public class PostedRadioButton : RadioButton
    {
        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string lGroup = string.IsNullOrEmpty(GroupName) ? UniqueID : UniqueID.Substring(0, UniqueID.LastIndexOf(IdSeparator) + 1) + GroupName;
            string lValue = (string)ViewState["Value"] ?? (string.IsNullOrEmpty(ID) ? UniqueID : ID);
            bool lChecked = postCollection[lGroup] == lValue;
            if (lChecked)
                Page.ClientScript.ValidateEvent(lGroup, lValue);
            bool lChanged = lChecked && !Checked;
            Checked = lChecked;
            return lChanged;
        }
    }
}
