/*
 * Serializable pair of integer bounds, so Unity can store it in serialized fields.
 */
using System;

using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    [Serializable]
    public struct RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }
}
