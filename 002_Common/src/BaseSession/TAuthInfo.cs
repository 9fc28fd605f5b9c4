/*
 * Carries a user's login, client, licence and session settings between client and server, and
 * converts them to and from an AltSerializer stream. Serialize writes every field except
 * SessionOwner in one fixed order, and the static Deserialize reads them back in exactly that
 * order. The two methods must therefore change together: a field added, removed or moved in one
 * shifts every later read. Dictionaries and licence data are first flattened into single strings
 * using the #!#, #?# and __ delimiters, and list fields into JSON or transport strings, so each
 * goes into the stream as one string. The user-setting helpers edit the local userSettings list
 * and flag changes through SyncCounter.
 */
using AltSerialize;

using Common.BaseSupervisor;
using Common.Constants;
using Common.Supervisor.BaseSession;
using Common.Supervisor.Constants;
using Common.Supervisor.StateModul;

using DavidHelperUtil;
using DavidUtil;
using Newtonsoft.Json;
using RestSharp;
using System.Collections.Generic;
using System;
using System.Text;
using System.Web.Script.Serialization;
using System.Linq;
using System.Windows.Forms;

namespace Common.BaseSession
{
	/// <summary>
	/// Klasse zum Übertrangen der User-/NotUserspezifischen Authinformationen vom Client zum Server und vice versa.
	/// </summary>
	/// <example>
	/// Theoretisches Codebeispiel zur Übertragung von Speditionsdaten vom Client zum Server.
	/// Das aktuelle Layout für den Server ist in diesem Fall die Spedition.
	/// <code>
	/// 
	///		public static class Spedition
	///			{
	///			#region Consts and Mambers
	///			
	///			 static TSpedition mSpedition = new TSpedition();
	///			public static void Save(TSpedition Spedition)
	///				{ mSpedition = Spedition; }
	///
	///			public static TSpedition Get()
	///				{ return mSpedition;}
	///			#endregion
	///			#region Client and ServerProcedures
	///			static AltSerializer SaveToStream()
	///				{
	///				AltSerializer writer = new AltSerializer();
	///				writer.Write(mSpedition.Ready);
	///				writer.Write(mSpedition.ID);
	///				writer.Write(mSpedition.Name);
	///				writer.Write(mSpedition.OrtID);
	///				}
	///			static void ReadFromStream(AltSerializer reader)
	///				{
	///				mSpedition.Ready = reader.ReadBool();
	///				mSpedition.ID = reader.ReadLong();
	///				mSpedition.Name =  reader.ReadString();
	///				mSpedition.OrtID = reader.ReadLong();
	///				}
	///			#endregion
	///			#region Client- Procedures
	///			public static void SaveToClient()
	///				{
	///				AltSerializer Writer = new AltSerializer();
	///				Writer.AddMethod(typeof(SpeditionManager).GetMethod("GetSpedition", BindingFlags.Static | BindingFlags.NonPublic),new object[] {});
	///				AuthInfo.Self.Request(true,Writer.ToBytes());
	///				}
	///			public static void SaveToServer()
	///				{
	///				AltSerializer Writer = new AltSerializer();
	///				Writer.AddMethod(typeof(SpeditionManager).GetMethod("Set", BindingFlags.Static | BindingFlags.Public),new object[] {}); 
	///				AuthInfo.Self.Request(true,Writer.ToBytes());
	///				}
	///			#endregion
	///			#region Server- Procedures
	///			public static byte[] SaveToClient(byte[] fromClient)
	///				{
	///				AltSerializer writer = SaveToStream();
	///				return writer.ToBytes();
	///				}
	///			public static void SaveToServer(byte[] fromClient)
	///				{ readFromStream(new AltSerializer(fromClient)); }
	///			#endregion
	///		}
	/// </code>	
	/// </example>
	[Serializable]
	public class TAuthInfo
	{
		/// <summary>
		/// Über den Sessioninformationen kann ein beliebiger String hinterlegt werden,
		/// wenn Sessions erstellt werden, aber kein User eingelogt ist.
		/// Wird für die Ausgabe in Logdateien verwendet, in welchen man erkennen können
		/// soll, welche Art von (unsichtbarer) Session gerade aktiv ist.
		/// </summary>
		public String SessionOwner = String.Empty;
		public String Username = String.Empty;
		public long UserID = long.MinValue;
		public String Password = String.Empty;
		public DateTime LetzterLoginAm = DateTime.MinValue;
		public Int32 LoginVersuche = 0;
		public String UserDMSName = String.Empty;
		public String UserDMSPass = String.Empty;

