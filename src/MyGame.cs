/*
 * Adds the in-level buttons to Game. Start sends the menu button to menuScene, and the replay
 * button reloads gameScene in single player but is hidden in multiplayer. ShowSlider and
 * ShowSliderMusic each flip one slider's visibility and select it when it is shown. The Update,
 * OnDestroy and LoadFinishData overrides only pass through to the base class.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MyGame : Game
{
    public GameObject SoundButton;
    public GameObject MusicButton;

    public Slider SoundSlider;
    public Slider MusicSlider;

    public Button ReplayButton;
    public Button MenuButton;

    private bool IsSliderShow;
    private bool IsSliderShowMusic;

    private bool isChangedBySliderSound;
    private bool isChangedBySliderMusic;
    

    protected override void Awake()
    {
        base.Awake();

        Debug.Log(DeviceDetector.checkDevice());
    }

    public void ShowSlider()
    {
        // The bool tracks visibility on its own, starting from false, so the first call always
        // shows the slider whatever its active state in the scene.
        if (!IsSliderShow)
        {
            SoundSlider.gameObject.SetActive(true);
            IsSliderShow = !IsSliderShow;
            SoundSlider.Select();
        }
        else
        {
            SoundSlider.gameObject.SetActive(false);
            IsSliderShow = !IsSliderShow;
        }
    }
    public void ShowSliderMusic()
    {
        if (!IsSliderShowMusic)
        {
            MusicSlider.gameObject.SetActive(true);
            IsSliderShowMusic = !IsSliderShowMusic;
            MusicSlider.Select();
        }
        else
        {
            MusicSlider.gameObject.SetActive(false);
            IsSliderShowMusic = !IsSliderShowMusic;
        }
    }

    protected override void Start()
    {
        base.Start();

        MenuButton.onClick.AddListener(delegate
        {
            LoadSceneS(menuScene, false);
        });

        if (isMultiplayer)
        {
            ReplayButton.gameObject.SetActive(false);
        }
        else
        {
            ReplayButton.onClick.AddListener(delegate
            {
                LoadSceneS(gameScene, false);
            });
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnDestroy()
    {
		base.OnDestroy();
	}

    protected override void LoadFinishData(int success)
    {
        base.LoadFinishData(success);
    }
}
