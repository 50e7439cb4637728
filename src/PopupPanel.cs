using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A dialog: it shows while it is open, with the children not hidden inside it. onOpenPanel fires as
/// it opens, onPanelOpened once the opening has run its time, and onPanelClosed when it closes.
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

    // In Start, once the other components of the dialog have had their Awake.
    void Start()
    {
        Show(_isShowing);
    }

    public void OpenPanel(bool immediate)
    {
        _isShowing = true;
        Show(true);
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
        Show(false);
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

    private void Show(bool show)
    {
        // The dialog itself shows and hides, so a child hidden inside it stays hidden.
        gameObject.SetActive(show);
    }
}
