/*
 * Carries one session's state between client and server, written to and read from an AltSerializer
 * stream. Serialize and Deserialize must handle the same fields in the same order: session ID,
 * command byte and login-result byte first. Then come three presence-flagged optional objects and
 * a counted array of transport objects. The server-call return value follows as counted string
 * chunks, and four direct-execution values come last. Serialize also changes the instance: it
 * recomputes LoginResult from AuthInfo and drops null entries from TransportObjects.
 */
using Common.BaseObject;
using Common.Constants;
using System;
using System.Linq;
using AltSerialize;
using DavidUtil;

namespace Common.BaseSession
{
    /// <summary>
    /// Alles was zu einer Session gehoert wird transportiert
    /// </summary>
    [Serializable]
    public class TTransportSession
    {
        public string SessionID;
        public enSessionCommand SessionCommand;
        public enLoginResult LoginResult; /// Wird vom Server gesetzt 
        public TAuthInfo AuthInfo;
        public TTransportObject[] TransportObjects;
        /// <summary>
        /// Hier wird das DiffTransportObjekt (TransportBack auf Server) von Client auf Server uebertragen
        /// </summary>
        public TTransportGuiObject OutgoingDiffObject;
        /// <summary>
        /// Hier wird das DiffTransportObjekt (TransportBack auf Server) von Server auf Client uebertragen
        /// </summary>
        public TTransportGuiObject IncomingDiffObject;
        public object ReturnValueServerCall;

        /// <summary>
        /// Reads in exactly the order Serialize writes. Each bool flag says whether an optional
        /// object follows, so any part that is absent stays null.
        /// </summary>
        public static TTransportSession Deserialize(AltSerializer reader)
        {
            var transportSession = new TTransportSession();
            transportSession.SessionID = reader.ReadString();
            transportSession.SessionCommand = (enSessionCommand)reader.ReadByte();
            transportSession.LoginResult = (enLoginResult)reader.ReadByte();
            var hasAuthInfo = reader.ReadBool();
            if (hasAuthInfo)
            {
                transportSession.AuthInfo = TAuthInfo.Deserialize(reader);
            }
            var hasOutgoingDiffObject = reader.ReadBool();
            if (hasOutgoingDiffObject)
            {
                transportSession.OutgoingDiffObject = TTransportGuiObject.Deserialize(reader);
            }
            var hasIncomingDiffObject = reader.ReadBool();
            if (hasIncomingDiffObject)
            {
                transportSession.IncomingDiffObject = TTransportGuiObject.Deserialize(reader);
            }
            var transportObjectsLength = reader.ReadInt32();
            // A count of 0 leaves TransportObjects null, so an empty array on the sending side
            // arrives as null.
            if(transportObjectsLength > 0)
            {
                transportSession.TransportObjects = new TTransportObject[transportObjectsLength];
                for (int i = 0; i < transportObjectsLength; i++)
                {
                    transportSession.TransportObjects[i] = TTransportObject.Deserialize(reader);
                }
            }
           

            // Serialize always writes at least one chunk. The loop concatenates them back into the
            // full string before it is turned into an object.
            int stringChunkCount = reader.ReadInt32();
            string serializedReturnValueServerCall = string.Empty;
            for (int i = 0; i < stringChunkCount; i++)
            {
                serializedReturnValueServerCall += reader.ReadString();
            }
            // Two steps undo the sender's string serialization: the string first yields a byte
            // array, which is then deserialized into the object.
            var serializedReturnValueBytes = (byte[])TDavidTransportHelper.DeserializeFromString(serializedReturnValueServerCall, true);
            transportSession.ReturnValueServerCall = TDavidTransportHelper.DeserializeFromBytes(serializedReturnValueBytes, true);

            transportSession.ExecuteDirektMethodName = reader.ReadString();
            transportSession.ExecuteDirektBaseObjectName = reader.ReadString();
            transportSession.ExecuteDirektSerializedParameters = reader.ReadString();
            // The result was written with the helper's non-byte mode (false), so it is read back
            // with the same mode.
            transportSession.ExecuteDirektMethodObjektResult = TDavidTransportHelper.DeserializeFromString(reader.ReadString(), false);

            return transportSession;
        }


