/*
 * Pairs a persistence-layer command with an integer ID.
 */
namespace Common.BaseObject
{
    public class TBasePersistenceParameter
    {
        public Constants.enPersistenceLayerCommand Command;
        public int ID;
    }
}
