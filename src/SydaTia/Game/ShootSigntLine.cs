/*
 * Draws the aiming guide as a row of pooled node objects. From an origin, a direction and the ball
 * radius, it traces a 2D ray against the edge layer with up to m_Reflections bounces. It then lays
 * nodes evenly along the first segment, plus at most five along the second when one exists. Nodes
 * are children of m_Root. AllocateNode reuses them by index and instantiates a prefab loaded on
 * first need, and leftover children are deactivated after each draw.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
  public class ShootSigntLine : MonoBehaviour
  {
    /// <summary>
    /// Spacing between nodes in world units.
    /// </summary>
    [SerializeField] private float m_Offset = 0.5f;
    [SerializeField] private Transform m_Root;

    private List<Vector3> m_PositionList;
    private GameObject m_Prefab;

    private Vector2 m_OriPosition;
    private Vector2 m_Direction;
    private float m_Radium;
    private float m_PositionZ;
    private int m_LineIndex;
    /// <summary>
    /// Maximum number of ray casts per trace; it is clamped to at least 1.
    /// </summary>
    private int m_Reflections = 2;



    private void Awake()
    {
      // Nodes are drawn at this z plus 2, as PositionTo3D sets.
      m_PositionZ = transform.position.z;
      m_PositionList = new List<Vector3>();
    }

    //设置起点和方向
    public void SetOriAndDirection(Vector2 ori, Vector2 direction, float radium)
    {
      // Setting a direction always shows the guide.
      if (!this.gameObject.activeSelf)
      {
        this.gameObject.SetActive(true);
      }
      m_OriPosition = ori;
      m_Direction = direction;
      m_Radium = radium;

      UpdateLine();
    }

    //将2D位置转换成3D位置
    public Vector3 PositionTo3D(Vector2 position)
    {
      return new Vector3(position.x, position.y, m_PositionZ + 2);
    }

    //在地图上画线
    private void UpdateLine()
    {
      m_Reflections = Mathf.Clamp(m_Reflections, 1, m_Reflections);

      Ray2D tempRay = new Ray2D(m_OriPosition, m_Direction);

      m_PositionList.Clear();
      m_PositionList.Add(PositionTo3D(m_OriPosition));

      RaycastHit2D hit;
      Vector2 reflectVec2;
      Collider2D preCollider = null;
      int repeats = 0;

      for (int i = 0; i < m_Reflections; i++)
      {
        // Each cast reaches 100 units and tests only the edge layer.
        hit = Physics2D.Raycast(tempRay.origin, tempRay.direction, 100f, 1 << Define.LAYER_EDGE);

        //如果命中物体
        if (hit.collider != null)
        {
          reflectVec2 = Vector2.Reflect(tempRay.direction, hit.normal);
          // The hit point is pulled back by one radius along the incoming direction, approximating
          // the ball centre at contact. The next ray starts one unit along the reflection so it
          // leaves the wall it just hit.
          Vector2 hitPos = hit.point - tempRay.direction * m_Radium;
          tempRay = new Ray2D(hitPos + reflectVec2, reflectVec2);

          if (hit.collider != preCollider)
          {
            m_PositionList.Add(PositionTo3D(hitPos));
            preCollider = hit.collider;
          }
          else if (++repeats <= m_Reflections)
          {
            // Hitting the same collider twice in a row adds no point and, up to m_Reflections
            // times, does not use up a reflection, so a ray caught in one collider still ends.
            i--;
          }
        }
        else
        {
          preCollider = null;
          // With no hit, the trace ends one unit along the ray.
          m_PositionList.Add(PositionTo3D(tempRay.origin + tempRay.direction));
          break;
        }
      }


      m_LineIndex = 0;
      // The first segment is spaced evenly over its whole length; the second, drawn only when the
      // trace produced a third point, is capped at five nodes.
      DrawLine(m_PositionList[0], m_PositionList[1], -1);
      if (m_PositionList.Count > 2)
      {
        DrawLine(m_PositionList[1], m_PositionList[2], 5);
      }

      //将剩余的line 回收
      for (int i = m_LineIndex; i < m_Root.childCount; i++)
      {
        m_Root.GetChild(i).gameObject.SetActive(false);
      }
    }

    protected void DrawLine(Vector3 start, Vector3 end, int maxCount)
    {
      // The node count is floor(distance / m_Offset), capped by a positive maxCount and at least
      // 1. For example, distance 2.3 with offset 0.5 gives 4 nodes: spaced 0.575 when maxCount is
      // negative, or 0.5 (from 0 to 1.5) when it is 5. Nodes start at start and never reach end.
      Vector3 dif = end - start;

      float dis = dif.magnitude;

      int count = (int)(dis / m_Offset);

      if (maxCount > 0)
      {
        count = Mathf.Min(maxCount, count);
      }

      count = Mathf.Max(1, count);

      float offSet = m_Offset;
      if (maxCount < 0)
      {
        offSet = dis / count;
      }

      dif = dif.normalized * offSet;

      for (int i = 0; i < count; i++)
      {
        Transform node = AllocateNode();
        node.position = start + dif * i;
      }
    }

    //创建一个节点
    protected Transform AllocateNode()
    {
      Transform result = null;
      // Children past the current index are created from the prefab. Existing ones are reactivated
      // in order, so m_LineIndex ends at the number of nodes in use.
      if (m_LineIndex >= m_Root.childCount)
      {
        if (m_Prefab == null)
        {
          var resLoader = ResLoader.Allocate("ShootLine");
          m_Prefab = resLoader.LoadSync("LineNodePrefab") as GameObject;
        }

        result = Object.Instantiate(m_Prefab, m_Root).transform;
      }
      else
      {
        result = m_Root.GetChild(m_LineIndex);
        result.gameObject.SetActive(true);
      }
      m_LineIndex++;

      return result;
    }
  }
}
