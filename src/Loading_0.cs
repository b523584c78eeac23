using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading_0 : MonoBehaviour
{
    //Screen_0 > Screen_1 > MainMenu
    void Start()
    {
        StartCoroutine(WaitForLoading()); //accède a la méthode WaitForLoading
    }

    IEnumerator WaitForLoading() //méthode pour attendre x secondes ici 56 avant d'appeler LoadNextScene
    {
        // Scaled seconds, so if timeScale is 0 this wait never ends.
        yield return new WaitForSeconds(56f);
        StartCoroutine(LoadNextScene()); //accède a la méthode LoadNextScene
    }

    IEnumerator LoadNextScene() //Méthode pour load la scene suivante (Loading_1)
    {
        // Loading_1 must be in the build's scene list for LoadSceneAsync to find it.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Loading_1");//attend la prochaine scene ici celle ci
        while (!asyncLoad.isDone)//TANT QUE l'action asynchrone ne se termine pas...
        {
            Debug.Log(asyncLoad.progress); 
            // Yielding one frame per check keeps the loop from freezing the game while the scene
            // loads.
            yield return null; //attend la frame suivante pour ne pas bloquer le rendu
        }
    }

    private void Update()
    {
        Cursor.visible = false; //pas de curseur visible sur l'écran
    }
}
