/*
 * Plays a three-frame appearance effect on a sprite. Once started, each 0.1 s of Update activates
 * the next of apear1, apear2 and apear3. On the tick after all three are active, it turns the
 * sprite white, copies that colour to the shadow, moves the sprite to z -1 and hides the frames
 * again. Apear_delay starts the effect after the given seconds, ApearCharacter at once.
 */
using UnityEngine;

public class appear : MonoBehaviour {

	public GameObject apear1;
	public GameObject apear2;
	public GameObject apear3;

	private SpriteRenderer spr;
	private bool appearing;
	public shadow_script sh;
	bool del_appearing;

	public void Apear_delay(float del) {
		app_del = del;
		del_appearing = true;
	}

	public void ApearCharacter() {
		appearing = true;
	}

	private float t;

	private float delay;

	void Start () {
		appearing = false;
		t = 0.0f;
		td = 0.0f;
		delay = 0.1f;
		spr = GetComponent<SpriteRenderer> ();
	}
	
	private float td;

	private float app_del;

	void Update () {
		if (del_appearing) {
			td += Time.deltaTime;
			if (td > app_del) {
				td = 0.0f;
				ApearCharacter();
				del_appearing = false;
			}
		}
		if (appearing) {
			t += Time.deltaTime;
			if (t > delay) {
				t = 0.0f;
				b1 = apear1.activeInHierarchy;
				b2 = apear2.activeInHierarchy;
				b3 = apear3.activeInHierarchy;
				// The tests use states read before any change, so with the frames starting
				// inactive, one step happens per tick.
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
					spr.color = Color.white; sh.Color_pers(); spr.gameObject.transform.position = new Vector3(spr.gameObject.transform.position.x, spr.gameObject.transform.position.y, -1.0f);
					apear1.SetActive(false);
					apear2.SetActive(false);
					apear3.SetActive(false);
					appearing = false;
				}
			}
		}
	
	}
	private bool b1;
	private bool b2;
	private bool b3;
	private bool b4;
}
