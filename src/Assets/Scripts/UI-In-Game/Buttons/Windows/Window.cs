/*
 * Base for dialog windows: opening and closing toggle the object's active state, Yes does nothing
 * unless overridden, and No closes.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
    public void OpenWindow()
    {
        gameObject.SetActive(true);
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public virtual void Yes()
    {
    }

    public virtual void No()
    {
        CloseWindow();
    }
}
