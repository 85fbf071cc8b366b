// Stand-in for the Ixlelin framework, which cannot be had: the screen's status data, the sign-in
// stand-in's live blocks, captions, custom fields, tabs and buttons, read from SQLite.
using System.Collections.Generic;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Data;
using Ixlelin.Framework.UI;

namespace Ixlelin.Framework
{
    /// <summary>A screen's status data: what was set on it, else the request's value, else "".</summary>
    public class XStatus
    {
        private HttpRequest _Request;

        /// <summary>Every key read or set, which the window carries through the post.</summary>
        public VContexts Values = new VContexts();

        public void OnInit(HttpContext objHttpContext) { _Request = objHttpContext.Request; }

        public string this[string key]
        {
            get
            {
                if (Values.Get(key) == null) Values[key] = (_Request == null ? null : _Request[key]) ?? "";
                return Values[key];
            }
            set { Values[key] = value; }
        }
    }

    /// <summary>The sign-in stand-in: a live block is a logged-on session, a row of ZZLIVE.</summary>
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance() { return _Instance; }

        public string DbName { get; set; }

        /// <summary>The live block's LOGON_ID and LOGON_LANG; empty for an unknown block.</summary>
        public VContexts this[string liveBlock]
        {
            get
            {
                List<VContexts> rows = SqliteHelper.Rows(DbName, "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE ZZLIVE_BLOCK = @p0", liveBlock);
                return rows.Count > 0 ? rows[0] : new VContexts();
            }
        }
    }

    public class ZZCaptions
    {
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();

        public string DbName { get; set; }

        public void LoadCaption()
        {
            foreach (VContexts row in SqliteHelper.Rows(DbName, "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
            {
                _Captions[row["UID_CODE"] + "|" + row["LABEL_ID"]] = row["CAPTION"];
            }
        }

        /// <summary>The caption of the label, else the label id itself.</summary>
        public string Caption(string uid, string labelId)
        {
            string caption;
            return _Captions.TryGetValue(uid + "|" + labelId, out caption) ? caption : labelId;
        }
    }

    public class XOption
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
    }

    /// <summary>Dependencies between fields: none are defined, so Depends is empty.</summary>
    public class XDepend
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> Depends { get; private set; }

        public void Process() { Depends = new List<VContexts>(); }
    }

    /// <summary>The screen's custom fields: a row of ZZCDF each, by ORDINAL.</summary>
    public class ZZCDF
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; private set; }

        public void Process()
        {
            ZZCDFS = Trans.Rows("SELECT CDF_CODE, CDF_NAME01, CDF_TP_CODE, CDF_LENGTH, DECIMAL_POINT, STATUS_CODE, COLUMN_NULLABLE, LABEL_ID, ORDINAL"
                + " FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>The screen's tabs: none are defined, so its panels start empty.</summary>
    public class dbTab
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; private set; }

        public void Create() { Panels = new WebPanels(); }
    }

    /// <summary>The record toolbar: browse and add, and for a Verified record edit and delete.</summary>
    public class dbToolbar
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public WebBTNS XWebBTNS { get; private set; }

        public void Process()
        {
            XWebBTNS = new WebBTNS();
            XWebBTNS.Add("First", "RETRIEVE:FIRST", "VIEW");
            XWebBTNS.Add("Prev", "RETRIEVE:PREV", "VIEW");
            XWebBTNS.Add("Next", "RETRIEVE:NEXT", "VIEW");
            XWebBTNS.Add("Last", "RETRIEVE:LAST", "VIEW");
            XWebBTNS.Add("Add", "DEFAULT", "ADDNEW");
            if (DATA_STATUS_CODE != "Verified") return;
            XWebBTNS.Add("Edit", "RETRIEVE", "UPDATE");
            XWebBTNS.Add("Delete", "DELETE", "VIEW");
        }
    }

    /// <summary>Function and print buttons: none are defined, so BTNS stays null.</summary>
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string BTN_CLASS_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public WebBTNS BTNS { get; private set; }

        public void Process() { BTNS = null; }
    }
}
