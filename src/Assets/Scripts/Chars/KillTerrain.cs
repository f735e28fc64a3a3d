/*
 * When an object with a Player component enters this trigger, the player is flagged to be
 * destroyed after its move. A moving player is sent to this cell, and a standing one is destroyed
 * at once. Swiping is then re-enabled and the Die sound plays.
 */
using UnityEngine;

public class KillTerrain : MonoBehaviour
{
    [SerializeField] SpriteRenderer Renderer;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Player PlayerScr = collision.gameObject.GetComponent<Player>();
        if (PlayerScr != null)
        {
            PlayerScr.DestroyWhenFinishMove = true;
            if (PlayerScr.isMoving)
            {
                PlayerScr.NextPoint = this.gameObject.transform.position;
                PlayerScr.NextPointInMatrix = TerrainMatrix.instance.GetBlockInfoFromGameObject(gameObject).Coordinates;
            }
            else PlayerScr.OverrideDestroy();
            SwipeManager.SetMoveAvailable(true);
            FindObjectOfType<SoundConnector>().PlaySound((int)SoundConnector.SoundKeys.Die);
        }
    }

    public SpriteRenderer GetSpriteRenderer()
    {
        return Renderer;
    }
}
