/*
 * Moves a UI arrow toward a target object every frame, keeps it inside its parent's rect and
 * optionally turns it to point at the target. Start launches three coroutines that share Target
 * and targetIsVisible. One moves and rotates the arrow, and one polls visibility every 0.3 seconds
 * through UIVisibility. The third fades the arrow out while the target is visible and back in
 * while it is not. With no Target, the arrow stays still and fully transparent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HelpArrow : MonoBehaviour {
    GameObject Arrow;
    [SerializeField] bool LookAtTarget = true;
    [SerializeField] float offset = 30;
    public GameObject Target;
    RectTransform ArrowRect;
    RectTransform ArrowParentRect;
    bool targetIsVisible;
	void Start ()
    {
        Arrow = this.gameObject;
        ArrowRect = Arrow.GetComponent<RectTransform>();
        ArrowParentRect = Arrow.transform.parent.gameObject.GetComponent<RectTransform>();
        StartCoroutine(MoveToTarget());
        StartCoroutine(TargetIsVisible());
        StartCoroutine(ChangeAlpha());
    }
	IEnumerator MoveToTarget()
    {
        float speed = 3f;
        while(true)
        {
            if(Target != null)
            {
                // Covers 3 × deltaTime of the remaining distance each frame, about 5% at 60 fps,
                // so the arrow slows as it nears the target.
                Arrow.transform.position = Vector3.Lerp(Arrow.transform.position, Target.transform.position, speed * Time.deltaTime);

                Vector2 localPos = new Vector2(ArrowRect.localPosition.x, ArrowRect.localPosition.y);

                // Uses -xMax..xMax as the bounds; with xMax 400 and offset 30, the local x is held
                // within -370..370.
                localPos.x = Mathf.Clamp(localPos.x, -ArrowParentRect.rect.xMax + offset, ArrowParentRect.rect.xMax - offset);
                localPos.y = Mathf.Clamp(localPos.y, -ArrowParentRect.rect.yMax + offset, ArrowParentRect.rect.yMax - offset);

                ArrowRect.localPosition = localPos;

                if (LookAtTarget)
                {
                    Vector2 dif = Target.transform.position - Arrow.transform.position;
                    float rotZ = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
                    Arrow.transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);
                }
            }

            yield return null;
        }
    }
    IEnumerator TargetIsVisible()
    {
        float delay = 0.3f;

        while(true)
        {
            yield return new WaitForSeconds(delay);
            if (Target != null)
            {
                targetIsVisible = UIVisibility.IsVisibleFrom(Target.GetComponent<RectTransform>(), Camera.main);
            }
        }
    }
    IEnumerator ChangeAlpha()
    {
        Image ArrowImg = Arrow.GetComponent<Image>();
        float defaultAlpha = 1f;
        float targetAlpha = 0f;
        float speed = 13f;
        while(true)
        {
            if(Target == null)
            {
                ArrowImg.color = new Color(ArrowImg.color.r, ArrowImg.color.g, ArrowImg.color.b, 0f);
                yield return null;
                continue;
            }

            // Moves alpha about 13 × deltaTime of the way toward 0 while visible and 1 otherwise,
            // roughly 22% per frame at 60 fps.
            ArrowImg.color = Color.Lerp(ArrowImg.color, new Color(ArrowImg.color.r, ArrowImg.color.g, ArrowImg.color.b, targetIsVisible ? targetAlpha : defaultAlpha), speed * Time.deltaTime);
            
            yield return null;
        }
    }
}
