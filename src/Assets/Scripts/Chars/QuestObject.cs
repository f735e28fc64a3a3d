/*
 * Registers each quest object in a static list with a numbered mark, decides in Start whether it
 * counts as evidence, and lets the turn history record all registered quest objects through
 * Invalidate. StrongEnemy reads isEvidence when it destroys one, to choose between opening the
 * lose window and playing a warning sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestObject : Person
{

    //--------------------------------------------------------------------------

    public static List<State> instances = new List<State>();
    public struct State { public QuestObject instance; public string Mark; public bool Alive; }


    //--------------------------------------------------------------------------

    public bool isEvidence = true;

    void Awake()
    {
        // Registration is capped at the number of positions the level reports for this object
        // type; extra instances keep no mark and do not advance Count.
        if (instances.Count != TerrainMatrix.instance.GetPositionFromLevelStruct(11).Length)
        {
            State NewStateComponent = new State();
            NewStateComponent.instance = this;
            NewStateComponent.Mark = "QuestObject " + Count;
            NewStateComponent.Alive = true;

            instances.Add(NewStateComponent);

            Mark = "QuestObject " + Count;
            Count++;
        }
    }

    private void Start()
    {
        // On these three level values the object is not evidence, so its destruction by a strong
        // enemy loses the game.
        if (TerrainMatrix.instance.LevelStructFunction() == 47 || TerrainMatrix.instance.LevelStructFunction() == 48 || TerrainMatrix.instance.LevelStructFunction() == 49)
        {
            isEvidence = false;
        }
    }

    public static void Invalidate()
    {
        if (instances != null)
        {
            foreach (State element in instances)
            {
                if (element.instance != null)
                {
                    TurnsChronicles.instance.AddDataInDictionaries(element.instance.Mark, new Vector2[2]{element.instance.CurrentCoords,
              element.instance.CurrentCoordsInMatrix}, element.Alive);
                }
                else
                {
                    TurnsChronicles.instance.AddDataInDictionaries(element.instance.Mark, new Vector2[2]{element.instance.CurrentCoords,
                element.instance.CurrentCoordsInMatrix}, false);
                }
            }
        }
    }

    public override void OverrideDestroy()
    {
        base.OverrideDestroy();
    }
}
