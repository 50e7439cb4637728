using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sound named by its object, played at the volume that all sounds share.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class NTSound : MonoBehaviour
{
    /// <summary>
    /// 0..1, shared by all sounds.
    /// </summary>
    public static float volume = 1f;

    private static readonly List<NTSound> sounds = new List<NTSound>();

    void Awake()
    {
        sounds.Add(this);
    }

    void OnDestroy()
    {
        sounds.Remove(this);
    }

    public static NTSound GetSound(string name)
    {
        return sounds.Find(s => s.name == name);
    }

    public void PlayOneShot()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.PlayOneShot(source.clip, volume);
    }
}
