/*
 * Declares three named choices numbered zero to two, so AllFields is the default value.
 */
namespace ProtoBuf {
    public enum ImplicitFields {
        AllFields = 0,
        AllPublic = 1,
        None = 2
    }
}