		public String MachineName = String.Empty;
		public String Mandant = String.Empty;
		public String MandantName = String.Empty;
		public String MandantList = String.Empty;
		public String EanvSystem = String.Empty;
		/// <summary>
		/// This is a property with no initializer, so it starts as null, unlike the string fields
		/// around it, which start empty.
		/// </summary>
		public String ServerVersion { get; set; }
		public enLoginResult LoginResult = enLoginResult.None;
		public String LoginResultMessage = String.Empty;
		public enAuthState AuthState = enAuthState.None;
		public EnSessionType SessionType = EnSessionType.Undefined;
		public String DMSSystem = String.Empty;
		public String DMSUrl = String.Empty;
		public String TapiLine = String.Empty;
		public string SignPadHost = string.Empty;
		public string AusweisscannerHost = string.Empty;
		public string DavidInfoUrl = string.Empty;
		public string DavidInfoIntervall = string.Empty;

		public long LanguageID = long.MinValue;
		/// <summary>
		/// This is the first value in the stream. AddOrUpdateUserSetting sets it to MaxSyncCounter
		/// - 1, which is 2.
		/// </summary>
		public Int32 SyncCounter;
		/// <summary>
		/// Because it is static, it is not part of the serialized stream.
		/// </summary>
		public static readonly int MaxSyncCounter = 3;

		public bool AdminUser = false;
		public bool ExtendedRights = false;

		public long DispoKfzID = long.MinValue;
		public string Standort = string.Empty;

		/// <summary>
		/// This list is sent as JSON. A null list is written as the text null and arrives as null.
		/// </summary>
		public List<EnumTelematikSystem> AvailableTelematikSystems;

		public bool ShowErzModules = false;
		public bool ShowEntModules = false;
		public string WebReportingUrl = string.Empty;
		public string WebReportingPath = string.Empty;
		public bool AnyWebReportingPermissions = false;

		/// <summary>
		/// Values travel as text together with their type name. Only Int64, Int32, double and bool
		/// are rebuilt as those types; any other type arrives as a string, and null arrives as
		/// null.
		/// </summary>
		public Dictionary<string, object> MandantSettings = new Dictionary<string, object>();
		public Dictionary<int, string> TelematikStatus = new Dictionary<int, string>();
		public Dictionary<int, string> Translation = new Dictionary<int, string>();
		/// <summary>
		/// This is keyed by module name, and IsFibuSystem looks up the TFibu module here.
		/// </summary>
		public TBaseLicenceInfo LicenceInfo { get; set; }
		public TBasePermissionInfo PermissionInfo;

		[Obsolete("Nicht nutzen. Stattdessen: BOListSystemParameter bzw, ServerObject.GetParamValue", false)]
		public Dictionary<string, string> SystemParameter = new Dictionary<string, string>();

		/// <summary>
		/// This is serialized as a count followed by length-prefixed byte blocks. A null list and
		/// an empty list both arrive as null.
		/// </summary>
		public List<TStateModul> StateModuls;

		public String UserVorname = String.Empty;
		public String UserNachname = String.Empty;

		public String ServerURL = String.Empty;

		public long MandantWaehrungID = long.MinValue;
		public String MandantWaehrung = String.Empty;

		public long StaatID = long.MinValue;
		public String Staat = String.Empty;
		public String StaatKZ = String.Empty;

		public TTransportKameraSettings kameraSettings = new TTransportKameraSettings();

		/// <summary>
		/// Null is written as -1, so a real start tab of -1 cannot be sent; it arrives as null.
		/// </summary>
		public int? EntAuftragStartTab;

		public List<UserSetting> userSettings = new List<UserSetting>();

		public List<string> Applications = new List<string>();
		public bool NachkommaRefresh;

		public void AddOrUpdateUserSetting(EnumUserSettingCode code, string key, string value)
		{
			// Entries are matched on the pair of code and key. If several entries share a pair,
			// the first one wins.
			UserSetting setting = userSettings.FirstOrDefault(o => o.Code == code && o.Key == key);
			if (setting == null)
			{
				// A new entry takes the current UserID, so UserID must be set before settings are
				// added if the entry should carry it.
				setting = new UserSetting
				{
					UserID = UserID,
					Code = code,
					Key = key
				};
				userSettings.Add(setting);
			}
			
			setting.Value = value;
			// Both flags are set for new and existing entries alike, even when the value has not
			// changed.
			setting.NeedsProcessing = true;
			// Every change resets the counter to 2, which is MaxSyncCounter 3 minus 1.
			SyncCounter = MaxSyncCounter - 1;
		}

		public string GetUserSetting(EnumUserSettingCode code, string key)
		{
			// An empty string is returned when nothing matches, so callers cannot tell a missing
			// setting from one stored as empty.
			string value = string.Empty;
			UserSetting setting = userSettings.FirstOrDefault(o => o.Code == code && o.Key == key);
			if (setting != null)
			{
				value = setting.Value;
			}

			return value;
		}

