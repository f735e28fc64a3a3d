/*
 * Fits an orthographic camera to the width of the level grid, stretches a background sprite over
 * the camera's view, and wraps the background in a closed edge collider. ScaleWithFieldSize
 * changes the camera size, while ScaleBackgroundWithCameraSize measures the camera. Running the
 * field method first therefore lets the background follow the new view. Both methods find the view
 * width by adding the absolute x values of the screen edges from ScreenToWorldPoint. That sum is
 * the true width only while the view spans x = 0.
 */
using UnityEngine;

public class CameraScale : MonoBehaviour
{
    [SerializeField]
    private Camera MainCamera;
    [SerializeField]
    private SpriteRenderer Background;
    [SerializeField]
    private Vector3 CameraPosition;
    [SerializeField]
    private EdgeCollider2D ColliderEdge;
    /// <summary>
    /// A margin in world units, added into both edge terms of the field width.
    /// </summary>
    public float Delta = 5;
    public enum ResizeType
    {
        Vertical,
        Horizontal,
        Combined
    }
    public ResizeType BackgroundScaleType = ResizeType.Horizontal;
    public ResizeType FieldScaleType = ResizeType.Horizontal;

    /// <summary>
    /// Runs only in Horizontal mode and only once TerrainMatrix exists. The field width comes from
    /// the x centres and half-widths of tiles LevelData[last,0] and LevelData[0,0], with Delta
    /// added in.
    /// </summary>
    public void ScaleWithFieldSize()
    {
        if (TerrainMatrix.instance != null)
        {
            if (FieldScaleType == ResizeType.Horizontal)
            {
                float LeftSquarex = TerrainMatrix.instance.LevelData[(TerrainMatrix.instance.LevelData.GetLength(0) - 1), 0].terrainPart.transform.position.x;
                float LeftSquareSizex = TerrainMatrix.instance.LevelData[(TerrainMatrix.instance.LevelData.GetLength(0) - 1), 0].terrainPart.GetComponent<SpriteRenderer>().bounds.size.x / 2;
                float RightSquarex = TerrainMatrix.instance.LevelData[(0), 0].terrainPart.transform.position.x;
                float RightSquareSizex = TerrainMatrix.instance.LevelData[(0), 0].terrainPart.GetComponent<SpriteRenderer>().bounds.size.x / 2;
                float FieldSizeInWorldPointx = Mathf.Abs(Delta + LeftSquarex + LeftSquareSizex) + Mathf.Abs(RightSquarex - RightSquareSizex - Delta);
                float CameraLeftPoint = MainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
                float CameraRightPoint = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
                float FieldToCameraSize = Mathf.Abs(CameraLeftPoint) + Mathf.Abs(CameraRightPoint);
                // Example: visible width 10 and field width 12.5 give a ratio of 0.8. The size
                // then goes from 5 to 6.25, and the view widens by the same factor to 12.5 units.
                float Devider = FieldToCameraSize / FieldSizeInWorldPointx;
                MainCamera.orthographicSize = MainCamera.orthographicSize / Devider;
                // The camera moves only after the view has been measured at its old position.
                MainCamera.transform.position = CameraPosition;
            }
        }
    }
    /// <summary>
    /// Horizontal matches the sprite's width with one uniform factor and Vertical matches its
    /// height. Combined scales x and y separately and keeps z at 1.
    /// </summary>
    public void ScaleBackgroundWithCameraSize()
    {


        if (BackgroundScaleType == ResizeType.Horizontal)
        {
            float CameraLeftPoint = MainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
            float CameraRightPoint = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
            float FieldToCameraSize = Mathf.Abs(CameraLeftPoint) + Mathf.Abs(CameraRightPoint);

            float Devider = FieldToCameraSize / Background.size.x;

            Background.transform.localScale = new Vector3(Devider, Devider, Devider);
        }

        if (BackgroundScaleType == ResizeType.Vertical)
        {
            float CameraUpPoint = MainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
            float CameraDownPoint = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).y;
            float FieldToCameraSize = Mathf.Abs(CameraUpPoint) + Mathf.Abs(CameraDownPoint);

            float Devider = FieldToCameraSize / Background.size.y;

            Background.transform.localScale = new Vector3(Devider, Devider, Devider);
        }

        if (BackgroundScaleType == ResizeType.Combined)
        {
            float CameraLeftPoint = MainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
            float CameraRightPoint = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
            float FieldToCameraSizex = Mathf.Abs(CameraLeftPoint) + Mathf.Abs(CameraRightPoint);

            float Devider = FieldToCameraSizex / Background.size.x;

            float CameraUpPoint = MainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
            float CameraDownPoint = MainCamera.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).y;
            // The height measure also adds twice the configured camera y.
            float FieldToCameraSizey = Mathf.Abs(CameraUpPoint) + Mathf.Abs(CameraDownPoint) + Mathf.Abs(2 * CameraPosition.y);
            float Devider1 = FieldToCameraSizey / Background.size.y;
            Background.transform.localScale = new Vector3(Devider, Devider1, 1);
        }

        // Bounds are read after scaling, so the loop follows the background's new world size,
        // centred on the collider's local origin. The first corner is repeated as the fifth point
        // to close it.
        Vector2[] Square = new Vector2[5] { new Vector2(-Background.bounds.size.x / 2, -Background.bounds.size.y / 2),
        new Vector2(-Background.bounds.size.x / 2, Background.bounds.size.y / 2),
         new Vector2(Background.bounds.size.x / 2, Background.bounds.size.y / 2),
         new Vector2(Background.bounds.size.x / 2, -Background.bounds.size.y / 2),
         new Vector2(-Background.bounds.size.x / 2, -Background.bounds.size.y / 2)};

        ColliderEdge.points = Square;
    }
}
