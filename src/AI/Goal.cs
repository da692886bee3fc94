using UnityEngine;

namespace AI
{
    /// <summary>
    /// One thing a bot is doing; the brain processes it every tick until Process reports it over.
    /// Goals act only through the game calls a player's input would make, so every client running
    /// the same bot sees the same result.
    /// </summary>
    public abstract class Goal
    {
        protected GameBot _bot;

        protected Goal(GameBot bot)
        {
            _bot = bot;
        }

        /// <summary>
        /// Runs one tick; returns false once the goal is done, has failed or ran out of time.
        /// </summary>
        public abstract bool Process();

        /// <summary>
        /// Called when the brain drops the goal, finished or not. The bot's direction stays set
        /// until changed, so it is cleared here.
        /// </summary>
        public virtual void Terminate()
        {
            _bot.MoveTowards(Vector2.zero);
        }

        /// <summary>
        /// The bot's entity events, passed on by the brain.
        /// </summary>
        public virtual void OnEvent(EEntityEvent eventType, object param)
        {
        }

        /// <summary>
        /// Heads straight for target along the dominant axis, the same four directions a human's
        /// stick is quantised to. A NoMove bot takes no direction, as ApplyPlayerInput does for
        /// humans.
        /// </summary>
        protected void MoveTo(Vector2 target)
        {
            if (_bot.CheckStatus(EEntityStatus.NoMove))
            {
                return;
            }

            Vector2 toTarget = target - _bot.Position;
            Vector2 dir = Vector2.zero;
            if (toTarget.sqrMagnitude > 0)
            {
                if (Mathf.Abs(toTarget.x) >= Mathf.Abs(toTarget.y))
                {
                    dir.x = Mathf.Sign(toTarget.x);
                }
                else
                {
                    dir.y = Mathf.Sign(toTarget.y);
                }
            }
            _bot.MoveTowards(dir);
        }

        /// <summary>
        /// The tick by which a walk to target should be over: twice the straight-line time plus one
        /// second, so a bot stuck on an obstacle gives up and decides again.
        /// </summary>
        protected int Deadline(Vector2 target)
        {
            float seconds = (target - _bot.Position).magnitude / Mathf.Max(_bot.Speed, 0.1f);
            return FrameTime.NextTick(seconds * 2 + 1);
        }
    }
}
