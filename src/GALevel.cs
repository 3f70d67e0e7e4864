/*
 * Holds a level name, by default the Unity scene loaded when constructed, and turns it into a
 * URL-escaped parameter, throwing if the name is null.
 */
using System;
using UnityEngine;

public class GALevel
{
    public GALevel ()
    {
        Level = Application.loadedLevelName;
    }

    public GALevel ( string levelName )
    {
        Level = levelName;
    }

    public string Level { get; set; }

    public string ToUrlParamString ()
    {
        if ( Level == null )
        {
            throw new ArgumentException ( "GALevel: Please Specify a Level Name" );
        }

        return Uri.EscapeDataString ( Level );
    }
}
