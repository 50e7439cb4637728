using UnityEngine;

/// <summary>
/// Shows the first starsForShow of its stars.
/// </summary>
public class StarBoard : MonoBehaviour
{
    public GameObject[] stars;
    public int starsForShow;

    public void ShowStars()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starsForShow);
        }
    }
}
