/*
 * Renders a select list from items kept in view state, where each entry is either an option or an
 * empty labelled optgroup, ordered by the index passed to Add or AddOptGroup. Render sorts the
 * list, marks the option whose value equals Text as selected, and writes a hidden input after the
 * select. A startup script copies the chosen value into that hidden input on change. On postback
 * LoadPostData reads the hidden input by UniqueID into Text, which Value shares.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Web;

namespace CYREVIA.Framework.WebControls
{
    /// <summary>
    /// Serializable because the item list is stored in view state. inner_type 0 is an option and 1
    /// an optgroup; inner_index is the sort key.
    /// </summary>
    [Serializable()]
    public class Item
    {
        public string inner_text;
        public string inner_value;
        public int inner_index;
        public int inner_type;//0-item em si; 1-optgroup

        public Item(string ptext,string pvalue,int pindex,int ptype)
        {
            inner_text = ptext;
            inner_value = pvalue;
            inner_index = pindex;
            inner_type = ptype;
        }

        public static int CompareByIndex(Item item1, Item item2)
        {
            // Sorts ascending by inner_index. Equal indexes compare as 0, and List.Sort does not
            // keep their insertion order.
            if (item1.inner_index == item2.inner_index)
                return 0;
            else
                if (item1.inner_index > item2.inner_index)
                    return 1;
                else
                    return -1;
        }
    }

    [DefaultProperty("Text"), 
	ValidationProperty("Text"),
	ToolboxData("<{0}:DropDownListOpt runat=server></{0}:DropDownListOpt>"),
    Serializable()]
    public class DropDownListOpt : WebControl, IPostBackDataHandler
    {

        private string _text;
        private string _css;
        private string _onchange;

        private List<Item> listitemcol
        {
            get
            {
                // Created on first read and stored in view state under a key built from the
                // control ID. Items therefore persist across postbacks, and adding them again on a
                // postback appends duplicates.
                if (this.ViewState["DropDownListOpt_" + this.ID + "listitemcol"] == null)
                {
                    this.ViewState["DropDownListOpt_" + this.ID + "listitemcol"] = new List<Item>();
                    return (List<Item>)this.ViewState["DropDownListOpt_" + this.ID + "listitemcol"];
                }
                else
                    return (List<Item>)this.ViewState["DropDownListOpt_" + this.ID + "listitemcol"];
            }
            set
            {
                this.ViewState["DropDownListOpt_" + this.ID + "listitemcol"] = value;
            }
        }

        [Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        Description("Valor formatado do texto")]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        [Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        Description("Valor formatado do texto")]
        public string Value
        {
            get
            {
                // Value and Text read and write the same field.
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        [Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        Description("Css")]
        public string Css
        {
            get
            {
                return _css;
            }
            set
            {
                _css = value;
            }
        }

        [Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        Description("onchange")]
        public string onchange
        {
            get
            {
                return _onchange;
            }
            set
            {
                _onchange = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The select has the id select_ plus ClientID, which leaves the bare ClientID for the
            // hidden input. Any onchange script runs first; the shared function then copies the
            // selected value into the hidden input.
            writer.WriteLine(@"<select id=""" + "select_" + this.ClientID + @""" class=" + Css + @" onchange=""" + (onchange == string.Empty ? "" : onchange) + @";ChangeValueComboDDLOPT_001('" + this.ClientID + @"', this.options[selectedIndex].value);"">");

            listitemcol.Sort(new Comparison<Item>(Item.CompareByIndex));


            foreach (Item item in listitemcol)
            {
                if (item.inner_type == 0)
                {
                    // An empty Text selects nothing, so an option whose value is empty is never
                    // marked selected.
                    if (Text != string.Empty && Text == item.inner_value)
                        writer.Write("<option value='{0}' selected>{1}</option>", HttpUtility.HtmlEncode(item.inner_value), HttpUtility.HtmlEncode(item.inner_text));
                    else
                        writer.Write("<option value='{0}'>{1}</option>", HttpUtility.HtmlEncode(item.inner_value), HttpUtility.HtmlEncode(item.inner_text));
                }
                else
                {
                    // The optgroup is written self-closed, so it labels a position in the list and
                    // does not contain the options that follow it.
                    writer.Write("<optgroup label='{0}' />", item.inner_text);
                }
            }

            // The hidden input starts empty and gets a value only when the user changes the
            // selection.
            writer.WriteLine("</select>" + "<input type=hidden id='" + this.ClientID + "' name='" + this.UniqueID + "' value=''>", this.ClientID);

            string str = "<script language=javascript>function ChangeValueComboDDLOPT_001(id, valor){" + "document.getElementById(id).value = valor;}" + "</script>";
            // Registered under one type and key, so the function is emitted once per page however
            // many of these lists there are.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(),"script", str);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {

            output.Write(Text);
        }

        public void Add(ListItem item, int index)
        {
            // The index, not the call order, decides where the item appears once Render sorts the
            // list.
            listitemcol.Add(new Item(item.Text, item.Value, index,0));
        }

        public void AddOptGroup(string text, int index)
        {
            listitemcol.Add(new Item(text, "", index,1));
        }

        #region IPostBackDataHandler Members

        public virtual bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            String present = postCollection[this.UniqueID];

            try
            {
                // If the parent holds an HtmlInputHidden with ID selectedvalue, its value replaces
                // the posted one. When no such control exists, FindControl returns null and the
                // resulting exception is caught, keeping the posted value.
                present = ((HtmlInputHidden)this.Parent.FindControl("selectedvalue")).Value;
            }
            catch
            { }

            Text = present;


            return false;


        }

        public virtual void RaisePostDataChangedEvent()
        {
            // ASP.NET does not reach this, because LoadPostData always returns false.
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}