		/// <summary>
		/// Die Datenbank Verbindung wird erst benutzt wenn ein User gültig authentifiziert ist.
		/// Somit muss der User sowieso als Ersteres übertragen werden, man kann die Übertragungsreihenfolge also so definieren,
		/// dass wenn die Verbindung noch nicht gültig ist, sie befüllt wird. (1)
		/// Danach müssen alle Userspezifischen, nicht authgruppenspezifischen Informationen übertragen werden. (2)
		/// Danach können alle Übrigen authgruppenspezifischen (3) und Systeminformationen (4) gültig übertragen werden.
		/// </summary>
		/// <param name="writer">Ein AltSerializer in welchen das Serialisat vorhanden ist.</param>
		public void Serialize(AltSerializer writer)
		{
			// Deserialize reads SyncCounter first. Every later write must have a read at the same
			// position and of the same type in Deserialize.
			writer.Write(SyncCounter);
			#region User invariant information (non session spezific but db-auth-category-specific)
			writer.Write(Username);
			writer.Write(UserID);
			writer.Write(Password);						//(1)
			writer.Write(LetzterLoginAm);
			writer.Write(LoginVersuche);
			writer.Write(UserDMSName);
			writer.Write(UserDMSPass);
			#endregion
			#region Machine specific information (non session spezific and db-auth-category-sepcific)
			writer.Write(MachineName);
			writer.Write(Mandant);
			writer.Write(MandantList);
			writer.Write(EanvSystem);
			writer.Write(ServerVersion);
			#endregion
			#region Session specific information
			// Enums are written as a single byte, so their underlying values must stay within 0 to
			// 255 to survive the round trip.
			writer.Write((Byte)LoginResult);
			writer.Write(LoginResultMessage);
			writer.Write((Byte)AuthState);
			writer.Write((Byte)SessionType);
			writer.Write(LanguageID);                   //(2)
			writer.Write(AdminUser);
			writer.Write(ExtendedRights);
			#endregion
			#region UserSpecific inforamtion from db-authcategory (3)
			writer.Write(MandantName);
			writer.Write(DMSSystem );
			writer.Write(DMSUrl );

			writer.Write(TapiLine);
			writer.Write(SignPadHost);
			writer.Write(AusweisscannerHost);
			writer.Write(DavidInfoUrl);
			writer.Write(DavidInfoIntervall);
			writer.Write(DispoKfzID);
			// A null list becomes the JSON text null, which Deserialize<T> maps back to null.
			writer.Write(GetJsonString(AvailableTelematikSystems));
			writer.Write(Standort);
			writer.Write(ShowErzModules);
			writer.Write(ShowEntModules);
			writer.Write(WebReportingUrl);
			writer.Write(WebReportingPath);
			writer.Write(AnyWebReportingPermissions);
			// Each dictionary becomes one delimited string; the helper methods below define the
			// formats.
			writer.Write(SerializeMandantSettings());
			writer.Write(SerializeTelematikstatus());
			writer.Write(SerializeTranslation());
			// A null LicenceInfo is written as the bare delimiter #!#, which
			// DeserializeLicenceInfo turns back into null.
			writer.Write(SerializeLicenceInfo());
			// A null PermissionInfo is sent as an empty string.
			writer.Write(PermissionInfo == null ? string.Empty : PermissionInfo.ToString());
			writer.Write(SerializeGlobalParameter());
			writer.Write(EntAuftragStartTab.HasValue ? EntAuftragStartTab.Value : -1);
			// The count is written even when StateModuls is null, as 0, so the reader always finds
			// an Int32 at this position.
			int stateModulCount = 0;
			if (StateModuls != null)
				stateModulCount = StateModuls.Count;
			writer.Write(stateModulCount);

			if (StateModuls != null)
			{
				foreach (TStateModul stateModul in StateModuls)
				{
					// Each module is written as its byte length followed by its bytes. The reader
					// can then take exactly that many bytes without knowing the module's own
					// format.
					byte[] data = stateModul.Serialized();
					writer.Write(data.Length);
					writer.Write(data);
				}
			}
			
			#endregion		
			#region Desktop specific informations (4)
			writer.Write(UserVorname);
			writer.Write(UserNachname);

			writer.Write(ServerURL);

			writer.Write(MandantWaehrungID);
			writer.Write(MandantWaehrung);

			writer.Write(StaatID);
			writer.Write(Staat);
			writer.Write(StaatKZ);
			writer.Write(NachkommaRefresh);

			// These three values go through TDavidTransportHelper as strings. Deserialize casts
			// them back to TTransportKameraSettings, List<UserSetting> and List<string>, so the
			// types written here must match those casts.
			writer.Write(TDavidTransportHelper.SerializeToString(kameraSettings, false));

			writer.Write(TDavidTransportHelper.SerializeToString(userSettings, false));

			writer.Write(TDavidTransportHelper.SerializeToString(Applications, false));
			#endregion
		}
		/// <summary>
		/// Die Datenbank Verbindung wird erst benutzt wenn ein User gültig authentifiziert ist.
		/// Somit muss der User sowieso als Ersteres übertragen werden, man kann die Übertragungsreihenfolge also so definieren,
		/// dass wenn die Verbindung noch nicht gültig ist, sie befüllt wird. (1)
		/// Danach müssen alle Userspezifischen, nicht authgruppenspezifischen Informationen übertragen werden. (2)
		/// Danach können alle Übrigen authgruppenspezifischen (3) und Systeminformationen (4) gültig übertragen werden.
		/// </summary>
		/// <param name="reader">Ein AltSerializer welchem im ctor der Seriale schon übergeben wurde.</param>
		public static TAuthInfo Deserialize(AltSerializer reader)
		{
			// The new object starts from its field defaults, so SessionOwner, which is never read
			// from the stream, stays empty.
			TAuthInfo result = new TAuthInfo { };
			// From here on, reads follow Serialize one for one; a missed or extra read shifts
			// every field after it.
			result.SyncCounter = reader.ReadInt32();
			#region User invariant information (non session spezific)
			result.Username = reader.ReadString();
			result.UserID = reader.ReadInt64();
			result.Password = reader.ReadString();				//(1)
			result.LetzterLoginAm = reader.ReadDateTime();
			result.LoginVersuche = reader.ReadInt32();
			result.UserDMSName = reader.ReadString();
			result.UserDMSPass = reader.ReadString();
			#endregion
			#region Machine specific information (non session spezific)
			result.MachineName = reader.ReadString();
			result.Mandant = reader.ReadString();
			result.MandantList = reader.ReadString();
			result.EanvSystem = reader.ReadString();
			result.ServerVersion = reader.ReadString();
			#endregion
			#region Session specific information
			result.LoginResult = (enLoginResult)reader.ReadByte();
			result.LoginResultMessage = reader.ReadString();
			result.AuthState = (enAuthState)reader.ReadByte();
			result.SessionType = (EnSessionType)reader.ReadByte();
			result.LanguageID = reader.ReadInt64();      //(2)
			result.AdminUser = reader.ReadBool();
			result.ExtendedRights = reader.ReadBool();
			#endregion
			#region UserSpecific inforamtion from db-authcategory (3)
			result.MandantName = reader.ReadString();
			result.DMSSystem = reader.ReadString();
			result.DMSUrl = reader.ReadString();
			
			result.TapiLine = reader.ReadString();
			result.SignPadHost = reader.ReadString();
			result.AusweisscannerHost = reader.ReadString();
			result.DavidInfoUrl = reader.ReadString();
			result.DavidInfoIntervall = reader.ReadString();
			result.DispoKfzID = reader.ReadInt64();
			result.AvailableTelematikSystems = Deserialize<List<EnumTelematikSystem>>(reader.ReadString());
			result.Standort = reader.ReadString();
			result.ShowErzModules = reader.ReadBool();
			result.ShowEntModules = reader.ReadBool();
			result.WebReportingUrl = reader.ReadString();
			result.WebReportingPath = reader.ReadString();
			result.AnyWebReportingPermissions = reader.ReadBool();
			// Each of these reads one string and rebuilds the collection with the matching helper
			// further down.
			result.MandantSettings = DeserializeMandantSettings(reader.ReadString());
			result.TelematikStatus = DeserializeTelematikStatus(reader.ReadString());
			result.Translation = DeserializeTranslation(reader.ReadString());
			result.LicenceInfo = DeserializeLicenceInfo(reader.ReadString());
			result.PermissionInfo = TBasePermissionInfo.FromString(reader.ReadString());
			result.SystemParameter = DeserializeGlobalParameter(reader.ReadString());
			int startTab = reader.ReadInt32();
			// -1 is the marker Serialize writes for null.
			result.EntAuftragStartTab = startTab == -1 ? (int?)null : startTab;
			#endregion
			#region Desktop specific
			// Serialize writes this count as part of its region 3, directly after the start tab,
			// so the stream position matches even though the region label here is different.
			int stateModulCount = reader.ReadInt32();
			// With a count of 0, StateModuls stays null rather than becoming an empty list.
			if (stateModulCount > 0)
			{
				result.StateModuls = new List<TStateModul>();
				for (int i = 0; i < stateModulCount; i++)
				{
					// Reads the length prefix, then exactly that many bytes for one module.
					int dataSize = reader.ReadInt32();
					result.StateModuls.Add(TStateModul.Deserialize(reader.ReadBytes(dataSize)));
				}
			}


			result.UserVorname = reader.ReadString();
			result.UserNachname = reader.ReadString();

			result.ServerURL = reader.ReadString();

			result.MandantWaehrungID = reader.ReadInt64();
			result.MandantWaehrung = reader.ReadString();

			result.StaatID = reader.ReadInt64();
			result.Staat = reader.ReadString();
			result.StaatKZ = reader.ReadString();
			result.NachkommaRefresh = reader.ReadBool();

			result.kameraSettings = (TTransportKameraSettings)TDavidTransportHelper.DeserializeFromString(reader.ReadString(), false);
			result.userSettings = (List<Supervisor.BaseSession.UserSetting>)TDavidTransportHelper.DeserializeFromString(reader.ReadString(), false);
			result.Applications = (List<string>)TDavidTransportHelper.DeserializeFromString(reader.ReadString(), false);
			#endregion			
			return result;
		}

