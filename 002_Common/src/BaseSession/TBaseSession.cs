using System;
using DavidDiagnostics.DavidTrace;
using Common.Constants;
using Common.BaseSupervisor;
using Common.BaseObject;
using DavidHelperUtil;
using DavidDatabaseRequest;
using AltSerialize;

namespace Common.BaseSession
    {
	/// <summary>
	///  Eine TBaseSession ist für die Bearbeitung einer Session zuständig, 
	///  die ausgetauschten TBaseObjects werden im UnpackObject angelegt, in der TBaseSessionKeys verwaltet werden.
	///  Anschließend können Methoden zur Bearbeitung der Objecte verwendet werden.
	///  Es werden 3 Verschiedene TBaseObjectTypes bzw Verschiedene Untermengen und 1 Diffobject in der Session verwaltet.
	///  - TBaseObjectTypes
	///  -- Successions
	///  -- ChildrenSuccessions
	///  -- Blockinors
	///  -- MÖGLICHE WEITERE
	///  -- Defaults
	///  -- DefaultBlockinors: 
	///  -- MÖGLICHE WEITERE
	///  - DiffObject 
	///  - Ein an die Session enstandener Antwortteil wird durch das Packobject zurückgegeben.
	/// </summary>
	/// <example>Codebeschreibung: TBaseSession wird mit Unpack gefüllt.
	/// Entweder
	///  - Starte Verarbeitung in Object
	///  - KeyValue Objekte in Hashlisten sortieren
	///  - Starte mit DiffObject die Verarbeitung der einzelnen 
	///  - Diffs in dem jeweiligen Objekt
	///  - Pack
	///  - Gut.
	///  
	///  Oder.
	///  - Starte Verarbeitung in Object
	///  - KeyValue Objekte in Hashlisten sortieren
	///  - Pack
	///  - Gut.
	///  
	///  Oder
	///  - ...
	///  </example>
	public class TBaseSession
		{
		#region Members and Consts

		public TRequestInformation reqInfo;
		
		public TBaseObjectList BaseObjectList = null;
		public string DesktopSessionID;
		public string SetTransport;
		public Int32 HandshakeCounter;
		public Int32 BytesIncomming;
		public Int32 BytesOutgoing;
		//Ziemlich redundante AuthInfo welche allerdings bei jeder aktion anders gefüllt wird
		public TAuthInfo AuthInfo;
		public enSessionCommand SessionCommand;
		public TBaseSessionList ParentSessionList;
		public bool IDSystemAvailable;
		public bool Kicked = false;
        public Object ReturnValueServerCall;
		public bool AbnormalTerminated = false;
       
		/// <summary>
		/// Diferrenzobject welches an die Session angehängt wird um zwischen Server und Client die aktuellste
		/// Guistatusinformation mit auszutauschen.
		/// </summary>
		public TBaseGuiObject OutgoingDiffObject;
		public TBaseGuiObject IncomingDiffObject;
		public TBaseGuiObject CurrentGuiObject;
		#endregion
		#region Public methods



		#region This should not be here!
		public bool RestoreSession = false;
		public TSessionErrorMessageList ErrorMessageList;
		#endregion
		#endregion
		public event BaseObjectArrive EvtObjectArrive;

		/// <summary>
		/// Flags every object, its set, and each of the set's tables, rows and columns with
		/// enSyncFlagg.Add, not just the top-level objects.
		/// </summary>
		public void SetAllForRedump()
			{
			foreach (TBaseObject obj in BaseObjectList)
				{
				obj.UpdateSync(enSyncFlagg.Add);
				obj.Set.UpdateSync(enSyncFlagg.Add);
				foreach (TBaseDataTable tab in obj.Set.BaseTableList.Values)
					{
					tab.UpdateSync(enSyncFlagg.Add);

					foreach (TBaseDataRow row in tab.BaseRowList)
						{
							row.UpdateSync(enSyncFlagg.Add);
						}
					foreach (TBaseDataColumn col in tab.BaseColumnList.Values)
						{
						col.UpdateSync(enSyncFlagg.Add);
						}
					}
				}
			}

		public void SyncRow(TBaseDataRow row)
			{
			BaseObjectList.SyncRow(row);
			}


		public virtual TBaseObjectList CreateObjectList()
			{
			return new TBaseObjectList();
			}

		/// <summary>
		/// CreateObjectList is virtual and called from the base constructor. An override therefore
		/// runs before the derived constructor body and must not rely on fields that body sets.
		/// </summary>
		public TBaseSession()
			{
			this.BaseObjectList = this.CreateObjectList();
			this.BaseObjectList.ParentSession = this;

            ErrorMessageList = new TSessionErrorMessageList();
            ErrorMessageList.ParentSession = this;
			}

		/// <summary>
		/// Leaves AuthInfo, the diff objects and the counters untouched.
		/// </summary>
		public void Reset()
			{
			BaseObjectList.Reset();
			SessionCommand = enSessionCommand.None;
			}
		public virtual void OnProcessSession()
			{

			}
		public virtual void ProcessUpdateLayoutDef()
			{
			}

		public virtual void ProcessSessionCommands()
			{
			switch (SessionCommand)
				{
				case enSessionCommand.UpdateLayoutDef:
					ProcessUpdateLayoutDef();
					break;
				default:
					break;
				}
			}
		public void ProcessSession()
			{
            // Session commands run first, then the OnProcessSession hook, then the objects.
            ProcessSessionCommands();
            
            OnProcessSession();
            BaseObjectList.ProcessObjects();
			}

		

		public void Unpack(TTransportSession SessionTrans)
			{

            TTrace.Instance.Write();

            // Counts every Unpack, whether or not it carries objects.
            this.HandshakeCounter++;

			//hier auf jeden Fall da im DIffobject in GetLayout ein AuthInfo Eintrag vorhanden ist ( bei debug in GetLayout!)
			if (SessionTrans.AuthInfo != null)
				{
				this.AuthInfo = SessionTrans.AuthInfo;

				}
			// A null AuthInfo in the transport keeps the previous one. SessionCommand and
			// ReturnValueServerCall are always overwritten, even with None or null.
			this.SessionCommand = SessionTrans.SessionCommand;

            if (SessionTrans.TransportObjects != null)
            {
                for (int i = 0; i < SessionTrans.TransportObjects.Length; i++)
                {
                    TBaseObject baseObject = this.BaseObjectList.UnpackObject(SessionTrans.TransportObjects[i]);
                    // The event fires per object before LinkObjects runs, so handlers see objects
                    // that are not yet linked to each other.
                    if (EvtObjectArrive != null)
                    {
                        this.EvtObjectArrive(baseObject);
                    }
                }
            }

            this.BaseObjectList.LinkObjects();
			if (SessionTrans.OutgoingDiffObject != null)
				{
				// An existing diff object is reused and unpacked into rather than replaced.
				if (this.OutgoingDiffObject == null)
					{
					this.OutgoingDiffObject = new TBaseGuiObject();
					}
				this.OutgoingDiffObject.Unpack(SessionTrans.OutgoingDiffObject, false);
				}
			if (SessionTrans.IncomingDiffObject != null)
				{
				if (this.IncomingDiffObject == null)
					{
                    this.IncomingDiffObject = new TBaseGuiObject();
				}
                    this.IncomingDiffObject.Unpack(SessionTrans.IncomingDiffObject, false);
                }
            ReturnValueServerCall = SessionTrans.ReturnValueServerCall;
		}



				

		/// <summary>
		/// Die PackFunktion packt den Inhalt der Session in ein TTransportSession-Object, welches nach dem Auruf
		/// zum Fortsetzen des Request verwendet werden kann.
		/// </summary>
		/// <returns></returns>
		public TTransportSession Pack()
			{
            TTrace.Instance.Write();
            
			TTransportSession SessionTrans = new TTransportSession();
			SessionTrans.SessionID = DesktopSessionID;
			// Passes the same TAuthInfo instance, not a copy.
			SessionTrans.AuthInfo = this.AuthInfo;			
			SessionTrans.SessionCommand = SessionCommand;
			// The command is sent once and then cleared, so the next Pack sends None unless a new
			// command is set.
			SessionCommand = enSessionCommand.None;
			
			SessionTrans.TransportObjects = BaseObjectList.PackObjects();			

			if (this.OutgoingDiffObject != null)
				{
				SessionTrans.OutgoingDiffObject = this.OutgoingDiffObject.Pack(false);
				}
			if (this.IncomingDiffObject != null)
				{
				SessionTrans.IncomingDiffObject = this.IncomingDiffObject.Pack(false);
				}
			// Diff objects are dropped after packing. A later Pack sends none unless new ones are
			// created, and the next Unpack starts with fresh instances.
			this.IncomingDiffObject = null;
			this.OutgoingDiffObject = null;

			// RestoreSession is cleared on every Pack.
			this.RestoreSession = false;
			SessionTrans.ReturnValueServerCall = ReturnValueServerCall;
			return SessionTrans;
			}
		}
}
