using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the scene controllers: the state shared between scenes, scene loading, and one stack of
/// back-key actions for all scenes. The back key runs the top action.
/// </summary>
public class Main : MonoBehaviour
{
    public static bool isMultiplayer;
    public static int whoami;
    public static string sceneToLoad;

    [Header ("Scenes")]
    public string gameScene = "Game";
    public string menuScene = "Menu";

    private struct BackAction
    {
        public Main owner;
        public UnityAction action;
    }

    private static readonly List<BackAction> backActions = new List<BackAction>();

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Only the controller that owns the top action runs it, so one press runs one action.
    /// </summary>
    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && backActions.Count > 0 && backActions[backActions.Count - 1].owner == this)
        {
            backActions[backActions.Count - 1].action();
        }
    }

    /// <summary>
    /// A destroyed controller's actions leave the stack.
    /// </summary>
    protected virtual void OnDestroy()
    {
        backActions.RemoveAll(b => b.owner == this);
    }

    public void AddBackAction(UnityAction action)
    {
        backActions.Add(new BackAction { owner = this, action = action });
    }

    /// <summary>
    /// While it is on top, the back key does nothing.
    /// </summary>
    public void AddEmptyBackAction()
    {
        AddBackAction(() => { });
    }

    public void RemoveBackAction()
    {
        int last = backActions.FindLastIndex(b => b.owner == this);
        if (last >= 0)
        {
            backActions.RemoveAt(last);
        }
    }

    /// <summary>
    /// With withLoading the scene opens through the loading scene "Dummy", which loads sceneToLoad.
    /// </summary>
    public static void LoadSceneS(string scene, bool withLoading)
    {
        if (withLoading)
        {
            sceneToLoad = scene;
            SceneManager.LoadScene("Dummy");
        }
        else
        {
            SceneManager.LoadScene(scene);
        }
    }
}
