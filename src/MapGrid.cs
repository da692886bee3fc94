/*
 * Base component for a map cell. It caches its SpriteRenderer and Transform, exposes layer, camp
 * and world position, and works out its grid column and row from MapCore's current grid data.
 */
using System;
using UnityEngine;

public class MapGrid : MonoBehaviour
{
    [SerializeField]
    private int _layer;
    [SerializeField]
    protected EGameCamp _gameCamp;
    protected SpriteRenderer _sprRender;
    protected Transform _trans;



    public int Layer
    {
        get { return _layer; }
    }
    public EGameCamp GameCamp
    {
        get { return _gameCamp; }
    }
    public Vector3 Position
    {
        get { return _trans.position; }
    }

    public Vector2 Coordinate()
    {
        // Column and row come from the cell's index in a row-major list. With gridCount 10, index
        // 23 gives (3, 2), and an index of -1 gives (-1, 0).
        int index = SingletonUnity<MapCore>.Instance.CurData.Data.IndexOf(this);
        int column = index % SingletonUnity<MapCore>.Instance.CurData.gridCount;
        int row = index / SingletonUnity<MapCore>.Instance.CurData.gridCount;
        return new Vector2(column, row);
    }




    /// <summary>
    /// Subclass Awake overrides call this first, because Position and the camp hooks read the
    /// cached components.
    /// </summary>
    public virtual void Awake()
    {
        _sprRender = base.GetComponent<SpriteRenderer>();
        _trans = base.GetComponent<Transform>();
    }

    public void AjustRenderLayer(int layerOffset)
    {
        foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>(true))
        {
            spriteRenderer.sortingOrder = 100 + layerOffset;
        }
    }


    public virtual void ChangeCamp(EGameCamp camp)
    {
        _gameCamp = camp;
    }

    public virtual void UpdateLogic()
    {
    }

    public virtual void UpdateRender()
    {
    }

    public virtual void Destory()
    {

    }
}
