/*
 * Rewinds the last turn for every active game object: for each of the seven registries it reads
 * each object's last recorded move from TurnsChronicles by its Mark and starts a coroutine that
 * moves the object back there. Only after every person reports being still does the DelayedRestore
 * coroutine remove that last move from the history. The static entry point needs the instance set
 * in Awake, because the coroutine has to run on a live MonoBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TurnBack : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several TurnBack components exist, the last one to wake is the one used.
    /// </summary>
    public static TurnBack instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Rewinds every active registered object, in registry order from players to quest objects, and
    /// schedules the history cleanup once.
    /// </summary>
    public static void TurnBackForAllMovedCharacters()
    {
        // The sound plays before the instance check, so it plays even when no TurnBack exists and
        // nothing is rewound.
        FindObjectOfType<SoundConnector>().PlaySound(4);
        // Without an instance, no object is moved and no history is deleted.
        if (instance != null)
        {
            int _NumberCount = 0;
            // The same steps repeat for each of the seven registries below, each of which holds
            // State entries that may point to a destroyed or missing object.
            foreach (Player.State _Player in Player.instances)
            {
                if (_Player.instance != null)
                {
                    // Inactive objects are skipped entirely, so their recorded moves stay in the
                    // history until the deletion below.
                    if (_Player.instance.gameObject.activeSelf)
                    {
                        _Player.instance.PredictDestroy();
                        // Both arguments are read from the history now, before the coroutine
                        // starts, so each mover targets the entry that is still last at this
                        // moment; elements 0 and 1 become the first two arguments and the third is
                        // false.
                        _Player.instance.StartCoroutine(_Player.instance.MoveToCoord(TurnsChronicles.instance.GetLastMoveFromDictionaries(_Player.instance.Mark)[0],
                                                                                     TurnsChronicles.instance.GetLastMoveFromDictionaries(_Player.instance.Mark)[1], false));
                        _NumberCount++;
                        // CancelInvoke stops pending Invoke calls on this component but not the
                        // MoveToCoord coroutine just started, so the rewind movement continues.
                        _Player.instance.CancelInvoke();
                    }
                }
            }

            // Same rewind steps as for players, applied to enemies.
            foreach (Enemy.State _Enemy in Enemy.instances)
            {
                if (_Enemy.instance != null)
                {
                    if (_Enemy.instance.gameObject.activeSelf)
                    {
                        _Enemy.instance.PredictDestroy();
                        _Enemy.instance.StartCoroutine(_Enemy.instance.MoveToCoord(TurnsChronicles.instance.GetLastMoveFromDictionaries(_Enemy.instance.Mark)[0],
                                                                                     TurnsChronicles.instance.GetLastMoveFromDictionaries(_Enemy.instance.Mark)[1], false));
                        _NumberCount++;
                        _Enemy.instance.CancelInvoke();
                    }
                }
            }

            // Same rewind steps, applied to partners.
            foreach (Partner.State _Partner in Partner.instances)
            {
                if (_Partner.instance != null)
                {
                    if (_Partner.instance.gameObject.activeSelf)
                    {
                        _Partner.instance.PredictDestroy();
                        _Partner.instance.StartCoroutine(_Partner.instance.MoveToCoord(TurnsChronicles.instance.GetLastMoveFromDictionaries(_Partner.instance.Mark)[0],
                                                                                     TurnsChronicles.instance.GetLastMoveFromDictionaries(_Partner.instance.Mark)[1], false));
                        _NumberCount++;
                        _Partner.instance.CancelInvoke();
                    }
                }
            }

            // Same rewind steps, applied to movable terrain.
            foreach (MovableTerrain.State _MovableTerrain in MovableTerrain.instances)
            {
                if (_MovableTerrain.instance != null)
                {
                    if (_MovableTerrain.instance.gameObject.activeSelf)
                    {
                        _MovableTerrain.instance.PredictDestroy();
                        _MovableTerrain.instance.StartCoroutine(_MovableTerrain.instance.MoveToCoord(TurnsChronicles.instance.GetLastMoveFromDictionaries(_MovableTerrain.instance.Mark)[0],
                                                                                     TurnsChronicles.instance.GetLastMoveFromDictionaries(_MovableTerrain.instance.Mark)[1], false));
                        _NumberCount++;
                        _MovableTerrain.instance.CancelInvoke();
                    }
                }
            }

            // Same rewind steps, applied to strong enemies.
            foreach (StrongEnemy.State _StrongEnemy in StrongEnemy.instances)
            {
                if (_StrongEnemy.instance != null)
                {
                    if (_StrongEnemy.instance.gameObject.activeSelf)
                    {
                        _StrongEnemy.instance.PredictDestroy();
                        _StrongEnemy.instance.StartCoroutine(_StrongEnemy.instance.MoveToCoord(TurnsChronicles.instance.GetLastMoveFromDictionaries(_StrongEnemy.instance.Mark)[0],
                                                                                     TurnsChronicles.instance.GetLastMoveFromDictionaries(_StrongEnemy.instance.Mark)[1], false));
                        _NumberCount++;
                        _StrongEnemy.instance.CancelInvoke();
                    }
                }
            }

            // Same rewind steps, applied to informators.
            foreach (Informator.State _Informator in Informator.instances)
            {
                if (_Informator.instance != null)
                {
                    if (_Informator.instance.gameObject.activeSelf)
                    {
                        _Informator.instance.PredictDestroy();
                        _Informator.instance.StartCoroutine(_Informator.instance.MoveToCoord(TurnsChronicles.instance.GetLastMoveFromDictionaries(_Informator.instance.Mark)[0],
                                                                                     TurnsChronicles.instance.GetLastMoveFromDictionaries(_Informator.instance.Mark)[1], false));
                        _NumberCount++;
                        _Informator.instance.CancelInvoke();
                    }
                }
            }

            // Same rewind steps, applied to quest objects.
            foreach (QuestObject.State _QuestObject in QuestObject.instances)
            {
                if (_QuestObject.instance != null)
                {
                    if (_QuestObject.instance.gameObject.activeSelf)
                    {
                        _QuestObject.instance.PredictDestroy();
                        _QuestObject.instance.StartCoroutine(_QuestObject.instance.MoveToCoord(TurnsChronicles.instance.GetLastMoveFromDictionaries(_QuestObject.instance.Mark)[0],
                                                                                     TurnsChronicles.instance.GetLastMoveFromDictionaries(_QuestObject.instance.Mark)[1], false));
                        _NumberCount++;
                        _QuestObject.instance.CancelInvoke();
                    }
                }
            }

            // The coroutine runs on the TurnBack instance, so it does not depend on any of the
            // moved objects.
            instance.StartCoroutine(instance.DelayedRestore());
        }
    }

    /// <summary>
    /// Deletes the last recorded moves only after the rewind has visibly finished, so no history is
    /// removed while objects are still moving.
    /// </summary>
    IEnumerator DelayedRestore()
    {
        // Checks again once per frame until no person is moving.
        while (!Person.AllPersonsNotMoving())
        {
            yield return null;
        }

        string Key = string.Empty;
        // Leaves Key holding whichever key the enumeration yields last; if PersonState is empty,
        // Key keeps its initial value.
        foreach (KeyValuePair<string, List<TurnsChronicles.State>> _Dictionary in TurnsChronicles.instance.PersonState)
        {
            Key = _Dictionary.Key;
        }

        // This deletion runs only once per call of TurnBackForAllMovedCharacters, after every
        // mover has settled.
        TurnsChronicles.instance.DeleteLastMovesInDictionaries(Key);
    }
}
