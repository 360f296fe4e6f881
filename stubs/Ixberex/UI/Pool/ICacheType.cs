// Working replacement of the Ixberex framework's cacheable-type marker, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// Marks a type whose instances are kept in a cache and reused.
    /// </summary>
    public interface ICacheType
    {
    }
}
