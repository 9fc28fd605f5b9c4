/*
 * Property data kinds Text, Number, Password and Checkbox, numbered 0 to 3.
 */
namespace Common.Supervisor.Constants
{
  public enum EnumInterfacePropertyDatatype
  {
    Text = 0,
    Number = 1,
    Password = 2,
    Checkbox = 3
  }
}
