/*
 * Singleton that owns one background-music emitter, created on first use as a child GameObject
 * holding a looping AudioSource and a MusicPlayer. Every public control goes through
 * GetMusicPlayer, which calls GetMusicEmitter, so any call builds the emitter if it is missing and
 * then forwards to the MusicPlayer. Play loads the clip by name and passes the fade times on.
 */
using UnityEngine;

    public class MusicManager : SingletonUnity<MusicManager>
    {
        private GameObject _emitter;
        private MusicPlayer _player;
        
        /// <summary>
        /// The emitter is cached in _emitter; _player is set here only when the emitter is created,
        /// and GetMusicPlayer fills it otherwise.
        /// </summary>
        public GameObject GetMusicEmitter()
        {
            if (_emitter == null)
            {
                _emitter = new GameObject();
                _emitter.name = "Music Emitter";

                _emitter.AddComponent<AudioSource>();
                _emitter.GetComponent<AudioSource>().loop = true;
                _player = _emitter.AddComponent<MusicPlayer>();
                _emitter.transform.SetParent(this.transform);
            }
            return _emitter;
        }

        public MusicPlayer GetMusicPlayer()
        {
            if (_player == null)
            {
                _player = GetMusicEmitter().GetComponent<MusicPlayer>();
                // Covers an emitter whose MusicPlayer component was removed; _emitter has already
                // been set by the GetMusicEmitter call above.
                if(_player == null)
                {
                    _player = _emitter.AddComponent<MusicPlayer>();
                }
            }

            return _player;
        }

        //直接播放音乐
        public void Play(string musicName,float fadeOut = 0, float fadeIn = 0)
        {
            // A name such as "bgm" is appended straight to PathManager.SoundPath, with no
            // separator added.
            AudioClip clip = LoaderBase.LoadAsset<AudioClip>(PathManager.SoundPath + musicName);               

            GetMusicPlayer().playMusic(clip, fadeOut, fadeIn);
        }
        //循环控制
        public  void SetLoop(bool loop)
        {
            // Sets the emitter's AudioSource directly rather than going through MusicPlayer;
            // creation set it to true.
            GetMusicEmitter().GetComponent<AudioSource>().loop = loop;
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
