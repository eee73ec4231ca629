/*
 * Pauses this object's particle system a quarter second after a victory outside the main menu, and
 * resumes it when the victory flag clears. Update checks the shared GamePlayManager.Victory flag
 * every frame, and Paused records which state was last applied.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ParticlePause : MonoBehaviour
{
    public bool Paused;
    ParticleSystem PS;

    public virtual void Start()
    {
        PS = (ParticleSystem)GetComponent(typeof(ParticleSystem));
    }

    public virtual void Update()
    {
        if (GamePlayManager.Victory && Application.loadedLevelName != "MainMenu")
        {
            if (!Paused)
            {
                StartCoroutine(PauseParticles());
            }
        }
        else if (!GamePlayManager.Victory && Application.loadedLevelName != "MainMenu" && Paused)
        {
            PS.Play();
            Paused = false;
        }
    }

    public virtual IEnumerator PauseParticles()
    {
        yield return new WaitForSeconds(0.25f);
        PS.Pause();
        Paused = true;
    }
}
