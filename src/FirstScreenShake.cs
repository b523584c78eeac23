using UnityEngine;
using Cinemachine;

/// <summary>
/// Perlin shake on one virtual camera. CameraShake sets the amplitude and a countdown, and Update
/// zeroes the amplitude when the countdown crosses zero.
/// </summary>
public class FirstScreenShake : MonoBehaviour
{
    [Header("ScreenShake")]
    public CinemachineVirtualCamera _cam;
    public float _shakeTimer;//temps de la durée du screenshake

    private void Update()
    {
        if (_shakeTimer > 0) //Prend en parametre la durée du screen shake
        {
            // Counts scaled time, so under slow motion the shake lasts longer in real seconds.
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
        // A new call overwrites the amplitude and restarts the countdown rather than adding to
        // them.
        _shakeTimer = time; //Déclanche un cooldown
    }
}
