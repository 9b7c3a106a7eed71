/*
 * Plain data for one note on a stave; a new instance defaults to an F in a space on the G clef, at
 * the origin with zero rotation.
 */
using UnityEngine;

public class NoteAttribute {

	public Globals.MusicalNotationName notationName;
	public Globals.Stave stave;
	public Globals.Note note;
	public Vector3 position;
	public Vector3 rotation;
	public Globals.Clef clef;

	public NoteAttribute()
	{
		clef = Globals.Clef.GClef;
		stave = Globals.Stave.Space;
		note = Globals.Note.F;
		position = new Vector3(0.0f, 0.0f, 0.0f);
		rotation = new Vector3();
	}
}
