/*
 * Keeps a static registry of every enemy on the level and drives their turns. Each Enemy adds
 * itself to the registry in Awake. MovePerson and Invalidate then walk that registry and log each
 * enemy's position to TurnsChronicles, so that TerrainMatrix.PersonInit can later rebuild a
 * destroyed enemy by its Mark. MovePerson either moves all enemies at once or, when inOrder is
 * set, in the sequence from MoveOrderControl. Collisions decide the player's death, defeat windows
 * and the removal of picks and quest objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy : Person
{
    /// <summary>
    /// Set from outside. A stunned enemy skips exactly one MovePerson call, because the unordered
    /// branch clears the flag after every turn.
    /// </summary>
    public bool Stun;
    [SerializeField]
    private GameObject StunLayer;

    //Обьявление кортежа
    public static List<State> instances = new List<State>();
    /// <summary>
    /// One registry entry per enemy cell of the level. When the enemy object is destroyed, instance
    /// becomes null but Mark and Alive remain, which lets PersonInit find the entry by Mark and
    /// attach a newly created Enemy to it.
    /// </summary>
    public struct State
    {
        public Enemy instance;//враг в этом кортеже
        public string Mark;//его имя
        public bool Alive;//состояние
    }

    private void Awake()
    {
        // Registration stops once the registry holds as many entries as there are cells of type 3
        // in the level map. An Enemy created later by PersonInit's rewind path therefore adds no
        // duplicate entry and is attached to its old one instead. This relies on
        // TerrainMatrix.instance already being set, which holds because TerrainMatrix.Start
        // creates enemies only after assigning it.
        if (instances.Count != TerrainMatrix.instance.GetPositionFromLevelStruct(3).Length)
        {
            var NewEnemyState = new State();
            NewEnemyState.instance = this;
            NewEnemyState.Mark = "Enemy " + Count;//его имя
            NewEnemyState.Alive = true;//Устанавливаем жив или мертв
            instances.Add(NewEnemyState); //добавляем в кортеж
            // The field gets the same text as the entry, for example "Enemy 0" and then "Enemy 1".
            // Chronicle lookups by Mark depend on the two matching.
            Mark = "Enemy " + Count;
            Count++;//приращение чтобы другой Enemy не засчитался под номер 0
        }
    }

    /// <summary>
    /// i is cast to MoveDirection and passed to every Move coroutine. Each enemy that starts moving
    /// is logged to TurnsChronicles with its world and matrix coordinates before its move starts.
    /// </summary>
    public static void MovePerson(int i, bool inOrder = false)
    {
        if (instances != null)
        {
            if (!inOrder)
            {
                foreach (State instance in instances)
                {
                    if (instance.instance != null)
                    {
                        // A stunned enemy is logged but does not move this turn.
                        if (!instance.instance.Stun)
                        {
                            if (!instance.instance.isMoving)
                            {
                                instance.instance.isMoving = true;

                                TurnsChronicles.instance.AddDataInDictionaries(instance.instance.Mark, new Vector2[] { instance.instance.CurrentCoords, instance.instance.CurrentCoordsInMatrix }, instance.Alive);
                                instance.instance.StartCoroutine(instance.instance.Move((MoveDirection)i));
                            }
                        }
                        else
                        {
                            TurnsChronicles.instance.AddDataInDictionaries(instance.instance.Mark, new Vector2[] { instance.instance.CurrentCoords, instance.instance.CurrentCoordsInMatrix }, instance.Alive);
                        }

                        // After every enemy has been visited, the stun has been cleared. Boosts is
                        // deactivated and recounted, and StunAnim hides the stun layer because
                        // Stun is now false.
                        instance.instance.Stun = false;

                        Boosts.instance.isActivated = false;
                        Boosts.instance.SetCount();
                        instance.instance.StunAnim();
                    }
                    else
                    {
                        // A destroyed enemy is still logged, with Alive forced to false, so a
                        // rewind can tell it was gone at this turn.
                        TurnsChronicles.instance.AddDataInDictionaries(instance.instance.Mark, new Vector2[] { instance.instance.CurrentCoords, instance.instance.CurrentCoordsInMatrix }, false);
                    }
                }
            }
            //Если в очереди важен порядок перемещений
            else
            {

                //Находим размер нашей матрицы уровня в нужную сторону, которую будем перебирать  
                int UsedDimensionSize = 0;
                // LevelData is indexed [x, y]. Directions 0 and 1 walk order slots up to the
                // height (dimension 1), and directions 2 and 3 up to the width (dimension 0). Any
                // other value leaves the size at 0 and moves nobody.
                if (i == 1 || i == 0)
                {
                    UsedDimensionSize = TerrainMatrix.instance.LevelData.GetLength(1);
                }
                if (i == 3 || i == 2)
                {
                    UsedDimensionSize = TerrainMatrix.instance.LevelData.GetLength(0);
                }

                // Enemies start moving in increasing TurnOrder.Order. This branch does not read or
                // clear Stun and does not touch Boosts. It also skips enemies that have pending
                // Invoke calls.
                for (int j = 0; j < UsedDimensionSize; j++)
                {
                    foreach (MoveOrderControl.TurnOrder instanceTurn in MoveOrderControl.instance.ListOfOrder)
                    {
                        if (instanceTurn.Order == j)
                        {
                            foreach (State instance in instances)
                            {
                                if (instance.instance.Equals(instanceTurn.Object))
                                {
                                    if (instance.instance != null)
                                    {
                                        if (!instance.instance.isMoving && !instance.instance.IsInvoking())
                                        {
                                            instance.instance.isMoving = true;
                                            TurnsChronicles.instance.AddDataInDictionaries(instance.instance.Mark, new Vector2[] { instance.instance.CurrentCoords, instance.instance.CurrentCoordsInMatrix }, instance.Alive);
                                            instance.instance.StartCoroutine(instance.instance.Move((MoveDirection)i));
                                            Debug.Log("Move " + instance.instance.Mark);
                                        }
                                    }
                                    else
                                    {
                                        TurnsChronicles.instance.AddDataInDictionaries(instance.instance.Mark, new Vector2[] { instance.instance.CurrentCoords, instance.instance.CurrentCoordsInMatrix }, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes one chronicle entry per registered enemy without moving any of them. Destroyed ones
    /// are recorded as not alive.
    /// </summary>
    public static void Invalidate()
    {

        if (instances != null)
            foreach (State instance in instances)
            {
                if (instance.instance != null)
                {
                    TurnsChronicles.instance.AddDataInDictionaries(instance.instance.Mark, new Vector2[] { instance.instance.CurrentCoords, instance.instance.CurrentCoordsInMatrix }, instance.Alive);
                }
                else
                {
                    TurnsChronicles.instance.AddDataInDictionaries(instance.instance.Mark, new Vector2[] { instance.instance.CurrentCoords, instance.instance.CurrentCoordsInMatrix }, false);
                }
            }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Touching an Informator opens the Lose window on every level except global index 49.
        if (collision.gameObject.GetComponent<Informator>() != null)
            if (TerrainMatrix.instance.LevelStructFunction() != 49)
            {
                //Lose
                GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
            }

        // The enemy kills the player only when neither Player.isBerserk nor Player.SuperSkin is
        // set.
        if (Player.isBerserk == false && collision.gameObject.GetComponent<Player>() != null && !Player.SuperSkin)
        {
            Player playerInstance = collision.gameObject.GetComponent<Player>();
            playerInstance.DestroyWhenFinishMove = true;
            // A player caught mid-move has its target and current coordinates snapped to this
            // enemy's cell, so it finishes its move here and is destroyed then. A player standing
            // still is destroyed at once. Swiping is re-enabled in both cases.
            if (playerInstance.isMoving)
            {
                playerInstance.DestroyWhenFinishMove = true;
                playerInstance.NextPoint = CurrentCoords;
                playerInstance.NextPointInMatrix = CurrentCoordsInMatrix;
                playerInstance.CurrentCoords = CurrentCoords;
                playerInstance.CurrentCoordsInMatrix = CurrentCoordsInMatrix;
            }
            else
            {
                playerInstance.OverrideDestroy();
            }
            SwipeManager.SetMoveAvailable(true);
            FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
        }

        if (collision.gameObject.GetComponent<Pick>() != null)
        {
            collision.gameObject.GetComponent<Pick>().OverrideDestroy();
        }

        // A quest object that is not evidence loses the level with the alert sound. Evidence only
        // plays a warning. The object is destroyed either way.
        if (collision.gameObject.GetComponent<QuestObject>() != null)
        {
            if (!collision.gameObject.GetComponent<QuestObject>().isEvidence)
            {
                //Lose
                GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Alert);
            }
            else
            {
                FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.WarningSound);
            }
            collision.gameObject.GetComponent<QuestObject>().OverrideDestroy();
        }
    }

    /// <summary>
    /// Shows StunLayer exactly while Stun is true.
    /// </summary>
    public void StunAnim()
    {
        if (Stun == true)
        {
            StunLayer.SetActive(true);
        }
        else
        {
            StunLayer.SetActive(false);
        }
    }

    public override void OverrideDestroy()
    {
        base.OverrideDestroy();

    }
}
