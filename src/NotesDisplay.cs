/*
 * Keeps a list of revealed notes, copied in order from allNotes, and shows one of them in
 * notesText. UnlockNextNote adds the next note and jumps to it, while the next and previous
 * buttons cycle through the revealed notes with wraparound. When nothing is revealed, a
 * placeholder text is shown.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NotesDisplay : MonoBehaviour
{
    [Header("Note Content")]
    public List<string> allNotes = new List<string>();
    public List<string> unlockedNotes = new List<string>();

    [Header("UI Elements")]
    public TextMeshProUGUI notesText;
    public Button nextButton;
    public Button previousButton;
    public GameObject notebook;

    private int currentIndex = 0;

    void Start()
    {
        nextButton.onClick.AddListener(ShowNextNote);
        previousButton.onClick.AddListener(ShowPreviousNote);

        UpdateNoteDisplay();
    }

    public void UnlockNextNote()
    {
        if (unlockedNotes.Count < allNotes.Count) {

            // The next note is the one in allNotes whose index equals the revealed count, e.g.
            // with 2 revealed it adds allNotes[2]; once all are revealed, the call does nothing.
            unlockedNotes.Add(allNotes[unlockedNotes.Count]);
            currentIndex = unlockedNotes.Count - 1;
            UpdateNoteDisplay();
        }
    }

    void ShowNextNote()
    {
        // Returning early on an empty list avoids a modulo by zero.
        if (unlockedNotes.Count == 0) return;

        currentIndex = (currentIndex + 1) % unlockedNotes.Count;
        UpdateNoteDisplay();
    }

    void ShowPreviousNote()
    {
        if (unlockedNotes.Count == 0) return;

        // Adding Count keeps the index non-negative, so going back from the first note wraps to
        // the last.
        currentIndex = (currentIndex - 1 + unlockedNotes.Count) % unlockedNotes.Count;
        UpdateNoteDisplay();
    }

    void UpdateNoteDisplay()
    {
        Debug.Log(unlockedNotes.Count);

        if (unlockedNotes.Count > 0)
        {
            Debug.Log("notes");
            notesText.text = unlockedNotes[currentIndex];
        }
        else 
        {
            Debug.Log("no notes");
            notesText.text = "No notes found.";
        }

        
    }

    public void OpenNotesPanel()
    {
        gameObject.SetActive(true);
        // The text is refreshed on opening so it matches the current list and index.
        UpdateNoteDisplay();
    }

    public void CloseNotesPanel()
    {
       gameObject.SetActive(false);
    }

}
