using UnityEngine;
using TMPro;

public class Score : MonoBehaviour
{
    public float _score; //score affiché
    public float _Iscore; //score depuis la derniere mort
    public float _pointsParSeconde = 10f;
    public PlayerController _playerController;
    public TextMeshProUGUI _txtScore;
    public ParticleSystem _hitParticle;
    public ParticleSystem _maxSpeedParticle;

    void Update()
    {
        if (_playerController._isAlive == true) //le score monte tant que le joueur est en vie
        {
            _score += _pointsParSeconde * Time.deltaTime;
            _Iscore += _pointsParSeconde * Time.deltaTime;
        }
        _txtScore.text = ((int)_score).ToString();
    }

    public void HitParticle()
    {
        _hitParticle.Play();
    }

    public void MaxSpeedParticle()
    {
        _maxSpeedParticle.Play();
    }
}
