/*
 * Shows tutorial speech frames, each picked from the inspector-filled SpeechList by its level and
 * index, and pauses scaled game time while the panel is active. CallTutorialFrame fills the
 * picture and localized text and plays the appear animation. Close then moves on to the next index
 * in the same level, or plays the close animation when there is none. CloseWithAnimation hides the
 * panel and can open the win window. The static CurrentIndex and the saved PlayerPrefs value carry
 * the frame position between these calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogPanel : MonoBehaviour
{
    [Header("UI")]
    [SerializeField]
    private Text Description;

    [SerializeField]
    private Image Picture;

    [SerializeField]
    private Animator PanelAnimator;

    private const string AppearAnimationKey = "Appear";

    private const string CloseAnimationKey = "Close";

    private const string SaveKey = "DialogPanel.Frame.";

    [Header("Speech Structure")]
    public List<Speech> SpeechList;

    [System.Serializable]
    public struct Speech
    {
        public Sprite Picture;
        public string DescriptionKey;
        public int Index;
        public int Level;
    }

    /// <summary>
    /// Static, so every DialogPanel shares it; Close reads it to find the frame that follows the
    /// one on screen.
    /// </summary>
    public static int CurrentIndex;

    private int Level;

    private bool InEnd;

    /// <summary>
    /// Checks every entry, and each one whose Level and Index both match fills the panel, so a
    /// duplicated pair shows the last match. For example, Level 3 and Index 0 with an entry (3, 0)
    /// shows that frame and hides the banner; with no such entry nothing is shown.
    /// </summary>
    public void CallTutorialFrame(int Index, int Level, bool InEnd = true)
    {
        bool IsTutorialLoaded = true;

        foreach (var Speech in SpeechList)
        {
            if (Speech.Level == Level && Speech.Index == Index)
            {
                gameObject.SetActive(true);

                this.Level = Level;

                this.InEnd = InEnd;

                CurrentIndex = Index;

                Picture.sprite = Speech.Picture;

                Picture.SetNativeSize();

                Description.text = Localizator.GetTextValue(Speech.DescriptionKey);

                PanelAnimator.Play(AppearAnimationKey);

                IsTutorialLoaded = false;

                ADS.HideBanner();
            }
        }

        // No frame matched, so the panel is left as it is and the ad banner is shown.
        if (IsTutorialLoaded)
        {
            ADS.ShowBanner();
        }
    }

    public void Close()
    {
        bool IsTutorialLoaded = false;

        foreach (var Speech in SpeechList)
        {
            // The next frame is CurrentIndex + 1 within the same stored Level; for example, after
            // frame 2 it looks for frame 3.
            if (Speech.Index == CurrentIndex + 1 && Speech.Level == Level)
            {
                IsTutorialLoaded = true;
            }
        }

        if (IsTutorialLoaded)
        {
            CallTutorialFrame(CurrentIndex + 1, Level, InEnd);
        }
        else
        {
            // The panel stays active, and so does the pause, until CloseWithAnimation deactivates
            // it.
            PanelAnimator.Play(CloseAnimationKey);
        }

        // Runs in both branches, so the value saved is the index after the frame just closed.
        SaveLastFrame(CurrentIndex + 1);
    }

    private void CallAfterLoad()
    {
        bool IsTutorialLoaded = false;

        foreach (var Speech in SpeechList)
        {
            if (Speech.Index == CurrentIndex)
            {
                IsTutorialLoaded = true;
            }
        }

        if (IsTutorialLoaded)
        {
            if (CurrentIndex < SpeechList.Count)
            {
                CallTutorialFrame(CurrentIndex, Level, true);
            }
            else
            {
                PanelAnimator.Play(CloseAnimationKey);
            }
        }
        else
        {
            PanelAnimator.Play(CloseAnimationKey);
        }
    }

    /// <summary>
    /// Deactivating the object runs OnDisable, which sets time back to normal speed; InEnd is the
    /// value given to the last CallTutorialFrame call.
    /// </summary>
    public void CloseWithAnimation()
    {
        gameObject.SetActive(false);

        if (InEnd)
        {
            GameSystem.OpenWindow(GameSystem.WindowType.Win);
        }

        ADS.ShowBanner();
    }

    private void SaveLastFrame(int Index)
    {
        PlayerPrefs.SetInt(SaveKey, Index);
    }

    private void LoadLastFrame()
    {
        // The saved value points past the last closed frame, so a saved 3 gives 2, while 0 stays
        // 0.
        CurrentIndex = PlayerPrefs.GetInt(SaveKey, 0);

        if (CurrentIndex > 0)
        {
            CurrentIndex--;
        }
    }

    private void OnEnable()
    {
        // A timeScale of 0 freezes scaled time for as long as the dialog is active.
        Time.timeScale = 0f;
    }

    private void OnDisable()
    {
        Time.timeScale = 1f;
    }
}
