// Stand-in for the Ixlelin framework, which cannot be had: the screen action's base class, which sends
// a request's event to its handler.
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.System
{
    public class BaseAction
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        /// <summary>The request's event, written ACTION or ACTION:CODE.</summary>
        public string ZZEventArgs { get; set; }
        public string ZZVIEW_STATUS_CODE { get; set; }

        public virtual void OnInit(HttpContext objHttpContext) { }
        public virtual void Render(HtmlTextWriter objTextWriter) { }
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnDefault() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

        public virtual void Process()
        {
            string[] parts = (ZZEventArgs ?? "").Split(new char[] { ':' }, 2);
            string code = parts.Length > 1 ? parts[1] : "";
            switch (parts[0])
            {
                case "":
                    OnRetrieve("");
                    break;
                case "RETRIEVE":
                    OnRetrieve(code);
                    break;
                case "ADDNEW":
                    OnAddNew();
                    break;
                case "UPDATE":
                    OnUpdate();
                    break;
                case "DELETE":
                    OnDelete();
                    break;
                case "DEFAULT":
                    OnDefault();
                    break;
                default:
                    OnUserDef(parts[0], code);
                    break;
            }
        }
    }
}
