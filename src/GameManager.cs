/*
 * Runs a night clock that advances in-game minutes once per loop step and shows them as 12-hour
 * time, then loads one of two scenes when the end hour is reached, chosen by puzzleSolved. It also
 * switches among camera objects, keeping exactly one active, and tells the AnomalyManager which
 * room that camera shows. Start seeds the clock from startTime, starts the clock coroutine and
 * shows the first camera. cameras and cameraRooms are read with the same index, so cameraRooms
 * needs at least as many entries as cameras.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [Header("Time Settings")]
    public int startTime; // this is in hours
    public int endTime = 6; // this is in hours
    public float timeSpeed = 60f;
    private float currentTime; // this is in minutes

    [Header("UI Elements")]
    public TextMeshProUGUI timeDisplay;

    [Header("Camera Settings")]
    public GameObject[] cameras;
    private int currentCameraIndex;
    public bool puzzleSolved;

    [Header("References")]
    public AnomalyManager anomalyManager;
    public Anomaly.RoomName[] cameraRooms;
    private bool nightActive = true;

    void Start()
    {
        currentTime = startTime * 60;
        StartCoroutine(UpdateGameTime());
        UpdateCameraView();
    }

    private IEnumerator UpdateGameTime()
    {
        while (nightActive)
        {
            UpdateTimeDisplay();

            // Each step adds timeSpeed/60 minutes and then waits one second, so timeSpeed 60 moves
            // the clock one minute per second and 120 moves it two.
            currentTime += (1f / 60f) * timeSpeed;

            // When startTime is below endTime the night stays within one day, so it ends as soon
            // as the minute count reaches endTime*60, e.g. 6 → 360.
            if (startTime < endTime)
            {
                if (currentTime >= endTime * 60)
                {
                    EndNight();
                    yield break;
                }
            }
            else
            {
                // Nights that cross midnight wrap at 1440 minutes (24*60), so with startTime 22 a
                // value of 1440 becomes 0 and counting goes on from midnight.
                if (currentTime >= 1440)
                    currentTime -= 1440;

                // After wrapping, the night ends on reaching the window between endTime and
                // startTime; with 22 and 6 that is 360 up to 1319.
                if (currentTime >= endTime * 60 && currentTime < startTime * 60)
                {
                    EndNight();
                    yield break;
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void UpdateTimeDisplay()
    {
        int totalMinutes = (int)currentTime;

        // Example: currentTime 1395 gives hours 23 and minutes 15, shown as "11:15 PM"; hour 0
        // becomes "12 AM" through the check below.
        int hours = (totalMinutes / 60) % 24; // total hours 24 hour system
        int minutes = totalMinutes % 60; // remaining mins

        int displayHour = hours % 12; // convert to 12 hour system
        if (displayHour == 0)
        {
            displayHour = 12;
        }

        string AMorPM = hours >= 12 ? "PM" : "AM";

        timeDisplay.text = $"{displayHour}:{minutes:00} {AMorPM}";
    }

    private void EndNight()
    {
        // Clearing the flag also ends the while loop, so the clock cannot run again after the
        // scene change is requested.
        nightActive = false;

        if (puzzleSolved)
        {
            SceneManager.LoadScene(3);
        }
        else
            SceneManager.LoadScene(4);

        Debug.Log("Night has ended.");
    }

    public void NextCamera()
    {
        currentCameraIndex = (currentCameraIndex + 1) % cameras.Length;
        UpdateCameraView();
    }

    public void PreviousCamera()
    {
        // Adding Length before the modulo keeps the index non-negative, so going back from 0 lands
        // on the last camera.
        currentCameraIndex = (currentCameraIndex - 1 + cameras.Length) % cameras.Length;
        UpdateCameraView();
    }

    public void EndGameDeath()
    {
        SceneManager.LoadScene(5);
    }

    private void UpdateCameraView()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].SetActive(i == currentCameraIndex);
        }

        // The room for the active camera is looked up at the same index, so reordering cameras
        // also means reordering cameraRooms.
        Anomaly.RoomName activeRoom = cameraRooms[currentCameraIndex];
        anomalyManager.SetActiveRoom(activeRoom);
    }
}
