// Working replacement of the Ixberex framework's loaded-resource handle, written from its callers.
namespace Ixberex
{
    public interface IRes
    {
        UnityEngine.Object asset { get; }
    }
}
