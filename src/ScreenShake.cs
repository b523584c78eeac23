using UnityEngine;
using Cinemachine;

public class ScreenShake : MonoBehaviour
{
    [Header("ScreenShake")]
    public CinemachineVirtualCamera _cam;
    public float _shakeTimer;//temps de la durée du screenshake

    private void Update()
    {
        if (_shakeTimer > 0) //Prend en parametre la durée du screen shake
        {
            _shakeTimer -= Time.deltaTime; //Décompte le temps
            if(_shakeTimer <= 0) //Apres le temps du shake, on remet _cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain a 0 (stop le screenShake)
            {
                _cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = 0f; //_cam prend le component CIBMCP et fixe l'amplitude sur 0 pour enlever le screenShake
            }
        }
    }

    public void CameraShake(float intensity, float time) //Méthode de screenshake, _intensity c'est _cam.Amplitude et _time c'est un compte rebour (_shaketime)
    {//On change l'amplitude pour faire apparaitre un screenShake
        _cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = intensity; //recuperer l'amplitude de la camera - Amplitude du screenShake
        _shakeTimer = time; //Déclanche un cooldown
    }
}
