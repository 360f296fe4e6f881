// Working replacement of the Ixberex framework's back key answer, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// What a panel did with the back key; it goes down the open panels until one blocks it.
    /// </summary>
    public enum BackKeyCodeResult
    {
        NOT_PROCESS,
        PROCESS_AND_BLOCK,
    }
}
