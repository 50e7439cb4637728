using UnityEngine;

public class constructer : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{

			}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowWinner(int w)
	{
		// Passes winner w on with no delay.
		Game.instance.InvokeFinish (0.0f, w, false);
	}
}
