/*
 * Map providers 0, 1, 3 and 4; value 2 has no member.
 */
using System;

namespace Common.Constants
{
    [Serializable]
    public enum EnumGeoMapType
    {
        MAPPOINT = 0,
        OPENSTREETMAP_ORG = 1,
        HEREMAP = 3,
        PTV = 4,
    }
}
