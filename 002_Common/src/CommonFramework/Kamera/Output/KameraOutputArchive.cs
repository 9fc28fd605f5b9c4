/*
 * Stores a photo as a new row in the Parameter table of the object's data set, holding a key, the
 * filename after placeholder replacement and the JPEG bytes, and commits the row at once.
 */
using Common.BaseObject;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using DavidHelperUtil;
using Common.Constants;
using Common;

namespace CommonFramework.Kamera.Output
{
    internal class KameraOutputArchive : BaseKameraOutput
    {
        public string fileName;

        public override void Execute(KameraOutputData data, TBaseObject baseObj)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            DataTable _tableWgParam = baseObj.Set.set.Tables["Parameter"];

            DataRow _drNew = _tableWgParam.NewRow();

            string sArchivfilenameNachPlatzhalter = data.ReplacePlaceholders(fileName);
            // The key is Camerapicture plus the Key entry; without a Key entry #Wiegung# is
            // filled, and with no Wiegung entry the removed # signs leave CamerapictureWiegung.
            if (data.Metadaten.ContainsKey("Key"))
                _drNew["ParamKey"] = "Camerapicture" + data.Metadaten["Key"];
            else
                _drNew["ParamKey"] = data.ReplacePlaceholders("Camerapicture#Wiegung#");

            // Suffixes are added in order: Key 7, Drucken true and any DeleteParam value give
            // Camerapicture7ForWsDruckdelete.
            if (data.Metadaten.ContainsKey("Drucken") && TConvertHelper.ToBoolean(data.Metadaten["Drucken"], false))
                _drNew["ParamKey"] = _drNew["ParamKey"]?.ToString()+"ForWsDruck";
            if(data.Metadaten.ContainsKey("DeleteParam"))
                _drNew["ParamKey"] = _drNew["ParamKey"]?.ToString()+"delete";

            _drNew["ParamValue"] = sArchivfilenameNachPlatzhalter;
            using (MemoryStream stream = new MemoryStream())
            {
                // The stored bytes are always JPEG, whatever format the camera delivered.
                data.Photo.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                _drNew["ParamBin"] = stream.ToArray();
            }

            // A bound table's TableNewRow handler has added the row already. With the table's
            // events off the row is still detached, and AcceptChanges would throw.
            if (_drNew.RowState == DataRowState.Detached)
                _tableWgParam.Rows.Add(_drNew);
            // AcceptChanges on the table also commits every other pending change in Parameter, not
            // just this row.
            _drNew.AcceptChanges();
            _tableWgParam.AcceptChanges();
        }

        public override void LoadFromXML(XmlNode xmlNode)
        {
            if (xmlNode == null) throw new ArgumentNullException("xmlNode");

            fileName = GetInnerTextFromNodeCaseInsensitive(xmlNode, "filename");
        }
    }
}
