using UnityEngine;

    public class MusicManager : SingletonUnity<MusicManager>
    {
        private GameObject me;
        private MusicPlayer mp;
        
        public GameObject GetMusicEmitter()
        {
            // Unity's == null is also true after the emitter has been destroyed, so a destroyed
            // emitter is rebuilt here with a looping AudioSource and a new MusicPlayer.
            if (me == null)
            {
                me = new GameObject();
                me.name = "Music Emitter";

                me.AddComponent<AudioSource>();
                me.GetComponent<AudioSource>().loop = true;
                mp = me.AddComponent<MusicPlayer>();
                // Parented under the manager so the emitter goes with the manager's object.
                me.transform.SetParent(this.transform);
            }
            return me;
        }

        public MusicPlayer GetMusicPlayer()
        {
            if (mp == null)
            {
                mp = GetMusicEmitter().GetComponent<MusicPlayer>();
                // Covers an emitter whose MusicPlayer component was removed; me has already been
                // set by the GetMusicEmitter call above.
                if(mp == null)
                {
                    mp = me.AddComponent<MusicPlayer>();
                }
            }

            return mp;
        }

        //直接播放音乐
        public void Play(string musicName,float fadeOut = 0, float fadeIn = 0)
        {
            // No separator is added, so musicName must be the path relative to
            // PathManager.SoundPath.
            AudioClip a = LoaderBase.LoadAsset<AudioClip>(PathManager.SoundPath + musicName);               

            GetMusicPlayer().playMusic(a, fadeOut, fadeIn);
        }
        //循环控制
        public  void SetLoop(bool t)
        {
            GetMusicEmitter().GetComponent<AudioSource>().loop = t;
        }

        /// <summary>
        /// 暂停当前音乐
        /// </summary>
        public  void Pause()
        {
            GetMusicPlayer().pauseMusic();
        }

        /// <summary>
        /// 解除暂停
        /// </summary>
        public  void Unpause()
        {
             GetMusicPlayer().unpauseMusic(); 
        }

        /// <summary>
        /// 停止当前音乐
        /// </summary>
        /// <param name="fadeOut"></param>
        public  void Stop(float fadeOut = 0)
        {
            GetMusicPlayer().stopMusic(fadeOut);
        }
        /// <summary>
        /// 设置当前音乐的volume
        /// </summary>
        /// <param name="volume"></param>
        /// <param name="duration"></param>
        public  void SetVolume(float volume = 1.0F, float duration = 0)
        {
            GetMusicPlayer().setMusicVolume(volume, duration);
        }
}
