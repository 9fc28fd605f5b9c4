/*
 * Class tree shaped like a routing reply in JSON, with lowercase members such as metaInfo, route
 * and leg. RootObject wraps a Response, which holds metadata, a language and a list of Route
 * objects. Each Route has waypoints, a travel mode, legs made of maneuvers, and a summary.
 * TCalculatedRoute stores the inner Response directly along with a list of destination geo
 * objects, and TCalculatedRoutePTV adds a Polyline string. Every class carries [Serializable], so
 * runtime serializers that require that attribute can handle the whole object graph.
 */
using System.Collections.Generic;
namespace Common
{
    /// <summary>
    /// The subclass's parameterless constructor only calls the base one, and Polyline is its sole
    /// added member, null until set.
    /// </summary>
    [System.Serializable]
    public class TCalculatedRoutePTV : TCalculatedRoute
    {
        public TCalculatedRoutePTV() : base() { }

        public string Polyline { get; set; }
    }


    [System.Serializable]
    public class TCalculatedRoute
    {
        /// <summary>
        /// availableMapVersion is a list, so a reply can report several map versions next to the
        /// single mapVersion string.
        /// </summary>
        [System.Serializable]
        public class MetaInfo
        {
            public System.DateTime timestamp { get; set; }
            public string mapVersion { get; set; }
            public string moduleVersion { get; set; }
            public string interfaceVersion { get; set; }
            public List<string> availableMapVersion { get; set; }
        }

        /// <summary>
        /// MappedPosition and OriginalPosition hold the same two doubles; the numbered copies
        /// further down repeat this shape, one class per place it occurs in the reply.
        /// </summary>
        [System.Serializable]
        public class MappedPosition
        {
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        [System.Serializable]
        public class OriginalPosition
        {
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        /// <summary>
        /// Waypoint, Start and End have identical members and differ only in which pair of position
        /// classes they reference.
        /// </summary>
        [System.Serializable]
        public class Waypoint
        {
            public string linkId { get; set; }
            public MappedPosition mappedPosition { get; set; }
            public OriginalPosition originalPosition { get; set; }
            public string type { get; set; }
            public double spot { get; set; }
            public string sideOfStreet { get; set; }
            public string mappedRoadName { get; set; }
            public string label { get; set; }
            public int shapeIndex { get; set; }
        }

        /// <summary>
        /// feature is a list of object, so its elements keep whatever form the deserializer
        /// produces for them.
        /// </summary>
        [System.Serializable]
        public class Mode
        {
            public string type { get; set; }
            public List<string> transportModes { get; set; }
            public string trafficMode { get; set; }
            public List<object> feature { get; set; }
        }

        /// <summary>
        /// Second copy of the position pair, used only by Start.
        /// </summary>
        [System.Serializable]
        public class MappedPosition2
        {
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        [System.Serializable]
        public class OriginalPosition2
        {
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        [System.Serializable]
        public class Start
        {
            public string linkId { get; set; }
            public MappedPosition2 mappedPosition { get; set; }
            public OriginalPosition2 originalPosition { get; set; }
            public string type { get; set; }
            public double spot { get; set; }
            public string sideOfStreet { get; set; }
            public string mappedRoadName { get; set; }
            public string label { get; set; }
            public int shapeIndex { get; set; }
        }

        /// <summary>
        /// Third copy of the position pair, used only by End.
        /// </summary>
        [System.Serializable]
        public class MappedPosition3
        {
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        [System.Serializable]
        public class OriginalPosition3
        {
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        [System.Serializable]
        public class End
        {
            public string linkId { get; set; }
            public MappedPosition3 mappedPosition { get; set; }
            public OriginalPosition3 originalPosition { get; set; }
            public string type { get; set; }
            public double spot { get; set; }
            public string sideOfStreet { get; set; }
            public string mappedRoadName { get; set; }
            public string label { get; set; }
            public int shapeIndex { get; set; }
        }

        [System.Serializable]
        public class Position
        {
            public double latitude { get; set; }
            public double longitude { get; set; }
        }

        /// <summary>
        /// One step of a leg; _type keeps its leading underscore as named, and position uses the
        /// separate Position class.
        /// </summary>
        [System.Serializable]
        public class Maneuver
        {
            public Position position { get; set; }
            public string instruction { get; set; }
            public int travelTime { get; set; }
            public int length { get; set; }
            public string id { get; set; }
            public string _type { get; set; }
        }

        /// <summary>
        /// A leg runs from start to end, and its maneuver list holds the individual steps along the
        /// way.
        /// </summary>
        [System.Serializable]
        public class Leg
        {
            public Start start { get; set; }
            public End end { get; set; }
            public int length { get; set; }
            public int travelTime { get; set; }
            public List<Maneuver> maneuver { get; set; }
        }

        /// <summary>
        /// Per-route totals. distance and the three time values are ints, and flags is a list of
        /// strings.
        /// </summary>
        [System.Serializable]
        public class Summary
        {
            public int distance { get; set; }
            public int trafficTime { get; set; }
            public int baseTime { get; set; }
            public List<string> flags { get; set; }
            public string text { get; set; }
            public int travelTime { get; set; }
            public string _type { get; set; }
        }

        [System.Serializable]
        public class Route
        {
            public List<Waypoint> waypoint { get; set; }
            public Mode mode { get; set; }
            public List<Leg> leg { get; set; }
            public Summary summary { get; set; }
        }

        [System.Serializable]
        public class Response
        {
            public MetaInfo metaInfo { get; set; }
            public List<Route> route { get; set; }
            public string language { get; set; }
        }

        /// <summary>
        /// Outer wrapper for a whole reply; TCalculatedRoute has no RootObject member and keeps
        /// only the inner Response.
        /// </summary>
        [System.Serializable]
        public class RootObject
        {
            public Response response { get; set; }
        }

        /// <summary>
        /// No constructor sets response or destinations, so both stay null until a caller assigns
        /// them.
        /// </summary>
        public Response response { get; set; }

        public List<Common.Supervisor.BaseObject.TGeoObject> destinations { get; set; }

    }
}
