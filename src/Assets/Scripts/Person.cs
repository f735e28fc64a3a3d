/*
 * Moves a character cell by cell on a grid. A swipe direction becomes a stop point: a ray is cast
 * from the sprite's edge, its hits are filtered by pairs of layers, and the first hit left is
 * mapped to the matrix cell just short of it. A coroutine then lerps the transform to that point.
 * Move, MoveBack and MoveToCoord share the time, isMoving and coordinate fields and the same
 * arrival step. That step snaps the position, updates the matrix cell, resets the animator and,
 * once no registered mover is still moving, re-enables swiping through SwipeManager.
 * OverrideDestroy starts a fade-and-destroy sequence, and PredictDestroy undoes it, so a move
 * recorded in TurnsChronicles can revive a character that is fading out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each instance keeps a local-space position and a matrix cell, and the move coroutines update
/// both together on arrival. The virtual animation and destroy hooks can be overridden without
/// touching that logic.
/// </summary>
public class Person : MonoBehaviour
{
    /// <summary>
    /// Drives the move and die animations through bool and trigger parameters; every animator call
    /// in the class is skipped when this is unassigned.
    /// </summary>
    [SerializeField]
    private Animator PivotAnimator;

    /// <summary>
    /// Awake replaces this with the first SpriteRenderer found on this object or its children, so
    /// the Inspector value is overwritten; it is the renderer whose alpha is faded and restored.
    /// </summary>
    [SerializeField]
    private SpriteRenderer ChracterSprite;
    
    public enum Characters
    {
        Primary = 1,
        Partner = 2,
        Enemy1 = 3,
        Enemy2 = 4,
    };

    public enum MoveDirection
    {
        Up,
        Down,
        Left,
        Right
    };

    /// <summary>
    /// Local-space origin of the current lerp. It changes only on arrival or through
    /// SetStartPosition, so a move always interpolates from where the last one ended.
    /// </summary>
    public Vector2 CurrentCoords;
    /// <summary>
    /// Target of Move. It starts 1000 units away in the move direction, or at the enemy end cell,
    /// and is replaced by a cell position when the ray yields a stop cell.
    /// </summary>
    public Vector2 NextPoint;

    /// <summary>
    /// MoveBack and MoveToCoord take their animation direction from the difference between this
    /// cell and their target cell.
    /// </summary>
    public Vector2 CurrentCoordsInMatrix;
    /// <summary>
    /// Destination cell of the running move. GetBlockPosInMatrix returns it when another mover's
    /// ray hits this character, so that mover stops behind where this one will end up, not where it
    /// stands now.
    /// </summary>
    public Vector2 NextPointInMatrix;

    /// <summary>
    /// Set at the start of Move. On arrival it is passed to the Informator checks, while the
    /// MovableTerrain checks use the first Player's value instead.
    /// </summary>
    public MoveDirection LastMoveDirection;

    public bool collide;
    /// <summary>
    /// AllPersonsNotMoving reads this across all registries, and each move loop advances the lerp
    /// only while it is true. Move never sets it to true, whereas MoveBack and MoveToCoord do.
    /// </summary>
    public bool isMoving;

    /// <summary>
    /// While true, Move does nothing, and a Move already running calls OverrideDestroy when it
    /// arrives; PredictDestroy clears it.
    /// </summary>
    public bool DestroyWhenFinishMove = false;

    /// <summary>
    /// Speed is roughly in units per second: each step adds Delay / distance * Speed to the lerp
    /// fraction.
    /// </summary>
    [Space(7)]
    public float Speed = 5f;
    /// <summary>
    /// Seconds between loop steps. The fraction grows as if exactly Delay passed, but a coroutine
    /// resumes at most once per frame. At 60 fps a step really takes about 0.0167 s, so motion runs
    /// at about 60% of Speed.
    /// </summary>
    public float Delay = 0.01f;
    /// <summary>
    /// Extra gap past the sprite's half-size, so the ray starts just beyond the sprite's edge
    /// rather than on it.
    /// </summary>
    public float padding = 0.0001f;

    /// <summary>
    /// Seconds Death waits before destroying the object. With DeathVisual fading at 0.7 per second,
    /// the default of 1 s leaves alpha at about 0.3 when the object is destroyed.
    /// </summary>
    public float TimeBeforeDie = 1f;

    /// <summary>
    /// Set on arrival when an Enemy or StrongEnemy stands on the cell from GetEndPointForEnemies,
    /// and cleared on any other arrival; while it is true, Move does nothing.
    /// </summary>
    public bool exitStun = false;

    /// <summary>
    /// Lerp fraction shared by all three move coroutines and reset to 0 on arrival; two of them
    /// running at once on this object would both add to it.
    /// </summary>
    private float time = 0f;

    /// <summary>
    /// Set when MoveBack or MoveToCoord starts while the die animation is playing; DeathVisual
    /// polls it to stop fading and restore full alpha.
    /// </summary>
    private bool recoverPerson = false;

    /// <summary>
    /// Key passed to TurnsChronicles to fetch this character's last recorded position and cell.
    /// </summary>
    public string Mark;

    public static int Count = 0;

    /// <summary>
    /// Takes the scene placement as the first lerp origin, before any move can start.
    /// </summary>
    private void Awake()
    {
        CurrentCoords = transform.localPosition;
        AwakeAnimation();
        ChracterSprite = GetComponentInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// Calls PredictDestroy so the character starts with its collider on, no death coroutine
    /// running, the animator in its default state and full alpha.
    /// </summary>
    private void Start()
    {
        PredictDestroy();
    }

    /// <summary>
    /// Runs one swipe: it works out the stop point, blocks input, then steps the lerp every Delay
    /// seconds until the transform reaches the target. The loop has no break; arrival ends it
    /// through StopAllCoroutines, which takes effect at the next yield, so the rest of the arrival
    /// block still runs.
    /// </summary>
    public IEnumerator Move(MoveDirection dir)
    {
        // A pending destroy, or an enemy already on its end cell, skips the whole move and only
        // clears isMoving at the end.
        if (!DestroyWhenFinishMove) { if (!exitStun) { 
            LastMoveDirection = dir;
            StartMoving(dir);
            Vector2 direction = Vector2.up;
            Vector2 position = transform.position;
            // The ray starts half the sprite's height or width, plus padding, beyond the center on
            // the side being moved toward.
            switch (dir)
            {
                case MoveDirection.Up:
                    direction = Vector2.up;
                    position = new Vector2(transform.position.x, transform.position.y + (GetComponent<SpriteRenderer>().bounds.size.y / 2) + padding);
                    NextPoint = CurrentCoords + (Vector2.up * 1000);
                    break;
                case MoveDirection.Down:
                    direction = Vector2.down;
                    position = new Vector2(transform.position.x, transform.position.y - (GetComponent<SpriteRenderer>().bounds.size.y / 2) - padding);
                    NextPoint = CurrentCoords + (Vector2.down * 1000);
                    break;
                case MoveDirection.Left:
                    direction = Vector2.left;
                    position = new Vector2(transform.position.x - (GetComponent<SpriteRenderer>().bounds.size.x / 2) - padding, transform.position.y);
                    NextPoint = CurrentCoords + (Vector2.left * 1000);
                    break;
                case MoveDirection.Right:
                    direction = Vector2.right;
                    position = new Vector2(transform.position.x + (GetComponent<SpriteRenderer>().bounds.size.x / 2) + padding, transform.position.y);
                    NextPoint = CurrentCoords + (Vector2.right * 1000);
                    break;
            }

            // Enemies default to the border cell from GetEndPointForEnemies instead of a far
            // point, so with nothing in the way they go there and then get exitStun. The scan runs
            // once for each entry read.
            if (GetComponent<Enemy>() != null || GetComponent<StrongEnemy>() != null)
            {
                NextPointInMatrix = GetEndPointForEnemies()[1];
                NextPoint = GetEndPointForEnemies()[0];
            }

            RaycastHit2D[] hits = Physics2D.RaycastAll(position, direction * 100f, 1000f);
            // A copy is filtered in place while the original array is walked by index, so removals
            // do not shift the loop.
            List<RaycastHit2D> HitsList = new List<RaycastHit2D>();
            for (int id = 0; id < hits.Length; id++) HitsList.Add(hits[id]);
            int FirstBlockLength = SpecilalInteractRules(HitsList, hits);
            // SpecilalInteractRules returns only 0 or 1, so this reads HitsList[0], the first hit
            // left after filtering. That can be a kept non-blocking object lying ahead of the
            // blocker.
            if (FirstBlockLength - 1 >= 0 && HitsList.Count > 0)
            {
                if (HitsList[FirstBlockLength - 1].collider != null)
                {
                    NextPointInMatrix = GetBlockPosInMatrix(HitsList[FirstBlockLength - 1].collider.gameObject);
                    // Steps back FirstBlockLength cells from the hit object's cell, against the
                    // move. Moving Up from a hit at (4,6) gives (4,5); moving Right from a hit at
                    // (7,2) gives (6,2).
                    switch (dir)
                    {
                        case MoveDirection.Up:
                            NextPointInMatrix = new Vector2(NextPointInMatrix.x, NextPointInMatrix.y - FirstBlockLength);
                            break;
                        case MoveDirection.Down:
                            NextPointInMatrix = new Vector2(NextPointInMatrix.x, NextPointInMatrix.y + FirstBlockLength);
                            break;
                        case MoveDirection.Left:
                            NextPointInMatrix = new Vector2(NextPointInMatrix.x + FirstBlockLength, NextPointInMatrix.y);
                            break;
                        case MoveDirection.Right:
                            NextPointInMatrix = new Vector2(NextPointInMatrix.x - FirstBlockLength, NextPointInMatrix.y);
                            break;
                    }

                    // Converts the cell back into a local position; an out-of-range cell yields
                    // Vector2.zero.
                    NextPoint = GetBlockPosInSpace(NextPointInMatrix);
                }
            }
                HitsList.Clear();
            HitsList = null;
            // Swiping stays disabled until an arrival finds that no mover is still moving.
            SwipeManager.SetMoveAvailable(false);
            while (true)
            {
                if (isMoving)
                {
                    // With a distance of 2, Delay 0.01 and Speed 5, each step adds 0.025, so the
                    // move takes about 40 steps. A zero distance makes the step infinite, and Lerp
                    // clamps it to 1, so arrival comes on the first pass.
                    time += (Delay / Vector2.Distance(NextPoint, CurrentCoords)) * Speed;
                    // Vector2.Lerp clamps the fraction to 1, so once time passes 1 the position
                    // equals NextPoint exactly, which lets the exact float comparisons below
                    // succeed.
                    transform.localPosition = Vector2.Lerp(CurrentCoords, NextPoint, time);
                }

                if (transform.localPosition.x == NextPoint.x)
                {
                    if (transform.localPosition.y == NextPoint.y)
                    {
                        // Stops this coroutine and every other coroutine on this component,
                        // including a running Death or DeathVisual.
                        StopAllCoroutines();
                        transform.position = NextPoint;

                        // Read back from localPosition, so the next lerp starts from the snapped
                        // position.
                        CurrentCoords = transform.localPosition;
                        CurrentCoordsInMatrix = NextPointInMatrix;

                        NextPoint = new Vector2(0, 0);
                        isMoving = false;
                        time = 0;

                        EndMoving(dir);

                        // Arrival on the enemy end cell sets exitStun, which turns later Move
                        // calls into no-ops.
                        if (GetComponent<Enemy>() != null || GetComponent<StrongEnemy>() != null)
                        {
                            if (CurrentCoordsInMatrix.Equals(GetEndPointForEnemies()[1])) exitStun = true;
                            else exitStun = false;
                        }

                        // Runs only when no registered mover still has isMoving set, which
                        // normally means this one arrived last. Input then returns, and the
                        // proximity checks and sorting see the settled board.
                        if (AllPersonsNotMoving())
                        {
                            SwipeManager.SetMoveAvailable(true);
                            // MovableTerrain checks use the direction of the first Player in its
                            // registry, not this mover's direction.
                            foreach (MovableTerrain.State instance in MovableTerrain.instances) { instance.instance.CheckForNearPlayer(instance.instance, Player.instances[0].instance.LastMoveDirection); }
                            foreach (Informator.State instance in Informator.instances) { instance.instance.CheckForNearSomebody(this, LastMoveDirection); }
                            TerrainMatrix.instance.SetNewSortingOrder();
                        }

                        // Runs after StopAllCoroutines, so the Death coroutine it starts is not
                        // cancelled by that call.
                        if (DestroyWhenFinishMove)
                            OverrideDestroy();
                    }
                }
                yield return new WaitForSeconds(Delay);
            }
        }}
        // Reached only when the move was skipped, since the loop above never breaks.
        isMoving = false;
    }

    /// <summary>
    /// Returns the character to the position and cell TurnsChronicles recorded under Mark. It uses
    /// the same step-and-arrive loop as Move but no raycast. Entry 0 is the position lerped to and
    /// entry 1 the matrix cell.
    /// </summary>
    public IEnumerator MoveBack()
    {
        Vector2 Point = TurnsChronicles.instance.GetLastMoveFromDictionaries(Mark)[0];
        Vector2 PointInMatrix = TurnsChronicles.instance.GetLastMoveFromDictionaries(Mark)[1];
        // The cell difference is clamped to length 1 to pick a direction. From (5,2) to (2,2)
        // gives (-3,0), clamped to (-1,0), so Left; a diagonal or zero difference matches no case
        // and leaves Down.
        Vector2 Result = (PointInMatrix - CurrentCoordsInMatrix);
        Result = Vector2.ClampMagnitude(Result, 1);
        MoveDirection dir = MoveDirection.Down;
        if (Result.Equals(Vector2.left)) dir = MoveDirection.Left;
        else if (Result.Equals(Vector2.right)) dir = MoveDirection.Right;
        else if (Result.Equals(Vector2.down)) dir = MoveDirection.Down;
        else if (Result.Equals(Vector2.up)) dir = MoveDirection.Up;
        StartMoving(dir);
        // If the die animation is playing, the animator is sent back and recoverPerson is set,
        // which makes DeathVisual stop fading and restore full alpha.
        if (PivotAnimator != null) { if (PivotAnimator.GetCurrentAnimatorStateInfo(0).IsName("PersonDieAnimation")) { PivotAnimator.SetTrigger("DieToDefault"); recoverPerson = true; } }
        // Unlike Move, this sets isMoving itself, so the lerp advances from the first step.
        isMoving = true;
        while (true)
        {
            if (isMoving)
            {
                time += (Delay / Vector2.Distance(Point, CurrentCoords)) * Speed;
                transform.localPosition = Vector2.Lerp(CurrentCoords, Point, time);
            }

            if (transform.localPosition.x == Point.x)
            {
                if (transform.localPosition.y == Point.y)
                {
                    StopAllCoroutines();
                    transform.position = Point;

                    CurrentCoords = transform.localPosition;
                    CurrentCoordsInMatrix = PointInMatrix;

                    NextPoint = new Vector2(0, 0);
                    isMoving = false;
                    time = 0;

                    EndMoving(dir);
                    if (GetComponent<Enemy>() != null || GetComponent<StrongEnemy>() != null)
                    {
                        if (CurrentCoordsInMatrix.Equals(GetEndPointForEnemies()[1])) exitStun = true;
                        else exitStun = false;
                    }

                    if (AllPersonsNotMoving())
                    {
                        SwipeManager.SetMoveAvailable(true);
                        TerrainMatrix.instance.SetNewSortingOrder();
                        print("End Move Reinstantiate");
                        // Runs only when nothing is still moving. It clears a pending destroy,
                        // re-enables the collider and resets the animator, which completes a
                        // revival begun above.
                        PredictDestroy();
                    }
                }
            }
                
            yield return new WaitForSeconds(Delay);
        }
    }

    /// <summary>
    /// Moves to a given position and cell with the same direction choice, revival and arrival steps
    /// as MoveBack. On arrival PointInMatrix becomes the current cell without being checked against
    /// Point.
    /// </summary>
    public IEnumerator MoveToCoord(Vector2 Point, Vector2 PointInMatrix, bool fromBoost = false)
    {
        isMoving = true;
        Vector2 Result = (PointInMatrix - CurrentCoordsInMatrix);
        Result = Vector2.ClampMagnitude(Result, 1);
        MoveDirection dir = MoveDirection.Down;
        if (Result.Equals(Vector2.left)) dir = MoveDirection.Left;
        else if (Result.Equals(Vector2.right)) dir = MoveDirection.Right;
        else if (Result.Equals(Vector2.down)) dir = MoveDirection.Down;
        else if (Result.Equals(Vector2.up)) dir = MoveDirection.Up;
        StartMoving(dir);
        if (PivotAnimator != null) { if (PivotAnimator.GetCurrentAnimatorStateInfo(0).IsName("PersonDieAnimation")) { PivotAnimator.SetTrigger("DieToDefault"); recoverPerson = true; } }
        isMoving = true;
        while (true)
        {
            if (isMoving)
            {
                time += (Delay / Vector2.Distance(Point, CurrentCoords)) * Speed;
                transform.localPosition = Vector2.Lerp(CurrentCoords, Point, time);
            }
            if (transform.localPosition.x == Point.x)
            {
                if (transform.localPosition.y == Point.y)
                {
                    StopAllCoroutines();
                    transform.position = Point;

                    CurrentCoords = transform.localPosition;
                    CurrentCoordsInMatrix = PointInMatrix;

                    NextPoint = new Vector2(0, 0);
                    isMoving = false;
                    time = 0;

                    EndMoving(dir);

                    if (GetComponent<Enemy>() != null || GetComponent<StrongEnemy>() != null)
                    {
                        if (CurrentCoordsInMatrix.Equals(GetEndPointForEnemies()[1])) exitStun = true;
                        else exitStun = false;
                    }

                    if (AllPersonsNotMoving())
                    {
                        // PredictDestroy runs here before input is re-enabled, the reverse of the
                        // order in MoveBack.
                        PredictDestroy();

                        SwipeManager.SetMoveAvailable(true);
                        TerrainMatrix.instance.SetNewSortingOrder();
                    }
                }
            }

            yield return new WaitForSeconds(Delay);
        }
    }

    /// <summary>
    /// Scans the border of LevelData for cells whose index is 8 or 0, returning the terrainPart
    /// world position as entry 0 and the Coordinates as entry 1. Each match overwrites the last:
    /// first and last rows are scanned by column first, then first and last columns by row, so a
    /// column match beats a row match. With no match, both entries stay zero.
    /// </summary>
    Vector2[] GetEndPointForEnemies()
    {
        Vector2[] result = new Vector2[2];
        int row = TerrainMatrix.instance.LevelData.GetLength(0), col = TerrainMatrix.instance.LevelData.GetLength(1);
        for (int i = 0; i < col; i++)
        {
            if (TerrainMatrix.instance.LevelData[row - 1, i].index == 8 || TerrainMatrix.instance.LevelData[row - 1, i].index == 0)
            {
                result[0] = TerrainMatrix.instance.LevelData[row - 1, i].terrainPart.transform.position;
                result[1] = TerrainMatrix.instance.LevelData[row - 1, i].Coordinates;
            }
            if (TerrainMatrix.instance.LevelData[0, i].index == 8 || TerrainMatrix.instance.LevelData[0, i].index == 0) { 
                result[0] = TerrainMatrix.instance.LevelData[0, i].terrainPart.transform.position; result[1] = TerrainMatrix.instance.LevelData[0, i].Coordinates; }
        }

        for (int i = 0; i < row; i++)
        {
            if (TerrainMatrix.instance.LevelData[i, col - 1].index == 8 || TerrainMatrix.instance.LevelData[i, col - 1].index == 0) { result[0] = TerrainMatrix.instance.LevelData[i, col - 1].terrainPart.transform.position; result[1] = TerrainMatrix.instance.LevelData[i, col - 1].Coordinates; }
            if (TerrainMatrix.instance.LevelData[i, 0].index == 8 || TerrainMatrix.instance.LevelData[i, 0].index == 0) { result[0] = TerrainMatrix.instance.LevelData[i, 0].terrainPart.transform.position; result[1] = TerrainMatrix.instance.LevelData[i, 0].Coordinates; }
        }

        return result;
    }

    /// <summary>
    /// Starts MoveBack on this component, so the coroutine belongs to this object and is ended by
    /// its own StopAllCoroutines.
    /// </summary>
    public void MoveBackMethod()
    {
        StartCoroutine(MoveBack());
    }

    /// <summary>
    /// Places the character at once without animation. CurrentCoords takes the same value, so the
    /// next lerp starts from here.
    /// </summary>
    public void SetStartPosition(Vector2 vec, Vector2 vecInMatrix)
    {
        transform.position = vec;
        CurrentCoords = vec;
        CurrentCoordsInMatrix = vecInMatrix;
    }

    /// <summary>
    /// Walks the hits in array order and removes from HitsList each hit the mover passes through,
    /// decided by the pair of this object's layer and the hit's layer. It returns 0 when HitsList
    /// is null or no rule yields a stop.
    /// </summary>
    private int SpecilalInteractRules(List<RaycastHit2D> HitsList, RaycastHit2D[] hits)
    {
        int block = 0;
        bool existence = false;
        if (HitsList != null)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                // The branch is chosen by the StrongEnemy component, while the rules inside test
                // layers; in this branch Killable Barrier also blocks.
                if (GetComponent<StrongEnemy>() == null)
                {
                    if (!existence)
                    {
                        // A blocking layer sets existence, and later hits are then skipped and
                        // stay in HitsList untouched.
                        if (hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Terrain") || hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Movable Terrain") || hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Wall") || hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Killable Barrier"))
                        {
                            block++; existence = true;
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Player"))
                        {
                            // Hits matching a pair are removed so they cannot become the stop
                            // target. A hit matching no pair stays in HitsList and reaches the
                            // final else, and an Enemy mover keeps Informator hits when
                            // LevelStructFunction returns 49.
                            HitsList.Remove(hits[i]);
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Player") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
                        {
                            HitsList.Remove(hits[i]);
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Partner") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Enemy"))
                        {
                            HitsList.Remove(hits[i]);
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Player") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("KillTerrain"))
                        {
                            HitsList.Remove(hits[i]);
                        }

                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Player")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Partner"))
                        { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Enemy")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("KillTerrain"))
                        {
                            HitsList.Remove(hits[i]);
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Killable Barrier"))
                        {
                            HitsList.Remove(hits[i]);
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Killable Barrier") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Strong Enemy")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Player") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Strong Enemy")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Partner") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Strong Enemy"))
                        { HitsList.Remove(hits[i]);}
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Strong Enemy")) { HitsList.Remove(hits[i]); }

                        else if (this.gameObject.layer == LayerMask.NameToLayer("Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Partner")) { HitsList.Remove(hits[i]); }

                        else if (this.gameObject.layer == LayerMask.NameToLayer("Partner") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Floor")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Floor")) { HitsList.Remove(hits[i]); }

                        else if (this.gameObject.layer == LayerMask.NameToLayer("Informator") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Strong Enemy")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Informator") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Partner")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Informator") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Enemy")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Informator") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Player")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Informator") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Floor")) { HitsList.Remove(hits[i]); }

                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Informator")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Partner") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Informator")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Informator")) { if(TerrainMatrix.instance.LevelStructFunction() != 49) HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Player") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Informator")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Player") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Floor")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Floor")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Movable Terrain") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Floor")) { HitsList.Remove(hits[i]); }

                        else { block++; }
                    }
                }
                else
                {
                    if (!existence)
                    {
                        // For a StrongEnemy mover only Terrain, Movable Terrain and Wall block, so
                        // Killable Barrier hits are removed below instead.
                        if (hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Terrain") || hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Movable Terrain") || hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Wall"))
                        {
                            block++; existence = true;
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Player")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Partner"))
                        { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Enemy")) { HitsList.Remove(hits[i]); }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("KillTerrain"))
                        {
                            HitsList.Remove(hits[i]);
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Killable Barrier"))
                        {
                            HitsList.Remove(hits[i]);
                        }
                        else if (this.gameObject.layer == LayerMask.NameToLayer("Killable Barrier") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Strong Enemy")) { HitsList.Remove(hits[i]); }

                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Informator")) { HitsList.Remove(hits[i]); }

                        else if (this.gameObject.layer == LayerMask.NameToLayer("Strong Enemy") && hits[i].collider.gameObject.layer == LayerMask.NameToLayer("Floor")) { HitsList.Remove(hits[i]); }

                        else { block++; }
                    }
                }
                // Until a blocker is found, the count drops back to 0 after every hit, so counts
                // from non-blocking hits never carry over. Once a blocker is found it stays 1.
                if (!existence) block = 0;
                // When filtering leaves a single Enemy-layer hit, or an Informator hit where
                // LevelStructFunction returns 49, the result is forced to 1, so the mover stops
                // short of it even with no blocker.
                if (HitsList.Count == 1)
                {
                    if (HitsList[0].collider.gameObject.layer == LayerMask.NameToLayer("Enemy")) block = 1;
                    if (TerrainMatrix.instance.LevelStructFunction() == 49)
                    {
                        if (HitsList[0].collider.gameObject.layer == LayerMask.NameToLayer("Informator")) block = 1;
                    }
                }
            }
        }
        return block;
    }

    /// <summary>
    /// Maps a hit object to the cell to stop short of. Terrain, Wall and Killable Barrier come from
    /// TerrainMatrix, and Movable Terrain from its own current cell. Other layers use the Person
    /// component's NextPointInMatrix, and Informator uses its own current cell only when
    /// LevelStructFunction returns 49.
    /// </summary>
    public Vector2 GetBlockPosInMatrix(GameObject g)
    {
        if (LayerMask.LayerToName(g.layer).Equals("Terrain")) { return TerrainMatrix.instance.GetBlockInfoFromGameObject(g).Coordinates; }
        else if (LayerMask.LayerToName(g.layer).Equals("Wall")) { return TerrainMatrix.instance.GetBlockInfoFromGameObject(g).Coordinates; }
        else if (LayerMask.LayerToName(g.layer).Equals("Movable Terrain")) { return g.GetComponent<MovableTerrain>().CurrentCoordsInMatrix; }
        else if (LayerMask.LayerToName(g.layer).Equals("Killable Barrier")) { return TerrainMatrix.instance.GetBlockInfoFromGameObject(g).Coordinates; }
        else if (LayerMask.LayerToName(g.layer).Equals("Informator")) { if(TerrainMatrix.instance.LevelStructFunction() == 49) { return g.GetComponent<Informator>().CurrentCoordsInMatrix; } else 
        { return g.GetComponent<Person>().NextPointInMatrix; } }
        else { return g.GetComponent<Person>().NextPointInMatrix; }
    }

    /// <summary>
    /// Checks isMoving on each entry of the six registries, skipping null entries; it returns true
    /// when none is moving, including when every registry is empty.
    /// </summary>
    public static bool AllPersonsNotMoving()
    {
        bool result = true;
        foreach (Player.State instance in Player.instances) { if (instance.instance != null) { if (instance.instance.isMoving) { result = false; } } }
        foreach (Partner.State instance in Partner.instances) { if (instance.instance != null) { if (instance.instance.isMoving) { result = false; } } }
        foreach (Enemy.State instance in Enemy.instances) { if (instance.instance != null) { if (instance.instance.isMoving) { result = false; } } }
        foreach (StrongEnemy.State instance in StrongEnemy.instances) { if (instance.instance != null) { if (instance.instance.isMoving) { result = false; } } }
        foreach (MovableTerrain.State instance in MovableTerrain.instances) { if (instance.instance != null) { if (instance.instance.isMoving) { result = false; } } }
        foreach (Informator.State instance in Informator.instances) { if (instance.instance != null) { if (instance.instance.isMoving) { result = false; } } }
        return result;
    }

    /// <summary>
    /// x indexes the first LevelData dimension and y the second, both truncated to int. For a 6 by
    /// 8 matrix, (2,7) returns that cell's terrainPart local position, while (6,0) is out of range
    /// and returns Vector2.zero.
    /// </summary>
    public Vector2 GetBlockPosInSpace(Vector2 vec)
    {
        if((int)vec.x >=0 && (int)vec.y >= 0 && (int)vec.x< TerrainMatrix.instance.LevelData.GetLength(0) && (int)vec.y < TerrainMatrix.instance.LevelData.GetLength(1))
        return TerrainMatrix.instance.LevelData[(int)vec.x, (int)vec.y].terrainPart.transform.localPosition;
        else return Vector2.zero;
    }

    /// <summary>
    /// Disables the collider so rays from other movers no longer hit it, then starts Death by name
    /// so that PredictDestroy can stop it by the same name.
    /// </summary>
    public virtual void OverrideDestroy() { GetComponent<Collider2D>().enabled = false; StartCoroutine("Death"); }
    /// <summary>
    /// Undoes what OverrideDestroy and DeathVisual change: it clears the destroy flag, re-enables
    /// the collider, stops both death coroutines by name, resets the die trigger and direction
    /// bools, and restores full alpha.
    /// </summary>
    public virtual void PredictDestroy()
    {
        DestroyWhenFinishMove = false; GetComponent<Collider2D>().enabled = true; StopCoroutine("Death"); StopCoroutine("DeathVisual");
        if (PivotAnimator != null) { PivotAnimator.ResetTrigger("ToDie"); PivotAnimator.SetBool("ToDefault", true); PivotAnimator.SetBool("DefaultToUpDown", false); PivotAnimator.SetBool("DefaultToLeft", false); PivotAnimator.SetBool("DefaultToRight", false); }
        if (ChracterSprite != null) ChracterSprite.color = new Color(1f, 1f, 1f, 1f);
    }
    /// <summary>
    /// Clears ToDefault and sets one direction bool; Up and Down share DefaultToUpDown.
    /// </summary>
    public virtual void StartMoving(MoveDirection Dir)
    {
        if (PivotAnimator == null) return;
        PivotAnimator.SetBool("ToDefault", false);
        switch (Dir)
        {
            case MoveDirection.Up:
                PivotAnimator.SetBool("DefaultToUpDown", true);
                PivotAnimator.SetBool("DefaultToLeft", false);
                PivotAnimator.SetBool("DefaultToRight", false);
                break;
            case MoveDirection.Down:
                PivotAnimator.SetBool("DefaultToUpDown", true);
                PivotAnimator.SetBool("DefaultToLeft", false);
                PivotAnimator.SetBool("DefaultToRight", false);
                break;
            case MoveDirection.Left:
                PivotAnimator.SetBool("DefaultToUpDown", false);
                PivotAnimator.SetBool("DefaultToLeft", true);
                PivotAnimator.SetBool("DefaultToRight", false);
                break;
            case MoveDirection.Right:
                PivotAnimator.SetBool("DefaultToUpDown", false);
                PivotAnimator.SetBool("DefaultToLeft", false);
                PivotAnimator.SetBool("DefaultToRight", true);
                break;
        }
    }
    /// <summary>
    /// Sets the same parameters as Idle, returning the animator to its default state whatever the
    /// direction.
    /// </summary>
    public virtual void EndMoving(MoveDirection Dir)
    {
        if (PivotAnimator == null) return;
        PivotAnimator.SetBool("ToDefault", true);
        PivotAnimator.SetBool("DefaultToUpDown", false);
        PivotAnimator.SetBool("DefaultToLeft", false);
        PivotAnimator.SetBool("DefaultToRight", false);
    }
    public virtual void Idle()
    {
        if (PivotAnimator != null) { PivotAnimator.SetBool("ToDefault", true); PivotAnimator.SetBool("DefaultToUpDown", false); PivotAnimator.SetBool("DefaultToLeft", false); PivotAnimator.SetBool("DefaultToRight", false); }
    }
    /// <summary>
    /// Called from Awake; the base version shows the idle state, and subclasses can override it.
    /// </summary>
    public virtual void AwakeAnimation()
    {
        Idle();
    }

    /// <summary>
    /// Waits TimeBeforeDie, destroys the object and re-enables swiping. Destroy takes effect at the
    /// end of the frame and ends this coroutine with the object, so the loop body runs once.
    /// StopAllCoroutines on arrival, or PredictDestroy, can cancel it before the wait ends.
    /// </summary>
    private IEnumerator Death()
    {
        StartCoroutine("DeathVisual");
        while (this.gameObject != null)
        {

            yield return new WaitForSeconds(TimeBeforeDie);
            Destroy(this.gameObject);
            SwipeManager.SetMoveAvailable(true);
        }
    }

    /// <summary>
    /// Fires the die trigger and fades alpha by 0.7 per second, so a full fade takes about 1.43 s.
    /// It stops early once recoverPerson is set and then restores alpha 1; without an animator no
    /// fade happens.
    /// </summary>
    private IEnumerator DeathVisual()
    {
        float speedColor = 0.7f;
        recoverPerson = false;
        if (PivotAnimator != null)
        {
            PivotAnimator.SetTrigger("ToDie");
            while (ChracterSprite.color.a != 0 && recoverPerson == false)
            {
                ChracterSprite.color = new Color(1f, 1f, 1f, Mathf.Clamp(ChracterSprite.color.a - Time.deltaTime * speedColor, 0, 1));
                yield return null;
            }
        }
        if (recoverPerson == true) ChracterSprite.color = new Color(1f, 1f, 1f, 1);
    }
}
