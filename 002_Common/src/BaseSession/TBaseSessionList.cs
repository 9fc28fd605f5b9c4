/*
 * Keeps sessions in a dictionary keyed by each session's DesktopSessionID. New builds a session
 * through the overridable Construct factory and links it back to this list, but does not store it.
 * Add and UnpackObject are the paths that store sessions, and both run under the static lockvar.
 * UnpackObject maps an incoming TTransportSession onto the stored session with the same ID. If
 * none matches and the transport reports no successful login, it registers a fresh session under
 * the transport's SessionID.
 */
using Common.BaseObject;
using Common.BaseSupervisor;
using Common.Constants;
using System;
using System.Collections.Generic;
using Common.Supervisor.Constants;


namespace Common.BaseSession
{
    public class TBaseSessionList : Dictionary<string, TBaseSession>
    {
        public TBaseSupervisor ParentSupervisor;
        /// <summary>
        /// Static, so this one lock serializes Add and UnpackObject across every session list
        /// instance, not per list.
        /// </summary>
        public static object lockvar = "";


        #region Construct

        /// <summary>
        /// Factory hook that lets subclasses return their own session type; the base version
        /// ignores Scope. New and UnpackObject create sessions only through this method.
        /// </summary>
        public virtual TBaseSession Construct(string Scope = "")
        {
            return new TBaseSession();
        }
        #endregion



        #region New
        /// <summary>
        /// The result has a fresh GUID string as DesktopSessionID and points back to this list, but
        /// it is not in the dictionary yet; the caller has to add it.
        /// </summary>
        public TBaseSession New(string Scope = "")
        {
            /// Neue Session holen
            TBaseSession newSession = Construct(Scope);
            /// DesktopSessionID zuweisen
            newSession.DesktopSessionID = Guid.NewGuid().ToString();
            newSession.ParentSessionList = this;
            return newSession;
        }


        #endregion

        #region Add
        public TBaseSession Add(string Username, string Password, enAuthState authState, EnSessionType sessionType, int LanguageId, int? Mandant = null, string Scope = "")
        {
            // Creating, filling and storing the session happen as one step with respect to
            // UnpackObject, which takes the same lock.
            lock (lockvar)
            {
                /// neue Session holen
                TBaseSession newSession = New(Scope);
                /// Bei einem User, der eine neue Session erstellen will Authinfos zuweisen
                if (Username != null)
                {
                    /// AuthInfoObjekt erstellen
                    newSession.AuthInfo = new TAuthInfo();
                    newSession.AuthInfo.Username = Username;
                    newSession.AuthInfo.Password = Password;
                    newSession.AuthInfo.LanguageID = LanguageId;
                    newSession.AuthInfo.AuthState = authState;
                    newSession.AuthInfo.SessionType = sessionType;
                    // Mandant is stored as its decimal text, e.g. 7 becomes "7"; when it is null
                    // the AuthInfo field is left untouched.
                    if (Mandant.HasValue) newSession.AuthInfo.Mandant = Mandant.Value.ToString();
                }
                /// Session anfuegen
                Add(newSession.DesktopSessionID, newSession);
                return newSession;
            }
        }
        #endregion

        #region PackObjects
        private TTransportSession[] PackObjects()
        {
            return null;
        }
        #endregion

        #region FindUserInSession
        /// <summary>
        /// Linear scan that returns the first session other than ownSession whose AuthInfo username
        /// equals Username. A session without AuthInfo compares as null, so a null Username matches
        /// such sessions. Any exception during the scan is swallowed and the result is null.
        /// </summary>
        public TBaseSession FindUserInSession(string Username, TBaseSession ownSession)
        {
            try
            {
                foreach (TBaseSession session in Values)
                {
                    if (session.AuthInfo?.Username == Username && session != ownSession)
                    {
                        /// Gefunden
                        return session;
                    }
                }
            }
            catch
            {
            }
            /// Nicht gefunden
            return null;
            
        }

        #endregion



        #region UnpackExtender
        /// <summary>
        /// UnpackObject calls this for each stored session whose ID did not match, and it returns
        /// any non-null result as the unpacked session. The base version returns null, so the scan
        /// simply continues, and the caller ignores exceptions from overrides.
        /// </summary>
        public virtual TBaseSession UnpackExtender(TTransportSession transSession, TBaseSession SessionItem)
        {
            return null;
        }

        #endregion

        #region UnpackObject
        /// <summary>
        /// The match is found by a linear scan comparing DesktopSessionID with the transport's
        /// SessionID. The first match is updated in place via Unpack and returned. If nothing
        /// matches, the request either fails or creates a new session, depending on LoginResult.
        /// </summary>
        public TBaseSession UnpackObject(TTransportSession transSession)
        {
            if (transSession == null)
            {
                return null;
            }
            lock (lockvar)
            {
                /// Schauen, ob es eine Session gibt, die passt
                foreach (TBaseSession SessionItem in Values)
                {
                    if (SessionItem != null && SessionItem.DesktopSessionID == transSession.SessionID)
                    {
                        // A session flagged as kicked is refused with an exception instead of
                        // being updated, so the client cannot keep using it.
                        if (SessionItem.Kicked)
                        {
                            throw new Exception("Sie wurden ausgeloggt");
                        }
                        /// Ja, also Objekte reinholen
                        SessionItem.Unpack(transSession);
                        return SessionItem;
                    }
                    try
                    {
                        var ret = UnpackExtender(transSession, SessionItem);
                        if (ret != null)
                        {
                            return ret;
                        }
                    }
                    catch { }
                }

                /// Wenn die Loginresult der Session erfolgreich ist, aber keine lokale Session vorhanden ist. Wurde der Server neu gestartet -> Error
                if (transSession.LoginResult == enLoginResult.Success)
                {
                    // No stored session matched, yet the client reports a successful login. The
                    // call fails here instead of silently creating an empty session for it.
                    throw new Exception("Server wurde neu gestartet");
                }
                /// Sonst eine neue Session erstellen
                TBaseSession newSession = Construct("");
                // The new session keeps the client's SessionID, so later transports with the same
                // ID find it in the scan above.
                newSession.DesktopSessionID = transSession.SessionID;
                newSession.Unpack(transSession);

                newSession.ParentSessionList = this;
                this.Add(newSession.DesktopSessionID, newSession);

                return newSession;
            }
        }
        #endregion


        /// <summary>
        /// Calls ProcessSession on each stored session in dictionary enumeration order.
        /// </summary>
        public void ProcessSessions()
        {
            foreach (TBaseSession sessionItem in Values)
                sessionItem.ProcessSession();
        }

        #region Add
        /// <summary>
        /// Wrapper with the arguments in reversed order. Like Dictionary.Add, it throws if Key is
        /// already present.
        /// </summary>
        private void Add(TBaseSession Session, string Key)
        {
            this.Add(Key, Session);
        }
        #endregion
    }
}
