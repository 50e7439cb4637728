using UnityEngine;

public class SingleMulty : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Only sets the mode flag that the board reads in Start.
	/// </summary>
	public void SingleStart()
	{
		Main.isMultiplayer=false;
		Main.LoadSceneS("LevelsGrid",true);
	}
	public void MultiStart()
	{
		Main.isMultiplayer=true;
		Main.LoadSceneS("Lobby",true);
	}
	public void Back()
	{
		Main.LoadSceneS("Menu",true);
	}
}
