// Working replacement of the Ixberex framework's holder of app-lifetime resources, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// One loader whose resources stay loaded for the whole run.
    /// </summary>
    public class ResHolder : TSingleton<ResHolder>
    {
        public ResLoader loader { get; } = ResLoader.Allocate("ResHolder");

        public void AddRes(string name)
        {
            loader.Add2Load(name);
        }
    }
}
