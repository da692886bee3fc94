namespace AI
{
    /// <summary>
    /// Walks onto an item lying on the map; GameCore's item check hands it over on contact.
    /// </summary>
    public class TakeItem : Goal
    {
        Item _item;
        int _deadline;

        public TakeItem(GameBot bot, Item item) : base(bot)
        {
            _item = item;
            _deadline = Deadline(item.Position);
        }

        /// <summary>
        /// Over once the item is taken, by this bot or another, or is gone.
        /// </summary>
        public override bool Process()
        {
            if (!_item || !_item.CanBeTaken() || FrameTime.Tick > _deadline)
            {
                return false;
            }

            MoveTo(_item.Position);
            return true;
        }

        public class Evaluator : GoalEvaluator
        {
            Item _item;

            public Evaluator(float bias) : base(bias)
            {
            }

            /// <summary>
            /// The closest takeable item in view that the inventory has room for, scored by
            /// closeness and by how much room is left for its id. A stealthed or shielded bot
            /// scores 0, as GamePlayer.TakeItem refuses it.
            /// </summary>
            public override float CalculateDesirability(GameBot bot)
            {
                _item = null;
                if (!bot.isTouchable())
                {
                    return 0;
                }

                _item = Singleton<EntityManager>.Instance.FindClosestInRange<Item>(bot.Position, bot.ViewDistance, (Entity guy) =>
                {
                    Item item = (Item)guy;
                    return item.CanBeTaken() && bot.Inventory.HoldingAndCapacityRatio(item.GetItemId()) < 1;
                });
                if (!_item)
                {
                    return 0;
                }

                float room = 1 - bot.Inventory.HoldingAndCapacityRatio(_item.GetItemId());
                float distance = (_item.Position - bot.Position).magnitude;
                return _bias * room * Closeness(distance, bot.ViewDistance);
            }

            public override void SetGoal(GameBot bot)
            {
                if (bot.BehaviourNotPresent<TakeItem>())
                {
                    bot.SetBehaviour(new TakeItem(bot, _item));
                }
            }
        }
    }
}
