/*
 * Keeps the mouse cursor hidden by setting it invisible on every frame while this component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematiqueLoad : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadSceneCinematique());
    }
    IEnumerator LoadSceneCinematique()
    {
        yield return new WaitForSeconds(56f);
    }

    private void Update()
    {
        Cursor.visible = false; //pas de curseur visible sur l'écran
    }
}