		#region Settings
		/// <summary>
		/// #!# separates entries, #?# separates key and value within an entry, and __ separates
		/// type name and value in mandant settings. Keys and values must not contain these
		/// sequences, or they split wrongly when read back.
		/// </summary>
		private const string DELIMITER_SETTINGS = "#!#";
		private const string DELIMITER_KEYVALUEPAIR = "#?#";
		/// <summary>
		/// zum zwischenspeichern von datentype-assemblyname, da einmalig pro settings KeyValuePair
		/// </summary>
		private const string DELIMITER_TYPE_VALUE = "__";
		/// <summary>
		/// This text marks a null value in mandant settings and in licence module entries.
		/// </summary>
		private const string NULL = "DBNull";
		/// <summary>
		/// Builds entries of the form key#?#typename__value, joined by #!#. For example, key
		/// FSystem with the Int32 value 5 becomes FSystem#?#, then the assembly-qualified name of
		/// Int32, then __5. A null value uses System.Object as the type and DBNull as the value.
		/// </summary>
		private string SerializeMandantSettings()
		{
			StringBuilder sbMandantSettings = new StringBuilder();

			foreach (KeyValuePair<string, object> keyValuePair in this.MandantSettings)
			{
				string name = typeof(object).ToString();
				string value = NULL;

				if (keyValuePair.Value != null)
				{
					name = keyValuePair.Value.GetType().AssemblyQualifiedName;
					value = keyValuePair.Value.ToString();
				}

				// The delimiter goes only between entries, so an empty dictionary produces an
				// empty string.
				if (sbMandantSettings.Length > 0)
				{
					sbMandantSettings.Append(DELIMITER_SETTINGS);
				}

				sbMandantSettings.Append(keyValuePair.Key);
				sbMandantSettings.Append(DELIMITER_KEYVALUEPAIR);
				sbMandantSettings.Append(name);
				sbMandantSettings.Append(DELIMITER_TYPE_VALUE);
				sbMandantSettings.Append(value);
			}

			return sbMandantSettings.ToString();
		}

