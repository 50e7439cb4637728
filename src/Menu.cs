/*
 * Wires up the main menu. Start fills the name field from the stored login and disconnects an
 * initialized SmartFox connection when the inherited isMultiplayer flag is set. It then attaches
 * listeners to the play, single, multi and settings buttons, each of which loads a scene or opens
 * the sound panel. OnChanging writes the typed name back to the profile.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : Main
{
    public enum LevelsSceneType
    {
        None,
        LevelsGrid,
        Custom
    }

    public string customLevelsScene;

    [Header("Menu")]
    public InputField NameField;
    public Text NameText;
    public Text LblNameSettings;
    public Button playButton;
    public Button settingsButton;
    public PopupPanel soundPanel;

    public Button Single;
    public Button Multi;
    public GameObject MusicButton;
    public GameObject SoundButton;

    [Header("Levels Type")]
    public bool loadGameAtFirstLaunch = true;
    public LevelsSceneType levelsSceneType = LevelsSceneType.LevelsGrid;
    
    protected override void Start()
    {
        base.Start();

		NameField.text = BaseProfile.instance.login;
		LblNameSettings.text = Localization.GetText("name") + ":";

        if (isMultiplayer && SmartFoxConnection.IsInitialized)
        {
            SmartFoxConnection.Connection.Disconnect();
        }

		playButton.onClick.AddListener(delegate
		{
            // Because && short-circuits, firstLaunch is read, and so cleared, only when
            // loadGameAtFirstLaunch is true; while that is false the first-launch flag stays set.
            if (loadGameAtFirstLaunch && BaseProfile.instance.firstLaunch)
            {
                Debug.Log("first launch, loading Game");
                
                GlobalV.instanse.regime = "easy";
                PlayerPrefs.SetInt("first", 1);
                PlayerPrefs.Save();

                LevelManager.instance.currentLevel = 0;
                LoadSceneS(gameScene, true);
            }
			else
			{
				string sceneToLoad;
				if (levelsSceneType == LevelsSceneType.None)
				{
					sceneToLoad = gameScene;
				}
				else if (levelsSceneType == LevelsSceneType.Custom)
				{
					sceneToLoad = customLevelsScene;
				}
				else
				{
					// For LevelsGrid this loads the scene named "LevelsGrid", so that scene must
					// carry the enum member's exact name.
					sceneToLoad = levelsSceneType.ToString();
				}

				LoadSceneS(sceneToLoad, false);
			}
		});

        // PvE ->

        Single.onClick.AddListener(delegate
            {
                isMultiplayer = false;
                LoadSceneS("Difficulty", false);
                
            });

        // PvP ->

        Multi.onClick.AddListener(delegate
            {
                isMultiplayer = true;
                LoadSceneS("Lobby", true);
            });

		settingsButton.onClick.AddListener(delegate
		{
			soundPanel.OpenPanel(false);
        });

    }


    public void KostilCarpetka()
    {
        GameObject.Find("InputName Input Caret").transform.localScale = new Vector3(0, 0, 0);
    }
    
    public void OnChanging()
    {
        
      // Each change is written and saved to PlayerPrefs at once through the login setter.
      BaseProfile.instance.login = NameText.text;
    }
}
