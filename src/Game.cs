/*
 * Runs the pause and finish dialogs of one level. InvokePause and InvokeFinish each set a flag,
 * then call ShowPause or ShowFinish by name after a delay. While either flag is set, further pause
 * or finish requests are ignored, and only the popups' onPanelClosed listeners added in Start
 * clear the flags. Start also resets the score on level 0, marks the level visited, reports the
 * level start and hooks ad events to PauseByBanner; OnDestroy unhooks them and clears the static
 * instance.
 */
using UnityEngine;
using UnityEngine.Events;

public class Game : Main
{
    [Header ("Dialogs")]
    public PopupPanel finishPopup;
    public PopupPanel pausePopup;

    private static Game _instance;
    private bool isPauseInvoked;
    private bool isFinishInvoked;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null while no Game is alive.
    /// </summary>
    public static Game instance
    {
        get {
            return _instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        _instance = this;
    }

    protected override void Start()
    {
        base.Start();        

        if (!isMultiplayer)
        {
            AddBackAction(() => InvokePause(0f));
        }
        
        pausePopup.onPanelClosed.AddListener(()=>{
            isPauseInvoked = false;
        });

        finishPopup.onPanelClosed.AddListener(()=>{
            isFinishInvoked = false;
        });       

        if (LevelManager.instance.currentLevel == 0)
        {
            BaseProfile.instance.score = 0;
        }

        LevelManager.instance.currentLevelPrefs.visited = true;

        // For level 3 the event name is "Game/lvl3".
        AMAnalytics.EventManager.StartLevel("Game/lvl" + LevelManager.instance.currentLevel, "classic");

        AMEvents.Ad.Banner.Click += PauseByBanner;
        AMEvents.Ad.Interstitial.Impression += PauseByBanner;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _instance = null;

        AMEvents.Ad.Banner.Click -= PauseByBanner;
        AMEvents.Ad.Interstitial.Impression -= PauseByBanner;
    }

    void PauseByBanner()
    {
        Debug.Log("Pause by banner");

        // A banner pause is refused both while a popup is visible and while one is still waiting
        // out its delay.
        if (pausePopup.isShowing ||
            finishPopup.isShowing ||
            isPauseInvoked ||
            isFinishInvoked)
        {
            Debug.LogError("Can't show pause!");
            return;
        }

        InvokePause(0.2f);
    }
	
	public void InvokePause(float delay)
	{
        if (isPauseInvoked || isFinishInvoked)
        {
            return;
        }

        // The flag is set now, not when the popup opens, so calls made during the delay are
        // dropped.
        isPauseInvoked = true;

		Invoke("ShowPause", delay);
	}

    public void InvokeFinish(float delay, int success = 0, bool isMultiplayer = false)
    {
        if (isFinishInvoked || isPauseInvoked)
        {
            return;
        }

        isFinishInvoked = true;

        LoadFinishData(success);

        // success 0 is a loss, 1 is a win, and any other value is a tie. The listener takes
        // itself off, so a later finish does not play this result's sound again.
        UnityAction playSound = null;
        playSound = () => {
            finishPopup.onPanelOpened.RemoveListener(playSound);
            if (success == 0)
            {
                NTSound.GetSound("Lose").PlayOneShot();
            }
            else if (success == 1)
            {
                NTSound.GetSound("Win").PlayOneShot();
            }
            else
            {
                NTSound.GetSound("Tie").PlayOneShot();
            }
        };
        finishPopup.onPanelOpened.AddListener(playSound);

        // Nothing is reported when the isMultiplayer argument is true. Otherwise every result
        // other than 1 is reported as a loss, so a tie (success 2) goes to LevelLose.
        if (!isMultiplayer)
        {
            if (success == 1)
            {
                AMAnalytics.EventManager.LevelWin("Game/lvl" + LevelManager.instance.currentLevel, "classic");
            }
            else
            {
                AMAnalytics.EventManager.LevelLose("Game/lvl" + LevelManager.instance.currentLevel, "classic");
            }
        }

        Invoke("ShowFinish", delay);
    }

    protected virtual void LoadFinishData(int success)
    {
        // StarFinishPopup is checked before FinishPopup because it derives from it, so the plain
        // FinishPopup lookup would also match a star popup. The first component found is
        // configured and the others are skipped.
        StarFinishPopup spop = finishPopup.GetComponent<StarFinishPopup>();
        if (spop)
        {   
            spop.Configure(success, LevelManager.instance.currentLevelPrefs.stars);
            return;
        }

        RecordFinishPopup rpop = finishPopup.GetComponent<RecordFinishPopup>();
        if (rpop)
        {           
            rpop.Configure(success, BaseProfile.instance.score, BaseProfile.instance.highscore);
            return;
        }

        FinishPopup fpop = finishPopup.GetComponent<FinishPopup>();
        if (fpop)
        {
            fpop.Configure(success);
            return;
        }
    }

	public void ShowPause()
	{
        if (pausePopup.isShowing || finishPopup.isShowing)
        {
            Debug.LogError("Can't show pause!");
            return;
        }

        isPauseInvoked = true;

        pausePopup.OpenPanel(false);
	}

	public void ShowFinish()
    {
        if (pausePopup.isShowing || finishPopup.isShowing)
        {
            Debug.LogError("Can't show finish!");
            return;
        }

        isFinishInvoked = true;     

        finishPopup.OpenPanel(false);
    }

    void OnApplicationFocus(bool focus)
    {
        // Unity calls this both when focus is gained and when it is lost; only a loss pauses, and
        // only in single player.
        if ( !focus && !isMultiplayer && !isPauseInvoked && !isFinishInvoked && !pausePopup.isShowing && !finishPopup.isShowing)
        {
            // This opens the pause directly rather than through InvokePause, so isPauseInvoked
            // stays unset here.
            pausePopup.OpenPanel(true);
        }
    }
}
