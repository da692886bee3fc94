using System.Collections.Generic;

namespace AI
{
    /// <summary>
    /// Decides what a bot does: Arbitrate asks every evaluator for a score and sets the goal of
    /// the best one; Process runs the current goal each tick. Ties go to the evaluator listed
    /// first, so every client picks the same goal.
    /// </summary>
    public class Brain
    {
        GameBot _bot;
        GoalEvaluator[] _evaluators = new GoalEvaluator[0];
        List<Goal> _subGoals = new List<Goal>();
        int _wakeupTick;

        public Brain(IntelligentEntity owner)
        {
            // Only bots think; the goals act through GamePlayer and the bot's sensory memory.
            _bot = owner as GameBot;
        }

        public void SetEvaluators(GoalEvaluator[] evaluators)
        {
            _evaluators = evaluators;
        }

        /// <summary>
        /// Runs the front goal and drops it once it is over. A dead bot waits at home for its
        /// rebirth: it drops its goals, since dead players still count as controllable.
        /// </summary>
        public void Process()
        {
            if (_bot.CheckStatus(EEntityStatus.Dead))
            {
                RemoveAllSubGoals();
                return;
            }

            if (_subGoals.Count > 0 && !_subGoals[0].Process())
            {
                _subGoals[0].Terminate();
                _subGoals.RemoveAt(0);
            }
        }

        /// <summary>
        /// Sets the goal of the best-scoring evaluator; nothing when every score is 0 or the set
        /// is empty (a bot with no thinking).
        /// </summary>
        public void Arbitrate()
        {
            if (_bot.CheckStatus(EEntityStatus.Dead))
            {
                return;
            }

            GoalEvaluator best = null;
            float bestScore = 0;
            for (int i = 0; i < _evaluators.Length; i++)
            {
                float score = _evaluators[i].CalculateDesirability(_bot);
                if (score > bestScore)
                {
                    best = _evaluators[i];
                    bestScore = score;
                }
            }

            if (best != null)
            {
                best.SetGoal(_bot);
            }
        }

        public void AddSubGoal(Goal goal)
        {
            _subGoals.Add(goal);
        }

        public void RemoveAllSubGoals()
        {
            for (int i = 0; i < _subGoals.Count; i++)
            {
                _subGoals[i].Terminate();
            }
            _subGoals.Clear();
        }

        /// <summary>
        /// True when no goal of type T is set.
        /// </summary>
        public bool NotPresent<T>() where T : Goal
        {
            for (int i = 0; i < _subGoals.Count; i++)
            {
                if (_subGoals[i] is T)
                {
                    return false;
                }
            }
            return true;
        }

        public void OnEvent(EEntityEvent eventType, object param)
        {
            for (int i = 0; i < _subGoals.Count; i++)
            {
                _subGoals[i].OnEvent(eventType, param);
            }
        }

        /// <summary>
        /// Stops arbitration for duration seconds of frame time; the current goal still runs.
        /// </summary>
        public void Sleep(float duration)
        {
            _wakeupTick = FrameTime.NextTick(duration);
        }

        public void Wakeup()
        {
            _wakeupTick = FrameTime.Tick;
        }

        public bool isSleeping()
        {
            return FrameTime.Tick < _wakeupTick;
        }
    }
}
