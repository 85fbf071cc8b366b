/*
 * Implements the business logic for STAGETM records keyed by STAGE_CODE on top of BLogic: trimming
 * and defaults, a filtered grid search, record navigation, and add, update and delete. Initialize
 * must run before the other methods, because it hands the base class's live block, transaction and
 * logon id to the default, convert, permission and setting helpers and loads the data access
 * rights. Search, Retrieves, AddNew, Update and Delete each first ask _DocsPermission for the
 * right they need. On refusal, or on a data problem, they add a LogisticException to the entity's
 * Exceptions and return the entity instead of throwing.
 */
using System; using System.Web; using System.Text; using System.IO; using System.Threading;using System.Collections; using System.Collections.Generic; using System.Reflection; using Dot.StreamObject;using Ixlelin.Framework;using Ixlelin.Framework.Business;using Ixlelin.Framework.Util; 

namespace Ixlelin.UserPanel  
{ 
    public class UID02179AM : BLogic  
    {  
        #region "private field" 
        /// <summary>
        /// Used as the tag for the ZZTrace.Debug calls in Retrieves.
        /// </summary>
        private const string ZFILE_NAME = "UID02179AM";

        private const string IXLELIN_EDITION = "MIN";//"MIN","WEB"
        /// <summary>
        /// Shared scratch state: Retrieves, Update and Delete each build a fresh condition here
        /// before using it, so the values carry no meaning from one call to the next.
        /// </summary>
        CriteriaRetrieve objRetrieveEntity;
        Condition objCondition ;

        /// <summary>
        /// Gets its UID_CODE in the constructor and its transaction and logon id in Initialize;
        /// Default asks it for field values through getDefault.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        private ZZSetting _Setting = new ZZSetting();

        private XConvert _Convert = new XConvert();
        #endregion  
        
        #region  "public method" 
        /// <summary>
        /// Only sets the code objDefault uses; the transaction-bound helpers stay unwired until
        /// Initialize is called.
        /// </summary>
        public UID02179AM()  
        { 
            objDefault.UID_CODE = "UID02179A"; 
        } 
        
        /// <summary>
        /// Must be called after the base class holds its ZZLiveBlock, Trans and ZZLOGON_ID, since
        /// the helpers receive those values here and not when they are later used.
        /// </summary>
        public void Initialize()  
        { 
            objDefault.ZZLiveBlock = this.ZZLiveBlock; 
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID; 
            
            _Convert.ZZLiveBlock = this.ZZLiveBlock; 
            _Convert.Trans = this.Trans;

            _DataPermission.ZZLiveBlock = this.ZZLiveBlock; 
            _DataPermission.Trans = this.Trans;
            // TABLE_NAME has to be set before DataAccessRight so the rights loaded are those of
            // STAGETM; AddNew repeats both steps before reading ACCESS_AUTH.
            _DataPermission.TABLE_NAME = "STAGETM";//data table name
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID; 
            _DataPermission.DataAccessRight();
            
            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock; 
            _DocsPermission.Trans = this.Trans;

            _Setting.ZZLOGON_ID = this.ZZLOGON_ID;             
            _Setting.Trans = this.Trans;
        } 
                  
        /// <summary>
        /// Trims surrounding whitespace from STAGE_CODE and returns the same instance; it adds no
        /// exceptions itself, so callers that test Exceptions.Count afterwards see only errors
        /// added earlier.
        /// </summary>
        public UID02179AE Verify(UID02179AE _Entity)   
        {
            _Entity.STAGE_CODE = _Entity.STAGE_CODE.Trim();
            return _Entity; 
        } 

        /// <summary>
        /// Returns a new list holding the same entity instances, each passed through the
        /// single-entity Verify; an empty input gives an empty list.
        /// </summary>
        public List<UID02179AE> Verify(List<UID02179AE> _Entitys)   
        { 
            List<UID02179AE> _EntityAll = new List<UID02179AE>(); 
            
            foreach(var _Entity in _Entitys) 
            { 
                _EntityAll.Add(this.Verify(_Entity));
            } 
			
            return _EntityAll;
			
        }
           
