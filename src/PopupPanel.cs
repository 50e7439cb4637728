using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A dialog: its children show while it is open. onOpenPanel fires as it opens, onPanelOpened once
/// the opening has run its time, and onPanelClosed when it closes.
/// </summary>
public class PopupPanel : MonoBehaviour
{
    public UnityEvent onOpenPanel = new UnityEvent();
    public UnityEvent onPanelOpened = new UnityEvent();
    public UnityEvent onPanelClosed = new UnityEvent();
    public float openingTime = 0.3f;

    private bool _isShowing;
    public bool isShowing
    {
        get { return _isShowing; }
    }

    void Awake()
    {
        ShowChildren(_isShowing);
    }

    public void OpenPanel(bool immediate)
    {
        _isShowing = true;
        ShowChildren(true);
        onOpenPanel.Invoke();
        if (immediate)
        {
            PanelOpened();
        }
        else
        {
            Invoke("PanelOpened", openingTime);
        }
    }

    public void ClosePanel()
    {
        _isShowing = false;
        ShowChildren(false);
        onPanelClosed.Invoke();
    }

    void PanelOpened()
    {
        // A panel closed before its opening finished stays closed.
        if (_isShowing)
        {
            onPanelOpened.Invoke();
        }
    }

    private void ShowChildren(bool show)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(show);
        }
    }
}
