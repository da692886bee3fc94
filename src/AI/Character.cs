namespace AI
{
    /// <summary>
    /// A bot's temperament: the bias each goal evaluator scores with and how often the bot
    /// thinks and senses. Drawn through RandomEx, so every client seeded with the room key draws
    /// the same bots.
    /// </summary>
    public class Character
    {
        // The drives a character can lead with; each bot leads with one, dealt from a shuffled deck.
        const int TakeItemDrive         = 0;
        const int TakeOccupyPointDrive  = 1;
        const int UseItemDrive          = 2;
        const int TakeStunFriendDrive   = 3;
        const int TakeStunOpponentDrive = 4;
        const int UseSkillDrive         = 5;
        const int DriveCount            = 6;

        static int[] _drives;
        static int _dealt;

        public float WanderBias;
        public float TakeItemBias;
        public float TakeOccupyPointBias;
        public float UseItemBias;
        public float TakeStunFriendBias;
        public float TakeStunOpponentBias;
        public float UseSkillBias;

        /// <summary>
        /// Times per second the brain re-decides.
        /// </summary>
        public float BrainUpdateFreq;

        /// <summary>
        /// Times per second the sensory memory looks around.
        /// </summary>
        public float SensoryUpdateFreq;

        /// <summary>
        /// A bot that keeps no skills and no goals: it stands where it was born.
        /// </summary>
        public bool isNoThinking;

        /// <summary>
        /// Shuffles the deck of leading drives. Call right after RandomEx.Init, before any
        /// RandomOne, so a room's bots lead with different drives until the deck runs out.
        /// </summary>
        public static void Init()
        {
            _drives = new int[DriveCount];
            for (int i = 0; i < DriveCount; i++)
            {
                _drives[i] = i;
            }
            for (int i = DriveCount - 1; i > 0; i--)
            {
                int j = RandomEx.Range(0, i);
                int drive = _drives[i];
                _drives[i] = _drives[j];
                _drives[j] = drive;
            }
            _dealt = 0;
        }

        /// <summary>
        /// Deals the next leading drive and draws the rest. The draws go in a fixed order, so the
        /// same seed gives the same character on every client.
        /// </summary>
        public static Character RandomOne()
        {
            int lead = _drives[_dealt % DriveCount];
            _dealt++;

            Character character = new Character();
            character.WanderBias            = Draw(0.5f, 1.5f);
            character.TakeItemBias          = DrawBias(TakeItemDrive, lead);
            character.TakeOccupyPointBias   = DrawBias(TakeOccupyPointDrive, lead);
            character.UseItemBias           = DrawBias(UseItemDrive, lead);
            character.TakeStunFriendBias    = DrawBias(TakeStunFriendDrive, lead);
            character.TakeStunOpponentBias  = DrawBias(TakeStunOpponentDrive, lead);
            character.UseSkillBias          = DrawBias(UseSkillDrive, lead);
            character.BrainUpdateFreq       = Draw(1.5f, 3f);
            character.SensoryUpdateFreq     = Draw(2f, 5f);
            return character;
        }

        static float DrawBias(int drive, int lead)
        {
            return drive == lead ? Draw(1.2f, 1.6f) : Draw(0.6f, 1.1f);
        }

        static float Draw(float low, float high)
        {
            return low + (high - low) * RandomEx.Rand01();
        }
    }
}
