/*
 * Shows a hint across a scene reload. HintActivated sets the static Hinted flag and reloads the
 * game scene. On the new scene's Start, the flag triggers the panel to appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hint : MonoBehaviour
{
    public static Hint instance;
    [SerializeField]
    private GameObject HintWindow;
    [SerializeField]
    private Image[] Passes;
    [SerializeField]
    private Sprite[] PassesSprites;

    public static bool Hinted;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        if (Hinted == true)
        {

            TurnsChronicles.instance.DeleteAllDictionaries();

            var HintDirections = TerrainMatrix.instance.LevelStruct.TurnsInHintPanel;
            for (int i = 0; i < HintDirections.Length; i++)
            {
                // Each direction's enum value indexes PassesSprites, and Passes must have at least
                // as many images as there are directions.
                instance.Passes[i].sprite = instance.PassesSprites[((int)HintDirections[i])];
            }
            instance.OpenHint();
            // Invoke finds the method by its string name, so renaming CloseHint silently stops the
            // panel from closing after 10 seconds.
            instance.Invoke("CloseHint", 10);
            TurnsChronicles.TurnCounter = 0;
            Hinted = false;
        }
    }
    public static void HintActivated()
    {
        if (instance != null)
        {
            Hinted = true;
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Game);
        }
    }
    void OpenHint()
    {
        HintWindow.SetActive(true);
    }
    void CloseHint()
    {
        HintWindow.SetActive(false);
    }
}
