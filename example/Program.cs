// Plays the engine's part: creates the combat's start object with the attackers and defenders
// named on the command line, then runs frames until the combat has ended.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    private const int kMaxFrames = 100000;

    public static int Main( string[] args )
    {
        int versus = Array.IndexOf( args, "vs" );
        if( versus < 1 || versus == args.Length - 1 )
        {
            Console.WriteLine( "usage: ATTACKER... vs DEFENDER...   (names: Knight, Archer, Shaman, Wolf)" );
            return 2;
        }

        var starter = new GameObject( "Combat" ).AddComponent<CombatStarter>();
        starter._attackerNames.AddRange( args.Take( versus ) );
        starter._defenderNames.AddRange( args.Skip( versus + 1 ) );

        for( int frame = 0; frame < kMaxFrames && starter.enabled; frame++ )
        {
            EngineLoop.RunFrame( 1.0f / 30.0f );
        }

        return starter.enabled ? 1 : 0;
    }
}
