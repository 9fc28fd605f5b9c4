/*
 * Content kinds Map 0 and Route 1; Map is the default.
 */
namespace Common.Constants
{
    public enum EnumContentType
    {
        Map = 0,
        Route = 1
    }
}
