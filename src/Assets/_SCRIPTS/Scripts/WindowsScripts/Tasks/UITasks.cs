/*
 * Builds a scrolling list of task panels each time the object is enabled, and destroys them on
 * disable. When MapOpenSequence.AllSequenceAreOpen is 0, it shows the one act chosen by
 * Tasks.ListNumber. Otherwise it shows the acts that belong to MapManager.CurrentLocation,
 * appended in a fixed order. Panels are stacked downward by their own height, the content is sized
 * to fit them and scrolled back to the top, and each panel is numbered by its position across all
 * task groups.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITasks : MonoBehaviour
{
   [SerializeField]
   private RectTransform Content;
   [SerializeField]
   private RectTransform View;
   [SerializeField]
   private GameObject TaskPanelPrefab;
   int Test = 0;
   private bool Setted = false;
   float y;
   /// <summary>
   /// Holds every panel created since the last enable; OnDisable destroys and clears them, so
   /// re-enabling does not duplicate the list.
   /// </summary>
   private List<GameObject> TaskPanels = new List<GameObject>();
   private void OnEnable()
   {
      if (MapOpenSequence.AllSequenceAreOpen == 0)
      {
         List<Tasks.Task> AllTasksInCurrentSection = new List<Tasks.Task>();
         // ListNumber 0..9 maps to acts 1..10; any other value falls back to act 1.
         switch (Tasks.ListNumber)
         {
            case 0:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct1;
               break;
            case 1:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct2;
               break;
            case 2:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct3;
               break;
            case 3:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct4;
               break;
            case 4:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct5;
               break;
            case 5:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct6;
               break;
            case 6:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct7;
               break;
            case 7:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct8;
               break;
            case 8:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct9;
               break;
            case 9:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct10;
               break;
            default:
               AllTasksInCurrentSection = Tasks.instance.AllTasksInAct1;
               break;
         }
         RectTransform TaskPopupTransform = TaskPanelPrefab.GetComponent<RectTransform>();
         // The first panel's centre sits half a panel below the top edge: with a 100-unit panel, y
         // starts at -50, then -150, then -250.
         float y = -TaskPopupTransform.sizeDelta.y / 2;
         foreach (Tasks.Task i in AllTasksInCurrentSection)
         {
            GameObject TaskPanelInstantiated = Instantiate(TaskPanelPrefab, Content);
            TaskPanelInstantiated.GetComponent<RectTransform>().anchoredPosition = new Vector2(TaskPanelInstantiated.transform.position.x, y);
            UITaskPanel uITaskPanel = TaskPanelInstantiated.GetComponent<UITaskPanel>();
            uITaskPanel.SetName(Localizator.GetTextValue("Map.Level") + LevelStructFunction(AllTasksInCurrentSection.IndexOf(i)));
            uITaskPanel.SetDescription(i.Description);
            uITaskPanel.SetIcon(i.Icon);
            uITaskPanel.SetCompleted(i.Complete);
            uITaskPanel.SetTaskStartIndex(AllTasksInCurrentSection.IndexOf(i), 0);
            y = y - TaskPanelInstantiated.GetComponent<RectTransform>().sizeDelta.y;
            TaskPanels.Add(TaskPanelInstantiated);
         }
         // Content height is the panel count times the prefab height, so 12 panels of 100 units
         // give 1200.
         Content.sizeDelta = new Vector2(Content.sizeDelta.x, TaskPanels.Count * TaskPopupTransform.sizeDelta.y);
         int j = 0;
         foreach (var task in Tasks.instance.TasksGroup[Tasks.ListNumber])
         {
            if (task.Complete)
            {
               j++;
            }
         }
         Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, (0));
      }
      else
      {
         List<Tasks.Task> AllTasksInCurrentSection = new List<Tasks.Task>();
         Debug.Log("MapManager.CurrentLocation" + MapManager.CurrentLocation);

         RectTransform TaskPopupTransform = TaskPanelPrefab.GetComponent<RectTransform>();
         // Here the field y is used, so consecutive GenerateAfterEnd calls keep stacking below the
         // previous act instead of restarting at the top.
         y = -TaskPopupTransform.sizeDelta.y / 2;
         // Each location lists its acts by list number; location 0 shows acts 1, 3, 7 and 9 in
         // that order, and unknown locations leave the list empty.
         switch (MapManager.CurrentLocation)
         {
            case 0:
               GenerateAfterEnd(Tasks.instance.AllTasksInAct1, 0);
               GenerateAfterEnd(Tasks.instance.AllTasksInAct3, 2);
               GenerateAfterEnd(Tasks.instance.AllTasksInAct7, 6);
               GenerateAfterEnd(Tasks.instance.AllTasksInAct9, 8);
               break;
            case 1:
               GenerateAfterEnd(Tasks.instance.AllTasksInAct2, 1);
               GenerateAfterEnd(Tasks.instance.AllTasksInAct5, 4);
               break;
            case 2:
               GenerateAfterEnd(Tasks.instance.AllTasksInAct4, 3);
               break;
            case 3:
               GenerateAfterEnd(Tasks.instance.AllTasksInAct8, 7);
               break;
            case 4:
               GenerateAfterEnd(Tasks.instance.AllTasksInAct10, 9);
               break;
            case 5:
               GenerateAfterEnd(Tasks.instance.AllTasksInAct6, 5);
               break;
            default:
               break;
         }

         Content.sizeDelta = new Vector2(Content.sizeDelta.x, TaskPanels.Count * TaskPopupTransform.sizeDelta.y);
         Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, (0));
      }
   }
   /// <summary>
   /// Appends one panel per task of the given act at the shared y. Each panel is labelled with its
   /// global level number and tagged with its index in the act and the act's list number.
   /// </summary>
   void GenerateAfterEnd (List<Tasks.Task> AllTasks, int ListNumber)
   {
      RectTransform TaskPopupTransform = TaskPanelPrefab.GetComponent<RectTransform>();
      foreach (Tasks.Task i in AllTasks)
      {
         GameObject TaskPanelInstantiated = Instantiate(TaskPanelPrefab, Content);
         TaskPanelInstantiated.GetComponent<RectTransform>().anchoredPosition = new Vector2(TaskPanelInstantiated.transform.position.x, y);
         UITaskPanel uITaskPanel = TaskPanelInstantiated.GetComponent<UITaskPanel>();
         uITaskPanel.SetName(Localizator.GetTextValue("Map.Level") + LevelStructFunction(AllTasks.IndexOf(i), ListNumber));
         uITaskPanel.SetDescription(i.Description);
         uITaskPanel.SetIcon(i.Icon);
         uITaskPanel.SetCompleted(i.Complete);
         uITaskPanel.SetTaskStartIndex(AllTasks.IndexOf(i), ListNumber);
         y = y - TaskPanelInstantiated.GetComponent<RectTransform>().sizeDelta.y;
         TaskPanels.Add(TaskPanelInstantiated);
      }
   }
   /// <summary>
   /// The level number is the task count of every group before Tasks.ListNumber plus Index + 1.
   /// With groups of 10 and 8 tasks, index 2 of group 2 gives 10 + 8 + 3 = 21.
   /// </summary>
   private int LevelStructFunction(int Index)
   {
      int PreviousTasksNumber = 0;
      for (int i = 0; i < Tasks.ListNumber; i++)
      {
         PreviousTasksNumber += Tasks.instance.TasksGroup[i].Count;
      }
      PreviousTasksNumber += (Index+1);

      return PreviousTasksNumber;
   }
   /// <summary>
   /// Uses the same numbering as above, but for an explicit list number, which is needed when
   /// several acts are shown together.
   /// </summary>
   private int LevelStructFunction(int Index, int ListNumber)
   {
      int PreviousTasksNumber = 0;
      for (int i = 0; i < ListNumber; i++)
      {
         PreviousTasksNumber += Tasks.instance.TasksGroup[i].Count;
      }
      PreviousTasksNumber += (Index + 1);

      return PreviousTasksNumber;
   }
   private void OnDisable()
   {
      Test = 0;
      Setted = false;
      foreach (GameObject i in TaskPanels)
      {
         Destroy(i);
      }
      TaskPanels.Clear();
      y = 0;
   }
}
