/*
 * Keeps a popup's sound and music controls in step with NTSound.volume and NTMusic.volume. Each
 * slider writes its volume and turns its toggle on when the value is above 0. Each toggle, when
 * the user changes it, either mutes by saving the current volume and zeroing it, or restores the
 * saved volume through the slider. A per-channel flag stops the toggle logic from running while
 * its own slider is setting it, and OnOpenSoundPanel reloads all four controls whenever the panel
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PopupPanel))]
public class SoundPanel : MonoBehaviour
{
    [Header ("Sound")]
    [Tooltip ("Кнопка вкл/выкл звука")]
    public Toggle soundToggle;
    [Tooltip ("Слайдер управления звуком")]
    public Slider soundSlider;

    [Tooltip ("Кнопка вкл/выкл музыки")]
    [Header ("Music")]
    public Toggle musicToggle;
    [Tooltip ("Слайдер управления громкостью музыки")]
    public Slider musicSlider;

    [Header ("Toggle Visual Behaviour")]
    public ToggleMode toggleMode;
    public enum ToggleMode
    {
        Toggle,
        SpriteSwap,
        Alpha
    }

    [SerializeField]
    public Sprite soundOff;
    [SerializeField]
    public Sprite soundOn;
    [SerializeField]
    public Sprite musicOff;
    [SerializeField]
    public Sprite musicOn;

    [HideInInspector]
    public PopupPanel panel;
    private Image soundImage;
    private Image musicImage;
    private Color tempColor;
    private bool isChangedBySliderSound;
    private bool isChangedBySliderMusic;
    
    /// <summary>
    /// These are static, so the volume saved at mute is shared by every SoundPanel and kept across
    /// scene loads.
    /// </summary>
    private static float sVol;
    private static float mVol;
    public float offAlpha = 0.5f;
    
    void Awake()
    {               
        
        panel = GetComponent<PopupPanel>();

        bool isWiredInInspector = false;
        // Checks the listeners set in the inspector; if one already calls OnOpenSoundPanel, adding
        // it again in code would run it twice on each opening.
        for (int i = 0; i < panel.onOpenPanel.GetPersistentEventCount(); i++)
        {
            if (panel.onOpenPanel.GetPersistentMethodName(i) == "OnOpenSoundPanel")
            {
                isWiredInInspector = true;
                break;
            }
        }
        if (!isWiredInInspector)
        {
            panel.onOpenPanel.AddListener(OnOpenSoundPanel);
        }

        soundImage = soundToggle.GetComponent<Image>();
        musicImage = musicToggle.GetComponent<Image>();
        // Toggle mode adds no visual listener. Alpha fades the toggle image to offAlpha when off.
        // SpriteSwap switches between the on and off sprites and picks the starting sprite from
        // the current volumes.
        switch (toggleMode)
        {
            case ToggleMode.Toggle:

                break;
            case ToggleMode.Alpha:
                soundToggle.onValueChanged.AddListener(delegate(bool isOn)
                                                       {
                    
					tempColor = soundImage.color;
					tempColor.a = isOn ? 1f : offAlpha;
					soundImage.color = tempColor;
				});

                musicToggle.onValueChanged.AddListener(delegate(bool isOn)
                                                       {
					tempColor = musicImage.color;
					tempColor.a = isOn ? 1f : offAlpha;
					musicImage.color = tempColor;
				});
                break;
            case ToggleMode.SpriteSwap:

                soundToggle.onValueChanged.AddListener(delegate(bool isOn)
                {                                         
                    soundImage.sprite = isOn ? soundOn : soundOff;
                });

                musicToggle.onValueChanged.AddListener(delegate(bool isOn)
                {
                    musicImage.sprite = isOn ? musicOn : musicOff;
                });

                soundImage.sprite = NTSound.volume != 0 ? soundOn : soundOff;
                musicImage.sprite = NTMusic.volume != 0 ? musicOn : musicOff;
               
                break;
        }

        soundSlider.onValueChanged.AddListener(delegate(float v)
        {            
            isChangedBySliderSound = true;
            NTSound.volume = v;

            // A toggle change made here reaches the toggle listener below, which returns at once
            // because the flag is set, so the saved volume is left alone.
            if (v > 0)
            {
                soundToggle.isOn = true;
            } else
            {
                soundToggle.isOn = false;
            }

            isChangedBySliderSound = false;
        });

        soundToggle.onValueChanged.AddListener(delegate(bool isOn)
        {
            if (isChangedBySliderSound) return;

            isChangedBySliderSound = false;

            if (isOn)
            {
                // A saved 0 would restore silence, so 0.5 is used instead.
                if (sVol == 0)
                    sVol = 0.5f;

                soundSlider.value = sVol;
            }
            else
            {
                // Example: at volume 0.7, turning the toggle off saves 0.7 and zeroes both the
                // volume and the slider. Turning it on sets the slider to 0.7, and the slider
                // listener writes 0.7 back to NTSound.volume.
                sVol = NTSound.volume;
                NTSound.volume = 0;
                soundSlider.value = 0;
            }
        });

        musicSlider.onValueChanged.AddListener(delegate(float v)
        {            
            isChangedBySliderMusic = true;
            NTMusic.volume = v;

            if (v > 0)
            {
                musicToggle.isOn = true;
            } else
            {
                musicToggle.isOn = false;
            }

            isChangedBySliderMusic = false;
        });

        musicToggle.onValueChanged.AddListener(delegate(bool isOn)
        {
            if (isChangedBySliderMusic) return;

            isChangedBySliderMusic = false;

            if (isOn)
            {  
                if (mVol == 0)
                    mVol = 0.5f;

                musicSlider.value = mVol;
            }
            else
            {
                mVol = NTMusic.volume;
                NTMusic.volume = 0;
                musicSlider.value = 0;
            }
        });

    }
    
    void OnDestroy()
    {
		// Only the listener added in code is removed; one set in the inspector stays on the panel.
		panel.onOpenPanel.RemoveListener(OnOpenSoundPanel);
	}

    /// <summary>
    /// The slider is set before the toggle: its listener sets the toggle under the flag, so the
    /// toggle's restore logic does not replace the current volume with the one from before muting.
    /// </summary>
    public void OnOpenSoundPanel()
    {
		soundSlider.value = NTSound.volume;
		soundToggle.isOn = NTSound.volume != 0;
		musicSlider.value = NTMusic.volume;
		musicToggle.isOn = NTMusic.volume != 0;
	}
}
