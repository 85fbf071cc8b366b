// Stand-in for the Ixlelin framework, which cannot be had: the business layer's base class, its
// exception, event arguments and result grid.
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    public class BLogic
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }
    }

    public class LogisticException : Exception
    {
        public LogisticException(string name, string logistic, string refx) : base(name + " " + logistic + " " + refx)
        {
            Name = name;
            Logistic = logistic;
            Refx = refx;
        }

        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }
    }

    public class XEventArgs
    {
        public string UDEF_CODE { get; set; }
        public string Events { get; set; }
        public string STATUS_CODE { get; set; }
        public string Sender { get; set; }
        public int Top { get; set; }

        private VContexts _Data = new VContexts();
        public VContexts Data { get { return _Data; } }
    }

    /// <summary>A result grid: its declared columns, and its rows, each cell by column name plus PK_DATA.</summary>
    public class Wxf
    {
        public List<string> Columns = new List<string>();
        public List<VContexts> Rows = new List<VContexts>();
        private VContexts _Row;

        public string PK_DATA { get; set; }

        public void XDeclareStart() { Columns.Clear(); }
        public void XDeclare(AttributeMapping mapping) { Columns.Add(mapping.Name); }
        public void XDeclareFinal() { Rows.Clear(); }

        public void AddNew()
        {
            _Row = new VContexts();
            PK_DATA = "";
        }

        public object this[string name]
        {
            set { _Row[name] = Convert.ToString(value); }
        }

        public void Update()
        {
            _Row["PK_DATA"] = PK_DATA;
            Rows.Add(_Row);
        }
    }
}
