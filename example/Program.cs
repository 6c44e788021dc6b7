// The start: does the host's part. It hands the build settings to the stand-in engine, which loads
// scene 0, then lets the stand-in player read typed commands from standard input.
using System;
using StandIn;

Engine.Boot(Scenes.BuildSettings);
new Player(Console.Out).Run(Console.In);
