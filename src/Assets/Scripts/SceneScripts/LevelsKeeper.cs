/*
 * Holds fifty puzzle levels in a static read-only table and returns one by index. Each level pairs
 * a rectangular grid of cell codes, described by the legend above the table, with a list of hint
 * turns. The block labelled level N is element N - 1, so level 1 is index 0 and level 50 is index
 * 49. GetLevelStructure adds no range check and makes no copy of the arrays.
 */
using UnityEngine;

/// <summary>
/// The readonly Levels array is built once, when the class is first used. Other code reads its cell
/// codes: 9 is the value MovableTerrain.Awake passes to TerrainMatrix.GetPositionFromLevelStruct
/// when counting boxes. Boxes appear in levels 26, 27, 28, 29, 36, 39 and 44, with two in level 29.
/// The destructible barrier (13) appears in levels 24, 37 and 46. The partner (2) first appears in
/// level 10.
/// </summary>
public static class LevelsKeeper
{
    /// <summary>
    /// One level: its cell grid and its hint turns. Because it is a struct it is returned by value,
    /// but both fields are arrays, so every returned copy still refers to the same arrays held in
    /// the table.
    /// </summary>
    [System.Serializable]
    public struct LevelStructure
    {
        /// <summary>
        /// Indexed [row, column], where row 0 is the first line written in each initializer.
        /// GetLength(0) gives the row count and GetLength(1) the column count. Sizes run from 4 to
        /// 7 rows and 5 to 8 columns; level 1 is 4 × 5 and level 47 is 7 × 8. In level 1,
        /// LevelMap[2, 1] is 1 (the player) and LevelMap[0, 3] is 8 (the exit).
        /// </summary>
        public int[,] LevelMap;
        /// <summary>
        /// The turns listed for the hint panel, in order. Lengths range from one turn (level 10:
        /// Right) to three. A direction may repeat, as in level 28 (Right, Right, Up), level 36
        /// (Up, Up, Right) and level 44 (Left, Left, Down).
        /// </summary>
        public Person.MoveDirection[] TurnsInHintPanel;
    }

    /// <summary>
    /// Returns Levels[Index] with no range check. Valid indices are 0 to 49; 50 or any negative
    /// index throws IndexOutOfRangeException.
    /// </summary>
    public static LevelStructure GetLevelStructure(int Index)
    {
        // The returned struct shares its arrays with the table. Writing into the result's LevelMap
        // or TurnsInHintPanel therefore changes that level for every later call. A caller that
        // edits a map and needs the level unchanged must work on its own copy, for example one
        // made with Clone.
        return Levels[Index];
    }

