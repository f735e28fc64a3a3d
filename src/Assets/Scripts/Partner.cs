/*
 * Keeps a static registry of Partner components, moves them as a group each turn and settles what
 * happens when a partner touches other objects. Awake registers partners under marks numbered from
 * the shared Person.Count. MovePerson records each one with TurnsChronicles and starts its Move
 * coroutine, either for all idle partners at once or slot by slot following MoveOrderControl. The
 * trigger handler turns contact into dialogs, wins, coin pickups, enemy removal or a lose window,
 * and OverrideDestroy has PartnerBoost recheck which partners remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class Partner : Person
{
    /// <summary>
    /// Shared by every Partner; entries are struct copies, so Alive stays as Awake set it unless an
    /// entry is replaced.
    /// </summary>
    public static List<State> instances = new List<State>();
    private static int DestroyedPartnersCount = 0;
    public struct State
    {
        public Partner instance;
        public string Mark;
        public bool Alive;
    }
    void Awake()
    {

        // Registration stops once the list holds as many entries as the terrain matrix reports
        // positions for code 2. Later Awake calls leave the partner out of the registry and its
        // Mark unset.
        if (instances.Count != TerrainMatrix.instance.GetPositionFromLevelStruct(2).Length)
        {
            State state = new State();
            state.instance = this;
            state.Mark = "Partner " + Person.Count;
            state.Alive = true;
            instances.Add(state);
            Mark = "Partner " + Person.Count;
            Person.Count+=1;
        }
    }

    /// <summary>
    /// Same sequencing as the informator move, but partners have no stun levels, so in the
    /// unordered case every idle registered partner moves. In the ordered case, an i of 0 or 1
    /// bounds the slots by the second dimension of LevelData, and 2 or 3 by the first.
    /// </summary>
    public static void MovePerson(int i, bool inOrder = false)
    {
        if (instances!=null)
        {
            if(!inOrder)
            {
                foreach (var item in instances)
                {
                    if (item.instance != null)
                    {
                        if (!item.instance.isMoving)
                        {
                            item.instance.isMoving = true;
                            TurnsChronicles.instance.AddDataInDictionaries(item.instance.Mark, new Vector2[] { item.instance.CurrentCoords, item.instance.CurrentCoordsInMatrix }, item.Alive);
                            item.instance.StartCoroutine(item.instance.Move((MoveDirection)i));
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
                var LengthNeed = 0;
                if (i == 0 || i == 1)
                    LengthNeed = TerrainMatrix.instance.LevelData.GetLength(1);
                if (i == 2 || i == 3)
                    LengthNeed = TerrainMatrix.instance.LevelData.GetLength(0);
                for (int j = 0; j < LengthNeed; j++)
                {
                    foreach (var order in MoveOrderControl.instance.ListOfOrder)
                    {
                        if (order.Order == j)
                        {
                            foreach (var item in instances)
                            {
                                if (item.instance.Equals(order.Object))
                                {
                                    if (item.instance != null)
                                    {
                                        // A partner that is moving or has a pending Invoke is
                                        // passed over for this slot and is not retried later in
                                        // the same call.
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
    /// Adds a history record for each registered partner at its current position without moving it.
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
    /// Touching an Informator plays a dialog or speech on level values 8, 25, 30 and 40 and opens
    /// the win window on any other level. The checks below are separate ifs, so a collider carrying
    /// several of these components triggers each matching branch.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Informator>() != null)
        {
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
            else
            {
                GameSystem.OpenWindow(GameSystem.WindowType.Win);
            }
        }

        // Unlike an informator, a partner is paid CharacterResources.CoinCost for each Pick it
        // collects.
        if (collision.gameObject.GetComponent<Pick>() != null)
        {
            collision.gameObject.GetComponent<Pick>().OverrideDestroy();
            GameSystem.AddMoneyInSession(CharacterResources.CoinCost);
            GameObject.FindObjectOfType<SoundConnector>().PlaySound(7);
        }
        if (collision.gameObject.GetComponent<Enemy>() != null)
        {
            // A moving enemy is not destroyed mid-move: it keeps DestroyWhenFinishMove and has its
            // NextPoint redirected to this partner's position, while an idle enemy is destroyed at
            // once. In both cases swiping is enabled again.
            var EnemyComponent = collision.gameObject.GetComponent<Enemy>();
            EnemyComponent.DestroyWhenFinishMove = true;
            if (EnemyComponent.isMoving)
            {
                EnemyComponent.DestroyWhenFinishMove = true;
                EnemyComponent.NextPoint = gameObject.transform.position;

            }
            else
            {
                EnemyComponent.OverrideDestroy();
            }
            SwipeManager.SetMoveAvailable(true);
            GameObject.FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
        }

        // A quest object is destroyed on contact; evidence is reported to EvidenceMode, and
        // anything else loses the round.
        if (collision.gameObject.GetComponent<QuestObject>() != null)
        {
            if(!collision.gameObject.GetComponent<QuestObject>().isEvidence)
            {
                GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                GameObject.FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Alert);
            }
            else
            {
                EvidenceMode.WasEvidenceCollected();
                GameObject.FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.WarningSound);
            }
            collision.gameObject.GetComponent<QuestObject>().OverrideDestroy();
        }
    }

    /// <summary>
    /// After the base cleanup, PartnerBoost is asked to recheck whether a partner is still alive.
    /// </summary>
    public override void OverrideDestroy()
    {
        base.OverrideDestroy();
        PartnerBoost.CheckForPartnerAlive();
    }
}
