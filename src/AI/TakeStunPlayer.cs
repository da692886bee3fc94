namespace AI
{
    /// <summary>
    /// Walks to a stunned player to touch it: a friend is rescued, an opponent is finished off
    /// (GameCore's player collision does either).
    /// </summary>
    public class TakeStunPlayer : Goal
    {
        GamePlayer _target;
        int _deadline;

        public TakeStunPlayer(GameBot bot, GamePlayer target) : base(bot)
        {
            _target = target;
            _deadline = Deadline(target.Position);
        }

        /// <summary>
        /// Over once the target is no longer stunned (rescued, dead or recovered) or gone.
        /// </summary>
        public override bool Process()
        {
            if (!_target || !_target.CheckStatus(EEntityStatus.Stun) || FrameTime.Tick > _deadline)
            {
                return false;
            }

            MoveTo(_target.Position);
            return true;
        }

        /// <summary>
        /// A target announced dead (a shadow) is dropped before it is destroyed.
        /// </summary>
        public override void OnEvent(EEntityEvent eventType, object param)
        {
            if (eventType == EEntityEvent.Death && param == (object)_target)
            {
                _target = null;
            }
        }

        public class Evaluator : GoalEvaluator
        {
            bool _isFriend;
            GamePlayer _target;

            /// <param name="isFriend">true looks for stunned friends, false for stunned opponents.</param>
            public Evaluator(float bias, bool isFriend) : base(bias)
            {
                _isFriend = isFriend;
            }

            /// <summary>
            /// The closest remembered stunned player of the camp, scored by closeness; a friend
            /// also by how far the bot's rescue cooling has run.
            /// </summary>
            public override float CalculateDesirability(GameBot bot)
            {
                EGameCamp camp = _isFriend ? bot.Camp : bot.HostileCamp;
                _target = bot.SensoryMemory.GetClosestPlayer(camp, EEntityStatus.Stun);
                if (_target == null)
                {
                    return 0;
                }

                float ready = _isFriend ? 1 - bot.RescureCoolingRatio : 1;
                float distance = (_target.Position - bot.Position).magnitude;
                return _bias * ready * Closeness(distance, bot.ViewDistance);
            }

            public override void SetGoal(GameBot bot)
            {
                if (bot.BehaviourNotPresent<TakeStunPlayer>())
                {
                    bot.SetBehaviour(new TakeStunPlayer(bot, _target));
                }
            }
        }
    }
}
