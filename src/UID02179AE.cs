/*
 * Holds one STAGETM row, its stage code and first name, together with status, security and audit
 * columns, as the object that UID02179AUI and its model pass back and forth. Only STAGE_CODE and
 * STAGE_NAME01 carry table mappings. The rest are plain values with non-null defaults. PK_DATA is
 * rebuilt from STAGE_CODE on every read. Exceptions collects business errors that callers check
 * before they commit.
 */
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Data;
using Ixlelin.Framework.System;
using Ixlelin.Framework.Util;
using Dot.StreamObject;
using System.Collections.Generic;
using System.Web;

namespace Ixlelin.UserPanel
{
    public class UID02179AE : EntityObject
    {

        private string _STAGE_CODE = "";
        private string _STAGE_NAME01 = "";

        #region Entity
        /// <summary>
        /// STAGE_CODE is the only value PK_DATA encodes, so it serves as this entity's key.
        /// </summary>
        [AttributeMapping(TableName = "STAGETM", ColumnName = "STAGE_CODE")]
        public string STAGE_CODE
        {
            get { return _STAGE_CODE; }
            set { this._STAGE_CODE = value; }
        }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "STAGE_NAME01")]
        public string STAGE_NAME01
        {
            get { return _STAGE_NAME01; }
            set { this._STAGE_NAME01 = value; }
        }
        #endregion

        /// <summary>
        /// Starts as an empty list, so callers can read Count without a null check. UID02179AUI
        /// commits only when Count is 0.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        #region Standard Column

        private string _DATA_ATVT_CODE = "";
        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { this._DATA_ATVT_CODE = value; }
        }

        /// <summary>
        /// Defaults to "Unproven". UID02179AUI.OnRetrieve adopts a retrieved entity only when this
        /// reads "Verified", so a new entity counts as not loaded unless something sets it.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { this._DATA_STATUS_CODE = value; }
        }


        private string _ATVT_CODE = "";
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { this._ATVT_CODE = value; }
        }



        private string _P_DATA = "";
        public string P_DATA
        {
            get { return _P_DATA; }
            set { this._P_DATA = value; }
        }

        /// <summary>
        /// Created up front, so Wxf is never null unless a caller assigns null.
        /// </summary>
        private Wxf _Wxf = new Wxf();
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { this._Wxf = value; }
        }

        /// <summary>
        /// Read-only and computed on every read, never stored. For STAGE_CODE "A1" it
        /// Base64-encodes the text "STAGE_CODE=A1". That is the same name=value form the PICKUP
        /// branch of UID02179AUI splits on '='.
        /// </summary>
        public string PK_DATA
        {
            get
            {
                return ZZGeneral.Base64Encoder("STAGE_CODE=" + this.STAGE_CODE);
            }
        }



        // Data Security
        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { this._USECURITY_CODE1 = value; }
        }

        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { this._USECURITY_CODE2 = value; }
        }

        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { this._USECURITY_CODE3 = value; }
        }

        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { this._USECURITY_CODE4 = value; }
        }

        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { this._USECURITY_CODE5 = value; }
        }

        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { this._USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// Starts at 50 rather than 0 when nothing assigns it.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { this._USECURITY_RIGHT = value; }
        }


        /// <summary>
        /// Audit dates are kept as strings and default to empty, not null.
        /// </summary>
        private string _UZADD_DATE = "";
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { this._UZADD_DATE = value; }
        }

        private string _UZADD_USER = "";
        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { this._UZADD_USER = value; }
        }

        private string _UZCHG_DATE = "";
        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { this._UZCHG_DATE = value; }
        }

        private string _UZCHG_USER = "";
        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { this._UZCHG_USER = value; }
        }
        #endregion
    }
}
