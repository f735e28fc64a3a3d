/*
 * Fades a toast out and removes it. Awake schedules the fade after Delay seconds. Every 0.01 s the
 * fade lowers text and background alpha by Speed until either reaches zero, and then destroys the
 * parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToastReplacer : MonoBehaviour
{
    [SerializeField] private Image Background;
    [SerializeField] private Text Text;
    public float Delay;
    public float Speed;
    private void Awake()
    {
        Invoke("CallDisappear", Delay);
    }
    public void SetText(string str)
    {
        Text.text = str;
    }
    private void CallDisappear()
    {
        StartCoroutine(Disappear());
    }
    private IEnumerator Disappear()
    {
        while (true)
        {
            // A realtime wait keeps the fade running while Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(0.01f);
            Text.color = new Color(Text.color.r, Text.color.g, Text.color.b, Text.color.a - Speed);
            Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, Background.color.a - Speed);
            if (Text.color.a <= 0 || Background.color.a <= 0)
            {
                Destroy(gameObject.transform.parent.gameObject);
            }
        }
    }
}