        /// <summary>
        /// Writes fields in the order Deserialize reads them; any change here must be mirrored
        /// there.
        /// </summary>
        public void Serialize(AltSerializer writer)
        {
            writer.Write(SessionID);
            writer.Write((byte)SessionCommand);

            /// Login abklaeren
            /// Faelle
            /// 1) AuthInfo vorhanden = Alle Faelle bis auf 2)
            /// 2) nicht vorhanden, dann LoginResultat 'None' setzen

            if(AuthInfo != null)
            {
                /// Hier den LoginResult so umsetzen, dass er am Client ankommt
                LoginResult = AuthInfo.LoginResult; 
            }
            else
            {
                // Without AuthInfo the receiver always gets None, whatever LoginResult held
                // before.
                LoginResult = enLoginResult.None;
            }

            // LoginResult is always written, even when AuthInfo itself is withheld below.
            writer.Write((byte)LoginResult);
            /// AUTHINFO schreiben
            if (AuthInfo != null && (AuthInfo.SyncCounter < TAuthInfo.MaxSyncCounter || AuthInfo.AuthState == enAuthState.Logout))
            {
                // AuthInfo is sent only while its SyncCounter is below TAuthInfo.MaxSyncCounter,
                // or on Logout. Otherwise a false flag is written and the receiver's AuthInfo
                // stays null.
                writer.Write(true);
                AuthInfo.Serialize(writer);
            }
            else writer.Write(false);

            if (this.OutgoingDiffObject != null)
            {
                writer.Write(true);
                OutgoingDiffObject.Serialize(writer);
            }
            else writer.Write(false);

            if (this.IncomingDiffObject != null)
            {
                writer.Write(true);
                IncomingDiffObject.Serialize(writer);
            }
            else writer.Write(false);

            int count = 0;
            if (TransportObjects != null)
            {
                // Null entries are removed and the field is replaced, so the written count matches
                // the objects written and the caller sees the filtered array afterwards.
                TransportObjects = TransportObjects.Where(o => o != null).ToArray();
                count = TransportObjects.Length;
                writer.Write(count);
                for (int i = 0; i < count; i++)
                {
                    TransportObjects[i].Serialize(writer);
                }
            }
            else
            {
                writer.Write(count);
            }

            // ReturnValueServerCall kann auch null sein
            var serializedReturnValueServerCall = TDavidTransportHelper.SerializeToString(ReturnValueServerCall, true);
            // Chunk size in characters, 10,485,760; only longer return-value strings are split.
            var chunkSize = 10 * 1024 * 1024; //https://social.msdn.microsoft.com/Forums/en-US/eb5812ff-a7ae-4acc-8d87-3e0f21310461/the-maximum-length-of-a-system-string-object-in-net-30?forum=csharpgeneral
            if(serializedReturnValueServerCall.Length > chunkSize)
            {
                // Ceiling division: 25,000,000 characters give 2 full chunks plus a remainder, so
                // 3 chunks of 10,485,760, 10,485,760 and 4,028,480 characters.
                int stringChunkCount = serializedReturnValueServerCall.Length / chunkSize;
                if(serializedReturnValueServerCall.Length % chunkSize != 0)
                {
                    stringChunkCount++;
                }
                writer.Write(stringChunkCount);
                for (int i = 0; i < stringChunkCount; i++)
                {
                    int startIndex = i * chunkSize;
                    int endIndex = startIndex + chunkSize;
                    // Clamps the last chunk to the end of the string.
                    if(endIndex > serializedReturnValueServerCall.Length)
                    {
                        endIndex = serializedReturnValueServerCall.Length;
                    }

                    var chunkLength = endIndex - startIndex;
                    writer.Write(serializedReturnValueServerCall.Substring(startIndex, chunkLength));
                }
                
            }
            else
            {
                // A string of at most chunkSize characters, including exactly chunkSize, still
                // goes with a count of 1, so the reader's loop needs no special case.
                writer.Write(1);
                writer.Write(serializedReturnValueServerCall);
            }
            
            // The four direct-execution values come after the return value, in the same order
            // Deserialize reads them.
            writer.Write(ExecuteDirektMethodName);
            writer.Write(ExecuteDirektBaseObjectName);
            writer.Write(ExecuteDirektSerializedParameters);
            writer.Write(TDavidTransportHelper.SerializeToString(ExecuteDirektMethodObjektResult, false));
            
        }

        public string ExecuteDirektMethodName { get; set; }

        public string ExecuteDirektBaseObjectName { get; set; }

        public string ExecuteDirektSerializedParameters { get; set; }
        public object ExecuteDirektMethodObjektResult { get; set; }
    }
}
