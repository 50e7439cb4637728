using UnityEngine;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using UnityEngine.SceneManagement;
using Sfs2X.Requests;
using Sfs2X.Entities.Variables;
using UnityEngine.UI;
using Button=UnityEngine.UI.Button;

public class netScript : MonoBehaviour
{

    private SmartFox smartFox; //Our SmartFox client instance

    private int whoami;

    public Button PauseButton;
	public Text PauseText;

    // Use this for initialization
    void Start()
    {
		// Offline play needs no server connection, so only the pause label is set.
		if (Main.isMultiplayer)
		{
	        Application.runInBackground = true; // Needed to stay connected when a webplayer doesn't have the focus

	        if (SmartFoxConnection.IsInitialized)
	            smartFox = SmartFoxConnection.Connection;
	        else
	        {
	            // Without a connection there is nothing to play online, so control goes back to
	            // the lobby.
	            Main.LoadSceneS("Lobby", true);
	            return;
	        }

	        whoami = Main.whoami;

			PauseButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("buttons/b_options");
			PauseText.text = Localization.GetText("setting");
		}
		else
		{
			PauseText.text = Localization.GetText("pause");
		}
    }

    void OnUserVariableUpdate(BaseEvent e)
    {
    }

    private void OnExtensionResponse(BaseEvent e)
    {
    }

    // Update is called once per frame
    void Update()
    {
		// The SmartFox client only dispatches queued events when ProcessEvents is called, so it
		// runs every frame.
		if (Main.isMultiplayer && smartFox != null)
        	smartFox.ProcessEvents();
    }
}
