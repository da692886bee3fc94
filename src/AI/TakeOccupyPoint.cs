using UnityEngine;

namespace AI
{
    /// <summary>
    /// Walks onto a point not held by the bot's camp and claims it with MakeMyPoint, then stands
    /// on it until GameRuleCore ends the capture (the Stand status goes).
    /// </summary>
    public class TakeOccupyPoint : Goal
    {
        OccupyPoint _point;
        int _deadline;

        public TakeOccupyPoint(GameBot bot, OccupyPoint point) : base(bot)
        {
            _point = point;
            _deadline = Deadline(point.Position);
        }

        /// <summary>
        /// Over once the point is the bot's camp's; a bot that cannot reach or claim it in time
        /// gives up. Standing on the point keeps the goal alive past the deadline.
        /// </summary>
        public override bool Process()
        {
            if (!_point || _point.GameCamp == _bot.Camp)
            {
                return false;
            }

            Vector2 position = _point.Position;
            if (_bot.CheckStatus(EEntityStatus.Stand))
            {
                _deadline = Deadline(position);
                return true;
            }

            if (FrameTime.Tick > _deadline)
            {
                return false;
            }

            // Halfway into the capture circle, so the bot is still inside it once it stops.
            if (!_bot.isAtPosition(position, (_bot.BoundRadius + _point.BoundRadius) * 0.5f))
            {
                MoveTo(position);
            }
            else
            {
                _bot.MoveTowards(Vector2.zero);
                // Humans claim through ApplyPlayerInput every frame, with the same sheep rule.
                if (!_bot.CheckStatus(EEntityStatus.ChangeToSheep))
                {
                    _bot.MakeMyPoint();
                }
            }
            return true;
        }

        public class Evaluator : GoalEvaluator
        {
            OccupyPoint _point;

            public Evaluator(float bias) : base(bias)
            {
            }

            /// <summary>
            /// The closest point not held by the bot's camp, anywhere on the map (points are
            /// landmarks every bot knows), scored by closeness.
            /// </summary>
            public override float CalculateDesirability(GameBot bot)
            {
                _point = SingletonUnity<MapCore>.Instance.FindClosestOccupyPointInRange(bot.Position, Mathf.Infinity, bot.Camp);
                if (!_point)
                {
                    return 0;
                }

                float distance = ((Vector2)_point.Position - bot.Position).magnitude;
                return _bias * Closeness(distance, bot.ViewDistance);
            }

            public override void SetGoal(GameBot bot)
            {
                if (bot.BehaviourNotPresent<TakeOccupyPoint>())
                {
                    bot.SetBehaviour(new TakeOccupyPoint(bot, _point));
                }
            }
        }
    }
}
