using UnityEngine;

/// <summary>
/// Plays the scene's sounds by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager ActiveInstance;
    [SerializeField] private Sound[] _sounds;

    private void Awake()
    {
        if (ActiveInstance)
        {
            Destroy(this.gameObject);
            return;
        }

        ActiveInstance = this;
        // Sound.source is hidden from the inspector, so each sound gets its source here.
        foreach (Sound sound in _sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.spatialBlend = sound.SpatialBlend;
            sound.source.outputAudioMixerGroup = sound.AudioMixerGroup;
        }
    }

    public void Play(string name)
    {
        Sound sound = System.Array.Find(_sounds, s => s.name == name);
        if (sound == null)
        {
            Debug.LogWarning("Sound " + name + " not found");
            return;
        }
        sound.source.Play();
    }
}
