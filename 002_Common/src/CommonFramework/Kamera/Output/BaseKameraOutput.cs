/*
 * Base for photo outputs: each reads its settings from a config node and then, on Execute, writes
 * a KameraOutputData to its target.
 */
using Common.BaseObject;
using System;
using System.Linq;
using System.Xml;

namespace CommonFramework.Kamera.Output
{
    public abstract class BaseKameraOutput
    {
        public abstract void Execute(KameraOutputData data, TBaseObject baseObj);
        public abstract void LoadFromXML(XmlNode xmlNode);

        #region Protected methods

        protected string GetInnerTextFromNodeCaseInsensitive(System.Xml.XmlNode xmlNode, string nodeName)
        {
            nodeName = nodeName.ToLower();
            // Same lookup as the camera helper: the first direct child whose name matches ignoring
            // case, or an empty string when none does.
            System.Xml.XmlNode node = xmlNode.ChildNodes
                                                .Cast<System.Xml.XmlNode>()
                                                .Where(o => o.Name.ToLower() == nodeName)
                                                .DefaultIfEmpty(null)
                                                .FirstOrDefault();
            if (node != null)
                return node.InnerText;

            return string.Empty;
        }

        #endregion

    }
}
