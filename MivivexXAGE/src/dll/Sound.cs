using Microsoft.Xna.Framework.Audio;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// A loaded sound effect with its one playing instance, so a sound restarts rather than
    /// overlapping itself.
    /// </summary>
    public class Sound
    {
        public string id { get; set; }
        public SoundEffectInstance sound { get; set; }

        public Sound(string id, SoundEffect soundEffect)
        {
            this.id = id;
            sound = soundEffect.CreateInstance();
        }

        public void PlaySound(float volume, float pan, float pitch, bool loop)
        {
            sound.Stop();
            sound.IsLooped = loop;
            sound.Volume = volume;
            sound.Pan = pan;
            sound.Pitch = pitch;
            sound.Play();
        }
    }
}
