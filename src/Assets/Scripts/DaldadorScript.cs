/*
 * Checks a wikokey file in the app's persistent data folder in two ways: loading it through WWW
 * and logging its text or an error, or opening wikokey.txt read-only and printing whether it can
 * be read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class DaldadorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	IEnumerator CheckFile(){
		var filePath = Application.persistentDataPath + "/wikokey";

		print ("filePath "+filePath);

		var www = new WWW(filePath);
		yield return www;

		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogError("Can't read");
		} else {
			print ("YITTI "+www.text);
		}
	}

	public void LoadEncodedFile(){
		var filePath =  Application.persistentDataPath + "/wikokey.txt";
		// FileMode.Open throws if the file is missing.
		FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
		if(stream.CanRead){
			print ("YOUPI");
		}else{
			print ("caca");
		}
		stream.Close();
		
	}
}
