/*
 * Acts as a trigger at the edge of the play field. When a collider leaves it, the object is
 * destroyed if it has a Player, Enemy, StrongEnemy, Informator or Partner component, and swiping
 * is re-enabled through SwipeManager.SetMoveAvailable. A player leaving the field also decides the
 * outcome, choosing the Win or Lose window from evidence mode, quest and berserk state. A
 * departing partner is counted for PartnerBoost.
 */
using UnityEngine;

public class FieldBounds : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D other)
    {
        // Each component check below is independent, so an object carrying several of these
        // components passes through each matching branch; Unity defers Destroy to the end of the
        // frame, so the later checks still see the object.
        if (other.gameObject.GetComponent<Player>() != null)
        {
            Destroy(other.gameObject);
            SwipeManager.SetMoveAvailable(true);
            // When LevelStructFunction returns 30 no window opens; speech 302 plays instead.
            if (GameSystem.instance.LevelStructFunction() != 30)
            {
                // In evidence mode the outcome depends only on GetCanLeave, and WithCause is set
                // to true only on this Lose path.
                if (EvidenceMode.instance.EvidenceModeActive)
                {
                    if (EvidenceMode.GetCanLeave())
                    {
                        GameSystem.OpenWindow(GameSystem.WindowType.Win);
                    }
                    else
                    {
                        GameSystem.instance.WithCause = true;
                        GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                    }
                }
                else
                {
                    if (!GameSystem.instance.isQuest)
                    {
                        GameSystem.OpenWindow(GameSystem.WindowType.Win);
                    }
                    else
                    {
                        // On a quest level, leaving the field counts as a win only while
                        // Player.isBerserk is set.
                        if (Player.isBerserk)
                        {
                            GameSystem.OpenWindow(GameSystem.WindowType.Win);
                        }
                        else
                        {
                            GameSystem.OpenWindow(GameSystem.WindowType.Lose);
                        }
                    }
                }
            }
            else
            {
                SpeechControl.CallSpeach(302, true);
            }
        }

        if (other.gameObject.GetComponent<Enemy>() != null)
        {
            Destroy(other.gameObject);
            SwipeManager.SetMoveAvailable(true);
        }
        if (other.gameObject.GetComponent<StrongEnemy>() != null)
        {
            Destroy(other.gameObject);
            SwipeManager.SetMoveAvailable(true);
        }
        if (other.gameObject.GetComponent<Informator>() != null)
        {
            Destroy(other.gameObject);
            SwipeManager.SetMoveAvailable(true);
        }
        if (other.gameObject.GetComponent<Partner>() != null)
        {
            Destroy(other.gameObject);
            SwipeManager.SetMoveAvailable(true);
            // The count is raised before CheckForPartnerAlive runs, so the check already includes
            // this partner.
            PartnerBoost.DestroyedPartnersCount++;
            PartnerBoost.CheckForPartnerAlive();
        }
    }
}
