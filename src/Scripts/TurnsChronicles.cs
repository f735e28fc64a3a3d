/*
 * Records, per tracked object and per turn, a snapshot of its two positions, whether it was alive
 * and the session money, and separately lists the terrain objects to re-enable for a given turn. A
 * mover calls AddDataInDictionaries once per turn. An undo calls DeleteLastMovesInDictionaries,
 * which uses the snapshot at the static TurnCounter to re-create objects that were destroyed but
 * recorded alive, re-enables that turn's saved blocks and resets the money. The static TurnCounter
 * selects the snapshot and is shared with callers, who have to keep it in step with the list
 * lengths.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurnsChronicles : MonoBehaviour
{
    /// <summary>
    /// A value type: an entry read from a list is a copy, so it has to be written back after edits.
    /// </summary>
    public struct State
    {
        public Vector2 Matrix;
        public Vector2 Space;
        public bool Alive;
        public int MoneyCount;
    }

    /// <summary>
    /// Set in Awake, so the last component to wake replaces any earlier one.
    /// </summary>
    public static TurnsChronicles instance = null;
    public static int TurnCounter;
    /// <summary>
    /// Keyed by an object's Mark; the list index is the turn.
    /// </summary>
    public Dictionary<string, List<State>> PersonState = new Dictionary<string, List<State>>();
    public Dictionary<int, List<GameObject>> TerrainState = new Dictionary<int, List<GameObject>>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Appends one default entry per call, then fills slot TurnCounter-1 only if it exists. With
    /// TurnCounter 3 and a list of three entries after the append, slot 2 (the new entry) is
    /// filled. With TurnCounter 0 nothing is filled, so the entry keeps Alive false and zero
    /// positions.
    /// </summary>
    public void AddDataInDictionaries(string Index, Vector2[] Coords, bool Alive)
    {
        if (!PersonState.ContainsKey(Index))
        {
            PersonState.Add(Index, new List<State>());
        }
        PersonState[Index].Add(new State());
        
        if (TurnCounter - 1 >= 0 && TurnCounter - 1 < PersonState[Index].Count)
        {
            // Copy, modify and store back; editing the copy alone would leave the list unchanged.
            State State = PersonState[Index][TurnCounter - 1];
            State.Matrix = Coords[1];
            State.Space = Coords[0];
            State.Alive = Alive;
            State.MoneyCount = GameSystem.GetMoneyInSession();
            PersonState[Index][TurnCounter - 1] = State;
        }
        
        Info();
    }

    /// <summary>
    /// Reads slot TurnCounter, not TurnCounter-1, and returns [Space, Matrix], the same order Add
    /// expects. It throws if the key is missing or the slot does not exist.
    /// </summary>
    public Vector2[] GetLastMoveFromDictionaries(string Index)
    {
        Vector2[] Coords = new Vector2[2];
        Coords[0] = PersonState[Index][TurnCounter].Space;
        Coords[1] = PersonState[Index][TurnCounter].Matrix;
        return Coords;
    }

    public void DeleteLastMovesInDictionaries(string Index)
    {
        // Each of the eight loops re-creates objects whose instance is null but whose snapshot at
        // TurnCounter says alive, passing that kind's own code to PersonInit. A Mark with no
        // recorded history throws KeyNotFoundException.
        for (int i = 0; i < Partner.instances.Count; i++)
        {
            if (Partner.instances[i].instance == null)
            {
                if (PersonState[Partner.instances[i].Mark][TurnCounter].Alive)
                {
                    TerrainMatrix.instance.PersonInit(2, true, Partner.instances[i].Mark);
                    // Only partners adjust this counter. It runs before CheckForPartnerAlive
                    // below, so that check sees the corrected count.
                    PartnerBoost.DestroyedPartnersCount--;
                }
            }
        }

        for (int i = 0; i < Player.instances.Count; i++)
        {
            if (Player.instances[i].instance == null)
            {
                if (PersonState[Player.instances[i].Mark][TurnCounter].Alive)
                {
                    TerrainMatrix.instance.PersonInit(1, true, Player.instances[i].Mark);
                }
            }
        }

        for (int i = 0; i < Enemy.instances.Count; i++)
        {
            if (Enemy.instances[i].instance == null)
            {
                if (PersonState[Enemy.instances[i].Mark][TurnCounter].Alive)
                {
                    TerrainMatrix.instance.PersonInit(3, true, Enemy.instances[i].Mark);
                }
            }
        }

        for (int i = 0; i < StrongEnemy.instances.Count; i++)
        {
            if (StrongEnemy.instances[i].instance == null)
            {
                if (PersonState[StrongEnemy.instances[i].Mark][TurnCounter].Alive)
                {
                    TerrainMatrix.instance.PersonInit(4, true, StrongEnemy.instances[i].Mark);
                }
            }
        }

        for (int i = 0; i < Pick.instances.Count; i++)
        {
            if (Pick.instances[i].instance == null)
            {
                if (PersonState[Pick.instances[i].Mark][TurnCounter].Alive)
                {
                    TerrainMatrix.instance.PersonInit(10, true, Pick.instances[i].Mark);
                }
            }
        }

        for (int i = 0; i < MovableTerrain.instances.Count; i++)
        {
            if (MovableTerrain.instances[i].instance == null)
            {
                if (PersonState[MovableTerrain.instances[i].Mark][TurnCounter].Alive)
                {
                    TerrainMatrix.instance.PersonInit(9, true, MovableTerrain.instances[i].Mark);
                }
            }
        }

        for (int i = 0; i < Informator.instances.Count; i++)
        {
            if (Informator.instances[i].instance == null)
            {
                if (PersonState[Informator.instances[i].Mark][TurnCounter].Alive)
                {
                    TerrainMatrix.instance.PersonInit(12, true, Informator.instances[i].Mark);
                }
            }
        }

        for (int i = 0; i < QuestObject.instances.Count; i++)
        {
            if (QuestObject.instances[i].instance == null)
            {
                if (PersonState[QuestObject.instances[i].Mark][TurnCounter].Alive)
                {
                    TerrainMatrix.instance.PersonInit(11, true, QuestObject.instances[i].Mark);
                }
            }
        }

        RestoreBlockState(TurnCounter);
        // Money comes from the caller's Index record, not from the restored objects.
        GameSystem.SetMoneyInSession(PersonState[Index][TurnCounter].MoneyCount);

        PartnerBoost.CheckForPartnerAlive();

        Info();
    }

    public void DeleteAllDictionaries()
    {
        PersonState.Clear();
        TerrainState.Clear();

        Info();
    }

    /// <summary>
    /// The parameter hides the static TurnCounter. The same object added twice is stored twice.
    /// </summary>
    public void SaveBlockState(GameObject Obj, int TurnCounter)
    {
        if (TerrainState.ContainsKey(TurnCounter))
        {
            TerrainState[TurnCounter].Add(Obj);
        }
        else
        {
            TerrainState.Add(TurnCounter, new List<GameObject>());
            TerrainState[TurnCounter].Add(Obj);
        }
    }
    /// <summary>
    /// Re-enables the collider and renderer of every object saved for Turn, then discards that
    /// turn's list. A Turn with no list does nothing.
    /// </summary>
    public void RestoreBlockState(int Turn)
    {
        foreach (KeyValuePair<int, List<GameObject>> Pair in TerrainState)
        {
            if (Turn == Pair.Key)
            {
                foreach (GameObject Obj in Pair.Value)
                {
                    if (Obj.GetComponent<Collider2D>() != null)
                    {
                        Obj.GetComponent<Collider2D>().enabled = true;
                    }
                    if (Obj.GetComponent<TerrainSpriteSetter>() != null)
                    {
                        Obj.GetComponent<TerrainSpriteSetter>().GetRenderObject().enabled = true;
                    }
                }
            }
        }
        // Removal comes after the loop because changing a dictionary while enumerating it throws.
        TerrainState.Remove(Turn);
    }

    private void Info()
    {
    }

    /// <summary>
    /// TurnCounter is static and outlives this component, so it is reset here together with the
    /// histories.
    /// </summary>
    private void OnDestroy()
    {
        PersonState.Clear();
        TerrainState.Clear();
        TurnCounter = 0;
    }
}
