/*
 * Shows text in a popup: each opening puts the inspector text into the label, and ShowMessage
 * opens the panel and then replaces that text with the given message.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PopupPanel))]
[ExecuteInEditMode]
public class TextPopup : MonoBehaviour
{
    public Text textLabel;
    [Multiline(5)]
    public string text;

	[HideInInspector]
	public PopupPanel panel;

	void Awake()
	{
		panel = GetComponent<PopupPanel>();

		panel.onOpenPanel.AddListener(() => SetText());
    }

	public void SetText()
	{
		textLabel.text = text;
	}

	public void SetText(string message)
    {
        textLabel.text = message;
    }

	public void ShowMessage(string message)
    {
        // Opening shows the inspector text, so the message is set after it.
        panel.OpenPanel(false);
		SetText(message);
    }
}
