/*
 * Runs the ball side of a level. It keeps a pooled list of balls under m_BallRoot and turns a
 * touch or the automatic sweep into a normalized shooting direction. Shoot(dir) arms a volley and
 * enters the simulating state, and Update then releases one ball per interval through the
 * parameterless Shoot until the list is used up. Each returning ball calls RecycleBall. When the
 * recycled count reaches the list size, or ForceFinishSimulation pulls every ball back,
 * FinishSimulation applies props, resets the counters and schedules the level control's finish
 * callback. The world label shows the recycled count throughout.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
using DG.Tweening;
using System.Collections.Generic;
using Data;
namespace SydaTia.Game
{
  public class BallControl : LevelComponment
  {
    /// <summary>
    /// Fraction of the 0–1 sweep covered per second in automatic mode; Update overwrites it from
    /// player info before each CaclMovePercent call.
    /// </summary>
    [SerializeField] private float m_AutoMoveLineSpeed = 0.1f;
    [SerializeField] protected Transform m_BallRoot;
    [SerializeField] private Transform m_BottomEdge;
    [SerializeField] private Transform m_TopEdge;

    [SerializeField] private Ease m_EaseType;
    /// <summary>
    /// Aim guide; it is shown whenever a direction is set and hidden on touch end and level clean.
    /// </summary>
    [SerializeField] private ShootSigntLine m_SignLine;

    //球数据
    protected BallInfo m_BallInfo;
    /// <summary>
    /// Pooled balls in release order; m_ShootIndex walks this list during a volley.
    /// </summary>
    protected List<Ball> m_AllBallList;

    protected Camera m_GameplayCamera;
    protected ResLoader m_ResLoader;
    protected GameObjectPool m_Pool;

    /// <summary>
    /// m_Shooting is true while balls remain to be released, and m_Simulationing stays true from
    /// Shoot(dir) until FinishSimulation; m_ShootingTime counts down to the next release.
    /// </summary>
    protected bool m_Shooting;
    protected bool m_IsAutoing;
    protected bool m_Simulationing;
    protected float m_ShootingTime;
    protected Vector2 m_ShootingDir;

    //边缘位置
    protected float m_BottomEdgeY;
    protected float m_TopEdgeY;
    /// <summary>
    /// Balls back at the resting point: zeroed by Shoot(dir), raised by RecycleBall and set to the
    /// full list size by FinishSimulation.
    /// </summary>
    protected int m_RecycleBallCount;
    protected int m_ShootIndex;

    /// <summary>
    /// Read from the prefab in InitBallPool; resting balls sit at local (0, radius, 0) under
    /// m_BallRoot.
    /// </summary>
    protected float m_BallRadium;

    /// <summary>
    /// Origin of the aim line and of touch directions: x is 0 and y is the raised bottom edge.
    /// </summary>
    protected Vector2 m_shootPos;

    //是否在模拟中
    public bool isSimulationing => m_Simulationing;

    //回收球数量
    public int recycleBallCount
    {
      get => m_RecycleBallCount;
      set
      {
        m_RecycleBallCount = value;
        // The label is repositioned only when the count becomes exactly 1, such as the first ball
        // home after a shot; other changes update only the text.
        UpdateBallCountLabel(m_RecycleBallCount == 1);
      }
    }

    //球信息
    public BallInfo ballInfo => m_BallInfo;

    //获取球数量
    public int ballCount
    {
      get
      {
        if (m_BallInfo == null)
        {
          // Before level init and after clean there is no ball info, so the count reports 1.
          return 1;
        }
        return m_BallInfo.ballCount;
      }
    }

    #region LevelComponment
    protected override void OnLevelComponmentInit()
    {
      //事件监听
      EasyTouch.On_TouchDown += OnTouchStart;
      EasyTouch.On_TouchUp += OnTouchEnd;

      EventSystem.S.Register(EventID.OnSuperModeStart, OnSuperModeStart);
      EventSystem.S.Register(EventID.OnSuperModeEnd, OnSuperModeEnd);
      EventSystem.S.Register(EventID.OnBallAdd, OnBallAdd);
      EventSystem.S.Register(EventID.OnMoreBallModeStart, OnMoreBallModeStart);
      EventSystem.S.Register(EventID.OnMoreBallModeEnd, OnMoreBallModeEnd);

      m_GameplayCamera = GameplayMgr.S.gameplayRoot.gameplayCamera;

      // Registers itself so levelControl.ballControl is available to other components.
      levelControl.ballControl = this;

      m_AllBallList = new List<Ball>();
    }

    public override void OnLevelStart()
    {
      EasyTouch.instance.enable = true;
    }

    public override void OnLevelInit()
    {
      //初始化球的数据
      m_BallInfo = levelControl.levelInfo.ballInfo;
      m_Simulationing = false;
      m_Shooting = false;
      m_ShootIndex = 0;

      m_AllBallList.Clear();

      InitBallPool();
      LoadBalls();

      // Every freshly loaded ball is at rest, so the label starts at the full count.
      m_RecycleBallCount = m_AllBallList.Count;
      UpdateBallCountLabel(true);

      // Touches at or below this line are ignored. It sits one ball diameter above the bottom
      // edge, e.g. edge y -4 with radius 0.1 gives -3.8. This relies on LoadBalls having created
      // at least one ball.
      m_BottomEdgeY = m_BottomEdge.position.y + m_AllBallList[0].radium * 2;
      m_TopEdgeY = m_TopEdge.position.y;
      m_shootPos = new Vector2(0, m_BottomEdgeY);
    }

    public override void OnLevelClean()
    {
      EasyTouch.instance.enable = false;

      //清理所有球
      for (int i = m_AllBallList.Count - 1; i >= 0; i--)
      {
        m_Pool.Recycle(m_AllBallList[i].gameObject);
      }

      m_AllBallList.Clear();

      m_BallInfo = null;

      m_SignLine.gameObject.SetActive(false);
      WorldUIPanel.S.UpdateBallTextLabel(0);
    }

    public override void OnLevelPause()
    {
      // A time scale of 0 freezes the deltaTime-driven release countdown and the automatic sweep
      // until resume.
      Time.timeScale = 0;
      if (EasyTouch.instance.enable)
      {
        EasyTouch.instance.enable = false;
      }
    }

    public override void OnLevelResume()
    {
      Time.timeScale = 1;
      if (!EasyTouch.instance.enable)
      {
        EasyTouch.instance.enable = true;
      }
    }


    public override void OnLevelRevive()
    {
      // After revive, props are applied and every ball counts as home.
      CheckAddNewBalls();
      m_RecycleBallCount = m_AllBallList.Count;
      UpdateBallCountLabel(true);
    }
    #endregion

    #region Ball
    //强制模拟完成
    public void ForceFinishSimulation()
    {
      // Each ball is sent toward the resting point and reports its travel time. The largest time
      // is passed on, so the finish callback waits for the slowest ball.
      if (!this.isLevelRunning)
      {
        return;
      }


      if (!isSimulationing)
      {
        return;
      }

      Vector3 localTarget = new Vector3(0, m_BallRadium, 0);
      float maxTime = 0;

      for (int i = m_AllBallList.Count - 1; i >= 0; i--)
      {
        float measureTime = m_AllBallList[i].ForceFinishSimulation(localTarget, GameplayConfig.S.ballForceFinishSpeed, m_EaseType);
        if (measureTime > maxTime)
        {
          maxTime = measureTime;
        }
      }

      FinishSimulation(maxTime);
    }

    //回收球
    public void RecycleBall(Ball ball)
    {
      // Animates the ball home. The pre-increment goes through the property, so the label updates.
      // With 5 balls, the fifth return makes the count 5 and ends the simulation with the standard
      // reset time.
      ResetBallPosition(ball);

      if (++recycleBallCount == m_AllBallList.Count)
      {
        FinishSimulation(GameplayConfig.S.ballResetTime);
      }
    }
    #endregion

    #region Control
    //更新ball球文本
    protected void UpdateBallCountLabel(bool updatePosition)
    {
      // The text always follows m_RecycleBallCount. The position is the resting point converted to
      // world space.
      WorldUIPanel.S.UpdateBallTextLabel(m_RecycleBallCount);

      if (updatePosition)
      {
        //获取球logo 世界坐标
        Vector3 worldPos = m_BallRoot.TransformPoint(new Vector3(0, m_BallRadium, 0));
        WorldUIPanel.S.UpdateBallTextLabelPosition(worldPos);
      }
    }

    //完成模拟
    protected void FinishSimulation(float resetTime)
    {
      // The guard makes a second finish for the same volley, from ForceFinishSimulation and
      // RecycleBall, do nothing.
      if (!isSimulationing)
      {
        return;
      }

      // Both flags are cleared and the shoot index rewound before props are applied, so balls
      // added by a prop are counted in the full total set just below.
      m_Simulationing = false;
      m_Shooting = false;
      m_ShootIndex = 0;

      //添加球
      CheckAddNewBalls();

      m_RecycleBallCount = m_AllBallList.Count;

      UpdateBallCountLabel(true);
      // levelControl.OnSimulationFinish runs through the timer after resetTime, so balls can
      // finish their return animation first.
      Timer.S.Post2Scale(OnSimulationFinishTick, resetTime);
      EventSystem.S.Send(EventID.OnSimulationEnd);
    }

    //应用所有道具
    protected void CheckAddNewBalls()
    {
      // Props are applied through the prop control and may add balls with AddNewBall.
      levelControl.propControl.ApplyAllProps();
    }

    protected void OnSimulationFinishTick(int count)
    {
      levelControl.OnSimulationFinish();
    }
    #endregion

    #region LoadBall
    //初始化对象池
    protected void InitBallPool()
    {
      // The pool is keyed by the prefab name from the ball table. A matching existing pool is
      // kept. Otherwise its objects are removed and the loader's resources released before the new
      // prefab is loaded.
      TDBall ballData = TDBallTable.GetData(m_BallInfo.ballID);
      string poolName = ballData.prefabName;

      //检查是否正在使用
      if (m_Pool != null)
      {
        if (m_Pool.poolName == poolName)
        {
          return;
        }

        m_Pool.RemoveAllObject();
        m_ResLoader.ReleaseAllRes();
        m_Pool = null;
      }

      if (m_ResLoader == null)
      {
        m_ResLoader = ResLoader.Allocate("BallControl");
      }

      m_ResLoader.Add2Load(ballData.spriteName);

      GameObject ballPrefab = m_ResLoader.LoadSync(poolName) as GameObject;
      m_Pool = GameObjectPoolMgr.S.CreatePool(poolName, ballPrefab, 10 * 100, 10);

      // The radius comes from the prefab's Ball component, so every resting position matches the
      // loaded ball type.
      m_BallRadium = ballPrefab.GetComponent<Ball>().radium;
    }

    //增加一个球
    public void AddNewBall(Vector3 worldPosition)
    {
      // The ball starts at the given world position and animates home. The ball info count grows
      // but the recycled count is unchanged.
      Ball newBall = CreateBall();

      //添加到列表
      m_AllBallList.Add(newBall);
      m_BallInfo.ballCount++;

      //重置球的位置
      newBall.transform.position = worldPosition;
      ResetBallPosition(newBall);
    }

    //添加多发球
    public void AddNewBall(int count)
    {
      // These balls start at the resting point, so they count as recycled straight away; only the
      // label text is refreshed.
      for (int i = 0; i < count; i++)
      {
        Ball ball = CreateBall();
        ResetBallPosition(ball);
        m_AllBallList.Add(ball);
      }

      m_BallInfo.ballCount += count;
      m_RecycleBallCount += count;

      UpdateBallCountLabel(false);
    }

    //移除多发球
    public void RemoveBall(int count)
    {
      // Balls are taken from the end of the list, which are the last released in a volley, and go
      // back to the pool.
      m_BallInfo.ballCount -= count;
      m_RecycleBallCount -= count;

      for (int i = m_AllBallList.Count - 1; count > 0; count--, i--)
      {
        m_Pool.Recycle(m_AllBallList[i].gameObject);
        m_AllBallList.RemoveAt(i);
      }

      UpdateBallCountLabel(false);
    }


    //通过百分比发射球
    public void ShootWithDir(float precent)
    {
      Vector2 shootDir = Percent2ShootDir(precent);
      Shoot(shootDir);
    }

    //加载球
    protected void LoadBalls()
    {
      //获取需要生成的球数量
      int needCount = ballCount - m_AllBallList.Count;

      //生成
      while (--needCount >= 0)
      {
        Ball newBall = CreateBall();
        m_AllBallList.Add(newBall);
      }
    }

    //生成一个球
    protected Ball CreateBall()
    {
      //获取对象
      GameObject go = m_Pool.Allocate();
      Ball ball = go.GetComponent<Ball>();

      //设置到ballRoot 下
      ball.transform.SetParent(m_BallRoot, false);
      ball.transform.localPosition = new Vector3(0, m_BallRadium, 0);
      ball.transform.localRotation = Quaternion.identity;

      return ball;
    }
    #endregion

    #region TOUCH
    //是否允许射击
    protected bool CheckIsShootAble()
    {
      if (!this.isLevelRunning)
      {
        return false;
      }

      if (m_AllBallList.Count == 0)
      {
        return false;
      }

      return true;
    }

    //按下
    private void OnTouchStart(Gesture ges)
    {
      // A touch is accepted only while the level runs, off the UI, and strictly between the raised
      // bottom edge and the top edge.
      if (!this.isLevelRunning)
      {
        return;
      }
      //是否点击UI
      if (ges.IsOverUIElement())
      {
        return;
      }

      //获取点击位置
      Vector2 worldPosition = m_GameplayCamera.ScreenToWorldPoint(ges.position);

      //判断点击的位置
      if (worldPosition.y <= m_BottomEdgeY || worldPosition.y >= m_TopEdgeY)
      {
        return;
      }

      // A touch takes over from the automatic sweep and shoots at once toward the touch point.
      m_IsAutoing = false;

      Vector2 dir = worldPosition - m_shootPos;

      m_SignLine.SetOriAndDirection(m_shootPos, dir, m_BallRadium);

      Shoot(worldPosition - m_shootPos);

      EventSystem.S.Send(EventID.OnClickModeStart);
    }

    //松开
    private void OnTouchEnd(Gesture ges)
    {
      //获取点击位置
      Vector2 worldPosition = m_GameplayCamera.ScreenToWorldPoint(ges.position);

      //判断点击的位置
      if (worldPosition.y <= m_BottomEdgeY || worldPosition.y >= m_TopEdgeY)
      {
        return;
      }

      // Release stops and the index rewinds. The sweep direction is chosen from the current
      // percent: above 0.75 it next moves down, below 0.25 up, and in between it is unchanged.
      m_ShootIndex = 0;
      m_Shooting = false;
      m_SignLine.gameObject.SetActive(false);
      EventSystem.S.Send(EventID.OnClickModeEnd);
      if (m_MovePercent > 0.75)
      {
        isLeft = true;
      }
      else if (m_MovePercent < 0.25)
      {
        isLeft = false;
      }

    }

    //射击
    protected void Shoot(Vector2 dir)
    {

      // Props are applied before the volley starts. m_ShootingTime is not reset here, so the first
      // release comes when the running countdown next reaches zero.
      CheckAddNewBalls();

      //设置为射击状态
      m_ShootingDir = dir.normalized;
      m_Shooting = true;
      m_Simulationing = true;
      recycleBallCount = 0;

      levelControl.OnControllingFinish();
      EventSystem.S.Send(EventID.OnSimulationBegin);
    }

    //将百分比转成发射的向量
    protected Vector2 Percent2ShootDir(float precent)
    {
      // Maps 0 to 175°, 0.5 to 90° (straight up) and 1 to 5°, so the aim never lies flat along the
      // bottom.
      float angle = (175 - 170 * precent) * Mathf.Deg2Rad;

      return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
    }

    //将位置转换成百分比
    protected float ShootDir2Percent(Vector2 shootdir)
    {
      // Vector2.Angle is unsigned (0–180°), so only the tilt from +x counts. This only
      // approximates the inverse of Percent2ShootDir: 5° gives about 0.971, not 1, and 90° gives
      // about 0.486.
      float angle = Vector2.Angle(shootdir, new Vector2(1, 0));
      float precent = 1 - angle / 175;
      precent = Mathf.Clamp(precent, 0, 1);

      return precent;
    }
    #endregion

    #region Event
    protected void OnBallAdd(int key, params object[] args)
    {
      AddNewBall(1);
    }

    protected void OnMoreBallModeStart(int key, params object[] args)
    {
      int count = (int)args[0];

    }

    protected void OnMoreBallModeEnd(int key, params object[] args)
    {

    }

    protected void OnSuperModeStart(int key, params object[] args)
    {
      // Only balls not yet in super mode are changed, so each gets the 1.5 speed-up and damage of
      // 100 once.
      for (int i = m_AllBallList.Count - 1; i >= 0; i--)
      {

        if (!m_AllBallList[i].SuperMode)
        {
          m_AllBallList[i].SpeedUp(1.5f);
          m_AllBallList[i].SuperMode = true;
          m_AllBallList[i].HitDamage = 100;
        }

      }
    }

    protected void OnSuperModeEnd(int key, params object[] args)
    {
      // Every ball is restored to normal speed and the player's damage, whatever its flag.
      for (int i = m_AllBallList.Count - 1; i >= 0; i--)
      {

        m_AllBallList[i].SpeedUp(1);
        m_AllBallList[i].SuperMode = false;
        m_AllBallList[i].HitDamage = PlayerInfoMgr.GetFinalBallDamage();
      }
    }
    #endregion

    #region Logic
    private void Update()
    {
      if (!this.isLevelRunning)
      {
        return;
      }

      // In auto mode the sweep advances and the volley is re-armed each frame along the new
      // direction. Otherwise the percent follows the manual aim, so a later sweep starts from it.
      if (m_IsAutoing)
      {
        m_AutoMoveLineSpeed = PlayerInfoMgr.GetFinalShootLineSpeed();
        m_MovePercent = CaclMovePercent(m_MovePercent);
        SetShootDir(m_MovePercent);
        Shoot(m_ShootingDir);
      }
      else
      {
        m_MovePercent = ShootDir2Percent(m_ShootingDir);
      }

      //模拟发球
      if (m_Shooting)
      {
        // When the countdown runs out, the next ball is released and the interval reloaded from
        // player info. Auto mode doubles it.
        m_ShootingTime -= Time.deltaTime;

        if (m_ShootingTime <= 0)
        {
          Shoot();
          m_ShootingTime = PlayerInfoMgr.GetFinalBallShootTime();

          if (m_IsAutoing)
          {
            //速度降为原来一半
            m_ShootingTime = m_ShootingTime * 2;
          }
        }
      }
    }

    //实际射击
    protected void Shoot()
    {
      // Once every ball has been released, releasing stops and the index rewinds; the simulation
      // stays on until the balls return.
      if (m_ShootIndex >= m_AllBallList.Count)
      {
        m_ShootIndex = 0;
        m_Shooting = false;
        return;
      }

      Ball ball = m_AllBallList[m_ShootIndex++];
      ball.Shoot(m_ShootingDir, levelControl.speedScale);
    }

    //复位指定的ball位置
    protected void ResetBallPosition(Ball target)
    {
      Vector3 localTarget = new Vector3(0, m_BallRadium, 0);
      // Balls return to the resting point over the configured reset time with the chosen ease.
      target.Move2LocalPositionAsTime(localTarget, GameplayConfig.S.ballResetTime, m_EaseType);
    }


    /// <summary>
    /// 根据 0 - 1 表示设置射击线段方向
    /// </summary>
    /// <param name="precent"></param>
    public void SetShootDir(float precent)
    {
      // Sets both the stored direction and the aim line from a 0–1 percent; does nothing when the
      // level is not running.
      if (!this.isLevelRunning)
      {
        return;
      }
      Vector2 dir = Percent2ShootDir(precent);
      m_ShootingDir = dir;

      m_SignLine.SetOriAndDirection(m_shootPos, dir, m_BallRadium);
    }
    private float m_MovePercent = 0;
    private bool isLeft = false;

    /// <summary>
    /// Moves back and forth between 0 and 1, flipping direction once a bound is reached or passed.
    /// For example, speed 0.5 and deltaTime 0.02 move it by 0.01 per frame, and the value can
    /// slightly overshoot a bound.
    /// </summary>
    private float CaclMovePercent(float nowPer)
    {
      if (isLeft)
      {
        nowPer -= Time.deltaTime * m_AutoMoveLineSpeed;
        if (nowPer <= 0f)
        {
          isLeft = false;
        }
      }
      else
      {
        nowPer += Time.deltaTime * m_AutoMoveLineSpeed;
        if (nowPer >= 1f)
        {
          isLeft = true;
        }
      }

      return nowPer;
    }
    #endregion
  } // class BallControl
} // namespace SydaTia.Game
