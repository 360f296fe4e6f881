// Working replacement of the Ixberex framework's input tracker interface, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// Something that reads input once a frame, driven from its owner's LateUpdate.
    /// </summary>
    public interface IInputter
    {
        void LateUpdate();
    }
}
