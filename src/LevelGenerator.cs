using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chains level chunks. Each new chunk is placed at the previous chunk's EndPosition child and is
/// picked from a list chosen by score.
/// </summary>
public class LevelGenerator : MonoBehaviour
{
    /// <summary>
    /// Keeps spawning while the player is within 100 units of the last end point. A chunk shorter
    /// than that triggers another spawn on the next frame.
    /// </summary>
    private const float _playerDistanceForLevelSpawn = 100f; //constante de distance. Sert a spawner le level pour le player puisse pas voir le bord du level
    public Transform _start; //lien avec la partie du Start du callque du joueur (point de départ = Pivot)
    public List<Transform> _EasylevelList; //liste des bouts de level
    public List<Transform> _MediumLevelList; //liste des bouts de level
    public List<Transform> _HardLevelList; //liste des bouts de level
    public Vector3 _lastEndPosition; 
    public GameObject _SEKHEM;
    public Score _score;

    private enum _difficulty
    {
        Easy,
        Medium,
        Hard,
    }

    private List<Transform> _randomDifficultyLevelPart;

    private void Awake()
    {
        // _start and every chunk prefab need a child named EndPosition. Otherwise Find returns
        // null and .position throws.
        _lastEndPosition = _start.Find("EndPosition").position; //fait spawn un point de fin pour le level
        int _startingSpawnLevelPart = 1;

        for (int i = 0; i < _startingSpawnLevelPart; i++)//si i=0 alors 0<1 et ca respawn une fois
        {
            LevelSpawn();
        }
    }

    private void Update()
    {
        // Full 3D distance, so a large vertical gap also delays spawning.
        if (Vector3.Distance(_SEKHEM.transform.position, _lastEndPosition) < _playerDistanceForLevelSpawn) //true si la distance entre le joueur et le point de spawn est plus petite que la difference entre le joueur et le pivot
        { //si le player est a 100m du point de spawn, on spawn le prochain niveau (grand ou petit)
            LevelSpawn();
        }

    }

    public void LevelSpawn()
    {
        switch (GetDifficulty())
        {
            // default shares the Easy branch, so an unknown value falls back to easy chunks.
            default:
            case _difficulty.Easy:
                _randomDifficultyLevelPart = _EasylevelList;
                break;

            case _difficulty.Medium:
                _randomDifficultyLevelPart = _MediumLevelList;
                break;

            case _difficulty.Hard: //donc si la diff est hard
                _randomDifficultyLevelPart = _HardLevelList;//liste du niveau hard
                break;
        }

        // Integer Range excludes the max, so every index is reachable. An empty list throws here.
        Transform _chosenLevelPart = _randomDifficultyLevelPart[Random.Range(0, _randomDifficultyLevelPart.Count)]; //prend un element au hasard de la liste
        Transform _lastLevelPartTransform = LevelSpawn(_chosenLevelPart, _lastEndPosition); //endroit ou va spawn le level, dernier point de spawn
        // Read from the spawned instance, so the next chunk starts where this one ends in world
        // space.
        _lastEndPosition = _lastLevelPartTransform.Find("EndPosition").position; //va trouver la position du dernier bout de level
    }

    public Transform LevelSpawn(Transform _levelpart, Vector3 _spawnPosition)
    {
        return Instantiate(_levelpart, _spawnPosition, Quaternion.identity); //spawn du level (Transform) ,fais apparaitre les objets (grands et petits)
    }

    /// <summary>
    /// Below 1000 is easy, 1000 up to under 3000 is medium, and 3000 and above is hard. For
    /// example, 2999 is medium and 3000 is hard.
    /// </summary>
    private _difficulty GetDifficulty() //changer la difficulté en fonction du score
    {
        if (_score._score >= 1000 && _score._score < 3000)
        {
            return _difficulty.Medium;
        }
        else if (_score._score >= 3000)
        {
            return _difficulty.Hard;
        }
        else
        {
            return _difficulty.Easy;
        }
    }
}
