/*
 * Keeps a static registry of the player characters in a Unity grid game and drives their moves as
 * a group, while each player also reacts to what it collides with. Registration happens in Awake,
 * and the two MovePerson overloads and Invalidate walk the registry. Each moving or recorded
 * player has its mark, current coordinates, matrix coordinates and alive flag passed to
 * TurnsChronicles before its move coroutine starts. Trigger contacts end the level, kill enemies
 * under the berserk or SuperSkin flags, collect coins and quest objects, and a destroyed player
 * opens the lose window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Player : Person
{
    /// <summary>
    /// Registry entry that pairs a player with the mark and alive flag passed to TurnsChronicles
    /// when moves are recorded.
    /// </summary>
    public struct State
    {
        public Player instance;
        public string Mark;
        public bool Alive;
    }
    /// <summary>
    /// Shared by every player, so the static move methods act on all registered players at once.
    /// </summary>
    public static List<State> instances = new List<State>();

    /// <summary>
    /// Static, so turning it on for one player covers all of them; nothing in this class clears it.
    /// </summary>
    public static bool isBerserk;
    /// <summary>
    /// One-shot protection: the next Enemy contact is destroyed and the flag is cleared.
    /// </summary>
    public static bool SuperSkin = false;

    private void Awake()
    {

        // Registers this player unless the list holds exactly one entry. The mark takes the
        // current Count, which is then incremented, so with Count at 0 the entry is marked "Player
        // 0" and the next registration gets "Player 1".
        if (instances.Count != 1)
        {
            State info = new State();
            info.instance = this;
            info.Mark = "Player " + Count;
            info.Alive = true;
            instances.Add(info);
            Mark = "Player " + Count;
            Count++;
        }
    }

    /// <summary>
    /// Starts a move in direction i for every registered player that is idle, meaning not already
    /// moving and with no pending Invoke.
    /// </summary>
    public static void MovePerson(int i, bool inOrder = false)
    {
        if (instances == null)
        {
            return;
        }
        if (inOrder == false)
        {
            for (int c = 0; c < instances.Count; c++)
            {
                if (instances[c].instance != null)
                {
                    // isMoving is set before the coroutine starts, so a second call during the
                    // move skips this player.
                    if (instances[c].instance.isMoving == false && instances[c].instance.IsInvoking() == false)
                    {
                        instances[c].instance.isMoving = true;
                        TurnsChronicles.instance.AddDataInDictionaries(instances[c].instance.Mark, new Vector2[] { instances[c].instance.CurrentCoords, instances[c].instance.CurrentCoordsInMatrix }, instances[c].Alive);
                        instances[c].instance.StartCoroutine(instances[c].instance.Move((MoveDirection)i));
                    }
                }
                else
                {
                    TurnsChronicles.instance.AddDataInDictionaries(instances[c].instance.Mark, new Vector2[] { instances[c].instance.CurrentCoords, instances[c].instance.CurrentCoordsInMatrix }, false);
                }
            }
        }
        else
        {
            // Ordered mode visits move-order slots from 0 up to one dimension of LevelData.
            // Directions 0 and 1 use GetLength(1) and directions 2 and 3 use GetLength(0); any
            // other i leaves start at 0, so nothing moves.
            int start = 0;
            if (i == 1 || i == 0)
            {
                start = TerrainMatrix.instance.LevelData.GetLength(1);
            }
            if (i == 3 || i == 2)
            {
                start = TerrainMatrix.instance.LevelData.GetLength(0);
            }
            // Example: with LevelData 5 by 7 and i equal to 2, start is 5, so players whose
            // ListOfOrder entry has Order 0 to 4 move in that order. An entry with Order 5 or more
            // is never reached.
            for (int j = 0; j < start; j++)
            {
                foreach (var v in MoveOrderControl.instance.ListOfOrder)
                {
                    if (v.Order == j)
                    {
                        foreach (var p in instances)
                        {
                            // Matches the order entry's object against each registered player; a
                            // player with no entry in ListOfOrder does not move in ordered mode.
                            if (p.instance.Equals(v.Object))
                            {
                                if (p.instance != null)
                                {
                                    if (p.instance.isMoving == false && p.instance.IsInvoking() == false)
                                    {
                                        p.instance.isMoving = true;
                                        TurnsChronicles.instance.AddDataInDictionaries(p.instance.Mark, new Vector2[] { p.instance.CurrentCoords, p.instance.CurrentCoordsInMatrix }, p.Alive);
                                        p.instance.StartCoroutine(p.instance.Move((MoveDirection)i));
                                        Debug.Log("Move " + p.instance.Mark);
                                    }
                                }
                                else
                                {
                                    TurnsChronicles.instance.AddDataInDictionaries(p.instance.Mark, new Vector2[] { p.instance.CurrentCoords, p.instance.CurrentCoordsInMatrix }, false);
                                }
                            }

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves every idle player toward a fixed point, passing fromBoost on to MoveToCoord. Unlike
    /// the direction overload, it does not check IsInvoking.
    /// </summary>
    public static void MovePerson(Vector2 Point, Vector2 PointInMatrix, bool fromBoost = false)
    {
        if (instances == null)
        {
            return;
        }
        for (int i = 0; i < instances.Count; i++)
        {
            if (instances[i].instance != null)
            {
                if (instances[i].instance.isMoving == false)
                {
                    instances[i].instance.isMoving = true;
                    TurnsChronicles.instance.AddDataInDictionaries(instances[i].instance.Mark, new Vector2[] { instances[i].instance.CurrentCoords, instances[i].instance.CurrentCoordsInMatrix }, instances[i].Alive);
                    instances[i].instance.StartCoroutine(instances[i].instance.MoveToCoord(Point, PointInMatrix, fromBoost));
                }
            }
            else
            {
                TurnsChronicles.instance.AddDataInDictionaries(instances[i].instance.Mark, new Vector2[] { instances[i].instance.CurrentCoords, instances[i].instance.CurrentCoordsInMatrix }, false);
            }
        }
    }
    /// <summary>
    /// Records every player's current position and alive flag in TurnsChronicles without starting
    /// any move.
    /// </summary>
    public static void Invalidate()
    {
        if (instances == null)
        {
            return;
        }
        for (int i = 0; i < instances.Count; i++)
        {
            if (instances[i].instance != null)
            {
                TurnsChronicles.instance.AddDataInDictionaries(instances[i].instance.Mark, new Vector2[] { instances[i].instance.CurrentCoords, instances[i].instance.CurrentCoordsInMatrix }, instances[i].Alive);
            }
            else
            {
                TurnsChronicles.instance.AddDataInDictionaries(instances[i].instance.Mark, new Vector2[] { instances[i].instance.CurrentCoords, instances[i].instance.CurrentCoordsInMatrix }, false);
            }
        }
    }

    /// <summary>
    /// The component checks below are independent ifs, so one collider carrying several of these
    /// components triggers each matching block.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Informator>() != null)
        {
            // The value returned by LevelStructFunction selects the response to an Informator. The
            // values 8, 25, 30 and 40 start a speech or dialog, 50 runs the final sequence, and
            // any other value opens the win window at once.
            if (GameSystem.instance.LevelStructFunction() == 8)
            {
                SpeechControl.CallDialog(0, 8, true);
            }
            else if (GameSystem.instance.LevelStructFunction() == 25)
            {
                SpeechControl.CallDialog(0, 25, true);
            }
            else if (GameSystem.instance.LevelStructFunction() == 30)
            {
                SpeechControl.CallSpeach(302, true);
            }
            else if (GameSystem.instance.LevelStructFunction() == 40)
            {
                SpeechControl.CallDialog(0, 40, true);
            }
            else if (GameSystem.instance.LevelStructFunction() == 50)
            {
                // The player's own coroutines stop first, so a move in progress cannot carry it on
                // after the final contact.
                StopAllCoroutines();
                Debug.Log("Final");
                Informator finalInf = collision.gameObject.GetComponent<Informator>();
                finalInf.DestroyWhenFinishMove = true;
                // An Informator that is still moving is pinned to the player's cell and flagged to
                // be destroyed when its move ends; an idle one is destroyed immediately.
                if (finalInf.isMoving == true)
                {
                    finalInf.DestroyWhenFinishMove = true;
                    finalInf.NextPoint = CurrentCoords;
                    finalInf.NextPointInMatrix = CurrentCoordsInMatrix;
                    finalInf.CurrentCoords = CurrentCoords;
                    finalInf.CurrentCoordsInMatrix = CurrentCoordsInMatrix;
                }
                else
                {
                    finalInf.OverrideDestroy();
                }
                // Swipe input is enabled again here because the collision ends the exchange before
                // a normal move finishes.
                SwipeManager.SetMoveAvailable(true);
                FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
                GameSystem.OpenWindow(GameSystem.WindowType.Win);
            }
            else
            {
                GameSystem.OpenWindow(GameSystem.WindowType.Win);
            }
        }

        // In berserk mode, touching an Enemy or a StrongEnemy destroys it with the same
        // pin-or-destroy pattern used for the final Informator.
        if (isBerserk)
        {
            if (collision.gameObject.GetComponent<Enemy>() != null)
            {
                Enemy enemy = collision.gameObject.GetComponent<Enemy>();
                enemy.DestroyWhenFinishMove = true;
                if (enemy.isMoving == true)
                {
                    enemy.DestroyWhenFinishMove = true;
                    enemy.NextPoint = CurrentCoords;
                    enemy.NextPointInMatrix = CurrentCoordsInMatrix;
                    enemy.CurrentCoords = CurrentCoords;
                    enemy.CurrentCoordsInMatrix = CurrentCoordsInMatrix;
                }
                else
                {
                    enemy.OverrideDestroy();
                }
                SwipeManager.SetMoveAvailable(true);
                FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
            }
            if (collision.gameObject.GetComponent<StrongEnemy>() != null)
            {
                StrongEnemy enemy = collision.gameObject.GetComponent<StrongEnemy>();
                enemy.DestroyWhenFinishMove = true;
                if (enemy.isMoving == true)
                {
                    enemy.DestroyWhenFinishMove = true;
                    enemy.NextPoint = CurrentCoords;
                    enemy.NextPointInMatrix = CurrentCoordsInMatrix;
                    enemy.CurrentCoords = CurrentCoords;
                    enemy.CurrentCoordsInMatrix = CurrentCoordsInMatrix;
                }
                else
                {
                    enemy.OverrideDestroy();
                }
                SwipeManager.SetMoveAvailable(true);
                FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
            }
        }

        // This runs even when berserk already handled the same Enemy, so such a contact still uses
        // up SuperSkin.
        if (collision.gameObject.GetComponent<Enemy>() != null && SuperSkin == true)
        {
            Enemy enemy = collision.gameObject.GetComponent<Enemy>();
            enemy.DestroyWhenFinishMove = true;
            if (enemy.isMoving == true)
            {
                enemy.DestroyWhenFinishMove = true;
                enemy.NextPoint = CurrentCoords;
                enemy.NextPointInMatrix = CurrentCoordsInMatrix;
                enemy.CurrentCoords = CurrentCoords;
                enemy.CurrentCoordsInMatrix = CurrentCoordsInMatrix;
            }
            else
            {
                enemy.OverrideDestroy();
            }
            SwipeManager.SetMoveAvailable(true);
            SuperSkin = false;
            FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
        }

        // A Pick is removed and adds CharacterResources.CoinCost to the money for the session.
        if (collision.gameObject.GetComponent<Pick>() != null)
        {
            collision.gameObject.GetComponent<Pick>().OverrideDestroy();
            GameSystem.AddMoneyInSession(CharacterResources.CoinCost);
            FindObjectOfType<SoundConnector>().PlaySound(7);
        }

        // A QuestObject that is not evidence turns on berserk for every player and changes this
        // player's sprite. An evidence object is reported to EvidenceMode instead. It is destroyed
        // in both cases.
        if (collision.gameObject.GetComponent<QuestObject>() != null)
        {
            if (collision.gameObject.GetComponent<QuestObject>().isEvidence == false)
            {
                isBerserk = true;
                GetComponent<PersonsSpriteSetter>().TurnToHULK();
                FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Alert);
            }
            else
            {
                EvidenceMode.WasEvidenceCollected();
                FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.WarningSound);
            }
            collision.gameObject.GetComponent<QuestObject>().OverrideDestroy();
        }
    }

    /// <summary>
    /// Destroying a player always ends the session as a loss, after the base Person cleanup has
    /// run.
    /// </summary>
    public override void OverrideDestroy()
    {
        base.OverrideDestroy();
        Lose();
    }

    public void Lose()
    {
        GameSystem.OpenWindow(GameSystem.WindowType.Lose);
    }
}
