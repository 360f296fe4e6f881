/*
 * In-game level editor that keeps a flat list of BlockInfo cells laid out row by row in a grid
 * m_Width wide. The list is shown through a list view whose renderer binds each cell to an
 * EditorCell. The height input resizes the grid through Build, and Load rebuilds it from a saved
 * level. Save turns the non-empty cells into grid coordinates and writes a LevelInfo as JSON.
 * Toggles pick which block the cells stamp, and the level stays paused while the editor is open.
 */
using Ixberex;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class EditorPanel : AbstractPanel
    {
		[SerializeField] private int m_Width = 11;//总宽度
        [SerializeField] private IUListView     m_ListView;
        [SerializeField] private ToggleHandler[] m_BlockToggles;
        [SerializeField] private InputField m_HeightInput;
        [SerializeField] private InputField m_BallCountInput;
        [SerializeField] private InputField m_LevelIDInput;
        [SerializeField] private Button     m_ResetButton;
        [SerializeField] private Button     m_SaveButton;
        [SerializeField] private Button     m_LoadButton;
        [SerializeField] private Button     m_CloseButton;
        /// <summary>
        /// Cell count the list is sized to; only height input and Load set it, so it stays 0 after
        /// opening until one of them runs.
        /// </summary>
        private int m_TotalCount;
        private int m_Height;//总高度
        private int m_BallCount;//总球数
        private List<BlockInfo> m_BlockInfos;

        private IInputter             m_KeyCodeTracker;

        private ToggleHandler         m_SelectToggleHandler;
        public ToggleHandler GetSelectToggleHandler() {
            return m_SelectToggleHandler;
        }
        /// <summary>
        /// Count used for newly stamped blocks; it is the ball-count input, not a separate value.
        /// </summary>
        public int blockCount {
            get {
                return m_BallCount;
            }
        }

        /// <summary>
        /// Marked Serializable so the toggle-to-block pairs can be filled in from the inspector.
        /// </summary>
        [Serializable]
        public class ToggleHandler
        {
            public Toggle toggle;
            public int blockID;
        }

        protected override void OnUIInit()
        {
            m_ListView.SetCellRenderer(OnCellRenderer);
            m_SaveButton.onClick.AddListener(OnClickSaveButton);
            m_HeightInput.onEndEdit.AddListener(OnHeightInput);
            m_ResetButton.onClick.AddListener(OnClickResetButton);
            m_BallCountInput.onEndEdit.AddListener(OnBallCountInput);
            m_LoadButton.onClick.AddListener(OnClickLoadButton);
            m_CloseButton.onClick.AddListener(OnClickCloseButton);

            InitBlockToggles();
        }

        private void InitBlockToggles()
        {
            for (int i = 0; i < m_BlockToggles.Length; i++)
            {
                // Only the first 15 toggles map to rows of the block table, in table order; later
                // toggles carry ID 0 and no icon.
                if (i >= 15)
                {
                    m_BlockToggles[i].blockID = 0;
                    UIFinder.Find<Image>(m_BlockToggles[i].toggle.transform, "Icon").enabled = false;
                }
                else
                {
                    TDBlock data = TDBlockTable.dataList[i];
                    m_BlockToggles[i].blockID = data.id;
                    UIFinder.Find<Image>(m_BlockToggles[i].toggle.transform, "Icon").sprite = FindSprite(data.spriteName);
                }

                // The lambda needs its own copy of i: a C# for loop shares one variable, so
                // capturing i would see its value after the loop ends.
                int tmp = i;
                m_BlockToggles[i].toggle.onValueChanged.AddListener((result) =>
                {
                    if (result)
                    {
                        // Only a toggle turning on changes the selection; turning one off keeps
                        // the last pick.
                        m_SelectToggleHandler = m_BlockToggles[tmp];
                    }
                });
            }
        }

        protected override void OnOpen()
        {
            // Each opening starts a fresh, empty cell list with height 13 and one ball.
            m_BlockInfos = new List<BlockInfo>();
            m_Height = 13;
            m_BallCount = 1;

            // This pause is undone in OnClose, so the level resumes when the editor closes.
            GameplayMgr.S.PauseLevel();
        }

        protected override void OnClose()
        {
            GameplayMgr.S.ResumeLevel();
        }

        protected void OnClickResetButton()
        {
            // Empties the grid, then Build refills it with blank cells up to m_TotalCount.
            m_BlockInfos.Clear();
            Build();
        }

        protected void OnClickCloseButton()
        {
            CloseSelfPanel();
        }

        protected void OnClickSaveButton()
        {
            try
            {
                // The ID is parsed here only as a check; a non-numeric ID shows a message and
                // nothing is saved.
                int.Parse(m_LevelIDInput.text);
            }
            catch (Exception)
            {
                FloatMessage.S.ShowMsg("Invalid Level");
                return;
            }
            List<BlockInfo> blocks = new List<BlockInfo>();

			// Walking from the last index adds blocks to the saved list bottom row first.
			for( int i = m_BlockInfos.Count - 1; i >= 0; i-- )
            {
                BlockInfo block = m_BlockInfos[i];

                // Empty cells (ID 0 or less) are left out of the saved list.
                if (block.GetBlockID() > 0)
                {
                    // Index 0 is the top-left cell. With width 11 and height 13, i = 12 gives x =
                    // 1 and y = 13 - 1 - 1 = 11, the second row from the top.
                    int x = i % m_Width;
                    int y = m_Height - i / m_Width - 1;

                    block.SetBlockIndexX(x);
                    block.SetBlockIndexY(y);
					block.SetExistTime( m_BlockInfos[i].GetExistTime() );
                    blocks.Add(block);
                }
            }

            LevelInfo levelInfo = new LevelInfo();
            levelInfo.ballInfo = new BallInfo();
            levelInfo.ballInfo.ballCount = m_BallCount;
            levelInfo.blocksInfo = new DesignBlockInfoHandler();
            levelInfo.blocksInfo.blockInfoList = blocks;
            levelInfo.blocksInfo.height = m_Height;
            levelInfo.blocksInfo.width = m_Width;
            levelInfo.levelID = int.Parse(m_LevelIDInput.text);

            string path = LevelInfoHelper.GetEditorLevelInfoSavePath(levelInfo.levelID);
            Log.i("Save level to file:" + path);
            SerializeHelper.SerializeJson(path, levelInfo, false);
        }

        protected void OnClickLoadButton()
        {
            int levelID = 0;
            try
            {
                levelID = int.Parse(m_LevelIDInput.text);
            }
            catch (Exception)
            {
                FloatMessage.S.ShowMsg("Invalid Level");
                return;
            }

            m_BlockInfos.Clear();
            LevelInfo levelinfo = LevelInfoHelper.LoadEditorLevelInfo(levelID);
            // When nothing loads, the grid has already been cleared and is rebuilt empty.
            if (levelinfo == null) { Build(); return; }
            {
                m_BallCount = levelinfo.ballInfo.ballCount;
                // Width comes from the file, so a loaded level can change the width that later
                // saves and height edits use.
                m_Width = levelinfo.blocksInfo.width;
                m_Height = levelinfo.blocksInfo.height;
                m_TotalCount = (m_Width * m_Height);

                Dictionary<int, BlockInfo> levelDic = new Dictionary<int, BlockInfo>();
                List<BlockInfo> levelBlocks = levelinfo.blocksInfo.blockInfoList;
                for (int i = levelBlocks.Count - 1; i >= 0; i--)
                {
                    // Saved blocks are indexed by their grid key; two blocks with the same key
                    // make Dictionary.Add throw.
                    levelDic.Add(levelBlocks[i].GetKey(), levelBlocks[i]);
                }

                // Rebuilds the grid row by row with the same index-to-coordinate mapping Save
                // uses, filling gaps with new empty BlockInfo objects, so saving and then loading
                // restores the layout.
                for (int i = 0; i < m_TotalCount; i++)
                {
                    int x = i % m_Width;
                    int y = m_Height - i / m_Width - 1;
                    int key = BlockInfo.GetKey(x, y);
                    BlockInfo block;

                    if (!levelDic.TryGetValue(key, out block))
                    {
                        block = new BlockInfo();
                    }

                    m_BlockInfos.Add(block);
                }

                // Resizes the view directly, since the list already holds exactly m_TotalCount
                // cells.
                m_ListView.SetDataCount(m_TotalCount);
            }
        }

        /// <summary>
        /// Logs each block's grid x, y and ID between two marker lines, to check a list such as the
        /// one Save builds.
        /// </summary>
        public void Dump(List<BlockInfo> blocks)
        {
            var log = new StringBuilder();
            log.AppendLine("*****************");
            for (int i = 0; i < blocks.Count; i++)
            {
                var block = blocks[i];
                log.AppendFormat("  [{0}:{1}]:{2}", block.GetBlockIndexX(), block.GetBlockIndexY(), block.GetBlockID());
            }
            log.AppendLine("*****************");


            Log.i(log.ToString());
        }

        protected void OnBallCountInput(string msg)
        {
            // Throws on non-numeric text, like the other numeric inputs.
            m_BallCount = int.Parse(msg);
        }

        protected void OnHeightInput(string msg)
        {
            m_Height = int.Parse(msg);
            if (m_Height < 1) { m_Height = 1; }

            int total = m_Height * m_Width;
            // With height 1 the total equals the width and the input is ignored, so the grid keeps
            // its earlier size.
            if (total == m_Width) { return; }
            m_TotalCount = total;
            // At least 13 cells are kept; for example, width 6 and height 2 give 12, which is
            // raised to 13.
            if (m_TotalCount < 13)
            {
                m_TotalCount = 13;
            }

            Build();
        }

        /// <summary>
        /// Growth is prepended, so existing cells move down; shrinking cuts from the end.
        /// </summary>
        protected void Build()
        {
            if (m_TotalCount > m_BlockInfos.Count)
            {
                for (int i = m_TotalCount - m_BlockInfos.Count; i > 0; i--)
                {
                    // Inserting at the front adds rows at the top. When growth is whole rows, the
                    // y of every existing block stays the same, because index and height rise
                    // together.
                    m_BlockInfos.Insert(0,new BlockInfo());
                }
            }
            else if (m_TotalCount < m_BlockInfos.Count)
            {
                // Cells past m_TotalCount are dropped, which removes the bottom rows of the grid.
                m_BlockInfos.RemoveRange(m_TotalCount, m_BlockInfos.Count - m_TotalCount);
            }
            m_ListView.SetDataCount(m_TotalCount);
        }

        protected void OnCellRenderer(Transform root, int index)
        {
            // The list view calls this for each index it shows; it binds that cell's BlockInfo and
            // this panel to the row's EditorCell.
            root.GetComponent<EditorCell>().SetBlockInfo(this, m_BlockInfos[index]);
        }

        protected void InitKeyCodeTracker()
        {
        }

        protected void LateUpdate()
        {
            if (m_KeyCodeTracker != null)
            {
                m_KeyCodeTracker.LateUpdate();
            }
        }
    }
}

public class GameOverPanel : UnityEngine.MonoBehaviour {
    private void Start() {
    }
    private void Update() {
    }
}
public class BaseModeHandler : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Shows or hides the whole GameObject this handler is on.
    /// </summary>
    public void SetIsActive(bool active) {
        this.gameObject.SetActive(active);
    }
}
