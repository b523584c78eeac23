/*
 * Each frame the fog follows _sekhem along x only, keeping y and z.
 */
using UnityEngine;

public class DeathFog1 : MonoBehaviour
{
    public Transform _sekhem;
    public Transform _fog;

    void Update()
    {
        _fog.transform.position = new Vector3(_sekhem.position.x, _fog.position.y, _fog.position.z);
    }
}
