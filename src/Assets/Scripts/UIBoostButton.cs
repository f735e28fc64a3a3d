/*
 * Mirrors text and sprites from other UI elements onto this button. The cost is copied each time
 * the button is enabled. The count and icon are copied only when UpdateCount or UpdateIcon is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBoostButton : MonoBehaviour
{
    [SerializeField]
    private Text Cost;
    [SerializeField]
    private Text CostDuplicateFrom;
    [SerializeField]
    private Text Count;
    [SerializeField]
    private Text CountDuplicateFrom;
    [SerializeField]
    private Image Icon;
    [SerializeField]
    private Image IconDuplicateFrom;
    private void OnEnable()
    {
        Cost.text = CostDuplicateFrom.text;
    }
    public void UpdateCount()
    {
        Count.text = CountDuplicateFrom.text;
    }
    public void UpdateIcon()
    {
        Icon.sprite = IconDuplicateFrom.sprite;
    }
}
