/*
 * Keeps the most recently awakened instance in a static field so the static calls can forward
 * speech and dialog requests to its serialized panels; before any Awake the calls do nothing.
 */
using UnityEngine;

public class SpeechControl : MonoBehaviour
{
    public static SpeechControl instance;

    [SerializeField]
    private SpeechPanel speechPanel;

    [SerializeField]
    private DialogPanel dialogPanel;

    private void Awake()
    {
        instance = this;
    }

    public static void CallSpeach(int Index, bool InEnd = false)
    {
        if (instance != null)
        {
            instance.speechPanel.CallTutorialFrame(Index, InEnd);
        }
    }

    public static void CallDialog(int Index, int Level, bool InEnd = true)
    {
        if (instance != null)
        {
            instance.dialogPanel.CallTutorialFrame(Index, Level, InEnd);
        }
    }
}
