/*
 * Animates the player character's idle frames for the active skin and can swap temporarily to a
 * special skin. Start takes the skin index from SkinShopManager outside the skin shop scene, and
 * an enable-started coroutine cycles frames of whatever SkinIndex holds at each tick. TurnToHULK
 * and TurnOffHulk change that index and play the explosion animation, with the coroutine applying
 * the frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PersonsSpriteSetter : MonoBehaviour
{
    [System.Serializable]
    public struct Skins
    {
        public List<Sprite> SpriteList;
    }

    [SerializeField] List<Skins> SkinListPerson;
    public SpriteRenderer RenderPerson;
    [SerializeField] Image ImagePerson;
    [SerializeField] Animator Explosion;

    public int SkinIndex = 0;
    int OriginalSkinIndex;

    int SpriteCounter = 0;

    public float AnimationTimeDelay = 2f;
    private bool Setted;

    private void Start()
    {
        // In the skin shop scene the inspector value of SkinIndex is kept.
        if (!SceneManager.GetActiveScene().name.Equals(ScenesKeeper.instance.SkinShop))
            SkinIndex = SkinShopManager.GetActiveSkinIndex();

        if (RenderPerson != null)
            RenderPerson.sprite = SkinListPerson[SkinIndex].SpriteList[0];
        if (ImagePerson != null)
            ImagePerson.sprite = SkinListPerson[SkinIndex].SpriteList[0];
    }

    private void OnEnable()
    {
        StartCoroutine(Idle());
    }

    IEnumerator Idle()
    {
        while (true)
        {
            yield return new WaitForSeconds(Time.unscaledDeltaTime * AnimationTimeDelay);
            if (RenderPerson != null)
                RenderPerson.sprite = SkinListPerson[SkinIndex].SpriteList[SpriteCounter];
            if (ImagePerson != null)
                ImagePerson.sprite = SkinListPerson[SkinIndex].SpriteList[SpriteCounter];

            SpriteCounter++; AnimationTimeDelay = 4f;
            if (SpriteCounter == SkinListPerson[SkinIndex].SpriteList.Count)
            {
                AnimationTimeDelay = 100f; SpriteCounter = 0;
            }
        }
    }

    public void TurnToHULK()
    {
        // Setted makes repeat calls do nothing, so OriginalSkinIndex keeps the skin from before
        // the first swap.
        if (!Setted)
        {
            OriginalSkinIndex = SkinIndex;
            // Needs SkinListPerson to hold at least 11 entries. Only the world renderer is set at
            // once; the Image updates on the next coroutine tick.
            SkinIndex = 10;
            Explosion.Play("Explsion");
            if (RenderPerson != null)
                RenderPerson.sprite = SkinListPerson[SkinIndex].SpriteList[0];
            Setted = true;
        }
    }

    public void TurnOffHulk()
    {
        // No sprite is set here; the restored skin appears when the idle coroutine next ticks.
        SkinIndex = OriginalSkinIndex;
        Explosion.Play("Explsion");
        Setted = false;
    }
}
