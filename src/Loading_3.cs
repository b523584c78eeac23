/*
 * On start, loads "Scene_Jeu" asynchronously and logs its progress each frame until the load
 * finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Loading_3 : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadGameScene());
    }

    IEnumerator LoadGameScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Scene_Jeu");
        while(!asyncLoad.isDone)
        {
            Debug.Log(asyncLoad.progress);
            yield return null; 
        }
    }
}
