/*
 * Draws a minimap under a UI transform, with one Image per walkable cell of the current MapCore
 * map and one per player. Init rebuilds the cell images, subscribes to the playerChanged message
 * and builds the player images. LateUpdate then re-picks each cell's sprite from its current camp
 * and moves each player image onto the cell under that player. _mipMapData lines up index for
 * index with the map's cell list, and _heroData lines up with _cacheheroList.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class MipMap : MonoBehaviour
{
    [SerializeField]
    Sprite _mapSymbolWay_None;
    [SerializeField]
    Sprite _mapSymbolWay_A;
    [SerializeField]
    Sprite _mapSymbolWay_B;
    [SerializeField]
    Sprite _mapSymbolWay_AB;
    [SerializeField]
    Sprite _mapSymbolOccupy_None;
    [SerializeField]
    Sprite _mapSymbolOccupy_A;
    [SerializeField]
    Sprite _mapSymbolOccupy_B;

    [SerializeField]
    int _mapSymbolSize;
    [SerializeField]
    int _heroSymbolSize;

    /// <summary>
    /// Holds one entry per map cell, null where no image was made, so index i matches map index i.
    /// </summary>
    List<Image> _mipMapData = new List<Image>();
    /// <summary>
    /// setHeroImg builds this in the same order as _cacheheroList, and LateUpdate relies on the two
    /// lists matching.
    /// </summary>
    List<Image> _heroData = new List<Image>();
    public MipMap()
    {
    }

    /// <summary>
    /// Destroys the images made by an earlier Init and forgets them.
    /// </summary>
    public void Rest()
    {
        for (int i = 0; i < _mipMapData.Count; ++i)
        {
            LoaderBase.DestoryObj(_mipMapData[i]);
        }
        _mipMapData.Clear();

        for (int i = 0; i < _heroData.Count; ++i)
        {
            LoaderBase.DestoryObj(_heroData[i]);
        }
        _heroData.Clear();
    }

    public void Init()
    {
        Rest();

        for (int i = 0; i < SingletonUnity<MapCore>.Instance.CurData.Data.Count; ++i)
        {
            // Null cells and cells whose exact type is Obstacle get no image; subclasses of
            // Obstacle still get one, because the check compares exact types.
            if (SingletonUnity<MapCore>.Instance.CurData.Data[i] != null && SingletonUnity<MapCore>.Instance.CurData.Data[i].GetType() != typeof(Obstacle))
            {
                var mapSymbol = new GameObject("mipMap").AddComponent<Image>();
                mapSymbol.rectTransform.sizeDelta = new Vector2(_mapSymbolSize, _mapSymbolSize);
                mapSymbol.transform.SetParent(transform, false);
                mapSymbol.transform.localPosition = indexToPos(i);
                _mipMapData.Add(mapSymbol);
            }
            else
            {
                // The placeholder keeps later indices aligned with grid indices.
                _mipMapData.Add(null);
            }
        }

        // Removed first, so repeated calls register it once; OnDestroy removes it.
        Messenger.RemoveListener("playerChanged", playerChanged);
        Messenger.AddListener("playerChanged", playerChanged);
        // Called once directly so the player icons exist before the first message arrives.
        playerChanged();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("playerChanged", playerChanged);
    }

    public void LateUpdate()
    {
        // Sprites are re-picked every frame, so camp changes show up without any event.
        for (int i = 0; i < _mipMapData.Count; ++i)
        {
            if (_mipMapData[i] != null)
            {
                setMapSymbol(_mipMapData[i], SingletonUnity<MapCore>.Instance.GetMapGrid(i));
            }
        }

        for (int i = 0; i < _heroData.Count; ++i)
        {
            // Player icons snap to the centre of the cell under the player instead of following
            // the exact position.
            _heroData[i].transform.localPosition = indexToPos(SingletonUnity<MapCore>.Instance.CurData.PosToIndex(_cacheheroList[i].Position));
        }
    }

    void setMapSymbol(Image img, MapGrid grid)
    {
        // The checks compare exact types: only these three types use the way sprites and only
        // OccupyPoint uses the occupy sprites. Any other type, and an OccupyPoint in camp AB,
        // keeps the sprite it already had.
        if (grid.GetType() == typeof(WalkWay) ||
            grid.GetType() == typeof(Corner) ||
            grid.GetType() == typeof(SpawnPoint))
        {
            switch (grid.GameCamp)
            {
                case EGameCamp.A:
                    img.sprite = _mapSymbolWay_A;
                    break;
                case EGameCamp.B:
                    img.sprite = _mapSymbolWay_B;
                    break;
                case EGameCamp.AB:
                    img.sprite = _mapSymbolWay_AB;
                    break;
                case EGameCamp.None:
                    img.sprite = _mapSymbolWay_None;
                    break;
            }
        }
        else if(grid.GetType() == typeof(OccupyPoint))
        {
            switch (grid.GameCamp)
            {
                case EGameCamp.A:
                    img.sprite = _mapSymbolOccupy_A;
                    break;
                case EGameCamp.B:
                    img.sprite = _mapSymbolOccupy_B;
                    break;
                case EGameCamp.None:
                    img.sprite = _mapSymbolOccupy_None;
                    break;
            }
        }
    }

    void setHeroSymbol(Image img, GamePlayer player)
    {
        // The local master player gets a distinct sprite; both sprite names are built from the
        // player's camp.
        if (player == SingletonUnity<GameCore>.Instance.Master)
        {
            img.sprite = SpriteLoader.LoadUISprite("Battle", string.Format("cut_ui_mipMap_hero_Me_{0}", player.Camp));
        }
        else
        {
            img.sprite = SpriteLoader.LoadUISprite("Battle", string.Format("cut_ui_mipMap_hero_{0}", player.Camp));
        }
    }

    Vector2 indexToPos(int index)
    {
        // Example: with gridCount 10 and symbol size 8, index 0 lands at (-40, 40) and index 11 at
        // (-32, 32); columns grow to the right and rows grow downward.
        int x = index % SingletonUnity<MapCore>.Instance.CurData.gridCount;
        int y = index / SingletonUnity<MapCore>.Instance.CurData.gridCount;
        // Offsets by half the map's pixel size, so the minimap is centred on its parent.
        return new Vector2(x * _mapSymbolSize - SingletonUnity<MapCore>.Instance.CurData.gridCount * _mapSymbolSize / 2, -(y * _mapSymbolSize - SingletonUnity<MapCore>.Instance.CurData.gridCount * _mapSymbolSize / 2));
    }

    List<GamePlayer> _cacheheroList;
    void playerChanged()
    {
        // Re-queries the players whenever the message fires, then rebuilds every player icon from
        // that list.
        _cacheheroList = Singleton<EntityManager>.Instance.Find<GamePlayer>();
        setHeroImg();
    }

    void setHeroImg()
    {
        for (int i = 0; i < _heroData.Count; ++i)
        {
            LoaderBase.DestoryObj(_heroData[i], -1f);
        }
        _heroData.Clear();

        for (int i = 0; i < _cacheheroList.Count; ++i)
        {
            Image heroSymbol = new GameObject("hero").AddComponent<Image>();
            heroSymbol.rectTransform.sizeDelta = new Vector2(_heroSymbolSize, _heroSymbolSize);
            heroSymbol.transform.SetParent(transform, false);
            // Icons start at the origin, and LateUpdate moves them into place on the next frame.
            heroSymbol.transform.localPosition = Vector3.zero;
            _heroData.Add(heroSymbol);
            setHeroSymbol(heroSymbol, _cacheheroList[i]);
        }
    }
}
