/*
 * Runs the report flow: the report button starts a coroutine that hides the panel and flashes
 * "Reporting..." for reportTime seconds. It then reads the room from the toggle group and the type
 * from the dropdown and passes them to AnomalyManager.CheckAnomaly. The result stays on screen for
 * two seconds, and a note also shows the glitch effect and unlocks the next note in NotesDisplay
 * before the open panel returns. isReporting blocks overlapping reports and also ends the flashing
 * loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AnomalyReportingSystem : MonoBehaviour
{
    [Header("UI Elements")] public ToggleGroup roomToggleGroup;
    public TMP_Dropdown anomalyTypeDropdown;
    public Button reportButton;
    public TextMeshProUGUI reportResultText;
    public GameObject glitchEffect;
    public GameObject reportingPanel;
    public GameObject openPanel;
    public Button viewNotesButton;
    public GameObject notesPanel;
    public TextMeshProUGUI notesText;
    public TextMeshProUGUI reportingText;
    public NotesDisplay notesDisplay;

    [Header("Settings")] public float reportTime = 10f;

    /// <summary>
    /// Read by OnReportButtonClicked and FlashReportingText, and written only by
    /// HandleAnomalyReport.
    /// </summary>
    bool isReporting = false;
    AnomalyManager anomalyManager;
    List<string> collectedNotes = new List<string>();

    void Start()
    {
        reportButton.onClick.AddListener(OnReportButtonClicked);
        viewNotesButton.onClick.AddListener(OnViewNotesButtonClicked);
        anomalyManager = FindObjectOfType<AnomalyManager>();
        PopulateAnomalyTypeDropdown();
    }


    void PopulateAnomalyTypeDropdown()
    {
        // The options follow the enum's declaration order, which is what lets the handler cast the
        // selected index straight back to an AnomalyType.
        anomalyTypeDropdown.ClearOptions();
        var options = new List<string>();

        foreach (Anomaly.AnomalyType type in System.Enum.GetValues(typeof(Anomaly.AnomalyType)))
        {
            options.Add(type.ToString());
        }

        anomalyTypeDropdown.AddOptions(options);
    }

    void OnReportButtonClicked()
    {
        if (!isReporting)
            StartCoroutine(HandleAnomalyReport());
    }

    IEnumerator HandleAnomalyReport()
    {
        // This is set before the flash coroutine starts, because that coroutine loops only while
        // the flag is true.
        isReporting = true;
        reportResultText.text = "";
        reportingPanel.SetActive(false);

        // Flash the "Reporting..." text
        Coroutine flashCoroutine = StartCoroutine(FlashReportingText());

        // Wait for the report to complete
        yield return new WaitForSeconds(reportTime);

        // Get selected room and anomaly type
        Anomaly.RoomName selectedRoom = GetSelectedRoom();
        Debug.Log(selectedRoom);
        // This relies on the dropdown index matching the enum order, so a value of 6 reads as
        // LightAnomaly.
        Anomaly.AnomalyType selectedAnomalyType = (Anomaly.AnomalyType)anomalyTypeDropdown.value;
        Debug.Log(selectedAnomalyType);
        // Stop flashing "Reporting..." text and deactivate it
        StopCoroutine(flashCoroutine);

        // The flash can be stopped during its visible half, so the text is cleared here.
        reportingText.text = "";

        bool isNote;

        // If nothing matches, isNote stays false and the result is "No Anomaly Found".
        if (anomalyManager.CheckAnomaly(selectedRoom, selectedAnomalyType, out isNote))
        {
            if (isNote)
            {
                glitchEffect.SetActive(true);
                reportResultText.text = "Note Found";
                notesDisplay.UnlockNextNote();
            }
            else
            {
                reportResultText.text = "Anomaly Fixed";
            }
        }
        else
        {
            reportResultText.text = "No Anomaly Found";
        }

        // The flag is cleared before the two-second result display, so the report button works
        // again while the result is still shown.
        isReporting = false;
        yield return new WaitForSeconds(2f);
        glitchEffect.SetActive(false);
        reportResultText.text = "";
        openPanel.SetActive(true);
    }

    IEnumerator FlashReportingText()
    {
        while (isReporting)
        {
            reportingText.text = "Reporting...";
            yield return new WaitForSeconds(0.5f);
            reportingText.text = "";
            yield return new WaitForSeconds(0.5f);
        }
    }

    Anomaly.RoomName GetSelectedRoom()
    {
        // Takes the first toggle that is on and maps its trimmed name to a room, where "Gallery 2"
        // with a space maps to Gallery2; names other than the four listed fall through, and if
        // none maps the result is Gallery.
        Toggle[] toggles = roomToggleGroup.GetComponentsInChildren<Toggle>();
        foreach (var toggle in toggles)
        {
            if (toggle.isOn)
            {
                Debug.Log("Selected Toggle: " + toggle.name);
                switch (toggle.name.Trim())
                {
                    case "Gallery":
                        return Anomaly.RoomName.Gallery;
                    case "Gallery 2":
                        return Anomaly.RoomName.Gallery2;
                    case "Office":
                        return Anomaly.RoomName.Office;
                    case "Loft":
                        return Anomaly.RoomName.Loft;
                }
            }
        }

        // If no toggle is active, default to Gallery and log a warning
        Debug.LogWarning("No toggle is currently active. Defaulting to Gallery.");
        return Anomaly.RoomName.Gallery;
    }

    public void OnViewNotesButtonClicked()
    {
        notesPanel.SetActive(true);
    }

    public void CloseNotesPanel()
    {
        notesPanel.SetActive(false);
    }
}
