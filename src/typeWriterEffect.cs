/*
 * Reveals text one character at a time on a given Text, with the AudioSource enabled only while
 * typing. ShowText stops any running reveal before starting a new one. Instance points at the last
 * object to Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeWriterEffect : MonoBehaviour{

	public string fullText;

	public Text Text;

	IEnumerator coroutine;

	string currentText = string.Empty;

	public static TypeWriterEffect Instance;

	public float delay = 0.1f;

	void Awake(){

		Instance = this;

	}

	public void ShowText(string text,Text TextObj){

		Text = TextObj;
		coroutine = ShowTextFunc ();

		StopAllCoroutines ();

		fullText = string.Empty;

		currentText = string.Empty;

		fullText = text;

		if (GetComponent<AudioSource> ()) {
		
			GetComponent<AudioSource> ().enabled = true;

		}

		StartCoroutine (coroutine);


	}

	IEnumerator ShowTextFunc(){

		int i = 0;

		// i runs up to Length inclusive, so the last step shows the whole string; "Hi" at 0.1
		// shows "", "H", "Hi" over 0.3 s.
		while(i <= fullText.Length){

			currentText = fullText.Substring (0, i);

			Text.text = currentText;

			yield return new WaitForSeconds (delay);

			i++;

		}

		if (i >= fullText.Length) {
		
			if (GetComponent<AudioSource> ()) {

				GetComponent<AudioSource> ().enabled = false;
			}

		}

	}


}
