/*
 * Maps a note letter from G to F onto Globals.Note; matching is case-sensitive, and any other
 * string, lowercase letters included, falls back to G.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

public class Utility
{
    static Dictionary<string, int> noteValues;

    public static Globals.Note Get(string noteString)
    {
        Globals.Note note;
        switch (noteString)
        {
            case "G": note= Globals.Note.G;break;
            case "A": note = Globals.Note.A; break;
            case "B": note = Globals.Note.B; break;
            case "C": note = Globals.Note.C; break;
            case "D": note = Globals.Note.D; break;
            case "E": note = Globals.Note.E; break;
            case "F": note = Globals.Note.F; break;
            default: note = Globals.Note.G; break;
        }
        return note;
    }
}
