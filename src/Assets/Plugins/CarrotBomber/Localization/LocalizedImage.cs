/*
 * On Start, gives the assigned Image the Russian sprite when the system language is Russian, and
 * the English sprite for any other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedImage : MonoBehaviour
{
    [SerializeField]
    private Image _Image;
    [SerializeField]
    private Sprite ImageRU, ImageENG;

    private void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            _Image.sprite = ImageRU;
        }
        else
        {
            _Image.sprite = ImageENG;
        }
    }
}
