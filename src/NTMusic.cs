using UnityEngine;

/// <summary>
/// The music: the first to start plays, and volume applies to it; a later copy stays silent.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class NTMusic : MonoBehaviour
{
    private static float _volume = 1f;
    private static NTMusic playing;

    public static float volume
    {
        get { return _volume; }
        set
        {
            _volume = value;
            if (playing)
            {
                playing.GetComponent<AudioSource>().volume = value;
            }
        }
    }

    void Start()
    {
        if (playing)
        {
            return;
        }
        playing = this;
        AudioSource source = GetComponent<AudioSource>();
        source.volume = _volume;
        source.Play();
    }
}
