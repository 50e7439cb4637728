/*
 * Drives a mute button with a pop-up volume slider, either for sound effects (WhatIsIt 0,
 * NTSound.volume) or for music (any other value, NTMusic.volume). The slider's listener copies its
 * value into that volume and updates the button sprite. ChangeOn mutes or restores the volume.
 * Showing the slider starts a countdown of DisappearTimer seconds, which Update runs down until
 * the slider is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundMusicButtonMac : MonoBehaviour
{

    private bool IsSliderShow = false;
    public bool isOn = false;
    public Slider SoundSlider;
    public int WhatIsIt = 0;
    private float Timer = 0;
    /// <summary>
    /// Holds the volume from before the last mute so that ChangeOn can restore it.
    /// </summary>
    private float sVol = 0.5f;
    public float DisappearTimer = 4f;

    // Update is called once per frame
    void Update()
    {
        if (Timer > 0)
        {
            TimerRun();
        }
    }

    public void ActiveSlider()
    {
        SoundSlider.gameObject.SetActive(true);
        IsSliderShow = true;
        SoundSlider.Select();
        Timer = DisappearTimer;
    }

    public void DeactiveSlider()
    {
        SoundSlider.gameObject.SetActive(false);
        IsSliderShow = false;
    }

    public void ResetTimer()
    {
        Timer = DisappearTimer;
    }

    public void ShowSlider()
    {
        if (!IsSliderShow)
        {
            ActiveSlider();
        }
        else
        {
            DeactiveSlider();
        }
    }

    public void ChangeOn()
    {
        isOn = !isOn;
        if (!isOn)
        {

            // Example: at volume 0.8, muting stores 0.8 in sVol and sets the slider to 0; unmuting
            // sets 0.8 back, or 0.5 if the stored value was 0. Changing the slider value also
            // fires its listener, which writes the same volume and updates the sprite.
            if (WhatIsIt == 0)
            {
                sVol = NTSound.volume;
                NTSound.volume = 0;
                SoundSlider.value = NTSound.volume;
            }
            else
            {
                sVol = NTMusic.volume;
                NTMusic.volume = 0;
                SoundSlider.value = NTMusic.volume;
            }
        }
        else
        {
			if (WhatIsIt == 0)
			{
                if (sVol == 0)
                {
                    sVol = 0.5f;
                }
				NTSound.volume = sVol;
				SoundSlider.value = NTSound.volume;
			}
			else
			{
                if (sVol == 0)
                {
                    sVol = 0.5f;
                }
				NTMusic.volume = sVol;
				SoundSlider.value = NTMusic.volume;
			}
        }
        ChangeSprite();
        ActiveSlider();
        ResetTimer();
    }

    private void ChangeSprite()
    {
        // The sprite follows the slider value, not isOn, so any value above 0 shows the active
        // icon.
        if (SoundSlider.value > 0)
        {
            if (WhatIsIt == 0)
            {
                GetComponent<Image>().sprite = Resources.Load<Sprite>("buttons/b_sound");
            }
            else
            {
                GetComponent<Image>().sprite = Resources.Load<Sprite>("buttons/b_music");
            }
        }
        else
        {
            if (WhatIsIt == 0)
            {
                GetComponent<Image>().sprite = Resources.Load<Sprite>("buttons/b_sound_off");
            }
            else
            {
                GetComponent<Image>().sprite = Resources.Load<Sprite>("buttons/b_music_off");
            }
        }
    }

    private void TimerRun()
    {
        Timer -= Time.deltaTime;
        // The slider hides once the countdown drops below zero. After that Update stops calling
        // this method until ActiveSlider or ResetTimer set the timer again.
        if (Timer < 0)
        {
            DeactiveSlider();
        }
    }

    void Start()
    {
        // Starting the countdown here means that a slider visible at load hides after
        // DisappearTimer seconds.
        Timer = DisappearTimer;

		SoundSlider.onValueChanged.AddListener(delegate(float x)
		{
			if (WhatIsIt == 0)
			{
				NTSound.volume = x;
			}
			else
			{
                NTMusic.volume = x;
			}

            ChangeSprite();
		});

        if (WhatIsIt == 0)
        {
            SoundSlider.value = NTSound.volume;
            if (NTSound.volume > 0)
            {
                isOn = true;
            }
            else
            {
                isOn = false;
            }
        }
        else
        {
            SoundSlider.value = NTMusic.volume;
            if (NTMusic.volume > 0)
            {
                isOn = true;
            }
            else
            {
                isOn = false;
            }
        }
        ChangeSprite();
    }
}
