/*
 * Plays a three-frame vanishing effect on a sprite. Once DisApearCharacter runs, Update switches
 * on apear1, apear2 and apear3 one per 0.1 s. On the tick after the third is active, it destroys
 * the whole object. Apear_delay starts the effect after the given number of seconds.
 */
using UnityEngine;

public class disappear : MonoBehaviour {
	
	public GameObject apear1;
	public GameObject apear2;
	public GameObject apear3;
	
	private SpriteRenderer spr;
	private bool disappearing;
	public void Apear_delay(float del) {
		app_del = del;
		del_appearing = true;
	}

	bool del_appearing;
	
	public void DisApearCharacter() {
		disappearing = true;
	}
	
	private float t;
	private float delay;
	
	
	
	void Start () {
		disappearing = false;
		t = 0.0f;
		delay = 0.1f;
		td = 0.0f;
		spr = GetComponent<SpriteRenderer> ();
		// Gives the frames the sprite's sorting order so they draw in its sorting slot.
		apear1.GetComponent<SpriteRenderer> ().sortingOrder = spr.sortingOrder;
		apear2.GetComponent<SpriteRenderer> ().sortingOrder = spr.sortingOrder;
		apear3.GetComponent<SpriteRenderer> ().sortingOrder = spr.sortingOrder;
	}
	
	private float td;
	private float app_del;
	
	void Update () {
		if (del_appearing) {
			td += Time.deltaTime;
			if (td > app_del) {
				td = 0.0f;
				DisApearCharacter();
				del_appearing = false;
			}
		}
		if (disappearing) {
			t += Time.deltaTime;
			if (t > delay) {
				t = 0.0f;
				b1 = apear1.activeInHierarchy;
				b2 = apear2.activeInHierarchy;
				b3 = apear3.activeInHierarchy;
				if (b1 == false) {
					apear1.SetActive(true);
				}
				if ((b1 == true) && (b2 != true)) {
					apear2.SetActive(true);
				}
				if ((b2 == true) && (b3 != true)) {
					apear3.SetActive(true);
				}
				if (b3 == true) {
					Destroy(gameObject);
				}
			}
		}
		
	}
	private bool b1;
	private bool b2;
	private bool b3;
	private bool b4;
}
