/*
 * Registers each pick object in a static list with a numbered mark, and lets the turn history
 * record all registered picks at once through Invalidate.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pick : Person
{

    //--------------------------------------------------------------------------

    public static List<State> instances = new List<State>();
    public struct State { public Pick instance; public string Mark; public bool Alive; }


    //--------------------------------------------------------------------------


    void Awake()
    {
        // Registration stops once the list holds as many entries as the level reports positions
        // for this object type. Later Awakes then get no mark and do not advance the counter.
        if (instances.Count != TerrainMatrix.instance.GetPositionFromLevelStruct(10).Length)
        {
            State NewStateComponent = new State();
            NewStateComponent.instance = this;
            NewStateComponent.Mark = "Pick " + Count;
            NewStateComponent.Alive = true;

            instances.Add(NewStateComponent);

            Mark = "Pick " + Count;
            Count++;
        }
    }

    public static void Invalidate()
    {
        if (instances != null)
        {
            foreach (State element in instances)
            {
                // A live instance is recorded with its stored Alive flag and its world and matrix
                // coordinates; otherwise it is recorded as not alive.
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
