/*
 * Shows a pointer arrow over a chosen UI target, with a caption naming the current location. Start
 * fills in the caption and starts two endless per-frame coroutines: one moves the arrow and the
 * caption image, the other updates a visibility flag. SetTarget stores the target and starts a
 * one-off coroutine that scrolls the ScrollRect toward it. RemoveTarget clears the target, and the
 * movement loop then hides the arrow, the text and the caption image on its next frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HelpArrow_v2 : MonoBehaviour
{
#region Serialize Field

    [SerializeField] private Text AttentionText;
    
    private GameObject Arrow;
    
    [SerializeField] private GameObject Target;

    private RectTransform ArrowRect;
    private RectTransform ArrowParentRect;

    [Space(7)]
    [SerializeField] private RectTransform AttentionImgRect;
    [SerializeField] private float attentionShift = 130;

    [Space(7)]
    [SerializeField] private float offset = 30;

    [SerializeField] private float offsetTarget_posY = 2;
    [SerializeField] private float speed = 20;

    private bool targetIsVisible;
    
    [Space(10)]
    [SerializeField] private ScrollRect Scroll;
    [SerializeField] private RectTransform targetContentRect;
#endregion

    private void Start()
    {
        // Reads the location name from UIHeader's list at Tasks.ListNumber, so UIHeader.instance
        // must already be set by its Awake.
        AttentionText.text = Localizator.GetTextValue(UIHeader.GetHeaderStruct(Tasks.ListNumber).Name).ToUpper();

        Arrow = gameObject;

        ArrowRect = Arrow.GetComponent<RectTransform>();
        ArrowParentRect = Arrow.transform.parent.gameObject.GetComponent<RectTransform>();

        StartCoroutine(MoveToTarget());
        StartCoroutine(TargetIsVisible());

    }

    IEnumerator MoveToTarget()
    {
        var ArrowImg = Arrow.GetComponent<Image>();
        while(true)
        {
            if(Target != null)
            {
                ArrowImg.enabled = true;
                AttentionText.enabled = true;
                AttentionImgRect.gameObject.GetComponent<Image>().enabled = true;
                // Each frame the arrow covers speed*deltaTime of the remaining distance; with
                // speed 20 at 0.016 s per frame, that is 32%.
                Arrow.transform.position = Vector3.Lerp(Arrow.transform.position, new Vector3(Target.transform.position.x, Target.transform.position.y+offsetTarget_posY, Target.transform.position.z), speed * Time.deltaTime);

                Vector2 pos = new Vector2(ArrowRect.localPosition.x, ArrowRect.localPosition.y);

                // Clamping runs after the Lerp, so the arrow stays inside the parent even when the
                // target lies outside it. The bounds are ±(xMax−offset): with xMax 540 and offset
                // 30, x stays within [-510, 510].
                pos.x = Mathf.Clamp(pos.x, -ArrowParentRect.rect.xMax+offset, ArrowParentRect.rect.xMax-offset);
                pos.y = Mathf.Clamp(pos.y, -ArrowParentRect.rect.yMax+offset, ArrowParentRect.rect.yMax-offset);

                ArrowRect.localPosition = pos;

                // Puts the caption image on the side away from the target: left by attentionShift
                // when the target is to its right, and otherwise right.
                if(Target.transform.position.x > AttentionImgRect.transform.position.x)
                {
                    AttentionImgRect.transform.localPosition = new Vector2(-attentionShift, AttentionImgRect.transform.localPosition.y);
                }
                else
                {
                    AttentionImgRect.transform.localPosition = new Vector2(+attentionShift, AttentionImgRect.transform.localPosition.y);
                }
            }
            else
            {
                ArrowImg.enabled = false;
                AttentionText.enabled = false;
                AttentionImgRect.gameObject.GetComponent<Image>().enabled = false;
            }
            yield return null;
        }
    }

    IEnumerator TargetIsVisible()
    {
        while(true)
        {
            if(Target != null)
            {
                // While Target is null the flag keeps its last value.
                targetIsVisible = UIVisibility.CenterIsVisibleFrom(Target.GetComponent<RectTransform>(), Camera.main);
            }
            yield return null;
        }
    }

    public void SetTarget(GameObject Target)
    {
        this.Target = Target;
        StartCoroutine(ScrollChangeValue());
    }

    public void RemoveTarget()
    {
        Target = null;
    }

    /// <summary>
    /// Works out the target's place in the content as a normalized value and eases the scroll
    /// toward it. If Target is null, it ends at once.
    /// </summary>
    IEnumerator ScrollChangeValue()
    {
        // This local speed hides the speed field and applies only to scrolling.
        float speed = 3f;
        if(Target != null)
        {
            Vector2 objPosition = targetContentRect.transform.InverseTransformPoint(Target.transform.position);
            // For example, a target at local x 600 in content 2000 wide gives 0.3.
            float targetValue = objPosition.x / targetContentRect.sizeDelta.x;

            // Stops once the scroll is within 0.01 of the goal. Each frame covers 3*deltaTime of
            // the remaining gap.
            while(Mathf.Abs(Scroll.horizontalNormalizedPosition-targetValue) > 0.01f)
            {
                Scroll.horizontalNormalizedPosition = Mathf.Lerp(Scroll.horizontalNormalizedPosition, targetValue, Time.deltaTime * speed);
                yield return null;
            }
        }
    }
}
