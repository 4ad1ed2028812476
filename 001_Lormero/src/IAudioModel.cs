/*
 * Disposable audio model grouping music and sound effects models.
 */
using System;

public interface IAudioModel : IDisposable
{
    IMusicModel Music { get; }
    ISoundEffectsModel SFX { get; }
}
