using UnityEngine;

namespace AI
{
    /// <summary>
    /// Uses the item in one inventory slot.
    /// </summary>
    public class UseItem : Goal
    {
        Inventory.ESlot _slot;

        public UseItem(GameBot bot, Inventory.ESlot slot) : base(bot)
        {
            _slot = slot;
        }

        /// <summary>
        /// One tick: the item is used unless the bot is NoItem, the rule ApplyPlayerInput keeps
        /// for humans.
        /// </summary>
        public override bool Process()
        {
            if (!_bot.CheckStatus(EEntityStatus.NoItem))
            {
                _bot.UseItemAt(_slot);
            }
            return false;
        }

        public class Evalutator : GoalEvaluator
        {
            Inventory.ESlot _slot;

            public Evalutator(float bias) : base(bias)
            {
            }

            /// <summary>
            /// Scores each held slot by how full it is against the item's limit, times the
            /// closeness of the closest remembered opponent; an item marked for use when full
            /// scores its whole bias once full. The best slot is kept for SetGoal.
            /// </summary>
            public override float CalculateDesirability(GameBot bot)
            {
                if (bot.CheckStatus(EEntityStatus.NoItem))
                {
                    return 0;
                }

                float threat = 0;
                GamePlayer opponent = bot.SensoryMemory.GetClosestPlayer(bot.HostileCamp);
                if (opponent != null)
                {
                    threat = Closeness((opponent.Position - bot.Position).magnitude, bot.ViewDistance);
                }

                float best = 0;
                foreach (var kvp in bot.Inventory.ListItem())
                {
                    Item.ItemAttibute attribute = kvp.Value.attribute;
                    float fill = kvp.Value.count / (float)Mathf.Max(attribute.limit, 1);
                    float score = attribute.isAutoWhenFull && fill >= 1 ? 1 : fill * threat;
                    if (score > best)
                    {
                        best = score;
                        _slot = kvp.Key;
                    }
                }
                return _bias * best;
            }

            public override void SetGoal(GameBot bot)
            {
                if (bot.BehaviourNotPresent<UseItem>())
                {
                    bot.SetBehaviour(new UseItem(bot, _slot));
                }
            }
        }
    }
}
