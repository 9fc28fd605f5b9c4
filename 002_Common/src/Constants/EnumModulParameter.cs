namespace Common.Constants
{
    /// <summary>
    /// Parameter, die ein Modul mit seinem Objekt mitgibt; sie reisen mit ihrem Namen.
    /// </summary>
    public enum EnumModulParameter
    {
        AvailableInterfaces
    }
}
