using UnityEngine;

public class shadow_script : MonoBehaviour 
{
	public SpriteRenderer pers;
	private SpriteRenderer shad;

	// Use this for initialization
	void Start () 
	{
		 shad = GetComponent<SpriteRenderer> ();
	}
	public void Color_pers()
	{
		// Copies the character's current colour, so call it after that colour is set.
		shad.color = pers.color;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
