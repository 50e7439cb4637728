/*
 * Tests the game scene's popups: finish, pause, and the text, star and record popups built on
 * them. ShowWinner makes a constructer on the fly and calls its ShowWinner, where 1 gives "You
 * win!", 0 "You lose" and 2 "Draw"; the popups appear only after a short wait, so each call is
 * followed by a Do wait.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    static void ShowWinner(int w) => new GameObject("Constructer").AddComponent<constructer>().ShowWinner(w);

    [Fact]
    public void WinningShowsTheFinishPopupWithNamesCountsSoundAndAnalytics()
    {
        BaseProfile.instance.login = "Alice";
        Open("Game");
        SetBoard b = Board;
        // One vampire is left, and a wolf steps next to it.
        b.tab.row[7, 7] = 0;
        b.tab.row[5, 0] = 1;
        // The wolf steps from 5,0 to 6,0 beside the vampire on 7,0 and turns it; with 7,7 cleared
        // no vampire is left, and 0,0, 0,7, 5,0, 6,0 and the turned 7,0 make the 5 wolf points.
        b.BoardMove(5, 0, 6, 0);
        Do("wait 4");
        Assert.True(Game.instance.finishPopup.isShowing);
        Assert.Equal("You win!", Text("Result"));
        Assert.Equal("Alice", Text("WolfNameEnd"));
        Assert.Equal("Computer", Text("VampireNameEnd"));
        Assert.Equal("5", Text("WolfPointsEnd"));
        Assert.Equal("0", Text("VampirePointsEnd"));
        Assert.Contains("sound: Win", Log);
        Assert.Contains("analytics: win Game/lvl0 classic", Log);

        Do("press Replay");
        Assert.Equal("Game", Engine.sceneName);
        // Replay reloads the Game scene, so a new Board replaces the old one.
        Assert.NotSame(b, Board);
    }

    [Fact]
    public void LossAndTieShowTheirWordsAndATieCountsAsALoss()
    {
        Open("Game");
        ShowWinner(2);
        Do("wait 0.5");
        Assert.Equal("Draw", Text("Result"));
        Assert.Contains("sound: Tie", Log);
        // A tie goes to analytics as a loss, though the popup says Draw and plays the Tie sound.
        Assert.Contains("analytics: lose", Log);
        Do("press Menu");
        Assert.Equal("Menu", Engine.sceneName);

        Open("Game");
        ShowWinner(0);
        Do("wait 0.5");
        Assert.Equal("You lose", Text("Result"));
        Assert.Contains("sound: Lose", Log);
    }

    [Fact]
    public void TheButtonTheBackKeyAnAdAndFocusOpenThePause()
    {
        Open("Game");
        PopupPanel pause = Game.instance.pausePopup;
        // Each way into the pause is tried in turn and closed with Resume before the next: banner
        // and interstitial ads and losing focus open it like the button and the back key.
        foreach (string command in new[] { "press Pause", "back", "ad banner", "ad interstitial", "focus off" })
        {
            Do(command);
            Do("wait 0.5");
            Assert.True(pause.isShowing, command);
            Assert.Equal("Pause", Text("PauseTitle"));
            Do("press Resume");
            Assert.False(pause.isShowing);
        }
        // Regaining focus does not open the pause.
        Do("focus on");
        Assert.False(pause.isShowing);
    }

    [Fact]
    public void PauseAndFinishShutEachOtherOut()
    {
        Open("Game");
        PopupPanel pause = Game.instance.pausePopup, finish = Game.instance.finishPopup;
        Do("press Pause");
        // While the pause is open, a finished game keeps its popup hidden.
        ShowWinner(1);
        Do("wait 0.5");
        Assert.True(pause.isShowing);
        Assert.False(finish.isShowing);

        Do("press Resume");
        ShowWinner(1);
        // Once the finish popup is up, none of these commands brings the pause over it.
        foreach (string command in new[] { "press Pause", "back", "ad banner", "focus on", "wait 0.5" }) Do(command);
        Assert.True(finish.isShowing);
        Assert.False(pause.isShowing);
    }

    [Fact]
    public void TextStarAndRecordPopupsShowTheirDialogs()
    {
        Open("Game");
        // The TextPopup is built by hand: a PopupPanel on the same object and a child label named
        // MessageText.
        GameObject message = new GameObject("Message");
        Text label = new GameObject("MessageText").AddComponent<Text>();
        label.transform.parent = message.transform;
        message.AddComponent<PopupPanel>();
        TextPopup text = message.AddComponent<TextPopup>();
        text.textLabel = label;
        text.text = "From the inspector";
        text.ShowMessage("Hello");
        Assert.Equal("Hello", Text("MessageText"));
        text.panel.ClosePanel();
        // ShowMessage sets the text for that showing only; opening the panel again falls back to
        // the text field set beforehand.
        text.panel.OpenPanel(true);
        Assert.Equal("From the inspector", Text("MessageText"));

        // Winning then shows the first two of the three stars, matching the 2 given to the level
        // prefs.
        LevelManager.instance.currentLevelPrefs.Update(true, true, 2);
        GameObject finish = Game.instance.finishPopup.gameObject;
        StarBoard stars = new GameObject("Stars").AddComponent<StarBoard>();
        stars.transform.parent = finish.transform;
        stars.stars = new[] { new GameObject("Star"), new GameObject("Star"), new GameObject("Star") };
        // The star popup sits beside the FinishPopup and shares its result label.
        StarFinishPopup star = finish.AddComponent<StarFinishPopup>();
        star.resultLabel = finish.GetComponent<FinishPopup>().resultLabel;
        star.starBoard = stars;
        ShowWinner(1);
        Do("wait 0.5");
        Assert.Equal("You win!", Text("Result"));
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(stars.stars, s => s.activeSelf));
    }

    [Fact]
    public void RecordPopupShowsScoreAndHighscore()
    {
        // The saved score 5 and highscore 9 are set before the scene opens.
        BaseProfile.instance.score = 5;
        BaseProfile.instance.highscore = 9;
        Open("Game");
        GameObject finish = Game.instance.finishPopup.gameObject;
        RecordFinishPopup record = finish.AddComponent<RecordFinishPopup>();
        record.resultLabel = finish.GetComponent<FinishPopup>().resultLabel;
        record.scoreLabel = new GameObject("Score").AddComponent<Text>();
        record.highscoreLabel = new GameObject("Highscore").AddComponent<Text>();
        ShowWinner(0);
        Do("wait 0.5");
        Assert.Equal("You lose", Text("Result"));
        // Level 0 starts the running score again.
        Assert.Equal("0", Text("Score"));
        // The highscore keeps its saved 9.
        Assert.Equal("9", Text("Highscore"));
    }
}
