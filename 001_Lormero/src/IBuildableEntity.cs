/*
 * Buildable entity with a build cost, a built flag, Build, and a built event.
 */
using System;
using Lormero;

public interface IBuildableEntity
{
    event Action OnAttractionBuilt;
    Number BuildCost { get; }
    bool IsEntityBuilt { get; }
    void Build();
}
