/*
 * In Start, shows the Evidence sprite if the parent QuestObject's isEvidence is set, otherwise
 * Soda; GetRenderer exposes the renderer.
 */
using UnityEngine;

public class QuestObjectSpriteSetter : MonoBehaviour
{
    [SerializeField] SpriteRenderer Renderer;
    [SerializeField] Sprite Evidence;
    [SerializeField] Sprite Soda;

    void Start()
    {
        Renderer.sprite = GetComponentInParent<QuestObject>().isEvidence ? Evidence : Soda;
    }

    public SpriteRenderer GetRenderer()
    {
        return Renderer;
    }
}
