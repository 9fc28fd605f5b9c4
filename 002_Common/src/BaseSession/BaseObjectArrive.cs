/*
 * Callback type that receives one arriving TBaseObject.
 */
namespace Common.BaseSession {
    public delegate void BaseObjectArrive(Common.BaseObject.TBaseObject Object);
}
