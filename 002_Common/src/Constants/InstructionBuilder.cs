/*
 * Holds one Instructions record in insTemp. Clear sets its six numeric fields to 0, and New sets
 * only cmd to the New command code.
 */
namespace Common.Constants
{
    public class InstructionBuilder
    {
        public Instructions insTemp;

        public InstructionBuilder()
        {
        }

        public void Clear()
        {
            insTemp.cmd = 0;
            insTemp.ColID = 0;
            insTemp.count = 0;
            insTemp.opt1 = 0;
            insTemp.opt2 = 0;
            insTemp.offset = 0;
        }

        public void New()
        {
            insTemp.cmd = (int)enCmd.New;
        }
    }
}
