/*
 * Decides the order in which every character moves across the level grid for a swipe, then moves
 * them. UpdateList collects players, enemies, strong enemies, partners and informators into
 * ListOfOrder. Each entry gets an order number equal to its distance from the edge it is moving
 * toward. MoveAllPersons then walks the order numbers from 0 up, so the character nearest that
 * edge starts first. Each character's position goes to TurnsChronicles before any move starts.
 * UpdateList has to be called with the same direction before MoveAllPersons, because
 * MoveAllPersons only reads the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveOrderControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach this component through the static field.
    /// </summary>
    public static MoveOrderControl instance;

    /// <summary>
    /// Filled only by UpdateList; each entry pairs a character with its pass number for the current
    /// direction.
    /// </summary>
    public List<TurnOrder> ListOfOrder = new List<TurnOrder>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Builds the order for one direction from the static instance lists of the five character
    /// types. Entries are added in type order: players, enemies, strong enemies, partners, then
    /// informators.
    /// </summary>
    public void UpdateList(Person.MoveDirection Direction)
    {
        // Orders from an earlier direction are discarded, so only characters in the instance lists
        // at this moment can be moved.
        ListOfOrder.Clear();
        switch (Direction)
        {
            // Moving down, the order is the y index itself: a character at y 0 gets order 0 and
            // starts first, and one at y 3 waits for pass 3.
            case Person.MoveDirection.Down:
                foreach (Player.State s in Player.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    // The cast truncates, so a fractional coordinate falls into the pass of its
                    // whole part.
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.y;
                    ListOfOrder.Add(turn);
                }
                foreach (Enemy.State s in Enemy.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.y;
                    ListOfOrder.Add(turn);
                }
                foreach (StrongEnemy.State s in StrongEnemy.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.y;
                    ListOfOrder.Add(turn);
                }
                foreach (Partner.State s in Partner.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.y;
                    ListOfOrder.Add(turn);
                }
                foreach (Informator.State s in Informator.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.y;
                    ListOfOrder.Add(turn);
                }
                break;
            // Moving up, y is mirrored against the grid height from GetLength(1): with height 6, y
            // 5 gets order 0 and y 0 gets order 5.
            case Person.MoveDirection.Up:
                foreach (Player.State s in Player.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(1) -1 - s.instance.CurrentCoordsInMatrix.y);
                    ListOfOrder.Add(turn);
                }
                foreach (Enemy.State s in Enemy.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(1) -1 - s.instance.CurrentCoordsInMatrix.y);
                    ListOfOrder.Add(turn);
                }
                foreach (StrongEnemy.State s in StrongEnemy.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(1) -1 - s.instance.CurrentCoordsInMatrix.y);
                    ListOfOrder.Add(turn);
                }
                foreach (Partner.State s in Partner.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(1) -1 - s.instance.CurrentCoordsInMatrix.y);
                    ListOfOrder.Add(turn);
                }
                foreach (Informator.State s in Informator.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(1) -1 - s.instance.CurrentCoordsInMatrix.y);
                    ListOfOrder.Add(turn);
                }
                break;
            // Moving left, the order is the x index, so the character at x 0 starts first.
            case Person.MoveDirection.Left:
                foreach (Player.State s in Player.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.x;
                    ListOfOrder.Add(turn);
                }
                foreach (Enemy.State s in Enemy.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.x;
                    ListOfOrder.Add(turn);
                }
                foreach (StrongEnemy.State s in StrongEnemy.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.x;
                    ListOfOrder.Add(turn);
                }
                foreach (Partner.State s in Partner.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.x;
                    ListOfOrder.Add(turn);
                }
                foreach (Informator.State s in Informator.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)s.instance.CurrentCoordsInMatrix.x;
                    ListOfOrder.Add(turn);
                }
                break;
            // Moving right, x is mirrored against the width from GetLength(0): with width 5, x 4
            // gets order 0 and x 0 gets order 4.
            case Person.MoveDirection.Right:
                foreach (Player.State s in Player.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(0) -1 - s.instance.CurrentCoordsInMatrix.x);
                    ListOfOrder.Add(turn);
                }
                foreach (Enemy.State s in Enemy.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(0) -1 - s.instance.CurrentCoordsInMatrix.x);
                    ListOfOrder.Add(turn);
                }
                foreach (StrongEnemy.State s in StrongEnemy.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(0) -1 - s.instance.CurrentCoordsInMatrix.x);
                    ListOfOrder.Add(turn);
                }
                foreach (Partner.State s in Partner.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(0) -1 - s.instance.CurrentCoordsInMatrix.x);
                    ListOfOrder.Add(turn);
                }
                foreach (Informator.State s in Informator.instances)
                {
                    TurnOrder turn = new TurnOrder();
                    turn.Object = s.instance;
                    turn.Order = (int)(TerrainMatrix.instance.LevelData.GetLength(0) -1 - s.instance.CurrentCoordsInMatrix.x);
                    ListOfOrder.Add(turn);
                }
                break;
        }
    }

    /// <summary>
    /// Starts each listed character's move in pass order and records its position in
    /// TurnsChronicles. Every move is started as a coroutine within this one call, so pass order
    /// sets the order in which moves begin, not when they finish.
    /// </summary>
    public void MoveAllPersons(Person.MoveDirection Direction)
    {
        // For any direction other than the four handled below, this stays 0 and nothing is moved.
        int iterator = 0;
        if (Direction == Person.MoveDirection.Down || Direction == Person.MoveDirection.Up)
        {
            iterator = TerrainMatrix.instance.LevelData.GetLength(1);
        }
        if (Direction == Person.MoveDirection.Left || Direction == Person.MoveDirection.Right)
        {
            iterator = TerrainMatrix.instance.LevelData.GetLength(0);
        }

        // One pass per grid row or column; every entry is checked against each pass number.
        // Entries with the same number run in list order, and an order outside 0 to length minus 1
        // is never reached.
        for (int i = 0; i < iterator; i++)
        {
            foreach (TurnOrder s in ListOfOrder)
            {
                if (s.Order == i)
                {
                    if (s.Object != null)
                    {
                        // A character still moving, or with a pending Invoke, is not started again
                        // this turn.
                        if (!s.Object.isMoving && !s.Object.IsInvoking())
                        {
                            Enemy script = s.Object.GetComponent<Enemy>();
                            StrongEnemy strongScript = s.Object.GetComponent<StrongEnemy>();
                            // Any character with neither an Enemy nor a StrongEnemy component
                            // moves through the base Person.Move.
                            if (script == null && strongScript == null)
                            {
                                // The flag is set before the coroutine starts, so a later call
                                // skips this character at the busy check until something clears
                                // it.
                                s.Object.isMoving = true;
                                // The third argument to AddDataInDictionaries is false when the
                                // character is to be destroyed after its move, and true otherwise.
                                if (s.Object.DestroyWhenFinishMove)
                                {
                                    TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, false);
                                }
                                else
                                {
                                    TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, true);
                                }
                                s.Object.StartCoroutine(s.Object.Move(Direction));
                            }
                            else
                            {
                                if (script != null)
                                {
                                    // A stunned enemy has its position recorded but does not move
                                    // this turn.
                                    if (script.Stun)
                                    {
                                        if (s.Object.DestroyWhenFinishMove)
                                        {
                                            TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, false);
                                        }
                                        else
                                        {
                                            TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, true);
                                        }
                                    }
                                    else
                                    {
                                        // Enemy keeps its own isMoving check; the move is started
                                        // through the Enemy script instead of the base Person.
                                        if (!script.isMoving)
                                        {
                                            script.isMoving = true;
                                            if (s.Object.DestroyWhenFinishMove)
                                            {
                                                TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, false);
                                            }
                                            else
                                            {
                                                TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, true);
                                            }
                                            script.StartCoroutine(script.Move(Direction));
                                        }
                                    }
                                    // This runs for every enemy reached here, stunned or not. It
                                    // clears the stun so it lasts one turn, resets the boost with
                                    // Boosts.SetCount, and calls StunAnim.
                                    script.Stun = false;
                                    Boosts.instance.isActivated = false;
                                    Boosts.instance.SetCount();
                                    script.StunAnim();
                                }
                                if (strongScript != null)
                                {
                                    // A stunned strong enemy is neither recorded nor moved this
                                    // turn.
                                    if (strongScript.Stun)
                                    {

                                    }
                                    else
                                    {
                                        // Same as for Enemy: the position is recorded, then the
                                        // move runs through the StrongEnemy script.
                                        if (!strongScript.isMoving)
                                        {
                                            strongScript.isMoving = true;
                                            if (s.Object.DestroyWhenFinishMove)
                                            {
                                                TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, false);
                                            }
                                            else
                                            {
                                                TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, true);
                                            }
                                            strongScript.StartCoroutine(strongScript.Move(Direction));
                                        }
                                    }
                                    // The same reset as for Enemy: the stun is cleared, the boost
                                    // is reset, and StunAnim is called.
                                    strongScript.Stun = false;
                                    Boosts.instance.isActivated = false;
                                    Boosts.instance.SetCount();
                                    strongScript.StunAnim();
                                }
                            }
                        }
                        else
                        {
                            // A busy character is recorded with false but is not moved.
                            TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, false);
                        }
                    }
                    else
                    {
                        TurnsChronicles.instance.AddDataInDictionaries(s.Object.Mark, new Vector2[] { s.Object.CurrentCoords, s.Object.CurrentCoordsInMatrix }, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Order is the pass number UpdateList computed for the current direction, and Object is the
    /// character moved in that pass.
    /// </summary>
    [System.Serializable]
    public struct TurnOrder
    {
        public int Order;
        public Person Object;
    }
}
