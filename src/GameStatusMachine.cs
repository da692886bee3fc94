/*
 * Keeps one state object per status type. AddStatus registers a state, and registering the same
 * type again replaces it. ChangeStatus refuses an unknown type and keeps the current state. It
 * skips the load when the chosen scene is already active, and it runs Init as a coroutine on this
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Switches between the game states: leaves the old one, loads the new one's scene and runs its
/// Init.
/// </summary>
public class GameStatusMachine : SingletonUnity<GameStatusMachine>
{
    private Dictionary<EGameStatusEnum, Status> _statusDic = new Dictionary<EGameStatusEnum, Status>();
    private Status _curStatus;

    public void AddStatus(EGameStatusEnum type, Status status)
    {
        _statusDic[type] = status;
    }

    public void ChangeStatus(EGameStatusEnum type)
    {
        Status next;
        if (!_statusDic.TryGetValue(type, out next))
        {
            Debug.LogErrorFormat("No status {0}", type);
            return;
        }

        if (_curStatus != null)
        {
            _curStatus.OnExit();
        }
        _curStatus = next;

        // SceneName is read only after DecideSceneName has run, so the scene it picks is the one
        // checked and loaded; an empty name keeps the current scene.
        next.DecideSceneName();
        if (!string.IsNullOrEmpty(next.SceneName) && SceneManager.GetActiveScene().name != next.SceneName)
        {
            SceneManager.LoadScene(next.SceneName);
        }
        StartCoroutine(next.Init());
    }
}