		/// <summary>
		/// Sendet den Telematikstatus an den Client
		/// </summary>
		/// <returns></returns>
		private string SerializeTelematikstatus()
		{
			// Uses the same key#?#value format, without a type part. A null value is sent as an
			// empty string, so it arrives as an empty string, not null.
			StringBuilder sbTelematikstatus = new StringBuilder();

			foreach (KeyValuePair<int, string> keyValuePair in this.TelematikStatus)
			{
				string value = string.Empty;
				if (keyValuePair.Value != null)
				{
					value = keyValuePair.Value.ToString();
				}

				if (sbTelematikstatus.Length > 0)
				{
					sbTelematikstatus.Append(DELIMITER_SETTINGS);
				}

				sbTelematikstatus.Append(keyValuePair.Key);
				sbTelematikstatus.Append(DELIMITER_KEYVALUEPAIR);
				sbTelematikstatus.Append(value);
			}

			return sbTelematikstatus.ToString();
		}

		/// <summary>
		/// Sendet die Uebersetzung an den Client
		/// </summary>
		/// <returns></returns>
		private string SerializeTranslation()
		{
			// Uses the same format as the telematik status: int key, #?#, then the text, with null
			// values sent as empty strings.
			StringBuilder sbTranslation = new StringBuilder();

			foreach (KeyValuePair<int, string> keyValuePair in this.Translation)
			{
				string value = string.Empty;
				if (keyValuePair.Value != null)
				{
					value = keyValuePair.Value.ToString();
				}

				if (sbTranslation.Length > 0)
				{
					sbTranslation.Append(DELIMITER_SETTINGS);
				}

				sbTranslation.Append(keyValuePair.Key);
				sbTranslation.Append(DELIMITER_KEYVALUEPAIR);
				sbTranslation.Append(value);
			}

			return sbTranslation.ToString();
		}

		/// <summary>
		/// Sendet die globalen Einstellungen an den Client
		/// </summary>
		/// <returns></returns>
		private string SerializeGlobalParameter()
		{
			// Uses the same format as the telematik status, with string keys. This is the only
			// writer of the obsolete SystemParameter dictionary.
			StringBuilder sbGlobalParams = new StringBuilder();

			foreach (KeyValuePair<string, string> keyValuePair in this.SystemParameter)
			{
				string value = string.Empty;
				if (keyValuePair.Value != null)
				{
					value = keyValuePair.Value.ToString();
				}

				if (sbGlobalParams.Length > 0)
				{
					sbGlobalParams.Append(DELIMITER_SETTINGS);
				}

				sbGlobalParams.Append(keyValuePair.Key);
				sbGlobalParams.Append(DELIMITER_KEYVALUEPAIR);
				sbGlobalParams.Append(value);
			}

			return sbGlobalParams.ToString();
		}

