using UnityEngine;

namespace AI
{
    /// <summary>
    /// Walks to a map point drawn through RandomEx; the fallback when nothing else scores.
    /// </summary>
    public class Wander : Goal
    {
        Vector2 _target;
        int _deadline;

        public Wander(GameBot bot) : base(bot)
        {
            _target = SingletonUnity<MapCore>.Instance.GetRandPosition();
            _deadline = Deadline(_target);
        }

        public override bool Process()
        {
            if (_bot.isAtPosition(_target, _bot.BoundRadius) || FrameTime.Tick > _deadline)
            {
                return false;
            }

            MoveTo(_target);
            return true;
        }

        public class Evaluator : GoalEvaluator
        {
            /// <summary>
            /// Wandering is worth a tenth of the bias whatever the state, so any goal that is
            /// possible and near usually beats it.
            /// </summary>
            const float Restlessness = 0.1f;

            public Evaluator(float bias) : base(bias)
            {
            }

            public override float CalculateDesirability(GameBot bot)
            {
                return _bias * Restlessness;
            }

            public override void SetGoal(GameBot bot)
            {
                if (bot.BehaviourNotPresent<Wander>())
                {
                    bot.SetBehaviour(new Wander(bot));
                }
            }
        }
    }
}
