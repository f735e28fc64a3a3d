/*
 * Holds the quest tasks of ten acts as a singleton that survives scene loads, tracks the current
 * act in the static ListNumber, and stores each task's complete and rewarded flags in PlayerPrefs.
 * Awake puts the ten inspector lists into TasksGroup and then loads the saved flags. SetComplited
 * and GetReward edit tasks through TasksGroup, which holds the same list objects, so SaveData
 * writes those edits out. When every task of an act is complete, SetComplited moves ListNumber to
 * the next act and asks MapOpenSequence to refresh the map buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tasks : MonoBehaviour
{
    /// <summary>
    /// Task is a value type, so each edit below copies an element out of its list, changes the copy
    /// and writes it back; assigning to a field of Group[i] directly would not compile.
    /// </summary>
    [System.Serializable]
    public struct Task {
        public string Name;
        public string Description;
        public Sprite Icon;
        
        public TaskType Type;

        public bool Complete;
        public bool Rewarded;
        }

    public enum TaskType { Find = 1, Kill = 2, Escape = 3, }
    
    /// <summary>
    /// Zero-based index of the current act in TasksGroup, also used by MapOpenSequence as the index
    /// of the enabled building; LoadData and SetComplited keep it at most TasksGroup.Count - 1.
    /// </summary>
    public static int ListNumber;
    /// <summary>
    /// In this class it is only saved to and loaded from PlayerPrefs.
    /// </summary>
    public static int TaskNumber;

    /// <summary>
    /// Filled in Awake with the ten act lists in order, so index 0 is act 1; the entries are the
    /// same List objects as the fields below, not copies.
    /// </summary>
    public List<List<Task>> TasksGroup = new List<List<Task>>();

    [SerializeField] public List<Task> AllTasksInAct1; // Первый Акт
    [SerializeField] public List<Task> AllTasksInAct2; // Второй Акт
    [SerializeField] public List<Task> AllTasksInAct3;
    [SerializeField] public List<Task> AllTasksInAct4;
    [SerializeField] public List<Task> AllTasksInAct5;
    [SerializeField] public List<Task> AllTasksInAct6;
    [SerializeField] public List<Task> AllTasksInAct7;
    [SerializeField] public List<Task> AllTasksInAct8;
    [SerializeField] public List<Task> AllTasksInAct9;
    [SerializeField] public List<Task> AllTasksInAct10;

    /// <summary>
    /// When set, Awake wipes every PlayerPrefs key before loading, so LoadData finds only defaults
    /// and progress starts from act 1.
    /// </summary>
    public bool PrefsTestMode;
    public static Tasks instance = null;

    void Awake()
    {
        if(PrefsTestMode){
            PlayerPrefs.DeleteAll();
        }
        
        // Проверяем, если экземпляр не существует
        if (instance == null)
        {
            instance = this;
            // The object survives scene loads, so a later scene holding another Tasks reaches the
            // else branch and that copy is removed, leaving one set of task data.
            DontDestroyOnLoad(gameObject);
            TasksGroup.Add(AllTasksInAct1);
            TasksGroup.Add(AllTasksInAct2);
            TasksGroup.Add(AllTasksInAct3);
            TasksGroup.Add(AllTasksInAct4);
            TasksGroup.Add(AllTasksInAct5);
            TasksGroup.Add(AllTasksInAct6);
            TasksGroup.Add(AllTasksInAct7);
            TasksGroup.Add(AllTasksInAct8);
            TasksGroup.Add(AllTasksInAct9);
            TasksGroup.Add(AllTasksInAct10);
            // Здесь происходит подгрузка данных
            LoadData();
        }
        // в противном случае уничтожаем объект
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Sets the Complete flag of task TaskNumber in act Part, where the parameter hides the static
    /// TaskNumber; an index outside the list changes nothing, but the map is still refreshed. Part
    /// must be a valid index into TasksGroup, since only ListNumber is range-checked.
    /// </summary>
    public static void SetComplited(int Part, int TaskNumber, bool State){
        if(instance != null && ListNumber < instance.TasksGroup.Count){
            var Group = instance.TasksGroup[Part];
            for(int i = 0; i < Group.Count; i++){
                
                if(i == TaskNumber){
                    var _Task = Group[i];
                    _Task.Complete = State;
                    Group[i] = _Task;
                    
                    // Completed tasks are counted in the current act TasksGroup[ListNumber] and
                    // compared with the size of act Part; when Part equals ListNumber and an act
                    // of 3 tasks already has two complete, completing the third gives Count 3, so
                    // ListNumber goes from 0 to 1.
                    int Count = 0;
                    foreach(var V in instance.TasksGroup[ListNumber]){
                        if(V.Complete){
                            Count++;
                        }
                    }

                    if(Count >= Group.Count){
                        TerrainMatrix.CurrentLevel = 0;
                        ListNumber++;
                        // On the last act the index is clamped back, so with ten acts ListNumber
                        // stays 9 and completing more tasks there does not move it.
                        if(ListNumber >= instance.TasksGroup.Count){
                            ListNumber = instance.TasksGroup.Count - 1;
                        }
                    }
                }
                
            }
            
            // Runs after every call that has a live instance, so the enabled building follows any
            // change of ListNumber.
            MapOpenSequence.CheckMapState();
        }
    }

    /// <summary>
    /// Marks as rewarded every task in act Part whose Name matches exactly, but only if that task
    /// is already complete; other tasks and unknown names are left alone, and the map is not
    /// refreshed because ListNumber does not change.
    /// </summary>
    public static void GetReward(int Part, string Name){
        if(instance != null){
            var Group = instance.TasksGroup[Part];
            for(int i = 0; i < Group.Count; i++){
                if(Group[i].Name.Equals(Name)){
                    if(Group[i].Complete){
                        var _Task = Group[i];
                        _Task.Rewarded = true;
                        Group[i] = _Task;
                    }
                }
            }
        }
    }

    // Кэшируем данные
    private void OnApplicationPause(bool pause) {
        // Pause true means the app is going to the background; resuming passes false and saves
        // nothing.
        if (pause)
        {
            SaveData();
        }
    }

    // Когда выходим из приложения
    private void OnApplicationQuit()
    {
        SaveData();
    }

    private void OnDestroy()
    {
        SaveData();
    }

    // Сохраняем данные
    public void SaveData()
    {
        // Сохраняем список
        PlayerPrefs.SetInt("Tasks.ListNumber", ListNumber);
        PlayerPrefs.SetInt("Tasks.TaskNumber", TaskNumber);
        // Each act's flags are stored under keys built as Tasks.<act>.Complete.<index> and
        // Tasks.<act>.Rewarded.<index>, with the act counted from 1 and the index from 0, so the
        // first task of act 3 uses Tasks.3.Complete.0, stored as 1 or 0.
        for(int i = 0; i < AllTasksInAct1.Count; i++){
            PlayerPrefs.SetInt("Tasks.1.Complete."+i, AllTasksInAct1[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.1.Rewarded."+i, AllTasksInAct1[i].Rewarded ? 1 : 0);
        }
        
        for(int i = 0; i < AllTasksInAct2.Count; i++){
            PlayerPrefs.SetInt("Tasks.2.Complete."+i, AllTasksInAct2[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.2.Rewarded."+i, AllTasksInAct2[i].Rewarded ? 1 : 0);
        }

        for(int i = 0; i < AllTasksInAct3.Count; i++){
            PlayerPrefs.SetInt("Tasks.3.Complete."+i, AllTasksInAct3[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.3.Rewarded."+i, AllTasksInAct3[i].Rewarded ? 1 : 0);
        }

        for(int i = 0; i < AllTasksInAct4.Count; i++){
            PlayerPrefs.SetInt("Tasks.4.Complete."+i, AllTasksInAct4[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.4.Rewarded."+i, AllTasksInAct4[i].Rewarded ? 1 : 0);
        }

        for(int i = 0; i < AllTasksInAct5.Count; i++){
            PlayerPrefs.SetInt("Tasks.5.Complete."+i, AllTasksInAct5[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.5.Rewarded."+i, AllTasksInAct5[i].Rewarded ? 1 : 0);
        }

        for(int i = 0; i < AllTasksInAct6.Count; i++){
            PlayerPrefs.SetInt("Tasks.6.Complete."+i, AllTasksInAct6[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.6.Rewarded."+i, AllTasksInAct6[i].Rewarded ? 1 : 0);
        }

        for(int i = 0; i < AllTasksInAct7.Count; i++){
            PlayerPrefs.SetInt("Tasks.7.Complete."+i, AllTasksInAct7[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.7.Rewarded."+i, AllTasksInAct7[i].Rewarded ? 1 : 0);
        }

        for(int i = 0; i < AllTasksInAct8.Count; i++){
            PlayerPrefs.SetInt("Tasks.8.Complete."+i, AllTasksInAct8[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.8.Rewarded."+i, AllTasksInAct8[i].Rewarded ? 1 : 0);
        }

        for(int i = 0; i < AllTasksInAct9.Count; i++){
            PlayerPrefs.SetInt("Tasks.9.Complete."+i, AllTasksInAct9[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.9.Rewarded."+i, AllTasksInAct9[i].Rewarded ? 1 : 0);
        }

        for(int i = 0; i < AllTasksInAct10.Count; i++){
            PlayerPrefs.SetInt("Tasks.10.Complete."+i, AllTasksInAct10[i].Complete ? 1 : 0);
            PlayerPrefs.SetInt("Tasks.10.Rewarded."+i, AllTasksInAct10[i].Rewarded ? 1 : 0);
        }
        
    }

    /// <summary>
    /// Reads the two counters and every task flag back; Awake calls it only after filling
    /// TasksGroup because the clamp uses TasksGroup.Count, so a saved ListNumber of 12 with ten
    /// acts becomes 9.
    /// </summary>
    public void LoadData(){
        ListNumber = PlayerPrefs.GetInt("Tasks.ListNumber", 0);
        TaskNumber = PlayerPrefs.GetInt("Tasks.TaskNumber", 0);

        if(ListNumber >= TasksGroup.Count){
            ListNumber =  TasksGroup.Count - 1;
        }

        // Missing keys read as 0, so tasks never saved start incomplete and unrewarded. Saved
        // state is matched by list position, so reordering tasks in the inspector moves saved
        // flags onto other tasks.
        for(int i = 0; i < AllTasksInAct1.Count; i++){
            var _Task = AllTasksInAct1[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.1.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.1.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct1[i] = _Task;
        }
        
        for(int i = 0; i < AllTasksInAct2.Count; i++){
            var _Task = AllTasksInAct2[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.2.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.2.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct2[i] = _Task;
        }

        for(int i = 0; i < AllTasksInAct3.Count; i++){
            var _Task = AllTasksInAct3[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.3.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.3.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct3[i] = _Task;
        }

        for(int i = 0; i < AllTasksInAct4.Count; i++){
            var _Task = AllTasksInAct4[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.4.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.4.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct4[i] = _Task;
        }

        for(int i = 0; i < AllTasksInAct5.Count; i++){
            var _Task = AllTasksInAct5[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.5.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.5.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct5[i] = _Task;
        }

        for(int i = 0; i < AllTasksInAct6.Count; i++){
            var _Task = AllTasksInAct6[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.6.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.6.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct6[i] = _Task;
        }

        for(int i = 0; i < AllTasksInAct7.Count; i++){
            var _Task = AllTasksInAct7[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.7.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.7.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct7[i] = _Task;
        }

        for(int i = 0; i < AllTasksInAct8.Count; i++){
            var _Task = AllTasksInAct8[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.8.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.8.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct8[i] = _Task;
        }

        for(int i = 0; i < AllTasksInAct9.Count; i++){
            var _Task = AllTasksInAct9[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.9.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.9.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct9[i] = _Task;
        }

        // Act 10 reads keys with the Tasks.10 prefix, matching the last loop of SaveData.
        for(int i = 0; i < AllTasksInAct10.Count; i++){
            var _Task = AllTasksInAct10[i];
            _Task.Complete = PlayerPrefs.GetInt("Tasks.10.Complete."+i, 0) == 1 ? true : false;
            _Task.Rewarded = PlayerPrefs.GetInt("Tasks.10.Rewarded."+i, 0) == 1 ? true : false;
            AllTasksInAct10[i] = _Task;
        }
    }
}
