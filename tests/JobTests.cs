/*
 * These tests drive the game through Session the way a user would, with one fact per job. Each
 * test starts a fresh Session or Night, issues commands such as wait, click, hover and call, and
 * checks the scene listing that Session.Show returns. Waits add up within a session, so each time
 * in a test is counted from the earlier ones. Has checks whether an active object is listed and
 * Text reads a label. A few tests go past the player to build objects or read components directly.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

/// <summary>
/// One test a job of JOBS.md, driven as a user plays.
/// </summary>
public class JobTests
{
    [Fact]
    public void IntroVideoPlaysThenMainMenuLoads()
    {
        var game = new Session();
        // The intro is still showing at 2.9 seconds and the main menu has loaded by 3.1 seconds,
        // so the switch falls between them.
        Assert.Equal("scene 0 Intro", game.Show("wait 2.9")[0]);
        Assert.Equal("scene 1 Main Menu", game.Show("wait 0.2")[0]);
    }

    [Fact]
    public void PlayStartsTheNightAndAnEndingReturnsToTheMenu()
    {
        var game = new Session();
        // Four seconds clears the intro before Play. An ending called straight on GameManager
        // shows its scene only after a short wait, and the Death scene's Main Menu button leads
        // back to scene 1.
        Assert.Equal("scene 2 Night", game.Show("wait 4", "click Play")[0]);
        Assert.Equal("scene 5 Death", game.Show("call GameManager EndGameDeath", "wait 0.02")[0]);
        Assert.Equal("scene 1 Main Menu", game.Show("click Main Menu")[0]);
    }

    [Fact]
    public void ClockRunsAMinuteASecondAndTheNightEndsAtSix()
    {
        var game = Night();
        // Readings trail the elapsed seconds by one minute: 1 s reads 10:00 PM, 61 s reads 11:00
        // PM and 479 s reads 5:58 AM. At 480 s, eight hours counted in minutes, the night is over.
        Assert.Equal("10:00 PM", Text(game.Show("wait 1"), "Clock"));
        Assert.Equal("11:00 PM", Text(game.Show("wait 60"), "Clock"));
        Assert.Equal("5:58 AM", Text(game.Show("wait 418"), "Clock"));
        Assert.Equal("scene 4 Night Over", game.Show("wait 1")[0]);
    }

    [Fact]
    public void CamerasSwitchAndWrapAndThePaintingCamSwapsObjects()
    {
        var game = Night();
        // Next from the starting Gallery camera goes to Gallery 2. The Room label reads Gallery2
        // Cam while the camera object is named Gallery 2 Cam, and only the current camera is
        // active.
        var next = game.Show("click Next");
        Assert.Equal("Gallery2 Cam", Text(next, "Room"));
        Assert.True(Has(next, "Gallery 2 Cam") && !Has(next, "Gallery Cam"));

        // Two Previous steps from Gallery 2 pass Gallery and wrap to the Painting camera, which
        // shows the Painting Light and hides Static.
        var painting = game.Show("click Previous", "click Previous");
        Assert.Equal("Painting Cam", Text(painting, "Room"));
        Assert.True(Has(painting, "Painting Cam") && Has(painting, "Painting Light") && !Has(painting, "Static"));

        // Next from the Painting camera wraps back to Gallery, which restores Static and hides the
        // light again.
        var back = game.Show("click Next");
        Assert.Equal("Gallery Cam", Text(back, "Room"));
        Assert.True(Has(back, "Static") && !Has(back, "Painting Light"));
    }

    [Fact]
    public void AnomaliesAppearOffCameraWarnAtEightAndTheTenthKills()
    {
        // After Fill, the on-camera Gallery statue stays normal while the lamp and loft light are
        // distorted. Moving to Gallery 2 takes the Gallery off camera, and the spawn that follows
        // within 61 seconds ends the night in Death.
        var game = Night(quiet: false);
        var full = game.Fill();
        Assert.True(Has(full, "Warning"));
        Assert.True(Has(full, "Statue (normal)") && !Has(full, "Statue (distorted)"));
        Assert.True(Has(full, "Lamp (distorted)") && !Has(full, "Lamp (normal)"));
        Assert.True(Has(full, "Loft Light (distorted)") && !Has(full, "Crate (normal)"));
        Assert.Equal("scene 5 Death", game.Show("click Next", "wait 61")[0]);

        // The camera stays put this time: 9.5 s of filling plus 112 s passes the 120 s mark where
        // the first note appears, and that is enough to reach Death.
        var noted = Night(quiet: false);
        noted.Fill();
        Assert.Equal("scene 5 Death", noted.Show("wait 112")[0]);
    }

    [Fact]
    public void NotesAppearOnePerIntervalInOrder()
    {
        var game = Night();
        // The office note comes first and shows by 121 s. The loft note follows by 241 s, one
        // interval later.
        var first = game.Show("wait 121");
        Assert.True(Has(first, "Office Note (distorted)") && !Has(first, "Loft Note (distorted)"));
        Assert.True(Has(game.Show("wait 120"), "Loft Note (distorted)"));
    }

    [Fact]
    public void ReportingFixesAnAnomalyAndThePanelOpensAgain()
    {
        var game = Night(quiet: false);
        game.Fill();
        // Opening the report swaps the Open Report button for the panel. A submitted report hides
        // the panel and shows Reporting... until the result arrives ten seconds later.
        var open = game.Show("click Open Report");
        Assert.True(Has(open, "Report Panel") && !Has(open, "Open Report"));

        var reporting = game.Show("click Office", "select Anomaly Type 4", "click Report");
        Assert.Equal("Reporting...", Text(reporting, "Reporting"));
        Assert.False(Has(reporting, "Report Panel"));

        var result = game.Show("wait 10");
        Assert.Equal("Anomaly Fixed", Text(result, "Result"));
        // Only the office door, the anomaly matching the chosen room and type, is cleared; the
        // chair stays distorted.
        Assert.True(Has(result, "Office Door (normal)") && !Has(result, "Office Door (distorted)"));
        Assert.True(Has(result, "Chair (distorted)"));

        // Two seconds after the result, its label empties and Open Report returns.
        var after = game.Show("wait 2");
        Assert.Equal("", Text(after, "Result"));
        Assert.True(Has(after, "Open Report"));
    }

    [Fact]
    public void NotesPanelShowsUnlockedNotesAndCloses()
    {
        var game = Night();
        // With nothing unlocked, paging still shows the empty message. Unlocking through
        // NotesDisplay shows the first note at once.
        Assert.Equal("No notes found.", Text(game.Show("click View Notes", "click Next Note"), "Note Text"));
        Assert.Equal("Note 1", Text(game.Show("call NotesDisplay UnlockNextNote"), "Note Text"));
        Assert.False(Has(game.Show("click Close Notes"), "Notes"));
    }

    [Fact]
    public void RightCodeSolvesTheLockAndTheNightEndsSolved()
    {
        var game = Night();
        // Three clicks on Dial 1, one on Dial 2 and two on Dial 3 enter the code. After 3 s, two
        // Next steps reach the Office camera, where the key has replaced the lock. The night then
        // ends in Puzzle Solved rather than Night Over.
        var solved = game.Show("click Dial 1", "click Dial 1", "click Dial 1", "click Dial 2", "click Dial 3", "click Dial 3",
            "wait 3", "click Next", "click Next");
        Assert.Contains("Office Cam [camera (10.00, 1.00, -14.00) (0.00, 0.00, 0.00)]", solved);
        Assert.True(Has(solved, "Key") && !Has(solved, "Lock"));
        Assert.Equal("scene 3 Puzzle Solved", game.Show("wait 480")[0]);
    }

    [Fact]
    public void MixingTheRightColoursShowsTheSymbolAndZoomsOut()
    {
        var game = Night();
        // The painting is zoomed into from the Painting camera before any colour is picked. Each
        // picked colour adds a second line of its name to the listing, and a wrong mix leaves Mix
        // and Redo up with no Symbol.
        var wrong = game.Show("click Previous", "click Painting", "wait 3", "click Red", "click Yellow", "click Green", "click Mix");
        Assert.Equal(2, wrong.Count(l => l == "Red"));
        Assert.True(Has(wrong, "Mix") && Has(wrong, "Redo") && !Has(wrong, "Symbol"));

        // Redo drops the picked colours, leaving one Green line, and hides Mix and Redo.
        var redone = game.Show("click Redo");
        Assert.True(wrong.Count(l => l == "Green") == 2 && redone.Count(l => l == "Green") == 1);
        Assert.True(!Has(redone, "Mix") && !Has(redone, "Redo"));

        // Red, Yellow and Blue solve it: the Symbol replaces the palette, the camera is back at z
        // -10 within a second, and InteractiveHighlight is turned off.
        var solved = game.Show("click Red", "click Yellow", "click Blue", "click Mix", "wait 1");
        Assert.True(Has(solved, "Symbol") && !Has(solved, "Palette"));
        Assert.Contains("Painting Cam [camera (0.00, 1.00, -10.00) (0.00, 0.00, 0.00)]", solved);
        Assert.False(Object.FindObjectOfType<InteractiveHighlight>().enabled);
    }

    [Fact]
    public void PaintingOutlinesOnHoverZoomsInOnClickAndBackZoomsOut()
    {
        var game = Night();
        // Hovering the painting from its camera gives it an outline of width 3. Clicking moves the
        // camera from z -10 to -3 over 3 s and brings up the palette and Back, and Back reverses
        // both.
        Assert.Contains("Painting [outline 3.00]", game.Show("click Previous", "hover Painting"));

        var zoomed = game.Show("click Painting", "wait 3");
        Assert.Contains("Painting Cam [camera (0.00, 1.00, -3.00) (0.00, 0.00, 0.00)]", zoomed);
        Assert.True(Has(zoomed, "Palette") && Has(zoomed, "Back"));

        var back = game.Show("click Back", "wait 3");
        Assert.Contains("Painting Cam [camera (0.00, 1.00, -10.00) (0.00, 0.00, 0.00)]", back);
        Assert.True(!Has(back, "Palette") && !Has(back, "Back"));
    }

    [Fact]
    public void PaintingCamHoverShowsTheHoverObject()
    {
        var game = Night();
        // The hint shows only when the painting is hovered from the Painting camera. A bare hover
        // moves the pointer off everything first, so the next hover sends a fresh OnMouseEnter.
        Assert.False(Has(game.Show("hover Painting"), "Painting Hint"));
        Assert.True(Has(game.Show("hover", "click Previous", "hover Painting"), "Painting Hint"));
        Assert.False(Has(game.Show("hover"), "Painting Hint"));
    }

    [Fact]
    public void HoveringADialOutlinesIt()
    {
        var game = Night();
        // A bare hover sends the dial OnMouseExit, and its outline width goes back to zero.
        Assert.Contains("Dial 1 [outline 3.00]", game.Show("hover Dial 1"));
        Assert.Contains("Dial 1 [outline 0.00]", game.Show("hover"));
    }

    [Fact]
    public void RecDotBlinksAndStaysShownWhenStopped()
    {
        var game = Night();
        // The dot is hidden at 0.5 s and shown at 1 s. After StopBlinking it is still shown a full
        // second later.
        Assert.False(Has(game.Show("wait 0.5"), "Rec Dot"));
        Assert.True(Has(game.Show("wait 0.5"), "Rec Dot"));
        Assert.True(Has(game.Show("wait 0.5", "call BlinkScript StopBlinking", "wait 1"), "Rec Dot"));

        // The object is kept inactive while both components are added, so BlinkScript starts with
        // its Image already present. Rec Dot drops out of the listing when it blinks, but this
        // object stays active and only its Image turns off and back on.
        var own = new GameObject("Own Blink");
        own.SetActive(false);
        var image = own.AddComponent<Image>();
        own.AddComponent<BlinkScript>();
        own.SetActive(true);
        game.Show("wait 0.02");
        Assert.True(own.activeSelf && !image.enabled);
        game.Show("wait 0.5");
        Assert.True(own.activeSelf && image.enabled);
    }

    [Fact]
    public void StaticAlphaPulsesBetweenItsBounds()
    {
        var game = Night();
        // A hundred 0.02 s steps sample two seconds of the Static image's alpha, parsed from after
        // the 14-character "Static [alpha " prefix. The samples must span 0.3 to 1, with a low
        // point coming before the last peak.
        var alphas = Enumerable.Range(0, 100).Select(_ => game.Show("wait 0.02").Single(l => l.StartsWith("Static [alpha ")))
            .Select(l => float.Parse(l.Substring(14).TrimEnd(']'), CultureInfo.InvariantCulture)).ToList();
        Assert.Equal(0.3f, alphas.Min(), 2);
        Assert.Equal(1f, alphas.Max(), 2);
        Assert.True(alphas.IndexOf(alphas.Min()) < alphas.LastIndexOf(alphas.Max()));
    }

    [Fact]
    public void SoundManagerPlaysMusicAndEffectsAndKeepsOneInstance()
    {
        var game = Night();
        // A music volume above 1 is held at 1.00 and an effects volume below 0 at 0.00. Stopping
        // the music keeps its clip, while StopEffects clears the one-shots listed beside the
        // source.
        Assert.Contains("Music [audio \"Theme\" loop playing volume 1.00]",
            game.Show("call SoundManager PlayMusic Theme", "call SoundManager SetMusicVolume 1.5"));
        Assert.Contains("Music [audio \"Theme\" loop stopped volume 1.00]", game.Show("call SoundManager StopMusic"));
        Assert.Contains("Effects [audio none stopped volume 0.00 one-shot \"Bang\" one-shot \"Bell\"]",
            game.Show("call SoundManager PlayEffect Bang", "call SoundManager PlayEffect Bell", "call SoundManager SetEffectsVolume -1"));
        Assert.Contains("Effects [audio none stopped volume 0.00]", game.Show("call SoundManager StopEffects"));

        // A second SoundManager enabled later is destroyed and compares equal to null in the Unity
        // manner, and Instance still points at the first.
        var first = SoundManager.Instance;
        var second = new GameObject("Second SoundManager");
        second.SetActive(false);
        second.AddComponent<SoundManager>();
        second.SetActive(true);
        game.Show("wait 0.02");
        Assert.True(second == null);
        Assert.Same(first, SoundManager.Instance);
    }
}
