using System;
using System.IO;
using System.Linq;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does and drives it with the player's commands.
/// </summary>
public class Session
{
    readonly StringWriter output = new StringWriter();
    readonly Player player;

    public Session()
    {
        Engine.Boot(Scenes.BuildSettings);
        player = new Player(output);
    }

    /// <summary>
    /// From the intro to the night; quiet keeps random anomalies from spawning.
    /// </summary>
    public static Session Night(bool quiet = true)
    {
        var session = new Session();
        session.Show("wait 4", "click Play");
        if (quiet)
        {
            session.Show("set AnomalyManager minSpawnTime 1000", "set AnomalyManager maxSpawnTime 1000");
        }
        return session;
    }

    /// <summary>
    /// One anomaly a second until every room off camera is full, then spawning slows to a minute.
    /// </summary>
    public string[] Fill()
    {
        Show("set AnomalyManager minSpawnTime 1", "set AnomalyManager maxSpawnTime 1", "wait 9.5");
        return Show("set AnomalyManager minSpawnTime 60", "set AnomalyManager maxSpawnTime 60");
    }

    /// <summary>
    /// Runs the commands, then shows the scene: its lines, trimmed.
    /// </summary>
    public string[] Show(params string[] commands)
    {
        foreach (var command in commands.Append("show"))
        {
            Assert.DoesNotContain("error:", output.ToString());
            output.GetStringBuilder().Clear();
            player.Execute(command);
        }
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
    }

    public static bool Has(string[] lines, string name)
    {
        return lines.Any(l => l == name || l.StartsWith(name + " ["));
    }

    public static string Text(string[] lines, string name)
    {
        return lines.Single(l => l.StartsWith(name + " [text ")).Substring(name.Length + 8).TrimEnd(']', '"');
    }
}
