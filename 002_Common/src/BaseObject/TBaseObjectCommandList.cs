using System;
using System.Collections;
using Common.Constants;

namespace Common.BaseObject
{
    /// <summary>
    /// Es müssen sehr gesteuert Anweisungen zwischen den Programmteilen geschickt werden, dass dann auch mit anderen Parameterteilen des Programms zusammen passiert.
    /// Bisher gab es boolsche Flags, aber dass wurde doch sehr kompliziert zu steuern.
    /// Nun wird dieses Arrayliste genutzt um zwischen den Programmteilen Anweisungen zu schicken, bzw auszuführen.
    /// Normaler Weise ist diese Class überflüssig, da alle benötigten Commands hier im Programm existieren.
    /// Sollen z.b. andere Fenster aufgemacht oder geschlossen werden, dann wird im entsprechenden Bereich des Programms eine
    /// Anweisung angehängt, und damit dann gesteuert.
    /// Damit aber dann auch einfach diese Anweisungen übertragen werden können, muss noch dazuzufügen,
    /// dann wird der Weg komplizierter, da dann auch noch der Datentransfer zwischen Objekte steuerbar sein muss, der normaler Weise
    /// im Programm fix vorgegeben wurde.
    /// Deshalb beinhaltet diese Klasse zusätzlich Internet-Commands, so dass sich jedes Programm auch noch mit anderen unterhalten kann.
    /// </summary>
    public class TBaseObjectCommandList : ArrayList
    {
        public TBaseObject ParentBaseObject;
        public bool OverrideSync;

        public void DoCreateCustomChooseFrame(enLocation Location, string ModulName, string SearchColumn)
        {
            var Cmd = this.Add(Location);
            Cmd.ObjectCommand = enObjectCommand.CreateCustomChildChoose;
            Cmd.Value = ModulName;
            Cmd.Value2 = SearchColumn;
        }

        public void DoUpdateLanguageLayout(enLocation Location)
        {
            Add(Location).ObjectCommand = enObjectCommand.UpdateLanguageLayout;
        }

        public void DoPrint(enLocation Location, long UniqueID)
        {
            var Cmd = Add(Location);
            Cmd.ObjectCommand = enObjectCommand.Print;
            // The literal "UniqueID" in Value marks this print command as carrying an identifier
            // in Value2 rather than a header and filename.
            Cmd.Value = "UniqueID";
            Cmd.Value2 = UniqueID.ToString();
        }

        public void DoPrint(enLocation Location, string Filename, string Header)
        {
            var Cmd = this.Add(Location);
            Cmd.ObjectCommand = enObjectCommand.Print;
            Cmd.Value = Header;
            Cmd.Value2 = Filename;
        }

        public void DoChooseRequest(enLocation Location)
        {
            this.Add(Location).ObjectCommand = enObjectCommand.ChooseRequest;
        }

        public void DoCustomRequest(string Value, string Value2, bool Global = false)
        {
            // Custom requests always target the remote side and are flagged for sync unless
            // OverrideSync is set.
            var Cmd = Add(enLocation.Remote);
            Cmd.ObjectCommand = enObjectCommand.Custom;
            Cmd.Value = Value;
            Cmd.Value2 = Value2;
            Cmd.Global = Global;
        }

        public void DoCustomRequest(string Value, string Value2, string Value3, bool Global = false)
        {
            var Cmd = Add(enLocation.Remote);
            Cmd.ObjectCommand = enObjectCommand.Custom;
            Cmd.Value = Value;
            Cmd.Value2 = Value2;
            Cmd.Value3 = Value3;
            Cmd.Global = Global;
        }

        // Another approach for handling "multiple" complex requests at once:
        public void DoCustomRequest(params CommandParameter[] CommandParameter)
        {
            // Each parameter produces one separate remote command, in the order given.
            foreach (var request in CommandParameter)
            {
                // Null entries in the parameter array are skipped, so passing only nulls adds
                // nothing.
                if (request != null)
                {
                    var Cmd = Add(enLocation.Remote);
                    Cmd.ObjectCommand = enObjectCommand.Custom;
                    Cmd.Value = request.value1;
                    Cmd.Value2 = request.value2;
                    Cmd.Value3 = request.value3;
                    Cmd.Global = request.@global;
                }
            }
        }

