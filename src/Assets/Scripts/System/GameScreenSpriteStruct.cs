/*
 * Holds per-location sets of sprites and a particle prefab, exposed through a static instance that
 * is assigned in Awake. GetSpriteStruct indexes Sprites directly, so Awake must have run first and
 * the index must be within the list's range.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameScreenSpriteStruct : MonoBehaviour
{
    public static GameScreenSpriteStruct instance;
    public List<SpriteStruct> Sprites;

    [System.Serializable]
    public struct SpriteStruct
    {
        public string LocationName;
        public Sprite Background;
        public List<Sprite> Floor;
        public List<Sprite> BarrierObjects;
        public List<Sprite> KillObjects;
        public List<Sprite> MovableObjects;

        public GameObject ParticlePrefab;
    }

    public enum Level { Street, Pub, Street2, Ambar, Pub2, Port, Street3, Club, Street4, Park }

    private void Awake()
    {
        instance = this;
    }

    public static SpriteStruct GetSpriteStruct(int Index)
    {
        return instance.Sprites[Index];
    }
}
