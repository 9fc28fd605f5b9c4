/*
 * Job states; implicit values run from Undefined 0 through Error 4.
 */
namespace Common.Constants
{
    public enum EnumJobStatus
    {
        Undefined = 0,
        Waiting,
        InProgress,
        Done,
        Error
    }
}
