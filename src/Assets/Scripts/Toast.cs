/*
 * Keeps one persistent spawner that instantiates a toast prefab and sets its text through the
 * ToastReplacer it finds in the scene.
 */
using UnityEngine;

public class Toast : MonoBehaviour
{
    public static Toast instance;
    [SerializeField] private GameObject ToastReplace;
    GameObject Buffer;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public static void CallToast(string Text)
    {
        if (instance != null)
        {
            // While Buffer refers to a live toast, further calls are dropped rather than queued.
            if (instance.Buffer == null)
            {
                instance.Buffer = Instantiate(instance.ToastReplace);
                FindObjectOfType<ToastReplacer>().SetText(Text);
            }
        }
    }

    public void Test()
    {
        CallToast("Video is Loading ....");
    }
}
