/*
 * Keeps a record of when and where each GamePlayer near the owning entity was last sensed, and
 * answers which remembered player of a given camp is closest. Update must be called regularly: it
 * asks the entity manager for players within the search range and stamps each one with the current
 * tick and position. GetClosestPlayer counts a record as fresh only while fewer ticks than the
 * memory span have passed since that stamp. Records are not dropped when they go stale; only
 * RemovePlayer deletes one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AI
{
    public class SensoryMemory
    {
        Entity  _inst;
        float   _searchRange;
        int     _memorySpanTick;

        Dictionary<Entity, Record> _memoryMap;

        public SensoryMemory(Entity inst, float memorySpan, float searchRange)
        {
            _inst           = inst;
            _searchRange    = searchRange;
            // The memory span in seconds is converted to ticks once, so freshness checks compare
            // whole tick differences.
            _memorySpanTick = FrameTime.ToTick(memorySpan);

            _memoryMap = new Dictionary<Entity, Record>();
        }

        public GamePlayer GetClosestPlayer(EGameCamp camp, EEntityStatus status = EEntityStatus.None)
        {
            GamePlayer closestPlayer  = null;
            float closestSqrDistance = float.MaxValue;

            foreach( var kvp in _memoryMap )
            {
                var player  = kvp.Key as GamePlayer;
                var record  = kvp.Value;

                if (!player.isTouchable())
                {
                    continue;
                }

                if (player.Camp != camp)
                {
                    continue;
                }

                // None means no status filter; any other value requires the player to have that
                // status.
                if (status != EEntityStatus.None && !player.CheckStatus(status))
                {
                    continue;
                }

                // With a 30-tick span, a player last sensed at tick 100 still counts at tick 129
                // but not at tick 130.
                if(FrameTime.Tick - record.TimeLastSensed < _memorySpanTick)
                {            
                    // Squared distance gives the same ordering as true distance without taking a
                    // square root.
                    var sqrDistance = (_inst.Position - player.Position).sqrMagnitude;
                    if( sqrDistance < closestSqrDistance )
                    {
                        closestPlayer     = player;
                        closestSqrDistance = sqrDistance;
                    }
                }
            }

            // Null when no remembered player passes every filter.
            return closestPlayer;
        }

        public void RemovePlayer( Entity player )
        {
            _memoryMap.Remove( player );
        }

        public void Update()
        {
            var players = Singleton<EntityManager>.Instance.FindAllInRange<GamePlayer>( _inst.Position, _searchRange, null );
            foreach (var player in players)
            {
                UpdateRecord( player );
            }
        }

        /// <summary>
        /// Creates a record the first time an entity is sensed, then overwrites its time and
        /// position on every later sighting.
        /// </summary>
        void UpdateRecord(Entity guy)
        {
            Record record = null;
            if (!_memoryMap.TryGetValue(guy, out record))
            {
                record = new Record();
                _memoryMap[guy] = record;
            }
            record.TimeLastSensed       = FrameTime.Tick;
            record.PositionLastSensed   = guy.Position;
        }

        class Record
        {
            public int      TimeLastSensed;
            public Vector2  PositionLastSensed;
        }

    }
}
