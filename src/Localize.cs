using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets its Text to the text of key at Start.
/// </summary>
[RequireComponent(typeof(Text))]
public class Localize : MonoBehaviour
{
    public string key;

    void Start()
    {
        GetComponent<Text>().text = Localization.GetText(key);
    }
}
