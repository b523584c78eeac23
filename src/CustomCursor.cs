using UnityEngine;

public class CustomCursor : MonoBehaviour
{
    public float _distance = 1f; //distance de la cam a l'objet (k dans le vecteur)

    void Start()
    {
        
    }
    /// <summary>
    /// Runs on the physics tick, so between fixed steps the object can trail the real mouse.
    /// </summary>
    private void FixedUpdate()
    {
        Vector3 _mousePos = Input.mousePosition; //retourne vecteur 2 de la poisition de la sourie (x et y)
        // ScreenToWorldPoint reads z as depth in front of the camera, so the object sits _distance
        // units away.
        _mousePos.z = _distance; //donne une valeur a z (x et y viennent de la sourie)
        transform.position = Camera.main.ScreenToWorldPoint(_mousePos); //prend la position du curseur et la fit au curseur

    }

}
