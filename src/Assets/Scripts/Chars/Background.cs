using UnityEngine;

public class Background : MonoBehaviour
{
    [SerializeField] SpriteRenderer BackgroundRenderer;

    // Start is called before the first frame update
    void Start()
    {
        BackgroundRenderer.sprite = GameScreenSpriteStruct.GetSpriteStruct(Tasks.ListNumber).Background;
    }
}
