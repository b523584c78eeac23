/*
 * On start, loads the "Tuto" scene asynchronously, checking once per frame until done without
 * logging.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading_2 : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadTutoScene());
    }

    IEnumerator LoadTutoScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Tuto");
        while(!asyncLoad.isDone)
        {

            yield return null; 
        }
    }
}
