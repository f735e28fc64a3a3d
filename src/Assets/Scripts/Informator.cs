/*
 * Keeps a static registry of Informator components and drives them as a group each turn. Awake
 * registers each one under a mark numbered from the shared Person.Count. The static MovePerson
 * overloads and Invalidate walk that list, first recording each member's screen and matrix
 * coordinates with TurnsChronicles and then, where allowed, starting the Move or MoveToCoord
 * coroutine. Level values listed in an informator's StunLevels keep it in place on unordered and
 * point moves. Contact and adjacency checks open the win or lose window through GameSystem, with
 * exceptions for specific level values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Informator :  Person
{
    /// <summary>
    /// Renderer whose sprite Start swaps to Evidence or PigMax on certain level values; GetRenderer
    /// returns it.
    /// </summary>
    [SerializeField] private SpriteRenderer Object;
    public Sprite Evidence;
    public Sprite PigMax;
    /// <summary>
    /// Level values on which MovePerson holds this informator still: the turn is still recorded,
    /// but isMoving is reset and no coroutine starts. The ordered move does not consult this list.
    /// </summary>
    public List<int> StunLevels;
    /// <summary>
    /// Shared by every Informator. State is a struct, so foreach yields copies, and Alive stays at
    /// the value set in Awake unless an entry is replaced in the list.
    /// </summary>
    public static List<State> instances = new List<State>();
    /// <summary>
    /// Registry entry pairing a component with the mark used as its key in TurnsChronicles and the
    /// alive flag passed with each record.
    /// </summary>
    public struct State
    {
        public Informator instance;
        public string Mark;
        public bool Alive;
    }
    void Awake()
    {
        // Registration stops once the list holds as many entries as the terrain matrix reports
        // positions for code 12. With three positions, the first three Awake calls register and
        // later ones leave Mark unset. Because the list is static, entries already in it count
        // toward that limit.
        if(instances.Count != TerrainMatrix.instance.GetPositionFromLevelStruct(12).Length)
        {
            State state = new State();
            state.instance = this;
            state.Mark = "Informator " + Person.Count;
            state.Alive = true;
            instances.Add(state);
            // Person.Count is shared with Partner, so marks are numbered across both types: if two
            // partners registered first, this one becomes Informator 2. The counter advances only
            // after both marks are built, so the two marks match.
            Mark = "Informator " + Person.Count;
            Person.Count++;
        }
    }
    private void Start()
    {
        // The level value is read again for each test; 29 and 49 also swap the sprite, while 39
        // only sets exitStun.
        if(TerrainMatrix.instance.LevelStructFunction() == 29)
        {
            Object.sprite = Evidence;
            exitStun = true;
        }
        if (TerrainMatrix.instance.LevelStructFunction() == 39)
        {
            exitStun = true;
        }
        if (TerrainMatrix.instance.LevelStructFunction() == 49)
        {
            Object.sprite = PigMax;
            exitStun = true;
        }
    }

    /// <summary>
    /// Moves every registered informator one step in direction i. With inOrder false, each idle
    /// informator is marked moving and recorded before its StunLevels are checked, so a stunned one
    /// still gets a history entry for the turn. With inOrder true, the MoveOrderControl order sets
    /// the sequence and stun levels are not checked.
    /// </summary>
    public static void MovePerson(int i, bool inOrder = false)
    {
        if (instances != null)
        {
            if (!inOrder)
            {
                foreach (var item in instances)
                {
                    if (item.instance != null)
                    {
                        if (!item.instance.isMoving)
                        {
                            item.instance.isMoving = true;
                            // Recorded before the coroutine starts, so the stored coordinates are
                            // those from before this turn.
                            TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, item.Alive);

                            bool exit = false;
                            foreach (var level in item.instance.StunLevels)
                            {
                                if (level == TerrainMatrix.instance.LevelStructFunction())
                                {
                                    exit = true;
                                }
                            }
                            // Resetting isMoving on the skip path leaves the informator free for
                            // the next call.
                            if(!exit)
                                item.instance.StartCoroutine(item.instance.Move((MoveDirection)i));
                            else
                                item.instance.isMoving = false;
                        }
                    }
                    else
                    {
                        TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, false);
                    }
                }
            }
            else
            {
                // The loop bound is the length of the level along the axis of travel. An i of 0 or
                // 1 uses the second dimension of LevelData, 2 or 3 uses the first, and any other i
                // leaves the bound at 0, so nothing moves.
                var LengthNeed = 0;
                if (i == 0 || i == 1)
                    LengthNeed = TerrainMatrix.instance.LevelData.GetLength(1);
                if (i == 2 || i == 3)
                    LengthNeed = TerrainMatrix.instance.LevelData.GetLength(0);
                // Order slots are visited from 0 upwards, so an object with order 0 starts its
                // coroutine before one with order 1. For each slot, the code scans the whole order
                // list and, for each match, the whole registry.
                for (int j = 0; j < LengthNeed; j++)
                {
                    foreach (var order in MoveOrderControl.instance.ListOfOrder)
                    {
                        if(order.Order == j)
                        {
                            foreach (var item in instances)
                            {
                                if (item.instance.Equals(order.Object))
                                {
                                    if (item.instance != null)
                                    {
                                        // Also skipped while any Invoke is pending on the
                                        // component, not only while isMoving is set.
                                        if (!item.instance.isMoving && !item.instance.IsInvoking())
                                        {
                                            item.instance.isMoving = true;
                                            TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, item.Alive);
                                            item.instance.StartCoroutine(item.instance.Move((MoveDirection)i));
                                            Debug.Log("Move " + item.instance.Mark);
                                        }
                                    }
                                    else
                                        TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends every idle informator toward the given world point and matrix cell through
    /// MoveToCoord. TurnCounter rises by one per call, whatever the number of informators, before
    /// any of them is checked.
    /// </summary>
    public static void MovePerson(Vector2 Point, Vector2 PointInMatrix)
    {
        if (instances != null)
        {
            TurnsChronicles.TurnCounter += 1;
            foreach (var item in instances)
            {
                if (item.instance != null)
                {
                    if (!item.instance.isMoving)
                    {
                        item.instance.isMoving = true;
                        TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, item.Alive);
                        // Same stun test as the directional move: a match on the current level
                        // records the turn but leaves the informator where it is.
                        bool exit = false;
                        foreach (var level in item.instance.StunLevels)
                        {
                            if (level == TerrainMatrix.instance.LevelStructFunction())
                            {
                                exit = true;
                            }
                        }
                        if(!exit)
                            item.instance.StartCoroutine(item.instance.MoveToCoord(Point, PointInMatrix, false));
                        else
                            item.instance.isMoving = false;
                        
                    }
                }
                else
                {
                    TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, false);
                }
            }
        }
    }

    /// <summary>
    /// Records the current coordinates of each registered informator with TurnsChronicles without
    /// moving any of them, so its history still gets an entry for a turn in which it did not act.
    /// </summary>
    public static void Invalidate()
    {
        if (instances != null)
        {
            foreach (var item in instances)
            {
                if (item.instance != null)
                    TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, item.Alive);
                else
                    TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, false);
            }
        }
    }

    /// <summary>
    /// Ends the round when CompareObject stands in the cell this informator checks for dir: Left
    /// tests x+1, Right x-1, Up y-1 and Down y+1. For example, at (3,2) with dir Left, an object at
    /// (4,2) matches. A Partner or Player opens the win window unless GameSystem's level value is
    /// 8, 30 or 40. A Pick or MovableTerrain changes nothing. Anything else opens the lose window
    /// unless the terrain matrix level value is 49. A cell outside LevelData is never tested.
    /// </summary>
    public void CheckForNearSomebody(Person CompareObject, MoveDirection dir)
    {
        if (dir == MoveDirection.Left)
        {
            // x is bounded by the second dimension of LevelData and y by the first, matching the
            // bounds used in the ordered move.
            if (CurrentCoordsInMatrix.x + 1 < TerrainMatrix.instance.LevelData.GetLength(1))
            {
                if (new Vector2(CurrentCoordsInMatrix.x + 1, CurrentCoordsInMatrix.y).Equals(CompareObject.CurrentCoordsInMatrix))
                {
                    if (CompareObject.GetComponent<Partner>() != null || CompareObject.GetComponent<Player>() != null)
                    {
                        if (GameSystem.instance.LevelStructFunction() != 8 && GameSystem.instance.LevelStructFunction() != 30 && GameSystem.instance.LevelStructFunction() != 40)
                        {
                            GameSystem.OpenWindow(GameSystem.WindowType.Win);
                        }
                        return;
                    }
                    else if (CompareObject.GetComponent<Pick>() != null || CompareObject.GetComponent<MovableTerrain>() != null)
                        return;
                    else
                    {
                        if (TerrainMatrix.instance.LevelStructFunction() != 49)
                            GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                        return;
                    }
                }
            }
        }
        if (dir == MoveDirection.Right)
        {
            if (CurrentCoordsInMatrix.x - 1 >= 0)
            {
                if (new Vector2(CurrentCoordsInMatrix.x - 1, CurrentCoordsInMatrix.y).Equals(CompareObject.CurrentCoordsInMatrix))
                {
                    if (CompareObject.GetComponent<Partner>() != null || CompareObject.GetComponent<Player>() != null)
                    {
                        if (GameSystem.instance.LevelStructFunction() != 8 && GameSystem.instance.LevelStructFunction() != 30 && GameSystem.instance.LevelStructFunction() != 40)
                        {
                            GameSystem.OpenWindow(GameSystem.WindowType.Win);
                        }
                        return;
                    }
                    else if (CompareObject.GetComponent<Pick>() != null || CompareObject.GetComponent<MovableTerrain>() != null)
                        return;
                    else
                    {
                        if (TerrainMatrix.instance.LevelStructFunction() != 49)
                            GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                        return;
                    }
                }
            }
        }
        if (dir == MoveDirection.Up)
        {
            if (CurrentCoordsInMatrix.y - 1 >= 0)
            {
                if (new Vector2(CurrentCoordsInMatrix.x, CurrentCoordsInMatrix.y - 1).Equals(CompareObject.CurrentCoordsInMatrix))
                {
                    if (CompareObject.GetComponent<Partner>() != null || CompareObject.GetComponent<Player>() != null)
                    {
                        if (GameSystem.instance.LevelStructFunction() != 8 && GameSystem.instance.LevelStructFunction() != 30 && GameSystem.instance.LevelStructFunction() != 40)
                        {
                            GameSystem.OpenWindow(GameSystem.WindowType.Win);
                        }
                        return;
                    }
                    else if (CompareObject.GetComponent<Pick>() != null || CompareObject.GetComponent<MovableTerrain>() != null)
                        return;
                    else
                    {
                        if (TerrainMatrix.instance.LevelStructFunction() != 49)
                            GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                        return;
                    }
                }
            }
        }
        if (dir == MoveDirection.Down)
        {
            if (CurrentCoordsInMatrix.y + 1 < TerrainMatrix.instance.LevelData.GetLength(0))
            {
                if (new Vector2(CurrentCoordsInMatrix.x, CurrentCoordsInMatrix.y + 1).Equals(CompareObject.CurrentCoordsInMatrix))
                {
                    if (CompareObject.GetComponent<Partner>() != null || CompareObject.GetComponent<Player>() != null)
                    {
                        if (GameSystem.instance.LevelStructFunction() != 8 && GameSystem.instance.LevelStructFunction() != 30 && GameSystem.instance.LevelStructFunction() != 40)
                        {
                            GameSystem.OpenWindow(GameSystem.WindowType.Win);
                        }
                        return;
                    }
                    else if (CompareObject.GetComponent<Pick>() != null || CompareObject.GetComponent<MovableTerrain>() != null)
                        return;
                    else
                    {
                        if (TerrainMatrix.instance.LevelStructFunction() != 49)
                            GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A Pick touching an informator is destroyed with no reward. A quest object is destroyed on
    /// contact; one that is not evidence opens the lose window and plays the alert, while evidence
    /// only plays the warning sound.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Pick>() != null)
        {
            collision.gameObject.GetComponent<Pick>().OverrideDestroy();
        }
        if (collision.gameObject.GetComponent<QuestObject>() != null)
        {
            if (!collision.gameObject.GetComponent<QuestObject>().isEvidence)
            {
                GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                GameObject.FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Alert);
            }
            else
                GameObject.FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.WarningSound);
            collision.gameObject.GetComponent<QuestObject>().OverrideDestroy();
        }
    }

    /// <summary>
    /// After the base cleanup this goes on to Lose, so destroying an informator costs the round
    /// except on level value 49.
    /// </summary>
    public override void OverrideDestroy()
    {
        base.OverrideDestroy();
        Lose();
    }

    public SpriteRenderer GetRenderer()
    {
        return Object;
    }

    /// <summary>
    /// Opens the lose window unless the terrain matrix level value is 49, the same exception
    /// CheckForNearSomebody applies.
    /// </summary>
    public void Lose()
    {
        if (TerrainMatrix.instance.LevelStructFunction() != 49)
            GameSystem.OpenWindow(GameSystem.WindowType.Lose);
    }
}
