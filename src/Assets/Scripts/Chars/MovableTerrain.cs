/*
 * A pushable box. Awake adds each box to the static instances list, which all boxes share, while
 * the list's count differs from the number of 9 cells TerrainMatrix reports; it marks the box
 * "MovableTerrain " plus the current Count and then increments Count. Invalidate passes each
 * entry's Mark, its screen and matrix coordinates and its Alive flag to TurnsChronicles.
 * CheckForNearPlayer starts a box's Move coroutine when the first registered player stands
 * directly behind it in the move direction.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovableTerrain : Person
{

    //--------------------------------------------------------------------------

    public static List<State> instances = new List<State>();
    public struct State { public MovableTerrain instance; public string Mark; public bool Alive; }

    /// <summary>
    /// (-1, -1) means no pusher is recorded. It is reset whenever the player is not directly behind
    /// the box, so the box can be pushed again after the player steps away and comes back.
    /// </summary>
    private Vector2 LastPusherCoords = new Vector2(-1, -1);


    //--------------------------------------------------------------------------


    void Awake()
    {
        if (instances.Count != TerrainMatrix.instance.GetPositionFromLevelStruct(9).Length)
        {
            State NewStateComponent = new State();
            NewStateComponent.instance = this;
            NewStateComponent.Mark = "MovableTerrain " + Count;
            NewStateComponent.Alive = true;

            instances.Add(NewStateComponent);

            Mark = "MovableTerrain " + Count;
            Count++;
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

    /// <summary>
    /// Толкает ящик, если игрок стоит вплотную перед ним по направлению хода
    /// </summary>
    public void CheckForNearPlayer(MovableTerrain Box, MoveDirection dir)
    {
        // Acts on Box, not on this instance. Only the first registered player counts, and the call
        // does nothing without a box or a player, or while the box is already moving.
        Player player = Player.instances.Count > 0 ? Player.instances[0].instance : null;
        if (Box == null || player == null || Box.isMoving)
            return;

        // Up is the default, so any direction other than Down, Left or Right steps by Vector2.up.
        Vector2 step = Vector2.up;
        switch (dir)
        {
            case MoveDirection.Down:
                step = Vector2.down;
                break;
            case MoveDirection.Left:
                step = Vector2.left;
                break;
            case MoveDirection.Right:
                step = Vector2.right;
                break;
        }

        //Ящик, упёршийся в преграду, толкается снова только после того, как игрок отошёл
        if (!(player.CurrentCoordsInMatrix + step).Equals(Box.CurrentCoordsInMatrix))
            Box.LastPusherCoords = new Vector2(-1, -1);
        else if (!player.CurrentCoordsInMatrix.Equals(Box.LastPusherCoords))
        {
            Box.LastPusherCoords = player.CurrentCoordsInMatrix;
            // isMoving is set before the coroutine starts, so a call arriving before the move ends
            // returns at the early check.
            Box.isMoving = true;
            Box.StartCoroutine(Box.Move(dir));
        }
    }

    public override void OverrideDestroy()
    {
        base.OverrideDestroy();
    }
}
