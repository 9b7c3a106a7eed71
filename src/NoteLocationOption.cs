/*
 * Lets a dropdown choose where on the stave notes come from and reshapes the note buttons to
 * match. Start finds the seven buttons by name and hooks up the dropdown. Each change shows, hides
 * and relabels the buttons, then broadcasts the chosen Globals.Stave as "CurrentStaveOption" to
 * the dropdown and its children. The space and line choices first reset every button through
 * SetActiveAll, so labels always start from their own names.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class NoteLocationOption : MonoBehaviour {


	public Dropdown locationOfNoteDD;
	
	private GameObject F;	
	private GameObject A;
	private GameObject C;
	private GameObject E;
	private GameObject G;
	private GameObject B;
	private GameObject D;

	public static Globals.Stave locationOfNote;

	void Start()
	{
		 // A missing dropdown is only logged, so the buttons are still looked up.
		 try
		{
			locationOfNoteDD.onValueChanged.AddListener( delegate{ OnValueChanged(); } );
		}
		catch(NullReferenceException nullException)
		{
			Debug.Log(nullException.Message);
		}
		
		F = GameObject.Find("F");
		A = GameObject.Find("A");
		C = GameObject.Find("C");
		E = GameObject.Find("E");
		G = GameObject.Find("G");
		B = GameObject.Find("B");
		D = GameObject.Find("D");
	}

	/// <summary>
	/// Handler for the "CurrentNoteButton" message; it only logs that the message arrived.
	/// </summary>
	void CurrentNoteButton(string text)
	{
		Debug.Log("Note changed message received");
	}
	
	public void OnValueChanged()
	{
		Globals.Stave loc;
		// Indices 0, 3 and 4 show every button with its own letter, and only 1 and 2 narrow the
		// set; any other index selects All without touching the buttons.
		switch(locationOfNoteDD.value)
		{
		case 0:
			SetActiveAll(true);
			loc = Globals.Stave.All;
			break;
		case 1:
			SetActiveinTheSpace(true);
			loc = Globals.Stave.Space;
			break;
		case 2:
			SetActiveOnTheLine(true);
			loc = Globals.Stave.On;
			break;
		case 3:
			SetActiveAll(true);
			loc = Globals.Stave.Above;
			break;
		case 4:
			SetActiveAll(true);
			loc = Globals.Stave.Below;
			break;
		default:
			loc = Globals.Stave.All;
			break;
		}
		
		locationOfNoteDD.BroadcastMessage("CurrentStaveOption", loc);
	}

	void SetActiveAll(bool state)
	{
		G.GetComponentInChildren<Text>().text = "G";
		A.GetComponentInChildren<Text>().text = "A";
		B.GetComponentInChildren<Text>().text = "B";
		C.GetComponentInChildren<Text>().text = "C";
		D.GetComponentInChildren<Text>().text = "D";
		E.GetComponentInChildren<Text>().text = "E";
		F.GetComponentInChildren<Text>().text = "F";
		F.SetActive(state);  
		A.SetActive(state);
		C.SetActive(state);
		E.SetActive(state);
		G.SetActive(state);
		B.SetActive(state);
		D.SetActive(state);
		F.SetActive(state);
		
	}

	void SetActiveinTheSpace(bool state)
	{
		// Hides all seven buttons, then shows four and relabels them with the space letters F, A,
		// C and E; D, E and F stay hidden.
		SetActiveAll(!state);
		G.SetActive(state);
		A.SetActive(state);
		B.SetActive(state);
		C.SetActive (state);
		
		G.GetComponentInChildren<Text>().text = "F";
		A.GetComponentInChildren<Text>().text = "A";
		B.GetComponentInChildren<Text>().text = "C";
		C.GetComponentInChildren<Text>().text = "E";
	}

	void SetActiveOnTheLine(bool state)
	{
		// Same pattern with five buttons labelled E, G, B, D and F for the lines; E and F stay
		// hidden.
		SetActiveAll(!state);
		G.SetActive(state);
		A.SetActive(state);
		B.SetActive(state);
		C.SetActive (state);
		D.SetActive (state);
		
		G.GetComponentInChildren<Text>().text = "E";
		A.GetComponentInChildren<Text>().text = "G";
		B.GetComponentInChildren<Text>().text = "B";
		C.GetComponentInChildren<Text>().text = "D";
		D.GetComponentInChildren<Text>().text = "F";
	}

}
