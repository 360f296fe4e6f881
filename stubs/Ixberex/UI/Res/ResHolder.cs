// Working replacement of the Ixberex framework's holder of app-lifetime resources, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// One loader whose resources stay loaded for the whole run.
    /// </summary>
    public class ResHolder : TSingleton<ResHolder>
    {
        private ResLoader m_Loader;

        public ResLoader loader
        {
            get
            {
                if (m_Loader == null)
                {
                    m_Loader = ResLoader.Allocate("ResHolder");
                }
                return m_Loader;
            }
        }

        public void AddRes(string name)
        {
            loader.Add2Load(name);
        }
    }
}
