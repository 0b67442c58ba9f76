/*
 * Runs Example.Main twice over one data folder, resetting Host between runs and catching all
 * console output, then checks the score, lives, mission and stage lines printed after each "Saved
 * hiscore" line.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests : GameTest
{
    [Fact]
    public void ExamplePlaysTheStageAndTheNextRunStartsFromTheSave()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Example.Main(new string[] { DataPath });
            Host.Reset();
            Example.Main(new string[] { DataPath });
        }
        finally
        {
            Console.SetOut(console);
        }
        // runs[1] holds what follows the first "Saved hiscore", and runs[2] what follows the
        // second.
        string[] runs = output.ToString().Split("Saved hiscore");

        Assert.Contains("Saved mission: Start a game on Arcade Mode\n", runs[1]);
        Assert.Contains("Score: 30 x 1\nLives: 3\nMission: Start a game on Arcade Mode (completed)\n", runs[1]);
        Assert.Contains("Level: Stage2", runs[1]);
        Assert.Contains("Saved mission: Start a game on Arcade Mode (completed)", runs[2]);
    }
}
