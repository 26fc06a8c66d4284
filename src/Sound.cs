/*
 * Serializable settings for one named clip, with volume, pitch, spatial blend and mixer group,
 * plus a runtime source that is hidden from the inspector.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    [Range(0f,1f)]
    public float volume;
    [Range(0.1f, 3f)]
    public float pitch;
    public float SpatialBlend;
    public AudioMixerGroup AudioMixerGroup;
    [HideInInspector]
    public AudioSource source;
    
}
