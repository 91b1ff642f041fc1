/*
 * Holds one sound's settings: clip, minimum replay spacing, pitch range, volume and name.
 */
using UnityEngine;

/// <summary>
/// 音效类
/// </summary>
public class AudioItem
{
    public AudioClip clip;
    public float minInterval = 0.1f;
    public Vector2 pitchRandom = Vector2.one;
    public float volume = 0.3f;
    public string name = string.Empty;
}
