/*
 * Extension methods that test whether a RectTransform appears on screen through a given camera.
 * The corner tests project the four world corners to screen pixels and count those inside the
 * screen rectangle. Full visibility needs all four corners and partial visibility at least one.
 * CenterIsVisibleFrom projects only the transform's position.
 */
using UnityEngine;
static public class UIVisibility
{
    static private int CountCornersVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height);
        Vector3[] objectCorners = new Vector3[4];
        rectTransform.GetWorldCorners(objectCorners);

        int visibleCorners = 0;
        Vector3 tempScreenSpaceCorner;
        for (var i = 0; i < objectCorners.Length; i++)
        {
            tempScreenSpaceCorner = camera.WorldToScreenPoint(objectCorners[i]);
            // Only x and y are compared, so the depth returned by WorldToScreenPoint is ignored.
            if (screenBounds.Contains(tempScreenSpaceCorner))
            {
                visibleCorners++;
            }
        }
        return visibleCorners;
    }

    static public bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return CountCornersVisibleFrom(rectTransform, camera) == 4;
    }

    static public bool IsVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return CountCornersVisibleFrom(rectTransform, camera) > 0;
    }
    static public bool CenterIsVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height);
        // position is the pivot in world space, which is the visual center only when the pivot is
        // centered.
        Vector3 objectCenter = rectTransform.position;
        Vector3 tempScreenSpaceCenter;
        tempScreenSpaceCenter = camera.WorldToScreenPoint(objectCenter);
        if (screenBounds.Contains(tempScreenSpaceCenter))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
} //EOF Class
