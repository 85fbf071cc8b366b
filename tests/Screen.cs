using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Ixlelin.UserPanel;

/// <summary>Requests to the start handler as a browser makes them, and what the page shows.</summary>
public static class Screen
{
    /// <summary>The page for a request with these name=value pairs, through the start handler.</summary>
    public static string Page(params string[] pairs)
    {
        string query = string.Join("&", pairs.Select(pair => pair.Split(new[] { '=' }, 2)).Select(p => HttpUtility.UrlEncode(p[0]) + "=" + HttpUtility.UrlEncode(p[1])));
        var writer = new StringWriter();
        var context = new HttpContext(new HttpRequest("", "http://localhost/UID02179A.aspx", query), new HttpResponse(writer));
        HttpContext.Current = context;
        new UID02179AHandler().ProcessRequest(context);
        return writer.ToString();
    }

    /// <summary>The page's inputs (or only its hidden ones) as a browser posts them back, with these pairs in their place.</summary>
    public static string[] Post(string html, bool hiddenOnly, params string[] pairs)
    {
        var values = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input type=\"(\\w+)\"( id=\"[^\"]*\")? name=\"([^\"]*)\" value=\"([^\"]*)\""))
        {
            if (!hiddenOnly || m.Groups[1].Value == "hidden") values[Decode(m.Groups[3].Value)] = Decode(m.Groups[4].Value);
        }
        foreach (string pair in pairs) values[pair.Substring(0, pair.IndexOf('='))] = pair.Substring(pair.IndexOf('=') + 1);
        return values.Select(v => v.Key + "=" + v.Value).ToArray();
    }

    /// <summary>The value of the named input, or null when the page has none.</summary>
    public static string Value(string html, string name)
    {
        Match m = Regex.Match(html, "name=\"" + Regex.Escape(name) + "\" value=\"([^\"]*)\"");
        return m.Success ? Decode(m.Groups[1].Value) : null;
    }

    /// <summary>Whether the named input may be typed in.</summary>
    public static bool Editable(string html, string name)
    {
        return Regex.IsMatch(html, "name=\"" + Regex.Escape(name) + "\" value=\"[^\"]*\"( maxlength=\"\\d+\")?( required=\"required\")? />");
    }

    /// <summary>The list's rows, each "code" ("*code" for the marked row) and its PK_DATA.</summary>
    public static List<string[]> Rows(string html)
    {
        return Regex.Matches(html, "<tr( class=\"current\")? onclick=\"[^\"]*PICKUP[^\"]*&#39;([^&]*)&#39;\\)\"><td>([^<]*)</td>").Cast<Match>()
            .Select(m => new[] { (m.Groups[1].Success ? "*" : "") + m.Groups[3].Value, m.Groups[2].Value }).ToList();
    }

    static string Decode(string value) { return HttpUtility.HtmlDecode(value); }
}
