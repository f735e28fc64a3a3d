/*
 * Builds a level from the numeric map in LevelsKeeper and tracks the tiles and characters placed
 * on it. Start runs the steps in a fixed order: it picks the level by global index, fills
 * LevelData with tiles, scales the camera, marks the edge arrows, spawns the characters and sets
 * their draw order. Map values serve both as tile indices and as character type indices into
 * PersonsPrefabs. GetPositionFromLevelStruct converts map cells into [x, y] coordinates with y
 * counted from the bottom. PersonInit spawns characters and, in its rewind mode, rebuilds one
 * destroyed character from TurnsChronicles and rebinds its entry in that type's static registry.
 * OnDestroy clears every registry, so the next level starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using _BubbleSort;

public class TerrainMatrix : MonoBehaviour
{
    [SerializeField]
    public CameraScale CameraScale;

    public static TerrainMatrix instance; //Синглтон

    /// <summary>
    /// Together with CurrentList, this feeds LevelStructFunction to get the global level index.
    /// </summary>
    public static int CurrentLevel;//Номер текущего уровня
    public static int CurrentList;//Номер текущего списка заданий

    /// <summary>
    /// Префабы для персонажей
    /// </summary>
    [SerializeField]
    public List<GameObject> PersonsPrefabs;

    /// <summary>
    /// Spawned objects keyed by type index. Slot i of each list belongs to the i-th cell returned
    /// by GetPositionFromLevelStruct for that type. A slot reads as null once Unity has destroyed
    /// its object.
    /// </summary>
    private Dictionary<int,List<GameObject>> PersonObjects = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Лист возможных блоков
    /// </summary>
    [SerializeField]
    public List<TerrainBlock> TerrainBlocks;
    /// <summary>
    /// Кортеж с тайлом и его префабом
    /// </summary>
    [System.Serializable]
    public struct TerrainBlock
    {
        public int index;
        public GameObject terrainPrefab;
    }

    /// <summary>
    /// Лист вариантов стрелок у конце уровня
    /// </summary>
    [SerializeField]
    public List<Sprite> Directions;

    /// <summary>
    /// Массив с постройкой уровня
    /// </summary>
    public LevelDataBlock[,] LevelData;
    
    /// <summary>
    /// Кортеж, содержащий блок карты и ссылки на тайл
    /// </summary>
    [System.Serializable]
    public struct LevelDataBlock
    {
        /// <summary>
        /// Номер блока
        /// </summary>
        public int index;
        /// <summary>
        /// Ссылка на тайл
        /// </summary>
        public GameObject terrainPart;
        /// <summary>
        /// Хранит в себе координаты этого блока карты
        /// </summary>
        public Vector2 Coordinates;
    }

    /// <summary>
    /// Created lazily by BlockInstantiate as the parent of every tile.
    /// </summary>
    private GameObject grid; //Пустая инстанция для хранения тайлов, внутри матрицы уровня

    [HideInInspector]
    public LevelsKeeper.LevelStructure LevelStruct;

    /// <summary>
    /// The lowest sorting order SetNewSortingOrder assigns. Each character and tile gets this value
    /// plus its rank in the y-sorted list.
    /// </summary>
    public const int PersonLayerInOrder = 3;//Номер слоя в сортинг оредер для всех персонажей и клеток, отвечающий за их стартовый порядок.

    private void Start()
    {
        // Only the first TerrainMatrix to start becomes the singleton. Other code, including
        // Enemy.Awake, reads LevelData and LevelStruct through it.
        if (instance == null)//Если объект синглтона пустрой, то заполняем его
            instance = this;

        //Получение структуры уровня
        if (MapOpenSequence.AllSequenceAreOpen == 0)
            LevelStruct = LevelsKeeper.GetLevelStructure(LevelStructFunction());
        else
            LevelStruct = LevelsKeeper.GetLevelStructure(LevelStructFunction(CurrentList));

        //В уровне 47-49 отключаем звезду, чтобы он не была видна
        if (LevelStructFunction() == 47 || LevelStructFunction() == 48 || LevelStructFunction() == 49)
            PersonsPrefabs[11].GetComponent<QuestObject>().isEvidence = false;

        //Заполняем ассоциативный массив 
        int[,] LevelStruct_ = LevelStruct.LevelMap;
        // LevelData is [columns, rows] while LevelMap is [rows, columns]. The map is transposed
        // and flipped vertically, so map row 0 becomes the top row.
        LevelData = new LevelDataBlock[LevelStruct_.GetLength(1), LevelStruct_.GetLength(0)];
        //Заполняем массив поля
        for (int i = 0; i < LevelStruct_.GetLength(0); i++)
        {
            for (int j = 0; j < LevelStruct_.GetLength(1); j++)
            {
                // Example with 3 map rows: LevelMap[0, 2] lands at LevelData[2, 2] and LevelMap[2,
                // 0] at LevelData[0, 0]. BlockInstantiate needs LevelData allocated first, because
                // it reads its dimensions to centre the tile.
                LevelData[j, LevelStruct_.GetLength(0) - 1 - i].index = LevelStruct_[i, j];
                BlockInstantiate(LevelData[j, LevelStruct_.GetLength(0) - 1 - i].index, new Vector2(j,LevelStruct_.GetLength(0) - 1 - i));
            }
        }

        //Для того чтобы поле было по размеру камере, мы вносим множитель масштаба
        CameraScale.ScaleWithFieldSize();//Масштабируем главную камеру
        // The remaining steps must follow tile creation. GetEndPointDirection and PersonInit read
        // terrainPart, and SetNewSortingOrder reads the spawned characters.
        CameraScale.ScaleBackgroundWithCameraSize();//Масштабируем дополнительную камеру

        //Для тайлов рядом с Exit'ом выставляем направления, чтобы указать путь к выходу
        GetEndPointDirection();

        //Инициализация персонажей
        InitCharacters();

        //Выставление слоев рендеринга на персонажей и клетки поля, чтобы игрок был перед или за врагами
        SetNewSortingOrder();

        //Инициализация главного квеста
        EvidenceMode.Init();
    }

    /// <summary>
    /// Global level index: the task counts of every list before Tasks.ListNumber plus CurrentLevel.
    /// Example: lists with 5 and 7 tasks, ListNumber 2 and CurrentLevel 3 give 15.
    /// </summary>
    public int LevelStructFunction()
    {
        int Sum = 0;
        for (int i = 0; i < Tasks.ListNumber; i++)
        {
            Sum += Tasks.instance.TasksGroup[i].Count;
        }

        Sum += CurrentLevel;

        return Sum;
    }

    /// <summary>
    /// Same sum as above, but over the first List lists instead of Tasks.ListNumber.
    /// </summary>
    public int LevelStructFunction(int List)
    {
        int Sum = 0;
        for (int i = 0; i < List; i++)
        {
            Sum += Tasks.instance.TasksGroup[i].Count;
        }

        Sum += CurrentLevel;

        return Sum;
    }

    /// <summary>
    /// Функция, которая получает боковые стрелки и назначает им направления, чтобы стрелки смотрели в сторону EXIT'а
    /// </summary>
    private void GetEndPointDirection()
    {
        // Lenght is the column count and Height the row count, matching LevelData's [x, y] layout.
        int Lenght = instance.LevelData.GetLength(0);
        int Height = instance.LevelData.GetLength(1);

        //Для левой/правой границы
        for (int i = 0; i < Height; i++)
        {
            // Border cells whose index is 8 or 0 get arrow sprites: the right edge uses
            // Directions[3], the left Directions[2], the top Directions[0] and the bottom
            // Directions[1]. Corner cells are set twice, and the top/bottom loop, running later,
            // decides their sprite.
            if (instance.LevelData[Lenght - 1, i].index == 8 || instance.LevelData[Lenght - 1, i].index == 0)
            {
                instance.LevelData[Lenght - 1, i].terrainPart.GetComponent<TerrainSpriteSetter>().GetRenderObject().sprite = Directions[3];
            }

            if (instance.LevelData[0, i].index == 8 || instance.LevelData[0, i].index == 0)
            {
                instance.LevelData[0, i].terrainPart.GetComponent<TerrainSpriteSetter>().GetRenderObject().sprite = Directions[2];
            }
        }

        //Для верхней и нижней границ
        for (int i = 0; i < Lenght; i++)
        {
            if (instance.LevelData[i, Height - 1].index == 8 || instance.LevelData[i, Height - 1].index == 0)
            {
                instance.LevelData[i, Height - 1].terrainPart.GetComponent<TerrainSpriteSetter>().GetRenderObject().sprite = Directions[0];
            }
            if (instance.LevelData[i, 0].index == 8 || instance.LevelData[i, 0].index == 0)
            {
                instance.LevelData[i, 0].terrainPart.GetComponent<TerrainSpriteSetter>().GetRenderObject().sprite = Directions[1];
            }
        }
    }

    /// <summary>
    /// Инициализация персонажей. Получает все необходимые индексы и размещает
    /// </summary>
    public void InitCharacters()
    {
        // Spawns the character types in this order. Each number is both a PersonsPrefabs index and
        // a LevelMap value. SetNewSortingOrder later reorders drawing by y, so this order does not
        // decide layering.
        PersonInit(1);

        PersonInit(3);

        PersonInit(2);

        PersonInit(10);

        PersonInit(4);

        PersonInit(9);

        PersonInit(12);

        PersonInit(11);
    }

    /// <summary>
    /// Проверка рядом ли игрок
    /// </summary>
    /// <param name="Block">Проверяемый блок</param>
    /// <returns>Рядом ли с объектом проверки игрок или нет</returns>
    public bool GetPlayerNearBlock(LevelDataBlock Block)
    {
        // Checks the four side neighbours of Block against the first registered player's matrix
        // cell, skipping neighbours outside the grid. This needs at least one entry in
        // Player.instances. A cell with no matching TerrainBlock keeps Coordinates (0, 0) and can
        // therefore match a player standing at (0, 0).
        bool Answer = false;

        if (Block.Coordinates.x + 1 < LevelData.GetLength(0))
        {
            if (LevelData[(int)Block.Coordinates.x + 1, (int)Block.Coordinates.y].Coordinates == Player.instances[0].instance.CurrentCoordsInMatrix)
                Answer = true;
        }

        if (Block.Coordinates.x - 1 >= 0)
        {
            if (LevelData[(int)Block.Coordinates.x - 1, (int)Block.Coordinates.y].Coordinates == Player.instances[0].instance.CurrentCoordsInMatrix)
                Answer = true;
        }

        if (Block.Coordinates.y - 1 >= 0)
        {
            if (LevelData[(int)Block.Coordinates.x, (int)Block.Coordinates.y - 1].Coordinates == Player.instances[0].instance.CurrentCoordsInMatrix)
                Answer = true;
        }

        if (Block.Coordinates.y + 1 < LevelData.GetLength(1))
        {
            if (LevelData[(int)Block.Coordinates.x, (int)Block.Coordinates.y + 1].Coordinates == Player.instances[0].instance.CurrentCoordsInMatrix)
                Answer = true;
        }

        return Answer;
    }

    /// <summary>
    /// Without LastPosition, it fills or refreshes every slot of type Index from the level map.
    /// With LastPosition, it recreates only the first destroyed slot, at the last position
    /// TurnsChronicles holds for Mark. A null prefab for Index makes the call do nothing.
    /// </summary>
    public void PersonInit(int Index,bool LastPosition = false,string Mark = "")
    {
        if (!PersonObjects.ContainsKey(Index))
        {
            PersonObjects.Add(Index, new List<GameObject>());
        }   

        //Если надо отрисовать все объекты в обычном порядке
        if (!LastPosition)
        {
            //Если префаб персонажа существует
            if (PersonsPrefabs[Index] != null)
            {
                //Для каждого объекта, который был расположен в левелструкте
                for (int i = 0; i < GetPositionFromLevelStruct(Index).Length; i++)
                {
                    //Если список объектов меньше нежели объектов в структуре, то готовим все объекты
                    if (PersonObjects[Index].Count < GetPositionFromLevelStruct(Index).Length)
                    {
                        //Заполняем
                        PersonObjects[Index].Add(Instantiate(PersonsPrefabs[Index]));
                        //Расставляем
                        PersonObjects[Index][i].GetComponent<Person>().SetStartPosition(LevelData[(int)GetPositionFromLevelStruct(Index)[i].x, (int)GetPositionFromLevelStruct(Index)[i].y].terrainPart.transform.localPosition, GetPositionFromLevelStruct(Index)[i]);
                        PersonObjects[Index][i].GetComponent<Person>().PredictDestroy();
                    }
                    // Once the list is full, destroyed slots are recreated and live ones are moved
                    // back to their start cells. Calling it again therefore resets a type to the
                    // level's starting layout.
                    if (PersonObjects[Index].Count == GetPositionFromLevelStruct(Index).Length)
                    {
                        if (PersonObjects[Index][i] == null)
                        {
                            PersonObjects[Index][i] = Instantiate(PersonsPrefabs[Index]);
                            PersonObjects[Index][i].GetComponent<Person>().SetStartPosition(LevelData[(int)GetPositionFromLevelStruct(Index)[i].x, (int)GetPositionFromLevelStruct(Index)[i].y].terrainPart.transform.localPosition, GetPositionFromLevelStruct(Index)[i]);
                            PersonObjects[Index][i].GetComponent<Person>().PredictDestroy();
                        }
                        else
                        {
                            PersonObjects[Index][i].GetComponent<Person>().SetStartPosition(LevelData[(int)GetPositionFromLevelStruct(Index)[i].x, (int)GetPositionFromLevelStruct(Index)[i].y].terrainPart.transform.localPosition, GetPositionFromLevelStruct(Index)[i]);
                            PersonObjects[Index][i].GetComponent<Person>().PredictDestroy();
                        }
                    }
                }
            }
        }
        //Если надо обратить время вспять
        else
        {
            //Если префаб персонажа существует
            if (PersonsPrefabs[Index] != null)
            {
                //Поднимает только первого заэкзекченного дженерика по типу
                bool Rised = false;
                // GetPositionFromLevelStruct rebuilds its array on every call, so each iteration
                // rescans the whole map.
                for (int i = 0; i < GetPositionFromLevelStruct(Index).Length; i++)
                {
                    // Rewind works only when the list already has a slot for every map cell of
                    // this type, which means a normal PersonInit must have run first.
                    if (PersonObjects[Index].Count == GetPositionFromLevelStruct(Index).Length)
                    {
                        if (PersonObjects[Index][i] == null)
                        {
                            // Rised ensures that at most one object is recreated per call, even
                            // when several slots are null.
                            if (!Rised)
                            {
                                //Подъём необходимого объекта
                                PersonObjects[Index][i] = Instantiate(PersonsPrefabs[Index]);

                                //Выставляем состояния в Мэйне
                                switch (Index)
                                {
                                    // Each case rebinds the registry entry whose object is gone
                                    // and whose Mark equals Mark to the new component. State is a
                                    // struct, so it is copied, changed and written back. The new
                                    // object's own Awake adds no entry for the types whose Awake
                                    // counts against map cells, as Enemy's does.
                                    case 1:
                                        for (int j = 0; j < Player.instances.Count; j++)
                                        {
                                            if (Player.instances[j].instance == null)
                                            {
                                                if (Player.instances[j].Mark.Equals(Mark))
                                                {
                                                    Player.State A = Player.instances[j];
                                                    A.instance = PersonObjects[Index][i].GetComponent<Player>();
                                                    Player.instances[j] = A;
                                                }
                                            }
                                        }
                                        break;
                                    case 3:
                                        for (int j = 0; j < Enemy.instances.Count; j++)
                                        {
                                            if (Enemy.instances[j].instance == null)
                                            {
                                                if (Enemy.instances[j].Mark.Equals(Mark))
                                                {
                                                    Enemy.State A = Enemy.instances[j];
                                                    A.instance = PersonObjects[Index][i].GetComponent<Enemy>();
                                                    Enemy.instances[j] = A;
                                                }
                                            }
                                        }
                                        break;
                                    case 2:
                                        for (int j = 0; j < Partner.instances.Count; j++)
                                        {
                                            if (Partner.instances[j].instance == null)
                                            {
                                                if (Partner.instances[j].Mark.Equals(Mark))
                                                {
                                                    Partner.State A = Partner.instances[j];
                                                    A.instance = PersonObjects[Index][i].GetComponent<Partner>();
                                                    Partner.instances[j] = A;
                                                }
                                            }
                                        }
                                        break;
                                    case 10:
                                        for (int j = 0; j < Pick.instances.Count; j++)
                                        {
                                            if (Pick.instances[j].instance == null)
                                            {
                                                if (Pick.instances[j].Mark.Equals(Mark))
                                                {
                                                    Pick.State A = Pick.instances[j];
                                                    A.instance = PersonObjects[Index][i].GetComponent<Pick>();
                                                    Pick.instances[j] = A;
                                                }
                                            }
                                        }
                                        break;
                                    case 4:
                                        for (int j = 0; j < StrongEnemy.instances.Count; j++)
                                        {
                                            if (StrongEnemy.instances[j].instance == null)
                                            {
                                                if (StrongEnemy.instances[j].Mark.Equals(Mark))
                                                {
                                                    StrongEnemy.State A = StrongEnemy.instances[j];
                                                    A.instance = PersonObjects[Index][i].GetComponent<StrongEnemy>();
                                                    StrongEnemy.instances[j] = A;
                                                }
                                            }
                                        }
                                        break;
                                    case 9:
                                        for (int j = 0; j < MovableTerrain.instances.Count; j++)
                                        {
                                            if (MovableTerrain.instances[j].instance == null)
                                            {
                                                if (MovableTerrain.instances[j].Mark.Equals(Mark))
                                                {
                                                    MovableTerrain.State A = MovableTerrain.instances[j];
                                                    A.instance = PersonObjects[Index][i].GetComponent<MovableTerrain>();
                                                    MovableTerrain.instances[j] = A;
                                                }
                                            }
                                        }
                                        break;
                                    case 12:
                                        for (int j = 0; j < Informator.instances.Count; j++)
                                        {
                                            if (Informator.instances[j].instance == null)
                                            {
                                                if (Informator.instances[j].Mark.Equals(Mark))
                                                {
                                                    Informator.State A = Informator.instances[j];
                                                    A.instance = PersonObjects[Index][i].GetComponent<Informator>();
                                                    Informator.instances[j] = A;
                                                }
                                            }
                                        }
                                        break;
                                    case 11:
                                        for (int j = 0; j < QuestObject.instances.Count; j++)
                                        {
                                            if (QuestObject.instances[j].instance == null)
                                            {
                                                if (QuestObject.instances[j].Mark.Equals(Mark))
                                                {
                                                    QuestObject.State A = QuestObject.instances[j];
                                                    A.instance = PersonObjects[Index][i].GetComponent<QuestObject>();
                                                    QuestObject.instances[j] = A;
                                                }
                                            }
                                        }
                                        break;
                                }

                                //Расставляем
                                PersonObjects[Index][i].GetComponent<Person>().Mark = Mark;
                                // The chronicle entry holds the world coordinates at [0] and the
                                // matrix coordinates at [1], the same order Enemy writes them with
                                // AddDataInDictionaries.
                                PersonObjects[Index][i].GetComponent<Person>().SetStartPosition(TurnsChronicles.instance.GetLastMoveFromDictionaries(Mark)[0], TurnsChronicles.instance.GetLastMoveFromDictionaries(Mark)[1]);
                                PersonObjects[Index][i].GetComponent<Person>().PredictDestroy();

                                //Пометка, что создали один под дуновением времён
                                Rised = true;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Инстанциорует тайл по индексу и позиционирует по index и pos
    /// </summary>
    /// <param name="index"></param>
    /// <param name="pos"></param>
    private void BlockInstantiate(int index, Vector2 pos)
    {
        // The Grid parent is created on the first tile and then reused for every later tile.
        if (grid == null)
        {
            grid = new GameObject();
            grid.name = "Grid";
        }

        // Every TerrainBlock whose index matches creates a tile. If several entries share an
        // index, several tiles are created and the cell keeps the last one. An index with no entry
        // creates nothing and leaves terrainPart null.
        foreach (TerrainBlock BlockFromList in TerrainBlocks)
        {
            if (BlockFromList.index == index)
            {
                GameObject block = Instantiate(BlockFromList.terrainPrefab, grid.transform);
                Bounds bound = block.GetComponent<SpriteRenderer>().bounds;
                // Centres the grid on the parent's origin. Example with 5 columns and a tile 1
                // unit wide: x = 0 goes to -2 and x = 4 goes to 2. The tile's own sprite bounds
                // set the spacing.
                block.transform.localPosition = new Vector2(pos.x * bound.size.x - (LevelData.GetLength(0) - 1) * bound.size.x / 2, pos.y * bound.size.y - (LevelData.GetLength(1) - 1) * bound.size.y / 2);//Позиционируем относительно центра камеры
                LevelData[(int)pos.x, (int)pos.y].Coordinates = pos;//Сохраняем текущие координаты 
                LevelData[(int)pos.x, (int)pos.y].terrainPart = block;//Сохраняем обратную ссылку на клетку
            }
        }
    }

    /// <summary>
    /// Ассоцитивный массив содержит в себе массив цифр, представляющий собой карту нашего поля. 
    /// Принимая цифру, возвращает массив векторов, каждый из которых обозначает координату этого элемента в массиве
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    public Vector2[] GetPositionFromLevelStruct(int Type)
    {
        // Scans the map row by row from the top, so results come top row first and left to right
        // within a row. Each cell gets the same (column, rows - 1 - row) conversion Start uses. A
        // type absent from the map yields an empty array.
        List<Vector2> A = new List<Vector2>();

        //Перебираем весь массив
        for (int i = 0; i < LevelStruct.LevelMap.GetLength(0); i++)
        {
            for (int j = 0; j < LevelStruct.LevelMap.GetLength(1); j++)
            {
                //Если один из элементов совпадает с Type
                if (LevelStruct.LevelMap[i, j] == Type)
                {
                    //Добавляем координаты совпадающего элемента в список
                    A.Add(new Vector2(j, LevelStruct.LevelMap.GetLength(0) - 1 - i));
                }
            }
        }
        //Заполняем выходной массив
        Vector2[] B = new Vector2[A.Count];
        for (int i = 0; i < A.Count; i++)
        {
            B[i] = A[i];
        }
        return B;
    }

    /// <summary>
    /// Возвращает структуру, ребер клетки, получая ссылку на клетку
    /// </summary>
    /// <param name="obj">ссылка на блок</param>
    public LevelDataBlock GetBlockInfoFromGameObject(GameObject obj)
    {
        // Linear search over every cell; the last match wins. With no match, the default block
        // comes back, with index 0, no tile and Coordinates (0, 0).
        LevelDataBlock A = new LevelDataBlock();

        //Перебираем весь массив, если в нем встречается искомый объект, запоминаем индекс
        foreach (LevelDataBlock KeyValue in LevelData)
        {
            if (KeyValue.terrainPart.Equals(obj))
            {
                A = KeyValue;
            }
        }

        return A;
    }

    public void SetNewSortingOrder()
    {
        // Collects the spawned objects of types 1 to 4 and 9 to 12. Destroyed slots are included
        // as null.
        List<GameObject> A = new List<GameObject>();

        for (int i = 1; i < 5; i++)
        {
            if (PersonObjects.ContainsKey(i))
            {
                foreach (GameObject a in PersonObjects[i])
                {
                    A.Add(a);
                }
            }
        }

        for (int i = 9; i < 13; i++)
        {
            if (PersonObjects.ContainsKey(i))
            {
                foreach (GameObject a in PersonObjects[i])
                {
                    A.Add(a);
                }
            }
        }

        // After sorting, objects higher on screen come first and get lower sorting orders, so
        // lower objects draw in front. Example: y values 2, 0 and 1 become 2, 1 and 0 and get
        // orders 3, 4 and 5.
        GameObject[] B = Sort.Bubble_Sort(A.ToArray());

        for (int j = 0; j < B.Length; j++)
        {
            //Игрок
            if (B[j] != null)
            {
                if (B[j].GetComponent<PersonsSpriteSetter>() != null)
                {
                    // j also counts null entries, so orders can have gaps. An object with several
                    // matching components gets the same order on each renderer.
                    B[j].GetComponent<PersonsSpriteSetter>().RenderPerson.sortingOrder = TerrainMatrix.PersonLayerInOrder + j;
                }
                if (B[j].GetComponent<EnemySpriteSetter>() != null)
                {
                    B[j].GetComponent<EnemySpriteSetter>().RenderPerson.sortingOrder = TerrainMatrix.PersonLayerInOrder + j;
                }
                if (B[j].GetComponent<PartnerSpriteSetter>() != null)
                {
                    B[j].GetComponent<PartnerSpriteSetter>().RenderPerson.sortingOrder = TerrainMatrix.PersonLayerInOrder + j;
                }

                //Информатор
                if (B[j].GetComponent<Informator>() != null)
                {
                    B[j].GetComponent<Informator>().GetRenderer().sortingOrder = TerrainMatrix.PersonLayerInOrder + j;
                }

                //Земля
                if (B[j].GetComponent<TerrainSpriteSetter>() != null)
                {
                    B[j].GetComponent<TerrainSpriteSetter>().GetRenderObject().sortingOrder = TerrainMatrix.PersonLayerInOrder + j;
                }
            }
        }
    }

    
    private void OnDestroy()
    {
        // The registries are static and survive scene reloads. Enemy.Awake compares the registry
        // size to the enemy cell count, so a leftover list would block new registrations.
        Player.instances.Clear();
        Enemy.instances.Clear();
        Partner.instances.Clear();
        Pick.instances.Clear();
        StrongEnemy.instances.Clear();
        MovableTerrain.instances.Clear();
        Informator.instances.Clear();
        QuestObject.instances.Clear();
    }
}

namespace _BubbleSort
{
    class Sort
    {
        /// <summary>
        /// Отсортированный массив из матрицы positions.
        /// Используются для перестановки на начало уровня, перед движением
        /// </summary>
        /// <param name="sortArray"></param>
        public static GameObject[] Bubble_Sort(GameObject[] sortArray)
        {
            // Sorts the array in place by world y, highest first, and returns the same array.
            for (var i = 0; i < sortArray.Length; i++)
            {  //количество проходов

                for (var j = 0; j < sortArray.Length - 1 - i; j++)
                {   //внутренний цикл прохода
                    // A pair with a null element is never swapped. A null therefore stays in its
                    // slot, and no object can pass it, so sorting happens only within the runs
                    // between nulls.
                    if(sortArray[j] != null && sortArray[j+1] != null)
                    if (sortArray[j].transform.position.y < sortArray[j + 1].transform.position.y)
                        Swap(ref sortArray[j], ref sortArray[j + 1]);
                }
            }

            return sortArray;
        }

        /// <summary>
        /// Swaps the two array slots through their references.
        /// </summary>
        public static void Swap(ref GameObject FirstArg, ref GameObject SecondArg) // меняем местами
        {
            var temp = FirstArg;
            FirstArg = SecondArg;
            SecondArg = temp;
        }
    }
}
