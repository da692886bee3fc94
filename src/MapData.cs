/*
 * Holds a square map as a flat list of cells stored row by row, plus the link-line textures and
 * the two spawn points. Init must run first: it sets the cell size and side length and fills the
 * list with nulls, which InsertGrid then replaces. PosToIndex and IndexToPos convert between world
 * positions and list indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapData : MonoBehaviour
{
    [SerializeField]
    List<MapGrid> _data;

    public Texture LinkLineTexA;
    public Texture LinkLineTexB;

    public SpawnPoint SpwanPointA;
    public SpawnPoint SpwanPointB;

    [HideInInspector]
    public int gridWidth;
    [HideInInspector]
    public int gridHight;
    [HideInInspector]
    public int gridCount;

    public List<MapGrid> Data
    {
        get { return _data; }
    }

    public void Init(int width, int hight, int count)
    {
        gridWidth = width;
        gridHight = hight;
        gridCount = count;

        int maxCount = count * count;
        _data = new List<MapGrid>(maxCount);
        for (int i = 0; i < maxCount; ++i)
        {
            _data.Add(null);
        }
    }

    public void InsertGrid(int index, MapGrid grid)
    {
        _data[index] = grid;
    }

    public int PosToIndex(Vector2 pos)
    {
        Vector2 standardPos = new Vector2(GameUtility.RoundVal(pos.x, gridWidth), GameUtility.RoundVal(pos.y, gridHight));
        // Example: with gridCount 5, cell size 1 and a rounded position of (1,1), the column is 3,
        // the row is 1 and the index is 8; the origin maps to the centre cell, 12.
        int x = (int)standardPos.x / gridWidth + gridCount / 2;
        int y = -((int)standardPos.y / gridHight - gridCount / 2);
        return x + y * gridCount;
    }

    public Vector2 IndexToPos(int index)
    {
        int x = index % gridCount;
        int y = index / gridCount;
        return new Vector2(x * gridWidth - (gridCount - 1), (gridCount - 1) - y * gridHight);
    }
}
