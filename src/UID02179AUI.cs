/*
 * Runs the page action for a STAGETM stage record. OnInit loads the view from the HTTP request and
 * copies DbName, event arguments and status onto the action. It must run first, because Process
 * opens its StreamContext from that DbName. Process opens a writable transaction, hands it to the
 * model and calls base.Process. Each handler passes the view's entity to the model, commits only
 * when the returned entity has no exceptions, and then copies the entity and view status codes
 * back. The exceptions always reach the view. Render asks the view for its values, then writes the
 * HTML.
 */
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Data;
using Ixlelin.Framework.System;
using Ixlelin.Framework.Util;
using Dot.StreamObject;
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Ixlelin.UserPanel
{
    public class UID02179AUI : BaseAction
    {
        /// <summary>
        /// Used only as the tag on ZZTrace messages.
        /// </summary>
        private const string ZFILE_NAME = "UID02179AC";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// One instance is shared by OnRetrieve and OnUserDef. It carries the defined code, action
        /// and lookup data to the model.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();

        /// <summary>
        /// The model has no transaction of its own until Process assigns Trans.
        /// </summary>
        private UID02179AM _UID02179AM = new UID02179AM();
        private Ixlelin.Framework.UI.WebLookup objWebLookup = new Ixlelin.Framework.UI.WebLookup();
        private Ixlelin.Framework.UI.WebOption objWebOption = new Ixlelin.Framework.UI.WebOption();
        /// <summary>
        /// Only its VIEW_STATUS is set, in the ACTIVETAB branch of OnRetrieve.
        /// </summary>
        private Ixlelin.Framework.UI.WebCellsPanel oWebWxfPanel = new Ixlelin.Framework.UI.WebCellsPanel();

        private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
        private UID02179AV _UID02179AV = new UID02179AV();

        public UID02179AUI()
        {
        }

        /// <summary>
        /// The defined code chooses how the key is found. LOOKUP sends lookup text and columns,
        /// PICKUP reads STAGE_CODE from the event options, and ACTIVETAB restores saved panel
        /// state. Any other code, such as "NEXT" from OnDelete, leaves the view entity as it is and
        /// only passes the code in UDEF_CODE.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            //*********DataBind*********//
            UID02179AE viewEntity = _UID02179AV.Entity;
            if (cDefined_Code == "LOOKUP")
            {
                // An empty option falls through to the default lookup on STAGE_CODE below.
                if (_UID02179AV.ZZWebOption != "")
                {
                    // A specific column name is passed through unchanged.
                    if (_UID02179AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02179AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02179AV.ZZWebOption;

                        // Saved under panel "UID02179A" so the ACTIVETAB branch can read them
                        // back.
                        _UID02179AV.ZZPanels["UID02179A", "lookup"] = _UID02179AV.ZZLookup;
                        _UID02179AV.ZZPanels["UID02179A", "column"] = _UID02179AV.ZZWebOption;
                    }
                    else
                    {
                        // Builds ";STAGETM.STAGE_CODE;STAGETM.STAGE_NAME01", with a leading
                        // separator. The panel stores the marker "ZZLOOKUP_ANY_COLUMN" instead of
                        // this list, so a restore gets the option value back, not the expanded
                        // list.
                        string cWebOptions = "";
                        cWebOptions += ";STAGETM.STAGE_CODE";
                        cWebOptions += ";STAGETM.STAGE_NAME01";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02179AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cWebOptions;

                        _UID02179AV.ZZPanels["UID02179A", "lookup"] = _UID02179AV.ZZLookup;
                        _UID02179AV.ZZPanels["UID02179A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02179AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "STAGE_CODE";

                    _UID02179AV.ZZPanels["UID02179A", "lookup"] = _UID02179AV.ZZLookup;
                    _UID02179AV.ZZPanels["UID02179A", "column"] = "STAGE_CODE";
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // Splits the event options into pairs on '|' and '=' with Base64 decoding on. Only
                // the STAGE_CODE pair is read; any other pairs are ignored.
                Spliter zSpliter = new Spliter(_UID02179AV.ZZEventOpts); zSpliter.Separator = '|'; zSpliter.Separatorb = '='; zSpliter.DecodeBase64 = true; zSpliter.Split();
                viewEntity.STAGE_CODE = zSpliter["STAGE_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup text, column and stage saved in the panel so the tab reopens
                // on the same record.
                _UID02179AV.ZZLookup = _UID02179AV.ZZPanels["UID02179A", "lookup"];
                _UID02179AV.ZZWebOption = _UID02179AV.ZZPanels["UID02179A", "column"];
                _UID02179AV.ZZEventStage = _UID02179AV.ZZPanels["UID02179A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02179AV.ZZPanels.getVContexts("UID02179A", "view_status");

                viewEntity.STAGE_CODE = _UID02179AV.ZZPanels["UID02179A", "XSTAGE_CODE"];
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

            // The model works on the view's entity as the branch above left it.
            UID02179AE entity = _UID02179AM.Retrieves(_XEventArgs, viewEntity);


            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + entity.DATA_STATUS_CODE);
            foreach (LogisticException e in entity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + entity.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, entity.STAGE_CODE);


            // LOOKUP and all other codes take the same steps. The view adopts the result only when
            // it is "Verified", and otherwise keeps its previous entity.
            if (cDefined_Code == "LOOKUP")
            {

                if (entity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02179AV.Entity = entity;
                    _UID02179AV.ZZVIEW_STATUS_CODE = _UID02179AV.ZZEventStatus;
                    _UID02179AV.ZZVIEW_STAGEU_CODE = _UID02179AV.ZZEventStage;
                }

            }
            else
            {

                if (entity.DATA_STATUS_CODE == "Verified")
                {
                    _UID02179AV.Entity = entity;
                    _UID02179AV.ZZVIEW_STATUS_CODE = _UID02179AV.ZZEventStatus;
                    _UID02179AV.ZZVIEW_STAGEU_CODE = _UID02179AV.ZZEventStage;
                }
            }
            // Runs in every case, so errors show even when the entity was not adopted.
            _UID02179AV.Exceptions = entity.Exceptions;

        }
        /// <summary>
        /// With no exceptions the transaction commits before the view takes the entity. Otherwise
        /// nothing is committed, and Process closes the transaction.
        /// </summary>
        public override void OnDefault()
        {
            UID02179AE entity = _UID02179AM.Default(_UID02179AV.Entity);
            if (entity.Exceptions.Count == 0)
            {
                this.Trans.Commit();
                _UID02179AV.Entity = entity;
                _UID02179AV.ZZVIEW_STATUS_CODE = _UID02179AV.ZZEventStatus;
                _UID02179AV.ZZVIEW_STAGEU_CODE = _UID02179AV.ZZEventStage;
            }
            _UID02179AV.Exceptions = entity.Exceptions;
        }
        public override void OnUpdate()
        {
            // The view's entity is handed to the model. Both the status and each exception are
            // traced before the commit decision.
            UID02179AE entity = _UID02179AM.Update(_UID02179AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + entity.DATA_STATUS_CODE);
            foreach (LogisticException e in entity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + entity.Exceptions.Count);
            if (entity.Exceptions.Count == 0)
            {
                this.Trans.Commit();
                _UID02179AV.Entity = entity;
                _UID02179AV.ZZVIEW_STATUS_CODE = _UID02179AV.ZZEventStatus;
                _UID02179AV.ZZVIEW_STAGEU_CODE = _UID02179AV.ZZEventStage;
            }
            _UID02179AV.Exceptions = entity.Exceptions;

        }
        /// <summary>
        /// Same commit rule as OnUpdate, but the model inserts rather than updates.
        /// </summary>
        public override void OnAddNew()
        {
            UID02179AE entity = _UID02179AM.AddNew(_UID02179AV.Entity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + entity.DATA_STATUS_CODE);
            foreach (LogisticException e in entity.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + entity.Exceptions.Count);
            if (entity.Exceptions.Count == 0)
            {
                this.Trans.Commit();
                _UID02179AV.Entity = entity;
                _UID02179AV.ZZVIEW_STATUS_CODE = _UID02179AV.ZZEventStatus;
                _UID02179AV.ZZVIEW_STAGEU_CODE = _UID02179AV.ZZEventStage;
            }
            _UID02179AV.Exceptions = entity.Exceptions;
        }
        public override void OnDelete()
        {
            UID02179AE entity = _UID02179AM.Delete(_UID02179AV.Entity);
            if (entity.Exceptions.Count == 0)
            {
                this.Trans.Commit();
                // Reloads with code "NEXT" after the delete commits, which sets the view's entity
                // and exceptions. The assignment below then replaces those exceptions with the
                // delete's, which are empty here.
                this.OnRetrieve("NEXT");
                _UID02179AV.ZZVIEW_STATUS_CODE = _UID02179AV.ZZEventStatus;
                _UID02179AV.ZZVIEW_STAGEU_CODE = _UID02179AV.ZZEventStage;
            }
            _UID02179AV.Exceptions = entity.Exceptions;
        }
        /// <summary>
        /// Unlike the other handlers, this one does not call Commit.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {

            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            // The model receives the view's current status along with the action and defined
            // codes.
            _XEventArgs.STATUS_CODE = _UID02179AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02179A";


            UID02179AE entity = _UID02179AM.UserDefine(_XEventArgs, _UID02179AV.Entity);
            if (entity.Exceptions.Count == 0)
            {
                _UID02179AV.Entity = entity;
                _UID02179AV.ZZVIEW_STATUS_CODE = _UID02179AV.ZZEventStatus;
                _UID02179AV.ZZVIEW_STAGEU_CODE = _UID02179AV.ZZEventStage;
                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02179AV.Exceptions = entity.Exceptions;
        }

        /// <summary>
        /// The model gets the transaction and live block before Initialize and before base.Process
        /// runs any handler. Any exception is stored on the view and followed by a rollback, and
        /// the finally block closes the transaction.
        /// </summary>
        public override void Process()
        {
            try
            {
                this.Trans = new StreamContext(this.DbName);
                this.Trans.Writeable = true;
                _UID02179AM.Trans = this.Trans;
                _UID02179AM.ZZLiveBlock = _UID02179AV.ZZLiveBlock;
                _UID02179AM.Initialize();
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException e)
            {
                // Business errors go to the view so they can be shown.
                _UID02179AV.Exceptions.Add(e);
                // A failed rollback is caught and traced, so the first error stays the one on the
                // view.
                ZZTrace.Error(ZFILE_NAME, e);
                try
                {
                    this.Trans.RollBack();
                }
                catch (Exception error)
                {
                    ZZTrace.Error(ZFILE_NAME, error);
                }
            }
            catch (Exception e)
            {
                // Other failures, such as a database error, reach the view too, so the user sees them.
                _UID02179AV.Exceptions.Add(new LogisticException("UID02179A", e.Message, String.Empty));
                ZZTrace.Error(ZFILE_NAME, e);
                try
                {
                    // Here a rollback failure is swallowed without a trace.
                    this.Trans.RollBack();
                }
                catch
                {}
            }
            finally
            {
                // Runs even if setup failed: when the StreamContext constructor threw, Trans was
                // never set and there is nothing to close.
                if (this.Trans != null) this.Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        /// <summary>
        /// The view must initialize from the request before its DbName, event arguments, status and
        /// logon id are copied. setValue is called last, after those copies.
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {
            _UID02179AV.OnInit(objHttpContext);
            this.DbName = _UID02179AV.DbName;
            this.ZZEventArgs = _UID02179AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID02179AV.ZZVIEW_STATUS_CODE;
            _UID02179AM.ZZLOGON_ID = _UID02179AV.ZZLOGON_ID;
            _UID02179AV.setValue();
        }

        /// <summary>
        /// getValue is called before the view writes its HTML.
        /// </summary>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            _UID02179AV.getValue();
            _UID02179AV.Render(objTextWriter);
        }

    }
}
