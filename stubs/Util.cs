// Stand-in for the Ixlelin framework, which cannot be had: settings, request values, tracing and the
// key splitter.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
    public static class ZZGeneral
    {
        private static string _DbName;

        /// <summary>The app setting DbName, read once: the SQLite file, from the application's folder when relative.</summary>
        public static string DbName()
        {
            if (_DbName == null) _DbName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DbName"]);
            return _DbName;
        }

        /// <summary>The current request's value, or "".</summary>
        public static string XRequest(string name)
        {
            HttpContext context = HttpContext.Current;
            return context == null ? "" : context.Request[name] ?? "";
        }

        public static string Base64Encoder(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }

    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string file, string text)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(file + ": " + text);
        }

        public static void Error(string file, string text) { Console.Error.WriteLine(file + ": " + text); }
        public static void Error(string file, Exception error) { Error(file, error.ToString()); }
    }

    /// <summary>Splits text on Separator, decodes each piece when DecodeBase64, and splits it once on Separatorb.</summary>
    public class Spliter
    {
        private string _Text;
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string text) { _Text = text ?? ""; }

        public char Separator { get; set; }
        public char Separatorb { get; set; }
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            foreach (string piece in _Text.Split(Separator))
            {
                if (piece == "") continue;
                string pair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(piece)) : piece;
                string[] parts = pair.Split(new char[] { Separatorb }, 2);
                _Values[parts[0]] = parts.Length > 1 ? parts[1] : "";
            }
        }

        public string this[string key]
        {
            get { return _Values.ContainsKey(key) ? _Values[key] : ""; }
        }
    }
}
