using UnityEngine;

public class DeathFog1 : MonoBehaviour
{
    public Transform _sekhem;
    public Transform _fog;

    void Update()
    {
        // Rebuilds the fog position from its own coordinates; _sekhem is not read here.
        _fog.transform.position = new Vector3(_fog.position.x, _fog.position.y, _fog.position.z);
    }
}
