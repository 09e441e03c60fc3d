/*
 * Runs in LoadingScene. It records the LOADING scene, starts loading the static Target scene
 * asynchronously, and cycles a "Loading" label with one to three dots every second until the scene
 * is replaced.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchScreenScript : MonoBehaviour {

    /// <summary>
    /// Callers set this before loading LoadingScene; GameState sets it to "MainMenu".
    /// </summary>
    public static string Target = "MainMenu";

    public TextMesh loading;
	// Use this for initialization
	void Start () {
        Constants.Current_Scene = Constants.Android_Scene.LOADING;
        Application.LoadLevelAsync(Target);
        StartCoroutine(LoadingAnim());
	}

    System.Collections.IEnumerator LoadingAnim()
    {
        // The loop never exits on its own; it ends when the loaded scene replaces this object.
        while (true)
        {
            loading.text = "Loading.";
            yield return new WaitForSeconds(1);
            loading.text = "Loading..";
            yield return new WaitForSeconds(1);
            loading.text = "Loading...";
            yield return new WaitForSeconds(1);
        }
    }
}
