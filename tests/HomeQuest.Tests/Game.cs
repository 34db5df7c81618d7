using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the scene that examples/Play builds, with the program's own input lines.
static class Game
{
    public static string Run(params string[] lines)
    {
        Play.New();
        Random.InitState(7);
        return Then(lines);
    }

    public static string Then(params string[] lines) => lines.Select(Play.Handle).LastOrDefault();

    // Starts a game and lets the transition end.
    public static string Started(params string[] lines) => Run(new[] { "start", "110" }.Concat(lines).ToArray());
}
