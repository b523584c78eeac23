/*
 * Once an object tagged Player collides with it, this object slides straight down at speed units
 * per second; until then, Update writes back its position unchanged.
 */
using UnityEngine;

public class ChuteBatiment: MonoBehaviour
{
    public bool _IsFallen;
    public float speed;
    private Vector2 position;


    void Start()
    {
        _IsFallen = false;
    }
    void Update()
    {
        position = GetComponent<Rigidbody2D>().transform.position;
        if (_IsFallen)
        {
            position.y -= speed * Time.deltaTime;
        }
        transform.position = position;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            _IsFallen = true;
        }

    }
}
