using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// UI sounds by name, played through AudioManager at the main camera.
    /// </summary>
    public class SoundManager : Manager
    {
        /// <summary>
        /// loop: 0 plays the sound once, any other value loops it.
        /// </summary>
        public void PlayAudio(string name, int loop, float volume)
        {
            Camera camera = Camera.main;
            if (string.IsNullOrEmpty(name) || camera == null || TimerManager.ins == null)
            {
                return;
            }
            AudioManager.ins.Play(name, camera.transform, volume, loop != 0);
        }
    }
}
