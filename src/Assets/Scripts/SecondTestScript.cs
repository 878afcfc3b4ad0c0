/*
 * At start, calls a static GetReferrer method on an Android Java class, shows that class's static
 * myReferrer string in the test text, and then releases both Java class handles.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondTestScript : MonoBehaviour {

    public Text test;

	void Start () 
    {

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass myLib = new AndroidJavaClass("zenvatragames.mylibrary.MyReceiver");

        myLib.CallStatic("GetReferrer");

        test.text = myLib.GetStatic<string>("myReferrer") + "";

        unityPlayer.Dispose();
        myLib.Dispose();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