		/// <summary>
		/// Empfang der Mandanteneinstellungen vom Server
		/// </summary>
		/// <param name="SerializedDictionary"></param>
		/// <returns></returns>
		private static Dictionary<string, object> DeserializeMandantSettings(string SerializedDictionary)
		{
			Dictionary<string, object> settings = new Dictionary<string, object>();

			if (!string.IsNullOrEmpty(SerializedDictionary))
			{
				// StringSplitOptions.None keeps empty pieces, so every entry keeps its key and
				// value positions.
				string[] keyValuePairs = SerializedDictionary.Split(new string[] { DELIMITER_SETTINGS }, StringSplitOptions.None);

				foreach (string keyValuePair in keyValuePairs)
				{
					string[] mandantSetting = keyValuePair.Split(new string[] { DELIMITER_KEYVALUEPAIR }, StringSplitOptions.None);

					string key = mandantSetting[0];
					object value = null;

					// The limit of 2 cuts only at the first __, so a value that itself contains __
					// stays whole. For example, an Object type name followed by __DBNull yields
					// DBNull as the second part, which leaves value null.
					string[] typeValue = mandantSetting[1].Split(new string[] { DELIMITER_TYPE_VALUE }, 2, StringSplitOptions.None);
					if (typeValue[1] != NULL)
					{
						// Type names are compared by their full assembly-qualified name, so sender
						// and receiver must resolve these types to the same name for the typed
						// conversion to happen.
						if (typeValue[0] == typeof(Int64).AssemblyQualifiedName)
						{
							value = TConvertHelper.ToInt64D(typeValue[1], 0);
						}
						else if (typeValue[0] == typeof(Int32).AssemblyQualifiedName)
						{
							value = TConvertHelper.ToInt32D(typeValue[1], 0);
						}
						else if (typeValue[0] == typeof(double).AssemblyQualifiedName)
						{
							value = TConvertHelper.ToDoubleD(typeValue[1], 0);
						}
						else if (typeValue[0] == typeof(bool).AssemblyQualifiedName)
						{
							value = TConvertHelper.ToBoolean(typeValue[1], false);
						}
						else
						{
							// Any other type, such as decimal or DateTime, comes back as its text.
							value = typeValue[1];
						}
					}

					// On a repeated key, the first entry is kept and later ones are ignored.
					if (!settings.ContainsKey(key))
					{
						settings.Add(key, value);
					}
				}
			}

			return settings;
		}

		/// <summary>
		/// Empfang des Telematikstatus' vom Server
		/// </summary>
		/// <param name="SerializedDictionary"></param>
		/// <returns></returns>
		private static Dictionary<int, string> DeserializeTelematikStatus(string SerializedDictionary)
		{
			Dictionary<int, string> telematikstatus = new Dictionary<int, string>();

			if (!string.IsNullOrEmpty(SerializedDictionary))
			{
				string[] keyValuePairs = SerializedDictionary.Split(new string[] { DELIMITER_SETTINGS }, StringSplitOptions.None);

				foreach (string keyValuePair in keyValuePairs)
				{
					string[] statusValue = keyValuePair.Split(new string[] { DELIMITER_KEYVALUEPAIR }, StringSplitOptions.None);

					// Keys were written from ints; a non-numeric key makes Convert.ToInt32 throw
					// here.
					int key = Convert.ToInt32(statusValue[0]);
					string value = statusValue[1];

					if (!telematikstatus.ContainsKey(key))
					{
						telematikstatus.Add(key, value);
					}
				}
			}

			return telematikstatus;
		}

		/// <summary>
		/// Empfang der Uebersetzung vom Server
		/// </summary>
		/// <param name="SerializedDictionary"></param>
		/// <returns></returns>
		private static Dictionary<int, string> DeserializeTranslation(string SerializedDictionary)
		{
			Dictionary<int, string> translation = new Dictionary<int, string>();

			if (!string.IsNullOrEmpty(SerializedDictionary))
			{
				string[] keyValuePairs = SerializedDictionary.Split(new string[] { DELIMITER_SETTINGS }, StringSplitOptions.None);

				foreach (string keyValuePair in keyValuePairs)
				{
					string[] translationValue = keyValuePair.Split(new string[] { DELIMITER_KEYVALUEPAIR }, StringSplitOptions.None);

					// Parses the key the same way as the telematik status; the value is taken as
					// text without conversion.
					int key = Convert.ToInt32(translationValue[0]);
					string value = translationValue[1];

					if (!translation.ContainsKey(key))
					{
						translation.Add(key, value);
					}
				}
			}

			return translation;
		}

