using UnityEngine;
using UnityEngine.UI;

public class LevelsGrid : MonoBehaviour {

	/// <summary>
	/// Button i starts level i; only available levels can be pressed.
	/// </summary>
	public Button[] levelButtons;

	void Start () {
		for(int i=0;i<levelButtons.Length;i++)
		{
			int level=i;
			levelButtons[i].interactable=LevelManager.instance.GetLevel(level).available;
			levelButtons[i].onClick.AddListener(delegate
			{
				LevelManager.instance.currentLevel=level;
				Main.LoadSceneS("Game",true);
			});
		}
	}
}