        /// <summary>
        /// Replaces STAGE_CODE and STAGE_NAME01 with what objDefault.getDefault returns for that
        /// field name and the current value; other fields are left as they are.
        /// </summary>
        public UID02179AE Default(UID02179AE _Entity)  
        { 
            _Entity.STAGE_CODE         = objDefault.getDefault("STAGE_CODE", _Entity.STAGE_CODE);         
			
            _Entity.STAGE_NAME01          = objDefault.getDefault("STAGE_NAME01", _Entity.STAGE_NAME01);          

            return _Entity; 
        } 

        /// <summary>
        /// Applies the single-entity Default to each item and collects the same instances into a
        /// new list.
        /// </summary>
        public List<UID02179AE> Default(List<UID02179AE> _Entitys)  
        { 
            List<UID02179AE> _EntityAll = new List<UID02179AE>(); 
            
            foreach(var _Entity in _Entitys) 
            { 
                _EntityAll.Add(this.Default(_Entity));
            } 
            return _EntityAll; 
        }                     
                              
        /// <summary>
        /// Runs the QID02179A query for a grid, filtered by up to three field and value pairs from
        /// the event data (T1/V1, T2/V2, T3/V3), and returns the rows in a Wxf on the entity.
        /// </summary>
        public UID02179AE Search(XEventArgs objEventArgs,UID02179AE _Entity) 
        { 
            if(this._DocsPermission.AccessRight("UID02179A",this.ZZLOGON_ID,"ACCESS")==false) 
            { 
                _Entity.Exceptions.Add(new LogisticException("UID02179A", "NotAccessRight" , String.Empty)); 
                return _Entity; 
            } 

            //Return Value
            ZZQLite query;
            ZZSQLStatement zstat = new ZZSQLStatement();
            zstat.Trans = this.Trans;                  
            zstat.UID_CODE = "UID02179A";                  
            zstat.ZZLiveBlock = this.ZZLiveBlock;              
            // Restrict is Top plus one, for example 51 for a Top of 50, and the same value is
            // handed to QueryRows.Top below.
            zstat.Restrict = objEventArgs.Top+1;
            zstat.Process("QID02179A");
            query = zstat.oZZQLite;
            
            //Condition sentence
            query.AddXWhereClause("", objEventArgs.Data["T1"],objEventArgs.Data["V1"]);
            query.AddXWhereClause("", objEventArgs.Data["T2"],objEventArgs.Data["V2"]);
            query.AddXWhereClause("", objEventArgs.Data["T3"],objEventArgs.Data["V3"]);
            // Make is called after all three clauses are added, and its SQLStatement is what
            // QueryRows executes.
            query.Make();
            
            QueryRows sqlQR = new QueryRows(this.Trans);                  
            sqlQR.CommandText = query.SQLStatement;   
            sqlQR.Top = zstat.Restrict;
            sqlQR.Open();  
                       
            // Every column is declared from the query's attribute mappings and the declaration
            // closed with XDeclareFinal before the first AddNew.
            Wxf udpWxf = new Wxf();  
            udpWxf.XDeclareStart(); 
            //將欄位給宣告
            foreach (AttributeMapping mapping in query.AttributeMappings)
            {
                //mapping 為公式內，欄位對Entity屬性的對應
                udpWxf.XDeclare(mapping);
            }      
            udpWxf.XDeclareFinal();    
           
            ZZCOLUMN mColumn = new ZZCOLUMN();
            mColumn.Trans = this.Trans;
	    String _PK_DATA;
            // Each result row becomes one Wxf row; values are read by position i, so the order of
            // AttributeMappings has to match the column order of the SQL that Make produced.
            while(!sqlQR.EOF)
            {
                // Reset for every row so key text from one row never carries into the next.
                _PK_DATA = "";
		
                udpWxf.AddNew();   
		int i = 0;
                foreach (AttributeMapping mapping in query.AttributeMappings)
                {
                    //mapping 為公式內，欄位對Entity屬性的對應
                    Object iValue = sqlQR[i];
                    udpWxf[mapping.Name] = iValue;
                    // getDefault loads the metadata of this column into mColumn, and PK_COLUMN_BIT
                    // then tells whether it belongs to the primary key.
                    mColumn.getDefault(mapping.TableName,mapping.ColumnName);
		    if (mColumn.PK_COLUMN_BIT)
		    {
			 if (_PK_DATA != "") _PK_DATA = _PK_DATA + "|";				 
			 // Each key column adds the Base64 of name=value, joined by a bar; with key columns
			 // A=1 and B=2 the result is Base64 of A=1, then |, then Base64 of B=2.
			 _PK_DATA = _PK_DATA + ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + iValue);
		     }
                     i++;
                }

                // Set before Update so the row is stored with its key string; a row with no key
                // columns gets an empty PK_DATA.
                udpWxf.PK_DATA = _PK_DATA;
                udpWxf.Update();
                sqlQR.MoveNext();
            }
            sqlQR.Close(); 
            _Entity.Wxf = udpWxf;
                        
