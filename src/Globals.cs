/*
 * Holds shared static game settings (the current note type, stave position and clef, plus level
 * and attempt limits) and the enums the game uses for notes, positions, result keys and answer
 * status.
 */
using UnityEngine;

public class Globals {

	public static MusicalNotationName noteName;
	public static Stave stave;
	public static Clef clef;

	public enum Lines
	{
		Line0, Line1, Line2, Line3, Line4
	}
	/// <summary>
	/// Unlike the rest, these are instance fields; the group sizes 4 + 5 + 7 + 7 sum to
	/// allNotesCount's 23.
	/// </summary>
	public int spaceNotesCount = 4;
	public int lineNotesCount = 5;
	public int aboveNotesCount = 7;
	public int belowNotesCount = 7;
	public int allNotesCount = 23;

	public static int numberOfAttempts = 3;
	public static int numberOfLevels = 15;
	public static float requiredScoreForCompletion = 1000f;
		
public enum Note
	{
		G, A, B, C, D, E, F, None
	}
	
	public enum Clef
	{
		GClef, FClef, All, None
	};
		
	public enum MusicalNotationName
	{
		Semibreve, Minim, Crotchet, Quaver, None
	}

	public enum Stave
	{
		All, Space, On, Above, Below, None
	}

	public enum KeyEnum
	{
		Correct, Wrong, Missed, TotalShown, Note, Stave, Passed, Score, TimeTaken, Level, KeyPressed, TestNoteClef
	}

	/// <summary>
	/// The codes that TestManager stores under "Passed".
	/// </summary>
	public enum Status
	{
		Wrong, Correct, Missed
	}
}
