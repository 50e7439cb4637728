using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end-of-game dialog: shows the result, loss for 0, win for 1 and a tie for any other value.
/// </summary>
[RequireComponent(typeof(PopupPanel))]
public class FinishPopup : MonoBehaviour
{
    public Text resultLabel;

    [HideInInspector]
    public PopupPanel panel;

    public void Configure(int success)
    {
        // Found here rather than in Awake, since the popup is configured before it first opens.
        panel = GetComponent<PopupPanel>();

        if (success == 0)
        {
            resultLabel.text = Localization.GetText("lose");
        }
        else if (success == 1)
        {
            resultLabel.text = Localization.GetText("win");
        }
        else
        {
            resultLabel.text = Localization.GetText("tie");
        }
    }
}
