/*
 * Animates an outline by cycling through the sprite list for the current PartnerBoost type. After
 * the last sprite, it pauses for longer before starting again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Outline : MonoBehaviour
{

    [SerializeField]
    private List<Outlines> OutlinesList;
    public SpriteRenderer Render;

    [Serializable]
    public struct Outlines
    {
        public List<Sprite> SpriteList;
    }


    private int SpriteCounter;
    public float AnimationTimeDelay = 2;

    void OnEnable()
    {
        if (Render != null)
        {
            Render.sprite = OutlinesList[(int)PartnerBoost.CurrentType].SpriteList[0];
        }
        StartCoroutine(Idle());
    }

    IEnumerator Idle()
    {
        while (true)
        {
            // The wait scales with the frame time. At 60 fps, deltaTime is about 0.0167, so a
            // delay of 2 waits about 0.033 s per sprite, and 100 waits about 1.67 s.
            yield return new WaitForSeconds(Time.deltaTime * AnimationTimeDelay);
            if (Render != null)
            {
                Render.sprite = OutlinesList[(int)PartnerBoost.CurrentType].SpriteList[SpriteCounter];
            }
            SpriteCounter++;
            AnimationTimeDelay = 2;

            // Reaching the end of the list sets the long delay for the next wait and wraps the
            // counter back to 0, so the first sprite reappears after the pause.
            if (SpriteCounter == OutlinesList[(int)PartnerBoost.CurrentType].SpriteList.Count)
            {
                AnimationTimeDelay = 100;
                SpriteCounter = 0;
            }
        }
    }
}
