/*
 * Picks scene objects to point out on certain levels, draws them above everything else and pulses
 * their size. The level number comes from the task groups before the current one plus the current
 * terrain level. A fixed switch turns that number into a list of objects. HighlightOn raises their
 * UI canvas or sprite sorting order, storing each sprite's old order in PlayerPrefs, then starts a
 * scale coroutine per object. HighlightOff undoes the sorting and scaling and opens follow-up UI
 * on levels 1 and 3. Its keys include a running counter, so it must walk the same list in the same
 * order HighlightOn used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectsHighlight : MonoBehaviour
{
    [System.Serializable]
    public struct ObjectInfo
    {
        public List<GameObject> HighlightObjects;

        public int Level;
    }

    /// <summary>
    /// Holds the list built for the current level; by default Level is 0 and the list is null.
    /// </summary>
    private ObjectInfo ObjectList = new ObjectInfo();

    [SerializeField]
    private GameObject DirectionPanel;

    [SerializeField]
    private GameObject BoostPanel;

    [SerializeField]
    private List<GameObject> BoostsButtons;

    /// <summary>
    /// Counter appended to each PlayerPrefs key so that objects sharing a name get separate keys;
    /// set back to 0 after each pass.
    /// </summary>
    private int indexer;

    /// <summary>
    /// Scales captured by Animate, in the same order as HighlightObjects, and put back by
    /// AnimateOff.
    /// </summary>
    private Vector3[] OriginalScales;

    private bool AnimationsLaunched;

    private void Start()
    {
        HardcodedHighlightList(LevelStructFunction());
    }

    /// <summary>
    /// Adds the task counts of the first Tasks.ListNumber groups to CurrentLevel + 1. For example,
    /// groups of 10 and 12 tasks with CurrentLevel 4 give 10 + 12 + 5 = 27.
    /// </summary>
    public int LevelStructFunction()
    {
        int LevelNumber = 0;

        for (int i = 0; i < Tasks.ListNumber; i++)
        {
            LevelNumber += Tasks.instance.TasksGroup[i].Count;
        }

        LevelNumber += TerrainMatrix.CurrentLevel + 1;

        return LevelNumber;
    }

    /// <summary>
    /// In most cases Level is set inside the loop, so when no matching objects exist Level stays 0
    /// and HighlightOn skips the list.
    /// </summary>
    public void HardcodedHighlightList(int Level)
    {
        ObjectInfo tempObj = new ObjectInfo();

        switch(Level)
        {
            // Level 1 leaves the list null, so HighlightOn and Animate do nothing, but
            // HighlightOff still shows the direction panel.
            case 1:

                break;

            case 2:

                tempObj.HighlightObjects = new List<GameObject>();

                CoinSpriteSetter[] coinSpriteSetter = FindObjectsOfType<CoinSpriteSetter>();

                foreach (var item in coinSpriteSetter)
                {
                    tempObj.Level = 2;
                    tempObj.HighlightObjects.Add(item.GetRenderer().gameObject);
                }

                // The saved flag makes the two starter boosts a one-time grant per saved profile.
                if (PlayerPrefs.GetInt("ObjectsHighlighted.AddBoost", 0) == 0)
                {
                    Boosts.instance.AddBoost(Boosts.BoostTypes.Hint, 1);
                    Boosts.instance.AddBoost(Boosts.BoostTypes.TurnBack, 1);
                    PlayerPrefs.SetInt("ObjectsHighlighted.AddBoost", 1);
                }

                break;

            case 3:

                tempObj.Level = 3;
                // The same List instance is used, not a copy, so later changes to BoostsButtons
                // show up here.
                tempObj.HighlightObjects = BoostsButtons;

                break;

            case 5:

                tempObj.HighlightObjects = new System.Collections.Generic.List<GameObject>();

                EnemySpriteSetter[] enemySetter = FindObjectsOfType<EnemySpriteSetter>();

                foreach (var item in enemySetter)
                {
                    tempObj.Level = 5;
                    tempObj.HighlightObjects.Add(item.GetRender().gameObject);
                }

                break;

            case 6:
                tempObj.HighlightObjects = new System.Collections.Generic.List<GameObject>();

                KillTerrain[] killTerrains = FindObjectsOfType<KillTerrain>();

                foreach (var item in killTerrains)
                {
                    tempObj.Level = 6;
                    tempObj.HighlightObjects.Add(item.gameObject);
                    tempObj.HighlightObjects.Add(item.GetSpriteRenderer().gameObject);
                }

                break;

            case 8: 

                tempObj.HighlightObjects = new System.Collections.Generic.List<GameObject>();

                Informator[] informator = FindObjectsOfType<Informator>();

                foreach (var item in informator)
                {
                    tempObj.Level = 8;
                    tempObj.HighlightObjects.Add(item.GetRenderer().gameObject);
                }

                break;

            case 10:

                tempObj.HighlightObjects = new System.Collections.Generic.List<GameObject>();

                PartnerSpriteSetter[] partnerSetter = FindObjectsOfType<PartnerSpriteSetter>();

                foreach (var item in partnerSetter)
                {
                    tempObj.Level = 10;
                    tempObj.HighlightObjects.Add(item.GetRender().gameObject);
                }

                break;

            case 11:

                tempObj.HighlightObjects = new System.Collections.Generic.List<GameObject>();

                tempObj.Level = 11;

                tempObj.HighlightObjects.Add(FindObjectOfType<LevelTimer>().GetPanel());

                break;

            case 16:

                tempObj.HighlightObjects = new System.Collections.Generic.List<GameObject>();

                QuestObjectSpriteSetter[] qSetter = FindObjectsOfType<QuestObjectSpriteSetter>();

                foreach (var item in qSetter)
                {
                    tempObj.Level = 16;
                    tempObj.HighlightObjects.Add(item.GetRenderer().gameObject);
                }

                break;

            case 19:

                tempObj.HighlightObjects = new System.Collections.Generic.List<GameObject>();

                enemySetter = FindObjectsOfType<EnemySpriteSetter>();

                foreach (var item in enemySetter)
                {
                    tempObj.Level = 19;
                    tempObj.HighlightObjects.Add(item.GetRender().gameObject);
                }
                break;

            case 26:

                tempObj.HighlightObjects = new List<GameObject>();

                MovableTerrain[] movables = FindObjectsOfType<MovableTerrain>();

                foreach (var item in movables)
                {
                    tempObj.Level = 26;
                    tempObj.HighlightObjects.Add(item.gameObject.GetComponentInChildren<TerrainSpriteSetter>().GetRenderObject().gameObject);
                }

                break;

            case 49:

                tempObj.HighlightObjects = new System.Collections.Generic.List<GameObject>();

                QuestObjectSpriteSetter[] qSetter2 = FindObjectsOfType<QuestObjectSpriteSetter>();

                foreach (var item in qSetter2)
                {
                    tempObj.Level = 49;
                    tempObj.HighlightObjects.Add(item.GetRenderer().gameObject);
                }

                break;
        }

        // Replaces the previous list without undoing any highlight it had applied.
        ObjectList = tempObj;

        HighlightOn();
    }

    public void HighlightOn()
    {
        // Applies only when the stored list was built for the level number computed now.
        if (ObjectList.Level == LevelStructFunction())
        {
            foreach (var item in ObjectList.HighlightObjects)
            {
                if (item.GetComponent<Image>() != null)
                {
                    // A nested Canvas with overrideSorting and order 1000 draws this UI element
                    // above the rest of its canvas, and the GraphicRaycaster lets it keep
                    // receiving pointer input.
                    Canvas nCanvas = item.AddComponent<Canvas>();
                    nCanvas.overrideSorting = true;
                    nCanvas.sortingOrder = 1000;
                    item.AddComponent<GraphicRaycaster>();
                }

                if (item.GetComponent<SpriteRenderer>() != null)
                {
                    // Stores the old order under a key of level, name and counter; level 5, name
                    // Body and counter 0 give "ObjectsHighlight5Body0".
                    PlayerPrefs.SetInt("ObjectsHighlight" + ObjectList.Level + item.name + indexer, item.GetComponent<SpriteRenderer>().sortingOrder);
                    indexer++;
                    // Adding 1000 keeps the highlighted sprites in their relative order: orders 2
                    // and 3 become 1002 and 1003.
                    item.GetComponent<SpriteRenderer>().sortingOrder = 1000 + item.GetComponent<SpriteRenderer>().sortingOrder;
                }
            }
        }

        indexer = 0;

        Animate();
    }

    public void HighlightOff()
    {
        if (ObjectList.Level == LevelStructFunction())
        {
            foreach (var item in ObjectList.HighlightObjects)
            {
                if (item.GetComponent<Image>() != null)
                {
                    Destroy(item.GetComponent<GraphicRaycaster>());
                    Destroy(item.GetComponent<Canvas>());
                }

                if (item.GetComponent<SpriteRenderer>() != null)
                {
                    // Reads the key HighlightOn wrote at the same position; if the key is absent,
                    // the current order stays.
                    item.GetComponent<SpriteRenderer>().sortingOrder = PlayerPrefs.GetInt("ObjectsHighlight" + ObjectList.Level + item.name + indexer, item.GetComponent<SpriteRenderer>().sortingOrder);
                    indexer++;
                }
            }
        }

        indexer = 0;

        if (DirectionPanel != null && DirectionPanel.activeSelf)
        {
            DirectionPanel.SetActive(false);
        }

        AnimateOff();

        // After the highlight ends, level 1 shows the direction panel and level 3 opens the boost
        // window.
        switch (LevelStructFunction())
        {
            case 1:

                if (DirectionPanel != null)
                {
                    DirectionPanel.SetActive(true);
                }

                break;

            case 3:

                if (BoostPanel != null)
                {
                    BoostPanel.GetComponent<Window>().OpenWindow();
                }

                break;
        }
    }

    public void Animate()
    {
        if (ObjectList.HighlightObjects != null)
        {
            // IndexOf returns the first match, so an object listed twice uses its first slot for
            // both storing and restoring.
            OriginalScales = new Vector3[ObjectList.HighlightObjects.Count];

            foreach (var item in ObjectList.HighlightObjects)
            {
                if (item.GetComponent<RectTransform>() != null)
                {
                    OriginalScales[ObjectList.HighlightObjects.IndexOf(item)] = item.GetComponent<RectTransform>().localScale;
                }
                else
                {
                    OriginalScales[ObjectList.HighlightObjects.IndexOf(item)] = item.transform.localScale;
                }
            }

            foreach (var item in ObjectList.HighlightObjects)
            {
                // One coroutine per object; each loops until AnimateOff calls StopAllCoroutines.
                StartCoroutine(Scaler(item, OriginalScales[ObjectList.HighlightObjects.IndexOf(item)]));
            }
        }
    }

    public void AnimateOff()
    {
        if (ObjectList.HighlightObjects != null)
        {
            // The coroutines stop before the scales are restored, so a pending step cannot
            // overwrite them.
            StopAllCoroutines();

            foreach (var item in ObjectList.HighlightObjects)
            {
                if (item.GetComponent<RectTransform>() != null)
                {
                    item.GetComponent<RectTransform>().localScale = OriginalScales[ObjectList.HighlightObjects.IndexOf(item)];
                }
                else
                {
                    item.transform.localScale = OriginalScales[ObjectList.HighlightObjects.IndexOf(item)];
                }
            }
        }
    }

    /// <summary>
    /// Waits in real time, so it keeps running while Time.timeScale is 0. Every 0.02 s it moves
    /// both axes by 0.01 between the original scale and 120% of it. For a scale of 1 that means
    /// about 20 steps, or 0.4 s, up to 1.2 and the same back down.
    /// </summary>
    private IEnumerator Scaler(GameObject Obj, Vector2 OriginalScale)
    {
        Vector2 ScaledState = new Vector2(OriginalScale.x + OriginalScale.x * 0.2f, OriginalScale.y + OriginalScale.y * 0.2f);

        float ScaleVariableX = OriginalScale.x;
        float ScaleVariableY = OriginalScale.y;

        bool Reverse = false;

        while(true)
        {
            yield return new WaitForSecondsRealtime(0.02f);

            if (Reverse)
            {
                ScaleVariableX -= 0.01f;
                ScaleVariableY -= 0.01f;
            }
            else
            {
                ScaleVariableX += 0.01f;
                ScaleVariableY += 0.01f;
            }

            // Clamping sets the value to exactly a bound, which lets the exact Equals checks below
            // match. The direction only turns once both axes sit at the same end.
            ScaleVariableX = Mathf.Clamp(ScaleVariableX, OriginalScale.x, OriginalScale.x + OriginalScale.x * 0.2f);
            ScaleVariableY = Mathf.Clamp(ScaleVariableY, OriginalScale.y, OriginalScale.y + OriginalScale.y * 0.2f);

            Vector2 ScaleVector = new Vector2(ScaleVariableX, ScaleVariableY);

            if(ScaleVector.Equals(OriginalScale))
            {
                Reverse = false;
            }

            if (ScaleVector.Equals(ScaledState))
            {
                Reverse = true;
            }

            if (Obj.GetComponent<RectTransform>() != null)
            {
                // The z scale is copied from the object's current scale, so only x and y pulse.
                Obj.GetComponent<RectTransform>().localScale = new Vector3(ScaleVariableX, ScaleVariableY, Obj.transform.localScale.z);
            }
            else
            {
                Obj.transform.localScale = new Vector3(ScaleVariableX, ScaleVariableY, Obj.transform.localScale.z);
            }
        }
    }
}
