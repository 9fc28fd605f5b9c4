/*
 * Reads a licence plate from a camera that answers a POST with an XML list of captured plates.
 * GetKennzeichen posts a small AfterTime request, or uses the GetDebugData text when Url is debug,
 * and returns the plateNumber of the last Plate element. ValidateSettings checks that the URL
 * looks like a plate endpoint before it is used. For both methods an empty string means nothing
 * found or nothing wrong.
 */
using System;
using System.Linq;
using System.Xml;

namespace CommonFramework.Kennzeichenerkennung
{
    public class TKFZErkennungHikVision : TKFZErkennungBase
    {
        public override Kamera.EnumKameraArt Art
        {
            get
            {
                return Kamera.EnumKameraArt.HikVision;
            }
        }

        public override string GetKennzeichen()
        {
            string sResult = string.Empty;
            string response = string.Empty;

            if (Url == "debug")
                response = GetDebugData();
            else
            {
                // The request body is an AfterTime element with picTime set to 0, sent with the
                // configured credentials.
                string body = "<AfterTime version='2.0' xmlns='http://www.isapi.org/ver20/XMLSchema'>" +
                              "<picTime>0</picTime>" +
                              "</AfterTime>";
                response = THttpHandler.HttpPostRequest(Url, Username, Password, body);
            }

            if (!string.IsNullOrEmpty(response))
            {
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Verbose, "Kennzeichenerkennung - Response");
                DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Verbose, response);

                XmlDocument data = new XmlDocument();
                // The resolver is switched off, so no external DTD or entity is fetched while the
                // reply is loaded.
                data.XmlResolver = null;
                data.LoadXml(response);

                if (data.HasChildNodes)
                {
                    // The document's last child is the root Plates element, after the XML
                    // declaration, and its last child is the last Plate; whitespace between
                    // elements is not kept by default, so with the debug data this is the third
                    // Plate.
                    XmlNode plate = data.LastChild.LastChild;

                    // The plateNumber child is read through the base class helper; the other plate
                    // fields are ignored.
                    sResult = GetInnerTextFromNodeCaseInsensitive(plate, "plateNumber");
                    DavidDiagnostics.DavidTrace.TTrace.Instance.Write(DavidDiagnostics.DavidTrace.EnumTraceLevel.Verbose, "Ermitteltes Kennzeichen: " + sResult);
                }
            }

            return sResult;
        }

        public override string ValidateSettings()
        {
            string sResult = string.Empty;

            // The URL must be non-blank, absolute and well formed, and contain traffic and plates
            // in any case; a relative path such as /Traffic/plates fails the absolute check, any
            // failure returns the German hint text, and success returns an empty string.
            if (string.IsNullOrWhiteSpace(Url) || !Uri.IsWellFormedUriString(Url, UriKind.Absolute) || !Url.ToLower().Contains("traffic") || !Url.ToLower().Contains("plates"))
                sResult = "Bitte überprüfen Sie die eingegebene URL." +
                                    Environment.NewLine +
                                    "Eine gültige URL hat üblicherweise folgendes Format: " + 
                                    Environment.NewLine + 
                                    Environment.NewLine +
                                    "https://[IP-Adresse der Kamera]/ISAPI/Traffic/channels/1/vehicleDetect/plates";

            return sResult;
        }

        protected override string GetDebugData()
        {
            // Three plates in capture order, so a debug run shows that only the last one is
            // returned.
            return "<?xml version='1.0' encoding='UTF-8'?>\r\n" +
            "<Plates version='2.0' xmlns='http://www.hikvision.com/ver20/XMLSchema'>\r\n" + 
            "    <Plate>\r\n" + 
            "        <captureTime>20341120T083244+0100</captureTime>\r\n" + 
            "        <plateNumber>OHV-TS254</plateNumber>\r\n" + 
            "        <picName>203411200832446640</picName>\r\n" + 
            "        <country>DEU</country>\r\n" + 
            "        <laneNo>1</laneNo>\r\n" + 
            "        <direction>forward</direction>\r\n" + 
            "        <matchingResult>otherlist</matchingResult>\r\n" + 
            "    </Plate>\r\n" + 
            "    <Plate>\r\n" + 
            "        <captureTime>20341120T084712+0100</captureTime>\r\n" + 
            "        <plateNumber>SON-LW20</plateNumber>\r\n" + 
            "        <picName>203411200847126790</picName>\r\n" + 
            "        <country>DEU</country>\r\n" + 
            "        <laneNo>1</laneNo>\r\n" + 
            "        <direction>forward</direction>\r\n" + 
            "        <matchingResult>otherlist</matchingResult>\r\n" + 
            "    </Plate>\r\n" + 
            "    <Plate>\r\n" + 
            "        <captureTime>20341120T084851+0100</captureTime>\r\n" + 
            "        <plateNumber>HX-MU1244</plateNumber>\r\n" + 
            "        <picName>203411200848510410</picName>\r\n" + 
            "        <country>DEU</country>\r\n" + 
            "        <laneNo>1</laneNo>\r\n" + 
            "        <direction>forward</direction>\r\n" + 
            "        <matchingResult>otherlist</matchingResult>\r\n" + 
            "    </Plate>\r\n" + 
            "</Plates>";
        }
    }
}
