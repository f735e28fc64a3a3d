/*
 * Fills the map header with the icon, name and description of the location at Tasks.ListNumber. It
 * also shows a tutorial frame only on the first map visit, which it records in PlayerPrefs.
 * GetHeaderStruct gives other classes static access to the location data through the instance that
 * Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHeader : MonoBehaviour
{
    [System.Serializable]
    public struct HeaderStruct {
        public string Name;
        public string Description;
        public Sprite Icon;
    }

    static public UIHeader instance;

    #region UIFields
    [Header("Data")]
    [SerializeField] private List<HeaderStruct> LocationsList;

    [Header("UI")]
    [SerializeField] private Image Icon;
    [SerializeField] private Text Name;
    [SerializeField] private Text Description;

    [SerializeField] private GameObject TutorFrame;
    #endregion

    private void Awake()
    {
        instance = this;
        // The "Map.Enter" key is written only when a TutorFrame exists, so a scene without one
        // still counts as a first visit.
        if(PlayerPrefs.GetInt("Map.Enter", 0) == 0){
            if(TutorFrame != null){
                TutorFrame.SetActive(true);
                PlayerPrefs.SetInt("Map.Enter", 1);
            }
        }
        else{
            if(TutorFrame != null){
                TutorFrame.SetActive(false);
            }
        }
    }

    public void CloseFrame(){
        if(TutorFrame != null){
            TutorFrame.GetComponent<Animator>().Play("Close");
        }
    }

    private void OnEnable() 
    {
        // An out-of-range ListNumber leaves the header unchanged.
        if(Tasks.ListNumber >= 0 && Tasks.ListNumber < LocationsList.Count){
            Icon.sprite = LocationsList[Tasks.ListNumber].Icon;
            Name.text = Localizator.GetTextValue(LocationsList[Tasks.ListNumber].Name).ToUpper();
            Description.text = Localizator.GetTextValue(LocationsList[Tasks.ListNumber].Description);
        }
    }

    static public HeaderStruct GetHeaderStruct(int Index){
        // Indexes LocationsList directly, with no range check.
        return instance.LocationsList[Index];
    }
}
