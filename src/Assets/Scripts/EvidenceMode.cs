/*
 * Tracks quest objects in a level through one static instance, so other code can use the static
 * methods without a reference. Init scans the scene for QuestObject components, counts only those
 * marked as evidence, and blocks leaving the level when that count is above zero. Each
 * WasEvidenceCollected call adds to the collected tally, and the exit opens once the tally reaches
 * the count. GetCanLeave reads the gate and allows leaving when no instance exists.
 */
using System;
using UnityEngine;

public class EvidenceMode : MonoBehaviour
{
    public static EvidenceMode instance;
    public bool EvidenceModeActive;
    public bool CanLeaveLevel = true;
    public int QuestObjectsCollected;
    public int QuestObjectsCount;
    public enum CollectTypes{
        Evidence,
        Soda
    }

    public CollectTypes Type;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public static void Init()
    {
        if (instance != null)
        {
            var questObjects = FindObjectsOfType<QuestObject>();
            instance.QuestObjectsCollected = 0;
            if (questObjects != null)
            {
                instance.QuestObjectsCount = 0;
                for (int i = 0; i < questObjects.Length; i++)
                {
                    // Only evidence objects add to the count, but every object overwrites Type, so
                    // Type ends as the kind of the last object scanned and stays unchanged when
                    // none are found.
                    if (questObjects[i].isEvidence)
                    {
                        instance.QuestObjectsCount++;
                        instance.Type = CollectTypes.Evidence;
                    }
                    else
                    {
                        instance.Type = CollectTypes.Soda;
                    }
                }
            }
            if (instance.QuestObjectsCount > 0)
            {
                instance.EvidenceModeActive = true;
                instance.CanLeaveLevel = false;
            }
            else
            {
                instance.EvidenceModeActive = false;
                instance.CanLeaveLevel = true;
            }
            questObjects = null;

        }
    }

    public static void WasEvidenceCollected()
    {
        if (instance != null)
        {
            instance.QuestObjectsCollected++;
            // The check is exact equality: with a count of 3, the third call opens the exit, and
            // later calls leave it open.
            if (instance.QuestObjectsCollected == instance.QuestObjectsCount)
            {
                instance.CanLeaveLevel = true;
            }
        }
    }

    public static bool GetCanLeave()
    {
        if (instance != null)
        {
            return instance.CanLeaveLevel;
        }
        return true;
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
