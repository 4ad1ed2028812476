namespace Lormero.Utils
{
    /// <summary>
    /// A pooled object with no behaviour of its own, such as a guest mesh.
    /// </summary>
    public class BasicPoolableObject : PoolableObject
    {
    }
}
