/*
 * Extends the finish popup with a star board: Configure sets the result, stores the star count and
 * shows the stars once the panel has opened.
 */
using UnityEngine;

[RequireComponent(typeof(PopupPanel))]
[ExecuteInEditMode]
public class StarFinishPopup : FinishPopup
{
    [Header ("StarBoard")]
    public StarBoard starBoard;


    public void Configure(int success, int stars)
    {
        Configure(success);

        starBoard.starsForShow = stars;

        panel.onPanelOpened.AddListener(() => starBoard.ShowStars());
    }
}