    // 0 пол (на границе - выход), 1 игрок, 2 напарник, 3 хот-дог, 4 пончик, 5 стена, 6 преграда, 7 яма,
    // 8 выход, 9 ящик, 10 монета, 11 улика / газировка, 12 информатор, 13 разрушаемая преграда
    static readonly LevelStructure[] Levels = new LevelStructure[]
    {
        //Уровень 1
        new LevelStructure
        {
            // Level 1: walls (5) surround a 2 × 3 floor area. The player is at row 2, column 1, a
            // coin (10) sits to its right, and the exit (8) is on the top edge at column 3, up and
            // to the right of the player, matching the hint Right, Up. Exits lie on different
            // edges across the table: top here, bottom in level 4, right in level 9, left in level
            // 12. Level 8 has no 8 cell; besides the player it holds only an informer (12).
            LevelMap = new int[,]
            {
                { 5, 5, 5, 8, 5 },
                { 5, 0, 0, 0, 5 },
                { 5, 1, 10, 0, 5 },
                { 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 2
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 8, 5 },
                { 5, 1, 10, 10, 0, 5 },
                { 5, 0, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 3
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 8, 5, 5 },
                { 5, 0, 0, 6, 5 },
                { 5, 0, 0, 0, 5 },
                { 5, 1, 0, 10, 5 },
                { 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Up, Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 4
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5 },
                { 5, 10, 0, 0, 1, 5 },
                { 5, 0, 6, 0, 0, 5 },
                { 5, 0, 0, 10, 0, 5 },
                { 5, 8, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Down }
        },
        //Уровень 5
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 8, 5, 5, 5 },
                { 5, 0, 0, 0, 0, 5 },
                { 5, 1, 0, 6, 3, 5 },
                { 5, 0, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 6
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 8, 5 },
                { 5, 1, 0, 7, 0, 5 },
                { 5, 0, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 7
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 8, 5, 5 },
                { 5, 0, 1, 0, 0, 6, 5 },
                { 5, 0, 3, 6, 0, 0, 5 },
                { 5, 0, 0, 6, 7, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 8
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5 },
                { 5, 1, 0, 0, 5 },
                { 5, 0, 0, 0, 5 },
                { 5, 0, 0, 12, 5 },
                { 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Down }
        },
        //Уровень 9
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 6, 1, 0, 0, 5 },
                { 5, 5, 0, 0, 0, 5, 5 },
                { 5, 5, 0, 3, 0, 0, 8 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Down, Person.MoveDirection.Right }
        },
        //Уровень 10
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5 },
                { 5, 2, 0, 0, 3, 5 },
                { 5, 1, 0, 0, 0, 8 },
                { 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right }
        },
        //Уровень 11
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 0, 5, 5 },
                { 5, 0, 10, 0, 5, 5 },
                { 5, 6, 0, 3, 10, 5 },
                { 5, 0, 0, 0, 1, 5 },
                { 5, 5, 8, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Up, Person.MoveDirection.Left, Person.MoveDirection.Down }
        },
        //Уровень 12
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 5, 3, 5 },
                { 8, 0, 0, 0, 2, 5 },
                { 5, 6, 1, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Up, Person.MoveDirection.Left }
        },
        //Уровень 13
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 10, 5, 0, 0, 5 },
                { 5, 7, 7, 0, 10, 0, 5 },
                { 5, 0, 1, 0, 6, 5, 5 },
                { 5, 5, 5, 8, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Down }
        },
        //Уровень 14
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 8, 5, 5, 5 },
                { 5, 0, 6, 0, 1, 0, 5 },
                { 5, 0, 2, 0, 0, 5, 5 },
                { 5, 0, 0, 0, 0, 5, 5 },
                { 5, 0, 0, 3, 0, 3, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Up }
        },
        //Уровень 15
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 10, 0, 3, 6, 5 },
                { 5, 0, 6, 7, 0, 0, 5 },
                { 5, 0, 5, 0, 0, 1, 5 },
                { 5, 5, 5, 8, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Down }
        },
        //Уровень 16
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 8, 5, 5, 5 },
                { 5, 1, 0, 5, 0, 5 },
                { 5, 0, 0, 5, 0, 5 },
                { 5, 0, 11, 6, 0, 5 },
                { 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 17
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 5, 0, 0, 6, 0, 5 },
                { 5, 0, 0, 0, 0, 6, 5 },
                { 5, 0, 0, 11, 11, 1, 8 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Right }
        },
        //Уровень 18
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 11, 0, 1, 5, 0, 5 },
                { 5, 0, 5, 0, 0, 0, 5 },
                { 5, 0, 0, 3, 0, 6, 5 },
                { 5, 0, 0, 0, 0, 0, 5 },
                { 5, 5, 5, 8, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Right, Person.MoveDirection.Down }
        },
        //Уровень 19
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 8, 5, 5, 5 },
                { 5, 0, 0, 0, 5, 6, 5 },
                { 5, 1, 0, 0, 0, 4, 5 },
                { 5, 0, 11, 0, 5, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 20
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 6, 6, 0, 5, 0, 5 },
                { 5, 0, 0, 0, 0, 0, 8 },
                { 5, 0, 0, 7, 0, 0, 5 },
                { 5, 0, 0, 11, 11, 1, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Up, Person.MoveDirection.Right }
        },
        //Уровень 21
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 10, 0, 1, 5 },
                { 5, 10, 0, 0, 6, 0, 8 },
                { 5, 0, 6, 4, 0, 6, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Right }
        },
        //Уровень 22
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 8, 5, 5, 5, 5 },
                { 5, 6, 0, 0, 1, 0, 5 },
                { 5, 0, 10, 0, 0, 0, 5 },
                { 5, 3, 0, 0, 0, 0, 5 },
                { 5, 5, 0, 3, 6, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Up }
        },
        //Уровень 23
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 10, 0, 5, 0, 1, 5 },
                { 5, 6, 4, 0, 2, 0, 5 },
                { 5, 0, 0, 0, 0, 0, 5 },
                { 5, 5, 0, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 8, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Down }
        },
        //Уровень 24
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 5, 5, 4, 0, 6, 5 },
                { 8, 0, 13, 7, 0, 0, 5 },
                { 5, 1, 0, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Up, Person.MoveDirection.Left }
        },
        //Уровень 25
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5 },
                { 5, 0, 1, 0, 0, 5 },
                { 5, 0, 0, 0, 0, 5 },
                { 5, 0, 0, 0, 12, 5 },
                { 5, 5, 6, 0, 0, 5 },
                { 5, 5, 5, 8, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Up, Person.MoveDirection.Left }
        },
        //Уровень 26
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 0, 6, 0, 5 },
                { 5, 1, 0, 9, 0, 0, 5 },
                { 5, 10, 0, 6, 5, 0, 5 },
                { 5, 5, 8, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Down }
        },
        //Уровень 27
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 1, 0, 0, 6, 0, 5 },
                { 5, 0, 0, 0, 0, 0, 8 },
                { 5, 9, 0, 0, 5, 0, 5 },
                { 5, 0, 3, 0, 5, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Right }
        },
        //Уровень 28
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 8, 5, 5 },
                { 5, 5, 5, 0, 0, 0, 5 },
                { 5, 0, 1, 0, 9, 0, 5 },
                { 5, 6, 0, 0, 0, 0, 5 },
                { 5, 0, 7, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 29
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 10, 0, 0, 5 },
                { 5, 6, 1, 5, 0, 0, 5 },
                { 5, 0, 0, 0, 0, 9, 5 },
                { 5, 6, 0, 0, 9, 0, 5 },
                { 5, 5, 5, 8, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Right, Person.MoveDirection.Down }
        },
        //Уровень 30
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 8, 5, 5 },
                { 5, 0, 6, 0, 1, 5 },
                { 5, 0, 0, 10, 0, 5 },
                { 5, 0, 5, 6, 0, 5 },
                { 5, 12, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Left }
        },
        //Уровень 31
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 0, 1, 10, 5 },
                { 5, 0, 0, 0, 0, 2, 5 },
                { 8, 0, 5, 0, 0, 3, 5 },
                { 5, 0, 5, 0, 0, 6, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Down, Person.MoveDirection.Left }
        },
        //Уровень 32
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 6, 0, 5, 0, 0, 5 },
                { 5, 0, 0, 5, 11, 1, 5 },
                { 5, 0, 4, 0, 0, 7, 5 },
                { 5, 0, 0, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 8, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Down }
        },
        //Уровень 33
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 8, 5, 5, 5, 5 },
                { 5, 1, 10, 5, 0, 0, 5 },
                { 5, 0, 0, 0, 10, 0, 5 },
                { 5, 5, 0, 0, 3, 0, 5 },
                { 5, 0, 6, 3, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 34
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 3, 0, 4, 1, 5 },
                { 5, 0, 0, 0, 5, 5, 0, 5 },
                { 5, 0, 0, 0, 0, 0, 0, 8 },
                { 5, 0, 2, 0, 0, 0, 6, 5 },
                { 5, 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Right }
        },
        //Уровень 35
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 11, 0, 0, 0, 5 },
                { 5, 3, 0, 5, 0, 6, 5 },
                { 5, 5, 0, 0, 11, 1, 5 },
                { 5, 0, 0, 0, 0, 0, 5 },
                { 5, 5, 8, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Up, Person.MoveDirection.Down }
        },
        //Уровень 36
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 0, 0, 7, 5 },
                { 5, 6, 0, 0, 9, 0, 8 },
                { 5, 0, 0, 6, 10, 0, 5 },
                { 5, 0, 6, 0, 1, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Up, Person.MoveDirection.Up, Person.MoveDirection.Right }
        },
        //Уровень 37
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 8, 5, 5 },
                { 5, 0, 0, 1, 0, 0, 5, 5 },
                { 5, 0, 6, 13, 0, 0, 0, 5 },
                { 5, 0, 0, 0, 0, 0, 4, 5 },
                { 5, 6, 5, 0, 0, 10, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 38
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 6, 0, 0, 0, 5 },
                { 5, 0, 1, 3, 0, 0, 8 },
                { 5, 6, 0, 6, 7, 0, 5 },
                { 5, 0, 2, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Up, Person.MoveDirection.Right }
        },
        //Уровень 39
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 9, 11, 1, 6, 0, 5 },
                { 5, 0, 0, 0, 0, 0, 3, 5 },
                { 5, 0, 0, 0, 0, 0, 0, 5 },
                { 5, 0, 5, 0, 0, 5, 0, 5 },
                { 5, 5, 5, 5, 8, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Right, Person.MoveDirection.Down }
        },
        //Уровень 40
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 8, 5, 5, 5 },
                { 5, 12, 0, 0, 0, 6, 5 },
                { 5, 0, 0, 0, 1, 0, 5 },
                { 5, 0, 0, 0, 5, 0, 5 },
                { 5, 10, 0, 0, 6, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Up }
        },
        //Уровень 41
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5, 5 },
                { 5, 7, 0, 0, 0, 0, 0, 5 },
                { 5, 1, 0, 0, 5, 0, 0, 5 },
                { 8, 0, 0, 0, 3, 0, 0, 5 },
                { 5, 5, 0, 0, 3, 5, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Left }
        },
        //Уровень 42
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 8, 5, 5, 5 },
                { 5, 0, 0, 0, 11, 0, 5, 5 },
                { 5, 1, 0, 6, 0, 0, 0, 5 },
                { 5, 0, 0, 0, 0, 4, 0, 5 },
                { 5, 0, 0, 11, 0, 6, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 43
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 6, 0, 3, 0, 10, 5 },
                { 5, 0, 0, 0, 1, 0, 6, 5 },
                { 5, 0, 3, 0, 0, 0, 0, 8 },
                { 5, 0, 0, 0, 2, 6, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Down, Person.MoveDirection.Right }
        },
        //Уровень 44
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 5, 0, 9, 0, 1, 5 },
                { 5, 5, 0, 0, 0, 0, 5 },
                { 5, 0, 0, 0, 10, 3, 5 },
                { 5, 0, 0, 0, 5, 0, 5 },
                { 5, 5, 5, 8, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Left, Person.MoveDirection.Down }
        },
        //Уровень 45
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 0, 5, 0, 6, 5 },
                { 8, 0, 0, 4, 1, 6, 0, 5 },
                { 5, 0, 0, 0, 0, 10, 7, 5 },
                { 5, 5, 0, 0, 0, 0, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Up, Person.MoveDirection.Left }
        },
        //Уровень 46
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 8, 5, 5, 5, 5 },
                { 5, 6, 1, 0, 13, 0, 0, 5 },
                { 5, 0, 0, 0, 3, 0, 0, 5 },
                { 5, 5, 0, 11, 0, 0, 0, 5 },
                { 5, 0, 0, 0, 0, 6, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Down, Person.MoveDirection.Up }
        },
        //Уровень 47
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 0, 0, 0, 2, 0, 5 },
                { 5, 0, 0, 0, 0, 5, 0, 5 },
                { 5, 0, 0, 0, 7, 0, 4, 5 },
                { 5, 5, 6, 0, 1, 0, 0, 5 },
                { 5, 0, 0, 0, 0, 0, 10, 5 },
                { 5, 5, 5, 8, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Left, Person.MoveDirection.Down }
        },
        //Уровень 48
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 0, 1, 0, 0, 11, 5 },
                { 5, 0, 0, 0, 3, 0, 5 },
                { 5, 6, 0, 6, 0, 0, 8 },
                { 5, 0, 0, 0, 0, 6, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Down, Person.MoveDirection.Right }
        },
        //Уровень 49
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 8, 5, 5 },
                { 5, 0, 0, 11, 0, 5, 5 },
                { 5, 0, 3, 0, 0, 0, 5 },
                { 5, 0, 0, 1, 0, 3, 5 },
                { 5, 0, 6, 0, 0, 6, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Up, Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
        //Уровень 50
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 5, 5, 5, 5 },
                { 5, 6, 0, 12, 0, 3, 5 },
                { 5, 0, 0, 5, 0, 1, 5 },
                { 5, 0, 0, 0, 0, 11, 5 },
                { 8, 0, 0, 0, 6, 0, 5 },
                { 5, 5, 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Down, Person.MoveDirection.Up, Person.MoveDirection.Left }
        },
    };
}
