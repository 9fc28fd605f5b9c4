/*
 * Authentication schemes: None is 0 and the default, and XCsrf is 1.
 */
namespace Common.Supervisor.Constants
{
    public enum EnumInterfaceAuthScheme
    {
        None = 0,
        XCsrf = 1,
    }
}
