using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// On the rotating board, beside its MoveBubbleGrid; the board's centre is this object's position.
/// </summary>
public class MoveRotateControl : MonoBehaviour
{
    public enum RemoveType
    {
        UnlinkRemoval
    }

    /// <summary>
    /// The bubbles no longer joined, through touching neighbours, to the board's centre.
    /// </summary>
    public List<Index> GetUnlinkedRotate()
    {
        MoveBubbleGrid _grid = GetComponent<MoveBubbleGrid>();
        List<Index> _all = Occupied(_grid);
        List<Index> _linked = _all.FindAll(i => Touching(_grid.Get(i).transform.position, transform.position));
        for (int k = 0; k < _linked.Count; k++)
        {
            foreach (Index i in _all)
            {
                if (!_linked.Contains(i) && Touching(_grid.Get(i).transform.position, _grid.Get(_linked[k]).transform.position))
                {
                    _linked.Add(i);
                }
            }
        }
        return _all.FindAll(i => !_linked.Contains(i));
    }

    bool Touching(Vector3 a, Vector3 b)
    {
        return Vector3.Distance(a, b) <= 2.2f * G.radius;
    }

    /// <summary>
    /// Takes each bubble out of the grid and the scene: back to its pool when tagged "poolBall".
    /// </summary>
    public void RemoveBubbles(List<Index> _list, RemoveType _type)
    {
        MoveBubbleGrid _grid = GetComponent<MoveBubbleGrid>();
        foreach (Index i in _list)
        {
            Bubble _bubble = _grid.Get(i);
            _grid.Remove(i);
            if (_bubble.gameObject.tag == "poolBall")
            {
                SpawnPool _pool = PoolManager.Pools["poolBall"];
                _pool.Despawn(_bubble.transform, _pool.transform);
            }
            else
            {
                Destroy(_bubble.gameObject);
            }
        }
    }

    /// <summary>
    /// True when another bubble lies nearer than _scale times a bubble's width.
    /// </summary>
    public bool IsCollidingOthers(Vector3 _pos, float _scale)
    {
        MoveBubbleGrid _grid = GetComponent<MoveBubbleGrid>();
        return Occupied(_grid).Exists(i =>
        {
            float _distance = Vector3.Distance(_grid.Get(i).transform.position, _pos);
            return _distance > 0 && _distance < _scale * 2 * G.radius;
        });
    }

    List<Index> Occupied(MoveBubbleGrid _grid)
    {
        List<Index> _cells = new List<Index>();
        for (int r = 0; r < G.moverows; r++)
        {
            for (int c = 0; c < G.movecols; c++)
            {
                if (_grid.Get(r, c) != null)
                {
                    _cells.Add(new Index(r, c));
                }
            }
        }
        return _cells;
    }
}
