/*
 * Module type codes; System is 4, so the values are not consecutive.
 */
namespace Common.BaseSupervisor {
    public enum enModuleType {
        Undefined = 0,
        Erzeuger = 1,
        Entsorger = 2,
        System = 4,
    }
}
