using System.Web;
using System.Web.UI;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The start of screen UID02179A, mapped to UID02179A.aspx in Web.config: each request gets its
    /// own screen action, which reads the request, runs its event and writes the page.
    /// </summary>
    public class UID02179AHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            UID02179AUI screen = new UID02179AUI();
            screen.OnInit(context);
            screen.Process();
            screen.Render(new HtmlTextWriter(context.Response.Output));
        }
    }
}
