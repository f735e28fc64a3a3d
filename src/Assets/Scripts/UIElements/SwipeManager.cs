/*
 * Turns pointer input on the field into moves. A drag picks one of four directions from the larger
 * of its horizontal and vertical offset since the press and hands it to MoveOrderControl. When a
 * boost is armed, a tap either destroys the tapped Terrain block or moves the player onto the
 * tapped Floor block next to them. Two flags gate drags: the static MoveAvailable, reopened by
 * SetMoveAvailable or once every person has stopped, and MoveAvailableUp, which allows one move
 * per press. ActivateDestroyByBoost and ActivateMoveByBoost arm or disarm the boosts, outlining
 * the blocks that can be targeted and returning them to Idle afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeManager : MonoBehaviour,IPointerDownHandler,IDragHandler, IPointerUpHandler
{
    /// <summary>
    /// Set in Awake to the most recently awakened component; the static boost methods reach the
    /// component through it.
    /// </summary>
    public static SwipeManager instance;

    /// <summary>
    /// Screen position where the current press began; OnDrag measures the swipe from it.
    /// </summary>
    private Vector2 StartPoint;

    public bool DestroyByBoost;
    public bool MoveByBoost;
    /// <summary>
    /// Remembered so ActivateDestroyByBoost(false) leaves this block out when it returns outlines
    /// to Idle.
    /// </summary>
    private GameObject LastDestroyedBlock;

    /// <summary>
    /// Static so other scripts can reopen input without a reference; SetMoveAvailable writes it,
    /// and OnDrag also sets it true once Person.AllPersonsNotMoving reports nobody moving.
    /// </summary>
    private static bool MoveAvailable = true;
    /// <summary>
    /// Cleared at the end of every OnDrag call and set again only in OnPointerUp, so one press
    /// produces at most one move however long the drag lasts.
    /// </summary>
    private bool MoveAvailableUp = true;

    void Awake()
    {
        instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartPoint = eventData.position;

        // Converts the press to world space and casts a zero-length ray, which returns the
        // collider lying under that point, if any.
        Vector2 mouseposition = Camera.main.ScreenToWorldPoint(eventData.position);
        RaycastHit2D screentouch = Physics2D.Raycast(mouseposition, Vector2.zero, 0);

        if (screentouch.collider != null)
        {
            if (DestroyByBoost)
            {
                // Only Terrain-layer blocks can be destroyed; a tap anywhere else leaves the boost
                // armed.
                if (screentouch.collider.gameObject.layer == LayerMask.NameToLayer("Terrain"))
                {
                    // The block is recorded under the current TurnCounter before it is changed.
                    TurnsChronicles.instance.SaveBlockState(screentouch.collider.gameObject, TurnsChronicles.TurnCounter);
                    // The block is hidden and its collider disabled rather than destroyed, so its
                    // GameObject remains referenced from the level matrix.
                    screentouch.collider.enabled = false;
                    screentouch.collider.gameObject.GetComponent<TerrainSpriteSetter>().GetRenderObject().enabled = false;
                    if (screentouch.collider.gameObject.GetComponent<TerrainSpriteSetter>().GetExplodeAnimator() != null)
                    {
                        screentouch.collider.gameObject.GetComponent<TerrainSpriteSetter>().GetExplodeAnimator().Play("Explsion");
                    }
                    if (screentouch.collider.gameObject.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator() != null)
                    {
                        screentouch.collider.gameObject.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator().Play("Idle");
                    }
                    FindObjectOfType<SoundConnector>().PlaySound(1);
                    LastDestroyedBlock = screentouch.collider.gameObject;
                    // Disarming returns the other outlines to Idle and reopens MoveAvailable;
                    // after that the boost count is refreshed and the level timer launched.
                    ActivateDestroyByBoost(false);
                    Boosts.instance.isActivated = false;
                    Boosts.instance.SetCount();
                    Boosts.instance.DeactivateAfterUse();
                    LevelTimer.Launch();
                }
            }
            if (MoveByBoost)
            {
                if (screentouch.collider.gameObject.layer == LayerMask.NameToLayer("Floor"))
                {
                    if (screentouch.collider)
                    {
                        TerrainMatrix.LevelDataBlock block = TerrainMatrix.instance.GetBlockInfoFromGameObject(screentouch.collider.gameObject);
                        // The tapped floor must pass the same neighbour test that
                        // ActivateMoveByBoost(true) used for outlining; other taps keep the boost
                        // armed.
                        if (TerrainMatrix.instance.GetPlayerNearBlock(block))
                        {
                            // Outlines are cleared before MovePerson, while the player is still in
                            // place, because the disarm pass picks cells with GetPlayerNearBlock.
                            ActivateMoveByBoost(false);
                            Boosts.instance.isActivated = false;
                            Boosts.instance.SetCount();
                            FindObjectOfType<SoundConnector>().PlaySound(4);
                            // The boost move counts as a turn, and afterwards every kind of object
                            // is invalidated, whereas a swipe invalidates only Pick,
                            // MovableTerrain and QuestObject.
                            TurnsChronicles.TurnCounter++;
                            Player.MovePerson(block.terrainPart.transform.position, block.Coordinates, true);
                            Enemy.Invalidate();
                            StrongEnemy.Invalidate();
                            Partner.Invalidate();
                            Informator.Invalidate();
                            Pick.Invalidate();
                            MovableTerrain.Invalidate();
                            QuestObject.Invalidate();
                            LevelTimer.Launch();
                            MoveByBoost = false;
                            Boosts.instance.DeactivateAfterUse();
                        }
                    }
                }
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MoveAvailableUp = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Movement reopens itself once all persons have stopped, even if nothing called
        // SetMoveAvailable.
        if (Person.AllPersonsNotMoving())
        {
            MoveAvailable = true;
        }

        if (MoveAvailable && MoveAvailableUp)
        {
            // A turn is counted and the sound played on every accepted drag, before the direction
            // is chosen.
            TurnsChronicles.TurnCounter++;
            FindObjectOfType<SoundConnector>().PlaySound(4);
            // The axis with the larger offset wins and a tie goes to vertical. Example: a start at
            // (100,100) and a position of (130,80) gives |30| > |-20|, so the move is Right. With
            // no offset at all, the tie and the failed y test give Down.
            if (Mathf.Abs(eventData.position.x - StartPoint.x) > Mathf.Abs(eventData.position.y - StartPoint.y))
            {
                if (eventData.position.x > StartPoint.x)
                {
                    // UpdateList gets the direction before MoveAllPersons runs, so the order is
                    // prepared for that direction first.
                    MoveOrderControl.instance.UpdateList(Person.MoveDirection.Right);
                    MoveOrderControl.instance.MoveAllPersons(Person.MoveDirection.Right);
                    Pick.Invalidate();
                    MovableTerrain.Invalidate();
                    QuestObject.Invalidate();
                }
                else
                {
                    MoveOrderControl.instance.UpdateList(Person.MoveDirection.Left);
                    MoveOrderControl.instance.MoveAllPersons(Person.MoveDirection.Left);
                    Pick.Invalidate();
                    MovableTerrain.Invalidate();
                    QuestObject.Invalidate();
                }
            }
            else
            {
                if (eventData.position.y > StartPoint.y)
                {
                    MoveOrderControl.instance.UpdateList(Person.MoveDirection.Up);
                    MoveOrderControl.instance.MoveAllPersons(Person.MoveDirection.Up);
                    Pick.Invalidate();
                    MovableTerrain.Invalidate();
                    QuestObject.Invalidate();
                }
                else
                {
                    MoveOrderControl.instance.UpdateList(Person.MoveDirection.Down);
                    MoveOrderControl.instance.MoveAllPersons(Person.MoveDirection.Down);
                    Pick.Invalidate();
                    MovableTerrain.Invalidate();
                    QuestObject.Invalidate();
                }
            }
        }

        // Runs even when no move was made, so a drag that began while input was blocked cannot
        // move until the pointer is lifted and pressed again.
        MoveAvailableUp = false;
    }

    /// <summary>
    /// Called from FieldBounds when an object leaves the field, and by both boost disarm paths.
    /// </summary>
    public static void SetMoveAvailable(bool var)
    {
        MoveAvailable = var;
    }

    /// <summary>
    /// Does nothing while no instance has awoken. Arming outlines every visible Terrain block that
    /// has an outline animator; disarming returns them to Idle, reopens movement, and then stores
    /// the flag.
    /// </summary>
    public static void ActivateDestroyByBoost(bool State)
    {
        if (instance != null)
        {
            if (State)
            {
                TerrainMatrix.LevelDataBlock block;
                TerrainMatrix.LevelDataBlock[,] matrix = TerrainMatrix.instance.LevelData;
                // GetLength(0) and GetLength(1) give the two extents of LevelData, and the nested
                // loops visit every block.
                int RowLength = matrix.GetLength(0);
                int ColumnCount = matrix.GetLength(1);

                for (int i = 0; i < RowLength; i++)
                {
                    for (int o = 0; o < ColumnCount; o++)
                    {
                        block = matrix[i, o];
                        if (block.terrainPart.layer.Equals(LayerMask.NameToLayer("Terrain")) && block.terrainPart.GetComponent<TerrainSpriteSetter>().GetRenderObject().enabled && block.terrainPart.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator() != null)
                        {
                            block.terrainPart.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator().Play("Outline");
                        }
                    }
                }
            }
            else
            {
                TerrainMatrix.LevelDataBlock block;
                TerrainMatrix.LevelDataBlock[,] matrix = TerrainMatrix.instance.LevelData;
                int RowLength = matrix.GetLength(0);
                int ColumnCount = matrix.GetLength(1);

                for (int i = 0; i < RowLength; i++)
                {
                    for (int o = 0; o < ColumnCount; o++)
                    {
                        block = matrix[i, o];
                        // LastDestroyedBlock is skipped here; on the tap path its render object is
                        // already disabled, so it would also fail the visibility check below.
                        if (block.terrainPart.layer.Equals(LayerMask.NameToLayer("Terrain")) && !block.terrainPart.Equals(instance.LastDestroyedBlock))
                        {
                            if (block.terrainPart.GetComponent<TerrainSpriteSetter>().GetRenderObject().enabled)
                            {
                                if (block.terrainPart.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator() != null)
                                {
                                    block.terrainPart.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator().Play("Idle");
                                }
                            }
                        }
                    }
                }

                // Disarming always reopens swiping, so a cancelled or used boost never leaves
                // input blocked.
                SetMoveAvailable(true);
            }
            instance.DestroyByBoost = State;
        }
    }

    /// <summary>
    /// Unlike ActivateDestroyByBoost, this reads instance without checking it, so it relies on
    /// Awake having run. Arming outlines the visible Floor neighbours of the player.
    /// </summary>
    public static void ActivateMoveByBoost(bool State)
    {
        if (State)
        {
            TerrainMatrix.LevelDataBlock block;
            TerrainMatrix.LevelDataBlock[,] matrix = TerrainMatrix.instance.LevelData;
            int RowLength = matrix.GetLength(0);
            int ColumnCount = matrix.GetLength(1);

            for (int i = 0; i < RowLength; i++)
            {
                for (int o = 0; o < ColumnCount; o++)
                {
                    block = matrix[i, o];
                    // Outlining uses the same neighbour test that OnPointerDown applies to a tap,
                    // so the outlined cells are among the ones a tap accepts.
                    if (TerrainMatrix.instance.GetPlayerNearBlock(block))
                    {
                        if (block.terrainPart.layer.Equals(LayerMask.NameToLayer("Floor")))
                        {
                            if (block.terrainPart.GetComponent<TerrainSpriteSetter>().GetRenderObject().enabled)
                            {
                                if (block.terrainPart.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator() != null)
                                {
                                    block.terrainPart.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator().Play("Outline");
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            TerrainMatrix.LevelDataBlock block;
            TerrainMatrix.LevelDataBlock[,] matrix = TerrainMatrix.instance.LevelData;
            int RowLength = matrix.GetLength(0);
            int ColumnCount = matrix.GetLength(1);

            for (int i = 0; i < RowLength; i++)
            {
                for (int o = 0; o < ColumnCount; o++)
                {
                    block = matrix[i, o];
                    // Resetting repeats the neighbour test used for arming, so it returns the same
                    // cells to Idle only if the player has not moved in between.
                    if (TerrainMatrix.instance.GetPlayerNearBlock(block))
                    {
                        if (block.terrainPart.layer.Equals(LayerMask.NameToLayer("Floor")))
                        {
                            if (block.terrainPart.GetComponent<TerrainSpriteSetter>().GetRenderObject().enabled)
                            {
                                if (block.terrainPart.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator() != null)
                                {
                                    block.terrainPart.GetComponent<TerrainSpriteSetter>().GetOutlineAnimator().Play("Idle");
                                }
                            }
                        }
                    }
                }
            }

            // Movement is reopened before the flag is stored, matching the destroy boost's disarm
            // order.
            SetMoveAvailable(true);
        }
        instance.MoveByBoost = State;
    }
}
