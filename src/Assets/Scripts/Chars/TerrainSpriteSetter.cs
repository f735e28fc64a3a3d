/*
 * In Start, picks a random sprite for this tile from the current location's list for its Kind; the
 * location struct is looked up by Tasks.ListNumber, and Floor is used unless Kind names another
 * list. The sprite stays unchanged when the list is null or empty, or when the current sprite is
 * one of TerrainMatrix's Directions. Three getters expose the renderer and the explode and outline
 * animators.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainSpriteSetter : MonoBehaviour
{
    public enum TerrainKind
    {
        Floor,
        Barrier,
        Kill,
        Movable
    }

    [SerializeField] TerrainKind Kind;
    [SerializeField] SpriteRenderer RenderObject;
    [SerializeField] Animator ExplodeAnimator;
    [SerializeField] Animator OutlineAnimator;

    void Start()
    {
        GameScreenSpriteStruct.SpriteStruct Location = GameScreenSpriteStruct.GetSpriteStruct(Tasks.ListNumber);
        List<Sprite> Sprites = Location.Floor;
        switch (Kind)
        {
            case TerrainKind.Barrier:
                Sprites = Location.BarrierObjects;
                break;
            case TerrainKind.Kill:
                Sprites = Location.KillObjects;
                break;
            case TerrainKind.Movable:
                Sprites = Location.MovableObjects;
                break;
        }

        //Стрелки выхода уже выставлены TerrainMatrix, их не трогаем
        if (Sprites != null && Sprites.Count > 0 && !IsExitArrow())
            RenderObject.sprite = Sprites[Random.Range(0, Sprites.Count)];
    }

    bool IsExitArrow()
    {
        // Returns false when no sprite is set yet or no TerrainMatrix instance exists, so such
        // tiles get a random sprite.
        return RenderObject.sprite != null && TerrainMatrix.instance != null && TerrainMatrix.instance.Directions.Contains(RenderObject.sprite);
    }

    public SpriteRenderer GetRenderObject()
    {
        return RenderObject;
    }

    public Animator GetExplodeAnimator()
    {
        return ExplodeAnimator;
    }

    public Animator GetOutlineAnimator()
    {
        return OutlineAnimator;
    }
}