		/// <summary>
		/// Reads the string built by SerializeGlobalParameter. String keys and values are taken as
		/// they are, and the first entry wins on a repeated key.
		/// </summary>
		private static Dictionary<string, string> DeserializeGlobalParameter(string SerializedDictionary)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();

			if (!string.IsNullOrEmpty(SerializedDictionary))
			{
				string[] keyValuePairs = SerializedDictionary.Split(new string[] { DELIMITER_SETTINGS }, StringSplitOptions.None);

				foreach (string keyValuePair in keyValuePairs)
				{
					string[] parameterValue = keyValuePair.Split(new string[] { DELIMITER_KEYVALUEPAIR }, StringSplitOptions.None);

					string key = parameterValue[0];
					string value = parameterValue[1];

					if (!result.ContainsKey(key))
					{
						result.Add(key, value);
					}
				}
			}

			return result;
		}
		#endregion

		#region Serialization Helper Methodes

		/// <summary>
		/// Uses JavaScriptSerializer with its default settings. Deserialize&lt;T&gt; reads with
		/// MaxJsonLength raised to int.MaxValue.
		/// </summary>
		public static string GetJsonString(object SerObject)
		{
			JavaScriptSerializer serializer = new JavaScriptSerializer();
			return serializer.Serialize(SerObject);
		}

		/// <summary>
		/// Returns default(T), which is null for reference types, when the input is empty or the
		/// text null.
		/// </summary>
		public static T Deserialize<T>(string ResponseString)
		{
			T retObj = default(T);
			// "null" is what GetJsonString writes for null; Mono's serializer does not read it back.
			if (!string.IsNullOrEmpty(ResponseString) && ResponseString != "null")
			{
				JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
				retObj = serializer.Deserialize<T>(ResponseString);
			}
			return retObj;
		}
		#endregion

		#region TBaseLicenceInfo

