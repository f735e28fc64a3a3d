using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Interface for speech frames of tutorial
/// </summary>
public class SpeechPanel : MonoBehaviour {

    [Header ("Highlighter")]
    [SerializeField]
    private ObjectsHighlight Highlight;

    [Header ("UI")]
    [SerializeField]
    private Text Description;
    [SerializeField]
    private Image Picture;
    [SerializeField]
    private Animator PanelAnimator;

    private const string AppearAnimationKey = "Appear";
    private const string CloseAnimationKey = "Close";
    private const string SaveKey = "SpeechPanel.Frame.";

    [Header ("Speech Structure")]
    public List <Speech> SpeechList;

    /// <summary>
    /// This is static, so every panel shares one index.
    /// </summary>
    public static int CurrentIndex;
    private bool InEnd;

    /// <summary>
    /// Call a any frame from a structure.
    /// For TutorialSystem.cs
    /// </summary>
    /// <param name="Index">Index of the frame you need to call.</param>
    /// <param name="InEnd">If true after window will call a final window</param>
    public void CallTutorialFrame (int Index, bool InEnd = false) {
        bool CanCall = true;
        foreach (var item in SpeechList) {
            if (item.Index == Index) {
                gameObject.SetActive (true);
                this.InEnd = InEnd;
                CurrentIndex = Index;
                Description.text = Localizator.GetTextValue (item.DescriptionKey);
				PanelAnimator.Play (AppearAnimationKey);
                CanCall = false;
                ADS.HideBanner ();
            }
        }
        // The banner is shown only when no entry matches. If several entries share an Index, the
        // last one's text stays.
        if (CanCall) {
            ADS.ShowBanner ();
        }
    }

    /// <summary>
    /// Animator event
    /// </summary>
    public void Close () {
        PanelAnimator.Play( CloseAnimationKey );
        SaveLastFrame (CurrentIndex + 1);
    }

    /// <summary>
    /// Compare and start continue tutorial frame after load.
    /// </summary>
    private void CallAfterLoad () {
        var value = false;
        
        foreach (var item in SpeechList) {
            if (item.Index == CurrentIndex) {
                value = true;
            }
        }

        if (value) {
            // This compares against the list size, not the stored Index values. A matching frame
            // whose Index is at least Count is closed instead of shown.
            if (CurrentIndex < SpeechList.Count) {
                CallTutorialFrame (CurrentIndex);
            } else {
                PanelAnimator.Play (CloseAnimationKey);
            }
        } else {
            PanelAnimator.Play (CloseAnimationKey);
        }
    }

    /// <summary>
    /// Hides the frame and opens the final window if needed
    /// </summary>
    public void CloseWithAnimation () {
        // Deactivating runs OnDisable, which sets the time scale back to 1 before the win window
        // opens.
        gameObject.SetActive (false);
        if (InEnd) {
            GameSystem.OpenWindow (GameSystem.WindowType.Win);
        }
        if (Highlight != null) {
            Highlight.HighlightOff();
        }
        ADS.ShowBanner ();
    }

    private void SaveLastFrame (int Index) {
        PlayerPrefs.SetInt (SaveKey, Index);
    }

    private void LoadLastFrame () {
        // Close saves one past the frame, so this gives it back. A saved 4 loads as 3, and a
        // missing or zero value stays 0.
        CurrentIndex = PlayerPrefs.GetInt (SaveKey, 0);
        if (CurrentIndex > 0) {
            CurrentIndex--;
        }
    }

    private void OnEnable () {
        // Game time stays paused for as long as the panel is active.
        Time.timeScale = 0f;
    }

    private void OnDisable () {
        Time.timeScale = 1f;
    }

    [System.Serializable]
    public struct Speech {
        public string DescriptionKey;
        public int Index;
    }
}
