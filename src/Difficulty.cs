using UnityEngine;

public class Difficulty : MonoBehaviour {

	/// <summary>
	/// The buttons pass "easy", "normal" or "hard".
	/// </summary>
	public void StartGame(string regime)
	{
		GlobalV.instanse.regime=regime;
		Main.LoadSceneS("Game",true);
	}
}
