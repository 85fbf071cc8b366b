/*
 * Builds and renders a single-record maintenance screen for a stage record (code and name text
 * boxes) with a paged grid, a quick lookup and custom-defined fields. OnInit reads request state
 * from the XStatus store, creates one StreamContext and shares it with every helper, builds
 * panels, form controls, the lookup option list, ZZCDF-driven fields and permission-gated
 * captions, then registers them all on a Window. setValue copies posted control text into the
 * UID02179AE entity, and getValue copies entity values back into the controls. Render builds the
 * toolbars, writes the view codes back to the status store, applies any lookup filter to the grid,
 * then renders the window. OnInit must run before Render, because Trans, oXForm and the panels are
 * created there.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.IO;
using System.Web.UI;
using System.Collections.Generic;

using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    //æµç¨éè¿æ®µè®¾å®
    public class UID02179AV
    {
		/// <summary>
		/// ZFILE_NAME is the source name passed to ZZTrace, and IXLELIN_EDITION is handed to the
		/// grid panel as ZZMUKI_EDITION.
		/// </summary>
		private const string ZFILE_NAME = "UID02179AV";
		private const string IXLELIN_EDITION = "MIN";


        /// <summary>
        /// Record behind the form: setValue fills it, getValue reads it, and Render reads its
        /// DATA_STATUS_CODE and PK_DATA; the Entity property can replace it.
        /// </summary>
        private UID02179AE _UID02179AEntity = new UID02179AE ();
		        /// <summary>
		        /// Editable text boxes, configured in OnInit and added to oXForm with AddObject.
		        /// </summary>
		        private WebTextBox objSTAGETM_STAGE_CODE = new WebTextBox();//å¤æ®µä»£ç 
        private WebTextBox objSTAGETM_STAGE_NAME01 = new WebTextBox();//å¤æ®µåç§°
        /// <summary>
        /// Read-only captions; those from here to USTAGE_CODE are registered on the form only when
        /// the permission check in OnInit passes.
        /// </summary>
        private WebCaption objSTAGETM_USECURITY_CODE1 = new WebCaption();//æ®µæé 1
        private WebCaption objSTAGETM_USECURITY_CODE2 = new WebCaption();//æ®µæé 2
        private WebCaption objSTAGETM_USECURITY_CODE3 = new WebCaption();//æ®µæé 3
        private WebCaption objSTAGETM_USECURITY_CODE4 = new WebCaption();//æ®µæé 4
        private WebCaption objSTAGETM_USECURITY_CODE5 = new WebCaption();//æ®µæé 5
        private WebCaption objSTAGETM_USECURITY_CODE6 = new WebCaption();//æ®µæé 6
        private WebCaption objSTAGETM_UZADD_DATE = new WebCaption();//åå»ºæ¥æ
        private WebCaption objSTAGETM_UZADD_USER = new WebCaption();//åå»ºèº«ä»½
        private WebCaption objSTAGETM_UZCHG_DATE = new WebCaption();//æ´æ°æ¥æ
        private WebCaption objSTAGETM_UZCHG_USER = new WebCaption();//æ´æ°èº«ä»½
        private WebCaption objSTAGETM_USECURITY_RIGHT = new WebCaption();//ä½¿ç¨æéç¢ç¼
        private WebCaption objSTAGETM_USTAGE_CODE = new WebCaption();//æå¨æ®µè½
        /// <summary>
        /// Hidden box, added to the form whatever the permission result.
        /// </summary>
        private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();//å¯¼èªç®å½ä»£ç 
        private WebCaption objSTAGETM_XUID_CODE = new WebCaption();//æéèåä»£ç 
        /// <summary>
        /// Holds every custom-field control built in OnInit, in the order ZZCDFS returns them.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();

        private string _ATVT_CODE = "";
        /// <summary>
        /// Passed to the window in Render just before it renders.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        /// <summary>
        /// OnInit replaces this instance with the panels built by dbTab, so values set through
        /// ZZPanels before OnInit are lost.
        /// </summary>
        private WebPanels objWebPanels = new WebPanels();
        private XEventArgs objXEventArgs = new XEventArgs();
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// String-keyed state store, initialised from the HttpContext in OnInit; it supplies event
        /// and view values and receives them back in Render.
        /// </summary>
        private XStatus _STATUS_DATA = new XStatus();
        private WebLookup _WebLookup = new WebLookup();
        private WebOption _WebOption = new WebOption();
        private Window oWindow = new Window();
        private WebBTNS objWebBTNS = new WebBTNS();
        private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
 
        /// <summary>
        /// Screen code, reassigned to the same value at the start of OnInit.
        /// </summary>
        private string UID_CODE = "UID02179A";
        private string _DbName = "";
        /// <summary>
        /// Backs DATA_STATUS_CODE; the toolbars in Render use the entity's DATA_STATUS_CODE, not
        /// this field.
        /// </summary>
        private string _DATA_STATUS_CODE = "NONE"; //æ°æ®ç¶æ

        private string _LOGON_LANG = "";
        private string _ZZLiveBlock = "";
        private string _ZZEventOpts = "";

        private string _ZZVIEW_STATUS_CODE = "";
        private string _ZZVIEW_STAGEU_CODE = "";

        private string _ZZEventStatus = "";
        private string _ZZEventStage = "";
        private string _ZZEventArgs = "";
        private string _ZZLOGON_ID = "";

        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// Stays null until OnInit creates it.
        /// </summary>
        private XForm oXForm;

		/// <summary>
		/// Created in OnInit from DbName and shared by the converter, permission check, dbTab,
		/// window, helpers, toolbars and grid; null before OnInit.
		/// </summary>
		private StreamContext Trans;
        #region ä¸»æééæ°
        #region ç»å®
        /// <summary>
        /// Reads the stage code from its text box, but on a first request (IsPostBack empty) a
        /// non-empty lnk_STAGETM_STAGE_CODE request value replaces it. For example, a first load
        /// with lnk_STAGETM_STAGE_CODE=S01 and an empty box gives STAGE_CODE "S01".
        /// </summary>
        public void setValue()
        {
            _UID02179AEntity.STAGE_CODE = _Convert.ToString(objSTAGETM_STAGE_CODE.Text);
            // An empty IsPostBack value in the status store counts as a first request; any other
            // value skips the override.
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_STAGETM_STAGE_CODE") != "")
                {
                    _UID02179AEntity.STAGE_CODE = ZZGeneral.XRequest("lnk_STAGETM_STAGE_CODE");
                }
			}
                        // The name is taken from its text box in every case.
                        _UID02179AEntity.STAGE_NAME01 = _Convert.ToString(objSTAGETM_STAGE_NAME01.Text);
         }

         #endregion
         #region èµå¼
         /// <summary>
         /// Writes the entity's stage code into panel key XSTAGE_CODE, then copies every entity
         /// value into its control, including captions that may not be on the form.
         /// </summary>
         public void getValue()
         {
			objWebPanels["UID02179A", "XSTAGE_CODE"] = _Convert.ToString(_UID02179AEntity.STAGE_CODE);

                        objSTAGETM_STAGE_CODE.Text = _Convert.ToString(_UID02179AEntity.STAGE_CODE);
                        objSTAGETM_STAGE_NAME01.Text = _Convert.ToString(_UID02179AEntity.STAGE_NAME01);
                        objSTAGETM_USECURITY_CODE1.Text = _UID02179AEntity.USECURITY_CODE1;
                        objSTAGETM_USECURITY_CODE2.Text = _UID02179AEntity.USECURITY_CODE2;
                        objSTAGETM_USECURITY_CODE3.Text = _UID02179AEntity.USECURITY_CODE3;
                        objSTAGETM_USECURITY_CODE4.Text = _UID02179AEntity.USECURITY_CODE4;
                        objSTAGETM_USECURITY_CODE5.Text = _UID02179AEntity.USECURITY_CODE5;
                        objSTAGETM_USECURITY_CODE6.Text = _UID02179AEntity.USECURITY_CODE6;
                        // USECURITY_RIGHT is the only value here converted with ToString before
                        // display.
                        objSTAGETM_USECURITY_RIGHT.Text = _UID02179AEntity.USECURITY_RIGHT.ToString();
                        objSTAGETM_UZADD_DATE.Text = _UID02179AEntity.UZADD_DATE;
                        objSTAGETM_UZADD_USER.Text = _UID02179AEntity.UZADD_USER;
                        objSTAGETM_UZCHG_DATE.Text = _UID02179AEntity.UZCHG_DATE;
                        objSTAGETM_UZCHG_USER.Text = _UID02179AEntity.UZCHG_USER;

         }
         #endregion
         #endregion ä¸»æééæ°



        /// <summary>
        /// Order matters: DbName and the status store first, then Trans, then captions loaded
        /// before any Caption lookup, then controls, and finally the window's own OnInit once all
        /// parts are attached.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
			#region åå§åå¼
			UID_CODE = "UID02179A";
			// DbName must be set before the StreamContext and live-session manager below use it.
			DbName = ZZGeneral.DbName();
			_STATUS_DATA.OnInit(objHttpContext);
			// Records this screen's form and query codes in the status store.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02179A";

			//---ConstructValue
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];

			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			
            // Render writes both view codes back to the store under the same keys.
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			#endregion
			
			//å¯¹è±¡å±æ§åå§åéå§ç¹
			Trans = new StreamContext(DbName);

			// The live block read from the status store selects the session entry the logon values
			// come from.
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = DbName;
			// The logon id is later passed to AccessRight to decide whether the audit and security
			// captions appear.
			ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			// A language already in the status store wins; the session value is used only when
			// that is empty.
			if (LOGON_LANG == "")
			{
			 	LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			// The converter gets the live block and transaction before any ToString call in
			// getValue or setValue.
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;

			// dbTab.Create builds this screen's panels, which replace objWebPanels and are added
			// to the window.
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans =Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
        
            ZZSetting _ZZSetting=new ZZSetting ();
			_ZZSetting.Trans = Trans;

			
            // Captions must be loaded before the many Caption calls below.
            _Captions.LoadCaption();
			
            // ä»¥ä¸ä»£ç ä¸ºé»è®¤ä»£ç ,è¯·ä¿ç 


			//åå§åå¿«æ·ææç»ä»¶
            _WebOption.Name = "Txt_Quick_Field";
			// The quick-field option starts visible in VIEW status; when the ZZLOOKUP_ANY_COLUMN
			// setting is true (default "YES"), it gains an any-column entry and the control is
			// hidden.
			_WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";
			
			if (_ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES" ))
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN",  _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STATUS_CODE = "HIDDEN";
			}
			
// Each entry's value is a table.column name and its text is the caption; Render uses the chosen
// value to filter the grid.
_WebOption.Add("STAGETM.STAGE_CODE", _Captions.Caption(UID_CODE, "lbl_STAGE_CODE"));
_WebOption.Add("STAGETM.STAGE_NAME01", _Captions.Caption(UID_CODE, "lbl_STAGE_NAME01"));


			//åå§å web äº¤äºç»ä»¶
            _WebLookup.UGET_CODE = "QDD02179A";
            // The lookup is bound to the option list, so Render can read both texts as one search.
            _WebLookup.Trans = Trans;
            _WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;
            oWindow.AddLookUp(_WebLookup);

			//åå§åè¾å©çXç³»ç»
			XOption objXOption = new XOption();
			// XOption is configured with the screen code and transaction only.
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;
			
			// Dependencies are processed after all controls exist and then attached to the form.
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;

			// Custom fields are processed below, after the two fixed text boxes.
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;

			//åå§åæä½é¢æ¿
			 oXForm = new XForm();
			// Every control below is added to this form, and the form is added to the window.
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;

																
					//å¤æ®µä»£ç     --STAGE_CODE--102000
			objSTAGETM_STAGE_CODE.Name = "Txt_STAGETM_STAGE_CODE"; 
			// Stage code: up to 8 characters, STATUS_CODE "ADDNEW" only, whereas the name below
			// lists "ADDNEW,UPDATE".
			objSTAGETM_STAGE_CODE.OnBlurEvents = ""; 
			objSTAGETM_STAGE_CODE.Length = 8; 
			objSTAGETM_STAGE_CODE.Height = 0; 
			objSTAGETM_STAGE_CODE.Decimal_Point = 0; 
			objSTAGETM_STAGE_CODE.STATUS_CODE = "ADDNEW"; 
			objSTAGETM_STAGE_CODE.Compulsory = false; 
			objSTAGETM_STAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_STAGE_CODE"); 
		        objSTAGETM_STAGE_CODE.COLSPAN = 1;
			    objSTAGETM_STAGE_CODE.ROWSPAN = 1; 
			objSTAGETM_STAGE_CODE.Index = 102000; 
			objSTAGETM_STAGE_CODE.NEW_LINE = true; 
			objSTAGETM_STAGE_CODE.NEW_CELL = true; 
			objSTAGETM_STAGE_CODE.LINE_REVEAL = false; 
						oXForm.AddObject(objSTAGETM_STAGE_CODE);
				
								
					//å¤æ®µåç§°    --STAGE_NAME01--103000
			objSTAGETM_STAGE_NAME01.Name = "Txt_STAGETM_STAGE_NAME01"; 
			// Stage name: up to 40 characters, with the same layout flags as the code.
			objSTAGETM_STAGE_NAME01.OnBlurEvents = ""; 
			objSTAGETM_STAGE_NAME01.Length = 40; 
			objSTAGETM_STAGE_NAME01.Height = 0; 
			objSTAGETM_STAGE_NAME01.Decimal_Point = 0; 
			objSTAGETM_STAGE_NAME01.STATUS_CODE = "ADDNEW,UPDATE"; 
			objSTAGETM_STAGE_NAME01.Compulsory = false; 
			objSTAGETM_STAGE_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_STAGE_NAME01"); 
		        objSTAGETM_STAGE_NAME01.COLSPAN = 1;
			    objSTAGETM_STAGE_NAME01.ROWSPAN = 1; 
			objSTAGETM_STAGE_NAME01.Index = 103000; 
			objSTAGETM_STAGE_NAME01.NEW_LINE = true; 
			objSTAGETM_STAGE_NAME01.NEW_CELL = true; 
			objSTAGETM_STAGE_NAME01.LINE_REVEAL = false; 
						oXForm.AddObject(objSTAGETM_STAGE_NAME01);
				
					//åå§åä¸ç¹æ§è®¾è®¡ ---- BEGINXCDF ---åå§åç¹æ§èµå¼
			objZZCDF.Process();
			foreach(VContexts objVContext in objZZCDF.ZZCDFS)
			{
				AComponent objAComponent;
				if (objVContext.getValue("CDF_TP_CODE") =="D") 
				{
				    objAComponent = new WebDateBox();
                }
				else if(objVContext.getValue("CDF_TP_CODE") =="L")
				{
               		objAComponent = new WebCheckBox();
				}
				else if (objVContext.getValue("CDF_TP_CODE") =="N")
				{
                    objAComponent = new WebFloatBox();
                }
                else
				{
                    objAComponent = new WebTextBox();
                }
               
				// The name is "Txt_CDF_" plus CDF_CODE, so CDF_CODE "COLOR" gives "Txt_CDF_COLOR";
				// length, decimals and status come from the row.
				objAComponent.Name = "Txt_CDF_" + objVContext.getValue("CDF_CODE");
				objAComponent.Length = objVContext.getInteger("CDF_LENGTH"); 
				objAComponent.Height = 1; 
				objAComponent.Decimal_Point = objVContext.getInteger("DECIMAL_POINT"); 
				objAComponent.STATUS_CODE = objVContext.getValue("STATUS_CODE"); 
				// Required exactly when the row says the column is not nullable.
				objAComponent.Compulsory = !objVContext.getBoolean("COLUMN_NULLABLE"); 
                // Uses the translated caption for LABEL_ID when one is given, else the row's
                // CDF_NAME01 text.
                if (objVContext.getValue("LABEL_ID") != "")
                {
				    objAComponent.Caption = _Captions.Caption(UID_CODE, objVContext.getValue("LABEL_ID"));
                }
                else
                {
                    objAComponent.Caption = objVContext.getValue("CDF_NAME01");
                }
                objAComponent.COLSPAN = 1;
                objAComponent.ROWSPAN = 1;
				// Position comes from the row's ORDINAL rather than a fixed index.
				objAComponent.Index = objVContext.getInteger("ORDINAL"); 
				objAComponent.NEW_LINE = true; 
				objAComponent.NEW_CELL = true; 
				objAComponent.LINE_REVEAL = false; 
				_ZZCDFElect.Add(objAComponent);
                oXForm.AddObject(objAComponent);
					
			}
			//åå§åä¸ç¹æ§è®¾è®¡ ---- ENDXCDF ---åå§åç¹æ§èµå¼
				 
if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE")) 
{
		
								
					//æ®µæé 1     --SECURITY_CODE1--107000
			 	 
                objSTAGETM_USECURITY_CODE1.NEW_LINE = true;
        		// These captions go through AuthObject only when AccessRight grants SECURITY_CODE
        		// for this screen and logon id; when it is denied they are not added to the form,
        		// though getValue still sets their text.
        		objSTAGETM_USECURITY_CODE1.Name = "Txt_STAGETM_USECURITY_CODE1"; 
			    objSTAGETM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1"); 
                oXForm.AuthObject(objSTAGETM_USECURITY_CODE1);
            
				
								
					//æ®µæé 2     --SECURITY_CODE2--108000
			 	 
        		objSTAGETM_USECURITY_CODE2.Name = "Txt_STAGETM_USECURITY_CODE2"; 
			    objSTAGETM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2"); 
                oXForm.AuthObject(objSTAGETM_USECURITY_CODE2);
            
				
								
					//æ®µæé 3     --SECURITY_CODE3--109000
			 	 
                objSTAGETM_USECURITY_CODE3.NEW_LINE = true;
        		objSTAGETM_USECURITY_CODE3.Name = "Txt_STAGETM_USECURITY_CODE3"; 
			    objSTAGETM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3"); 
                oXForm.AuthObject(objSTAGETM_USECURITY_CODE3);
            
				
								
					//æ®µæé 4     --SECURITY_CODE4--110000
			 	 
        		objSTAGETM_USECURITY_CODE4.Name = "Txt_STAGETM_USECURITY_CODE4"; 
			    objSTAGETM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4"); 
                oXForm.AuthObject(objSTAGETM_USECURITY_CODE4);
            
				
								
					//æ®µæé 5     --SECURITY_CODE5--111000
			 	 
                objSTAGETM_USECURITY_CODE5.NEW_LINE = true;
        		objSTAGETM_USECURITY_CODE5.Name = "Txt_STAGETM_USECURITY_CODE5"; 
			    objSTAGETM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5"); 
                oXForm.AuthObject(objSTAGETM_USECURITY_CODE5);
            
				
								
					//æ®µæé 6     --SECURITY_CODE6--112000
			 	 
        		objSTAGETM_USECURITY_CODE6.Name = "Txt_STAGETM_USECURITY_CODE6"; 
			    objSTAGETM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6"); 
                oXForm.AuthObject(objSTAGETM_USECURITY_CODE6);
            
				
								
					//ä½¿ç¨æéç¢ç¼ --SECURITY_RIGHT--117000
			 	 
                objSTAGETM_USECURITY_RIGHT.NEW_LINE = true;
        		objSTAGETM_USECURITY_RIGHT.Name = "Txt_STAGETM_USECURITY_RIGHT"; 
			    objSTAGETM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT"); 
                oXForm.AuthObject(objSTAGETM_USECURITY_RIGHT);
            
				
								
					//æå¨æ®µè½    --USTAGE_CODE--90001
			 	 
                objSTAGETM_USTAGE_CODE.NEW_LINE = false;
        		// Its text is set in Render from ZZVIEW_STAGEU_CODE, not from the entity.
        		objSTAGETM_USTAGE_CODE.Name = "Txt_STAGETM_USTAGE_CODE"; 
			    objSTAGETM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE"); 
                oXForm.AuthObject(objSTAGETM_USTAGE_CODE);
            
				
								
					//åå»ºæ¥æ    --UZADD_DATE--90002
			 	 
                objSTAGETM_UZADD_DATE.NEW_LINE = true;
        		objSTAGETM_UZADD_DATE.Name = "Txt_STAGETM_UZADD_DATE"; 
			    objSTAGETM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE"); 
                oXForm.AuthObject(objSTAGETM_UZADD_DATE);
            
				
								
					//åå»ºèº«ä»½    --UZADD_USER--90003
			 	 
        		objSTAGETM_UZADD_USER.Name = "Txt_STAGETM_UZADD_USER"; 
			    objSTAGETM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER"); 
                oXForm.AuthObject(objSTAGETM_UZADD_USER);
            
				
								
					//æ´æ°æ¥æ    --UZCHG_DATE--90005
			 	 
                objSTAGETM_UZCHG_DATE.NEW_LINE = true;
        		objSTAGETM_UZCHG_DATE.Name = "Txt_STAGETM_UZCHG_DATE"; 
			    objSTAGETM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE"); 
                oXForm.AuthObject(objSTAGETM_UZCHG_DATE);
            
				
								
					//æ´æ°èº«ä»½    --UZCHG_USER--90006
			 	 
        		objSTAGETM_UZCHG_USER.Name = "Txt_STAGETM_UZCHG_USER"; 
			    objSTAGETM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER"); 
                oXForm.AuthObject(objSTAGETM_UZCHG_USER);
            
			}				
					//å¯¼èªç®å½ä»£ç     --XUICODE--102002
			 	 
        		objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE"; 
			    // Added with AddObject and STATUS_CODE "HIDDEN" outside the permission check, so
			    // it is on the form for every user.
			    objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE"); 
    			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			    objDATA_VFS_UXDIR_CODE.NEW_LINE = true; 
			objDATA_VFS_UXDIR_CODE.Index = 102002; 
			    objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
		    oXForm.AddObject(objDATA_VFS_UXDIR_CODE);

					//æéèåä»£ç     --XUID_CODE--75017
			 	 
                objSTAGETM_XUID_CODE.NEW_LINE = true;
        		objSTAGETM_XUID_CODE.Name = "Txt_STAGETM_XUID_CODE"; 
			    objSTAGETM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE"); 
			    // Outside the permission check, with its text fixed to the screen code.
			    objSTAGETM_XUID_CODE.Text = "UID02179A";
                oXForm.AuthObject(objSTAGETM_XUID_CODE);
            
			    _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			// ä»¥ä¸ä»£ç ä¸ºé»è®¤ä»£ç ,è¯·ä¿ç 
			objXDepend.Process();
			// Dependencies are attached after every control has been added to the form.
			oXForm.AddXDepend(objXDepend.Depends);
			

			// The form is added only once all controls and dependencies are attached.
			oWindow.AddWebForm(oXForm);

			//åå§åå·¥å·æ 
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			// Grid panel in VIEW status with 15 rows a page, running query QID02179A, the same
			// code stored as ZZUSQL_CODE.
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID02179A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender=true;
			_WebCellsPanel.DbName=DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;

			// USQL_CODE was set just above, so the grid panel is added to the window here.
			if (_WebCellsPanel.USQL_CODE != "" )
			{
			    oWindow.AddWxfPanel(_WebCellsPanel);
			}
			oWindow.DbName=DbName;
			// The window's OnInit runs last, after the panels, lookup, form and grid have been
			// attached.
			oWindow.OnInit(objHttpContext);
        }

        /// <summary>
        /// Must run after OnInit, since the toolbar, grid, form and window all rely on the Trans
        /// and objects created there.
        /// </summary>
        public void Render(System.Web.UI.HtmlTextWriter objTextWriter)
        {
            // Publishes the grid's view status and the current stage code into this screen's
            // panels.
            objWebPanels.setValue("UID02179A", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02179A", "stage"] = ZZVIEW_STAGEU_CODE;

             

 			//æä»¶æ¡åè®¾å®
			dbToolbar objdbToolbar = new dbToolbar();
			// BASIC toolbar buttons, chosen by the entity's data status; its XWebBTNS becomes the
			// window toolbar.
			objdbToolbar.BTNS_CODE = "BASIC;";
            objdbToolbar.UID_CODE = UID_CODE;
			objdbToolbar.Trans = Trans;
            objdbToolbar.DATA_STATUS_CODE = _UID02179AEntity.DATA_STATUS_CODE;
			objdbToolbar.Process();
			objWebBTNS = objdbToolbar.XWebBTNS;	

            //UID_CODE_BTNS
			ZZBTNS objUID_CODE_BTNS = new ZZBTNS();
			// Function-class buttons for this screen, processed against the same data status.
			objUID_CODE_BTNS.BTNS_CODE = "UID02179A_FUNS;Basic_VFS";
            objUID_CODE_BTNS.UID_CODE = UID_CODE;
			objUID_CODE_BTNS.BTN_CLASS_CODE = "FUNS";
			objUID_CODE_BTNS.Trans = Trans;
            objUID_CODE_BTNS.DATA_STATUS_CODE = _UID02179AEntity.DATA_STATUS_CODE;
			objUID_CODE_BTNS.Process();
			if (objUID_CODE_BTNS.BTNS != null)
			{
			}

			//å¯¼åºæå°æéª;
			ZZBTNS objUID_CODE_PPNS = new ZZBTNS();
			// Print-class buttons, which also receive the current view stage.
			objUID_CODE_PPNS.BTNS_CODE = "ADVANCE;UID02179A";
            objUID_CODE_PPNS.UID_CODE = UID_CODE;
			objUID_CODE_PPNS.BTN_CLASS_CODE = "PRINT";
            objUID_CODE_PPNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objUID_CODE_PPNS.Trans = Trans;
            objUID_CODE_PPNS.DATA_STATUS_CODE = _UID02179AEntity.DATA_STATUS_CODE;
			objUID_CODE_PPNS.Process();
			if (objUID_CODE_PPNS.BTNS != null)
			{
			}

			// Only the BASIC toolbar's buttons are added to the window here.
			oWindow.AddToolBar(objWebBTNS);
			

		            // Shows the current view stage in the stage caption.
		            objSTAGETM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;



            //--DISPLAY_STATUS_CODEåè®¾ç½®ï¼å¤ç©ºå¼ä¸ºåå§å¼VIEW,ä¸ä»¥ä¸
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            // Writes the view codes back to the status store, and then hands the same codes to the
            // window.
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

			//ä»¥ä¸ä¸ºäº¤äºå·¥å·æ 
			_WebCellsPanel.Trans = Trans;
            // The grid takes the same view codes and event arguments read in OnInit.
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;

            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
            // The entity's key marks the current record in the grid.
            _WebCellsPanel.Pointer_Value = _UID02179AEntity.PK_DATA;

			// A filter is added only when both the option and lookup texts are non-empty.
			if (_WebCellsPanel.USQL_CODE != "")
			{
				if (_WebOption.Text !="" && _WebLookup.Text !="" )
				{
					// With option "STAGETM.STAGE_NAME01" and lookup "Pack", the last branch adds
					// clause ("", "STAGETM.STAGE_NAME01", "Pack").
					string anyColumns ="";
                    // anyColumns is a semicolon-led column list, here
                    // ";STAGETM.STAGE_CODE;STAGETM.STAGE_NAME01", and is searched when the "any
                    // column" option is chosen.
                    anyColumns += ";STAGETM.STAGE_CODE";
                    anyColumns += ";STAGETM.STAGE_NAME01";
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx"+_WebOption.Text);
					// An option text containing ";" is taken as a column list itself; exactly
					// "ZZLOOKUP_ANY_COLUMN" uses anyColumns; anything else is one column.
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else if (_WebOption.Text=="ZZLOOKUP_ANY_COLUMN" )
					{
			                _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", anyColumns, _WebLookup.Text);
					}
					else
					{
				         _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
					}
				}
			}
			// The grid runs after any filter has been added, so the filter applies to this render.
			_WebCellsPanel.Process();

			
			
			// The window receives the status store, transaction and collected exceptions, then
			// renders everything to the writer.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE ="UID02179A";
			oWindow.Template = "";
			oWindow.Trans =Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
        }

        #region æ¹æ³åå
        //çæä»¶UIèµå¼
        public UID02179AE Entity
        {
            // Replacing the entity changes what getValue shows and what Render uses for data
            // status and key.
            get { return _UID02179AEntity; }
            set { _UID02179AEntity = value; }
        }
        //ç»ä»¶ä»£ç 
        public string ZZLookup
        {
            get
            {
                // Reads and writes the lookup control's text, which Render uses as the search
                // value.
                return _WebLookup.Text;
            }
            set
            {
                _WebLookup.Text = value;
            }
        }
        //ç»ä»¶ä»£ç 
        public string ZZWebOption
        {
            get
            {
                // Reads and writes the option control's text, which Render uses to pick the search
                // columns.
                return _WebOption.Text;
            }
            set
            {
                _WebOption.Text = value;
            }
        }

        // èªå¨çæ
        public WebPanels ZZPanels
        {
            // Reads and writes the panel set; OnInit replaces it.
            get { return objWebPanels; }
            set { objWebPanels = value; }
        }

        // èªå¨çæ
        public string DbName
        {
            // OnInit overwrites this with ZZGeneral.DbName().
            get { return _DbName; }
            set { _DbName = value; }
        }
        // èªå¨çæ
        public string ZZLiveBlock
        {
            // OnInit overwrites this from the status store's ZZLiveBlock entry.
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        // èªå¨çæ
        public string ZZLOGON_ID
        {
            // OnInit overwrites this from the live session's LOGON_ID value.
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }
        // èªå¨çæ
        public string ZZEventOpts
        {
            get { return _ZZEventOpts; }
            set { _ZZEventOpts = value; }
        }

        // èªå¨çæ
        public string ZZVIEW_STATUS_CODE
        {
            // Loaded from the status store in OnInit; a value set before Render is what Render
            // stores back and passes on.
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }
        // èªå¨çæ
        public string ZZVIEW_STAGEU_CODE
        {
            // Loaded in OnInit; Render passes it to the panels, stage caption, print buttons,
            // window and grid.
            get { return _ZZVIEW_STAGEU_CODE; }
            set { _ZZVIEW_STAGEU_CODE = value; }
        }
        // èªå¨çæ
        public string ZZEventStatus
        {
            get { return _ZZEventStatus; }
            set { _ZZEventStatus = value; }
        }
        // èªå¨çæ
        public string ZZEventStage
        {
            get { return _ZZEventStage; }
            set { _ZZEventStage = value; }
        }
        // èªå¨çæ
        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }

        // èªå¨çæ
        public string LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }
        // èªå¨çæ
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        public string DATA_STATUS_CODE
        {
            // Separate from the entity's DATA_STATUS_CODE, which is what the toolbars use.
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        #endregion
    }

}
