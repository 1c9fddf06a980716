using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace LandOfArcania
{
    /// <summary>
    /// Value type, so copying one out of an array and changing it leaves the stored particle
    /// unchanged.
    /// </summary>
    public struct Particle
    {
        public Vector3 positionVector;            // Position of the particle in 3D space
        public Vector3 velocityVector;            // Velocity of the particle -- all should be same speed
        /// <summary>
        /// The initial position and velocity let a particle be reset to its start without creating
        /// a new one.
        /// </summary>
        public Vector3 initialPosition;            // Initial position (used for reseting a particle)
        public Vector3 initialVelocity;            // Initial velocity (used for reseting a particle)
        public float creationTime;                // Creation time of the particle

        public ColorValue diffuseColor;
        public ColorValue fadeColor;
        /// <summary>
        /// Tracks how far the particle has moved from diffuseColor toward fadeColor.
        /// </summary>
        public float fadeProgression;
    }
}
