/*
 * Draws two scroll views side by side in a 200-pixel band at the top of the screen with Unity's
 * immediate-mode GUI: the left one shows longString and the right one a fixed label.
 */
using UnityEngine;
using Firebase.DynamicLinks;
using Facebook.Unity;
using Firebase.Analytics;
public class test : MonoBehaviour {


	public int Count;


	private void Update(){
	}

	private Vector2 scrollPosition = Vector2.zero;
	private string longString = "1234";


	void OnGUI(){

		GUI.BeginGroup(new Rect(0f, 0f, Screen.width, 200f));

		GUI.BeginGroup(new Rect(0, 0f, Screen.width/2, 200f));
		scrollPosition = GUI.BeginScrollView(new Rect(0f, 0f, Screen.width/2, 200f), scrollPosition, new Rect(0f, 0f, Screen.width, Screen.height));

		GUI.Label(new Rect(0f, 0f, 200f, 200f), longString);

		GUI.EndScrollView();
		GUI.EndGroup();

		GUI.BeginGroup(new Rect(Screen.width/2, 0f, Screen.width/2, 200f));
		// Both views read and write the same scrollPosition, so scrolling either one moves both.
		scrollPosition = GUI.BeginScrollView(new Rect(0f, 0f, Screen.width/2, 200f), scrollPosition, new Rect(0f, 0f, Screen.width, Screen.height));
		GUI.Label(new Rect(0f, 0f, 200f, 200f), "2345");
		 
		GUI.EndScrollView();
		GUI.EndGroup();


		GUI.EndGroup();
	}


}
