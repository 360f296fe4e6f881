/*
 * Manages the block grid through a BlockInfoHandler. Update moves blocks every frame and watches
 * for an empty board. Each empty board after the first counts a cleared map. Every empty board
 * cycles the color index, forces the ball simulation to finish and starts the next wave. A wave
 * loads a design layout, assigns hit points from the current level number, places the rows above
 * the grid, and moves them down in a coroutine before calling levelControl.OnPrepareFinish. The
 * wave just before the clear target draws from a separate layout range. Row, column and radius
 * helpers damage bound blocks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using Data;

namespace SydaTia.Game
{
  public class BlockControl : LevelComponment
  {
    private WaitForSeconds m_AddNewWaitSecond;

    /// <summary>
    /// Wait after the move-down, sized to the configured block-down animation time.
    /// </summary>
    private WaitForSeconds m_MoveDownWaitSecond;

    private BlockInfoHandler m_Handler;

    /// <summary>
    /// One slot per grid column, reused as scratch space when a random row is built.
    /// </summary>
    private BlockInfo[] m_TempInfoArray;

    public BlockInfoHandler blockInfoHandler
    {
      get { return m_Handler; }
      set { m_Handler = value; }
    }

    /// <summary>
    /// The first empty board Update sees is not counted as a cleared map.
    /// </summary>
    private bool m_FirstEmptySkipped;
    #region LevelComponment
    protected override void OnLevelComponmentInit()
    {
      levelControl.blockControl = this;
      m_Handler = new BlockInfoHandler(levelControl.gridSize);
      m_TempInfoArray = new BlockInfo[levelControl.gridSize.x];
      m_MoveDownWaitSecond = new WaitForSeconds(GameplayConfig.S.blockDownAnimTime);
    }

    protected void OnLevelUp(int key, params object[] args)
    {
    }

    public override void OnLevelInit()
    {


    }

    public override void OnLevelClean()
    {
      // Stopping coroutines keeps a pending LoadNextBlocks from calling OnPrepareFinish after
      // clean.
      this.m_Handler.Reset();
      this.StopAllCoroutines();
    }

    public override void OnLevelRevive()
    {

    }
    #endregion

    #region Control
    public void PrepareNextLineBlocks()
    {
      // Stale block infos are dropped before the next wave is loaded.
      this.CleanInvalidBlockInfo();
      this.StartCoroutine(this.LoadNextBlocks());
    }

    //清理无用的block数值
    protected void CleanInvalidBlockInfo()
    {
      m_Handler.CleanInvalidBlockInfo();
    }

    private int m_GenerateBlockLine;

    protected IEnumerator LoadNextBlocks()
    {
      // When the cleared count is one short of the target (e.g. 4 of 5), boss mode starts and a
      // layout in the 1001–1006 range is used, fixed at 1005 up to GreenLevel. Otherwise layouts
      // come from 1–5 up to GreenLevel and from 5–125 after it.
      int level = 1;
      if (TMonoSingleton<LevelControl>.S.ClearMapNum == TMonoSingleton<LevelControl>.S.GetNeedClearMap() - 1)
      {
        EventSystem.S.Send(EventID.OnStartBossMode);
        level = RandomHelper.Range(1001, 1006);

        if (GameMgr.S.databaseModule.nowLevel.value <= GameplayConfig.S.GreenLevel)
        {
          level = 1005;
        }
      }
      else
      {
        if (GameMgr.S.databaseModule.nowLevel.value <= GameplayConfig.S.GreenLevel)
        {
          level = RandomHelper.Range(1, 5);
        }
        else
        {
          level = RandomHelper.Range(5, 125);
        }
      }


      DesignBlockInfoHandler designInfo = LevelInfoHelper.LoadRuntimeLevelInfo(level).blocksInfo;

      var blockinfos = designInfo.blockInfoList;
      m_GenerateBlockLine = designInfo.height;
      // The handler's list is cleared so only this wave's infos are present.
      m_Handler.blockInfoList.Clear();

      GenerateBlockByBlocksInfo(blockinfos); //生成方块
      EventSystem.S.Send(EventID.OnGenerateNewBlock);

      yield return m_AddNewWaitSecond;

      // The new rows drop by the layout height and the handler syncs before the move-down event;
      // the wait then lets the animation play before the level control continues.
      m_Handler.MoveDown(m_GenerateBlockLine);
      m_Handler.Sync();

      EventSystem.S.Send(EventID.OnBlockMoveDown); //下移动
      yield return m_MoveDownWaitSecond;
      levelControl.OnPrepareFinish();
      m_GenerateBlockLine = 0;
    }

    // 生成方块
    protected void GenerateBlockByBlocksInfo(List<BlockInfo> blockinfos)
    {
      Vector2Int gridSize = levelControl.gridSize;

      if (blockinfos.Count <= 0)
        return;


      // Hit points scale with the level: ×2 up to GreenLevel, ×6 after it. Each block then draws a
      // value from hp/8 (at least 1) to hp. For example, level 10 above GreenLevel gives hp 60 and
      // a range of 7–60.
      int hp = 0;
      if (GameMgr.S.databaseModule.nowLevel.value <= GameplayConfig.S.GreenLevel)
      {
        hp = GameMgr.S.databaseModule.nowLevel.value * 2;
      }
      else
      {
        hp = GameMgr.S.databaseModule.nowLevel.value * 6;
      }
      for (int i = 0; i < blockinfos.Count; ++i)
      {
        BlockInfo cur = blockinfos[i];
        int min = hp / 8;
        min = Mathf.Clamp(min, 1, hp);
        cur.b = RandomHelper.Range(min, hp);
        cur.m_colorIndex = TMonoSingleton<LevelControl>.S.ColorIndex;
        cur.boomEffect = TDBlockTable.GetData(cur.a).boomEffect;
        // Layout row d is placed d+1 rows above the top grid row, so MoveDown by the layout height
        // brings it into the grid.
        cur.SetBlockIndexY(gridSize.y + cur.d + 1);
        m_Handler.AddBlockInfo(cur);
      }
    }

    // 生成方块
    protected void GenerateBlockByLine(int line)
    {
      Vector2Int gridSize = levelControl.gridSize;
      // A single line uses the random row builder. Otherwise every column of each of the lines
      // gets a normal block with level×10 hit points at row gridSize.y + j.
      if (line == 1)
      {
        RandomGenerateNextBlocks();
      }
      else
      {
        int hp = GameMgr.S.databaseModule.nowLevel.value * 10;
        for (int j = 0; j < line; j++)
        {
          for (int i = m_TempInfoArray.Length - 1; i >= 0; i--)
          {
            m_TempInfoArray[i] = null;
            m_TempInfoArray[i] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(Data.BlockType.Normal), Data.BlockType.Normal, hp);
          }

          for (int i = 0; i < gridSize.x; i++)
          {
            if (m_TempInfoArray[i] == null)
            {
              continue;
            }

            BlockInfo cur = m_TempInfoArray[i];
            cur.SetBlockIndexX(i);
            cur.SetBlockIndexY(gridSize.y + j);
            m_Handler.AddBlockInfo(cur);
          }
        }
      }
    }

    protected void RandomGenerateNextBlocks()
    {
      Vector2Int gridSize = levelControl.gridSize;

      // blockinfo 是缓存的blockinfo
      for (int i = m_TempInfoArray.Length - 1; i >= 0; i--)
      {
        m_TempInfoArray[i] = null;
      }


      // hp is a multiple of 10, so hp % 6 is 0, 2 or 4. For example, level 3 gives hp 30, max 4
      // (capped at the grid width) and min 1.
      int hp = GameMgr.S.databaseModule.nowLevel.value * 10;
      int max = hp % 6 + 4;
      max = Mathf.Min(max, gridSize.x);

      int min = hp % 6 + 1;
      min = Mathf.Min(max, min);

      // 方块数量
      int blockCount = RandomHelper.Range(min, max);
      // The loop runs blockCount + 1 times, filling from the last column leftwards. The final
      // preColumn + 1 passes make coin blocks. With blockCount 3 and preColumn 1, it places two
      // special or normal blocks and two coins.
      int preColumn = RandomHelper.Range(0, 3);

      if (preColumn >= blockCount)
        preColumn = blockCount;

      int colIndex = m_TempInfoArray.Length - 1;
      for (; blockCount >= 0; blockCount--)
      {

        if (blockCount > preColumn)
        {
          // A roll below 5 makes a Badly block and 5–9 a Cock block, both with 2–5 extra hp;
          // anything else is a Normal block.
          int randomType = RandomHelper.Range(0, 100);

          int additionalHp = RandomHelper.Range(2, 5);

          //按权重生成特殊方块
          if (randomType < 5)
          {
            m_TempInfoArray[colIndex] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(Data.BlockType.Badly), Data.BlockType.Badly, hp, additionalHp);
          }
          else if (randomType < 10)
          {
            m_TempInfoArray[colIndex] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(Data.BlockType.Cock), Data.BlockType.Cock, hp, additionalHp);
          }
          else
          {
            m_TempInfoArray[colIndex] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(Data.BlockType.Normal), Data.BlockType.Normal, hp);
          }
        }
        else
        {
          m_TempInfoArray[colIndex] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(Data.BlockType.Coin), Data.BlockType.Coin, hp);
        }
        colIndex--;
      }

      //乱序
      for (int i = 0; i < gridSize.x; i++)
      {
        // Each slot swaps with a random slot. Empty slots move too, and they become gaps in the
        // row.
        int rndNum = RandomHelper.Range(0, gridSize.x);
        if (i == rndNum)
        {
          continue;
        }

        BlockInfo tmp = m_TempInfoArray[rndNum];
        m_TempInfoArray[rndNum] = m_TempInfoArray[i];
        m_TempInfoArray[i] = tmp;
      }

      for (int i = 0; i < gridSize.x; i++)
      {
        if (m_TempInfoArray[i] == null)
        {
          continue;
        }

        BlockInfo cur = m_TempInfoArray[i];
        cur.SetBlockIndexX(i);
        // The row is placed at gridSize.y, one row above the grid, ready to move down.
        cur.SetBlockIndexY(gridSize.y);
        m_Handler.AddBlockInfo(cur);
      }
    }

    #endregion

    #region Func
    //按行减伤
    public void ReduceTotalRow(int y, int damage)
    {
      // Only infos with a bound block take damage, so unspawned entries are skipped.
      List<BlockInfo> infos = m_Handler.GetBlockInfosByY(y);
      for (int i = 0; i < infos.Count; i++)
      {
        if (infos[i].GetBindBlock() != null)
        {
          infos[i].GetBindBlock().ReduceCount(damage);
        }
      }
    }

    //按列减伤
    public void ReduceTotalColumn(int x, int damage)
    {
      List<BlockInfo> infos = m_Handler.GetBlockInfosByX(x);

      for (int i = 0; i < infos.Count; i++)
      {
        if (infos[i].GetBindBlock() != null)
        {
          infos[i].GetBindBlock().ReduceCount(damage);
        }
      }
    }

    //范围判定
    public void ReduceBlocksByRadius(int x, int y, int r, int count = 10)
    {
      // Every info the handler returns for the radius is damaged by count, 10 by default.
      List<BlockInfo> infos = m_Handler.GetBlockInfosByRadius(x, y, r);

      for (int i = 0; i < infos.Count; i++)
      {
        infos[i].GetBindBlock().ReduceCount(count);
      }
    }
    #endregion

    #region 逻辑
    private void Update()
    {
      if (!this.isLevelRunning)
        return;

      if (m_Handler != null)
      {
        // Positions update every frame while the level runs, before the empty check.
        this.m_Handler.UpdatePos();

        if (m_Handler.CheckEmpty())
        {
          if (!m_FirstEmptySkipped)
          {
            m_FirstEmptySkipped = true;
          }
          else
          {
            TMonoSingleton<LevelControl>.S.ClearMapNum += 1;
            EventSystem.S.Send(EventID.OnClearMap);
          }

          // On an empty board the list and block view are cleared and the color advances before
          // the next wave loads. The sound plays at half volume and the ball simulation is forced
          // to finish.
          this.m_Handler.blockInfoList.Clear();
          TMonoSingleton<LevelControl>.S.blockView.OnLevelClean();
          ChangeColor();
          this.PrepareNextLineBlocks();

          int soundId = AudioMgr.S.PlaySound("takeback");

          AudioMgr.S.SetVolume(soundId, 0.5f);
          TMonoSingleton<LevelControl>.S.ballControl.ForceFinishSimulation();
        }

      }
    }

    private void ChangeColor()
    {
      var control = TMonoSingleton<LevelControl>.S;
      // The index wraps to 0 at the color count. For example, with 4 colors the index goes 3 to 4,
      // then resets to 0.
      control.ColorIndex += 1;
      if (control.ColorIndex >= ColorControl.S.GetColorSize())
      {
        control.ColorIndex = 0;
      }
      EventSystem.S.Send(EventID.OnColorChange);
    }
    #endregion
  } // class BlockControl
} // namespace SydaTia.Game