		/// <summary>
		/// Sendet die Lizenzinformationen an den Client
		/// </summary>
		/// <returns>String mit den Lizenzwerten und Modulen, getrennt durch #!# bzw. #?#</returns>
		private string SerializeLicenceInfo()
		{
			// The layout is fixed: twelve fields at positions 0 to 11, each followed by #!#, then
			// one #!#name#?#module#?#date entry per module.
			if (this.LicenceInfo != null)
			{
				StringBuilder sbLicenceInfo = new StringBuilder();
				sbLicenceInfo.Append(this.LicenceInfo.MaximumNumberOfUsers);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.Mandant);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.MaximaleVersion);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				// A missing expiry date is written as the text null, and the reader checks for
				// that text at position 3.
				sbLicenceInfo.Append(this.LicenceInfo.Ablaufdatum.HasValue ? this.LicenceInfo.Ablaufdatum.ToString() : "null");
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.FahrerAppUsers);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.HofAppUsers);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.WiegeAppUsers);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.SelbstverwiegungUsers);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.BewertungsAppUsers);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.PTVApiKey);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.PTVAnzahlFahrzeuge);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);
				sbLicenceInfo.Append(this.LicenceInfo.PTVAblaufdatum);
				sbLicenceInfo.Append(DELIMITER_SETTINGS);

				// Field 11 already ends with #!#, and each module adds another one in front of
				// itself. The split string therefore has an empty piece at index 12, and the
				// modules start at index 13.
				foreach (Tuple<string, TBaseModule, DateTime?> module in this.LicenceInfo.Values)
				{
					string modulename = string.Empty;
					string moduleserialize = NULL;
					string dbValue = NULL;

					// An entry whose module is null keeps an empty name and DBNull as its module
					// text. A null date is also sent as DBNull.
					if (module.Item2 != null)
					{
						modulename = module.Item1;
						moduleserialize = module.Item2.ToString();
					}
					if (module.Item3 != null)
					{
						dbValue = module.Item3.ToString();
					}

					if (sbLicenceInfo.Length > 0)
					{
						sbLicenceInfo.Append(DELIMITER_SETTINGS);

						sbLicenceInfo.Append(modulename);
						sbLicenceInfo.Append(DELIMITER_KEYVALUEPAIR);
						sbLicenceInfo.Append(moduleserialize);
						sbLicenceInfo.Append(DELIMITER_KEYVALUEPAIR);
						sbLicenceInfo.Append(dbValue);

					}
				}

				return sbLicenceInfo.ToString();
			}
			else
			{
				// A bare delimiter stands for no licence info at all.
				return DELIMITER_SETTINGS;
			}
		}

		/// <summary>
		/// Empfang der Lizenzinformationen vom Server
		/// </summary>
		/// <param name="SerializedLicenceInfo"></param>
		/// <returns></returns>
		private static TBaseLicenceInfo DeserializeLicenceInfo(string SerializedLicenceInfo)
		{
			// Both the bare delimiter and empty input give null.
			if (!string.IsNullOrEmpty(SerializedLicenceInfo) && SerializedLicenceInfo != DELIMITER_SETTINGS)
			{
				String[] returnValues = SerializedLicenceInfo.Split(new String[] { DELIMITER_SETTINGS }, StringSplitOptions.None);

				if (returnValues != null && returnValues.Length > 0)
				{
					int MaximumNumberOfUsers = 0;
					int Mandant = 0;
					int MaximaleVersion = 0;
					DateTime? Ablaufdatum = null;
					int FahrerAppUsers = 0;
					int HofAppUsers = 0;
					int WiegeAppUsers = 0;
					int SelbstverwiegungUsers = 0;
					int BewertungsAppUsers = 0;
					string PTVApiKey = string.Empty;
					int PTVAnzahlFahrzeuge = 0;
					DateTime? PTVAblaufdatum = null;

					// The input must split into at least 12 pieces for these index reads. TryParse
					// leaves 0 when a piece is not a number, so these fields fall back to 0
					// instead of failing.
					Int32.TryParse(returnValues[1], out Mandant);
					if (returnValues[3] != "null")
					{
						Ablaufdatum = TConvertHelper.ToDateTimeN(returnValues[3], null);
					}
					Int32.TryParse(returnValues[4], out FahrerAppUsers);
					Int32.TryParse(returnValues[5], out HofAppUsers);
					Int32.TryParse(returnValues[6], out WiegeAppUsers);
					Int32.TryParse(returnValues[7], out SelbstverwiegungUsers);
					Int32.TryParse(returnValues[8], out BewertungsAppUsers);
					PTVApiKey = returnValues[9];
					Int32.TryParse(returnValues[10], out PTVAnzahlFahrzeuge);
					if (returnValues[11] != "null")
					{
						PTVAblaufdatum = TConvertHelper.ToDateTimeDCCN(returnValues[11]);
					}
					// Only the user count at index 0 and the version at index 2 are required. If
					// either fails to parse, the whole result is null.
					if (
						Int32.TryParse(returnValues[0], out MaximumNumberOfUsers) &&
						Int32.TryParse(returnValues[2], out MaximaleVersion)
						)
					{
						TBaseLicenceInfo result = new TBaseLicenceInfo(
							MaximumNumberOfUsers, MaximaleVersion, Ablaufdatum, Mandant, FahrerAppUsers,
							HofAppUsers, WiegeAppUsers, SelbstverwiegungUsers, BewertungsAppUsers, PTVApiKey, PTVAnzahlFahrzeuge, PTVAblaufdatum);

						// The modules follow the 12 fixed fields.
						for (int i = 12; i < returnValues.Length; i++)
						{
							// The empty piece at index 12 splits into one part, fails the Length
							// == 3 check and is skipped. A repeated module name is skipped the
							// same way.
							string[] moduleValue = returnValues[i].Split(new string[] { DELIMITER_KEYVALUEPAIR }, StringSplitOptions.None);

							if (moduleValue != null && moduleValue.Length == 3 && !result.ContainsKey(moduleValue[0]))
							{
								// The date was written with ToString in the sender's current
								// culture and is read here with the receiver's current culture.
								result.Add(
									moduleValue[0],
									new Tuple<string, TBaseModule, DateTime?>(
										moduleValue[0],
										TBaseModule.FromString(moduleValue[1]),
										moduleValue[2] == NULL ? (DateTime?)null : TConvertHelper.ToDateTimeN(moduleValue[2], System.Globalization.CultureInfo.CurrentCulture)));
							}
						}

						return result;
					}
				}
			}
			return null;
		}
		#endregion

		#region HelperMethods
		public List<string> GetBenutzerMandantenNummerAlsListe()
		{
			// Splits MandantList on CRLF, drops empty lines, and keeps the text before the first
			// space on each line. For example, "12 Nord\r\n7 Sued" gives ["12", "7"].
			return MandantList.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
				.Select(mand => mand.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries)[0]).ToList();
		}

		public bool IsFibuSystem(params EnFibuInterfaces[] CheckSystems)
		{
			bool exists = false;
			// LicenceInfo must be set before this is called. The FSystem setting is only consulted
			// when a TFibu module is licensed.
			if (LicenceInfo.ContainsKey("TFibu"))
			{
				// A missing FSystem setting counts as 0. The stored value may be a boxed Int32 or
				// a string, and both go through TConvertHelper.
				EnFibuInterfaces current = (EnFibuInterfaces)(MandantSettings.ContainsKey("FSystem") ? TConvertHelper.ToInt32D(MandantSettings["FSystem"], 0) : 0);
				// An empty CheckSystems array always gives false.
				if (CheckSystems.Contains(current))
				{
					exists = true;
				}
			}
			return exists;
		}
		#endregion
	}
}
