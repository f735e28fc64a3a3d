using UnityEngine;

public static class LevelsKeeper
{
    [System.Serializable]
    public struct LevelStructure
    {
        public int[,] LevelMap;
        public Person.MoveDirection[] TurnsInHintPanel;
    }

    public static LevelStructure GetLevelStructure(int Index)
    {
        return Levels[Index];
    }

    static readonly LevelStructure[] Levels = new LevelStructure[]
    {
        //Уровень 1
        new LevelStructure
        {
            LevelMap = new int[,]
            {
                { 5, 5, 5, 8, 5 },
                { 5, 0, 0, 0, 5 },
                { 5, 1, 0, 0, 5 },
                { 5, 5, 5, 5, 5 },
            },
            TurnsInHintPanel = new Person.MoveDirection[] { Person.MoveDirection.Right, Person.MoveDirection.Up }
        },
    };
}
