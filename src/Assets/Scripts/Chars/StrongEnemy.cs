/*
 * Moves strong enemies one step per swipe, handles what they do on contact, and records their
 * state in the turn history before each move. Instances register in a static list in Awake.
 * MovePerson walks that list either in list order or by each enemy's rank in MoveOrderControl, and
 * starts the Move coroutine after setting isMoving. A stun from Boosts skips one move and is then
 * cleared. On contact an enemy destroys the player, partners and enemies, or schedules their
 * destruction, and removes picks and quest objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrongEnemy : Person
{

    //--------------------------------------------------------------------------

    public static List<State> instances = new List<State>();
    public struct State { public StrongEnemy instance; public string Mark; public bool Alive; }


    //--------------------------------------------------------------------------


    public bool Stun = false;
    /// <summary>
    /// Overlay shown while the enemy is stunned; only StunAnim toggles it.
    /// </summary>
    [SerializeField] GameObject StunLayer;


    //--------------------------------------------------------------------------


    void Awake()
    {
        // Same capped registration as the other level objects: once the list holds as many entries
        // as the level reports positions for this type, further instances are neither registered
        // nor marked.
        if (instances.Count != TerrainMatrix.instance.GetPositionFromLevelStruct(4).Length)
        {
            State NewStateComponent = new State();
            NewStateComponent.instance = this;
            NewStateComponent.Mark = "StrongEnemy " + Count;
            NewStateComponent.Alive = true;

            instances.Add(NewStateComponent);

            Mark = "StrongEnemy " + Count;
            Count++;
        }
    }

//--------------------------------------------обновление состояния расстановки

    public static void MovePerson(int i, bool inOrder = false)
    {
        // i is cast to MoveDirection. inOrder switches from plain list order to movement by rank
        // via MoveOrderControl.
        if (instances != null)
        {
            if (!inOrder)
            {
                foreach (State element in instances)
                {
                    if (element.instance != null)
                    {
                        // A stunned enemy has its state recorded in place but does not move this
                        // turn.
                        if (!element.instance.Stun)
                        {
                            if (!element.instance.isMoving)
                            {
                                // isMoving is set before the coroutine starts, so another call
                                // during the same move does not start a second Move on this enemy.
                                element.instance.isMoving = true;
                                TurnsChronicles.instance.AddDataInDictionaries(element.instance.Mark, new Vector2[2]{element.instance.CurrentCoords,
                                element.instance.CurrentCoordsInMatrix}, element.Alive);
                                element.instance.StartCoroutine(element.instance.Move((MoveDirection)i));
                            }
                        }
                        else
                        {
                            TurnsChronicles.instance.AddDataInDictionaries(element.instance.Mark, new Vector2[2]{element.instance.CurrentCoords,
                      element.instance.CurrentCoordsInMatrix}, element.Alive);
                        }
                        // Each live enemy leaves this loop unstunned, with the boost deactivated,
                        // its count refreshed and the stun overlay hidden, so a stun set before
                        // this call lasts for this call only.
                        element.instance.Stun = false;
                        Boosts.instance.isActivated = false;
                        Boosts.instance.SetCount();
                        element.instance.StunAnim();
                    }
                    else
                    {
                        TurnsChronicles.instance.AddDataInDictionaries(element.instance.Mark, new Vector2[2]{element.instance.CurrentCoords,
                    element.instance.CurrentCoordsInMatrix}, false);
                    }
                }
            }
            else// имеет очередь
            {
                // Length is the number of order ranks to scan. Directions 0 and 1 use the second
                // dimension of LevelData, and 2 and 3 use the first; any other value leaves 0, and
                // nothing moves. For a 5x8 grid and i = 0, ranks 0 to 7 are scanned.
                int Length = 0;

                if (i == 1 || i == 0)
                    Length = TerrainMatrix.instance.LevelData.GetLength(1);
                if (i == 3 || i == 2)
                    Length = TerrainMatrix.instance.LevelData.GetLength(0);

                // For each rank, every TurnOrder entry with that rank is matched against the
                // registered enemies, so the enemies' coroutines start in ascending rank order.
                // This path neither checks nor clears Stun.
                for (int J = 0; J < Length; J++)
                    foreach (MoveOrderControl.TurnOrder Element in MoveOrderControl.instance.ListOfOrder)
                        if (Element.Order == J)
                            foreach (State _Element in instances)
                                if (_Element.instance.Equals(Element.Object))
                                {
                                    if (_Element.instance != null)
                                    {
                                        // IsInvoking also skips enemies that have any pending
                                        // Invoke call.
                                        if (!_Element.instance.isMoving && !_Element.instance.IsInvoking())
                                        {
                                            _Element.instance.isMoving = true;
                                            TurnsChronicles.instance.AddDataInDictionaries(_Element.instance.Mark, new Vector2[2]{_Element.instance.CurrentCoords,
                              _Element.instance.CurrentCoordsInMatrix}, _Element.Alive);
                                            _Element.instance.StartCoroutine(_Element.instance.Move((MoveDirection)i));
                                            Debug.Log("Move " + _Element.instance.Mark);
                                        }
                                    }
                                    else
                                    {
                                        TurnsChronicles.instance.AddDataInDictionaries(_Element.instance.Mark, new Vector2[2]{_Element.instance.CurrentCoords,
                    _Element.instance.CurrentCoordsInMatrix}, false);
                                    }
                                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Each check below is independent, so a collider carrying several of these components
        // triggers every matching reaction.
        if (collision.gameObject.GetComponent<Informator>() != null) { GameSystem.OpenWindow(GameSystem.WindowType.Lose); FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die); }

        // A player in berserk mode is not harmed. Partners and ordinary enemies below get no such
        // exemption.
        if (!Player.isBerserk && collision.gameObject.GetComponent<Player>() != null)
        {
            Player PlayerScr = collision.gameObject.GetComponent<Player>();
            // A moving player gets its target redirected to this enemy's position and is destroyed
            // when that move finishes; a standing player is destroyed at once. Swipes are
            // re-enabled in both cases.
            PlayerScr.DestroyWhenFinishMove = true;
            if (PlayerScr.isMoving)
            {
                PlayerScr.DestroyWhenFinishMove = true;
                PlayerScr.NextPoint = this.gameObject.transform.position;
            }
            else PlayerScr.OverrideDestroy();
            SwipeManager.SetMoveAvailable(true);
            FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
        }
        if (collision.gameObject.GetComponent<Partner>() != null)
        {
            Partner PlayerScr = collision.gameObject.GetComponent<Partner>();
            PlayerScr.DestroyWhenFinishMove = true;
            if (PlayerScr.isMoving)
            {
                PlayerScr.DestroyWhenFinishMove = true;
                PlayerScr.NextPoint = this.gameObject.transform.position;
            }
            else PlayerScr.OverrideDestroy();
            SwipeManager.SetMoveAvailable(true);
            FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
        }
        if (collision.gameObject.GetComponent<Enemy>() != null)
        {
            Enemy EnemyScr = collision.gameObject.GetComponent<Enemy>();
            EnemyScr.DestroyWhenFinishMove = true;
            if (EnemyScr.isMoving)
            {
                EnemyScr.DestroyWhenFinishMove = true;
                EnemyScr.NextPoint = this.gameObject.transform.position;
            }
            else EnemyScr.OverrideDestroy();
            SwipeManager.SetMoveAvailable(true);
            FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
        }

        if (collision.gameObject.GetComponent<Pick>() != null)
        {
            Pick PickScr = collision.gameObject.GetComponent<Pick>();
            PickScr.OverrideDestroy();
        }
        if (collision.gameObject.GetComponent<QuestObject>() != null)
        {
            QuestObject QuestScr = collision.gameObject.GetComponent<QuestObject>();
            QuestScr.OverrideDestroy();
            // Destroying a quest object that is not evidence loses the game and plays an alert;
            // destroying evidence only plays a warning sound.
            if (!QuestScr.GetComponent<QuestObject>().isEvidence) { GameSystem.OpenWindow(GameSystem.WindowType.Lose); FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Alert); }
            else { FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.WarningSound); }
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

    public void Lose()
    {
        GameSystem.OpenWindow(GameSystem.WindowType.Lose);
    }

    /// <summary>
    /// Syncs the overlay with Stun. MovePerson calls this after clearing Stun, which hides the
    /// overlay.
    /// </summary>
    public void StunAnim()
    {
        if (Stun) StunLayer.SetActive(true);
        else StunLayer.SetActive(false);
    }

    public override void OverrideDestroy()
    {
        base.OverrideDestroy();
    }

}
