using UnityEngine;

public class InfiniteBackground : MonoBehaviour
{
    public Transform _cameraTransform; //Position de la caméra
    public Vector3 _lastCameraPosition; //Derniere position de la caméra
    public Vector2 _parallaxMultiplier; //Permet de définir les mouvements du parallaxe
    public BackgroundController _backgroundController; //permet d'importer un script


    private void Start()
    {
        _backgroundController.BackgroundControl(); //permettra de pouvoir faire le background infini
    }

    private void LateUpdate()
    {
        // _lastCameraPosition must match the camera before the first frame, or the first delta
        // shifts the layer by the whole gap.
        Vector3 _deltaMove = _cameraTransform.position - _lastCameraPosition; //système de parallaxe pour le background

        // A multiplier of 1 moves the layer with the camera and 0 keeps it fixed. For example, 0.5
        // with a 4 unit camera move shifts it 2 units.
        transform.position += new Vector3(_deltaMove.x * _parallaxMultiplier.x, _deltaMove.y * _parallaxMultiplier.y);
        _lastCameraPosition = _cameraTransform.position;

        if (Mathf.Abs(_cameraTransform.position.x - transform.position.x) >= _backgroundController._textureSizeX) //si la valeur absolue entre la candre de la cam et le background (sprite de la cam) est plus grande ou egal a la taille de l'image
        {
            _backgroundController.BackgroundControl();
            // % keeps the sign of the gap. With camera at 25, layer at 4 and width 20, the offset
            // is 1 and the layer moves to 26.
            float offsetPosX = (_cameraTransform.position.x - transform.position.x) % _backgroundController._textureSizeX; //offset
            transform.position = new Vector3(_cameraTransform.position.x + offsetPosX, transform.position.y, transform.position.z); //c'est la difference entre les taille
        }
    }


}
