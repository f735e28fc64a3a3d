/*
 * One task row on the map: its name, icon, description, completion tick, a fill line and a start
 * button. SetTaskStartIndex ties the row to a task and list. It chooses the button caption, runs
 * the fill line animation the first time a completed task is shown, and unlocks the button only up
 * to the number of completed tasks. The EnergyCheck coroutine keeps repeating that unlock rule.
 * StartLevel spends one energy to start the task, or opens the energy window when there is none.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UITaskPanel : MonoBehaviour
{   
    [SerializeField] private Image Icon;
    [SerializeField] private Text TaskName;
    [SerializeField] private Text Description;
    [SerializeField] private Toggle Check;
    [SerializeField] private Image CompleteLine;
    [SerializeField] private Text ButtonStartText;
    [SerializeField] private Button ButtonStart;
    public int TaskIndex;
    public int ListIndex;
    private float Time;
    /// <summary>
    /// The full PlayerPrefs key adds the list and task, for example
    /// "UITaskPanel.TaskActivated.3.2".
    /// </summary>
    const string KeyPart = "UITaskPanel.TaskActivated.";

    private void Awake()
    {
        // Starts before SetTaskStartIndex runs, so until then it uses the default TaskIndex 0 and
        // ListIndex 0.
        StartCoroutine(EnergyCheck());
    }

    public void StartLevel(){
        if(CharacterResources.GetEnergy() > 0){   
            CharacterResources.DecEnergy(1);
            Energy.AddRemainTime();
            // Only in sequence mode 1 does the row's own list replace the global list. In mode 0
            // the current Tasks.ListNumber is kept.
            if(MapOpenSequence.AllSequenceAreOpen == 1){
                Tasks.ListNumber = ListIndex;
                TerrainMatrix.CurrentList = ListIndex;
            }
            TerrainMatrix.CurrentLevel = TaskIndex;
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Game);
        }
        else{
            MapManager.instance.GetEnergyWindow().OpenWindow();
        }
    }

    public void SetName(string Name){
        TaskName.text = Name;
    }

    public void SetIcon(Sprite Sprt){
        Icon.sprite = Sprt;
    }

    public void SetDescription(string Desc){
        Description.text = Desc;
    }

    public void SetCompleted(bool Var){
        Check.isOn = Var;
    }

    public void SetTaskStartIndex(int Index, int List=0){
        TaskIndex = Index;
        ListIndex = List;
        // In mode 0 the row reads Tasks.ListNumber and ignores List; otherwise it reads List.
        if(MapOpenSequence.AllSequenceAreOpen == 0){
            if(Tasks.instance.TasksGroup[Tasks.ListNumber][TaskIndex].Complete){
                ButtonStartText.text = Localizator.GetTextValue("Map.Again");
                if(PlayerPrefs.GetInt(KeyPart+Tasks.ListNumber+"."+TaskIndex, 0) == 1 ){
                    CompleteLine.fillAmount = 1;
                }
                else{
                    // The static Delay staggers the fill animation across rows: 0.5 s, 1.0 s, 1.5
                    // s and so on. The key written next makes later visits show the line already
                    // full.
                    Invoke("CallCompleteLine", Delay);
                    Delay+=0.5f;
                    PlayerPrefs.SetInt(KeyPart+Tasks.ListNumber+"."+TaskIndex, 1);
                }
            }
            else{
                ButtonStartText.text = Localizator.GetTextValue("Map.Start");
            }
            int Count = 0;
            foreach(var TaskData in Tasks.instance.TasksGroup[Tasks.ListNumber]){
                if(TaskData.Complete){
                    Count++;
                }
            }

            // A task is startable when its index is at most the number of completed tasks. With 2
            // completed, tasks 0 to 2 are open.
            ButtonStart.interactable = TaskIndex > Count ? false : true;
        }
        else{
            if(Tasks.instance.TasksGroup[List][TaskIndex].Complete){
                ButtonStartText.text = Localizator.GetTextValue("Map.Again");
                if(PlayerPrefs.GetInt(KeyPart+List+"."+TaskIndex, 0) == 1 ){
                    CompleteLine.fillAmount = 1;
                }
                else{
                    Invoke("CallCompleteLine", Delay);
                    Delay+=0.5f;
                    PlayerPrefs.SetInt(KeyPart+List+"."+TaskIndex, 1);
                }
            }
            else{
                ButtonStartText.text = Localizator.GetTextValue("Map.Start");
            }
            int Count = 0;
            foreach(var TaskData in Tasks.instance.TasksGroup[List]){
                if(TaskData.Complete){
                    Count++;
                }
            }

            ButtonStart.interactable = TaskIndex > Count ? false : true;
        }
    }

    private void CallCompleteLine(){
        StartCoroutine(CompleteLineAppear());
    }

    /// <summary>
    /// Shared by all panels. OnDestroy resets it so the next set of rows starts its stagger from
    /// 0.5 s again.
    /// </summary>
    static float Delay = 0.5f;
    private IEnumerator CompleteLineAppear(){
        while(CompleteLine.fillAmount!=1){
            yield return new WaitForSeconds(0.001f);
            // Lerp clamps its parameter, so fillAmount reaches exactly 1 after about 50 steps of
            // 0.02, and the loop then ends. Each step waits at least one frame.
            CompleteLine.fillAmount = Mathf.Lerp(0f, 1f, Time);
            Time+=0.02f;
        }
    }

    private IEnumerator EnergyCheck(){
        while(true){
            yield return new WaitForSeconds(0.01f);
            int Count = 0;
            // Uses the same list choice as SetTaskStartIndex: ListNumber in mode 0 and ListIndex
            // otherwise.
            foreach(var TaskData in Tasks.instance.TasksGroup[MapOpenSequence.AllSequenceAreOpen == 0 ? Tasks.ListNumber : ListIndex]){
                if(TaskData.Complete){
                    Count++;
                }
            }

            ButtonStart.interactable = TaskIndex > Count ? false : true;
        }
    }

    private void OnDestroy() {
        // Resets the fill amount of the shared CompleteLine image.
        CompleteLine.fillAmount = 0;
        Delay = 0.5f;
    }
}
