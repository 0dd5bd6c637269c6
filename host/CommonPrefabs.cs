using Garvora.Lua;

namespace Host
{
    // Prefabs every start needs, as the project holds them.
    public static class CommonPrefabs
    {
        public static void Register()
        {
            // Prefabs/LuaManagerInstance: one object with the LuaManager component (its Awake boots the LuaEnv).
            var lua = PrefabKit.NewObject("LuaManagerInstance", null, false);
            lua.AddComponent<LuaManager>();
            PrefabKit.Register("Prefabs/LuaManagerInstance", lua);

            // Prefab/AudioGameObject: the emitter of a positional sound, spawned through PoolBoss.
            var audio = PrefabKit.NewObject("AudioGameObject", null, false);
            audio.AddComponent<AudioGameObject>();
            PrefabKit.Register("Prefab/AudioGameObject", audio);
        }
    }
}
