/*
 * Tests the menu and the scenes it leads to: the name field, the first Play through a loading
 * screen, the Single and Multi routes and the profile's saved values. Played sets the prefs as
 * after a first game, which swaps the lone Play button for Single and Multi; the Play constructor
 * sets the regime to easy and the level to 0 before each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartShowsTheSavedNameAndOnlyPlayBeforeTheFirstGame()
    {
        BaseProfile.instance.login = "Alice";
        Open("Menu");
        Assert.Equal("Alice", Find<InputField>("NameField").text);
        Assert.Equal("Name:", Text("NameLabel"));
        Assert.True(Shown("Play"));
        Assert.False(Shown("Single") || Shown("Multi"));

        Played();
        Open("Menu");
        Assert.True(Shown("Single") && Shown("Multi"));
    }

    [Fact]
    public void TypedNameIsSavedAndShownOnTheBoard()
    {
        Open("Menu");
        Do("type NameField Bob");
        // Assigning the path to itself drops the cached prefs, so the login read next comes from
        // the file and shows the typed name was saved.
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal("Bob", BaseProfile.instance.login);

        Open("Game");
        Assert.Equal("Bob", Text("WolfName"));
    }

    [Fact]
    public void FirstPlayGoesThroughLoadingToLevelZeroOnEasyThenToTheLevels()
    {
        // Hard and level 3 are set first to show that the first Play overrides both.
        GlobalV.instanse.regime = "hard";
        LevelManager.instance.currentLevel = 3;
        Open("Menu");
        // Past its first four characters, the first line of the output names Dummy as the scene
        // that Play opens before Game.
        Assert.Equal("Dummy", Do("press Play").Split('\n')[0].Substring(4));
        Do("wait 0.3");
        Assert.Equal("Game", Engine.sceneName);
        Assert.Equal("easy", GlobalV.instanse.regime);
        Assert.Equal(0, LevelManager.instance.currentLevel);
        // The first key now exists, so the next Play goes to the level grid instead.
        Assert.True(PlayerPrefs.HasKey("first"));

        Open("Menu");
        Do("press Play");
        Assert.Equal("LevelsGrid", Engine.sceneName);
        // Level1 is locked, so pressing it stays on the grid; Level0 opens the game.
        Assert.Contains("[Level1] locked", Engine.Screen());
        Do("press Level1");
        Assert.Equal("LevelsGrid", Engine.sceneName);
        Do("press Level0");
        Do("wait 0.3");
        Assert.Equal("Game", Engine.sceneName);
    }

    [Fact]
    public void LoadingScreenShowsProgressAndHidesTheSlidersUntilItOpensTheTarget()
    {
        Open("Menu");
        Do("press Play");
        Engine.Frame();
        // Progress reads 0% on the first frame and 30% on the second, and the sliders canvas stays
        // hidden until Game is open.
        Assert.Equal("Loading 0%", Text("ProgressLabel"));
        Assert.False(Shown("CanvasSliders"));
        Engine.Frame();
        Assert.Equal("Loading 30%", Text("ProgressLabel"));
        Assert.Equal(0.3f, Find<Slider>("ProgressBar").value, 3);
        Do("wait 0.2");
        Assert.Equal("Game", Engine.sceneName);
        Assert.True(Shown("CanvasSliders"));
    }

    [Fact]
    public void BackDoesNothingWhileLoading()
    {
        Open("Menu");
        Do("press Play");
        // The back key during loading neither stops the load nor leaves a pause open in the game.
        Do("back");
        Do("wait 0.2");
        Assert.Equal("Game", Engine.sceneName);
        Assert.False(Shown("PausePopup"));
    }

    [Fact]
    public void SingleStartsTheGameInTheChosenRegime()
    {
        Played();
        Open("Menu");
        Do("press Single");
        Assert.Equal("Difficulty", Engine.sceneName);
        Do("press Hard");
        Do("wait 0.3");
        Assert.Equal("Game", Engine.sceneName);
        Assert.Equal("hard", GlobalV.instanse.regime);
        // Single play clears the multiplayer flag; Online, below, sets it.
        Assert.False(Main.isMultiplayer);
    }

    [Fact]
    public void SingleMultyLeadsToTheLevelsTheLobbyAndTheMenu()
    {
        Open("Difficulty");
        Do("press Levels");
        Do("wait 0.3");
        Assert.Equal("LevelsGrid", Engine.sceneName);
        Do("press Back");
        Do("wait 0.3");
        Assert.Equal("Menu", Engine.sceneName);

        Open("Difficulty");
        Do("press Online");
        Do("wait 0.3");
        Assert.Equal("Lobby", Engine.sceneName);
        Assert.True(Main.isMultiplayer);
    }

    [Fact]
    public void ProfileKeepsItsValuesAcrossAReloadAndFirstLaunchIsReadOnce()
    {
        BaseProfile.instance.login = "Eve";
        BaseProfile.instance.highscore = 12;
        BaseProfile.instance.Gold = "7";
        // After the reload, login, highscore and Gold survive, and diamonds, never set, reads 0.
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal("Eve", BaseProfile.instance.login);
        Assert.Equal(12, BaseProfile.instance.highscore);
        Assert.Equal("7", BaseProfile.instance.Gold);
        Assert.Equal(0, BaseProfile.instance.diamonds);

        // firstLaunch reads true once, then false within the same run.
        Assert.True(BaseProfile.instance.firstLaunch);
        Assert.False(BaseProfile.instance.firstLaunch);
        // The cleared flag reaches the file only with the next save.
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.True(BaseProfile.instance.firstLaunch);
        // save writes the cleared flag, so after the next reload firstLaunch stays false.
        BaseProfile.instance.save();
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.False(BaseProfile.instance.firstLaunch);
    }
}
