using UnityEngine;

public class Rotation : MonoBehaviour
{
    [Header("Rotation Settings")]
    public float speed;
    public bool randDir;

    void Start()
    {
        if (randDir == true) //si c'est vrai (permet de l'enlever dans l'inspector pour avoir le même sens de rotation)
        {
            // Integer Range excludes the upper bound, so each direction has even odds.
            int randNb = Random.Range(0, 2); //genere un chiffre aleatoire random entre 0 et 2(2 exclu)
            if (randNb == 1) //s'il vaut 1
            {
                speed *= -1; //inverse le sens de rotation
            }
            else //s'il vaut 0
            {
                return; //aucune valeur
            }
        }
    }

    void FixedUpdate()
    {
        // Time.deltaTime inside FixedUpdate returns the fixed step, so speed is in degrees per
        // second.
        transform.Rotate(0, 0, speed * Time.deltaTime); //nb de rotation par unité de temps sur l'axe z
    }
}
