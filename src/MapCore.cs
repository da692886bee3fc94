/*
 * Indexes the cells of the current level so gameplay can query them by position or index, search
 * occupy points by distance and camp, and trace walkway chains between occupy points. Init must
 * run once the level data is set, because it builds the occupy-point and walkway lists that the
 * range searches, GetRandPosition and SomeWayHasAnimProcess read. UpdateLogic, UpdateRender and
 * Release each walk every cell of the level and skip empty ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapCore : SingletonUnity<MapCore> {

    [Header("当前使用的关卡")]
    [SerializeField] MapData _curMapData;

    /// <summary>
    /// The order is left, right, up, down. LinkWays builds its per-direction lists in the same
    /// order and passes this array on, so list indices line up with it.
    /// </summary>
    Vector2[] _offsets = new Vector2[] {Vector2.left, Vector2.right, Vector2.up, Vector2.down};
    List<OccupyPoint> _opList = new List<OccupyPoint>();
    List<WalkWay> _walkWayLst = new List<WalkWay>();

    public MapData CurData {get{return _curMapData;}}

	/// <summary>
	/// Only camps A and B have spawn points; any other camp gets null.
	/// </summary>
	public SpawnPoint GetSpawnPos(EGameCamp camp){
		if (camp == EGameCamp.A)
			return _curMapData.SpwanPointA;
		if (camp == EGameCamp.B)
			return _curMapData.SpwanPointB;
		return null;
	}

    public void Init(){
        _opList.Clear();
        _walkWayLst.Clear();

        // The casts also match subclasses, so Corner cells land in the walkway list, while the IsX
        // checks below compare exact types and return false for a Corner. Sub-point occupy points
        // are left out of the occupy list.
        foreach (MapGrid mg in _curMapData.Data) {
            OccupyPoint op = mg as OccupyPoint;
            if (op != null && op.Type != OccupyPoint.PointType.SubPoint){
                _opList.Add(op);
                continue;
            }

            WalkWay ww = mg as WalkWay;
            if (ww != null){
                _walkWayLst.Add(ww);
                continue;
            }
        }
    }

    public MapGrid GetMapGrid(Vector2 pos){
        // Data can hold null for empty cells, which is why the IsX checks test for null first.
        int index = _curMapData.PosToIndex(pos);
        return _curMapData.Data[index];
    }

    public MapGrid GetMapGrid(int index){
        return _curMapData.Data[index];
    }

    public bool IsSpwanPoint(Vector2 pos){
        MapGrid mg = GetMapGrid(pos);
        return mg != null && mg.GetType() == typeof(SpawnPoint);
    }

    public bool IsObstacle(Vector2 pos){
        MapGrid mg = GetMapGrid(pos);
        return mg != null && mg.GetType() == typeof(Obstacle);
    }

    public bool IsOccupyPoint(Vector2 pos){
        MapGrid mg = GetMapGrid(pos);
        return mg != null && mg.GetType() == typeof(OccupyPoint);
    }

    public bool IsWay(Vector2 pos){
        MapGrid mg = GetMapGrid(pos);
        return mg != null && mg.GetType() == typeof(WalkWay);
    }

    public OccupyPoint[] LinkWays(OccupyPoint point, EGameCamp camp, Action callback){
        int index = _curMapData.PosToIndex(point.transform.position);
        // Cells are stored row by row: with gridCount 10, index 23 gives x 3 and y 2, which
        // matches getMapGrid's x + y * gridCount.
        int x = index % _curMapData.gridCount;
        int y = index / _curMapData.gridCount;
       
        var linkLst = new List<WalkWay>[_offsets.Length];
        var linkOPs = new OccupyPoint[_offsets.Length];
        for (int i = 0; i < _offsets.Length; i++) {
            linkLst[i] = new List<WalkWay>();
            checkLink(x, y, _offsets[i], camp, ref linkLst[i], out linkOPs[i]);
        }
        // All four slots go to the point, including empty lists and null points for directions
        // that end nowhere; the caller gets back only the points that were found. The wrapper lets
        // a null callback through without failing.
        point.LinkWays(linkOPs, linkLst, camp, _offsets, ()=>{if (callback != null) callback();});
        return Array.FindAll(linkOPs, (item)=>item != null);
    }

    public OccupyPoint FindOccupyPointInRange(Vector3 pos, float range, EGameCamp callerCamp){
        OccupyPoint ret = null;
        foreach (var op in _opList) {
            // Squared distances are compared against range squared, so no square root is needed.
            // This returns the first match in list order, not the nearest, and skips points that
            // are being occupied.
            float distance = (op.Position-pos).sqrMagnitude;
            if (distance < range*range && op.GameCamp != callerCamp && op.CurStatus != OccupyPoint.Status.Occupying){
                ret = op;
                break;
            }
        }
        return ret;
    }

    public OccupyPoint FindClosestOccupyPointInRange(Vector3 pos, float range, EGameCamp callerCamp){
        OccupyPoint ret = null;
        float minDist = float.MaxValue;
        foreach (var op in _opList) {
            float distance = (op.Position-pos).sqrMagnitude;
            // Unlike the search above, this keeps the nearest match and does not skip points in
            // the Occupying state.
            if (distance < range*range && distance < minDist && op.GameCamp != callerCamp){
                ret = op;
                minDist = distance;
            }
        }
        return ret;
    }

    public void UpdateLogic(){
        for (int i = 0; i < _curMapData.Data.Count; i++) {
            if (_curMapData.Data[i] != null){
                _curMapData.Data[i].UpdateLogic();
            }
        }
    }

    public void UpdateRender(){
        for (int i = 0; i < _curMapData.Data.Count; i++) {
            if (_curMapData.Data[i] != null){
                _curMapData.Data[i].UpdateRender();
            }
        }
    }

    public bool SomeWayHasAnimProcess(){
        bool hasAnimProcess = false;
        for (int i = 0; i < _walkWayLst.Count; i++) {
            if (_walkWayLst[i].HasAnimProcess()){
                hasAnimProcess = true;
                break;
            }
        }
        return hasAnimProcess;
    }

    public void Release(){
        for (int i = 0; i < _curMapData.Data.Count; i++) {
            if (_curMapData.Data[i] != null){
                _curMapData.Data[i].Destory();
            }
        }
    }
	
	public Vector2 GetRandPosition(){
		// Range includes both bounds, so 0 to Count-1 covers every occupy point; the pick comes
		// from the shared RandomEx sequence.
		int rand_idx = RandomEx.Range(0,_opList.Count-1);
		return (Vector2)_opList[rand_idx].Position;
	}

    private MapGrid getMapGrid(int x, int y){
        int index = x + y * _curMapData.gridCount;
        return _curMapData.Data[index];
    }

    /// <summary>
    /// Recursive walk: walkways continue straight, a corner turns onto its other axis, and the walk
    /// stops at the first cell that is neither, an empty one included. The walk relies on the grid
    /// edge holding a non-way cell, since no bounds check is made.
    /// </summary>
    private void checkLink(int x, int y, Vector2 offset, EGameCamp targetCamp, ref List<WalkWay> linkWays, out OccupyPoint linkOccupyPoint){
        linkOccupyPoint = null;

        int nextX = x + (int)offset.x;
        int nextY = y + (int)offset.y;

        MapGrid mg = getMapGrid(nextX, nextY);
        if (mg == null){
            return;
        }
        if (mg.GetType() == typeof(Corner)){
            Corner corner = (Corner)mg;
            linkWays.Add(corner);
            // A horizontal arrival turns vertical using the corner's y, and a vertical one turns
            // horizontal using its x. For example, arriving with (1,0) at a corner whose direction
            // is (-1,-1) continues with (0,-1).
            Vector2 cornerDir = offset.x != 0?new Vector2(0, corner.CornerDir.y):new Vector2(corner.CornerDir.x, 0);
            checkLink(nextX, nextY, cornerDir, targetCamp, ref linkWays, out linkOccupyPoint);
        }else if (mg.GetType() == typeof(WalkWay)){
            linkWays.Add((WalkWay)mg);
            checkLink(nextX, nextY, offset, targetCamp, ref linkWays, out linkOccupyPoint);
        }else if (mg.GetType() == typeof(OccupyPoint)){
            // A point of another camp ends the walk with no point, but the ways gathered so far
            // stay in the list.
            if (mg.GameCamp == targetCamp){
                linkOccupyPoint = (OccupyPoint)mg;
            }
        }
    }
}
