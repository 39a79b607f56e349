/*
 * Serializable pair of float bounds, so Unity can store it in serialized fields.
 */
using System;

using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    [Serializable]
    public struct RangeOfFloats
    {
        public float Minimum;
        public float Maximum;
    }
}
