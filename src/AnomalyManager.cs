/*
 * Runs two timed loops that turn scene anomalies on: one picks a random anomaly outside the room
 * on camera every 30 to 90 seconds by default, and the other spawns the note anomalies in list
 * order at a fixed interval. Both add to activeAnomalies, the shared count that drives the warning
 * and the game-over check, and CheckAnomaly shrinks that count when a report matches.
 * SetActiveRoom records the camera room, which keeps new random spawns out of view, and swaps the
 * object sets for the painting view.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class AnomalyManager : MonoBehaviour
{
    /// <summary>
    /// Holds random and note anomalies alike, so notes also count toward the warning and the death
    /// limit.
    /// </summary>
    [Header("Anomaly Settings")] public List<Anomaly> activeAnomalies = new List<Anomaly>();
    public List<Anomaly> noteAnomalies = new List<Anomaly>();
    public int maxAnomalies = 10;
    public int warningThreshold = 8;
    public float minSpawnTime = 30f;
    public float maxSpawnTime = 90f;
    public float noteSpawnInterval = 120f;

    public Anomaly.RoomName currentCameraRoom;
    public TextMeshProUGUI roomName;
    public GameManager gameManager;

    public GameObject warning;

    [Header("Painting Cam Settings")] public List<GameObject> deactivateForPainting = new List<GameObject>();
    public List<GameObject> activateForPainting = new List<GameObject>();

    /// <summary>
    /// Index of the next note to spawn; it only grows, so each note spawns at most once.
    /// </summary>
    int _currentNoteIndex = 0;

    void Start()
    {
        StartCoroutine(SpawnAnomaliesRoutine());
        StartCoroutine(SpawnNoteAnomaliesRoutine());
    }

    IEnumerator SpawnAnomaliesRoutine()
    {
        while (true)
        {
            // The wait comes before the check, so the first spawn happens no sooner than
            // minSpawnTime after Start.
            yield return new WaitForSeconds(Random.Range(minSpawnTime, maxSpawnTime));
            // At the limit this loop keeps waiting but spawns nothing until reports remove
            // entries.
            if (activeAnomalies.Count < maxAnomalies)
            {
                SpawnAnomaly();
                CheckWarning();
            }
        }
    }

    void SpawnAnomaly()
    {
        List<Anomaly> possibleAnomalies = new List<Anomaly>();

        // Candidates are rebuilt on each spawn from the Anomaly components that FindObjectsOfType
        // returns, leaving out those in the room on camera, those already active and notes; if
        // none remain, nothing spawns this round.
        foreach (var anomaly in FindObjectsOfType<Anomaly>())
        {
            if (anomaly.roomName != currentCameraRoom && !activeAnomalies.Contains(anomaly) && !anomaly.isNote)
            {
                possibleAnomalies.Add(anomaly);
            }
        }

        if (possibleAnomalies.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so the index always falls inside
            // the list.
            Anomaly selectedAnomaly = possibleAnomalies[Random.Range(0, possibleAnomalies.Count)];
            selectedAnomaly.ActivateAnomaly();
            activeAnomalies.Add(selectedAnomaly);
        }
    }

    IEnumerator SpawnNoteAnomaliesRoutine()
    {
        // Stops once every note has spawned; note spawns do not check maxAnomalies.
        while (_currentNoteIndex < noteAnomalies.Count)
        {
            yield return new WaitForSeconds(noteSpawnInterval);
            SpawnNextNote();
            CheckWarning();
        }
    }

    void SpawnNextNote()
    {
        if (_currentNoteIndex < noteAnomalies.Count)
        {
            Anomaly note = noteAnomalies[_currentNoteIndex];
            note.ActivateAnomaly();
            activeAnomalies.Add(note);
            _currentNoteIndex++;
        }
    }

    public void SetActiveRoom(Anomaly.RoomName room)
    {
        currentCameraRoom = room;
        roomName.text = currentCameraRoom.ToString() + " Cam";
        Debug.Log("Current active room is: " + currentCameraRoom.ToString());

        if (currentCameraRoom == Anomaly.RoomName.Painting)
        {
            ActivatePaintingCamObjects();
        }
        else
        {
            ResetToDefaultObjects();
        }
    }

    void ActivatePaintingCamObjects()
    {
        foreach (var obj in deactivateForPainting)
        {
            if (obj != null) obj.SetActive(false);
        }

        foreach (var obj in activateForPainting)
        {
            if (obj != null) obj.SetActive(true);
        }
    }

    void ResetToDefaultObjects()
    {
        foreach (var obj in deactivateForPainting)
        {
            if (obj != null) obj.SetActive(true);
        }

        foreach (var obj in activateForPainting)
        {
            if (obj != null) obj.SetActive(false);
        }
    }

    /// <summary>
    /// With the defaults of 8 and 10, the spawn that brings the count to 8 flashes the warning for
    /// two seconds, and the spawn that brings it to 10 calls EndGameDeath.
    /// </summary>
    void CheckWarning()
    {
        if (activeAnomalies.Count >= warningThreshold)
            StartCoroutine(ShowWarning());

        if (activeAnomalies.Count >= maxAnomalies)
            gameManager.EndGameDeath();
    }

    IEnumerator ShowWarning()
    {
        warning.SetActive(true);
        yield return new WaitForSeconds(2f);
        warning.SetActive(false);
    }

    /// <summary>
    /// Returns on the first active anomaly whose room and type both match, so each report clears
    /// one anomaly; removing it inside the foreach does no harm because the method returns right
    /// away.
    /// </summary>
    public bool CheckAnomaly(Anomaly.RoomName room, Anomaly.AnomalyType anomalyType, out bool isNote)
    {
        isNote = false;
        foreach (var anomaly in activeAnomalies)
        {
            if (anomaly.roomName == room && anomaly.anomalyType == anomalyType)
            {
                isNote = anomaly.isNote;
                anomaly.DeactivateAnomaly();
                activeAnomalies.Remove(anomaly);
                return true;
            }
        }

        return false;
    }
}
