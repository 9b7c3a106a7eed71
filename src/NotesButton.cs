/*
 * Routes note-button clicks by the static trainingMode flag, which LoadLevel sets. In training the
 * label is broadcast and the NotesDisplayManager on the same object redraws the notes. In a test
 * the button's name becomes a note for the TestManager on the same object, and a rejected note
 * plays "WrongAudio".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NotesButton : MonoBehaviour 
{
	
	public Button button;
	public static bool trainingMode = false;
	
	void Start () 
	{
		button = this.GetComponent<Button>();
		
		try
		{
			button.onClick.AddListener(OnButtonClick);
		}
		catch(NullReferenceException nullException)
		{
			Debug.Log(nullException.Message);
		}
		
	}

	void OnButtonClick()
	{
		if(trainingMode)
		{
			transform.BroadcastMessage("CurrentNoteButton", button.GetComponentInChildren<Text>().text);
			gameObject.GetComponent<NotesDisplayManager>().DisplayNotes();
		}
		else
		{
			Globals.Note note = Utility.Get(button.name);
			TestManager testManager = gameObject.GetComponent<TestManager>();
			if(!testManager.VerifyNote(note))
			{
				 PlayWrongSound();
			}
		}
	}

	//If the training mode is left then a test has been started
	void TestStarted()
	{
		trainingMode = false;
	}

	void PlayWrongSound()
	{
		GameObject wrongNote = GameObject.Find("WrongAudio");
		AudioSource wrongAudio = wrongNote.GetComponent<AudioSource>();
		wrongAudio.Play();
	}
}
