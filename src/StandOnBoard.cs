/*
 * Animates a piece by swapping sprites. While it is not selected, it waits a random interval, then
 * shows sp2 for 0.2 s or sp4 for 4.7 s before going back to sp1; while CharacterSelected is true
 * it shows sp3. SetBoard sets and clears that flag.
 */
using UnityEngine;

public class StandOnBoard : MonoBehaviour {

	public bool CharacterSelected;
	
	private float t;//счетчик
	private float delay;//через сколько секунд
	private float t_merg;
	private float t_mov;
	private float delay_merg;
	private float delay_mov;
	
	private SpriteRenderer Spr;
	public Sprite sp1;
	public Sprite sp2;
	public Sprite sp3;
	public Sprite sp4;
	
	private bool _merging;
	private bool _moving;
	
	private int ch;

	void Merge()
	{
		_merging=true;
		_moving=false;
	}
	void MoveH()
	{
		_moving=true;
		_merging=false;
	}
	// Use this for initialization
	void Start () {
		Spr=GetComponent<SpriteRenderer>();
		t_merg=0;
		t_mov=0;
		delay_merg=0.2F;
		delay_mov=4.7F;
		_merging=false;
		_moving=false;
		CharacterSelected=false;
		delay=Random.Range(2.5F,4.5F);
	}	
	
	// Update is called once per frame
	void Update () 
	{
		if(!CharacterSelected)
		{
			// The idle clock pauses during an animation. Random.Range(0,3) returns 0, 1 or 2, so
			// two picks in three run Merge.
			if(!_merging&&!_moving)
				t+=Time.deltaTime;
			if(t>delay)
			{
				t=0;
				delay=Random.Range(1.3F,2.5F);
				ch=Random.Range(0,3);
				if(ch!=2)
				{
					Merge();
				}else
				{
					MoveH();
				}
			}
			if(_merging)
			{
				t_merg+=Time.deltaTime;
				if(t_merg>delay_merg)
				{
					Spr.sprite=sp1;
					t_merg=0;
					_merging=false;
				}else
				{
					if(Spr.sprite!=sp2)
					{
						Spr.sprite=sp2;
					}
				}
			}		
			if(_moving)
			{
				t_mov+=Time.deltaTime;
				if(t_mov>delay_mov)
				{
					Spr.sprite=sp1;
					t_mov=0;
					_moving=false;
				}else
				{
					if(Spr.sprite!=sp4)
					{
						Spr.sprite=sp4;
					}
				}
			}
		}else{
			if(Spr.sprite!=sp3)
			{
				Spr.sprite=sp3;
			}
		}	
	}//update
}//class
