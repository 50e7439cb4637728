using UnityEngine;

public class first_script : MonoBehaviour {

	public GameObject play;
	public GameObject single;
	public GameObject multi;

	// Use this for initialization
	void Start ()
	{
		// Before the "first" key is stored, only the play button is shown.
		if (!PlayerPrefs.HasKey("first"))
		{
			single.SetActive (false);
			multi.SetActive (false);
			play.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
