/*
 * Shows a partner character's skin on a SpriteRenderer, a UI Image or both, and loops an idle
 * animation over that skin's frames. Start picks the skin from saved preferences outside the skin
 * shop scene and shows its first frame. OnEnable starts the looping coroutine, which reads
 * SkinIndex on every tick, so a changed index takes effect on the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PartnerSpriteSetter : MonoBehaviour
{
    [System.Serializable]
    public struct Skins
    {
        public List<Sprite> SpriteList;
    }

    [SerializeField] List<Skins> SkinListPerson;
    public SpriteRenderer RenderPerson;
    [SerializeField] Image ImagePerson;

    public int SkinIndex = 0;

    int SpriteCounter = 0;

    public float AnimationTimeDelay = 2f;

    private void Start()
    {
        // In the skin shop scene the SkinIndex already set on the component is kept instead of the
        // saved choice.
        if(!SceneManager.GetActiveScene().name.Equals(ScenesKeeper.instance.SkinShop))
        SkinIndex = PlayerPrefs.GetInt(PartnerShopManager.Partner_Current_SaveKey, 0);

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
            // The wait scales with the last frame's duration. At 60 fps a delay of 2 gives about
            // 0.033 s between frames, and the 100 set after the last frame gives a pause of about
            // 1.7 s before the loop restarts.
            yield return new WaitForSeconds(Time.unscaledDeltaTime * AnimationTimeDelay);
            if (RenderPerson != null)
                RenderPerson.sprite = SkinListPerson[SkinIndex].SpriteList[SpriteCounter];
            if (ImagePerson != null)
                ImagePerson.sprite = SkinListPerson[SkinIndex].SpriteList[SpriteCounter];

            SpriteCounter++; AnimationTimeDelay = 2f;
            if (SpriteCounter == SkinListPerson[SkinIndex].SpriteList.Count)
            {
                AnimationTimeDelay = 100f; SpriteCounter = 0;
            }
        }
    }

    public SpriteRenderer GetRender()
    {
        return RenderPerson;
    }
}
