/*
 * Control kinds 1 to 4 with explicit values, with NotDefined = 0 as the default.
 */
namespace Common.Supervisor.Constants
{
    public enum EnumDavidPositionControlType
    {
        NotDefined = 0,
        Assessment = 1,
        Evaluation = 2,
        MaterialControl = 3,
        ProofOfService = 4
    }
}
