namespace AI
{
    /// <summary>
    /// Casts one of the bot's skills.
    /// </summary>
    public class UseSkill : Goal
    {
        ESkillType _skillType;

        public UseSkill(GameBot bot, ESkillType skillType) : base(bot)
        {
            _skillType = skillType;
        }

        /// <summary>
        /// One tick: the skill is cast unless the bot is NoSuperSkill, the rule ApplyPlayerInput
        /// keeps for humans for both skills.
        /// </summary>
        public override bool Process()
        {
            if (!_bot.CheckStatus(EEntityStatus.NoSuperSkill))
            {
                _bot.UseSkill(_skillType);
            }
            return false;
        }

        public class Evaluator : GoalEvaluator
        {
            ESkillType _skillType;

            public Evaluator(float bias) : base(bias)
            {
            }

            /// <summary>
            /// A ready super skill scores the whole bias (its own Try already asks a bot for a
            /// worthwhile moment); otherwise a ready fixed skill scores by the closeness of the
            /// closest remembered opponent, since it is thrown at the closest one.
            /// </summary>
            public override float CalculateDesirability(GameBot bot)
            {
                if (bot.CheckStatus(EEntityStatus.NoSuperSkill))
                {
                    return 0;
                }

                if (bot.isSkillReady(ESkillType.Super))
                {
                    _skillType = ESkillType.Super;
                    return _bias;
                }

                GamePlayer opponent = bot.SensoryMemory.GetClosestPlayer(bot.HostileCamp);
                if (opponent != null && bot.isSkillReady(ESkillType.Fixed))
                {
                    _skillType = ESkillType.Fixed;
                    return _bias * Closeness((opponent.Position - bot.Position).magnitude, bot.ViewDistance);
                }
                return 0;
            }

            public override void SetGoal(GameBot bot)
            {
                if (bot.BehaviourNotPresent<UseSkill>())
                {
                    bot.SetBehaviour(new UseSkill(bot, _skillType));
                }
            }
        }
    }
}
