/*
 * On start, loads "Scene_Main_Menu" asynchronously and logs the load progress every frame until it
 * completes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading_1 : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadMainMenuScene());
    }

    IEnumerator LoadMainMenuScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Scene_Main_Menu");
        while(!asyncLoad.isDone)
        {
            Debug.Log(asyncLoad.progress);
            // Yielding null resumes the check on the next frame.
            yield return null;
        }
    }
}
