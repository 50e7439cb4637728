/*
 * Keeps one object per name across scene loads. The first object with a given name is stored in a
 * static table and marked with DontDestroyOnLoad, and any later one with that name destroys its
 * GameObject in Awake.
 */
using UnityEngine;
using System.Collections;


public class Undestroyable : MonoBehaviour
{
    public static Hashtable Undestoyable;

    public Undestroyable()
    {

    }
    
	void Start () {
		
	}

    void Awake()
    {
        if (Undestoyable == null)
        {
            Undestoyable = new Hashtable();
        }

        if (!Undestoyable.ContainsKey(this.name))
        {
            Undestoyable.Add(this.name, this);
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }


    
    void Update () {
		
	}
    
}
