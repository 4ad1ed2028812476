/*
 * Disposable music controller with play and stop calls.
 */
using System;

public interface IMusicModel : IDisposable {
    void PlayMusic();
    void StopMusic();
}
