/*
 * Job runner kinds: Undefined 0, JobTask 1, JobService 2.
 */
namespace Common.Constants
{
    public enum EnumJobSystem
    {
        Undefined = 0,
        JobTask,
        JobService
    }
}
