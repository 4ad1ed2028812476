/*
 * Minimal interface with one read-only integer property, in the serialization test namespace.
 */
using Lormero.Serialization;

namespace Lormero.Serialization.Tests
{
    public interface ITest
    {
        int interfaceProp { get; }
    }
}
