/*
 * Converts a location received from the other side into this side's view: Remote becomes Local,
 * Local becomes None, Both stays Both, and any other value becomes None.
 */
namespace Common.Constants
{
    public class TLocationProcessor
    {
        public enLocation UnpackLocation (enLocation IncommingLocation)
        {
           switch (IncommingLocation)
            {
                case enLocation.Remote:
                    return enLocation.Local;
                case enLocation.Local:
                    return enLocation.None;
                case enLocation.Both:
                    return enLocation.Both;
                default:
                    return enLocation.None;
            }

                                
                                
        }
    }
}
