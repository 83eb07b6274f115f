/*
 * Wraps a trail particle system: ToggleActive plays or stops it together with its children, and
 * IsActive reports whether it is playing.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class TrailSkinRenderer : MonoBehaviour
{
    #region Instance methods

    #region MonoBehaviour

    private void Awake()
    {
        mParticleSystem = GetComponent<ParticleSystem>();    
    }

    #endregion

    public bool IsActive
    {
        get { return mParticleSystem.isPlaying; }
    }

    public void ToggleActive(bool active)
    {
        if(active)
        {
            mParticleSystem.Play(true);
        }
        else
        {
            // StopEmitting lets particles that are already alive fade out instead of clearing them
            // at once.
            mParticleSystem.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
    }

    /// <summary>
    /// Affects every particle system in the hierarchy, including this one. Local space makes
    /// particles follow the object, which suits a still preview; World space leaves them behind as
    /// the object moves.
    /// </summary>
    public void ToggleEnableMovement(bool enabled)
    {
        ParticleSystem[] childrenPS = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem psItem in childrenPS)
        {
            ParticleSystem.MainModule mainModule     = psItem.main;
            mainModule.simulationSpace               = enabled ? ParticleSystemSimulationSpace.World : ParticleSystemSimulationSpace.Local;
        }
    }

    #endregion

    #region Members

    private ParticleSystem  mParticleSystem;

    #endregion
}
