using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A finish popup that also shows the score and the highscore.
/// </summary>
public class RecordFinishPopup : FinishPopup
{
    public Text scoreLabel;
    public Text highscoreLabel;

    public void Configure(int success, int score, int highscore)
    {
        Configure(success);

        scoreLabel.text = score.ToString();
        highscoreLabel.text = highscore.ToString();
    }
}
