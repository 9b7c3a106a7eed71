/*
 * Builds one in-memory table of note placements for a music stave and serves filtered or random
 * picks from it. Each NoteAttribute record pairs a clef, a notation kind, a stave band (Space, On,
 * Above or Below), a note letter and a Unity position, and crotchet records also carry a rotation.
 * The constructor loads the semibreve entries for the chosen clef, or the G entries followed by
 * the F entries for All. Every accessor then reads that single list: GetNotesFor filters by letter
 * and band, and the band pickers draw a random semibreve from one band while sharing a static last
 * index so that the previous pick is not repeated. The crotchet setups replace the whole list when
 * they run and are reached only through a private router.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An instance's table is fixed by the clef given at construction, because no public member
/// rebuilds it afterwards.
/// </summary>
public class NotesFactory
{
    /// <summary>
    /// This is the single table that Count, GetNotesFor and all random pickers read. It is null
    /// until a setup runs. Each G-clef or crotchet setup replaces it with a new list, while the
    /// F-clef semibreve setup appends to a list that already exists.
    /// </summary>
    List<NoteAttribute> noteAttributes;
    /// <summary>
    /// Holds the seven-letter cycle starting at G. It is filled only by SetupGClefList and stays
    /// null until that runs.
    /// </summary>
    List<Globals.Note> GClefNotes;
    /// <summary>
    /// Holds the seven-letter cycle starting at G. It is filled only by SetupFClefList and stays
    /// null until that runs.
    /// </summary>
    List<Globals.Note> FClefNotes;
    
    /// <summary>
    /// The clef decides what is loaded: GClef gives 23 semibreve entries, FClef gives 23, and All
    /// gives 46 with the G entries first. Any other clef value builds nothing and leaves the table
    /// null, so callers must pass GClef, FClef or All before using the accessors.
    /// </summary>
    public NotesFactory(Globals.Clef clef)
    {
        // Only semibreve entries are loaded here; crotchet entries are not part of construction.
        SetPropertyForSemibreve(clef);
    }

    /// <summary>
    /// This counts every entry in the table across all bands and, under All, both clefs, so it
    /// gives 23 for one clef and 46 for All.
    /// </summary>
    public int Count
    {
        get
        {
            // The value is read from the list at each call, so it reflects whichever setup last
            // assigned or appended to the table.
            return noteAttributes.Count;
        }
    }

    /// <summary>
    /// Builds the cycle G, A, B, C, D, E, F into a fresh list, discarding anything the field held
    /// before.
    /// </summary>
    private void SetupGClefList()
    {
        GClefNotes = new List<Globals.Note>();
        // Inserting at Count on a new empty list starts at index 0, so this acts as an append and
        // keeps the letters in the order written.
        GClefNotes.InsertRange(GClefNotes.Count, new Globals.Note[] { 
            Globals.Note.G, Globals.Note.A, Globals.Note.B, 
            Globals.Note.C, Globals.Note.D, Globals.Note.E, Globals.Note.F
        });
    }

    /// <summary>
    /// Builds the same G-to-F cycle into a fresh list held by the F-clef field, replacing any
    /// earlier list.
    /// </summary>
    private void SetupFClefList()
    {
        FClefNotes = new List<Globals.Note>();
        FClefNotes.InsertRange(FClefNotes.Count, new Globals.Note[] { 
            Globals.Note.G, Globals.Note.A, Globals.Note.B, 
            Globals.Note.C, Globals.Note.D, Globals.Note.E, Globals.Note.F
        });
    }

    /// <summary>
    /// Routes to the crotchet table for one clef, and either branch replaces the whole table. Any
    /// clef other than GClef or FClef, including All, matches no branch and leaves the table as it
    /// was.
    /// </summary>
    private void SetNotePropertyForCrotchet(Globals.Clef clef)
    {
        // Equals on an enum compares the underlying values, so this behaves like ==.
        if (clef.Equals(Globals.Clef.GClef))
        {
            #region will set parameter for crotchet
            this.SetupNotesForGClefAndCrotchet();
            #endregion
        }
        else if (clef.Equals(Globals.Clef.FClef))
        {
            #region will set parameter for crotchet
            this.SetupNotesForFClefAndCrotchet();
            #endregion
        }
    }
    
    #region g clef notes for crotchet
    /// <summary>
    /// Fills a new table with 23 G-clef crotchet entries: 4 Space, 5 On, 7 Above and 7 Below. No
    /// entry here assigns clef. Every Below entry carries a 180 degree z rotation and no Above
    /// entry does, while the Space and On bands mix both orientations.
    /// </summary>
    private void SetupNotesForGClefAndCrotchet()
    {
        // This replaces the table rather than appending, so any semibreve entries loaded earlier
        // are dropped.
        noteAttributes = new List<NoteAttribute>();

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Space,
             note = Globals.Note.F,
             position = new Vector3(0f, 10f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Space,
             note = Globals.Note.A,
             position = new Vector3(0f, 40f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        // The unrotated Space and On entries share one 15-unit scale: B -55, C -40, D -25, E -10,
        // F 5. This C at -40 therefore sits one letter above the On B at -55.
        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Space,
             note = Globals.Note.C,
             position = new Vector3(0f, -40f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Space,
             note = Globals.Note.E,
             position = new Vector3(0f, -10f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        // E appears in two bands at the same y of -10. The Space E has no rotation and this On E
        // has 180 degrees, so a lookup by letter and band, not by position, tells them apart.
        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.On,
             note = Globals.Note.E,
             position = new Vector3(0f, -10f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.On,
             note = Globals.Note.G,
             position = new Vector3(0f, 20f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.On,
             note = Globals.Note.B,
             position = new Vector3(0f, -55f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.On,
             note = Globals.Note.D,
             position = new Vector3(0f, -25f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.On,
             note = Globals.Note.F,
             position = new Vector3(0f, 5f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        // Above entries climb from G at 20 in 15-unit steps, so the seventh letter, F, lands at 20
        // + 6 × 15 = 110.
        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Above,
             note = Globals.Note.G,
             position = new Vector3(0f, 20f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Above,
             note = Globals.Note.A,
             position = new Vector3(0f, 35f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Above,
             note = Globals.Note.B,
             position = new Vector3(0f, 50f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Above,
             note = Globals.Note.C,
             position = new Vector3(0f, 65f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Above,
             note = Globals.Note.D,
             position = new Vector3(0f, 80f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Above,
             note = Globals.Note.E,
             position = new Vector3(0f, 95f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Above,
             note = Globals.Note.F,
             position = new Vector3(0f, 110f, 0f),
             rotation = new Vector3(0f, 0f, 0f)
        });


        // Below entries descend from D at -25 in 15-unit steps to E at -25 - 6 × 15 = -115, and
        // all are turned 180 degrees on z.
        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Below,
             note = Globals.Note.D,
             position = new Vector3(0f, -25f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Below,
             note = Globals.Note.C,
             position = new Vector3(0f, -40f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Below,
             note = Globals.Note.B,
             position = new Vector3(0f, -55f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Below,
             note = Globals.Note.A,
             position = new Vector3(0f, -70f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Below,
             note = Globals.Note.G,
             position = new Vector3(0f, -85f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Below,
             note = Globals.Note.F,
             position = new Vector3(0f, -100f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
             notationName = Globals.MusicalNotationName.Crotchet,
             stave = Globals.Stave.Below,
             note = Globals.Note.E,
             position = new Vector3(0f, -115f, 0f),
             rotation = new Vector3(0f, 0f, 180f)
        });

    }
    #endregion

    #region f clef notes for crotchet

    /// <summary>
    /// Uses the same layout as the G-clef crotchet table, with each letter moved two names up at
    /// the same position and rotation. For example, the G-clef Space F at y 10 becomes A here, and
    /// the Below D at -25 becomes F.
    /// </summary>
    private void SetupNotesForFClefAndCrotchet()
    {
        // Like the G-clef crotchet setup, this replaces the table outright rather than extending
        // it.
        noteAttributes = new List<NoteAttribute>();

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Space,
            note = Globals.Note.A,
            position = new Vector3(0f, 10f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Space,
            note = Globals.Note.C,
            position = new Vector3(0f, 40f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Space,
            note = Globals.Note.E,
            position = new Vector3(0f, -40f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Space,
            note = Globals.Note.G,
            position = new Vector3(0f, -10f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.On,
            note = Globals.Note.G,
            position = new Vector3(0f, -10f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.On,
            note = Globals.Note.B,
            position = new Vector3(0f, 20f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.On,
            note = Globals.Note.D,
            position = new Vector3(0f, -55f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.On,
            note = Globals.Note.F,
            position = new Vector3(0f, -25f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.On,
            note = Globals.Note.A,
            position = new Vector3(0f, 5f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        // Above runs from B at 20 to A at 110 in 15-unit steps, two letters above the G-clef Above
        // run at the same heights.
        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Above,
            note = Globals.Note.B,
            position = new Vector3(0f, 20f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Above,
            note = Globals.Note.C,
            position = new Vector3(0f, 35f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Above,
            note = Globals.Note.D,
            position = new Vector3(0f, 50f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Above,
            note = Globals.Note.E,
            position = new Vector3(0f, 65f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Above,
            note = Globals.Note.F,
            position = new Vector3(0f, 80f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Above,
            note = Globals.Note.G,
            position = new Vector3(0f, 95f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Above,
            note = Globals.Note.A,
            position = new Vector3(0f, 110f, 0f),
            rotation = new Vector3(0f, 0f, 0f)
        });


        // Below runs from F at -25 down to G at -115, every entry turned 180 degrees on z.
        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Below,
            note = Globals.Note.F,
            position = new Vector3(0f, -25f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Below,
            note = Globals.Note.E,
            position = new Vector3(0f, -40f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Below,
            note = Globals.Note.D,
            position = new Vector3(0f, -55f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Below,
            note = Globals.Note.C,
            position = new Vector3(0f, -70f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Below,
            note = Globals.Note.B,
            position = new Vector3(0f, -85f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Below,
            note = Globals.Note.A,
            position = new Vector3(0f, -100f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            notationName = Globals.MusicalNotationName.Crotchet,
            stave = Globals.Stave.Below,
            note = Globals.Note.G,
            position = new Vector3(0f, -115f, 0f),
            rotation = new Vector3(0f, 0f, 180f)
        });
    }
    #endregion

    #region Setup semibreve
    /// <summary>
    /// Chooses which semibreve tables to load. The order in the All branch matters: the G setup
    /// always allocates a new list, so running it second would discard the F entries.
    /// </summary>
    private void SetPropertyForSemibreve(Globals.Clef clef)
    {
        if (clef.Equals(Globals.Clef.GClef))
        {
            #region Setup notes for GClef
            this.SetupNotesForGClefAndSemibreve();
            #endregion
        }
        else if (clef.Equals(Globals.Clef.FClef))
        {
            #region Setup notes for FClef
            // The table is still null at this point, so the F setup allocates its own list instead
            // of appending.
            this.SetupNotesForFClefAndSemibreve();
            #endregion
        }
        else if (clef.Equals(Globals.Clef.All))
        {
            #region Setup notes for GClef
            // Runs first so that its fresh list then receives the F entries, which puts the G
            // entries at indexes 0 to 22 and the F entries at 23 to 45.
            this.SetupNotesForGClefAndSemibreve();
            #endregion

            #region Setup notes for FClef
            this.SetupNotesForFClefAndSemibreve();
            #endregion
        }
    }

    #region GClef setup for semibreve
    /// <summary>
    /// Fills a new table with 23 G-clef semibreve entries: 4 Space, 5 On, 7 Above and 7 Below.
    /// Rotation is left unassigned. Positions place each letter of the scale 15 units apart on y,
    /// with the middle line B at 0.
    /// </summary>
    private void SetupNotesForGClefAndSemibreve()
    {
        // Always allocates a new list, which is why the All branch must call this before the
        // F-clef setup.
        noteAttributes = new List<NoteAttribute>();

        // Space notes fall midway between the line positions: F -45, A -15, C 15, E 45, each 30
        // units apart.
        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Space,
            note = Globals.Note.F,
            position = new Vector3(0f, -45f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Space,
            note = Globals.Note.A,
            position = new Vector3(0f, -15f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Space,
            note = Globals.Note.C,
            position = new Vector3(0f, 15f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Space,
            note = Globals.Note.E,
            position = new Vector3(0f, 45f, 0f)
        });

        // Line notes run E -60, G -30, B 0, D 30, F 60. Merged with the spaces, they give one
        // letter every 15 units, for example E at -60 followed by F at -45.
        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.E,
            position = new Vector3(0f, -60f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.G,
            position = new Vector3(0f, -30f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.B,
            position = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.D,
            position = new Vector3(0f, 30f, 0f)
    });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.F,
            position = new Vector3(0f, 60f, 0f)
        });

        // Above continues the scale past the top line F at 60, from G at 75 up to F at 60 + 7 × 15
        // = 165.
        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.G,
            position = new Vector3(0f, 75f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.A,
            position = new Vector3(0f, 90f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.B,
            position = new Vector3(0f, 105f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.C,
            position = new Vector3(0f, 120f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.D,
            position = new Vector3(0f, 135f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.E,
            position = new Vector3(0f, 150f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.F,
            position = new Vector3(0f, 165f, 0f)
        });

        // Below continues down from the bottom line E at -60, from D at -75 to E at -60 - 7 × 15 =
        // -165.
        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.D,
            position = new Vector3(0f, -75f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.C,
            position = new Vector3(0f, -90f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.B,
            position = new Vector3(0f, -105f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.A,
            position = new Vector3(0f, -120f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.G,
            position = new Vector3(0f, -135f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.F,
            position = new Vector3(0f, -150f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.GClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.E,
            position = new Vector3(0f, -165f, 0f)
        });

    }
    #endregion

    #region FClef setup for semibreve
    /// <summary>
    /// Writes 23 F-clef semibreve entries at the same y positions as the G-clef table, each named
    /// two letters higher. For instance, y -60 is E in the G table and G here, and y 0 is B there
    /// and D here. Because the clef field is set on every entry, the two halves of an All table can
    /// still be told apart.
    /// </summary>
    private void SetupNotesForFClefAndSemibreve()
    {
        // Under All the G setup has already filled the table, and the F entries are appended to
        // the G entries. For the F clef alone the table is still null and starts fresh.
        if (noteAttributes == null)
        {
            noteAttributes = new List<NoteAttribute>();
        }

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Space,
            note = Globals.Note.A,
            position = new Vector3(0f, -45f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Space,
            note = Globals.Note.C,
            position = new Vector3(0f, -15f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Space,
            note = Globals.Note.E,
            position = new Vector3(0f, 15f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Space,
            note = Globals.Note.G,
            position = new Vector3(0f, 45f, 0f)
        });

        // Line notes here are G -60, B -30, D 0, F 30, A 60, alternating with the spaces A, C, E,
        // G at -45, -15, 15, 45.
        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.G,
            position = new Vector3(0f, -60f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.B,
            position = new Vector3(0f, -30f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.D,
            position = new Vector3(0f, 0f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.F,
            position = new Vector3(0f, 30f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.On,
            note = Globals.Note.A,
            position = new Vector3(0f, 60f, 0f)
        });

        // Above continues from B at 75 up to A at 165 in 15-unit steps.
        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.B,
            position = new Vector3(0f, 75f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.C,
            position = new Vector3(0f, 90f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.D,
            position = new Vector3(0f, 105f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.E,
            position = new Vector3(0f, 120f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.F,
            position = new Vector3(0f, 135f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.G,
            position = new Vector3(0f, 150f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Above,
            note = Globals.Note.A,
            position = new Vector3(0f, 165f, 0f)
        });

        // Below runs from F at -75 down to G at -165 in 15-unit steps.
        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.F,
            position = new Vector3(0f, -75f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.E,
            position = new Vector3(0f, -90f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.D,
            position = new Vector3(0f, -105f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.C,
            position = new Vector3(0f, -120f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.B,
            position = new Vector3(0f, -135f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.A,
            position = new Vector3(0f, -150f, 0f)
        });

        noteAttributes.Add(new NoteAttribute
        {
            clef = Globals.Clef.FClef,
            notationName = Globals.MusicalNotationName.Semibreve,
            stave = Globals.Stave.Below,
            note = Globals.Note.G,
            position = new Vector3(0f, -165f, 0f)
        });


    }
    #endregion
    #endregion
    
     #region notes accessors
    #region Function for accessing notes
    /// <summary>
    /// Returns a new list of semibreve entries for one letter, across all bands when stave is All
    /// and within one band otherwise. With only the G clef loaded and note E, All yields four
    /// entries at y -60, 45, 150 and -165. Under the All clef, the three F-clef E entries at 15,
    /// 120 and -90 are added. No match gives an empty list.
    /// </summary>
    public List<NoteAttribute> GetNotesFor(Globals.Stave stave, Globals.MusicalNotationName notationName, Globals.Note note)
    {
        List<NoteAttribute> notes;

        // No entry in the tables sets its band to All, so All acts here as a wildcard that drops
        // the band test.
        if (stave.Equals(Globals.Stave.All))
        {
            // Every matched entry must also be a semibreve.
            notes = noteAttributes.FindAll(x => x.note.Equals(note)
                                             && x.notationName.Equals(Globals.MusicalNotationName.Semibreve));
        }
        else
        {
            // Letter, semibreve and band must all match. Clef is not tested, so entries of both
            // clefs pass when both were loaded.
            notes = noteAttributes.FindAll(x => x.note.Equals(note)
                                             && x.notationName.Equals(Globals.MusicalNotationName.Semibreve)
                                             && x.stave.Equals(stave));

        }
        // FindAll builds a list separate from the table, so callers may add or remove items
        // without changing noteAttributes.
        return notes;
    }

    /// <summary>
    /// Picks any entry in the whole table, of either clef and any band, without the repeat check
    /// that the band pickers apply.
    /// </summary>
    public NoteAttribute RandomNote()
    {
        // The seed is the current millisecond, from 0 to 999, so calls made within the same
        // millisecond get the same sequence and return the same entry.
        System.Random r = new System.Random(System.DateTime.Now.Millisecond);

        // The upper bound is exclusive, so the index runs from 0 to Count - 1, which is 0 to 45
        // under the All clef.
        int index = r.Next(0, noteAttributes.Count);

        return noteAttributes[index];
    }

    /// <summary>
    /// Stores the last index returned by any of the four band pickers and is shared by every
    /// instance because it is static. The value -1 means no pick yet and matches no real index.
    /// Indexes into different filtered lists share this one value, so after the line picker returns
    /// 3, the next space pick will also skip 3.
    /// </summary>
    static int previousRandomNumber = -1;

    /// <summary>
    /// Picks a random semibreve Space entry, avoiding the index returned by the previous band pick.
    /// </summary>
    public NoteAttribute GetRandomNoteForSpaces()
    {
        // The filter is rebuilt on every call. Under the All clef it gives 8 entries, with the
        // G-clef spaces at indexes 0 to 3 and the F-clef spaces at 4 to 7, since FindAll keeps
        // table order.
        List<NoteAttribute> notes = noteAttributes.FindAll(x => x.stave.Equals(Globals.Stave.Space)
                                       && x.notationName.Equals(Globals.MusicalNotationName.Semibreve));

        // A new generator is made per call. The redraws below come from this same instance, so
        // each redraw advances its sequence rather than restarting it.
        System.Random r = new System.Random(System.DateTime.Now.Millisecond);

        int index = r.Next(0, notes.Count);

        // Redraws until the index differs from the last one, which needs at least two candidates;
        // there are 4 per clef in this band. With 2 stored and 4 candidates, only 0, 1 or 3 can be
        // returned.
        while (index == previousRandomNumber)
        {
            index = r.Next(0, notes.Count);
        }

        // Stored before returning so that the next call of any band picker skips it.
        previousRandomNumber = index;

        return notes[index];
    }

    /// <summary>
    /// Does the same as the space picker for On entries, giving 5 per clef or 10 under All, and
    /// uses the same shared previous index.
    /// </summary>
    public NoteAttribute GetRandomNoteForLines()
    {
        List<NoteAttribute> notes = noteAttributes.FindAll(x => x.stave.Equals(Globals.Stave.On)
                                       && x.notationName.Equals(Globals.MusicalNotationName.Semibreve));

        System.Random r = new System.Random(System.DateTime.Now.Millisecond);

        // With 5 line entries the index is 0 to 4. If the stored index is 6 from an Above pick, no
        // draw can equal it and the loop below does not run.
        int index = r.Next(0, notes.Count);

        while (index == previousRandomNumber)
        {
            index = r.Next(0, notes.Count);
            
        }

        // Overwrites whatever band set the previous index, so the repeat check only ever looks one
        // pick back.
        previousRandomNumber = index;

        return notes[index];
    }

    /// <summary>
    /// Above band picker, with 7 entries per clef or 14 under All, following the same redraw rule.
    /// </summary>
    public NoteAttribute GetRandomNoteForAbove()
    {
        List<NoteAttribute> notes = noteAttributes.FindAll(x => x.stave.Equals(Globals.Stave.Above)
                                      && x.notationName.Equals(Globals.MusicalNotationName.Semibreve));

        System.Random r = new System.Random(System.DateTime.Now.Millisecond);

        // For one clef the index is 0 to 6. A stored index at or beyond the list size is never
        // drawn, so no redraw happens.
        int index = r.Next(0, notes.Count);

        while (index == previousRandomNumber)
        {
            index = r.Next(0, notes.Count);
            
        }

        previousRandomNumber = index;

        return notes[index];
    }

    /// <summary>
    /// Below band picker, with 7 entries per clef or 14 under All, following the same redraw rule
    /// and shared index.
    /// </summary>
    public NoteAttribute GetRandomNoteForBelow()
    {
        List<NoteAttribute> notes = noteAttributes.FindAll(x => x.stave.Equals(Globals.Stave.Below)
                                    && x.notationName.Equals(Globals.MusicalNotationName.Semibreve));

        System.Random r = new System.Random(System.DateTime.Now.Millisecond);

        int index = r.Next(0, notes.Count);

        while (index == previousRandomNumber)
        {
            index = r.Next(0, notes.Count);
        }

        // Recorded so that the next band pick, from whichever band, avoids this index.
        previousRandomNumber = index;

        return notes[index];
    }

    /// <summary>
    /// Builds a placeholder with every enum field set to None and position at zero; rotation is not
    /// assigned. Each call constructs a new value, and the method needs no instance or table.
    /// </summary>
    public static NoteAttribute NullAttribute()
    {
        return new NoteAttribute
        {
            clef = Globals.Clef.None,
            notationName = Globals.MusicalNotationName.None,
            stave = Globals.Stave.None,
            note = Globals.Note.None,
            position = Vector3.zero
        };
    }

    #endregion
    #endregion
}
