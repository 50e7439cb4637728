/*
 * Acts as a loading screen. Start reads the localized "loading" text and, when sceneToLoad is set,
 * starts LoadNewLevel, which loads that scene asynchronously and writes its progress to the
 * optional bar and label each frame. The "CanvasSliders" object is hidden while this object exists
 * and shown again in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Dummy : Main
{
    [Header ("Dummy")]
    public Slider progressBar;
    public Text progressLabel;
    public string loadingText;
    GameObject canvasik;

    protected override void Awake()
    {
        base.Awake();

        AddEmptyBackAction();
    }

    protected override void Start()
    {
        base.Start();

        loadingText = Localization.GetText("loading");

        if (sceneToLoad == null || sceneToLoad == string.Empty)
        {
            Debug.LogError("Bad scene name");
        }
        else
        {
            StartCoroutine(LoadNewLevel());
        }
        
        canvasik = GameObject.Find("CanvasSliders");
        if (canvasik != null)
        {
			canvasik.SetActive(false);			
		}
    }
    
    IEnumerator LoadNewLevel()
    {        
        yield return null; // hook for Start()
        
        // Progress is a fraction from 0 to 1, and the cast truncates, so 0.456 puts loadingText
        // followed by " 45%" in the label.
        AsyncOperation async = Application.LoadLevelAsync(sceneToLoad);
        while (!async.isDone)
        {                      
            if (progressLabel != null)
            {
                progressLabel.text = loadingText + " " + ((int)(async.progress * 100f)).ToString() + "%";
            }
            if (progressBar != null)
            {
                progressBar.value = async.progress;
            }            
            yield return null;
        }
        // After isDone both widgets are set to full, so the display always ends at 100% whatever
        // progress was last shown.
        if (progressLabel != null)
        {
            progressLabel.text = loadingText + " 100%";
        }
        if (progressBar != null)
        {
            progressBar.value = 1f;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        RemoveBackAction();        
		if (canvasik != null)
		{
			canvasik.SetActive(true);
		}
	}
}
