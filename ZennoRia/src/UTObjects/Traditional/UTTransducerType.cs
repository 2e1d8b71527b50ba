/*
 * Two transducer shapes for traditional probes; declaration order makes Round 0 and Square 1.
 */
namespace ZennoRia.UTObjects.Traditional
{
    public enum UTTransducerType { Round, Square };
}
