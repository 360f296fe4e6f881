/*
 * A level component that stores a current level number and an index for other code to read and
 * set, alongside three map methods with empty bodies.
 */
namespace SydaTia.Game
{
    public class MapControl : LevelComponment
    {
        private int m_CurrentLevel;

        private int m_CurrentIndex;

        public int Currentlevel
        {
            get
            {
                return m_CurrentLevel;
            }
            set
            {
                m_CurrentLevel = value;
            }
        }

        public int CurrentIndex
        {
            get
            {
                return m_CurrentIndex;
            }
            set
            {
                m_CurrentIndex = value;
            }
        }

        public void FirstInitBlocks()
        {

        }

        public void PreLoadMap()
        {

        }

        public void PrepareNextLine()
        {

        }
         
    }
}
