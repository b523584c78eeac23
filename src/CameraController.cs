using UnityEngine;
using Cinemachine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Switches between two virtual cameras by priority. The higher one goes live, and the vignette
/// moves with it.
/// </summary>
public class CameraController : MonoBehaviour
{
    public CinemachineVirtualCamera _mainCam; //indique la camera principale
    public CinemachineVirtualCamera _frontCam; //camera vers le joueur
    public Volume _volume; //sert a jouer avec les post process volume
    Vignette _vignette;
    private float _velocity;

    private void Start()
    {
        // The profile must hold a Vignette override. Otherwise TryGet leaves _vignette null and
        // the next lines throw.
        _volume.profile.TryGet(out _vignette); //essaie d'appeler le type vignette du volume
        _vignette.intensity.value = 0; //fixe l'intensité de la vignette a 0
        _vignette.smoothness.value = 1; //fixe la smoothness de la vignette a 1

    }

    public void MainCamera() //retourne a la cam principale
    {
        VignetteIntensityDecr();
        // Both methods set 10 and 9 explicitly, so exactly one camera always outranks the other.
        _mainCam.Priority = 10; // Priorité haute (puisque par défaut c'est 10 & la cam suit le joueur il restera dans le scope)
        _frontCam.Priority = 9; // Priorité basse
    }

    public void FrontCamera() //la centre sur le joueur
    {
        VignetteIntensityIncr();
        _mainCam.Priority = 9; // Priorité basse
        _frontCam.Priority = 10; // Priorité haute
    }

    private void VignetteIntensityIncr() //dynamise les mutations de la valeur de la vignette
    {
        float _target = 0.3f; //intensité de la vignette
        // Each call moves the intensity by one SmoothDamp step. _velocity is shared with the
        // decrease, so a reversal starts from the current rate.
        _vignette.intensity.value = Mathf.SmoothDamp(_vignette.intensity.value, _target, ref _velocity, 0.5f * Time.fixedUnscaledDeltaTime);
    }

    private void VignetteIntensityDecr()
    {
        float _backTarget = 0;
        _vignette.intensity.value = Mathf.SmoothDamp(_vignette.intensity.value, _backTarget, ref _velocity, 0.5f * Time.fixedUnscaledDeltaTime);
    }

}
