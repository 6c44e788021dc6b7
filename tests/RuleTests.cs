/*
 * These tests check the edge rules behind the jobs with the same Session commands. They sometimes
 * set manager fields with set, or call methods directly on components found in the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

/// <summary>
/// The rules the jobs rest on, beyond what each job's test covers.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ClockShowsNoonAndMidnightAsTwelve()
    {
        // With startTime 11 and endTime 13, readings trail the elapsed time by a minute, as in the
        // night: 1 s reads 11:00 AM and 61 s reads 12:00 PM, and at 121 s the two-hour end has
        // passed. A default night reads 12:00 AM at 121 s, which is ten o'clock plus 120 minutes.
        var day = Night();
        day.Show("set GameManager startTime 11", "set GameManager endTime 13");
        Assert.Equal("11:00 AM", Text(day.Show("wait 1"), "Clock"));
        Assert.Equal("12:00 PM", Text(day.Show("wait 60"), "Clock"));
        Assert.Equal("scene 4 Night Over", day.Show("wait 60")[0]);

        Assert.Equal("12:00 AM", Text(Night().Show("wait 121"), "Clock"));
    }

    [Fact]
    public void CheckAnomalyClearsOnlyTheFirstMatchAndReportsNotes()
    {
        var game = Night();
        // A one-second note interval puts the office note at index 0 and the loft note at index 1
        // within 2.5 s. The loft note is then added a second time to make a duplicate.
        game.Show("set AnomalyManager noteSpawnInterval 1", "wait 2.5");
        var manager = Object.FindObjectOfType<AnomalyManager>();
        var loftNote = manager.activeAnomalies[1];
        manager.activeAnomalies.Add(loftNote);

        // Each match removes just one entry, so the count drops from 3 to 2 and the duplicate
        // needs a second call. Once the loft notes are gone, the call returns false and isNote is
        // false.
        Assert.True(manager.CheckAnomaly(Anomaly.RoomName.Loft, Anomaly.AnomalyType.Supernatural, out bool isNote) && isNote);
        Assert.Equal(2, manager.activeAnomalies.Count);
        Assert.True(manager.CheckAnomaly(Anomaly.RoomName.Loft, Anomaly.AnomalyType.Supernatural, out _));
        Assert.False(manager.CheckAnomaly(Anomaly.RoomName.Loft, Anomaly.AnomalyType.ExtraObject, out isNote) || isNote);

        // The office note answers to type 1: the report gives Note Found with the Glitch and
        // unlocks Note 1 once the result clears. Reporting the same choice again finds nothing.
        var found = game.Show("click Open Report", "click Office", "select Anomaly Type 1", "click Report", "wait 10");
        Assert.Equal("Note Found", Text(found, "Result"));
        Assert.True(Has(found, "Glitch") && !Has(found, "Office Note (distorted)"));
        Assert.Equal("Note 1", Text(game.Show("wait 2", "click View Notes"), "Note Text"));

        var missed = game.Show("click Close Notes", "click Open Report", "click Report", "wait 10");
        Assert.Equal("No Anomaly Found", Text(missed, "Result"));
        Assert.False(Has(missed, "Glitch"));
    }

    [Fact]
    public void ReportReadsGallery2AndDefaultsToGalleryWithNoToggleOn()
    {
        var gallery2 = Night(quiet: false);
        gallery2.Fill();
        // Gallery 2 is read from its toggle. With every toggle off, the report falls back to the
        // Gallery, which Next took off camera so that the statue could spawn there.
        var fixedThere = gallery2.Show("click Open Report", "click Gallery 2", "select Anomaly Type 3", "click Report", "wait 10");
        Assert.Equal("Anomaly Fixed", Text(fixedThere, "Result"));
        Assert.True(Has(fixedThere, "Sculpture (normal)"));

        var none = Night(quiet: false);
        none.Show("set AnomalyManager minSpawnTime 1", "set AnomalyManager maxSpawnTime 1", "click Next");
        none.Fill();
        Object.FindObjectsOfType<Toggle>().First(t => t.isOn).isOn = false;
        var fixedGallery = none.Show("click Open Report", "select Anomaly Type 2", "click Report", "wait 10");
        Assert.Equal("Anomaly Fixed", Text(fixedGallery, "Result"));
        Assert.True(Has(fixedGallery, "Statue (normal)") && !Has(fixedGallery, "Statue (distorted)"));
    }

    [Fact]
    public void NotesPageWrapsBothWays()
    {
        var game = Night();
        // A third unlock still shows Note 2, so Note 2 is the last page. Next Note wraps to Note 1
        // and Previous Note wraps back to Note 2.
        game.Show("click View Notes", "call NotesDisplay UnlockNextNote", "call NotesDisplay UnlockNextNote");
        Assert.Equal("Note 2", Text(game.Show("call NotesDisplay UnlockNextNote"), "Note Text"));
        Assert.Equal("Note 1", Text(game.Show("click Next Note"), "Note Text"));
        Assert.Equal("Note 2", Text(game.Show("click Previous Note"), "Note Text"));
    }

    [Fact]
    public void DialWrapsFromNineToZero()
    {
        var game = Night();
        // Each click turns the dial 36 degrees backwards, so nine clicks sit at 36 (-324 mod 360)
        // and the tenth lands on 0, resetting the digit. The code entered afterwards still solves
        // the lock.
        var dial = Object.FindObjectsOfType<DialClick>()[0].transform;
        game.Show(Enumerable.Repeat("click Dial 1", 9).ToArray());
        Assert.Equal(36f, dial.eulerAngles.z, 2);
        game.Show("click Dial 1");
        Assert.Equal(0f, dial.eulerAngles.z, 2);
        var solved = game.Show("click Dial 1", "click Dial 1", "click Dial 1", "click Dial 2", "click Dial 3", "click Dial 3", "wait 3");
        Assert.True(Has(solved, "Key"));
    }

    [Fact]
    public void SwirlClickIsIgnoredOnceEveryStackIsFull()
    {
        var game = Night();
        // The painting can also be clicked from the starting camera. Of the four colours only
        // three land, so Blue appears once, and the red, yellow and green mix is wrong.
        var full = game.Show("click Painting", "wait 3", "click Red", "click Yellow", "click Green", "click Blue", "click Mix");
        Assert.Equal(1, full.Count(l => l == "Blue"));
        Assert.False(Has(full, "Symbol"));
    }
}
