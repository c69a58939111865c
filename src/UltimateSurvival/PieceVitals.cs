/*
 * Vitals component for building pieces that uses GenericVitals behaviour unchanged.
 */
using UnityEngine;

namespace UltimateSurvival
{
    public class PieceVitals : GenericVitals
    {
    }
}