        public void DoUpdateStateParamerRequest(string Value1, string Value2)
        {
            var Cmd = Add(enLocation.Remote);
            Cmd.ObjectCommand = enObjectCommand.UpdateStateParamer;
            Cmd.Value = Value1;
            Cmd.Value2 = Value2;
        }

        public void DoTimeRequest(string ConfigurationXml)
        {
            var Cmd = Add(enLocation.Remote);
            Cmd.ObjectCommand = enObjectCommand.TimeProcess;
            Cmd.Value = ConfigurationXml;
        }

        public void DoCloseRequest(enLocation Location)
        {
            this.Add(Location).ObjectCommand = enObjectCommand.CloseRequest;
        }

        public void DoNewDokument(enLocation Location)
        {
            this.Add(Location).ObjectCommand = enObjectCommand.NewDokument;
        }

        public void DoLoadFromDatabase(enLocation Location)
        {
            this.Add(Location).ObjectCommand = enObjectCommand.LoadFromDatabase;
        }

        public void DoReloadFromDatabase(enLocation Location)
        {
            this.Add(Location).ObjectCommand = enObjectCommand.ReloadFromDatabase;
        }

        public TBaseObjectCommand UnpackObject(TBaseObjectTransportCommand transObj)
        {
            if (transObj == null)
                return null;

            TLocationProcessor LocationProcessor = new TLocationProcessor();
            // Setting OverrideSync before Add keeps the unpacked command from being marked with
            // the Add sync flag, so a received command is not packed and sent back again.
            OverrideSync = true;
            var cmd = Add(LocationProcessor.UnpackLocation(transObj.Location));
            cmd.Unpack(transObj);
            return cmd;
        }

        public TBaseObjectTransportCommand[] PackObjects()
        {
            // Counts first so the transport array has the exact size; the second loop must use the
            // same filter or indexing runs past the end or leaves null slots.
            int i = 0;

            foreach (TBaseObjectCommand cmd in this)
            {
                // Only commands with a sync flag and a Remote or Both location are packed;
                // local-only commands stay in the list.
                if (cmd.SyncFlagg != enSyncFlagg.None)
                {
                    if (cmd.Location == enLocation.Both || cmd.Location == enLocation.Remote)
                        i++;
                }
            }

            // Returns null rather than an empty array when nothing is to be sent, so callers must
            // check for null.
            if (i == 0)
                return null;

            var result = new TBaseObjectTransportCommand[i];
            i = 0;

            foreach (TBaseObjectCommand cmd in this)
            {
                if (cmd.SyncFlagg != enSyncFlagg.None)
                {
                    if (cmd.Location == enLocation.Both || cmd.Location == enLocation.Remote)
                    {
                        result[i] = cmd.Pack();
                        i++;
                    }

                }
            }

            return result;
        }

        public TBaseObjectCommand Add(enLocation Location)
        {
            // Location is set before the command is added to the list and again afterwards, with
            // the same value both times.
            TBaseObjectCommand result = new TBaseObjectCommand();
            result.Location = Location;
            base.Add(result);
            result.ParentCommandList = this;
            result.Location = Location;

            if (OverrideSync == false)
                result.UpdateSync(enSyncFlagg.Add);

            // OverrideSync is reset after every Add, so it suppresses the sync flag for exactly
            // one following command only.
            OverrideSync = false;

            return result;
        }
    }

    /// <summary>
    /// Defaults give empty strings rather than null for the values and a non-global request.
    /// </summary>
    public class CommandParameter
    {
        public string value1 { get; set; }
        public string value2 { get; set; }
        public string value3 { get; set; }
        public bool @global { get; set; }

        public CommandParameter()
        {
            value1 = string.Empty;
            value2 = string.Empty;
            value3 = string.Empty;
            @global = false;
        }

    }
}
