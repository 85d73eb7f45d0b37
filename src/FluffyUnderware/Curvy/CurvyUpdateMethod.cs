using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Determines at which phase of the frame update the controller "Moves"
    /// </summary>
    public enum CurvyUpdateMethod
    {
        /// <summary>
        /// Per frame, after all Update calls, or per physics step.
        /// </summary>
        Update,
        LateUpdate,
        FixedUpdate
    }
}
