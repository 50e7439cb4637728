using UnityEngine;

/// <summary>
/// The music: plays from Start, and volume applies to the music that plays.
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
        playing = this;
        AudioSource source = GetComponent<AudioSource>();
        source.volume = _volume;
        source.Play();
    }
}
