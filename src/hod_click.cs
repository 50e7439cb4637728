using UnityEngine;

public class hod_click : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public SetBoard sb;
	public int i, j;

	/// <summary>
	/// Reports this cell's coordinates to the board when it is clicked.
	/// </summary>
	void OnMouseDown()
	{
		sb.MovesSelect(i, j);
	}

}
