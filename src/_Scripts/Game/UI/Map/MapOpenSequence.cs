/*
 * Controls which map buildings the player can press. Only the button at the act index held by
 * Tasks is enabled, and the help arrow points at it, until a saved all-open flag unlocks every
 * button. The flag is read from PlayerPrefs in Start and written back on destroy, on pause and on
 * quit. CheckMapState is static so Tasks can call it after a task changes, and it does nothing
 * while no instance has run Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapOpenSequence : MonoBehaviour
{
    public static MapOpenSequence instance = null;

    #region CompleteWindow
        [Header("Complete Window")]
        public const string Key = "MapOpenSequence.CompleteWindow";
        [SerializeField] private Window CongratWindow;
    #endregion
    [Header("Buildings")]
    [SerializeField] private Button[] Buildings;
    [SerializeField] private HelpArrow_v2 Arrow;

    public static int AllSequenceAreOpen;

    private void Awake() {
        instance = this;
    }

    private void Start()
    {
        // The flag is loaded before CheckMapState runs, so the all-open branch sees the saved
        // value.
        AllSequenceAreOpen = PlayerPrefs.GetInt("MapOpenSequencer.AllSequenceAreOpen", 0);
        CheckMapState();
    }

    public static void CheckMapState(){
        if(instance != null){
            foreach(var B in instance.Buildings){
                B.interactable = false;
            }

            // Buildings must have more entries than Tasks.ListNumber; with ListNumber 2, only the
            // third button stays pressable.
            instance.Buildings[Tasks.ListNumber].interactable = true;
            instance.Arrow.SetTarget(instance.Buildings[Tasks.ListNumber].gameObject);

            if(AllSequenceAreOpen == 1){
                Debug.Log("AllSequenceAreOpen");
                for(int i = 0; i < instance.Buildings.Length; i++){
                    instance.Buildings[i].interactable = true;
                }

                instance.Arrow.SetTarget(null);

                // The Key flag makes the congratulation window open only once, even though this
                // branch runs on every later check.
                if(PlayerPrefs.GetInt(Key, 0) == 0){
                    instance.CongratWindow.OpenWindow();
                   PlayerPrefs.SetInt(Key, 1);
                }
            }
        }
    }

    private void OnDestroy() 
    {
        PlayerPrefs.SetInt("MapOpenSequencer.AllSequenceAreOpen", AllSequenceAreOpen);
    }

    // Кэшируем данные
    private void OnApplicationPause(bool pause) {
        if (pause)
        {
            PlayerPrefs.SetInt("MapOpenSequencer.AllSequenceAreOpen", AllSequenceAreOpen);
        }
    }

    // Когда выходим из приложения
    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("MapOpenSequencer.AllSequenceAreOpen", AllSequenceAreOpen);
    }
}
