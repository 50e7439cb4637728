using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Uses Main as it is. Update is empty, but because it is declared it is still called every frame.
/// </summary>
public class GameSwitch : Main
{
    
    public GameSwitch()
    {

    }    

    // Update is called once per frame
    void Update()
    {
		
    }
}