            return _Entity; 
        }  

		   
        /// <summary>
        /// Loads one STAGETM record chosen by the navigation code in objEventArgs.UDEF_CODE and
        /// copies it into the entity; only the first result is used.
        /// </summary>
        public UID02179AE Retrieves(XEventArgs objEventArgs, UID02179AE _Entity)  
        {  
            if(this._DocsPermission.AccessRight("UID02179A",this.ZZLOGON_ID,"ACCESS")==false) 
            { 
                _Entity.Exceptions.Add(new LogisticException("UID02179A", "NotAccessRight" , String.Empty)); 
                return _Entity; 
            }
			
            CriteriaRetrieve objretrieve = new CriteriaRetrieve(typeof(Ixlelin.Entity.STAGETMEntity)); 
            objretrieve.Top = objEventArgs.Top; 
            objCondition = objretrieve.NewCondition(); 
            // The setting read here decides the direction of all navigation: with it false, FIRST
            // sorts descending and NEXT looks for smaller codes.
            bool isAsc = _Setting.getBoolean("ZZOrderByAsc", "YES"); 
		
            #region Retrieve trigger section 
            switch(objEventArgs.UDEF_CODE) 
            { 
                case "FIRST": 
                    // FIRST and LAST use the same column with opposite directions and no
                    // condition; with ascending order and codes A, B, C, FIRST returns A and LAST
                    // returns C.
                    objretrieve.OrderBy("STAGE_CODE", isAsc); 
                    break; 
                case "LAST": 
                    objretrieve.OrderBy("STAGE_CODE", !isAsc); 
                    break; 
                case "NEXT": 
                    if(isAsc) 
                    { 
                        // NEXT starts from P_DATA when it is not empty and otherwise from
                        // STAGE_CODE; ascending with current code B searches codes above B in
                        // ascending order, so C comes first.
                        if (_Entity.P_DATA == "") objCondition.GreaterThan("STAGE_CODE", _Entity.STAGE_CODE); 
                        else objCondition.GreaterThan("STAGE_CODE", _Entity.P_DATA); 
                        objretrieve.OrderBy("STAGE_CODE", isAsc);							
                    } 
                    else 
                    { 
                        if (_Entity.P_DATA == "") objCondition.LessThan("STAGE_CODE", _Entity.STAGE_CODE); 
                        else objCondition.LessThan("STAGE_CODE", _Entity.P_DATA); 						
                        objretrieve.OrderBy("STAGE_CODE", isAsc); 				
                    } 
                                            
                    break; 
                case "PREV": 
                    if(isAsc)
                    {						
                        // PREV searches the other side of the current code and sorts the opposite
                        // way, so the nearest earlier code comes first; ascending with current B
                        // searches codes below B sorted descending, giving A.
                        objCondition.LessThan("STAGE_CODE", _Entity.STAGE_CODE); 
                        objretrieve.OrderBy("STAGE_CODE", !isAsc); 
                    }
                    else
                    {						
                        objCondition.GreaterThan("STAGE_CODE", _Entity.STAGE_CODE); 
                        objretrieve.OrderBy("STAGE_CODE", !isAsc); 				
                    } 
                break; 
                // CANCEL adds no condition and returns the first record in display order.
                case "CANCEL": 
                    objretrieve.OrderBy("STAGE_CODE", isAsc); 
                break; 
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]); 
                    ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]); 

                    String LOOKUP_COLUMN_NAME;
                    String LOOKUP_DATA;
                    LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
                    
                  
                    // A semicolon is appended before splitting, so the column list is read as
                    // semicolon-separated names, each compared with the same LOOKUP_DATA.
                    LOOKUP_COLUMN_NAME = LOOKUP_COLUMN_NAME + ";";
                    String[] AR_LOOKUP_COLUMN_NAME = LOOKUP_COLUMN_NAME.Split(new char[] { ';' });
                    for (Int32 I = 0; I < AR_LOOKUP_COLUMN_NAME.Length; I++)
                    {
                        String iColumn = AR_LOOKUP_COLUMN_NAME[I];
                        // With more than one entry in the event data each column gets its own
                        // NewCondition, otherwise the expressions go straight onto the root
                        // condition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            objCondition.NewCondition().Expression(iColumn , LOOKUP_DATA );
                        }
                        else
                        {
                            objCondition.Expression(iColumn, LOOKUP_DATA );
                        }
                    }
                    objretrieve.OrderBy("STAGE_CODE", isAsc);
                break; 
                case "ACTIVETAB": 
                    // ACTIVETAB, like the default case, matches STAGE_CODE exactly; with an empty
                    // code no filter is added and the first record in sort order is returned.
                    if(_Entity.STAGE_CODE != "")  objCondition.Equals("STAGE_CODE", _Entity.STAGE_CODE); 
                    objretrieve.OrderBy("STAGE_CODE", isAsc); 
                break; 
                default: 
                    if(_Entity.STAGE_CODE != "")  objCondition.Equals("STAGE_CODE", _Entity.STAGE_CODE); 
                    objretrieve.OrderBy("STAGE_CODE", isAsc); 
                break; 
            } 
            #endregion //Retrieve trigger section 
            // Added after the navigation condition, so in every mode the rows searched are also
            // limited by _DataPermission's access condition.
            _DataPermission.AccessCondition(objCondition); 
            List<Ixlelin.Entity.STAGETMEntity> objResults = Trans.RetrieveEntitys<Ixlelin.Entity.STAGETMEntity>(objretrieve);
            ZZTrace.Debug(ZFILE_NAME,"...123456...[" + objResults.Count);

            // An empty result becomes DataEOF for NEXT, DataBOF for PREV and DataBlank for FIRST
            // or LAST; LOOKUP and ACTIVETAB return the entity unchanged, and of the remaining
            // codes only CANCEL is marked Verified.
            if (objResults.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            { 
                _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataEOF" , "DataEOF")); 
                return _Entity; 
            } 
            else if (objResults.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            { 
                _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataBOF" , "DataBOF")); 
                return _Entity; 
            } 
            else if (objResults.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            { 
                _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataBlank" , "DataBlank")); 
                return _Entity; 
            } 
            else if (objResults.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            { 
            } 
            else if (objResults.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            { 
            } 
            else if (objResults.Count == 0)
            { 
                if (objEventArgs.UDEF_CODE == "CANCEL")   _Entity.DATA_STATUS_CODE = "Verified";                             
            } 
            else
            { 
                // The record's Z-prefixed audit and security columns go to the entity's U-prefixed
                // fields, with the dates turned into strings by _Convert.
                Ixlelin.Entity.STAGETMEntity rEntity = objResults[0]; 
                
                ZZTrace.IXLELIN_DEBUG_LOG = true; 

                _Entity.STAGE_CODE = rEntity.STAGE_CODE; 
                _Entity.STAGE_NAME01 = rEntity.STAGE_NAME01; 
	            _Entity.UZADD_DATE = _Convert.ToDateTimeString(rEntity.ZADD_DATE); 
                _Entity.UZADD_USER = rEntity.ZADD_USER; 
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(rEntity.ZCHG_DATE); 
                _Entity.UZCHG_USER = rEntity.ZCHG_USER; 
                _Entity.USECURITY_CODE1 = rEntity.ZSECURITY_CODE1; 
                _Entity.USECURITY_CODE2 = rEntity.ZSECURITY_CODE2; 
                _Entity.USECURITY_CODE3 = rEntity.ZSECURITY_CODE3; 
                _Entity.USECURITY_CODE4 = rEntity.ZSECURITY_CODE4; 
                _Entity.USECURITY_CODE5 = rEntity.ZSECURITY_CODE5; 
                _Entity.USECURITY_CODE6 = rEntity.ZSECURITY_CODE6; 
                _Entity.DATA_STATUS_CODE = "Verified"; 
            } 
            
            return _Entity;
        } 

		
        /// <summary>
        /// Inserts a STAGETM record from the entity after checking the ADDNEW right, trimming the
        /// key and confirming that no record with that key exists.
        /// </summary>
        public UID02179AE AddNew(UID02179AE _Entity)  
        {  
            if(_DocsPermission.AccessRight("UID02179A",ZZLOGON_ID,"ADDNEW")==false) 
            { 
                _Entity.Exceptions.Add(new LogisticException("UID02179A", "NotAddnewRight" , String.Empty)); 
                return _Entity; 
            } 
            _Entity.ATVT_CODE = "ADDNEW"; 

            #region Check _Entity & Stack exception   
            _Entity = this.Verify(_Entity); 
            // Only exceptions already on the entity stop the insert here, because Verify adds
            // none.
            if(_Entity.Exceptions.Count > 0) return _Entity; 
			
            #endregion //Check _Entity & Stack exception 
			
            Ixlelin.Entity.STAGETMEntity SaveEntity = new Ixlelin.Entity.STAGETMEntity(); 
            ZZHDKeyLib _HDKey = new ZZHDKeyLib(); 
            _HDKey.Trans = Trans;

            SaveEntity.STAGE_CODE = _Entity.STAGE_CODE; 
            // RetrieveEntity serves as an existence check: Verified true means a record with this
            // STAGE_CODE was found, and the insert is refused with DataExist carrying the code.
            Trans.RetrieveEntity(SaveEntity); 
            if(SaveEntity.Verified)  
            { 
                _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataExist" , _Entity.STAGE_CODE)); 
                return _Entity; 
            } 
			
            //Stamp INFO, COMPANY CODE...SECURITY consideration.
            SaveEntity.ZADD_DATE = DateTime.Now; 
            // The creation stamp uses local server time and the logon id; the ZCHG fields are not
            // set here, so the values copied back for them are whatever the new entity holds.
            SaveEntity.ZADD_USER = ZZLOGON_ID;
             
            // The rights are reloaded for STAGETM right before ACCESS_AUTH is read, so the
            // security values written come from the logon's current data rights.
            _DataPermission.TABLE_NAME = "STAGETM";
            _DataPermission.DataAccessRight();

            // The six security codes and the security right of the logon are stored on the new
            // record and echoed to the entity below.
            SaveEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            SaveEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            SaveEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            SaveEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            SaveEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            SaveEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            SaveEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            _Entity.UZADD_DATE = _Convert.ToDateTimeString(SaveEntity.ZADD_DATE);
            _Entity.UZADD_USER = SaveEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(SaveEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = SaveEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = SaveEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = SaveEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = SaveEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = SaveEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = SaveEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = SaveEntity.ZSECURITY_CODE6;

            SaveEntity.STAGE_CODE = _Entity.STAGE_CODE; 
            SaveEntity.STAGE_NAME01 = _Entity.STAGE_NAME01;

            // The entity is marked Verified only after SaveChanges returns without throwing.
            Trans.SaveChanges(SaveEntity); 
			
            _Entity.DATA_STATUS_CODE = "Verified"; 
            return _Entity; 
        } 
		

        /// <summary>
        /// Changes STAGE_NAME01 of an existing record found by STAGE_CODE and returns its stored
        /// audit and security values.
        /// </summary>
        public UID02179AE Update(UID02179AE _Entity)  
        {   
            if(this._DocsPermission.AccessRight("UID02179A",this.ZZLOGON_ID,"UPDATE")==false) 
            { 
                _Entity.Exceptions.Add(new LogisticException("UID02179A", "NotUpdateRight" , String.Empty)); 
                return _Entity; 
            }             
            #region Check _Entity & Stack exception   
            _Entity.ATVT_CODE = "UPDATE"; 
           
            // A blank code adds DataMiss, and the Exceptions check after Verify then returns
            // before any lookup.
            if (_Entity.STAGE_CODE == "") 
            { 
               _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataMiss" , String.Empty)); 
            } 
            _Entity = Verify(_Entity); 
            if(_Entity.Exceptions.Count > 0) return _Entity; 
            #endregion //Check _Entity & Stack exception 
            
            objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.STAGETMEntity)); 
            objCondition = objRetrieveEntity.NewCondition(); 
            objCondition.Equals("STAGE_CODE", _Entity.STAGE_CODE); 
            // If UpdateCondition excludes the record, the result is reported as DataNotFd, the
            // same as a missing record.
            _DataPermission.UpdateCondition(objCondition);
            EntityObject retrieveEntity = Trans.RetrieveEntity(objRetrieveEntity); 
			
            if(retrieveEntity != null)  
            {   
               Ixlelin.Entity.STAGETMEntity updateEntity = (Ixlelin.Entity.STAGETMEntity)retrieveEntity;   

              if(updateEntity.Verified) 
              {            
                // Only the change stamp and the two data fields are written; creation and security
                // fields keep their stored values and are copied back after saving.
                updateEntity.ZCHG_DATE = DateTime.Now; 
                updateEntity.ZCHG_USER = ZZLOGON_ID; 
                updateEntity.STAGE_CODE = _Entity.STAGE_CODE; 
                updateEntity.STAGE_NAME01 = _Entity.STAGE_NAME01; 
					 
                Trans.SaveChanges(updateEntity); 
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(updateEntity.ZADD_DATE); 
                _Entity.UZADD_USER = updateEntity.ZADD_USER; 
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(updateEntity.ZCHG_DATE); 
                _Entity.UZCHG_USER = updateEntity.ZCHG_USER; 
                _Entity.USECURITY_CODE1 = updateEntity.ZSECURITY_CODE1; 
                _Entity.USECURITY_CODE2 = updateEntity.ZSECURITY_CODE2; 
                _Entity.USECURITY_CODE3 = updateEntity.ZSECURITY_CODE3; 
                _Entity.USECURITY_CODE4 = updateEntity.ZSECURITY_CODE4; 
                _Entity.USECURITY_CODE5 = updateEntity.ZSECURITY_CODE5; 
                _Entity.USECURITY_CODE6 = updateEntity.ZSECURITY_CODE6; 
                _Entity.DATA_STATUS_CODE = "Verified"; 
              } 
              else 
              { 
                _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataNotFd" , String.Empty)); 
              } 
            } 
            else 
            { 
                _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataNotFd" , String.Empty)); 
            } 
          return _Entity;        
        } 

		
        /// <summary>
        /// Removes the record with the entity's STAGE_CODE if the DELETE right and
        /// _DataPermission's delete condition allow it; a null or unverified result adds DataNotFd.
        /// </summary>
        public UID02179AE Delete(UID02179AE _Entity)  
        {   
            if(this._DocsPermission.AccessRight("UID02179A",this.ZZLOGON_ID,"DELETE")==false)
            { 
             _Entity.Exceptions.Add(new LogisticException("UID02179A", "NotDeleteRight" , String.Empty)); 
             return _Entity; 
            } 
			
            _Entity.ATVT_CODE = "DELETE"; 
            // A blank code returns before any lookup is built.
            if (_Entity.STAGE_CODE == "") 
            { 
                _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataMiss" , String.Empty)); 
                return _Entity; 
            }
            
            objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.STAGETMEntity)); 
            objCondition = objRetrieveEntity.NewCondition(); 
            objCondition.Equals("STAGE_CODE", _Entity.STAGE_CODE);
            _DataPermission.DeleteCondition(objCondition);
            EntityObject retrieveEntity = Trans.RetrieveEntity(objRetrieveEntity); 
            if(retrieveEntity != null)  
            {   
                if(retrieveEntity.Verified) 
                { 
                    // DATA_STATUS_CODE and the other entity fields are not changed on a successful
                    // delete.
                    Trans.DeleteEntity(retrieveEntity); 
                } 
                else 
                { 
                    _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataNotFd" , String.Empty)); 
                    return _Entity; 
                }                     
			} 
            else 
            { 
                _Entity.Exceptions.Add(new LogisticException("STAGE_CODE", "DataNotFd" , String.Empty)); 
            } 
           
            return _Entity;        
        }

        /// <summary>
        /// Returns the entity as passed, without reading objEventArgs.
        /// </summary>
        public UID02179AE UserDefine(XEventArgs objEventArgs, UID02179AE _Entity)  
        { 
            return _Entity; 
        } 
        #endregion 
             
    } /* End of class */  
} /* End of namespace */  
