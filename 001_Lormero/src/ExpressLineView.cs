/*
 * Adds no behavior beyond the particle line base class it extends.
 */
using UnityEngine;

public class ExpressLineView : BaseParticleLineView
{
}
