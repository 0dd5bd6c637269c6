/*
 * Singleton exposing audio settings defined in the Lua global table AudioConfig. Awake binds that
 * table to the IAudioConfig interface used by the typed getters, so none of them can be used
 * before Awake runs; GetClip and GetMixer instead read a string field by path on each call.
 */
using Garvora.Lua;
using PelviRio;

    public class AudioConfig : Singleton<AudioConfig>
    {        
        private IAudioConfig conf;

        protected override void Awake()
        {
            base.Awake();
            conf = LuaManager.EnvInstance.Global.Get<IAudioConfig>("AudioConfig");
        }

        public string GetNodePopClip(int popCount)
        {
            return conf.GetNodePopClip(popCount);
        }

        public string GetRocketPopClip(int popCount)
        {
            return conf.GetRocketPopClip(popCount);
        }

        public string GetBombPopClip(int popCount)
        {
            return conf.GetBombPopClip(popCount);
        }

        private string GetConfigValueByName(string name)
        {
            // Looks up AudioConfig.<name>, such as the MIXER_BGM key AudioMixerManager uses to
            // find the BGM source prefab path.
            return LuaManager.EnvInstance.Global.GetInPath<string>($"AudioConfig.{name}");
        }

        public string GetClip(string name)
        {
            return GetConfigValueByName(name);
        }

        public string GetMixer(string name)
        {
            return GetConfigValueByName(name);
        }

        public int GetMaxSEDropConcurrentCount()
        {
            return conf.GetMaxSEDropConcurrentCount();
        }

        
        public float GetClipNodeItemSpinDelay()
        {
            return conf.GetClipNodeItemSpinDelay();
        }
       
    }
