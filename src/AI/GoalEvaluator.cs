namespace AI
{
    /// <summary>
    /// Scores how much its goal is worth to a bot right now, from the bot's frame-synchronised
    /// state and the bias its character gives; the brain sets the goal of the best score.
    /// </summary>
    public abstract class GoalEvaluator
    {
        protected float _bias;

        protected GoalEvaluator(float bias)
        {
            _bias = bias;
        }

        /// <summary>
        /// 0 means the goal is not possible now. A score may remember the target it was given for,
        /// for SetGoal right after.
        /// </summary>
        public abstract float CalculateDesirability(GameBot bot);

        /// <summary>
        /// Gives the bot this evaluator's goal, unless a goal of that kind is already running.
        /// </summary>
        public abstract void SetGoal(GameBot bot);

        /// <summary>
        /// 1 at distance 0, one half at reach, falling toward 0 beyond it.
        /// </summary>
        protected static float Closeness(float distance, float reach)
        {
            return reach / (reach + distance);
        }
    }
}
