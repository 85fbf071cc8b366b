// Stand-in for the Ixlelin framework, which cannot be had: a plain HTML renderer for a screen, its
// fields, quick search, list, buttons and the panel values that it carries through the post.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    public class AComponent
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        /// <summary>The view statuses, comma separated, in which the field is editable; HIDDEN hides it.</summary>
        public string STATUS_CODE { get; set; }
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; }
        public int ROWSPAN { get; set; }
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }

        protected virtual string InputType { get { return "text"; } }

        /// <summary>The field, editable only where STATUS_CODE lists the view status (empty is VIEW).</summary>
        public virtual void Render(HtmlTextWriter writer, string viewStatus)
        {
            if (InputType == "hidden" || STATUS_CODE == "HIDDEN")
            {
                writer.Write(Html.Hidden(Name, Text));
                return;
            }
            bool editable = (STATUS_CODE ?? "").Split(',').Contains(viewStatus == "" ? "VIEW" : viewStatus);
            writer.Write("<div class=\"field\"><label for=\"" + Html.Attr(Name) + "\">" + Html.Text(Caption) + "</label> <input type=\"" + InputType
                + "\" id=\"" + Html.Attr(Name) + "\" name=\"" + Html.Attr(Name) + "\" value=\"" + Html.Attr(InputType == "checkbox" ? "YES" : Text) + "\""
                + (Length > 0 ? " maxlength=\"" + Length + "\"" : "") + (Compulsory ? " required=\"required\"" : "")
                + (InputType == "checkbox" && Text == "YES" ? " checked=\"checked\"" : "") + (editable ? "" : " readonly=\"readonly\"") + " /></div>");
        }
    }

    public class WebTextBox : AComponent
    {
        public string OnBlurEvents { get; set; }
    }

    public class WebDateBox : AComponent
    {
        protected override string InputType { get { return "date"; } }
    }

    public class WebCheckBox : AComponent
    {
        protected override string InputType { get { return "checkbox"; } }
    }

    public class WebFloatBox : AComponent
    {
        protected override string InputType { get { return "number"; } }
    }

    public class WebHideBox : AComponent
    {
        protected override string InputType { get { return "hidden"; } }
    }

    /// <summary>Read-only text with its caption.</summary>
    public class WebCaption : AComponent
    {
        public override void Render(HtmlTextWriter writer, string viewStatus)
        {
            writer.Write("<div class=\"caption\" id=\"" + Html.Attr(Name) + "\">" + Html.Text(Caption) + ": " + Html.Text(Text) + "</div>");
        }
    }

    public class XForm
    {
        public string UID_CODE { get; set; }
        public string DbName { get; set; }
        public List<AComponent> Objects = new List<AComponent>();
        public List<AComponent> AuthObjects = new List<AComponent>();
        public List<VContexts> Depends = new List<VContexts>();

        public void AddObject(AComponent component) { Objects.Add(component); }
        public void AuthObject(AComponent component) { AuthObjects.Add(component); }
        public void AddXDepend(List<VContexts> depends) { Depends.AddRange(depends); }
    }

    /// <summary>Values by (uid, name), which the window carries through the post.</summary>
    public class WebPanels
    {
        public VContexts Values = new VContexts();
        private Dictionary<string, VContexts> _Contexts = new Dictionary<string, VContexts>();

        public string this[string uid, string name]
        {
            get { return Values[uid + ":" + name]; }
            set { Values[uid + ":" + name] = value; }
        }

        /// <summary>A VContexts kept for this request only.</summary>
        public VContexts getVContexts(string uid, string name)
        {
            VContexts value;
            return _Contexts.TryGetValue(uid + ":" + name, out value) ? value : new VContexts();
        }

        public void setValue(string uid, string name, VContexts value) { _Contexts[uid + ":" + name] = value; }
    }

    /// <summary>The quick search's column choice; its Text is the chosen value, else the first option.</summary>
    public class WebOption
    {
        private string _Text;
        private List<string[]> _Options = new List<string[]>();

        public string Name { get; set; }
        public string STATUS_CODE { get; set; }
        public string VIEW_STATUS_CODE { get; set; }

        public void Add(string value, string caption) { _Options.Add(new string[] { value, caption }); }

        public string Text
        {
            get { return _Text ?? (_Options.Count > 0 ? _Options[0][0] : ""); }
            set { _Text = value; }
        }

        public void Render(HtmlTextWriter writer)
        {
            if (STATUS_CODE == "HIDDEN")
            {
                writer.Write(Html.Hidden(Name, Text));
                return;
            }
            writer.Write("<select name=\"" + Html.Attr(Name) + "\">");
            foreach (string[] option in _Options)
            {
                writer.Write("<option value=\"" + Html.Attr(option[0]) + "\"" + (option[0] == Text ? " selected=\"selected\"" : "") + ">" + Html.Text(option[1]) + "</option>");
            }
            writer.Write("</select>");
        }
    }

    /// <summary>The quick search: its text, posted as Txt_Quick_Lookup, its column option and its button.</summary>
    public class WebLookup
    {
        public const string TextName = "Txt_Quick_Lookup";

        public WebLookup() { Text = ""; }

        public string UGET_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public WebOption XWebOption { get; set; }
        public string Text { get; set; }

        public void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"lookup\">");
            if (XWebOption != null) XWebOption.Render(writer);
            writer.Write("<input type=\"text\" name=\"" + TextName + "\" value=\"" + Html.Attr(Text) + "\" /> " + Html.Button("Search", "RETRIEVE:LOOKUP", "VIEW", "") + "</div>");
        }
    }

    /// <summary>Buttons, each a caption, a ZZEventArgs and a ZZEventStatus.</summary>
    public class WebBTNS
    {
        public List<string[]> Buttons = new List<string[]>();

        public void Add(string caption, string eventArgs, string eventStatus) { Buttons.Add(new string[] { caption, eventArgs, eventStatus }); }

        public void Render(HtmlTextWriter writer)
        {
            foreach (string[] button in Buttons) writer.Write(Html.Button(button[0], button[1], button[2], ""));
        }
    }

    /// <summary>The list: a page of a ZZUSQL query's rows, each picking its record.</summary>
    public class WebCellsPanel
    {
        private List<string[]> _Clauses = new List<string[]>();
        private int _RowCount;

        public WebCellsPanel()
        {
            VIEW_STATUS = new VContexts();
            Wxf = new Wxf();
        }

        public VContexts VIEW_STATUS { get; set; }
        public string ZZMUKI_EDITION { get; set; }
        public string Name { get; set; }
        public string UID_CODE { get; set; }
        public string USQL_CODE { get; set; }
        public string STATUS_CODE { get; set; }
        public bool IsRender { get; set; }
        public string DbName { get; set; }
        public int PageSize { get; set; }
        public bool WxfLook_Up { get; set; }
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public string ZZEventArgs { get; set; }
        /// <summary>The PK_DATA of the row to mark.</summary>
        public string Pointer_Value { get; set; }
        public Wxf Wxf { get; private set; }

        /// <summary>Reads the posted page into VIEW_STATUS.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            VIEW_STATUS["PAGE"] = objHttpContext.Request[Name + "_PAGE"] ?? "";
        }

        private int Page { get { return Math.Max(1, VIEW_STATUS.getInteger("PAGE")); } }

        /// <summary>As ZZQLite's, applied when Process runs the query.</summary>
        public void AddXWhereClause(string mode, string columns, string value) { _Clauses.Add(new string[] { mode, columns, value }); }

        /// <summary>Runs the query and keeps the current page's rows, each with its PK_DATA.</summary>
        public void Process()
        {
            ZZSQLStatement statement = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE };
            statement.Process(USQL_CODE);
            ZZQLite query = statement.oZZQLite;
            foreach (string[] clause in _Clauses) query.AddXWhereClause(clause[0], clause[1], clause[2]);
            query.Make();

            Wxf = new Wxf();
            Wxf.XDeclareStart();
            ZZCOLUMN column = new ZZCOLUMN { Trans = Trans };
            List<bool> keys = new List<bool>();
            foreach (AttributeMapping mapping in query.AttributeMappings)
            {
                Wxf.XDeclare(mapping);
                column.getDefault(mapping.TableName, mapping.ColumnName);
                keys.Add(column.PK_COLUMN_BIT);
            }
            Wxf.XDeclareFinal();

            QueryRows rows = new QueryRows(Trans) { CommandText = query.SQLStatement };
            rows.Open();
            int first = (Page - 1) * PageSize;
            for (_RowCount = 0; !rows.EOF; _RowCount++, rows.MoveNext())
            {
                if (_RowCount < first || _RowCount >= first + PageSize) continue;
                Wxf.AddNew();
                string pkData = "";
                for (int i = 0; i < keys.Count; i++)
                {
                    AttributeMapping mapping = query.AttributeMappings[i];
                    Wxf[mapping.Name] = rows[i];
                    if (keys[i]) pkData += (pkData == "" ? "" : "|") + ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + rows[i]);
                }
                Wxf.PK_DATA = pkData;
                Wxf.Update();
            }
            rows.Close();
        }

        public void Render(HtmlTextWriter writer)
        {
            writer.Write("<table class=\"list\"><tr>");
            foreach (string name in Wxf.Columns) writer.Write("<th>" + Html.Text(name) + "</th>");
            writer.Write("</tr>");
            foreach (VContexts row in Wxf.Rows)
            {
                writer.Write("<tr" + (row["PK_DATA"] == Pointer_Value ? " class=\"current\"" : "") + " onclick=\"" + Html.Event("RETRIEVE:PICKUP", "VIEW", row["PK_DATA"]) + "\">");
                foreach (string name in Wxf.Columns) writer.Write("<td>" + Html.Text(row[name]) + "</td>");
                writer.Write("</tr>");
            }
            writer.Write("</table><div class=\"pages\">" + Html.Hidden(Name + "_PAGE", Page.ToString()));
            for (int page = 1; PageSize > 0 && (page - 1) * PageSize < _RowCount; page++)
            {
                writer.Write(" <a href=\"#\" onclick=\"var f=document.forms[0];f." + Html.Attr(Name) + "_PAGE.value='" + page + "';f.submit();return false\">" + page + "</a>");
            }
            writer.Write("</div>");
        }
    }

    /// <summary>One HTML page: a form that posts to the same address, carrying the status and panel values.</summary>
    public class Window
    {
        private static readonly string[] EventKeys = { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts", "IsPostBack" };
        private WebPanels _Panels = new WebPanels();
        private WebLookup _Lookup;
        private XForm _Form = new XForm();
        private WebCellsPanel _List;
        private WebBTNS _ToolBar = new WebBTNS();
        private string _Path = "";

        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string LOGON_LANG { get; set; }
        public string DbName { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public XStatus WindowsStatus { get; set; }
        public string UID_CODE { get; set; }
        public string Template { get; set; }
        public List<LogisticException> Exceptions { get; set; }

        public void AddPanels(WebPanels panels) { _Panels = panels; }
        public void AddLookUp(WebLookup lookup) { _Lookup = lookup; }
        public void AddWebForm(XForm form) { _Form = form; }
        public void AddWxfPanel(WebCellsPanel list) { _List = list; }
        public void AddToolBar(WebBTNS toolBar) { _ToolBar = toolBar; }

        /// <summary>Puts the posted values into the fields, the lookup, its option and the panels.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest request = objHttpContext.Request;
            _Path = request.Path;
            foreach (AComponent component in _Form.Objects)
            {
                if (request[component.Name] != null) component.Text = request[component.Name];
            }
            if (_Lookup != null && request[WebLookup.TextName] != null) _Lookup.Text = request[WebLookup.TextName];
            if (_Lookup != null && _Lookup.XWebOption != null && request[_Lookup.XWebOption.Name] != null) _Lookup.XWebOption.Text = request[_Lookup.XWebOption.Name];
            foreach (string key in request.QueryString.AllKeys.Concat(request.Form.AllKeys))
            {
                if (key != null && key.StartsWith(Html.PanelPrefix)) _Panels.Values[key.Substring(Html.PanelPrefix.Length)] = request[key];
            }
        }

        public void Render(HtmlTextWriter writer)
        {
            string viewStatus = VIEW_STATUS_CODE ?? "";
            writer.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>" + Html.Text(UID_CODE) + "</title><script>"
                + "function ev(a,s,o){var f=document.forms[0];f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o;f.submit();}"
                + "</script></head><body><form method=\"post\" action=\"" + Html.Attr(_Path) + "\">");
            if (WindowsStatus != null)
            {
                foreach (string key in WindowsStatus.Values.AllKeys.Where(key => !EventKeys.Contains(key))) writer.Write(Html.Hidden(key, WindowsStatus.Values[key]));
            }
            foreach (string key in EventKeys) writer.Write(Html.Hidden(key, key == "IsPostBack" ? "YES" : ""));
            foreach (string key in _Panels.Values.AllKeys) writer.Write(Html.Hidden(Html.PanelPrefix + key, _Panels.Values[key]));

            writer.Write("<div class=\"toolbar\">");
            if (viewStatus == "ADDNEW" || viewStatus == "UPDATE")
            {
                writer.Write(Html.Button("Save", viewStatus, "VIEW", "") + Html.Button("Cancel", "RETRIEVE:CANCEL", "VIEW", ""));
            }
            else if (_ToolBar != null)
            {
                _ToolBar.Render(writer);
            }
            writer.Write("</div><ul class=\"exceptions\">");
            foreach (LogisticException error in Exceptions ?? new List<LogisticException>())
            {
                writer.Write("<li>" + Html.Text(error.Name) + " " + Html.Text(error.Logistic) + " " + Html.Text(error.Refx) + "</li>");
            }
            writer.Write("</ul>");
            if (_Lookup != null) _Lookup.Render(writer);
            writer.Write("<div class=\"form\">");
            foreach (AComponent component in _Form.Objects.OrderBy(component => component.Index)) component.Render(writer, viewStatus);
            writer.Write("</div><div class=\"captions\">");
            foreach (AComponent component in _Form.AuthObjects) component.Render(writer, viewStatus);
            writer.Write("</div>");
            if (_List != null) _List.Render(writer);
            writer.Write("</form></body></html>");
        }
    }

    /// <summary>The HTML pieces that the renderer shares.</summary>
    public static class Html
    {
        public const string PanelPrefix = "ZZPanel:";

        public static string Attr(string value) { return HttpUtility.HtmlAttributeEncode(value ?? ""); }
        public static string Text(string value) { return HttpUtility.HtmlEncode(value ?? ""); }

        public static string Hidden(string name, string value)
        {
            return "<input type=\"hidden\" name=\"" + Attr(name) + "\" value=\"" + Attr(value) + "\" />";
        }

        /// <summary>The script that sets a button's event, status and options and posts the form.</summary>
        public static string Event(string eventArgs, string eventStatus, string eventOpts)
        {
            return Attr("ev('" + HttpUtility.JavaScriptStringEncode(eventArgs) + "','" + HttpUtility.JavaScriptStringEncode(eventStatus) + "','"
                + HttpUtility.JavaScriptStringEncode(eventOpts) + "')");
        }

        public static string Button(string caption, string eventArgs, string eventStatus, string eventOpts)
        {
            return "<button type=\"button\" onclick=\"" + Event(eventArgs, eventStatus, eventOpts) + "\">" + Text(caption) + "</button>";
        }
    }
}
