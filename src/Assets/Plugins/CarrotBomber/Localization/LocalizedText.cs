/*
 * In Awake, fills this object's Text with Localizator's current-language string for key,
 * uppercased if UpperCase is set; an empty key leaves the Text untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public string key;
    public bool UpperCase;

    void Awake()
    {
        if (!key.Equals(string.Empty))
        {
            if (UpperCase)
                GetComponent<Text>().text = Localizator.GetTextValue(key).ToUpper();
            else
                GetComponent<Text>().text = Localizator.GetTextValue(key);
        }
    }
}
